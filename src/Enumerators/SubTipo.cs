namespace GalbeTra.Enumerators
{
    /// <summary>
    /// Período do relatório; de 1 a 5 são as faixas que Global.PreencheData preenche.
    /// </summary>
    public enum SubTipo
    {
        DIA_HOJE = 1,
        DIA_ONTEM = 2,
        DIA_HOJE_ONTEM = 3,
        DIA_ULTIMOS_3_DIAS = 4,
        DIA_ULTIMOS_7_DIAS = 5,
        DIA_ULTIMAS_4_SEMANAS = 6,
        DIA_ESCOLHER = 7
    }
}
