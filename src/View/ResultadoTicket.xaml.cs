/*
 * Shows tickets from a ConsultaViewModel bound as the page's context, and opens a
 * ResultadoTicketInteracao page for whichever ticket the user taps.
 */
using GalbeTra.Model;
using GalbeTra.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    public partial class ResultadoTicket : ContentPage
    {
        private ConsultaViewModel _viewModel = new ConsultaViewModel();

        public ResultadoTicket()
        {
            InitializeComponent();
            this.BindingContext = _viewModel;

            this.ListaDeTickets.ItemTapped += async (sender, e) =>
                {
                    // An item that is not a Ticket reaches the detail page as null, because the as
                    // cast does not throw.
                    await App.NavigateMasterDetail(new ResultadoTicketInteracao(e.Item as Ticket));

                };

        }
    }
}
