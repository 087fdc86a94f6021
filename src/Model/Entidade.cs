/*
 * Holds an entity record: Nome, NomeFantasia, DocumentoEstadual and DocumentoFederal, an int
 * Ativo, a char Arquivo and the fields Desconto, Limite, AtivoConvenio, LimitarConvenio and
 * ZerarVenda. Each setter stores the value and passes its property name to the inherited
 * NotificarMudanca, with no check against the old value.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    public class Entidade : Notificacao
    {
        private int _idEntidade;
        private string _nome;
        private string _nomeFantasia;
        private string _documentoEstadual;
        private string _documentoFederal;
        /// <summary>
        /// Ativo is an int starting at 1, not a bool, so code that tests it must compare numbers,
        /// unlike the bool Ativo on EmpresaUsuaria.
        /// </summary>
        private int _ativo = 1;
        /// <summary>
        /// Arquivo starts as the char 'N', and the setter accepts any char.
        /// </summary>
        private char _arquivo ='N';
        /// <summary>
        /// Desconto and Limite are doubles that start at 0, and their setters accept any value,
        /// negative ones included.
        /// </summary>
        private double _desconto;
        private bool _ativoConvenio;
        private double _limite;
        private bool _limitarConvenio;
        private bool _zerarVenda;

        /// <summary>
        /// System.ComponentModel.DescriptionAttribute attaches a label that code reading attributes
        /// can show instead of the property name. It does not change how the property stores its
        /// value or notifies.
        /// </summary>
        [System.ComponentModel.Description("Zerar Valor Venda")]

        public bool ZerarVenda
        {
            get { return _zerarVenda; }
            set
            {
                _zerarVenda = value;
                NotificarMudanca("ZerarVenda");
            }
        }

        [System.ComponentModel.Description("Limitar Vendas")]
        public bool LimitarConvenio
        {
            get { return _limitarConvenio; }
            set
            {
                _limitarConvenio = value;
                NotificarMudanca("LimitarConvenio");
            }
        }

        /// <summary>
        /// Nothing in the code links Limite to LimitarConvenio, so setting one never changes the
        /// other.
        /// </summary>
        public double Limite
        {
            get { return _limite; }
            set
            {
                _limite = value;
                NotificarMudanca("Limite");
            }
        }


        public double Desconto
        {
            get { return _desconto; }
            set
            {
                _desconto = value;
                NotificarMudanca("Desconto");
            }
        }

        public bool AtivoConvenio
        {
            get { return _ativoConvenio; }
            set
            {
                _ativoConvenio = value;
                NotificarMudanca("AtivoConvenio");
            }
        }

        public char Arquivo
        {
            get { return _arquivo; }
            set
            {
                _arquivo = value;
                NotificarMudanca("Arquivo");
            }
        }


        public int IdEntidade
        {
            get { return _idEntidade; }
            set
            {
                _idEntidade = value;
                NotificarMudanca("IdEntidade");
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

        public string NomeFantasia
        {
            get { return _nomeFantasia; }
            set
            {
                _nomeFantasia = value;
                NotificarMudanca("NomeFantasia");
            }
        }

        public string DocumentoEstadual
        {
            get { return _documentoEstadual; }
            set
            {
                _documentoEstadual = value;
                NotificarMudanca("DocumentoEstadual");
            }
        }

        public string DocumentoFederal
        {
            get { return _documentoFederal; }
            set
            {
                _documentoFederal = value;
                NotificarMudanca("DocumentoFederal");
            }
        }

        /// <summary>
        /// Any int is stored, and nothing here restricts Ativo to 0 and 1.
        /// </summary>
        public int Ativo
        {
            get { return _ativo; }
            set
            {
                _ativo = value;
                NotificarMudanca("Ativo");
            }
        }
    }
}
