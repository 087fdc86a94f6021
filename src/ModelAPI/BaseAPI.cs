/*
 * Performs an authenticated GET in two steps. First it posts the company id and access key to one
 * of two login endpoints, chosen by Smarter, and reads a token from the reply. Then it sends a GET
 * to endereco with that token as a Bearer header and deserializes the body into T. As a side
 * effect, the token is also stored in Global.TOKEN.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using GalbeTra.ConfiguracaoAPI;
using GalbeTra.Utils;
using Newtonsoft.Json;

namespace GalbeTra.ModelAPI
{
    /// <summary>
    /// Consulta o serviço de autenticação: pede um token e faz o GET com ele.
    /// </summary>
    public class BaseAPI<T>
    {
        public async Task<T> GetSyntax(string endereco, bool Smarter)
        {
            using (HttpClient client = new HttpClient())
            {
                var acesso = new { IdEmpresa = AutenticacaoAPI.IdEmpresa, ChaveAcesso = AutenticacaoAPI.ChaveAcesso };
                var resposta = await client.PostAsync(Smarter ? EnderecosAPI.SyntaxLoginSmarter : EnderecosAPI.SyntaxLogin,
                    new StringContent(JsonConvert.SerializeObject(acesso), Encoding.UTF8, "application/json"));
                // A failed login throws here, before Global.TOKEN changes and before the GET is
                // attempted.
                resposta.EnsureSuccessStatusCode();

                Token token = JsonConvert.DeserializeObject<Token>(await resposta.Content.ReadAsStringAsync());
                Global.TOKEN = token.AccessToken;

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.AccessToken);
                // GetStringAsync throws on a non-success status, so callers get an exception
                // rather than a default T.
                return JsonConvert.DeserializeObject<T>(await client.GetStringAsync(endereco));
            }
        }
    }
}
