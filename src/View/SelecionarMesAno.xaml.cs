/*
 * Lets the user pick a month and a year, stores the choice and its derived date range in the
 * shared Utils.Global fields, then opens a result page chosen by Utils.Global.TIPO. All the
 * globals are written before the next page is constructed.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelecionarMesAno : ContentPage
    {
        private List<String> Meses = new List<String>
        { "Janeiro", "Fevereiro", "Marco", "Abril", "Maio", "Junho",
        "Julho", "Agosto", "Setembro", "Outubro", "Novembro", "Dezembro" };

        /// <summary>
        /// Kept in consecutive order from 2015 because the handler turns a position back into a
        /// year by adding 2015; index 3 gives "2018" here and 2018 below.
        /// </summary>
        private List<String> Anos = new List<String>
        {"2015","2016","2017","2018","2019","2020",
        "2021","2022","2023","2024","2025","2026" };

        public SelecionarMesAno()
        {
            InitializeComponent();
            ButtonConsultar.Clicked += ButtonConsultar_Clicked;
            this.BindingContext = this;
        }

        private async void ButtonConsultar_Clicked(object sender, EventArgs e)
        {
            // A picker with nothing chosen reports -1, so the search stays on this page until both
            // a month and a year are chosen.
            if (PickerMes.SelectedIndex < 0 || PickerAno.SelectedIndex < 0)
            {
                return;
            }

            Utils.Global.MES = Meses[PickerMes.SelectedIndex];
            Utils.Global.ANO = Anos[PickerAno.SelectedIndex];
            // The month goes in as its zero-based position, so Janeiro is passed as 0.
            Utils.Global.DATAINICIAL = Utils.Funcoes.RetornaDataInicial(PickerMes.SelectedIndex, (PickerAno.SelectedIndex + 2015));
            Utils.Global.DATAFINAL = Utils.Funcoes.RetornaDataFinal(PickerMes.SelectedIndex, (PickerAno.SelectedIndex + 2015));
            Utils.Global.PreencheComplemento(0);

            if (Utils.Global.TIPO == 9)
            {
                await App.NavigateMasterDetail(new ResultadoRanking());
            }
            else if (Utils.Global.TIPO == 4) //PAGAMENTO
            {
                await App.NavigateMasterDetail(new ResultadoVendaPagamento());
            }else if(Utils.Global.TIPO == 26)
            {
                await App.NavigateMasterDetail(new Selecionar());
            }
            else
            {
                await App.NavigateMasterDetail(new ResultadoSemClima());
            }
        }
    }
}
