/*
 * Shows a list of orders bound to its own ConsultaViewModel. Tapping an order opens a
 * ResultadoPedidoProduto page for that order through App.NavigateMasterDetail.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalbeTra.ViewModel;

namespace GalbeTra.View
{    
    public partial class ResultadoPedido : ContentPage
    {
        ConsultaViewModel _viewModel = new ConsultaViewModel();
        public ResultadoPedido()
        {
            InitializeComponent();
            BindingContext = _viewModel;

            try
            {
                // ListaDePedidos only exists after InitializeComponent, so the tap handler is
                // attached here.
                ListaDePedidos.ItemTapped += async (sender, e) =>
                {
                    await App.NavigateMasterDetail(new ResultadoPedidoProduto(e.Item as Model.Pedido));
                };
            }
            catch (Exception)
            {
            }
        }
    }
}
