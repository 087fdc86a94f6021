/*
 * Stores two report-server connections, a primary and a secondary, as key/value pairs through the
 * cross-platform settings plugin. Each property reads or writes its own key on every access, and
 * the class caches nothing. A missing key reads as an empty string, or as false for the Ativa
 * flags, so on an unconfigured device both connections read as blank and inactive. The secondary
 * set mirrors the primary, with "Secundaria" added to both the property name and the key.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace GalbeTra.Helpers
{
    /// <summary>
    /// Conexões com o servidor de relatórios (principal e secundária), gravadas no aparelho.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Fetched on every call, so each property access goes straight to CrossSettings.Current.
        /// </summary>
        private static ISettings AppSettings
        {
            get { return CrossSettings.Current; }
        }

        public static string NomeConexao
        {
            get { return AppSettings.GetValueOrDefault("NomeConexao", string.Empty); }
            // Writing replaces the value under the same key. Renaming a key string would stop
            // reading values that were saved under the old one.
            set { AppSettings.AddOrUpdateValue("NomeConexao", value); }
        }

        public static string Servidor
        {
            get { return AppSettings.GetValueOrDefault("Servidor", string.Empty); }
            set { AppSettings.AddOrUpdateValue("Servidor", value); }
        }

        public static string Porta
        {
            get { return AppSettings.GetValueOrDefault("Porta", string.Empty); }
            set { AppSettings.AddOrUpdateValue("Porta", value); }
        }

        public static string Usuario
        {
            get { return AppSettings.GetValueOrDefault("Usuario", string.Empty); }
            set { AppSettings.AddOrUpdateValue("Usuario", value); }
        }

        public static string Senha
        {
            get { return AppSettings.GetValueOrDefault("Senha", string.Empty); }
            set { AppSettings.AddOrUpdateValue("Senha", value); }
        }

        /// <summary>
        /// A separate flag for each connection; nothing in this class keeps the two flags
        /// consistent with each other.
        /// </summary>
        public static bool Ativa
        {
            get { return AppSettings.GetValueOrDefault("Ativa", false); }
            set { AppSettings.AddOrUpdateValue("Ativa", value); }
        }

        /// <summary>
        /// Each property's getter and setter must use the same key string, or it would write one
        /// key and read another.
        /// </summary>
        public static string NomeConexaoSecundaria
        {
            get { return AppSettings.GetValueOrDefault("NomeConexaoSecundaria", string.Empty); }
            set { AppSettings.AddOrUpdateValue("NomeConexaoSecundaria", value); }
        }

        public static string ServidorSecundaria
        {
            get { return AppSettings.GetValueOrDefault("ServidorSecundaria", string.Empty); }
            set { AppSettings.AddOrUpdateValue("ServidorSecundaria", value); }
        }

        public static string PortaSecundaria
        {
            get { return AppSettings.GetValueOrDefault("PortaSecundaria", string.Empty); }
            set { AppSettings.AddOrUpdateValue("PortaSecundaria", value); }
        }

        public static string UsuarioSecundaria
        {
            get { return AppSettings.GetValueOrDefault("UsuarioSecundaria", string.Empty); }
            set { AppSettings.AddOrUpdateValue("UsuarioSecundaria", value); }
        }

        public static string SenhaSecundaria
        {
            get { return AppSettings.GetValueOrDefault("SenhaSecundaria", string.Empty); }
            set { AppSettings.AddOrUpdateValue("SenhaSecundaria", value); }
        }

        public static bool AtivaSecundaria
        {
            get { return AppSettings.GetValueOrDefault("AtivaSecundaria", false); }
            set { AppSettings.AddOrUpdateValue("AtivaSecundaria", value); }
        }
    }
}
