using System.Threading.Tasks;
using GalbeTra.View;
using GalbeTra.View.Services;
using GalbeTra.ViewModel.Services;
using Xamarin.Forms;

namespace GalbeTra
{
    public partial class App : Application
    {
        /// <summary>
        /// O menu em uso; o construtor de MasterDetail o preenche.
        /// </summary>
        public static MasterDetail MasterDetail;

        public static bool IsUserLoggedIn;

        public App()
        {
            InitializeComponent();
            DependencyService.Register<IMessageService, MessageService>();
            MainPage = new NavigationPage(new Login(true));
        }

        /// <summary>
        /// Fecha o menu e abre a página sobre o Detail.
        /// </summary>
        public static async Task NavigateMasterDetail(Page page)
        {
            MasterDetail.IsPresented = false;
            await MasterDetail.Detail.Navigation.PushAsync(page);
        }
    }
}
