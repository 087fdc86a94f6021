/*
 * Builds the ASP.NET Core app that answers both the sign-in routes and the report routes from one
 * Estado. Every handler shares that Estado and locks on it before touching its lists. Login hands
 * out a random token of 40 hex digits that the Usuario lookup then requires as a Bearer header.
 * The lookup matches the e-mail in any case and checks the password unless Tipo is RecuperarSenha,
 * and it returns Usuario.Vazio when no user matches. Report requests that carry Login or Senha in
 * the query are checked against UsuariosRelatorio, while requests carrying neither pass. Sales are
 * not stored: VendaDia multiplies a store's daily base by a weekday factor and by a 0.90–1.10 term
 * taken from the date, so a given day always gives the same figure. For example, a base of 1000 on
 * a Saturday with a term of 1.00 gives 1350. In /api/Loja, Posicao is the store's sales rank among
 * all stores, taken before the IdLoja filter. Integers that fail to parse become 0, which for
 * IdLoja means no store filter.
 */
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Servidor;

public static class ServidorStandIn
{
    public const string EnderecoPadrao = "http://127.0.0.1:5080";

    /// <summary>
    /// Builds a server instance with its own fresh state (not started). Arguments as for the
    /// program: "--urls" picks the address (default http://127.0.0.1:5080), "--dados" a data file.
    /// The instance's <see cref="Estado"/> is also registered as a service.
    /// </summary>
    public static WebApplication Criar(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            builder.WebHost.UseUrls(EnderecoPadrao);
        builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
        builder.Services.ConfigureHttpJsonOptions(o =>
        {
            o.SerializerOptions.PropertyNamingPolicy = null;
            o.SerializerOptions.PropertyNameCaseInsensitive = true;
        });
        var estado = new Estado(Dados.Carregar(builder.Configuration["dados"]), DateTime.Today);
        builder.Services.AddSingleton(estado);

        var app = builder.Build();
        MapearAutenticador(app, estado);
        MapearRelatorios(app, estado);
        return app;
    }

    static void MapearAutenticador(WebApplication app, Estado estado)
    {
        app.MapPost("/Autenticador/api/login", () =>
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(20));
            lock (estado) estado.Tokens.Add(token);
            var agora = DateTime.Now;
            return new Token(true, agora.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                agora.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), token, "OK");
        });

        // Tipo=Padrao: user by e-mail (any case) and password; Tipo=RecuperarSenha: by e-mail alone.
        app.MapGet("/Autenticador/api/Usuario", (HttpRequest r) =>
        {
            var auth = r.Headers.Authorization.ToString();
            var token = auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? auth[7..].Trim() : "";
            bool valido;
            lock (estado) valido = estado.Tokens.Contains(token);
            string login = r.Query["Login"].ToString(), senha = r.Query["Password"].ToString();
            bool recuperar = string.Equals(r.Query["Tipo"], "RecuperarSenha", StringComparison.OrdinalIgnoreCase);
            var u = valido
                ? estado.Dados.UsuariosAcesso.FirstOrDefault(x => x.Email.Equals(login, StringComparison.OrdinalIgnoreCase) && (recuperar || x.Password == senha))
                : null;
            return u is null ? Usuario.Vazio : u with { Login = u.LoginSistema, Senha = u.SenhaSistema, Token = token };
        });
    }

    static void MapearRelatorios(WebApplication app, Estado estado)
    {
        var dados = estado.Dados;

        bool Confere(string? login, string? senha) => dados.UsuariosRelatorio.Any(u =>
            u.Login.Equals(login ?? "", StringComparison.OrdinalIgnoreCase) && u.Senha == (senha ?? ""));

        // Only requests that carry Login/Senha are checked.
        bool Autorizado(HttpRequest r) =>
            !r.Query.ContainsKey("Login") && !r.Query.ContainsKey("Senha") || Confere(r.Query["Login"], r.Query["Senha"]);

        List<T> Copia<T>(List<T> lista) { lock (estado) return lista.ToList(); }

        app.MapGet("/api/Loja", (HttpRequest r) =>
        {
            if (!Autorizado(r)) return Results.Unauthorized();
            if (!Periodo(r.Query["Campo1"], r.Query["Campo2"], out var ini, out var fim))
                return Results.BadRequest("Campo1/Campo2: d/M/yyyy, month name and year, or mes/ano");
            int idLoja = Inteiro(r.Query["IdLoja"]);
            var totais = dados.Lojas.Select(l => (Loja: l, Venda: Math.Round(Dias(ini, fim).Sum(d => VendaDia(l, d)), 2)))
                .OrderByDescending(x => x.Venda).ToList();
            var lista = totais.Select((x, i) => new LojaResultado(x.Loja.IdLoja, x.Loja.Cidade, x.Venda,
                    Math.Round(x.Venda * x.Loja.PercentualSangria, 2), 0, i + 1, x.Loja.Clima, x.Loja.Temperatura))
                .Where(x => idLoja <= 0 || x.IdLoja == idLoja)
                .OrderBy(x => x.IdLoja).ToList();
            return Results.Ok(lista);
        });

        app.MapGet("/api/Meta", (HttpRequest r) =>
        {
            if (!Periodo(r.Query["Mes"], r.Query["Ano"], out var ini, out var fim))
                return Results.BadRequest("Mes: month name, Ano: year");
            int idLoja = Inteiro(r.Query["IdLoja"]);
            return Results.Ok(dados.Lojas.Where(l => idLoja <= 0 || l.IdLoja == idLoja).Select(l =>
            {
                var vendas = Math.Round(Dias(ini, fim).Sum(d => VendaDia(l, d)), 2);
                var pct = l.MetaMensal > 0 ? Math.Round(vendas / l.MetaMensal * 100, 2) : 0;
                return new MetaLoja(l.IdLoja, l.Cidade, l.MetaMensal, vendas, pct);
            }).ToList());
        });

        app.MapGet("/api/Mensagem", (HttpRequest r) =>
        {
            if (!Autorizado(r)) return Results.Unauthorized();
            if (!Periodo(r.Query["Campo1"], r.Query["Campo2"], out var ini, out var fim))
                return Results.BadRequest("Campo1/Campo2: d/M/yyyy");
            return Results.Ok(Copia(estado.Mensagens)
                .Where(m => TryData(m.Data, out var d) && d.Date >= ini && d.Date <= fim)
                .OrderByDescending(m => TryData(m.Data, out var d) ? d : default).ToList());
        });

        app.MapPost("/api/Mensagem", async (HttpRequest r) =>
        {
            var o = await Corpo(r);
            if (o is null) return Results.BadRequest("JSON body expected");
            if (!Confere(Texto(o, "Login"), Texto(o, "Senha"))) return Results.Unauthorized();
            int idLoja = Inteiro(Texto(o, "IdLoja"));
            var data = TryData(Texto(o, "Data"), out var d) && d.Year > 1 ? d : Agora();
            var m = new Mensagem(idLoja, estado.Cidade(idLoja), Texto(o, "Login"), Texto(o, "Descricao"),
                data.ToString(Estado.FormatoMensagem, CultureInfo.InvariantCulture), Texto(o, "DataLeitura"),
                Texto(o, "UsuarioLeitura"), Inteiro(Texto(o, "Tipo")), Inteiro(Texto(o, "IdUsuario")));
            lock (estado) estado.Mensagens.Add(m);
            return Results.Ok(m);
        });

        app.MapGet("/api/TituloPagar", (HttpRequest r) =>
        {
            int idLoja = Inteiro(r.Query["IdLoja"]);
            return Copia(estado.Titulos).Where(t => idLoja <= 0 || t.IdLoja == idLoja).OrderBy(t => t.Vencimento).ToList();
        });

        // Either by period and store (DataInicial, DataFinal, IdLoja) or by status (Situacao 1..3); filters combine.
        app.MapGet("/api/Ticket", (HttpRequest r) =>
        {
            if (!Autorizado(r)) return Results.Unauthorized();
            var q = r.Query;
            IEnumerable<Ticket> lista = Copia(estado.Tickets);
            if (q.ContainsKey("Situacao"))
            {
                var situacao = Estado.NomeSituacao(Inteiro(q["Situacao"]));
                lista = lista.Where(t => t.Situacao == situacao);
            }
            if (TryData(q["DataInicial"], out var ini))
                lista = lista.Where(t => t.DataAbertura >= ini);
            if (TryData(q["DataFinal"], out var fim))
            {
                if (fim.TimeOfDay == TimeSpan.Zero) fim = fim.AddDays(1).AddTicks(-1);
                lista = lista.Where(t => t.DataAbertura <= fim);
            }
            int idLoja = Inteiro(q["IdLoja"]);
            return Results.Ok(lista.Where(t => idLoja <= 0 || t.IdLoja == idLoja).OrderByDescending(t => t.DataAbertura).ToList());
        });

        app.MapPost("/api/Ticket", async (HttpRequest r) =>
        {
            var o = await Corpo(r);
            if (o is null) return Results.BadRequest("JSON body expected");
            int idLoja = Inteiro(Texto(o, "IdLoja")), idCategoria = Inteiro(Texto(o, "IdCategoria"));
            var abertura = TryData(Texto(o, "DataAbertura"), out var a) && a.Year > 1 ? a : Agora();
            var prazo = TryData(Texto(o, "Prazo"), out var p) && p.Year > 1 ? p : abertura.Date.AddDays(estado.PrazoDias(idCategoria));
            Ticket t;
            lock (estado)
            {
                t = new Ticket(estado.Tickets.Select(x => x.IdTicket).DefaultIfEmpty().Max() + 1, idLoja,
                    Inteiro(Texto(o, "IdDepartamento")), idCategoria, Texto(o, "Assunto"), Texto(o, "Descricao"),
                    Estado.NomeSituacao(1), SemFuso(abertura), SemFuso(prazo), new List<Mensagem>());
                estado.Tickets.Add(t);
            }
            return Results.Ok(t);
        });

        app.MapGet("/api/Estoque", (HttpRequest r) =>
        {
            int idLoja = Inteiro(r.Query["IdLoja"]);
            return dados.Estoque.Where(p => idLoja <= 0 || p.IdLoja == idLoja).ToList();
        });

        app.MapGet("/api/Pedido", (HttpRequest r) =>
        {
            var q = r.Query;
            IEnumerable<Pedido> lista = Copia(estado.Pedidos);
            if (TryData(q["DataInicial"], out var ini))
                lista = lista.Where(p => p.Data >= ini);
            if (TryData(q["DataFinal"], out var fim))
            {
                if (fim.TimeOfDay == TimeSpan.Zero) fim = fim.AddDays(1).AddTicks(-1);
                lista = lista.Where(p => p.Data <= fim);
            }
            int idLoja = Inteiro(q["IdLoja"]);
            return lista.Where(p => idLoja <= 0 || p.Loja.IdLoja == idLoja).OrderByDescending(p => p.Data).ToList();
        });

        app.MapGet("/api/Departamento", () => dados.Departamentos);
        app.MapGet("/api/Categoria", () => dados.Departamentos.SelectMany(d => d.Categorias).ToList());

        // What the app sends here is kept as received; GET lists it so tests can check it.
        app.MapPost("/api/Usuario", async (HttpRequest r) =>
        {
            var o = await Corpo(r);
            if (o is null) return Results.BadRequest("JSON body expected");
            lock (estado) estado.UsuariosRecebidos.Add(o);
            return Results.Ok(o);
        });
        app.MapGet("/api/Usuario", () => { lock (estado) return new JsonArray(estado.UsuariosRecebidos.Select(u => (JsonNode)u.DeepClone()).ToArray()); });
    }

    // ---- Sales: derived from the store's daily base and the day, so any date has figures ----

    static readonly double[] FatorSemana = { 0.6, 0.85, 0.9, 0.95, 1.0, 1.2, 1.35 }; // Sunday..Saturday

    public static double VendaDia(LojaDados loja, DateTime dia)
    {
        double variacao = 0.9 + (dia.DayOfYear * 37 + dia.Year + loja.IdLoja * 11) % 21 / 100.0; // 0.90 .. 1.10
        return Math.Round(loja.VendaDiaria * FatorSemana[(int)dia.DayOfWeek] * variacao, 2);
    }

    static IEnumerable<DateTime> Dias(DateTime ini, DateTime fim)
    {
        for (var d = ini.Date; d <= fim.Date; d = d.AddDays(1)) yield return d;
    }

    // ---- Request parsing ----

    static readonly string[] Meses = { "JANEIRO", "FEVEREIRO", "MARCO", "ABRIL", "MAIO", "JUNHO", "JULHO", "AGOSTO", "SETEMBRO", "OUTUBRO", "NOVEMBRO", "DEZEMBRO" };

    /// <summary>
    /// The period of a report, whole days: two dates d/M/yyyy (one alone is that day); a month name (or number)
    /// and a year; "mes" = the month before the current one; nothing = the current month.
    /// </summary>
    public static bool Periodo(string? campo1, string? campo2, out DateTime ini, out DateTime fim)
    {
        var hoje = DateTime.Today;
        var esteMes = new DateTime(hoje.Year, hoje.Month, 1);
        ini = fim = default;
        if (string.IsNullOrWhiteSpace(campo1))
            ini = esteMes;
        else if (campo1.Trim().Equals("mes", StringComparison.OrdinalIgnoreCase))
            ini = esteMes.AddMonths(-1);
        else if (Mes(campo1) is int mes and > 0)
        {
            int ano = int.TryParse(campo2, out var a) && a is > 0 and < 9999 ? a : hoje.Year;
            ini = new DateTime(ano, mes, 1);
        }
        else if (TryData(campo1, out ini))
        {
            if (!TryData(campo2, out fim)) fim = ini;
            ini = ini.Date;
            fim = fim.Date;
            return true;
        }
        else return false;
        fim = ini.AddMonths(1).AddDays(-1);
        return true;
    }

    static int Mes(string texto)
    {
        var t = texto.Trim().ToUpperInvariant().Replace('Ç', 'C');
        if (int.TryParse(t, out var n)) return n is >= 1 and <= 12 ? n : 0;
        return Array.IndexOf(Meses, t) + 1;
    }

    static readonly string[] Formatos =
    {
        "d/M/yyyy", "d/M/yyyy H:mm", "d/M/yyyy H:mm:ss", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss",
    };

    public static bool TryData(string? texto, out DateTime data)
    {
        texto = texto?.Trim();
        var ok = DateTime.TryParseExact(texto, Formatos, CultureInfo.InvariantCulture, DateTimeStyles.None, out data)
            || DateTime.TryParse(texto, CultureInfo.InvariantCulture, DateTimeStyles.None, out data);
        data = SemFuso(data);
        return ok;
    }

    static DateTime SemFuso(DateTime d) => DateTime.SpecifyKind(d, DateTimeKind.Unspecified);

    static DateTime Agora()
    {
        var agora = DateTime.Now;
        return SemFuso(agora.AddTicks(-(agora.Ticks % TimeSpan.TicksPerSecond)));
    }

    static int Inteiro(string? texto) => int.TryParse(texto, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0;

    static readonly JsonNodeOptions SemCaixa = new() { PropertyNameCaseInsensitive = true };

    static async Task<JsonObject?> Corpo(HttpRequest r)
    {
        try { return await JsonNode.ParseAsync(r.Body, SemCaixa) as JsonObject; }
        catch (JsonException) { return null; }
    }

    /// <summary>A body field as text, whatever its JSON kind ("" when missing or null).</summary>
    static string Texto(JsonObject o, string nome) => o[nome] switch
    {
        null => "",
        JsonValue v when v.GetValueKind() == JsonValueKind.String => v.GetValue<string>(),
        JsonNode n => n.ToJsonString(),
    };
}
