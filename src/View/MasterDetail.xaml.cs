/*
 * Builds the app shell, with Menu as master and Detail wrapped in a NavigationPage, and registers
 * it in App.MasterDetail. It then starts Carregar, which loads configuration and sends the
 * configured login, password and Global.TOKEN to the API.
 */
using System;
using System.Threading.Tasks;
using GalbeTra.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalbeTra.API;
using GalbeTra.CTR;
using GalbeTra.Model;
using GalbeTra.Utils;
using GalbeTra.ViewModel.Services;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetail : MasterDetailPage
    {
        ConfiguracaoViewModel _configuracaoViewModel = new ConfiguracaoViewModel();

        public MasterDetail()
        {
            InitializeComponent();
            Master = new Menu();
            Detail = new NavigationPage(new Detail());
            App.MasterDetail = this;
            Carregar();
        }

        /// <summary>
        /// Configuration loading is awaited before the user is built from Global.CONFIGURACAO.
        /// </summary>
        async Task Carregar()
        {
            try
            {
                await _configuracaoViewModel.CarregarConfiguracoes();
                var usuario = new Usuario();
                usuario.Login = Global.CONFIGURACAO.Usuario;
                usuario.Senha = Global.CONFIGURACAO.Senha;
                usuario.Token = Global.TOKEN;
                // Sends only when a login is configured; a null login throws here and, like any
                // failure, is shown as an alert.
                if (!usuario.Login.Equals(""))
                {
                    await EnviarAPI.EnviarUsuario(usuario);
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Confirmação", ex.Message, "OK");
            }
        }
    }
}
