/*
 * Static date and display helpers. QuantidadeDomingosEntreDuasDatas steps day by day through a
 * range, counting Sundays and a fixed list of holidays, some of them derived from Easter by
 * DomingoDePascoa. RetornaSomenteData and RetornaDataFinal(DateTime) turn a date into
 * day/month/year text, and the second adds an end-of-day time. Funcoes exposes these as extension
 * methods, which Global uses to build query strings. Imagem and ImagemPosicao map codes and signed
 * numbers to image file names.
 */
using System;

namespace GalbeTra.Utils
{
    public class Ferramentas
    {
        /// <summary>
        /// Both ends of the range count, so a single Sunday passed as both Inicial and Final gives
        /// 1, and an Inicial later than Final gives 0. A day counts once even when a fixed holiday
        /// falls on a Sunday, because the tests are joined by ||. Only the date parts are compared,
        /// so times of day never add or drop a day.
        /// </summary>
        public static double QuantidadeDomingosEntreDuasDatas(DateTime Inicial, DateTime Final)
        {
            double Dias = 0;
            while (Inicial.Date <= Final.Date)
            {
                // Easter is recomputed for every day visited, so a range that crosses into a new
                // year uses that year's movable holidays.
                DateTime Pascoa = DomingoDePascoa(Inicial.Year);
                if (Inicial.DayOfWeek == DayOfWeek.Sunday || //DOMINGOS 
                         (Inicial.Day == 1 && Inicial.Month == 1) || //Ano Novo
                         Inicial.Date == Pascoa.AddDays(-48) || // Carnaval
                         Inicial.Date == Pascoa.AddDays(-47) || // Carnaval
                         Inicial.Date == Pascoa.AddDays(-2) || // Sexta-feira Santa
                         (Inicial.Day == 21 && Inicial.Month == 4) || // Tiradentes
                         (Inicial.Day == 1 && Inicial.Month == 5) || // Dia do Trabalhador
                         Inicial.Date == Pascoa.AddDays(60) || // Corpus Christi
                         (Inicial.Day == 7 && Inicial.Month == 9) || // Independência do Brasil
                         (Inicial.Day == 12 && Inicial.Month == 10) || // NSra de Aparecida
                         (Inicial.Day == 15 && Inicial.Month == 11) || // Proclamação da República
                         (Inicial.Day == 25 && Inicial.Month == 12)) // Natal

                {
                    Dias = Dias + 1;
                }

                // Inicial is a local copy of the caller's DateTime, so advancing it here leaves
                // the caller's value unchanged.
                Inicial = Inicial.AddDays(1);
            }

            return Dias;
        }

        /// <summary>
        /// Domingo de Páscoa do ano no calendário gregoriano (algoritmo de Meeus/Jones/Butcher);
        /// Carnaval, Sexta-feira Santa e Corpus Christi contam a partir dele.
        /// </summary>
        private static DateTime DomingoDePascoa(int Ano)
        {
            int a = Ano % 19, b = Ano / 100, c = Ano % 100, d = b / 4, e = b % 4;
            int f = (b + 8) / 25, g = (b - f + 1) / 3, h = (19 * a + b - d - g + 15) % 30;
            int i = c / 4, k = c % 4, l = (32 + 2 * e + 2 * i - h - k) % 7, m = (a + 11 * h + 22 * l) / 451;
            // Integer division of the final sum by 31 gives the month, and the remainder plus 1
            // gives the day. For example, a sum of 124 gives month 4, day 1, and a sum of 118
            // gives month 3, day 26.
            return new DateTime(Ano, (h + l - 7 * m + 114) / 31, (h + l - 7 * m + 114) % 31 + 1);
        }

        /// <summary>
        /// The text has no zero padding and no culture format, so day 5 of month 3 becomes "5/3/"
        /// followed by the year.
        /// </summary>
        public static string RetornaSomenteData(DateTime data)
        {
            return data.Day.ToString() + "/" + data.Month.ToString() + "/" + data.Year.ToString();
        }
        /// <summary>
        /// Returns the same text as RetornaSomenteData plus " 23:59:59", which marks the last
        /// second of that day.
        /// </summary>
        public static string RetornaDataFinal(DateTime data)
        {
            return data.Day.ToString() + "/" + data.Month.ToString() + "/" + data.Year.ToString() + " 23:59:59";
        }
        /// <summary>
        /// Matching is exact on the text, so "05" or " 5" do not match "5". "3200", any other
        /// unmatched text and a null string all reach sol.png without throwing.
        /// </summary>
        public static string Imagem(string Clima)
        {
            switch (Clima)
            {
                case "0":
                    return "chuva.png";
                case "1":
                    return "chuva.png";
                case "2":
                    return "chuva.png";
                case "3":
                    return "chuva.png";
                case "4":
                    return "chuva.png";
                case "5":
                    return "chuva.png";
                case "6":
                    return "frio.png";
                case "7":
                    return "frio.png";
                case "8":
                    return "frio.png";
                case "9":
                    return "chuva.png";
                case "10":
                    return "frio.png";
                case "11":
                    return "chuva.png";
                case "12":
                    return "chuva.png";
                case "13":
                    return "frio.png";
                case "14":
                    return "frio.png";
                case "15":
                    return "frio.png";
                case "16":
                    return "frio.png";
                case "17":
                    return "chuva.png";
                case "18":
                    return "frio.png";
                case "19":
                    return "nublado.png";
                case "20":
                    return "nublado.png";
                case "21":
                    return "nublado.png";
                case "22":
                    return "nublado.png";
                case "23":
                    return "nublado.png";
                case "24":
                    return "nublado.png";
                case "25":
                    return "frio.png";
                case "26":
                    return "nublado.png";
                case "27":
                    return "nublado.png";
                case "28":
                    return "nublado.png";
                case "29":
                    return "nublado.png";
                case "30":
                    return "nublado.png";
                case "31":
                    return "sol.png";
                case "32":
                    return "sol.png";
                case "33":
                    return "sol.png";
                case "34":
                    return "sol.png";
                case "35":
                    return "chuva.png";
                case "36":
                    return "sol.png";
                case "37":
                    return "chuva.png";
                case "38":
                    return "chuva.png";
                case "39":
                    return "chuva.png";
                case "40":
                    return "chuva.png";
                case "41":
                    return "frio.png";
                case "42":
                    return "frio.png";
                case "43":
                    return "frio.png";
                case "44":
                    return "nublado.png";
                case "45":
                    return "chuva.png";
                case "46":
                    return "frio.png";
                case "47":
                    return "chuva.png";
                case "3200":
                    return "sol.png";
                default:
                    return "sol.png";
            }
        }
        public static string ImagemPosicao(string VariacaoPosicao)
        {
            // Only the sign matters: -3 gives setadown.png, 4 gives setaup.png and 0 gives
            // traco.png. A null string converts to 0, text that is not an integer throws
            // FormatException, and the string may be parsed twice.
            if (Convert.ToInt32(VariacaoPosicao) < 0)
            {
                return "setadown.png";
            }
            else if (Convert.ToInt32(VariacaoPosicao) > 0)
            {
                return "setaup.png";
            }
            return "traco.png";
        }
        /// <summary>
        /// The month must be 1 to 12, otherwise the DateTime constructor throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime RetornaDataInicial(int mes, int ano)
        {
            return new DateTime(ano, mes, 1);
        }
        /// <summary>
        /// Month 2 asks DateTime.IsLeapYear, giving 29 in leap years and 28 otherwise. Months 4, 6,
        /// 9 and 11 reach default and get 30, as does any out-of-range month, which then throws
        /// when the DateTime is built.
        /// </summary>
        public static DateTime RetornaDataFinal(int Mes, int Ano)
        {
            int Dias = 0;
            switch (Mes)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    Dias = 31;
                    break;
                case 2:
                    Dias = DateTime.IsLeapYear(Ano) ? 29 : 28;
                    break;
                default:
                    Dias = 30;
                    break;
            }
            // The result is at midnight of the last day, so callers who want the whole day must
            // add the time themselves.
            return new DateTime(Ano, Mes, Dias);
        }
    }
}
