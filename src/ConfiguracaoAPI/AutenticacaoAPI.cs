/*
 * Static account identifiers; EnderecosAPI appends Token to several of its endpoint addresses.
 */
namespace GalbeTra.ConfiguracaoAPI
{
    static class AutenticacaoAPI
    {
        public static string IdEmpresa =  "YOUR_COMPANY_ID";
        public static string ChaveAcesso =  "YOUR_ACCESS_KEY";
        public static string Token =  "YOUR_API_TOKEN";
    }
}
