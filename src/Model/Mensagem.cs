/*
 * Carries one message record and its read-tracking details as bindable values; each setter stores
 * the value and calls the inherited NotificarMudanca with the property's name. No setter
 * transforms, validates or links its input, so the class returns exactly what the caller last
 * assigned.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    public class Mensagem : Notificacao
    {
        #region Campos
        private string _descricao = string.Empty;
        private string _login = string.Empty;
        /// <summary>
        /// Data and DataLeitura are kept as text, so this class does no date parsing or formatting;
        /// the caller decides the format.
        /// </summary>
        private string _data = string.Empty;
        private string _senha = string.Empty;
        private int _idloja;
        private string _dataLeitura = string.Empty;
        private string _usuarioLeitura = string.Empty;
        private string _cidade = string.Empty;
        private int _idUsuario;
        /// <summary>
        /// Ids and Tipo start at 0, and string fields start empty rather than null until assigned.
        /// </summary>
        private int _tipo;
        #endregion

        #region Propriedades

        public string Cidade
        {
            get { return _cidade; }
            set { _cidade = value; NotificarMudanca("Cidade"); }
        }

        public string UsuarioLeitura
        {
            get { return _usuarioLeitura; }
            set { _usuarioLeitura = value; NotificarMudanca("UsuarioLeitura"); }
        }

        public string DataLeitura
        {
            get { return _dataLeitura; }
            set { _dataLeitura = value; NotificarMudanca("DataLeitura"); }
        }

        public int Tipo
        {
            get { return _tipo; }
            set { _tipo = value; NotificarMudanca("Tipo"); }
        }

        /// <summary>
        /// Senha is stored and returned exactly as given, with no hashing or masking here.
        /// </summary>
        public string Senha
        {
            get { return _senha; }
            set { _senha = value; NotificarMudanca("Senha"); }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; NotificarMudanca("Data"); }
        }

        public int IdUsuario
        {
            get { return _idUsuario; }
            set { _idUsuario = value; NotificarMudanca("IdUsuario"); }
        }

        public int IdLoja
        {
            get { return _idloja; }
            set { _idloja = value; NotificarMudanca("IdLoja");  }
        }
        
        public string Login
        {
            get { return _login; }
            set { _login = value; NotificarMudanca("Login"); }
        }

        public string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; NotificarMudanca("Descricao"); }
        }

        #endregion
    }
}
