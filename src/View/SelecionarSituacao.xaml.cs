/*
 * Stores the chosen situation as a one-based number in Utils.Global.SITUACAO and opens the ticket
 * result page.
 */
using Xamarin.Forms;
using System;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelecionarSituacao : ContentPage
    {
        public SelecionarSituacao()
        {
            InitializeComponent();
            ButtonConsultar.Clicked += ButtonConsultar_Clicked;
            this.BindingContext = this;
        }

        private async void ButtonConsultar_Clicked(object sender, EventArgs e)
        {
            // Nothing selected gives -1 here, so 0 is stored; the first item gives 1.
            Utils.Global.SITUACAO = PickerSituacao.SelectedIndex+1;
            Utils.Global.PreencheComplemento(0);
            await App.NavigateMasterDetail(new ResultadoTicket());
        }
    }
}
