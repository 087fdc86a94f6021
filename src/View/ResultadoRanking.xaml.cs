/*
 * Keeps a page's store list in step with its search box: every text change reruns the view model's
 * Listar with the current text and replaces ListaDeLojas, and any exception raised is shown as an
 * alert.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalbeTra.ViewModel;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultadoRanking : ContentPage
    {
        ConsultaViewModel _viewModel = new ConsultaViewModel();
        
        public ResultadoRanking()
        {
            InitializeComponent();
            BindingContext = _viewModel;
            Busca.TextChanged += Busca_TextChanged;
        }

        private void Busca_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                this._viewModel.ListaDeLojas = this._viewModel.Listar(Busca.Text);
            }
            catch(Exception ex)
            {
                // The returned task is not awaited, so the handler returns while the alert is
                // still open.
                DisplayAlert("Confirmação", ex.Message, "OK");
            }
        }       
    }
}
