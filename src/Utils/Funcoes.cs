/*
 * Extension methods that forward to Ferramentas. The two that take an int month add 1 before
 * forwarding, so they expect a zero-based month: 0 gives month 1, 11 gives month 12, and 12 throws
 * when the DateTime is built.
 */
using System;

namespace GalbeTra.Utils
{
    public static class Funcoes
    {

        #region DateTime

        public static string RetornaSomenteData(this DateTime data)
        {
            return Ferramentas.RetornaSomenteData(data);
        }
        public static DateTime RetornaDataInicial(this int Mes, int ano)
        {
            return Ferramentas.RetornaDataInicial(Mes + 1, ano);
        }
        public static DateTime RetornaDataFinal(this int mes, int ano)
        {
            return Ferramentas.RetornaDataFinal(mes + 1, ano);
        }
        public static string RetornaDataFinal(this DateTime data)
        {
            return Ferramentas.RetornaDataFinal(data);
        }
        public static double QuantidadeDomingosEntreDuasDatas(this DateTime Inicial, DateTime Final)
        {
            return Ferramentas.QuantidadeDomingosEntreDuasDatas(Inicial, Final);
        }

        #endregion

    }
}
