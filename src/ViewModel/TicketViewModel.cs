/*
 * Holds the open ticket and keeps its interaction list and title in step. Setting TicketEmContexto
 * replaces ListaDeInteracaoes with the ticket's Interacoes and rebuilds TituloMenuMaster.
 * LoadCommand fetches all tickets again and, if one has the same IdTicket, sets it as the context,
 * which refreshes both list and title. CommandoVoltar pops the current detail page.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalbeTra.API;
using GalbeTra.Model;
using GalbeTra.Utils;
using Xamarin.Forms;

namespace GalbeTra.ViewModel
{
    public class TicketViewModel : Notificacao
    {
        private Ticket _ticketEmContexto = new Ticket();
        private ObservableCollection<Mensagem> _listaDeInteracaoes = new ObservableCollection<Mensagem>();
        private Mensagem _itemSelecionado;
        private string _tituloMenuMaster = string.Empty;

        /// <summary>
        /// O ticket aberto; dá o título da página e a lista de interações.
        /// </summary>
        public Ticket TicketEmContexto
        {
            get { return _ticketEmContexto; }
            set
            {
                _ticketEmContexto = value;
                // The value must not be null, since both this line and the next read from it.
                ListaDeInteracaoes = value.Interacoes;
                // For example, IdTicket 12 and Assunto "Erro" give the title "Ticket 12 - Erro".
                TituloMenuMaster = "Ticket " + value.IdTicket + " - " + value.Assunto;
                NotificarMudanca("TicketEmContexto");
            }
        }

        public ObservableCollection<Mensagem> ListaDeInteracaoes
        {
            get { return _listaDeInteracaoes; }
            set { _listaDeInteracaoes = value; NotificarMudanca("ListaDeInteracaoes"); }
        }

        public Mensagem ItemSelecionado
        {
            get { return _itemSelecionado; }
            set { _itemSelecionado = value; NotificarMudanca("ItemSelecionado"); }
        }

        public string TituloMenuMaster
        {
            get { return _tituloMenuMaster; }
            set { _tituloMenuMaster = value; NotificarMudanca("TituloMenuMaster"); }
        }

        public string TextoBotaoVoltar { get { return "Voltar"; } }

        public ICommand CommandoVoltar { get; set; }
        public ICommand LoadCommand { get; set; }

        public TicketViewModel()
        {
            CommandoVoltar = new Command(async () => await App.MasterDetail.Detail.Navigation.PopAsync());

            // Busca os tickets de novo, com o Global.COMPLEMENTOENDERECO em vigor, e mostra as
            // interações do mesmo ticket.
            LoadCommand = new Command(async () =>
            {
                var ticket = (await ConsumirAPI.ConsumirTicket()).FirstOrDefault(x => x.IdTicket == TicketEmContexto.IdTicket);
                // If no fetched ticket has this id, the ticket, list and title shown stay
                // unchanged.
                if (ticket != null)
                    TicketEmContexto = ticket;
            });
        }
    }
}
