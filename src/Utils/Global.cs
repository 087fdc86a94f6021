/*
 * Static state for the whole process: a shared Configuracao, the current date range, month, year,
 * store and situation selections, and the path suffix COMPLEMENTOENDERECO. PreencheComplemento
 * first lets PreencheData reset the date range from a SubTipo code. It then builds
 * COMPLEMENTOENDERECO from TIPO by joining a path under /api/ with query parameters read from
 * these fields. Callers must set TIPO and the fields that their case reads, such as IDLOJA, MES,
 * ANO or SITUACAO, before the call, and read COMPLEMENTOENDERECO afterwards. Access is not
 * synchronised, so each field holds whatever was written last.
 */
using Plugin.Settings;
using GalbeTra.Model;
using System;
using System.Net;

namespace GalbeTra.Utils
{
    public static class Global
    {
        /// <summary>
        /// Usuario and Senha start empty. PreencheComplemento upper-cases the user and URL-encodes
        /// the password into most query strings.
        /// </summary>
        public static Configuracao CONFIGURACAO = new Configuracao();

        //Controle Dates
        public static DateTime DATAINICIAL = DateTime.Now;
        /// <summary>
        /// Both dates are set when the class is first used and change only through PreencheData or
        /// direct assignment. Their time of day is kept, but the formatted text shows only day,
        /// month and year, or a fixed end-of-day time.
        /// </summary>
        public static DateTime DATAFINAL = DateTime.Now;

        //Controle Campo genérico

        public static string CAMPO1 = string.Empty;
        public static string CAMPO2 = string.Empty;

        /// <summary>
        /// For types 3 and 9, MES is upper-cased and ANO is sent as is; type 26 upper-cases both.
        /// </summary>
        public static string MES = string.Empty;
        public static string TOKEN = string.Empty;
        public static string ANO = string.Empty;
        public static string NOMECIDADE = string.Empty;
        public static bool ADICIONARLOJA = true;

        //Controle Campo genérico/número/loja/grupo/região/competência

        public static int TIPO = 0;
        /// <summary>
        /// PreencheComplemento takes its SubTipo as a parameter and does not read this field.
        /// </summary>
        public static int SUBTIPO = 0;
        public static int IDGRUPO = 0;
        /// <summary>
        /// IDLOJA is sent as IdLoja for types 6, 8, 11, 13, 15, 16, 22, 23 and 25 to 30. The other
        /// /api/Loja types send IdLoja=0.
        /// </summary>
        public static int IDLOJA = 0;
        public static int IDREGIAO = 0;
        /// <summary>
        /// Only type 21 reads SITUACAO.
        /// </summary>
        public static int SITUACAO = 0;

        //Controle de endereço 

        public static string COMPLEMENTOENDERECO = string.Empty;

        /// <summary>
        /// PreencheData runs before the switch so that date-based cases see the new range. Any
        /// exception inside, such as a null Usuario reaching ToUpper, is caught and discarded,
        /// leaving COMPLEMENTOENDERECO with its previous value. A TIPO with no case (0, 17 to 20,
        /// or above 30) also leaves it unchanged.
        /// </summary>
        public static void PreencheComplemento(int SubTipo)
        {
            try
            {
                PreencheData(SubTipo);
                switch (Global.TIPO)
                {
                    // With Usuario "user1", Senha "a b" and SubTipo 1, this produces
                    // /api/Loja/?Campo1=<today>&Campo2=<today>&Login=USER1&Senha=a+b&Tipo=1&IdLoja=0,
                    // because WebUtility.UrlEncode turns the space into +.
                    case 1:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData()
                            + "&Campo2=" + DATAFINAL.RetornaSomenteData() + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper().ToUpper()
                            + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=1&IdLoja=0";
                        break;
                    case 2:
                        // Type 2 sends no dates, only the login, the password and the type.
                        COMPLEMENTOENDERECO = "/api/Loja/?Login=" + Global.CONFIGURACAO.Usuario.ToUpper()
                            + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=2&IdLoja=0";
                        break;
                    case 3:
                        // This case is month-based: Campo1 and Campo2 carry MES and ANO instead of
                        // dates.
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + Global.MES.ToUpper() + "&Campo2=" + Global.ANO
                            + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=3&IdLoja=0";
                        break;
                    case 4:
                        // Types 4, 7, 10, 12 and 24 send the same date range as type 1 with
                        // IdLoja=0 and differ only in Tipo.
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData()
                            + "&Campo2=" + DATAFINAL.RetornaSomenteData() + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper()
                            + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=4&IdLoja=0";
                        break;
                    case 5:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=mes&Campo2=ano&Login=" + Global.CONFIGURACAO.Usuario.ToUpper()
                            + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=5&IdLoja=0";
                        break;
                    case 6:
                        // Type 6 sends the date range together with the chosen store. Types 8, 11,
                        // 13, 22, 23 and 27 to 29 build the same string with their own Tipo.
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData()
                            + "&Campo2=" + DATAFINAL.RetornaSomenteData() + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper()
                            + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=6&IdLoja=" + Global.IDLOJA.ToString();
                        break;
                    case 7:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData() + "&Campo2=" + DATAFINAL.RetornaSomenteData()
                            + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=7&IdLoja=0";
                        break;
                    case 8:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData() + "&Campo2=" + DATAFINAL.RetornaSomenteData()
                            + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=8&IdLoja="
                            + Global.IDLOJA.ToString();
                        break;
                    case 9:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + Global.MES.ToUpper() + "&Campo2=" + Global.ANO
                            + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=9&IdLoja=0";
                        break;
                    case 10:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData()
                            + "&Campo2=" + DATAFINAL.RetornaSomenteData() + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper()
                            + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=10&IdLoja=0";
                        break;
                    case 11:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData() + "&Campo2=" + DATAFINAL.RetornaSomenteData()
                            + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=11&IdLoja="
                            + Global.IDLOJA.ToString();
                        break;
                    case 12:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData() + "&Campo2=" + DATAFINAL.RetornaSomenteData()
                            + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=12&IdLoja=0";
                        break;
                    case 13:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData() + "&Campo2=" + DATAFINAL.RetornaSomenteData()
                            + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=13&IdLoja="
                            + Global.IDLOJA.ToString();
                        break;
                    case 14:
                        // Type 14 uses the Mensagem controller and sends no IdLoja.
                        COMPLEMENTOENDERECO = "/api/Mensagem/?Campo1=" + DATAINICIAL.RetornaSomenteData() + "&Campo2=" + DATAFINAL.RetornaSomenteData()
                           + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=14";
                        break;
                    case 15:
                        // Type 15 sends only the store, with no login or password. Types 25 and 26
                        // do the same for their own controllers, and 26 adds the month and year.
                        COMPLEMENTOENDERECO = "/api/TituloPagar/?IdLoja=" + Global.IDLOJA.ToString();
                        break;
                    case 16:
                        // Ticket and Pedido (type 30) use the parameter names DataInicial and
                        // DataFinal. DataFinal carries RetornaDataFinal's text, so the range ends
                        // at that day's last second.
                        COMPLEMENTOENDERECO = "/api/Ticket/?DataInicial=" + DATAINICIAL.RetornaSomenteData() + "&DataFinal=" 
                            + DATAFINAL.RetornaDataFinal() + "&IdLoja=" + Global.IDLOJA.ToString();
                        break;
                    case 21:
                        // Type 21 selects tickets by SITUACAO and ends the query with an empty
                        // value parameter.
                        COMPLEMENTOENDERECO = "/api/Ticket/?Situacao=" + Global.SITUACAO.ToString() + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() +
                            "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&value=";
                        break;
                    case 22:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData() + "&Campo2=" + DATAFINAL.RetornaSomenteData()
                            + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=22&IdLoja="
                            + Global.IDLOJA.ToString();
                        break;
                    case 23:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData() + "&Campo2=" + DATAFINAL.RetornaSomenteData()
                            + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=23&IdLoja="
                            + Global.IDLOJA.ToString();
                        break;
                    case 24:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + DATAINICIAL.RetornaSomenteData() + "&Campo2="
                            + DATAFINAL.RetornaSomenteData() + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper().ToUpper() + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=24&IdLoja=0";
                        break;
                    case 25:
                        COMPLEMENTOENDERECO = "/api/Estoque/?IdLoja=" + Global.IDLOJA.ToString();
                        break;
                    case 26:
                        // Type 26 calls ToUpper on both MES and ANO, so either one being null
                        // throws, and the catch swallows it.
                        COMPLEMENTOENDERECO = "/api/Meta/?IdLoja=" + IDLOJA.ToString() + "&Mes="
                            + MES.ToUpper() + "&Ano=" + ANO.ToUpper();
                        break;
                    case 27:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + Global.DATAINICIAL.RetornaSomenteData()
                            + "&Campo2=" + Global.DATAFINAL.RetornaSomenteData() + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper()
                            + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=27&IdLoja=" + Global.IDLOJA.ToString();
                        break;
                    case 28:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + Global.DATAINICIAL.RetornaSomenteData()
                            + "&Campo2=" + Global.DATAFINAL.RetornaSomenteData() + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper()
                            + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=28&IdLoja=" + Global.IDLOJA.ToString();
                        break;
                    case 29:
                        COMPLEMENTOENDERECO = "/api/Loja/?Campo1=" + Global.DATAINICIAL.RetornaSomenteData() + "&Campo2="
                            + Global.DATAFINAL.RetornaSomenteData() + "&Login=" + Global.CONFIGURACAO.Usuario.ToUpper()
                            + "&Senha=" + WebUtility.UrlEncode(Global.CONFIGURACAO.Senha) + "&Tipo=29&IdLoja=" + Global.IDLOJA.ToString();
                        break;
                    case 30:
                        COMPLEMENTOENDERECO = "/api/Pedido/?DataInicial=" + DATAINICIAL.RetornaSomenteData() + "&DataFinal=" + DATAFINAL.RetornaDataFinal() + "&IdLoja=" + Global.IDLOJA.ToString();
                        break;

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Codes outside 1 to 5 leave DATAINICIAL and DATAFINAL as they were, so values set
        /// directly survive a call with such a code. Each range ends now and includes today: code 4
        /// starts 2 days back to cover 3 days, and code 5 starts 6 days back to cover 7.
        /// </summary>
        private static void PreencheData(int SubTipo)
        {
            try
            {
                switch (SubTipo)
                {
                    case 1://Hoje
                        // DateTime.Now is read twice, so the two values can differ slightly in
                        // time, but they fall on the same date except across midnight.
                        DATAINICIAL = DateTime.Now;
                        DATAFINAL = DateTime.Now;
                        break;

                    case 2://Ontem
                        DATAINICIAL = DateTime.Now.AddDays(-1);
                        DATAFINAL = DateTime.Now.AddDays(-1);
                        break;

                    case 3://Hoje Com Ontem
                        DATAINICIAL = DateTime.Now.AddDays(-1);
                        DATAFINAL = DateTime.Now;
                        break;
                    case 4://Ultimos 3 Dias
                        DATAINICIAL = DateTime.Now.AddDays(-2);
                        DATAFINAL = DateTime.Now;
                        break;
                    case 5://Ultimos 7 Dias
                        DATAINICIAL = DateTime.Now.AddDays(-6);
                        DATAFINAL = DateTime.Now;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }




    }
}
