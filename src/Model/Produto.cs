/*
 * Bindable stock line for one product of a store, with the same store-then-notify setters as the
 * other models. QTD is paired with Unidade. qtdatacadooulojaestqrec and qtdestqretaguarda are the
 * two further quantities that ConsultaViewModel shows as "Atacado/Loja" and "Retaguarda" when an
 * item is tapped.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    /// <summary>
    /// Produto em estoque de uma loja.
    /// </summary>
    public class Produto : Notificacao
    {
        #region Campos
        private string _descricao = string.Empty;
        private double _qTD;
        private double _qtdatacadooulojaestqrec;
        private double _qtdestqretaguarda;
        private string _unidade = string.Empty;
        #endregion

        #region Propriedades

        public string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; NotificarMudanca("Descricao"); }
        }

        public double QTD
        {
            get { return _qTD; }
            set { _qTD = value; NotificarMudanca("QTD"); }
        }

        /// <summary>
        /// The lower-case name is both the property name and the string passed to NotificarMudanca,
        /// so bindings must use it exactly as written.
        /// </summary>
        public double qtdatacadooulojaestqrec
        {
            get { return _qtdatacadooulojaestqrec; }
            set { _qtdatacadooulojaestqrec = value; NotificarMudanca("qtdatacadooulojaestqrec"); }
        }

        public double qtdestqretaguarda
        {
            get { return _qtdestqretaguarda; }
            set { _qtdestqretaguarda = value; NotificarMudanca("qtdestqretaguarda"); }
        }

        public string Unidade
        {
            get { return _unidade; }
            set { _unidade = value; NotificarMudanca("Unidade"); }
        }

        #endregion
    }
}
