/*
 * Page code-behind that loads its XAML, then binds it to a ConsultaViewModel instance owned by
 * this page.
 */
using Xamarin.Forms;
using GalbeTra.ViewModel;

namespace GalbeTra.View
{
    public partial class ResultadoEstoque : ContentPage
    {
        ConsultaViewModel _viewModel = new ConsultaViewModel();

        public ResultadoEstoque()
        {
            InitializeComponent();    
            BindingContext = _viewModel;

        }

    }
}
