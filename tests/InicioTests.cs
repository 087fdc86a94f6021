/*
 * Checks the app's start page, the menu's expanding groups, and the connection settings pages:
 * saving a missing configuration, switching between the two connections, turning the active one
 * off, and cancelling an edit. Settings are checked both through the screen text and through
 * Settings and Global.CONFIGURACAO. One test disposes the phone and starts a second one to show
 * that the saved values are read back by a new app.
 */
using GalbeTra.Helpers;
using GalbeTra.Utils;
using GalbeTra.View;
using Xamarin.Forms;
using Xunit;

namespace GalbeTra.Tests;

/// <summary>The app's start, the menu and the connection settings.</summary>
public class InicioTests : Cenario
{
    [Fact]
    public void AppStartsOnLogin()
    {
        Assert.StartsWith("== Login ==", Tela);
        // The root page is a NavigationPage, and its current page is Login.
        Assert.True(Telefone.NaUi(() => ((NavigationPage)Application.Current.MainPage).CurrentPage is Login));
    }

    [Fact]
    public void HeaderTapExpandsOnlyItsGroupAndASecondTapCollapsesIt()
    {
        Entrar();
        Executar("menu");
        // When the menu first opens, no group is expanded.
        Assert.DoesNotContain("row: Hoje", Tela);
        var aberto = Tocar("Metas");
        Assert.Contains("row: Atingimento", aberto);
        Assert.DoesNotContain("row: Hoje", aberto);
        Assert.DoesNotContain("row: Atingimento", Tocar("Metas"));
    }

    [Fact]
    public void ReportWithoutConfigurationAsksForIt_AndTheSavedOneStaysForANewApp()
    {
        Entrar();
        // An empty Configuracao is set on the UI thread, so the next report finds no
        // configuration.
        Telefone.NaUi(() => Global.CONFIGURACAO = new Model.Configuracao());
        var tela = Abrir("Vendas", "Hoje");
        Assert.Contains("Mensagem: Sistema sem configuração!!", Telefone.Alertas);
        // Instead of the report, the configuration tabs open on their first tab.
        Assert.Contains("tabs: 1 Configurações Servidor *", tela);

        Digitar("[Nome da Conexão]", "Loja Nova");
        Digitar("[Usuário]", "SUPERVISOR");
        Digitar("[Senha]", "4321");
        Tocar("Salvar");
        Assert.Contains("Confirmação: Configurações salvas com sucesso!!", Telefone.Alertas);
        Assert.Equal("SUPERVISOR", Global.CONFIGURACAO.Usuario);
        Assert.Equal("Loja Nova", Global.CONFIGURACAO.NomeConexao);

        // Disposes the first phone, clears the global configuration, and builds a new one.
        // Constructing ConfiguracaoViewModel there must load the saved user back into
        // Global.CONFIGURACAO.
        Telefone.Dispose();
        Global.CONFIGURACAO = new Model.Configuracao();
        using var outro = NovoTelefone();
        outro.NaUi(() => new ViewModel.ConfiguracaoViewModel());
        Assert.Equal("SUPERVISOR", Global.CONFIGURACAO.Usuario);
        // The new app's login entry comes back filled with the stored email.
        Assert.Equal(Email, outro.Tela().Split('\n')[1].Split("entry: ")[1]);
    }

    [Fact]
    public void SwitchOfTheOtherConnectionMakesItTheActiveOne()
    {
        Entrar();
        Abrir("Configurações", "Selecionar Conexão");
        Tocar("Minha Conexão");
        Executar("tab 2");
        Digitar("[Nome da Conexão]", "Matriz");
        Digitar("[Nome do Servidor]", "matriz.lojas.example");
        Digitar("[Porta de conexão]", "8080");
        Digitar("[Usuário]", "SUPERVISOR");
        Digitar("[Senha]", "4321");
        Tocar("Salvar");

        var tela = Abrir("Configurações", "Selecionar Conexão");
        Assert.Contains("row: Minha Conexão", tela);
        // The first switch that is off is the row of the second connection.
        var segunda = Numero("row switch: off");
        tela = Executar($"toggle {segunda}");
        Assert.False(Settings.Ativa);
        Assert.True(Settings.AtivaSecundaria);
        Assert.Contains($"{segunda} row switch: on", tela);
        // The first connection's switch sits two lines above the second one and is now off, so
        // only one connection is active.
        Assert.Contains($"{segunda - 2} row switch: off", tela);

        tela = Abrir("Vendas", "Hoje");
        Assert.DoesNotContain("Mensagem: Sistema sem configuração!!", Telefone.Alertas);
        // The address suffix now carries the second connection's user and password as query
        // parameters.
        Assert.Contains("Login=SUPERVISOR&Senha=4321", Global.COMPLEMENTOENDERECO);
        Assert.Contains(Linhas(tela), l => l.Contains("CURITIBA"));
    }

    [Fact]
    public void ActiveSwitchTurnedOffIsSavedOff()
    {
        Entrar();
        Abrir("Configurações", "Selecionar Conexão");
        Assert.Contains("row switch: off", Executar($"toggle {Numero("row switch: on")}"));
        Assert.False(Settings.Ativa);
    }

    [Fact]
    public void CancelarDropsTheEditsAndGoesBack()
    {
        Entrar();
        Abrir("Configurações", "Selecionar Conexão");
        Tocar("Minha Conexão");
        Digitar("[Nome da Conexão]", "Rascunho");
        var tela = Tocar("Cancelar");
        Assert.StartsWith("== SelecionarConexao ==", tela);
        Assert.Contains("row: Minha Conexão", tela);
        // Reopening the connection shows the old name, so the edit was not saved.
        Assert.Contains("[Nome da Conexão] entry: Minha Conexão", Tocar("Minha Conexão"));
    }
}
