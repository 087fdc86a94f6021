/*
 * Shows one ticket: the constructor binds a new TicketViewModel to the page and stores the given
 * ticket, possibly null, in it as the ticket in context.
 */
using GalbeTra.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalbeTra.Model;

namespace GalbeTra.View
{
    public partial class ResultadoTicketInteracao : ContentPage
    {

        private TicketViewModel _viewModel = new TicketViewModel();



        public ResultadoTicketInteracao(Ticket value)
        {

            InitializeComponent();
            this.BindingContext = _viewModel;

            this._viewModel.TicketEmContexto = value;

        }
    }
}
