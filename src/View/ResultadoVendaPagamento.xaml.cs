/*
 * Keeps a store list in step with a search box: each text change calls the view model's Listar
 * with the current text and replaces ListaDeLojas, and any exception's message is shown in an
 * alert.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GalbeTra.Utils;
using GalbeTra.ViewModel;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultadoVendaPagamento : ContentPage
    {
        ConsultaViewModel _viewModel = new ConsultaViewModel();

        public ResultadoVendaPagamento()
        {
            InitializeComponent();
            // Bindings read from the same instance the handler updates, so each new list reaches
            // the view.
            BindingContext = _viewModel;

            Busca.TextChanged += Busca_TextChanged;
        }

        void Busca_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                _viewModel.ListaDeLojas = _viewModel.Listar(Busca.Text);
            }
            catch(Exception ex)
            {
                DisplayAlert("Confirmação", ex.Message, "OK");
            }
        }
    }
}
