/*
 * List page bound to its own ConsultaViewModel; tapping a ListaDeTickets item opens a detail page
 * for it via App.NavigateMasterDetail.
 */
using GalbeTra.Model;
using GalbeTra.ViewModel;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    public partial class ResultadoTituloPagar : ContentPage
    {
        ConsultaViewModel _viewModel = new ConsultaViewModel();

        public ResultadoTituloPagar()
        {
            InitializeComponent();
            BindingContext = _viewModel;

            try
            {
                this.ListaDeTickets.ItemTapped += async (sender, e) =>
                {
                    // If the tapped item is not a TituloPagar, the as cast passes null to the
                    // detail page.
                    await App.NavigateMasterDetail(new ResultadoTituloPagarDiscriminado(e.Item as TituloPagar));
                };
            }
            catch (Exception)
            {
                
            }
        }
    }
}
