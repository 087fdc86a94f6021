/*
 * Detail page for one TituloPagar, handed in by the constructor and stored in the bound
 * TituloPagarViewModel's TituloPagarEmContexto.
 */
using GalbeTra.Model;
using GalbeTra.ViewModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    public partial class ResultadoTituloPagarDiscriminado : ContentPage
    {
        TituloPagarViewModel _viewModel = new TituloPagarViewModel();
        public ResultadoTituloPagarDiscriminado(TituloPagar titulo)
        {
            InitializeComponent();
            BindingContext = _viewModel;

            _viewModel.TituloPagarEmContexto = titulo;
        }
    }
}
