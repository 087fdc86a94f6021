/*
 * View model for the report list screens. The constructor wires four commands and starts Carregar.
 * Carregar reads Global.TIPO, makes one ConsumirAPI call and replaces the matching list, so one
 * class serves messages, bills, tickets, stock, goals, orders and the store list. Each list setter
 * raises a change notification, which is how the bound page receives the new data. IsAnimating is
 * set to true at the start of a load and back to false once the chosen list has been replaced.
 * Listar filters the stores from the last store load by city and sends no request.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalbeTra.API;
using GalbeTra.Model;
using GalbeTra.Utils;
using GalbeTra.View;
using Xamarin.Forms;

namespace GalbeTra.ViewModel
{
    /// <summary>
    /// Carrega o relatório pedido em Global (TIPO e COMPLEMENTOENDERECO) assim que é criado.
    /// </summary>
    public class ConsultaViewModel : Notificacao
    {
        /// <summary>
        /// Holds the last store list loaded. For an empty text Listar returns this same instance;
        /// otherwise it returns a new filtered collection.
        /// </summary>
        private ObservableCollection<Loja> _lojas = new ObservableCollection<Loja>();
        private ObservableCollection<Loja> _listaDeLojas = new ObservableCollection<Loja>();
        private ObservableCollection<Mensagem> _listaDeMensagens = new ObservableCollection<Mensagem>();
        private ObservableCollection<Ticket> _listaDeTickets = new ObservableCollection<Ticket>();
        private ObservableCollection<Produto> _listaEstoque = new ObservableCollection<Produto>();
        private ObservableCollection<TituloPagar> _listaDeTitulos = new ObservableCollection<TituloPagar>();
        private ObservableCollection<MetaRelatorio> _listaDeMetas = new ObservableCollection<MetaRelatorio>();
        private ObservableCollection<Pedido> _listaDePedidos = new ObservableCollection<Pedido>();
        private bool _isAnimating;

        public ObservableCollection<Loja> ListaDeLojas
        {
            get { return _listaDeLojas; }
            set { _listaDeLojas = value; NotificarMudanca("ListaDeLojas"); }
        }

        public ObservableCollection<Mensagem> ListaDeMensagens
        {
            get { return _listaDeMensagens; }
            set { _listaDeMensagens = value; NotificarMudanca("ListaDeMensagens"); }
        }

        public ObservableCollection<Ticket> ListaDeTickets
        {
            get { return _listaDeTickets; }
            set { _listaDeTickets = value; NotificarMudanca("ListaDeTickets"); }
        }

        public ObservableCollection<Produto> ListaEstoque
        {
            get { return _listaEstoque; }
            set { _listaEstoque = value; NotificarMudanca("ListaEstoque"); }
        }

        public ObservableCollection<TituloPagar> ListaDeTitulos
        {
            get { return _listaDeTitulos; }
            set { _listaDeTitulos = value; NotificarMudanca("ListaDeTitulos"); }
        }

        public ObservableCollection<MetaRelatorio> ListaDeMetas
        {
            get { return _listaDeMetas; }
            set { _listaDeMetas = value; NotificarMudanca("ListaDeMetas"); }
        }

        public ObservableCollection<Pedido> ListaDePedidos
        {
            get { return _listaDePedidos; }
            set { _listaDePedidos = value; NotificarMudanca("ListaDePedidos"); }
        }

        public bool IsAnimating
        {
            get { return _isAnimating; }
            set { _isAnimating = value; NotificarMudanca("IsAnimating"); }
        }

        public ICommand LoadCommand { get; set; }
        public ICommand ItemSelectedCommand { get; set; }
        public ICommand MenuResponderSelected { get; set; }
        public ICommand Remove { get; set; }

        public ConsultaViewModel()
        {
            // Awaits Carregar, so a reload through the command uses the same Global.TIPO dispatch
            // as the first load.
            LoadCommand = new Command(async () => await Carregar());

            // Shows the tapped stock item's three quantities in an alert. For example:
            // "Quantidade: 12 UN", then the "Atacado/Loja" and "Retaguarda" lines.
            ItemSelectedCommand = new Command<Produto>(async produto =>
                await Application.Current.MainPage.DisplayAlert(produto.Descricao,
                    "Quantidade: " + produto.QTD + " " + produto.Unidade
                    + "\nAtacado/Loja: " + produto.qtdatacadooulojaestqrec
                    + "\nRetaguarda: " + produto.qtdestqretaguarda, "OK"));

            MenuResponderSelected = new Command<Mensagem>(async mensagem =>
            {
                // Sets the store in Global.IDLOJA before navigating, because EnviarMensagem is
                // created without parameters. AbrirTicket also reads the store from Global.IDLOJA.
                Global.IDLOJA = mensagem.IdLoja;
                await App.NavigateMasterDetail(new EnviarMensagem());
            });

            // Removes the message only from the list on screen; no request is sent.
            Remove = new Command<Mensagem>(mensagem => ListaDeMensagens.Remove(mensagem));

            // Not awaited: the constructor returns once the first request has started, and the
            // lists fill in later through change notifications.
            Carregar();
        }

        public async Task Carregar()
        {
            IsAnimating = true;
            // The codes follow Tipo. 14 loads messages (the "Mensagens" item), 15 bills, 16 and 21
            // tickets, 25 stock, 26 goals and 30 orders. Any other code, such as 1 for sales,
            // loads the store list.
            switch (Global.TIPO)
            {
                case 14:
                    ListaDeMensagens = await ConsumirAPI.ConsumirMensagem();
                    break;
                case 15:
                    ListaDeTitulos = await ConsumirAPI.ConsumirTituloPagar();
                    break;
                case 16:
                case 21:
                    ListaDeTickets = await ConsumirAPI.ConsumirTicket();
                    break;
                case 25:
                    ListaEstoque = await ConsumirAPI.ConsumirEstoque();
                    break;
                case 26:
                    ListaDeMetas = await ConsumirAPI.ConsumirMeta();
                    break;
                case 30:
                    ListaDePedidos = await ConsumirAPI.ConsumirPedido();
                    break;
                default:
                    _lojas = await ConsumirAPI.Consumir();
                    // After this, _lojas and ListaDeLojas are the same instance, so Listar with
                    // empty text returns the bound collection itself.
                    ListaDeLojas = _lojas;
                    break;
            }
            IsAnimating = false;
        }

        /// <summary>
        /// Lojas carregadas cuja cidade contém o texto, sem diferenciar maiúsculas; todas para um texto vazio.
        /// </summary>
        public ObservableCollection<Loja> Listar(string texto)
        {
            if (string.IsNullOrEmpty(texto))
                return _lojas;

            // The match is by substring and ignores case only, not accents. For example, "SA"
            // matches both "Santos" and "Osasco", but "sao" does not match "São Paulo".
            return new ObservableCollection<Loja>(_lojas.Where(x => x.Cidade.IndexOf(texto, StringComparison.OrdinalIgnoreCase) >= 0));
        }
    }
}
