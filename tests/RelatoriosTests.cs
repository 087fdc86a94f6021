/*
 * Opens each report from the menu and checks its rows. Most expected values are fetched with
 * Consultar from the same server endpoint the app queries. Currency is formatted with Moeda and
 * parsed back with Valor. Linhas splits the screen into rows of cells, with the TOTAL row last in
 * most lists. A few tests change Estado.Dados or Global.CONFIGURACAO first to check edge cases.
 */
using GalbeTra.Utils;
using Xunit;

namespace GalbeTra.Tests;

/// <summary>The reports, as the menu opens them.</summary>
public class RelatoriosTests : Cenario
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every report test starts already signed in.
    /// </summary>
    public RelatoriosTests() => Entrar();

    [Fact]
    public void VendasHojeListsEachStoreWithATotalRow_AndTheSearchNarrowsIt()
    {
        var tela = Abrir("Vendas", "Hoje");
        Assert.StartsWith("== Resultado ==", tela);
        var hoje = DateTime.Now.RetornaSomenteData();
        // Tipo=1 with the same start and end day asks for today's sales per store. IdLoja=0 asks
        // for all stores.
        var esperado = Consultar($"/api/Loja/?Campo1={hoje}&Campo2={hoje}&Tipo=1&IdLoja=0");
        var linhas = Linhas(tela);
        // The second-to-last cell of each row is the city. The screen adds a final TOTAL row that
        // the server does not return.
        Assert.Equal(esperado.Select(l => (string)l["Cidade"]).Append("TOTAL"), linhas.Select(l => l[^2]));
        Assert.Equal(esperado.Select(l => Moeda((double)l["TotalVenda"])), linhas.SkipLast(1).Select(l => l[^1]));
        // The TOTAL value must match the sum of the store values to two decimal places.
        Assert.Equal(linhas.SkipLast(1).Sum(l => Valor(l[^1])), Valor(linhas[^1][^1]), 2);

        // The lowercase search "curi" still matches CURITIBA, so the filter ignores case.
        Assert.Equal(new[] { "CURITIBA" }, Linhas(Digitar("[Buscar ...] search", "curi")).Select(l => l[^2]));
        // Clearing the search brings back every row: four here, the stores plus TOTAL.
        Assert.Equal(4, Linhas(Digitar("[Buscar ...] search", "")).Count);
    }

    [Fact]
    public void ChosenDates_OneDayOpensResultado_ARangeOpensResultadoSemClima()
    {
        Abrir("Vendas", "Escolher Data");
        Executar("date 1 01/03/2026");
        // Setting both dates to the same day opens Resultado. Leaving the second date untouched
        // (below) makes a range ending today, which opens ResultadoSemClima.
        Executar("date 2 01/03/2026");
        Assert.StartsWith("== Resultado ==", Tocar("Consultar"));

        Abrir("Vendas", "Escolher Data");
        Executar("date 1 01/03/2026");
        var tela = Tocar("Consultar");
        Assert.StartsWith("== ResultadoSemClima ==", tela);
        // The expected query sends the start day unpadded and today as the end.
        var esperado = Consultar($"/api/Loja/?Campo1=1/3/2026&Campo2={DateTime.Now.RetornaSomenteData()}&Tipo=1&IdLoja=0");
        Assert.Equal(Moeda((double)esperado[0]["TotalVenda"]), Linhas(tela)[0][^1]);
    }

    [Fact]
    public void MonthYearReportAsksForTheChosenMonth()
    {
        Abrir("Vendas", "Vendas por Mês");
        Executar($"choose {Numero("[Mês] picker")} Março");
        Executar($"choose {Numero("[Ano] picker")} 2025");
        var tela = Tocar("Consultar");
        Assert.StartsWith("== ResultadoSemClima ==", tela);
        // The month is sent in uppercase without the cedilla, and Tipo=3 selects the month/year
        // report.
        var esperado = Consultar("/api/Loja/?Campo1=MARCO&Campo2=2025&Tipo=3&IdLoja=0");
        Assert.Equal(esperado.Select(l => Moeda((double)l["TotalVenda"])), Linhas(tela).SkipLast(1).Select(l => l[^1]));
    }

    [Fact]
    public void MonthYearWithoutAMonthOpensNothing()
    {
        Abrir("Vendas", "Vendas por Mês");
        Executar($"choose {Numero("[Ano] picker")} 2025");
        // With no month chosen, Consultar stays on the selection page.
        Assert.StartsWith("== SelecionarMesAno ==", Tocar("Consultar"));
    }

    [Fact]
    public void ReportPickedByStoreShowsThatStoreOnly()
    {
        var tela = Abrir("Financeiro", "Mix de Pagamentos");
        Assert.StartsWith("== Selecionar ==", tela);
        Assert.Equal(new[] { "CURITIBA", "LONDRINA", "MARINGA", "TOTAL" }, Linhas(tela).Select(l => l[0]));
        tela = Tocar("LONDRINA");
        Assert.StartsWith("== ResultadoTipoPagamento ==", tela);
        Assert.Equal(new[] { "LONDRINA", "TOTAL" }, Linhas(tela).Select(l => l[0]));
        // Tapping a store records its id in Global.IDLOJA, and LONDRINA's is 2.
        Assert.Equal(2, Global.IDLOJA);
    }

    [Fact]
    public void TotalBalanceLeavesOutTheNfceSatRowLikeTheTotalSales()
    {
        var dados = Estado.Dados;
        // Adds a store row named like the NFC-e/SAT total. The total row's balance must still
        // equal its first value minus its second.
        dados.Lojas.Add(dados.Lojas[0] with { IdLoja = 9, Cidade = "TOTAL NFCE/SAT", PercentualSangria = 0 });
        var total = Linhas(Abrir("Metas", "Atingimento Anterior"))[^1];
        Assert.Equal("TOTAL", total[0]);
        Assert.Equal(Valor(total[1]) - Valor(total[2]), Valor(total[3]), 2);
    }

    [Fact]
    public void CurvaAbcPutsTheTotalBeforeTheLastRow()
    {
        Abrir("Produtos", "Curva ABC");
        // In this report the TOTAL row comes first and the store row second.
        Assert.Equal(new[] { "TOTAL", "MARINGA" }, Linhas(Tocar("MARINGA")).Select(l => l[0]));
    }

    [Fact]
    public void AtingimentoShowsTheStoreGoalAndSalesOfTheMonth()
    {
        Abrir("Metas", "Atingimento");
        Executar($"choose {Numero("[Mês] picker")} Novembro");
        Executar($"choose {Numero("[Ano] picker")} 2025");
        var tela = Tocar("Consultar");
        Assert.StartsWith("== Selecionar ==", tela);
        var meta = Consultar("/api/Meta/?IdLoja=1&Mes=NOVEMBRO&Ano=2025")[0];
        var linha = Assert.Single(Linhas(Tocar("CURITIBA")));
        // The goal is the store's value from the test data. The sales and percentage come from the
        // meta endpoint, and the percentage is shown with two decimals and a % sign.
        Assert.Equal(new[] { "CURITIBA", Moeda(380000), Moeda((double)meta["Vendas"]), $"{(double)meta["PercentualVenda"]:N2}%" }, linha);
    }

    [Fact]
    public void EstoqueListsTheStoreProducts_AndARowTapShowsItsQuantities()
    {
        Abrir("Produtos", "Estoque");
        var tela = Tocar("LONDRINA");
        Assert.Equal(new[] { "CAMISETA BASICA M", "MEIA ESPORTIVA" }, Linhas(tela).Select(l => l[0]));
        Tocar("MEIA ESPORTIVA");
        // Tapping a product raises one alert listing its quantities on three lines.
        Assert.Equal("MEIA ESPORTIVA: Quantidade: 80 PAR\nAtacado/Loja: 20\nRetaguarda: 300", Assert.Single(Telefone.Alertas));
    }

    [Fact]
    public void MensagensListsThePeriodsMessages_AndApagarRemovesOne()
    {
        Abrir("Atendimento", "Mensagens");
        var tela = Tocar("Consultar");
        Assert.StartsWith("== Mensagens ==", tela);
        var linhas = Linhas(tela);
        Assert.Equal(new[] { "Conferir o fechamento do caixa 2", "Vitrine nova montada" }, linhas.Select(l => l[^1]).OrderBy(x => x));
        Assert.Contains(linhas, l => l[0] == "CURITIBA" && l[1].StartsWith(DateTime.Now.ToString("dd/MM/yyyy")));

        // The line two below the message's row deletes it, leaving the other message.
        tela = Executar($"tap {Numero("Vitrine nova montada") + 2}");
        Assert.Equal(new[] { "Conferir o fechamento do caixa 2" }, Linhas(tela).Select(l => l[^1]));
    }

    [Fact]
    public void TicketsBySituacaoListThatStatusOnly()
    {
        Abrir("Atendimento", "Tickets por Situação");
        Executar($"choose {Numero("[Situação] picker")} FINALIZADO");
        var tela = Tocar("Consultar");
        Assert.StartsWith("== ResultadoTicket ==", tela);
        Assert.Equal(new[] { "Ar-condicionado", "Porta de vidro" }, Linhas(tela).Select(l => l[0]).OrderBy(x => x));
        // Every listed ticket has the chosen status in its second cell.
        Assert.All(Linhas(tela), l => Assert.Equal("FINALIZADO", l[1]));
    }

    [Fact]
    public void TitulosAPagarListTheStoreBills()
    {
        Abrir("Financeiro", "Títulos a Pagar");
        var tela = Tocar("CURITIBA");
        Assert.Equal(new[] { "ENERGIA PARANA", "DISTRIBUIDORA SUL" }, Linhas(tela).Select(l => l[0]));
        // The third cell of the second row is the bill's value.
        Assert.Equal(Moeda(4520.75), Linhas(tela)[1][2]);
    }

    [Fact]
    public void PedidosListTheOrdersOfTheLastSevenDaysWithTheirTotals()
    {
        Abrir("Financeiro", "Pedidos");
        // Tapping TOTAL lists the orders of every store.
        var linhas = Linhas(Tocar("TOTAL"));
        Assert.Equal(new[] { "P-0001", "P-0002", "P-0003" }, linhas.Select(l => l[0]).OrderBy(x => x));
        // Worked total: 20 × 19.90 + 10 × 79.90 − 15 = 398 + 799 − 15 = 1182.00.
        Assert.Equal(Moeda(20 * 19.90 + 10 * 79.90 - 15), linhas.Single(l => l[0] == "P-0001")[2]);
    }

    [Fact]
    public void AReportUserTheServerRefusesLeavesTheListEmpty()
    {
        // A wrong report password makes the server refuse the report query, and the list stays
        // empty.
        Telefone.NaUi(() => Global.CONFIGURACAO.Senha = "errada");
        Assert.Empty(Linhas(Abrir("Vendas", "Hoje")));
    }
}
