/*
 * Collects a start and end date, stores them in Global, fills the complement for the current
 * SUBTIPO, then picks the result page from Global.TIPO and opens it through
 * App.NavigateMasterDetail.
 */
using GalbeTra.Utils;
using GalbeTra.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelecionarData : ContentPage
    {
        bool Ranking;

        public SelecionarData(bool Value = false)
        {
            InitializeComponent();
            // Both pickers start on today, so a single-day query needs no change, and with TIPO 1
            // that default leads to Resultado.
            DataInicial.Date = System.DateTime.Now;
            DataFinal.Date = System.DateTime.Now;
            Ranking = Value;
            ButtonConsultar.Clicked += ButtonConsultar_Clicked;
        }

        /// <summary>
        /// Envia os parametros de acordo com a parametrização
        /// </summary>
        async void ButtonConsultar_Clicked(object sender, System.EventArgs e)
        {
            // Seta a Data que sera enviada para os Parametros do Request
            Global.DATAINICIAL = DataInicial.Date;
            // The pages created below take no arguments, so the chosen range is left in Global
            // before any of them is built.
            Global.DATAFINAL = DataFinal.Date;

            // Preenche Complemento(ID) caso for Request1 ou List2 e preenche informações necessarias
            Global.PreencheComplemento(Global.SUBTIPO);

            // Coloca a sua Classe na Nav de Acordo com a Parametrização
            if(Global.TIPO == 1)
            {
                // With TIPO 1, a range where both dates are equal opens Resultado. Any other
                // range, for example a start and end on different days, opens ResultadoSemClima.
                if (Global.DATAFINAL == Global.DATAINICIAL)
                {
                    await App.NavigateMasterDetail(new Resultado());
                }
                else
                {
                    await App.NavigateMasterDetail(new ResultadoSemClima());
                }
            }
            else if (Global.TIPO == 4)
            {
                await App.NavigateMasterDetail(new ResultadoVendaPagamento());
            }
            else if (Global.TIPO == 30)
            {
                await App.NavigateMasterDetail(new Selecionar());
            }
            else if (Global.TIPO == 14)
            {
                await App.NavigateMasterDetail(new ResultadoMensagem());
            }
            else if (Global.TIPO == 22)
            {
                await App.NavigateMasterDetail(new Selecionar());
            }
            else if (Global.TIPO == 8)
            {
                await App.NavigateMasterDetail(new Selecionar());
            }
            else if (Global.TIPO == 24)
            {
                await App.NavigateMasterDetail(new ResultadoRankingSemPosicao());
            }
            else
            {
                // Any TIPO without its own branch also opens Selecionar, as TIPO 30, 22 and 8
                // already do.
                await App.NavigateMasterDetail(new Selecionar());
            }
        }
    }
}
