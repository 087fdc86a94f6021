/*
 * Shows a list of Loja items to pick from, with the shared Global.TIPO swapped for another code
 * while the list is built. The constructor saves the incoming TIPO and SUBTIPO, remaps
 * Global.TIPO, calls Global.PreencheComplemento(0) and binds a new ConsultaViewModel. Tapping an
 * item stores its IdLoja in Global, restores the saved codes, refills the complement with SUBTIPO
 * and opens a page chosen by TIPO.
 */
using GalbeTra.Model;
using GalbeTra.Utils;
using GalbeTra.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Selecionar : ContentPage
    {
        /// <summary>
        /// Copies of the Global codes taken on entry, so the tap handler can put them back after
        /// the switch below overwrites Global.TIPO.
        /// </summary>
        int TIPO;
        int SUBTIPO;

        public Selecionar()
        { 
            InitializeComponent();

            // Read before the switch changes Global.TIPO; reading later would capture the remapped
            // value and lose the caller's choice.
            TIPO = Global.TIPO;
            SUBTIPO = Global.SUBTIPO;

            // Only Global.TIPO is changed here; values without a case, such as 1, are left as they
            // are. For example 6 becomes 7 while the list is shown, and a tap restores 6.
            switch (TIPO)
            {
                case 3:
                    Global.TIPO = 99;
                    break;
                case 5:
                    Global.TIPO = 99;
                    break;
                case 6:
                    Global.TIPO = 7;
                    break;
                case 8:
                    Global.TIPO = 7;
                    break;
                case 11:
                    Global.TIPO = 10;
                    break;
                case 13:
                    Global.TIPO = 12;
                    break;
                case 15:
                    Global.TIPO = 7;
                    break;
                case 16:
                    Global.TIPO = 7;
                    break;
                case 17:
                    Global.TIPO = 7;
                    break;
                case 20:
                    Global.TIPO = 7;
                    break;
                case 22:
                    Global.TIPO = 7;
                    break;
                case 23:
                    Global.TIPO = 7;
                    break;
                case 25:
                    Global.TIPO = 7;
                    break;
                case 26:
                    Global.TIPO = 7;
                    break;
                case 27:
                    Global.TIPO = 7;
                    break;
                case 28:
                    Global.TIPO = 7;
                    break;
                case 29:
                    Global.TIPO = 7;
                    break;
                case 30:
                    Global.TIPO = 7;
                    break;
            }

            // Runs after the remap with 0 rather than SUBTIPO, so any code that reads Global
            // during this call or the view model's construction sees the remapped TIPO.
            Global.PreencheComplemento(0);

            ConsultaViewModel Consulta = new ConsultaViewModel();
            BindingContext = Consulta;

            // The handler closes over the TIPO and SUBTIPO fields, so each tap restores the same
            // values captured when the page was built.
            Lista.ItemTapped += async (sender, e) =>
            {
                Global.IDLOJA = (e.Item as Loja).IdLoja;
                Global.TIPO = TIPO;
                Global.SUBTIPO = SUBTIPO;
                // Restoring TIPO and SUBTIPO first means the page opened below, and the complement
                // filled here, see the caller's original codes and not the remapped ones.
                Global.PreencheComplemento(SUBTIPO);

                // The first branch needs both equal dates and TIPO 1, so TIPO 1 with different
                // dates falls to the final else. Codes 8, 22, 28 and 29 all open ResultadoProduto,
                // and any code without its own branch opens ResultadoSemClima.
                if (Global.DATAFINAL == Global.DATAINICIAL && Global.TIPO == 1)
                    await App.NavigateMasterDetail(new Resultado());
                else if (Global.TIPO == 20)
                    await App.NavigateMasterDetail(new EnviarMensagem());
                else if (Global.TIPO == 15)
                    await App.NavigateMasterDetail(new ResultadoTituloPagar());
                else if (Global.TIPO == 25)
                    await App.NavigateMasterDetail(new ResultadoEstoque());
                else if (Global.TIPO == 26)
                    await App.NavigateMasterDetail(new ResultadoMeta());
                else if (Global.TIPO == 16)
                    await App.NavigateMasterDetail(new ResultadoTicket());
                else if (Global.TIPO == 17)
                    await App.NavigateMasterDetail(new AbrirTicket());
                else if (Global.TIPO == 6)
                    await App.NavigateMasterDetail(new ResultadoTipoPagamento());
                else if (Global.TIPO == 22)
                    await App.NavigateMasterDetail(new ResultadoProduto());
                else if (Global.TIPO == 27)
                    await App.NavigateMasterDetail(new ResultadoProdutoPequeno());
                else if (Global.TIPO == 23)
                    await App.NavigateMasterDetail(new ResultadoSemClima());
                else if (Global.TIPO == 28)
                    await App.NavigateMasterDetail(new ResultadoProduto());
                else if (Global.TIPO == 29)
                    await App.NavigateMasterDetail(new ResultadoProduto());
                else if (Global.TIPO == 8)
                    await App.NavigateMasterDetail(new ResultadoProduto());
                else if (Global.TIPO == 30)
                    await App.NavigateMasterDetail(new ResultadoPedido());
                else
                    await App.NavigateMasterDetail(new ResultadoSemClima());
            };
        }
    }
}
