/*
 * Holds a stock centre's IdCentroEstoque, Descricao and Ativo flag. Each setter stores the value
 * and then reports the property name to the inherited NotificarMudanca, even when the value is
 * unchanged.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    public class CentroEstoque : Notificacao
    {
        private int _idCentroEstoque;
        private string _descricao;
        /// <summary>
        /// New instances count as active until Ativo is set to false, while _descricao starts null.
        /// </summary>
        private bool _ativo = true;

        public bool Ativo
        {
            get { return _ativo; }
            set
            {
                _ativo = value;
                NotificarMudanca("Ativo");
            }
        }

        public int IdCentroEstoque
        {
            get { return _idCentroEstoque; }
            set
            {
                _idCentroEstoque = value;
                NotificarMudanca("IdCentroEstoque");
            }
        }

        public string Descricao
        {
            get { return _descricao; }
            set
            {
                _descricao = value;
                NotificarMudanca("Descricao");
            }
        }

    }
}
