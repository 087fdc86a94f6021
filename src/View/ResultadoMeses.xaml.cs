/*
 * Page bound to its own ConsultaViewModel; each text change in the Busca box replaces the view
 * model's ListaDeLojas with what Listar returns for the current text.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalbeTra.ViewModel;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultadoMeses : ContentPage
    {
        ConsultaViewModel _viewModel = new ConsultaViewModel();

        public ResultadoMeses()
        {
            InitializeComponent();
            BindingContext = _viewModel;

            Busca.TextChanged += Busca_TextChanged;
        }

        private void Busca_TextChanged(object sender, TextChangedEventArgs e)
        {
            // If Listar throws, the exception is swallowed and ListaDeLojas keeps its previous
            // value.
            try
            {
                _viewModel.ListaDeLojas = _viewModel.Listar(Busca.Text);
            }
            catch (Exception ) {}
        }
    }
}
