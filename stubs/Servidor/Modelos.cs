/*
 * Turns dados.json into the state that one server instance answers from. Dados.Carregar takes an
 * explicit path or the first dados.json found beside the base directory, the assembly or the
 * working directory, and throws when none exists. It reads property names in any case and skips
 * comments, and a null result becomes an empty Dados. Estado fixes each day offset against the
 * date it is given, with the time part dropped: a message with Dias 1 and Hora "09:30" dates from
 * 09:30 the day before, and an unparseable hour counts as midnight. Ticket deadlines add the
 * category's PrazoAtendimento, or 3 days for an unknown category, and each order line's ValorTotal
 * is recomputed as quantity times unit price, rounded to cents.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Servidor;

// Shapes sent to the app: property names are serialized exactly as written here.

public sealed record Token(bool Authenticated, string Created, string Expiration, string AccessToken, string Message);

public sealed record Usuario(int IdUsuarioSistema, string Email, string Password, string Servidor, string Porta,
    string LoginSistema, string SenhaSistema, string? Login = null, string? Senha = null, string? Token = null)
{
    public static readonly Usuario Vazio = new(0, "", "", "", "", "", "", "", "", "");
}

public sealed record LojaResultado(int IdLoja, string Cidade, double TotalVenda, double TotalSangria, double Diferenca,
    int Posicao, string Clima, string Temperatura);

public sealed record Mensagem(int IdLoja, string Cidade, string Login, string Descricao, string Data, string DataLeitura,
    string UsuarioLeitura, int Tipo, int IdUsuario);

public sealed record TituloPagar(int IdTituloPagar, int IdLoja, string Fornecedor, string Documento, DateTime Vencimento, double Valor);

public sealed record Ticket(int IdTicket, int IdLoja, int IdDepartamento, int IdCategoria, string Assunto, string Descricao,
    string Situacao, DateTime DataAbertura, DateTime Prazo, List<Mensagem> Interacoes);

public sealed record Produto(int IdLoja, string Descricao, double QTD, double qtdatacadooulojaestqrec, double qtdestqretaguarda, string Unidade);

public sealed record MetaLoja(int IdLoja, string Cidade, double Meta, double Vendas, double PercentualVenda);

public sealed record LojaRef(int IdLoja, string Cidade);

public sealed record PedidoProduto(string Descricao, double Quantidade, double ValorUnitario, double ValorTotal, double Desconto);

public sealed record Pedido(int IdPedido, string Codigo, DateTime Data, int Status, string StatusString, int Tipo, string TipoString,
    string Observacao, LojaRef Loja, List<PedidoProduto> Produtos);

public sealed record Categoria(int IdCategoria, string Descricao, int PrazoAtendimento);

public sealed record Departamento(int IdDepartamento, string Descricao, List<Categoria> Categorias);

// Shapes of dados.json. "Dias" is an offset from today (0 today, 1 yesterday, -10 ten days ahead), "Hora" is HH:mm.

public sealed record LojaDados(int IdLoja, string Cidade, double VendaDiaria, double PercentualSangria, double MetaMensal,
    string Clima, string Temperatura);

public sealed record UsuarioRelatorio(string Login, string Senha);

public sealed record MensagemDados(int IdLoja, string Login, string Descricao, int Dias, string Hora, string? Leitura,
    string? UsuarioLeitura, int Tipo, int IdUsuario);

public sealed record TituloDados(int IdTituloPagar, int IdLoja, string Fornecedor, string Documento, int Dias, double Valor);

public sealed record TicketDados(int IdTicket, int IdLoja, int IdDepartamento, int IdCategoria, string Assunto, string Descricao,
    int Situacao, int Dias, string Hora, List<MensagemDados>? Interacoes);

public sealed record PedidoDados(int IdPedido, string Codigo, int IdLoja, int Dias, string Hora, int Status, string StatusString,
    int Tipo, string TipoString, string Observacao, List<PedidoProduto> Produtos);

public sealed class Dados
{
    public List<LojaDados> Lojas { get; set; } = new();
    public List<UsuarioRelatorio> UsuariosRelatorio { get; set; } = new();
    public List<Usuario> UsuariosAcesso { get; set; } = new();
    public List<MensagemDados> Mensagens { get; set; } = new();
    public List<TituloDados> Titulos { get; set; } = new();
    public List<TicketDados> Tickets { get; set; } = new();
    public List<Produto> Estoque { get; set; } = new();
    public List<PedidoDados> Pedidos { get; set; } = new();
    public List<Departamento> Departamentos { get; set; } = new();

    /// <summary>Reads dados.json from the given path, or finds it beside the program / the loaded assembly.</summary>
    public static Dados Carregar(string? caminho = null)
    {
        caminho ??= new[] { AppContext.BaseDirectory, Path.GetDirectoryName(typeof(Dados).Assembly.Location), Directory.GetCurrentDirectory() }
            .Where(d => !string.IsNullOrEmpty(d))
            .Select(d => Path.Combine(d!, "dados.json"))
            .FirstOrDefault(File.Exists)
            ?? throw new FileNotFoundException("dados.json not found beside " + AppContext.BaseDirectory);
        var opcoes = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip };
        return JsonSerializer.Deserialize<Dados>(File.ReadAllText(caminho), opcoes) ?? new Dados();
    }
}

/// <summary>
/// The state of one server instance: the data file's items with their dates fixed from the day the
/// instance was created, plus whatever was POSTed to it. Lock on the instance before touching the lists.
/// </summary>
public sealed class Estado
{
    public Dados Dados { get; }
    public List<Mensagem> Mensagens { get; }
    public List<TituloPagar> Titulos { get; }
    public List<Ticket> Tickets { get; }
    public List<Pedido> Pedidos { get; }
    public HashSet<string> Tokens { get; } = new();
    /// <summary>Bodies POSTed to /api/Usuario, as received.</summary>
    public List<JsonObject> UsuariosRecebidos { get; } = new();

    public Estado(Dados dados, DateTime hoje)
    {
        Dados = dados;
        hoje = DateTime.SpecifyKind(hoje.Date, DateTimeKind.Unspecified);
        Mensagens = dados.Mensagens.Select(m => NovaMensagem(m, m.IdLoja, hoje)).ToList();
        Titulos = dados.Titulos.Select(t => new TituloPagar(t.IdTituloPagar, t.IdLoja, t.Fornecedor, t.Documento,
            hoje.AddDays(-t.Dias), t.Valor)).ToList();
        Tickets = dados.Tickets.Select(t =>
        {
            var abertura = Quando(hoje, t.Dias, t.Hora);
            return new Ticket(t.IdTicket, t.IdLoja, t.IdDepartamento, t.IdCategoria, t.Assunto, t.Descricao,
                NomeSituacao(t.Situacao), abertura, abertura.Date.AddDays(PrazoDias(t.IdCategoria)),
                (t.Interacoes ?? new()).Select(i => NovaMensagem(i, t.IdLoja, hoje)).ToList());
        }).ToList();
        Pedidos = dados.Pedidos.Select(p => new Pedido(p.IdPedido, p.Codigo, Quando(hoje, p.Dias, p.Hora), p.Status,
            p.StatusString, p.Tipo, p.TipoString, p.Observacao, new LojaRef(p.IdLoja, Cidade(p.IdLoja)),
            p.Produtos.Select(x => x with { ValorTotal = Math.Round(x.Quantidade * x.ValorUnitario, 2) }).ToList())).ToList();
    }

    public const string FormatoMensagem = "dd/MM/yyyy HH:mm";

    public string Cidade(int idLoja) => Dados.Lojas.FirstOrDefault(l => l.IdLoja == idLoja)?.Cidade ?? "";

    public int PrazoDias(int idCategoria) =>
        Dados.Departamentos.SelectMany(d => d.Categorias).FirstOrDefault(c => c.IdCategoria == idCategoria)?.PrazoAtendimento ?? 3;

    public static string NomeSituacao(int situacao) => situacao switch
    {
        1 => "ABERTO",
        2 => "EM ATENDIMENTO",
        3 => "FINALIZADO",
        _ => "",
    };

    static DateTime Quando(DateTime hoje, int dias, string? hora) =>
        hoje.AddDays(-dias) + (TimeSpan.TryParse(hora, out var h) ? h : TimeSpan.Zero);

    Mensagem NovaMensagem(MensagemDados m, int idLoja, DateTime hoje)
    {
        var data = Quando(hoje, m.Dias, m.Hora);
        var leitura = string.IsNullOrEmpty(m.Leitura) ? "" : Quando(hoje, m.Dias, m.Leitura).ToString(FormatoMensagem, CultureInfo.InvariantCulture);
        return new Mensagem(idLoja, Cidade(idLoja), m.Login, m.Descricao, data.ToString(FormatoMensagem, CultureInfo.InvariantCulture), leitura,
            m.UsuarioLeitura ?? "", m.Tipo, m.IdUsuario);
    }
}
