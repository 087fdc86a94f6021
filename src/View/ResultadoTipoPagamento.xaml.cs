/*
 * Search page: each edit of the Busca text re-runs the view model's Listar with the new text and
 * stores the result in ListaDeLojas, the page's binding context.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalbeTra.ViewModel;
using GalbeTra.Model;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultadoTipoPagamento : ContentPage
    {
        ConsultaViewModel _viewModel = new ConsultaViewModel();

        public ResultadoTipoPagamento()
        {
            InitializeComponent();
            BindingContext = _viewModel;

            this.Busca.TextChanged += Busca_TextChanged;
        }

        private void Busca_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                _viewModel.ListaDeLojas = _viewModel.Listar(Busca.Text);
            }
            catch (Exception ex)
            {
                // Errors from Listar surface as an alert rather than escaping the event handler.
                DisplayAlert("Confirmação", ex.Message, "OK");
            }
        }
    }
}
