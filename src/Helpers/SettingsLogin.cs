/*
 * Keeps the last signed-in user's e-mail, password and server connection on the device through the
 * same settings plugin. The keys carry a "Login" prefix, so LoginServidor and LoginPorta do not
 * collide with the Servidor and Porta keys in Settings. LoginViewModel reads all six values into a
 * Usuario when the login page opens for signing in, and blanks them on sign-out. A missing key
 * reads as an empty string.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace GalbeTra.Helpers
{
    /// <summary>
    /// Dados do último usuário que entrou no aplicativo, gravados no aparelho.
    /// </summary>
    public static class SettingsLogin
    {
        private static ISettings AppSettings
        {
            get { return CrossSettings.Current; }
        }

        public static string Email
        {
            get { return AppSettings.GetValueOrDefault("LoginEmail", string.Empty); }
            set { AppSettings.AddOrUpdateValue("LoginEmail", value); }
        }

        public static string Password
        {
            get { return AppSettings.GetValueOrDefault("LoginPassword", string.Empty); }
            set { AppSettings.AddOrUpdateValue("LoginPassword", value); }
        }

        public static string Servidor
        {
            get { return AppSettings.GetValueOrDefault("LoginServidor", string.Empty); }
            set { AppSettings.AddOrUpdateValue("LoginServidor", value); }
        }

        public static string Porta
        {
            get { return AppSettings.GetValueOrDefault("LoginPorta", string.Empty); }
            set { AppSettings.AddOrUpdateValue("LoginPorta", value); }
        }

        /// <summary>
        /// LoginSistema and SenhaSistema are the report-system credentials that come with the user,
        /// kept apart from Email and Password.
        /// </summary>
        public static string LoginSistema
        {
            get { return AppSettings.GetValueOrDefault("LoginLoginSistema", string.Empty); }
            set { AppSettings.AddOrUpdateValue("LoginLoginSistema", value); }
        }

        public static string SenhaSistema
        {
            get { return AppSettings.GetValueOrDefault("LoginSenhaSistema", string.Empty); }
            set { AppSettings.AddOrUpdateValue("LoginSenhaSistema", value); }
        }
    }
}
