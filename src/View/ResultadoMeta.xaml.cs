/*
 * Page code-behind that builds its XAML and then binds a new ConsultaViewModel that it owns.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalbeTra.ViewModel;

namespace GalbeTra.View
{
    public partial class ResultadoMeta : ContentPage
    {
        ConsultaViewModel _viewModel = new ConsultaViewModel();
        public ResultadoMeta()
        {
            InitializeComponent();
            BindingContext = _viewModel;
        }
    }
}
