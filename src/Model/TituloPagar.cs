/*
 * Bindable bill a store has to pay: supplier, document, due date and amount, with
 * store-then-notify setters. ConsultaViewModel loads a list of these through ConsumirAPI for Tipo
 * 15, the "Títulos a Pagar" menu item.
 */
using System;
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    /// <summary>
    /// Título a pagar de uma loja.
    /// </summary>
    public class TituloPagar : Notificacao
    {
        #region Campos
        /// <summary>
        /// The ids start at 0 until a value is assigned.
        /// </summary>
        private int _idTituloPagar;
        private int _idLoja;
        private string _fornecedor = string.Empty;
        private string _documento = string.Empty;
        /// <summary>
        /// Until a value is assigned this holds default(DateTime), which is 01/01/0001.
        /// </summary>
        private DateTime _vencimento;
        private double _valor;
        #endregion

        #region Propriedades

        public int IdTituloPagar
        {
            get { return _idTituloPagar; }
            set { _idTituloPagar = value; NotificarMudanca("IdTituloPagar"); }
        }

        public int IdLoja
        {
            get { return _idLoja; }
            set { _idLoja = value; NotificarMudanca("IdLoja"); }
        }

        public string Fornecedor
        {
            get { return _fornecedor; }
            set { _fornecedor = value; NotificarMudanca("Fornecedor"); }
        }

        public string Documento
        {
            get { return _documento; }
            set { _documento = value; NotificarMudanca("Documento"); }
        }

        public DateTime Vencimento
        {
            get { return _vencimento; }
            set { _vencimento = value; NotificarMudanca("Vencimento"); }
        }

        public double Valor
        {
            get { return _valor; }
            set { _valor = value; NotificarMudanca("Valor"); }
        }

        #endregion
    }
}
