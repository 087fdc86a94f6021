using System;
using System.Threading.Tasks;
using GalbeTra.ViewModel;
using GalbeTra.Utils;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelecionarConexao : ContentPage
    {
        private ConfiguracaoViewModel _viewModel = new ConfiguracaoViewModel();

        /// <summary>
        /// Tapping any row opens ConfiguracaoView with the same view model instance, so edits made
        /// there show up in this list without reloading.
        /// </summary>
        public SelecionarConexao()
        {
            InitializeComponent();

            BindingContext = _viewModel;

            ListaDeConexoes.ItemTapped += async (sender, e) =>
            {
                var Conexao = e.Item;                

                ConfiguracaoView Pagina = new ConfiguracaoView(_viewModel);
                // Assumes this page is hosted directly in a NavigationPage; any other parent makes
                // this cast throw.
                await ((NavigationPage)Parent).PushAsync(Pagina);
                
            };

        }

        /// <summary>
        /// Quando um dos switches for alterado, o escolhido será salvo como ATIVA ou SECUNDARIA
        /// </summary>
        async public void Handle_Toggled(object sender, ToggledEventArgs e)
        {
            var ListSwitch = sender as ListSwitch;

            // While CarregarConfiguracoes rebuilds the list (Cancelar in ConfiguracaoView), the first
            // switch toggles before the second connection is back; the reload restores the saved
            // choice itself.
            if (ListSwitch.ConfigurationItem != null && _viewModel.Configuracoes.Count > 1)
            {
                #region Garante que uma que está na posição 0 e outra na 1
                if (ListSwitch.ConfigurationItem.Posicao == 0 && ListSwitch.ConfigurationItem.Ativa)
                {
                    // Turning one switch on forces the other position off, so at most one
                    // connection stays active; indexes 0 and 1 must both exist in Configuracoes.
                    _viewModel.Configuracoes[1].Ativa = false;
                    _viewModel.ConfiguracaoSecundariaAtiva = false;
                    _viewModel.ConfiguracaoAtiva = true;
                }

                if (ListSwitch.ConfigurationItem.Posicao == 1 && ListSwitch.ConfigurationItem.Ativa)
                {
                    _viewModel.Configuracoes[0].Ativa = false;
                    _viewModel.ConfiguracaoAtiva = false;
                    _viewModel.ConfiguracaoSecundariaAtiva = true;
                }

                // A switch turned off clears its own flag, which is what gets saved.
                if (ListSwitch.ConfigurationItem.Posicao == 0 && !ListSwitch.ConfigurationItem.Ativa)
                    _viewModel.ConfiguracaoAtiva = false;

                if (ListSwitch.ConfigurationItem.Posicao == 1 && !ListSwitch.ConfigurationItem.Ativa)
                    _viewModel.ConfiguracaoSecundariaAtiva = false;
                #endregion

                // Runs on every toggle, including switches turned off, so the saved state always
                // mirrors the switches.
                await _viewModel.SalvarConfiguracao(false);

                // The next report runs on the connection now active; the list is not reloaded here,
                // so the switches raise no new Toggled.
                _viewModel.DefinirConfiguracaoAtiva();
            }
        }
    }
}
