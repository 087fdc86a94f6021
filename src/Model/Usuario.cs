/*
 * Bindable user that carries the login flow. Email and Password are what the person types.
 * Servidor, Porta, LoginSistema and SenhaSistema describe the report-server connection. Login,
 * Senha and Token are the only fields EnviarAPI.EnviarUsuario posts. LoginViewModel fills the
 * first six from SettingsLogin when signing in, and reads IdUsuarioSistema 0 from
 * ConsumirAPI.BuscarUSuario as an unregistered e-mail. Every string starts empty rather than null.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    /// <summary>
    /// Usuário do aplicativo: e-mail e senha de entrada, e a conexão com o servidor de relatórios que o serviço de autenticação devolve.
    /// </summary>
    public class Usuario : Notificacao
    {
        #region Campos
        /// <summary>
        /// 0 is the value LoginViewModel takes to mean "no user with this e-mail" after a lookup.
        /// </summary>
        private int _idUsuarioSistema;
        private string _email = string.Empty;
        private string _password = string.Empty;
        private string _servidor = string.Empty;
        private string _porta = string.Empty;
        private string _loginSistema = string.Empty;
        private string _senhaSistema = string.Empty;
        private string _login = string.Empty;
        private string _senha = string.Empty;
        private string _token = string.Empty;
        #endregion

        #region Propriedades

        public int IdUsuarioSistema
        {
            get { return _idUsuarioSistema; }
            set { _idUsuarioSistema = value; NotificarMudanca("IdUsuarioSistema"); }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; NotificarMudanca("Email"); }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; NotificarMudanca("Password"); }
        }

        public string Servidor
        {
            get { return _servidor; }
            set { _servidor = value; NotificarMudanca("Servidor"); }
        }

        public string Porta
        {
            get { return _porta; }
            set { _porta = value; NotificarMudanca("Porta"); }
        }

        public string LoginSistema
        {
            get { return _loginSistema; }
            set { _loginSistema = value; NotificarMudanca("LoginSistema"); }
        }

        public string SenhaSistema
        {
            get { return _senhaSistema; }
            set { _senhaSistema = value; NotificarMudanca("SenhaSistema"); }
        }

        /// <summary>
        /// Login, Senha and Token together form the body EnviarAPI.EnviarUsuario sends; the other
        /// fields stay out of it.
        /// </summary>
        public string Login
        {
            get { return _login; }
            set { _login = value; NotificarMudanca("Login"); }
        }

        public string Senha
        {
            get { return _senha; }
            set { _senha = value; NotificarMudanca("Senha"); }
        }

        public string Token
        {
            get { return _token; }
            set { _token = value; NotificarMudanca("Token"); }
        }

        #endregion
    }
}
