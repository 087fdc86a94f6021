/*
 * Represents an order with its header data, nested Usuario, CentroEstoque, EmpresaUsuaria and Loja
 * objects, and a list of line items, all as bindable values whose setters call NotificarMudanca. A
 * new instance is ready to fill: the nested objects are created up front, the store is stamped
 * with Utils.Global.IDLOJA, Data is the creation time and Status starts at 1. ValorTotal is the
 * one derived value, recalculated from Produtos on every read. Description attributes give display
 * labels to the header fields.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    public class Pedido : Notificacao
    {
        #region Campos
        private string _observacao = string.Empty;
        /// <summary>
        /// Data defaults to the local time at construction.
        /// </summary>
        private DateTime _data = DateTime.Now;
        private Usuario _usuario = new Usuario();
        private CentroEstoque _centroEstoque = new CentroEstoque();
        private EmpresaUsuaria _empresaUsuaria = new EmpresaUsuaria();
        /// <summary>
        /// Utils.Global.IDLOJA is read once per new Pedido, so a later change to that global does
        /// not reach existing orders.
        /// </summary>
        private Loja _loja = new Loja() {IdLoja = Utils.Global.IDLOJA};
        private ObservableCollection<PedidoProduto> _produtos = new ObservableCollection<PedidoProduto>();
        private int _idPedido;
        private double _valorTotal;
        /// <summary>
        /// Status starts at 1. StatusString and TipoString are separate stores and are not derived
        /// from Status or Tipo.
        /// </summary>
        private int _status = 1;
        private string _codigo = string.Empty;
        private int _tipo;
        private string _tipoString = string.Empty;
        private string _statusString = string.Empty;
        #endregion

        #region Propriedades

        public string StatusString
        {
            get { return _statusString; }
            set { _statusString = value; NotificarMudanca("StatusString"); }
        }

        public string TipoString
        {
            get { return _tipoString; }
            set { _tipoString = value; NotificarMudanca("TipoString"); }
        }

        [Description("Código")]
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; NotificarMudanca("Codigo"); }
        }

        [Description("Tipo")]
        public int Tipo
        {
            get { return _tipo; }
            set { _tipo = value; NotificarMudanca("Tipo"); }
        }

        [Description("Status")]
        public int Status
        {
            get { return _status; }
            set { _status = value; NotificarMudanca("Status"); }
        }

        /// <summary>
        /// Pedido does not subscribe to changes inside Produtos, so adding or editing items raises
        /// no ValorTotal notice by itself.
        /// </summary>
        public ObservableCollection<PedidoProduto> Produtos
        {
            get { return _produtos; }
            set { _produtos = value; NotificarMudanca("Produtos"); }
        }

        public Loja Loja
        {
            get { return _loja; }
            set { _loja = value; NotificarMudanca("Loja"); }
        }

        public EmpresaUsuaria EmpresaUsuaria
        {
            get { return _empresaUsuaria; }
            set { _empresaUsuaria = value; NotificarMudanca("EmpresaUsuaria"); }
        }

        public CentroEstoque CentroEstoque
        {
            get { return _centroEstoque; }
            set { _centroEstoque = value; NotificarMudanca("CentroEstoque"); }
        }

        public Usuario Usuario
        {
            get { return _usuario; }
            set { _usuario = value; NotificarMudanca("Usuario"); }
        }

        [Description("Cód. Pedido")]
        public int IdPedido
        {
            get { return _idPedido; }
            set { _idPedido = value; NotificarMudanca("IdPedido"); }
        }

        [Description("Data")]
        public DateTime Data
        {
            get { return _data; }
            set { _data = value; NotificarMudanca("Data"); }
        }

        [Description("Valor Total")]
        public double ValorTotal
        {
            // Each read sums ValorTotal plus Desconto over all items and rounds to two places. For
            // example, items (10, 2) and (5.456, 0) give 17.456, returned as 17.46; an empty list
            // gives 0.
            get
            {
                _valorTotal = Produtos.Sum(x => x.ValorTotal + x.Desconto);
                return Math.Round(_valorTotal, 2); ;
            }
            set
            {
                _valorTotal = value;
                _valorTotal = _valorTotal + Produtos.Sum(x => x.ValorTotal + x.Desconto);
                Math.Round(_valorTotal, 2);
                NotificarMudanca("ValorTotal");
            }
        }

        [Description("Observação")]
        public string Observacao
        {
            get { return _observacao; }
            set { _observacao = value; NotificarMudanca("Observacao"); }
        }

        #endregion
    }
}
