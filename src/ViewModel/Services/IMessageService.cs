/*
 * Contract for showing a message asynchronously, returning a task that callers can await.
 */
using System.Threading.Tasks;
using Xamarin.Forms;


namespace GalbeTra.ViewModel.Services
{
    public interface IMessageService
    {
        Task ShowAsync(string message);
    }
}
