/*
 * Backs the login page. It holds the Usuario bound to the form, and either fills it from the saved
 * login or clears the saved login, depending on how the page was opened. It also offers a
 * forgot-password command, which sends the current user to ConsumirAPI.BuscarUSuario and reports
 * the result through the IMessageService. App registers that service with DependencyService at
 * startup.
 */
using System.Windows.Input;
using GalbeTra.API;
using GalbeTra.Helpers;
using GalbeTra.Model;
using GalbeTra.Utils;
using GalbeTra.ViewModel.Services;
using Xamarin.Forms;

namespace GalbeTra.ViewModel
{
    public class LoginViewModel : Notificacao
    {
        private Usuario _usuarioEmContexto = new Usuario();
        /// <summary>
        /// Resolved when the view model is created, so the service must already be registered.
        /// App's constructor registers it before it creates the first Login page.
        /// </summary>
        private readonly IMessageService _messageService = DependencyService.Get<IMessageService>();

        public Usuario UsuarioEmContexto
        {
            get { return _usuarioEmContexto; }
            set { _usuarioEmContexto = value; NotificarMudanca("UsuarioEmContexto"); }
        }

        public ICommand EsqueciSenhaCommand { get; set; }

        /// <summary>
        /// Logar traz o último usuário gravado; sem ele (Sair) o usuário gravado é apagado.
        /// </summary>
        public LoginViewModel(bool Logar)
        {
            if (Logar)
            {
                UsuarioEmContexto = new Usuario
                {
                    Email = SettingsLogin.Email,
                    Password = SettingsLogin.Password,
                    Servidor = SettingsLogin.Servidor,
                    Porta = SettingsLogin.Porta,
                    LoginSistema = SettingsLogin.LoginSistema,
                    SenhaSistema = SettingsLogin.SenhaSistema
                };
            }
            else
            {
                // Runs when the page is opened with false. UsuarioEmContexto then keeps its
                // initial empty Usuario, so the form starts blank.
                SettingsLogin.Email = string.Empty;
                SettingsLogin.Password = string.Empty;
                SettingsLogin.Servidor = string.Empty;
                SettingsLogin.Porta = string.Empty;
                SettingsLogin.LoginSistema = string.Empty;
                SettingsLogin.SenhaSistema = string.Empty;
            }

            EsqueciSenhaCommand = new Command(async () =>
            {
                Usuario usuario = await ConsumirAPI.BuscarUSuario(UsuarioEmContexto, true, true);
                // An IdUsuarioSistema of 0 means no user has this e-mail. Otherwise the message
                // quotes the e-mail the lookup returned, not the one typed.
                if (usuario.IdUsuarioSistema == 0)
                    await _messageService.ShowAsync("E-mail não cadastrado!!");
                else
                    await _messageService.ShowAsync("Senha enviada para o e-mail " + usuario.Email);
            });
        }
    }
}
