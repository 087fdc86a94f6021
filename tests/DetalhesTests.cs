/*
 * Drives the app through the shared Cenario helpers to check the pages opened by tapping a row in
 * a report list (ticket interactions, bill detail, order products) and the two pages that send
 * (message reply, new ticket). Each test opens a menu entry with Abrir, acts with Tocar, Digitar
 * and Executar, and reads back the screen text or the recorded alerts. Server data is changed only
 * through Estado, under its lock, before the app reads it again.
 */
using Xunit;

namespace GalbeTra.Tests;

/// <summary>The detail pages that a tapped row opens, and the pages that send.</summary>
public class DetalhesTests : Cenario
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test here starts already signed in.
    /// </summary>
    public DetalhesTests() => Entrar();

    [Fact]
    public void TappedTicketOpensItsInteractions_AndVoltarGoesBack()
    {
        Abrir("Atendimento", "Tickets por Situação");
        // Numero finds the numbered screen line of the picker, which the choose command needs in
        // order to set its value.
        Executar($"choose {Numero("[Situação] picker")} EM ATENDIMENTO");
        Tocar("Consultar");
        // Tapping the ticket's subject opens its interactions. The first cell of each row is the
        // interaction text.
        var tela = Tocar("Sistema lento");
        Assert.StartsWith("== Ticket 2 - Sistema lento ==", tela);
        Assert.Equal(new[] { "Lentidao desde a abertura", "Verificando o servidor da loja" }, Linhas(tela).Select(l => l[0]));
        Assert.StartsWith("== ResultadoTicket ==", Tocar("Voltar"));
    }

    [Fact]
    public void TicketDeadlineSkipsSundaysAndThatYearsCarnival()
    {
        // Estado is read once, so the lock and the Add use the same object.
        var estado = Estado;
        // The new ticket is added while holding the state's lock, so no other code that locks the
        // same object sees it half added.
        lock (estado)
            estado.Tickets.Add(new global::Servidor.Ticket(99, 1, 1, 1, "Carnaval", "Prazo sobre o Carnaval", "ABERTO",
                new DateTime(2026, 2, 13), new DateTime(2026, 2, 20), new()));
        Abrir("Atendimento", "Tickets por Situação");
        Executar($"choose {Numero("[Situação] picker")} ABERTO");
        Tocar("Consultar");
        // Reads the Prazo the app computed for the new ticket straight from the current detail
        // page's view model, running on the UI thread through NaUi. The asserted value is the
        // deadline after the days named in the test are skipped.
        var prazo = Telefone.NaUi(() => ((ViewModel.ConsultaViewModel)((Xamarin.Forms.NavigationPage)App.MasterDetail.Detail).CurrentPage.BindingContext)
            .ListaDeTickets.Single(t => t.Assunto == "Carnaval").Prazo);
        Assert.Equal(new DateTime(2026, 2, 23), prazo);
    }

    [Fact]
    public void PullOnATicketsInteractionsListsOneAddedSince()
    {
        Abrir("Atendimento", "Tickets por Situação");
        Executar($"choose {Numero("[Situação] picker")} EM ATENDIMENTO");
        Tocar("Consultar");
        Tocar("Sistema lento");
        var estado = Estado;
        // The interaction is added after the ticket page is already open, so only the refresh
        // below can bring it onto the screen.
        lock (estado)
            estado.Tickets.Single(t => t.IdTicket == 2).Interacoes.Add(new global::Servidor.Mensagem(2, "LONDRINA", "SUPORTE",
                "Servidor reiniciado", DateTime.Now.ToString("dd/MM/yyyy HH:mm"), "", "", 2, 9));
        var tela = Executar("refresh");
        Assert.StartsWith("== Ticket 2 - Sistema lento ==", tela);
        // The new interaction must be the last row, after the two existing ones.
        Assert.Equal("Servidor reiniciado", Linhas(tela)[^1][0]);
    }

    [Fact]
    public void TappedTitleOpensItsDetail()
    {
        Abrir("Financeiro", "Títulos a Pagar");
        Tocar("CURITIBA");
        var tela = Tocar("DISTRIBUIDORA SUL");
        Assert.StartsWith("== Título a Pagar ==", tela);
        Assert.Contains("label: Documento: NF 10231", tela);
        // The due date is relative to today, so the expected text is formatted the same way each
        // run.
        Assert.Contains($"label: Vencimento: {DateTime.Today.AddDays(5):dd/MM/yyyy}", tela);
        Assert.Contains("label: Valor: " + Moeda(4520.75), tela);
    }

    [Fact]
    public void TappedOrderOpensItsProductsWithTheirTotal()
    {
        Abrir("Financeiro", "Pedidos");
        Tocar("LONDRINA");
        var tela = Tocar("P-0002");
        Assert.Equal(new[] { "MEIA ESPORTIVA", "CAMISETA BASICA M", "BONE ABA RETA" }, Linhas(tela).Select(l => l[0]));
        // Worked total: 50 × 7.50 + 15 × 19.90 + 5 × 34.90 − 4.90 = 375 + 298.50 + 174.50 − 4.90 =
        // 843.10.
        Assert.Contains("label: Total: " + Moeda(50 * 7.50 + 15 * 19.90 + 5 * 34.90 - 4.90), tela);
    }

    [Fact]
    public void ReplyToAMessageSendsItToItsStore_AndItComesBackInTheList()
    {
        Abrir("Atendimento", "Mensagens");
        Tocar("Consultar");
        // The line just below the message's row is the action that opens the reply page. Two lines
        // below deletes the message (see RelatoriosTests).
        var tela = Executar($"tap {Numero("Vitrine nova montada") + 1}");
        Assert.StartsWith("== EnviarMensagem ==", tela);
        Digitar("editor", "Vitrine aprovada");
        Assert.StartsWith("== Mensagens ==", Tocar("Enviar"));
        // Exactly one alert has been recorded by this point, and it is the confirmation.
        Assert.Equal("Mensagem: Mensagem enviada com sucesso!!", Assert.Single(Telefone.Alertas));

        Abrir("Atendimento", "Mensagens");
        Assert.Contains(Linhas(Tocar("Consultar")), l => l[0] == "LONDRINA" && l[^1] == "Vitrine aprovada");
    }

    [Fact]
    public void TicketOpenedForAStoreComesBackInItsList()
    {
        Abrir("Atendimento", "Abrir Ticket");
        Tocar("MARINGA");
        Tocar("Enviar");
        // Sending with no department, category or description raises this alert and leaves the
        // page open.
        Assert.Equal("Mensagem: Escolha o departamento e a categoria e descreva o problema!!", Assert.Single(Telefone.Alertas));

        Executar($"choose {Numero("[Departamento] picker")} INFORMATICA");
        // After a department is chosen, the category picker shows no selection (the "-") and
        // offers only that department's categories.
        Assert.Contains("[Categoria] picker: - (EQUIPAMENTOS | SISTEMA)", Tela);
        Executar($"choose {Numero("[Categoria] picker")} SISTEMA");
        Digitar("[Descreva o problema] editor", "Caixa 3 sem acesso");
        Assert.StartsWith("== Selecionar ==", Tocar("Enviar"));
        Assert.Equal("Mensagem: Ticket aberto com sucesso!!", Telefone.Alertas[^1]);

        Abrir("Atendimento", "Tickets da Loja");
        // Exactly one row of the store's list has the SISTEMA category, and its second cell is the
        // ABERTO status.
        Assert.Equal(new[] { "SISTEMA", "ABERTO" }, Assert.Single(Linhas(Tocar("MARINGA")), l => l[0] == "SISTEMA"));
    }
}
