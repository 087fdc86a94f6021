// Stand-in for the Xam.Plugins.Settings package, which no registry here serves: only the members that
// the app's Helpers.Settings calls. Values are kept in a JSON file in the user's local application-data
// folder, so they survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    /// <summary>
    /// Unlike the package, whose Current uses each platform's own preference store, this one always
    /// returns a single JSON-file store whose every read and write reloads the whole file under one
    /// lock.
    /// </summary>
    public static class CrossSettings
    {
        static readonly Lazy<ISettings> _current = new Lazy<ISettings>(() => new ArquivoSettings());

        public static ISettings Current => _current.Value;
    }

    class ArquivoSettings : ISettings
    {
        readonly object _trava = new object();

        static string Arquivo => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "Plugin.Settings", "settings.json");

        public string GetValueOrDefault(string key, string defaultValue) => Ler(key) ?? defaultValue;

        public bool GetValueOrDefault(string key, bool defaultValue) =>
            bool.TryParse(Ler(key), out var valor) ? valor : defaultValue;

        public bool AddOrUpdateValue(string key, string value) => Gravar(key, value);

        public bool AddOrUpdateValue(string key, bool value) => Gravar(key, value.ToString());

        string Ler(string key)
        {
            lock (_trava)
                return Valores().TryGetValue(key, out var valor) ? valor : null;
        }

        bool Gravar(string key, string value)
        {
            lock (_trava)
            {
                var valores = Valores();
                valores[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(Arquivo));
                File.WriteAllText(Arquivo, JsonConvert.SerializeObject(valores));
                return true;
            }
        }

        static Dictionary<string, string> Valores() =>
            File.Exists(Arquivo)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Arquivo)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
    }
}
