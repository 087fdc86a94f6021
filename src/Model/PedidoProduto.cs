/*
 * Bindable row for one product in an order. Each setter stores the value and then calls
 * NotificarMudanca with the property's name. Values are kept exactly as assigned: ValorTotal is
 * not computed here from Quantidade, ValorUnitario or Desconto, so whoever fills the object must
 * supply values that agree with each other.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    /// <summary>
    /// Produto de um pedido.
    /// </summary>
    public class PedidoProduto : Notificacao
    {
        #region Campos
        private string _descricao = string.Empty;
        private double _quantidade;
        private double _valorUnitario;
        private double _valorTotal;
        private double _desconto;
        #endregion

        #region Propriedades

        public string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; NotificarMudanca("Descricao"); }
        }

        public double Quantidade
        {
            get { return _quantidade; }
            set { _quantidade = value; NotificarMudanca("Quantidade"); }
        }

        public double ValorUnitario
        {
            get { return _valorUnitario; }
            set { _valorUnitario = value; NotificarMudanca("ValorUnitario"); }
        }

        public double ValorTotal
        {
            get { return _valorTotal; }
            set { _valorTotal = value; NotificarMudanca("ValorTotal"); }
        }

        public double Desconto
        {
            get { return _desconto; }
            set { _desconto = value; NotificarMudanca("Desconto"); }
        }

        #endregion
    }
}
