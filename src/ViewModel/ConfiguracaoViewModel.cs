/*
 * Edits two connection profiles, a primary and a secondary, by loading them from Settings, writing
 * them back and choosing which one becomes Global.CONFIGURACAO. Both profiles are loaded into the
 * same two Configuracao instances, which are also the two items of Configuracoes. Two flags mirror
 * which profile is active and keep at most one of them true. Saving reads the flags, while
 * choosing the global connection reads each object's own Ativa value.
 */
using GalbeTra.Helpers;
using GalbeTra.Model;
using GalbeTra.Utils;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GalbeTra.ViewModel
{
    public class ConfiguracaoViewModel : Notificacao
    {
        private Configuracao _configuracao = new Configuracao();
        public Configuracao Configuracao { get { return _configuracao; } set { _configuracao = value; NotificarMudanca("Configuracao"); } }

        private Configuracao _configuracaoSecundaria = new Configuracao();
        public Configuracao ConfiguracaoSecundaria { get { return _configuracaoSecundaria; } set { _configuracaoSecundaria = value; NotificarMudanca("ConfiguracaoSecundaria"); } }

        private bool _configuracaoAtiva = true;

        private bool _configuracaoSecundariaAtiva;

        private ObservableCollection<Configuracao> _configuracoes = new ObservableCollection<Configuracao>();
        public ObservableCollection<Configuracao> Configuracoes { get { return _configuracoes; } set { _configuracoes = value; NotificarMudanca("Configuracoes"); } }

        /// <summary>
        /// Setting this true forces the primary flag false; setting it false leaves the other flag
        /// alone, so both may be false and the two setters stop calling each other after one step.
        /// </summary>
        public bool ConfiguracaoSecundariaAtiva
        {
            get => _configuracaoSecundariaAtiva;
            set
            {
                _configuracaoSecundariaAtiva = value;
                if (_configuracaoSecundariaAtiva)
                {
                    ConfiguracaoAtiva = false;
                }
                NotificarMudanca("ConfiguracaoSecundariaAtiva");
            }
        }

        public bool ConfiguracaoAtiva
        {
            get => _configuracaoAtiva;
            set
            {
                _configuracaoAtiva = value;
                if (_configuracaoAtiva)
                {
                    ConfiguracaoSecundariaAtiva = false;
                }
                NotificarMudanca("ConfiguracaoAtiva");
            }
        }

        public ICommand SalvarCommand { get; set; }
        public ICommand CancelarCommand { get; set; }

        public ConfiguracaoViewModel()
        {
            try
            {
                // Runs to completion before the commands are built, since the method contains no
                // await.
                CarregarConfiguracoes();

                SalvarCommand = new Command(async () =>
                {
                    await SalvarConfiguracao(true);
                });

                CancelarCommand = new Command(async () =>
                {
                    // Reloading from Settings throws away unsaved edits in the two shared objects
                    // before leaving the page.
                    await CarregarConfiguracoes();
                    await App.MasterDetail.Detail.Navigation.PopAsync();
                });
            }
            catch (Exception e)
            {
            }
        }

        public async Task CarregarConfiguracoes()
        {
            try
            {
                // Cleared first so that repeated loads, such as after a cancel, re-add the same
                // two objects instead of growing the list.
                Configuracoes.Clear();
                Configuracao.Servidor = Settings.Servidor;
                Configuracao.Porta = Settings.Porta;
                Configuracao.Usuario = Settings.Usuario;
                Configuracao.Senha = Settings.Senha;
                Configuracao.NomeConexao = Settings.NomeConexao;
                Configuracao.Ativa = Settings.Ativa;
                Configuracao.Posicao = 0;

                ConfiguracaoSecundaria.Servidor = Settings.ServidorSecundaria;
                ConfiguracaoSecundaria.Porta = Settings.PortaSecundaria;
                ConfiguracaoSecundaria.Usuario = Settings.UsuarioSecundaria;
                ConfiguracaoSecundaria.Senha = Settings.SenhaSecundaria;
                ConfiguracaoSecundaria.NomeConexao = Settings.NomeConexaoSecundaria;
                ConfiguracaoSecundaria.Ativa = Settings.AtivaSecundaria;
                ConfiguracaoSecundaria.Posicao = 1;

                // Order matters: if both stored values are true, the second assignment wins and
                // the primary flag ends false, while Configuracao.Ativa itself stays true.
                ConfiguracaoAtiva = Configuracao.Ativa;
                ConfiguracaoSecundariaAtiva = ConfiguracaoSecundaria.Ativa;

                Configuracoes.Add(Configuracao);
                Configuracoes.Add(ConfiguracaoSecundaria);

                DefinirConfiguracaoAtiva();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Global.CONFIGURACAO passa a ser a conexão ativa da lista, para o próximo relatório.
        /// </summary>
        public void DefinirConfiguracaoAtiva()
        {
            // Picks the first object whose Ativa is true in list order, so the primary at position
            // 0 wins when both are active; with none active an empty Configuracao is used so the
            // global is never null.
            Global.CONFIGURACAO = Configuracoes.Where(x => x.Ativa).FirstOrDefault();

            if(Global.CONFIGURACAO == null)
            {
                Global.CONFIGURACAO = new Configuracao();
            }
        }

        public async Task SalvarConfiguracao(bool MostrarMensagem)
        {
            Settings.NomeConexao = Configuracao.NomeConexao.Trim();
            Settings.Servidor = Configuracao.Servidor.Trim();
            Settings.Porta = Configuracao.Porta.Trim();
            Settings.Usuario = Configuracao.Usuario.Trim();
            Settings.Senha = Configuracao.Senha.Trim();
            // The active state comes from the view-model flags, not from the objects' Ativa
            // values, so the flags' exclusivity is what gets stored.
            Settings.Ativa = ConfiguracaoAtiva;

            Settings.NomeConexaoSecundaria = ConfiguracaoSecundaria.NomeConexao.Trim();
            Settings.ServidorSecundaria = ConfiguracaoSecundaria.Servidor.Trim();
            Settings.PortaSecundaria = ConfiguracaoSecundaria.Porta.Trim();
            Settings.UsuarioSecundaria = ConfiguracaoSecundaria.Usuario.Trim();
            Settings.SenhaSecundaria = ConfiguracaoSecundaria.Senha.Trim();
            Settings.AtivaSecundaria = ConfiguracaoSecundariaAtiva;

            if (MostrarMensagem)
            {
                await Application.Current.MainPage.DisplayAlert("Confirmação", "Configurações salvas com sucesso!!", "OK");
                // After the alert is dismissed the whole main page is replaced with a new
                // MasterDetail rather than this page being popped.
                Application.Current.MainPage = new View.MasterDetail();
            }
        }
    }
}
