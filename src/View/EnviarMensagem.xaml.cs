/*
 * Builds a Xamarin.Forms page whose XAML bindings resolve against its own MensagemViewModel.
 */
using GalbeTra.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    public partial class EnviarMensagem : ContentPage
    {
        /// <summary>
        /// Each page instance creates its own view model here.
        /// </summary>
        MensagemViewModel _viewModel = new MensagemViewModel();
        public EnviarMensagem()
        {
            InitializeComponent();
            this.BindingContext = _viewModel;
        }
    }
}
