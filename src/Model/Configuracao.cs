/*
 * Holds one connection setting: Servidor, Porta, Usuario, Senha, NomeConexao, Ativa and Posicao.
 * Each setter stores the value and passes its property name to the inherited NotificarMudanca.
 * Global keeps one shared instance whose Usuario and Senha are read into request query strings,
 * and ListSwitch can carry an instance through binding.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    public class Configuracao : Notificacao
    {
        /// <summary>
        /// Every string field starts empty rather than null, so Global's calls to Usuario.ToUpper()
        /// work on a fresh instance.
        /// </summary>
        private string _servidor = string.Empty;
        /// <summary>
        /// Porta is kept as text, not a number, and is stored as given with no range check.
        /// </summary>
        private string _porta = string.Empty;
        private string _usuario = string.Empty;
        private string _senha = string.Empty;
        private string _nomeConexao = string.Empty;
        private bool _ativa;
        private int _posicao;

        public int Posicao
        {
            get { return _posicao; }
            set
            {
                _posicao = value;
                NotificarMudanca("Posicao");
            }
        }

        public bool Ativa
        {
            get { return _ativa; }
            set
            {
                _ativa = value;
                NotificarMudanca("Ativa");
            }
        }

        public string NomeConexao
        {
            get { return _nomeConexao; }
            set
            {
                _nomeConexao = value;
                NotificarMudanca("NomeConexao");
            }
        }
        public string Senha
        {
            get { return _senha; }
            set
            {
                _senha = value;
                NotificarMudanca("Senha");
            }
        }

        public string Usuario
        {
            get { return _usuario; }
            set
            {
                _usuario = value;
                NotificarMudanca("Usuario");
            }
        }
        public string Porta
        {
            get { return _porta; }
            set
            {
                _porta = value;
                NotificarMudanca("Porta");
            }
        }
        public string Servidor
        {
            get { return _servidor; }
            set
            {
                _servidor = value;
                NotificarMudanca("Servidor");
            }
        }
    }
}
