using System;
using System.Dynamic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalbeTra.ViewModel;
using static System.Console;
namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultadoSemClima : ContentPage
    {
        private ConsultaViewModel _viewModel = new ConsultaViewModel();

        public ResultadoSemClima()
        {
            InitializeComponent();
            // The list and refresh bindings resolve against this view model, so it must be set
            // before any search text changes.
            this.BindingContext = _viewModel;

            this.Busca.TextChanged += Busca_TextChanged;
        }

        private void Busca_TextChanged(object sender, TextChangedEventArgs e)
        {
          

            try
            {
                // Each keystroke rebuilds the whole store list from the current search text;
                // failures are shown, so typing never crashes the page.
                this._viewModel.ListaDeLojas = this._viewModel.Listar(this.Busca.Text);
            }
            catch (Exception ex)
            {
                DisplayAlert("Confirmação", ex.Message, "OK");
            }
        }
    }
}
