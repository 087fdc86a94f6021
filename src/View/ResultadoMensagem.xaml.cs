/*
 * Loads the page's XAML and binds it to a new ConsultaViewModel; each page instance gets its own
 * view model, not a shared one.
 */
using Xamarin.Forms;
using GalbeTra.ViewModel;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace GalbeTra.View
{
    public partial class ResultadoMensagem : ContentPage
    {
        ConsultaViewModel _viewModel = new ConsultaViewModel();

        public ResultadoMensagem()
        {
            InitializeComponent();
            BindingContext = _viewModel;
        }

    }
}
