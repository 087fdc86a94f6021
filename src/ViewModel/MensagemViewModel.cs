/*
 * Holds one message being written and sends it: EnviarCommand stamps it with the configured login,
 * password and Global.IDLOJA, awaits EnviarAPI.EnviarMensagem, shows a success alert, then pops
 * the current detail page.
 */
using System;
using System.Windows.Input;
using GalbeTra.CTR;
using GalbeTra.Model;
using GalbeTra.Utils;
using Xamarin.Forms;

namespace GalbeTra.ViewModel
{
    /// <summary>
    /// Mensagem escrita para a loja de Global.IDLOJA.
    /// </summary>
    public class MensagemViewModel : Notificacao
    {
        private Mensagem _mensagemEmContexto = new Mensagem();

        public Mensagem MensagemEmContexto
        {
            get { return _mensagemEmContexto; }
            set { _mensagemEmContexto = value; NotificarMudanca("MensagemEmContexto"); }
        }

        public ICommand EnviarCommand { get; set; }

        public MensagemViewModel()
        {
            EnviarCommand = new Command(async () =>
            {
                try
                {
                    // These are set at send time, so any login, password or store id already on
                    // the message is overwritten.
                    MensagemEmContexto.Login = Global.CONFIGURACAO.Usuario;
                    MensagemEmContexto.Senha = Global.CONFIGURACAO.Senha;
                    MensagemEmContexto.IdLoja = Global.IDLOJA;
                    // If the send throws, the success alert and pop are skipped and the
                    // exception's message is shown, leaving the page open.
                    await EnviarAPI.EnviarMensagem(MensagemEmContexto);
                    await Application.Current.MainPage.DisplayAlert("Mensagem", "Mensagem enviada com sucesso!!", "OK");
                    await App.MasterDetail.Detail.Navigation.PopAsync();
                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("Mensagem", ex.Message, "OK");
                }
            });
        }
    }
}
