using System.Globalization;
using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using GalbeTra.Model;
using GalbeTra.Utils;
using Host;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalbeTra.Tests;

/// <summary>
/// Each test: a fresh server stand-in on a free port that every HTTP request of the app reaches (as
/// its proxy, as http_proxy does for a run), settings of its own, and the app started anew on the
/// phone stand-in, driven by the commands a user types.
/// </summary>
public abstract class Cenario : IDisposable
{
    protected const string Email = "gerente@lojas.example";
    protected const string Senha = "senha123";

    protected readonly WebApplication Servidor;
    protected readonly Telefone Telefone;
    protected readonly List<string> Saidas = new();
    readonly string _dados = Path.Combine(Path.GetTempPath(), "galbetra-testes", Guid.NewGuid().ToString("N"));

    protected Cenario()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dados);
        Global.CONFIGURACAO = new Configuracao();
        Servidor = global::Servidor.ServidorStandIn.Criar(new[] { "--urls", "http://127.0.0.1:0" });
        Servidor.StartAsync().GetAwaiter().GetResult();
        HttpClient.DefaultProxy = new WebProxy(Servidor.Urls.First());
        Telefone = NovoTelefone();
    }

    protected Telefone NovoTelefone() => new Telefone { Saida = Saidas.Add };

    protected string Tela => Telefone.Tela();

    protected string Executar(string comando)
    {
        var tela = Telefone.Executar(comando);
        Assert.False(tela.StartsWith("error:"), $"{comando}: {tela}");
        return tela;
    }

    /// <summary>The number of the control whose value is the text (or, failing that, holds it).</summary>
    protected int Numero(string texto)
    {
        var linhas = Tela.Split('\n').Select(l => Regex.Match(l.TrimEnd(), @"^(\d+) ([^:]*: ?(.*))$")).Where(m => m.Success).ToList();
        var linha = linhas.FirstOrDefault(m => m.Groups[3].Value == texto) ?? linhas.FirstOrDefault(m => m.Groups[2].Value.Contains(texto));
        Assert.True(linha != null, $"'{texto}' is not on the screen:\n{Tela}");
        return int.Parse(linha.Groups[1].Value);
    }

    protected string Tocar(string texto) => Executar($"tap {Numero(texto)}");

    protected string Digitar(string campo, string texto) => Executar($"type {Numero(campo)} {texto}");

    protected string Entrar(string email = Email, string senha = Senha)
    {
        Digitar("[Login] entry", email);
        Digitar("[Senha] entry", senha);
        return Tocar("Login");
    }

    /// <summary>Opens the menu, expands the group unless it is open, and taps the report.</summary>
    protected string Abrir(string grupo, string relatorio)
    {
        if (!Executar("menu").Split('\n').Any(l => l.EndsWith("row: " + relatorio)))
            Tocar(grupo);
        return Tocar(relatorio);
    }

    protected static string Moeda(double valor) => string.Format("{0:C}", valor);

    protected static double Valor(string moeda) => double.Parse(moeda, NumberStyles.Currency, CultureInfo.CurrentCulture);

    /// <summary>The list rows of a screen, each as the texts of its cell.</summary>
    protected static List<string[]> Linhas(string tela) =>
        tela.Split('\n').Select(l => Regex.Match(l.TrimEnd(), @"^\d+ row: (.*)$")).Where(m => m.Success)
            .Select(m => m.Groups[1].Value.Split(" | ")).ToList();

    /// <summary>The server stand-in's data, to set up or read what the app sent.</summary>
    protected global::Servidor.Estado Estado => Servidor.Services.GetRequiredService<global::Servidor.Estado>();

    /// <summary>What the server stand-in answers the app's report user for this address.</summary>
    protected JsonArray Consultar(string endereco) =>
        (JsonArray)JsonNode.Parse(new HttpClient().GetStringAsync(Servidor.Urls.First() + endereco + "&Login=GERENTE&Senha=1234").GetAwaiter().GetResult());

    public void Dispose()
    {
        Telefone.Dispose();
        Servidor.StopAsync().GetAwaiter().GetResult();
        if (Directory.Exists(_dados)) Directory.Delete(_dados, true);
        Assert.DoesNotContain(Saidas, s => s.StartsWith("error:") || s.StartsWith("warning:"));
    }
}
