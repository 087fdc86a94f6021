/*
 * Shows a message as a modal alert with a fixed title and an OK button on the app's current main
 * page.
 */
using System;
using System.Threading.Tasks;
using GalbeTra.ViewModel.Services;
using Xamarin.Forms;

namespace GalbeTra.View.Services
{
    public class MessageService : IMessageService
    {
        public async Task ShowAsync(string message)
        {
            await Application.Current.MainPage.DisplayAlert("Mensagem", message, "OK");
        }
    }
}
