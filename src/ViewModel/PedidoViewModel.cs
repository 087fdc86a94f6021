/*
 * Holds one Pedido for binding, starting as a new empty one; the setter calls NotificarMudanca
 * with its name.
 */
using GalbeTra.Model;
using GalbeTra.Utils;

namespace GalbeTra.ViewModel
{
    public class PedidoViewModel : Notificacao
    {
        private Pedido _pedidoEmContexto = new Pedido();

        public Pedido PedidoEmContexto
        {
            get { return _pedidoEmContexto; }
            set { _pedidoEmContexto = value; NotificarMudanca("PedidoEmContexto"); }
        }
    }
}
