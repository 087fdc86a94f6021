/*
 * Searchable page: each edit of the Busca entry runs the view model's Listar again with the
 * current text and replaces ListaDeLojas with the result.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalbeTra.ViewModel;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultadoProduto : ContentPage
    {
         ConsultaViewModel _viewModel = new ConsultaViewModel();
        public ResultadoProduto()
        {
            InitializeComponent();
            BindingContext = _viewModel;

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
                // If Listar throws, ListaDeLojas keeps its old value and the exception message is
                // shown instead.
                DisplayAlert("Confirmação", ex.Message, "OK");
            }
        }
    }
}
