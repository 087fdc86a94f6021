/*
 * Refills the view model's ListaDeLojas with the result of Listar for the search box text on every
 * text change. It binds the page to its own ConsultaViewModel and shows any exception message in
 * an alert.
 */
using GalbeTra.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ResultadoRankingSemPosicao : ContentPage
	{
        ConsultaViewModel _viewModel = new ConsultaViewModel();
		public ResultadoRankingSemPosicao()
		{
			InitializeComponent ();
            BindingContext = _viewModel;
            // Subscribed only after InitializeComponent, which is what creates Busca.
            Busca.TextChanged += Busca_TextChanged;
		}

        private void Busca_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                _viewModel.ListaDeLojas = _viewModel.Listar(Busca.Text);
            }
            catch (Exception ex)
            {
                DisplayAlert("Confirmação", ex.Message, "OK");
            }
        }
    }
}
