/*
 * Holds a user company's settings, such as certificate, logo, AmbienteNfce and SMTP email details,
 * as bindable values; each setter stores the value and calls the inherited NotificarMudanca with
 * the property's name. Two fields start with non-zero defaults: AmbienteNfce is 2 and Porta is
 * 587. The flags start false and the strings start empty, so every Envia flag reads false on a
 * fresh instance. Nothing is validated or cross-checked here.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    public class ParametroEmpresaUsuaria : Notificacao
    {
        #region Campos
        private bool _ssl;
        private bool _enviaNfceEmail;
        private bool _enviaCancelamentoEmail;
        private bool _enviaCceEmail;

        /// <summary>
        /// Certificado and Logomarca hold whatever text is assigned; this class does not check
        /// their content.
        /// </summary>
        private string _certificado = string.Empty;
        private string _logomarca = string.Empty;
        /// <summary>
        /// AmbienteNfce defaults to 2 and accepts any int; no range check is made on assignment.
        /// </summary>
        private int _ambienteNfce = 2;
        private string _email = string.Empty;
        private string _nomeEmail = string.Empty;
        private string _smtp = string.Empty;
        /// <summary>
        /// Porta defaults to 587, the standard SMTP submission port. Ssl defaults to false and is
        /// not adjusted when Porta changes, so the caller must set the two to match.
        /// </summary>
        private int _porta = 587;
        /// <summary>
        /// The SMTP password is kept as a plain string in memory and returned as assigned.
        /// </summary>
        private string _senha = string.Empty;
        private string _responsavel = string.Empty;
        private string _telefoneResponsavel = string.Empty;
        #endregion

        #region Propriedades
        public string Certificado
        {
            get { return _certificado; }
            set { _certificado = value; NotificarMudanca("Certificado"); }
        }

        public string Logomarca
        {
            get { return _logomarca; }
            set { _logomarca = value; NotificarMudanca("Logomarca"); }
        }

        public int AmbienteNfce
        {
            get { return _ambienteNfce; }
            set { _ambienteNfce = value; NotificarMudanca("AmbienteNfce"); }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; NotificarMudanca("Email"); }
        }

        public string NomeEmail
        {
            get { return _nomeEmail; }
            set { _nomeEmail = value; NotificarMudanca("NomeEmail"); }
        }

        public string Smtp
        {
            get { return _smtp; }
            set { _smtp = value; NotificarMudanca("Smtp"); }
        }

        public int Porta
        {
            get { return _porta; }
            set { _porta = value; NotificarMudanca("Porta"); }
        }

        public string Senha
        {
            get { return _senha; }
            set { _senha = value; NotificarMudanca("Senha"); }
        }

        public bool Ssl
        {
            get { return _ssl; }
            set { _ssl = value; NotificarMudanca("Ssl"); }
        }

        public bool EnviaNfceEmail
        {
            get { return _enviaNfceEmail; }
            set { _enviaNfceEmail = value; NotificarMudanca("EnviaNfceEmail"); }
        }

        public bool EnviaCancelamentoEmail
        {
            get { return _enviaCancelamentoEmail; }
            set { _enviaCancelamentoEmail = value; NotificarMudanca("EnviaCancelamentoEmail"); }
        }

        public bool EnviaCceEmail
        {
            get { return _enviaCceEmail; }
            set { _enviaCceEmail = value; NotificarMudanca("EnviaCceEmail"); }
        }

        public string Responsavel
        {
            get { return _responsavel; }
            set { _responsavel = value; NotificarMudanca("Responsavel"); }
        }

        public string TelefoneResponsavel
        {
            get { return _telefoneResponsavel; }
            set { _telefoneResponsavel = value; NotificarMudanca("TelefoneResponsavel"); }
        }
        

        #endregion
    }
}
