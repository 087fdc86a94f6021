/*
 * Holds a category's IdCategoria, Descricao and PrazoAtendimento as bindable values. Each setter
 * stores the value and then passes its own property name to the inherited NotificarMudanca,
 * without comparing it with the old value.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    public class Categoria : Notificacao
    {
        private int _idCategoria;
        /// <summary>
        /// Starts empty rather than null, so Descricao can be read before anything sets it.
        /// </summary>
        private string _descricao = string.Empty;
        private int _prazoAtendimento;

        public int PrazoAtendimento
        {
            get { return _prazoAtendimento; }
            set
            {
                _prazoAtendimento = value;
                NotificarMudanca("PrazoAtendimento");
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

        public int IdCategoria
        {
            get { return _idCategoria; }
            set
            {
                _idCategoria = value;
                NotificarMudanca("IdCategoria");
            }
        }

    }
}
