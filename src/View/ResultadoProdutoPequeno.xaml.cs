using GalbeTra.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultadoProdutoPequeno : ContentPage
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        private ConsultaViewModel _viewModel = new ConsultaViewModel();
        /// <summary>
        /// Inicia o componente.
        /// </summary>
        public ResultadoProdutoPequeno()
        {
            // InitializeComponent must run first: it creates the Busca search bar from the XAML,
            // so subscribing to its TextChanged before this call would fail on a null field.
            InitializeComponent();

            // Aponta para o ViewModel
            this.BindingContext = _viewModel;

            // Atualiza lista de conexões de acordo com texto informado para busca
            this.Busca.TextChanged += Busca_TextChanged;
        }

        /// <summary>
        /// Ao mudar o texto na searchbar
        /// </summary>
        private void Busca_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Every keystroke replaces the whole list with a fresh Listar result; an
                // exception is shown, leaving the previous list on screen.
                _viewModel.ListaDeLojas = _viewModel.Listar(Busca.Text);
            }
            catch (Exception ex)
            {
                DisplayAlert("Confirmação", ex.Message, "OK");
            }
        }
    }
}
