/*
 * Fetches lists and a user record from an HTTP JSON service and hands them to the UI as
 * ObservableCollection instances. Most list methods build a client whose base address comes from
 * Global.CONFIGURACAO's Servidor and Porta, plus fixed API-key and Authorization headers. They
 * then GET the relative path held in Global.COMPLEMENTOENDERECO, so a caller must set that shared
 * static before each call. Responses are deserialized with Json.NET, and the store list gains
 * computed position, balance and percentage fields and a total row. Failures show an alert on
 * Application.Current.MainPage and return empty collections, except that Categoria and
 * Departamento rethrow and the user lookup returns a blank Usuario.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Dynamic;
using Newtonsoft.Json;
using GalbeTra.Model;
using GalbeTra.ModelAPI;
using System.Collections.ObjectModel;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using System.Net;
using GalbeTra.Utils;
using GalbeTra.ViewModel;
using Xamarin.Forms;
using GalbeTra.ConfiguracaoAPI;

namespace GalbeTra.API
{
    /// <summary>
    /// Holds no state of its own; every method reads its configuration from Global and builds a new
    /// HttpClient per call.
    /// </summary>
    public static class ConsumirAPI
    {
        #region Usuario

        /// <summary>
        /// Returns a newly created client with base address and headers set; the argument is
        /// replaced, so requests must go through the returned instance. If building the Uri throws,
        /// the catch returns the new client without base address or headers.
        /// </summary>
        internal static HttpClient ConfiguraWebAPI(HttpClient client)
        {
            try
            {
                client = new HttpClient();
                
                // The scheme is plain http and the port follows a colon after Servidor, so both
                // values must form a valid authority or the Uri constructor throws.
                client.BaseAddress = new Uri("http://" + Global.CONFIGURACAO.Servidor + ":" + Global.CONFIGURACAO.Porta);
                // Added to DefaultRequestHeaders, so these headers go with every request made
                // through this client.
                client.DefaultRequestHeaders.Add("X-RalriRexApiKey", "Syntax:YOUR_API_PASSWORD");
                client.DefaultRequestHeaders.Add("Authorization", "Basic Og==");
                return client;
            }
            catch
            {
                return client;
            }
        }

        /// <summary>
        /// Recupera Uma Lista de Estoque
        /// </summary>
        public static async Task<ObservableCollection<Produto>> ConsumirEstoque()
        {
            try
            {
                HttpClient client = new HttpClient();

                // GetStringAsync resolves Global.COMPLEMENTOENDERECO against the base address and
                // throws on a non-success status, which lands in the catch below.
                string conteudos = await ConfiguraWebAPI(client).GetStringAsync(Global.COMPLEMENTOENDERECO);
                // A JSON null body deserializes to null and makes the collection constructor
                // throw, which also ends in the catch.
                List<Produto> Conteudos = JsonConvert.DeserializeObject<List<Produto>>(conteudos);

                return new ObservableCollection<Produto>(Conteudos);
            }
            catch (Exception ex)
            {
                // The alert is awaited before returning, so the caller's task completes only after
                // the user dismisses it, and the empty collection then stands for failure.
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", ex.Message, "OK");
                return new ObservableCollection<Produto>();
            }

        }

        /// <summary>
        /// Recupera Uma Lista de Metas
        /// </summary>
        public static async Task<ObservableCollection<MetaRelatorio>> ConsumirMeta()
        {
            try
            {
                HttpClient client = new HttpClient();

                // Same flow as ConsumirEstoque and the same shared Global.COMPLEMENTOENDERECO;
                // only the element type differs.
                string conteudos = await ConfiguraWebAPI(client).GetStringAsync(Global.COMPLEMENTOENDERECO);
                List<MetaRelatorio> Conteudos = JsonConvert.DeserializeObject<List<MetaRelatorio>>(conteudos);

                return new ObservableCollection<MetaRelatorio>(Conteudos);
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", ex.Message, "OK");
                return new ObservableCollection<MetaRelatorio>();
            }
        }

        /// <summary>
        /// Busca os Usuarios na API
        /// </summary>
        /// <param name="Usuario">Filtro</param>
        /// <returns>usuario encontrado</returns>
        public static async Task<Usuario> BuscarUSuario(Usuario Usuario, bool RecuperarSenha, bool Smarter)
        {
            try
            {
                // Email and Password are URL-encoded, IdSistema is fixed at 1 and Tipo is
                // RecuperarSenha or Padrao. For example, Smarter true and RecuperarSenha false
                // give GetUsuarioSmarter + "/?Login=...&Password=...&IdSistema=1&Tipo=Padrao".
                var enderecoAPI = (Smarter ? EnderecosAPI.GetUsuarioSmarter : EnderecosAPI.GetUsuario) + "/?Login=" + WebUtility.UrlEncode(Usuario.Email) + "&Password=" + WebUtility.UrlEncode(Usuario.Password) + "&IdSistema=1&Tipo=" + (RecuperarSenha ? "RecuperarSenha" : "Padrao");

                BaseAPI<Usuario> usuarios = new BaseAPI<Usuario>();

                // The Smarter flag chooses the address and is also passed on to BaseAPI.GetSyntax.
                return await usuarios.GetSyntax(enderecoAPI, Smarter);
            }
            catch (Exception ex)
            {
                // Any failure, including a null Usuario argument, yields a blank Usuario with no
                // alert, so callers must check its fields to tell that no user came back.
                return new Usuario();
            }
        }

        #endregion

        #region Financeiro

        /// <summary>
        /// Busca Caixa
        /// </summary>
        /// <returns>Lista Caixa</returns>
        public static async Task<ObservableCollection<Loja>> Consumir()
        {
            try
            {
                // The using block disposes the client once the list is built or an exception
                // leaves the block.
                using (HttpClient cliente = new HttpClient())
                {
                    string complemento = Global.COMPLEMENTOENDERECO;

                    // Configura a URL inicial da api
                    cliente.BaseAddress = new Uri("Http://" + Global.CONFIGURACAO.Servidor + ":" + Global.CONFIGURACAO.Porta);
                    cliente.DefaultRequestHeaders.Add("X-RalriRexApiKey", "Syntax:YOUR_API_PASSWORD");
                    cliente.DefaultRequestHeaders.Add("Authorization", "Basic Og==");

                    // response vai receber todo o retorno da API
                    var response = await cliente.GetStringAsync(complemento);

                    // aqui transforma os dados do response em lista
                    List<Loja> lojas = JsonConvert.DeserializeObject<List<Loja>>(response);

                    // Accumulator for the summary row; it is filled and inserted only when the
                    // list is not empty.
                    Loja total = new Loja();

                    foreach (var item in lojas)
                    {
                        // The value passed to Ferramentas.ImagemPosicao is Diferenca rounded,
                        // minus Posicao, as text; for example, Diferenca 5.4 and Posicao 3 pass
                        // "2".
                        item.ImagemPosicao = Ferramentas.ImagemPosicao((Math.Round(item.Diferenca) - item.Posicao).ToString());

                        // When Diferenca is exactly 9999 the list count takes its place. For
                        // example, Posicao 3 in a list of 10 rows gives VariacaoPosicao "7", while
                        // Diferenca 5 would give "2".
                        if (item.Diferenca == 9999)
                        {
                            item.VariacaoPosicao = Math.Abs((item.Posicao - lojas.Count()) * -1).ToString();
                        }
                        else
                        {
                            item.VariacaoPosicao = Math.Abs((item.Posicao - item.Diferenca) * -1).ToString();
                        }

                        // Saldo is sales minus withdrawals plus Diferenca; for example, 1000 - 200
                        // + 0 = 800.
                        item.Saldo = (item.TotalVenda - item.TotalSangria) + item.Diferenca;

                        // A zero TotalSangria becomes 1 in the numerator. With the figures above
                        // this gives 200 / (1000 + 0) * 100 = 20, and with no withdrawals it would
                        // give 0.1.
                        item.Porcentagem = (((item.TotalSangria == 0 ? 1 : item.TotalSangria) / (item.TotalVenda + item.Diferenca)) * 100);

                        // Uses the Saldo just computed, so Saldo must be set first; here 800 /
                        // 1000 * 100 = 80.
                        item.Lucro = (((item.Saldo) / (item.TotalVenda + item.Diferenca)) * 100);
                    }
                    

                    // An empty response only raises an alert and returns an empty collection
                    // without a total row.
                    if (lojas.Count == 0)
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", "Sem dados a serem exibidos!!", "OK");
                    else
                    {
                        // Rows whose Cidade is "TOTAL NFCE/SAT" are left out of the sales total
                        // only; withdrawals and Diferenca are summed over every row.
                        total.TotalVenda = lojas.Where(y => !y.Cidade.Equals("TOTAL NFCE/SAT")).Sum(x => x.TotalVenda);
                        total.TotalSangria = lojas.Sum(x => x.TotalSangria);
                        total.Diferenca = lojas.Sum(x => x.Diferenca);
                        total.Saldo = total.TotalVenda - total.TotalSangria + total.Diferenca;
                        // These sums are overwritten below by ratios recomputed from the
                        // aggregated totals, using the same formulas as the per-row values.
                        total.Porcentagem = lojas.Sum(x => x.Porcentagem);
                        total.Lucro = lojas.Sum(x => x.Lucro);

                        total.Porcentagem = (((total.TotalSangria == 0 ? 1 : total.TotalSangria) / (total.TotalVenda + total.Diferenca)) * 100);

                        total.Lucro = (((total.Saldo) / (total.TotalVenda + total.Diferenca)) * 100);

                        total.Cidade = "TOTAL";

                        // With Global.TIPO 28 the total row goes before the last fetched row,
                        // otherwise at the end; for example, rows A, B, C become A, B, TOTAL, C.
                        if (Global.TIPO == 28)
                            lojas.Insert(lojas.Count - 1, total);
                        else
                            lojas.Add(total);
                    }

                    return new ObservableCollection<Loja>(lojas);
                }
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", ex.Message, "OK");
                return new ObservableCollection<Loja>();
            }
        }

        #endregion

        #region Mensagem

        /// <summary>
        /// Consome Meus Chamados
        /// </summary>
        public static async Task<ObservableCollection<Mensagem>> ConsumirMensagem()
        {
            try
            {
                using (HttpClient cliente = new HttpClient())
                {
                    string complemento = Global.COMPLEMENTOENDERECO;

                    // Configura a URL inicial da api
                    cliente.BaseAddress = new Uri("Http://" + Global.CONFIGURACAO.Servidor + ":" + Global.CONFIGURACAO.Porta);
                    cliente.DefaultRequestHeaders.Add("X-RalriRexApiKey", "Syntax:YOUR_API_PASSWORD");
                    cliente.DefaultRequestHeaders.Add("Authorization", "Basic Og==");

                    // response vai receber todo o retorno da API
                    var response = await cliente.GetStringAsync(complemento);

                    // aqui transforma os dados do response em lista
                    List<Mensagem> Mensagems = JsonConvert.DeserializeObject<List<Mensagem>>(response);

                    // An empty result shows an alert but still returns the empty collection
                    // normally.
                    if (Mensagems.Count == 0)
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", "Sem dados a serem exibidos!!", "OK");

                    return new ObservableCollection<Mensagem>(Mensagems);
                }
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", ex.Message, "OK");
                return new ObservableCollection<Mensagem>();
            }
        }

        /// <summary>
        /// Same fetch pattern as ConsumirMensagem: the path comes from Global.COMPLEMENTOENDERECO,
        /// an empty result shows an alert, and an error shows an alert and returns an empty
        /// collection.
        /// </summary>
        public static async Task<ObservableCollection<TituloPagar>> ConsumirTituloPagar()
        {
            try
            {
                using (HttpClient cliente = new HttpClient())
                {
                    string complemento = Global.COMPLEMENTOENDERECO;

                    // Configura a URL inicial da api
                    cliente.BaseAddress = new Uri("Http://" + Global.CONFIGURACAO.Servidor + ":" + Global.CONFIGURACAO.Porta);
                    cliente.DefaultRequestHeaders.Add("X-RalriRexApiKey", "Syntax:YOUR_API_PASSWORD");
                    cliente.DefaultRequestHeaders.Add("Authorization", "Basic Og==");

                    // response vai receber todo o retorno da API
                    var response = await cliente.GetStringAsync(complemento);

                    // aqui transforma os dados do response em lista
                    List<TituloPagar> Titulos = JsonConvert.DeserializeObject<List<TituloPagar>>(response);

                    if (Titulos.Count == 0)
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", "Sem dados a serem exibidos!!", "OK");

                    return new ObservableCollection<TituloPagar>(Titulos);
                }
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", ex.Message, "OK");
                return new ObservableCollection<TituloPagar>();
            }
        }

        /// <summary>
        /// Same flow as ConsumirTituloPagar, deserializing Pedido rows.
        /// </summary>
        public static async Task<ObservableCollection<Pedido>> ConsumirPedido()
        {
            try
            {
                using (HttpClient cliente = new HttpClient())
                {
                    string complemento = Global.COMPLEMENTOENDERECO;

                    // Configura a URL inicial da api
                    cliente.BaseAddress = new Uri("Http://" + Global.CONFIGURACAO.Servidor + ":" + Global.CONFIGURACAO.Porta);
                    cliente.DefaultRequestHeaders.Add("X-RalriRexApiKey", "Syntax:YOUR_API_PASSWORD");
                    cliente.DefaultRequestHeaders.Add("Authorization", "Basic Og==");

                    // response vai receber todo o retorno da API
                    var response = await cliente.GetStringAsync(complemento);

                    // aqui transforma os dados do response em lista
                    List<Pedido> Tickets = JsonConvert.DeserializeObject<List<Pedido>>(response);

                    if (Tickets.Count == 0)
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", "Sem dados a serem exibidos!!", "OK");

                    return new ObservableCollection<Pedido>(Tickets);
                }
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", ex.Message, "OK");
                return new ObservableCollection<Pedido>();
            }
        }

        public static async Task<ObservableCollection<Ticket>> ConsumirTicket()
        {
            try
            {
                using (HttpClient cliente = new HttpClient())
                {
                    string complemento = Global.COMPLEMENTOENDERECO;

                    // Configura a URL inicial da api
                    cliente.BaseAddress = new Uri("Http://" + Global.CONFIGURACAO.Servidor + ":" + Global.CONFIGURACAO.Porta);
                    cliente.DefaultRequestHeaders.Add("X-RalriRexApiKey", "Syntax:YOUR_API_PASSWORD");
                    cliente.DefaultRequestHeaders.Add("Authorization", "Basic Og==");

                    // response vai receber todo o retorno da API
                    var response = await cliente.GetStringAsync(complemento);

                    // aqui transforma os dados do response em lista
                    List<Ticket> Tickets = JsonConvert.DeserializeObject<List<Ticket>>(response);

                    if (Tickets.Count == 0)
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", "Sem dados a serem exibidos!!", "OK");

                    foreach (Model.Ticket item in Tickets)
                    {
                        // Each Prazo moves later by the day count that
                        // Funcoes.QuantidadeDomingosEntreDuasDatas returns for DataAbertura up to
                        // the original Prazo; for example, a count of 2 pushes the deadline two
                        // days later.
                        item.Prazo = item.Prazo.AddDays(Funcoes.QuantidadeDomingosEntreDuasDatas(item.DataAbertura, item.Prazo));
                    }

                    return new ObservableCollection<Ticket>(Tickets);
                }
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Mensagem", ex.Message, "OK");
                return new ObservableCollection<Ticket>();
            }
        }

        #endregion

        /// <summary>
        /// Busca Categoria
        /// </summary>
        /// <returns>Lista Categoria</returns>
        public static async Task<ObservableCollection<Categoria>> ConsumirCategoria()
        {
            try
            {
                using (HttpClient cliente = new HttpClient())
                {
                    // Configura a URL inicial da api
                    cliente.BaseAddress = new Uri("Http://" + Global.CONFIGURACAO.Servidor + ":" + Global.CONFIGURACAO.Porta);
                    cliente.DefaultRequestHeaders.Add("X-RalriRexApiKey", "Syntax:YOUR_API_PASSWORD");
                    cliente.DefaultRequestHeaders.Add("Authorization", "Basic Og==");

                    // response vai receber todo o retorno da API
                    var response = await cliente.GetStringAsync("api/Categoria");

                    // aqui transforma os dados do response em lista
                    List<Categoria> Categorias = JsonConvert.DeserializeObject<List<Categoria>>(response);

                    // Uses the fixed path api/Categoria instead of Global.COMPLEMENTOENDERECO, and
                    // sorts by Descricao before wrapping the list.
                    return new ObservableCollection<Categoria>(Categorias.OrderBy(x => x.Descricao));
                }
            }
            catch (Exception ex)
            {

                // Unlike the list methods above, errors reach the caller with no alert, so the
                // caller must handle them.
                throw;
            }
        }

        /// <summary>
        /// Busca Departamento
        /// </summary>
        /// <returns>Lista Departamento</returns>
        public static async Task<ObservableCollection<Departamento>> ConsumirDepartamento()
        {
            try
            {
                using (HttpClient cliente = new HttpClient())
                {
                    // Configura a URL inicial da api
                    cliente.BaseAddress = new Uri("Http://" + Global.CONFIGURACAO.Servidor + ":" + Global.CONFIGURACAO.Porta);
                    cliente.DefaultRequestHeaders.Add("X-RalriRexApiKey", "Syntax:YOUR_API_PASSWORD");
                    cliente.DefaultRequestHeaders.Add("Authorization", "Basic Og==");

                    // response vai receber todo o retorno da API
                    var response = await cliente.GetStringAsync("api/Departamento");

                    // aqui transforma os dados do response em lista
                    List<Departamento> Departamentos = JsonConvert.DeserializeObject<List<Departamento>>(response);

                    // Fetched from the fixed api/Departamento path and sorted by Descricao.
                    return new ObservableCollection<Departamento>(Departamentos.OrderBy(x => x.Descricao));
                }
            }
            catch (Exception ex)
            {

                // Rethrows to the caller, as ConsumirCategoria does.
                throw;
            }
        }
    }
}
