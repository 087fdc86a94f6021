/*
 * Report codes used by the menu. The numbers have gaps (2, 7, 10, 12, 18 and 19 are missing), and
 * ConsultaViewModel's switch compares the int values directly, so changing a value changes which
 * report loads.
 */
namespace GalbeTra.Enumerators
{
    /// <summary>
    /// Código de cada relatório do menu; Global.TIPO guarda (int)Tipo.X.
    /// </summary>
    public enum Tipo
    {
        VENDAS = 1,
        VENDAS_ANTERIOR = 3,
        INDICADORES = 4,
        ATINGIMENTO_ANTERIOR = 5,
        MIX = 6,
        VENDAS_POR_HORA = 8,
        PA_PREVISTO = 9,
        PA = 11,
        GOOGLE_MAPS = 13,
        /// <summary>
        /// The menu's "Mensagens" item uses this code, and ConsultaViewModel loads messages for 14.
        /// </summary>
        INADIMPLENCIA_HORA = 14,
        INADIMPLENCIA_DIA = 15,
        DIAS_LOJAS = 16,
        TICKET = 17,
        TROCA = 20,
        NOTA_1000 = 21,
        COMPARATIVO = 22,
        ATINGIMENTO_LOJA = 23,
        PRODUTO_RANKING = 24,
        ESTOQUE_ANALITICO = 25,
        ATINGIMENTO = 26,
        PRODUTO = 27,
        ESTOQUE_CURVA_ABC = 28,
        RESUMO_PRODUTO = 29,
        BASE_ANALITICA_VENDAS = 30,
        SELECIONAR_CONEXAO = 31,
        SAIR = 32
    }
}
