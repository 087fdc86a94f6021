using System;
using GalbeTra.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Resultado : ContentPage
    {
        private ConsultaViewModel _viewModel = new ConsultaViewModel();

        public Resultado()
        {
            InitializeComponent();
            BindingContext = _viewModel;
            // Busca is only assigned by InitializeComponent, so the handler must be attached after
            // it runs.
            Busca.TextChanged += Busca_TextChanged;

        }

        private void Busca_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Every text change reruns Listar with the current search text; if it throws, the
                // exception is discarded and the previous list stays shown.
                _viewModel.ListaDeLojas = _viewModel.Listar(Busca.Text);
            }
            catch (Exception)
            {
            }
        }
    }
}
