/*
 * Covers signing in, the forgotten-password request and signing out, using Cenario's Entrar,
 * Digitar, Tocar and Abrir. The tests assert what each path leaves behind: the page shown, the
 * alerts raised, the values stored in Settings, SettingsLogin and Global, and what the test server
 * recorded in Estado. Each test changes the server data through Estado.Dados before signing in.
 */
using System.Text.Json.Nodes;
using GalbeTra.Helpers;
using GalbeTra.Utils;
using GalbeTra.View;
using Xamarin.Forms;
using Xunit;

namespace GalbeTra.Tests;

/// <summary>Signing in, the forgotten password and leaving.</summary>
public class EntradaTests : Cenario
{
    [Fact]
    public void KnownUserSignsIn_KeepsTheConnection_AndIsSentToTheServer()
    {
        var tela = Entrar();
        Assert.StartsWith("== Relatórios ==", tela);
        Assert.True(Telefone.NaUi(() => ((NavigationPage)Application.Current.MainPage).CurrentPage is MasterDetail));
        Assert.True(App.IsUserLoggedIn);

        // A successful sign-in stores the server, port, user and password of the connection and
        // marks it active.
        Assert.Equal(("127.0.0.1", "5080", "GERENTE", "1234", true), (Settings.Servidor, Settings.Porta, Settings.Usuario, Settings.Senha, Settings.Ativa));
        Assert.Equal((Email, Senha, "GERENTE", "1234"), (SettingsLogin.Email, SettingsLogin.Password, SettingsLogin.LoginSistema, SettingsLogin.SenhaSistema));
        Assert.Equal("GERENTE", Global.CONFIGURACAO.Usuario);

        // The server recorded exactly one user post, carrying the report credentials and the app's
        // current token.
        var enviado = Assert.Single(Estado.UsuariosRecebidos);
        Assert.Equal("GERENTE", (string)enviado["Login"]);
        Assert.Equal("1234", (string)enviado["Senha"]);
        Assert.Equal(Global.TOKEN, (string)enviado["Token"]);
        Assert.NotEqual("", Global.TOKEN);
    }

    [Fact]
    public void WrongPasswordStaysOnLogin()
    {
        var tela = Entrar(Email, "errada");
        Assert.Equal(new[] { "Mensagem: Usuário/Senha inválidos" }, Telefone.Alertas);
        Assert.StartsWith("== Login ==", tela);
        // A failed sign-in leaves the connection settings unset.
        Assert.Equal("", Settings.Servidor);
    }

    [Fact]
    public void PasswordsWithReservedCharactersSignInAndReachTheReports()
    {
        var dados = Estado.Dados;
        // Copies the first user with `with` and changes only its id and credentials. The password
        // includes &, + and #, and the sign-in and the report below must still work with those
        // characters.
        dados.UsuariosAcesso.Add(dados.UsuariosAcesso[0] with { IdUsuarioSistema = 9, Email = "caixa@lojas.example", Password = "s&nha+1#", LoginSistema = "CAIXA", SenhaSistema = "12&34" });
        dados.UsuariosRelatorio.Add(new global::Servidor.UsuarioRelatorio("CAIXA", "12&34"));
        Assert.StartsWith("== Relatórios ==", Entrar("caixa@lojas.example", "s&nha+1#"));
        Assert.Contains(Linhas(Abrir("Vendas", "Hoje")), l => l.Contains("CURITIBA"));
    }

    [Fact]
    public void UserWithoutItsServerIsToldWhyAndStaysOnLogin()
    {
        var dados = Estado.Dados;
        // Removes the first user's server. The null! only silences the nullable warning.
        dados.UsuariosAcesso[0] = dados.UsuariosAcesso[0] with { Servidor = null! };
        Assert.StartsWith("== Login ==", Entrar());
        // Only the number of alerts is checked, not their text.
        Assert.Single(Telefone.Alertas);
    }

    [Fact]
    public void ForgottenPasswordAnswersForKnownAndUnknownEmail()
    {
        Digitar("[Login] entry", "supervisor@lojas.example");
        Tocar("Esqueci minha senha");
        Digitar("[Login] entry", "ninguem@lojas.example");
        Tocar("Esqueci minha senha");
        Assert.Equal(new[] { "Mensagem: Senha enviada para o e-mail supervisor@lojas.example", "Mensagem: E-mail não cadastrado!!" }, Telefone.Alertas);
    }

    [Fact]
    public void SairOpensLoginWithEmptyFields_AndASecondSignInWorks()
    {
        Entrar();
        var tela = Abrir("Configurações", "Sair");
        Assert.StartsWith("== Login ==", tela);
        // The second screen line is the login entry, with nothing after the colon.
        Assert.Equal("1 [Login] entry:", tela.Split('\n')[1]);
        Assert.Equal("", SettingsLogin.Email);
        Assert.StartsWith("== Relatórios ==", Entrar("supervisor@lojas.example", "super456"));
        Assert.Equal("SUPERVISOR", Global.CONFIGURACAO.Usuario);
    }
}
