/*
 * Detail page for one order: it builds its XAML, binds a new PedidoViewModel, and then gives that
 * view model the passed order as PedidoEmContexto.
 */
using GalbeTra.ViewModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    public partial class ResultadoPedidoProduto : ContentPage
    {
        PedidoViewModel _viewModel = new PedidoViewModel();
        public ResultadoPedidoProduto(Model.Pedido titulo)
        {
            InitializeComponent();
            BindingContext = _viewModel;
            _viewModel.PedidoEmContexto = titulo;
        }        
    }
}
