/*
 * Posts the user, messages and tickets to the report server as JSON. The three public methods only
 * choose the relative path and the body. Enviar sends the POST with a client from
 * ConsumirAPI.ConfiguraWebAPI and disposes it when done.
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using GalbeTra.API;
using GalbeTra.Model;
using Newtonsoft.Json;

namespace GalbeTra.CTR
{
    /// <summary>
    /// Envia ao servidor de relatórios o que o aplicativo grava.
    /// </summary>
    public static class EnviarAPI
    {
        public static Task EnviarUsuario(Usuario usuario)
        {
            // Only Login, Senha and Token go in the body, as an anonymous object, so the other
            // Usuario fields are not sent.
            return Enviar("api/Usuario", new { usuario.Login, usuario.Senha, usuario.Token });
        }

        public static Task EnviarMensagem(Mensagem mensagem)
        {
            return Enviar("api/Mensagem", mensagem);
        }

        public static Task EnviarTicket(Ticket ticket)
        {
            return Enviar("api/Ticket", ticket);
        }

        static async Task Enviar(string endereco, object conteudo)
        {
            using (HttpClient cliente = ConsumirAPI.ConfiguraWebAPI(null))
            {
                var resposta = await cliente.PostAsync(endereco,
                    new StringContent(JsonConvert.SerializeObject(conteudo), Encoding.UTF8, "application/json"));
                // A non-success status throws here and faults the returned task, so callers see
                // failed sends as exceptions.
                resposta.EnsureSuccessStatusCode();
            }
        }
    }
}
