/*
 * Holds a menu entry's Nome, Descricao, Tipo and SubTipo. Each setter stores the value and passes
 * its property name to the inherited NotificarMudanca.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    public class ItemMenu : Notificacao
    {
        private string _nome = string.Empty;
        private string _descricao = string.Empty;
        /// <summary>
        /// Both ints start at 0. Global.PreencheComplemento acts on a TIPO from 1 to 30 and a
        /// SubTipo from 1 to 5, and it leaves its output or dates unchanged for other values.
        /// </summary>
        private int _tipo;
        private int _subTipo;

        public int SubTipo
        {
            get { return _subTipo; }
            set
            {
                _subTipo = value;
                NotificarMudanca("SubTipo");
            }
        }


        public int Tipo
        {
            get { return _tipo; }
            set
            {
                _tipo = value;
                NotificarMudanca("Tipo");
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

        public string Nome
        {
            get { return _nome; }
            set
            {
                _nome = value;
                NotificarMudanca("Nome");
            }
        }

    }
}
