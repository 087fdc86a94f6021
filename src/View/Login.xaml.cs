/*
 * Signs a user in from the button handler. It looks the user up through the API using the view
 * model's current user and rejects a result whose system id is zero. Otherwise it copies the
 * returned server, port and credentials, trimmed, into Settings, SettingsLogin and
 * Global.CONFIGURACAO. It then marks the app logged in and replaces this page with the
 * master-detail shell. Any exception is shown to the user as a message.
 */
using GalbeTra.ViewModel;
using GalbeTra.ViewModel.Services;
using System;
using GalbeTra.API;
using GalbeTra.Helpers;
using GalbeTra.Model;
using GalbeTra.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        /// <summary>
        /// Bound as BindingContext; its UsuarioEmContexto is the lookup input and is replaced by
        /// the found user.
        /// </summary>
        LoginViewModel loginViewModel;
        private readonly IMessageService _messageService;

        public Login(bool Logar)
        {
            InitializeComponent();
            loginViewModel = new LoginViewModel(Logar);
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = loginViewModel;
            _messageService = DependencyService.Get<IMessageService>();
        }

        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                Usuario usuario = await ConsumirAPI.BuscarUSuario(loginViewModel.UsuarioEmContexto, false, true);
                // An IdUsuarioSistema of 0 means a failed login, so the handler stops before any
                // settings are written.
                if (usuario.IdUsuarioSistema == 0)
                {
                    await _messageService.ShowAsync($"Usuário/Senha inválidos");
                    return;
                }
                loginViewModel.UsuarioEmContexto = usuario;
                Settings.NomeConexao = "Minha Conexão";
                // Each field is trimmed, so a null field in the returned user throws and ends in
                // the catch below.
                Settings.Servidor = loginViewModel.UsuarioEmContexto.Servidor.Trim();
                Settings.Porta = loginViewModel.UsuarioEmContexto.Porta.Trim();
                Settings.Usuario = loginViewModel.UsuarioEmContexto.LoginSistema.Trim();
                Settings.Senha = loginViewModel.UsuarioEmContexto.SenhaSistema.Trim();
                Settings.Ativa = true;

                SettingsLogin.Email = loginViewModel.UsuarioEmContexto.Email.Trim();
                SettingsLogin.Password = loginViewModel.UsuarioEmContexto.Password.Trim();
                SettingsLogin.Porta = loginViewModel.UsuarioEmContexto.Porta.Trim();
                SettingsLogin.Servidor = loginViewModel.UsuarioEmContexto.Servidor.Trim();
                SettingsLogin.LoginSistema = loginViewModel.UsuarioEmContexto.LoginSistema.Trim();
                SettingsLogin.SenhaSistema = loginViewModel.UsuarioEmContexto.SenhaSistema.Trim();

                // Built from the Settings values just written, so the global configuration matches
                // them.
                Global.CONFIGURACAO = new Model.Configuracao
                {
                    NomeConexao = Settings.NomeConexao,
                    Servidor = Settings.Servidor,
                    Porta = Settings.Porta,
                    Usuario = Settings.Usuario,
                    Senha = Settings.Senha,
                    Ativa = Settings.Ativa
                };
                App.IsUserLoggedIn = true;
                // Inserting the shell below this page and then popping leaves MasterDetail in
                // Login's place, so going back cannot reach the login screen.
                Navigation.InsertPageBefore(new View.MasterDetail(), this);
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await _messageService.ShowAsync(ex.Message);
            }
        }
    }
}
