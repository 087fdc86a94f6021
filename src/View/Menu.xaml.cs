/*
 * Shows a grouped menu whose groups expand and collapse, and routes each tapped entry to the next
 * page after checking the shared connection settings. The groups come from ItemMenuGrupo.all.
 * UpdateListContent builds a list of group copies that hold items only for expanded groups, and
 * HeaderTapped flips one group's Expanded flag and rebuilds that list. A tapped entry writes its
 * report kind and subtype into Global (TIPO, SUBTIPO, the complement filled by PreencheComplemento
 * and sometimes ADICIONARLOJA), and only then creates and opens the next page. Which page that is
 * depends on the report kind and on whether the subtype is DIA_ESCOLHER.
 */
using GalbeTra.CustomControls;
using GalbeTra.Enumerators;
using GalbeTra.Model;
using GalbeTra.Utils;
using GalbeTra.ViewModel;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Menu : ContentPage {

        /// <summary>
        /// Source groups as returned by ItemMenuGrupo.all at construction. They carry the items and
        /// the Expanded flag that UpdateListContent reads on every rebuild.
        /// </summary>
        ObservableCollection<ItemMenuGrupo> _allGroups;
        /// <summary>
        /// Display list bound to the ListView, rebuilt on each UpdateListContent call. It holds one
        /// copy per source group in the same order, which is the index match that HeaderTapped
        /// depends on.
        /// </summary>
        ObservableCollection<ItemMenuGrupo> _expandedGroups;

        /// <summary>
        /// Loads the groups, renders them once and attaches the tap handler. Everything runs inside
        /// one try, so a failure before the handler is attached leaves the list without tap routing
        /// and only shows an alert.
        /// </summary>
        public Menu() {

            try {
                InitializeComponent();
                // Must be assigned before UpdateListContent, which iterates this collection.
                _allGroups = ItemMenuGrupo.all;
                UpdateListContent();
                // The handler is an async lambda with its own try/catch, because an exception
                // thrown after an await would not reach the constructor's catch.
                GroupedView.ItemTapped += async (sender, e) => {

                    try {

                        // Runs before any routing, so every entry, including connection selection
                        // and exit, is blocked until an active configuration with non-blank
                        // server, port, user and password exists. Blank means empty after Trim, so
                        // a value of only spaces fails the check.
                        if (Global.CONFIGURACAO == null || !Global.CONFIGURACAO.Ativa
                        || Global.CONFIGURACAO.Servidor.Trim().Equals("")
                        || Global.CONFIGURACAO.Porta.Trim().Equals("")
                        || Global.CONFIGURACAO.Usuario.Trim().Equals("")
                        || Global.CONFIGURACAO.Senha.Trim().Equals("")) {
                            // Awaited so the alert is dismissed before the configuration page
                            // opens; the return then skips routing for this tap.
                            await DisplayAlert("Mensagem", "Sistema sem configuração!!", "OK");
                            await App.NavigateMasterDetail(new ConfiguracaoView(new ConfiguracaoViewModel()));
                            return;
                        }

                        // An item that is not an ItemMenu becomes null here, and the Tipo access
                        // below throws, which the handler's catch reports as an alert.
                        ItemMenu item = e.Item as ItemMenu;
                        // Tipo values with no matching case fall through and do nothing. Each
                        // report case first stores TIPO, SUBTIPO and the complement in Global,
                        // then creates the next page, so those values are already set when that
                        // page is constructed.
                        switch ((Tipo)item.Tipo) {
                            // DIA_ESCOLHER is tested first, so it always opens the date picker
                            // whatever its numeric value. Other subtypes are compared by their
                            // underlying enum numbers: any value up to DIA_ULTIMAS_4_SEMANAS opens
                            // Resultado, and anything above opens ResultadoSemClima. Reordering
                            // SubTipo would therefore change which page opens.
                            case Enumerators.Tipo.VENDAS:
                                Global.TIPO = (int)Enumerators.Tipo.VENDAS;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    if (item.SubTipo <= (int)SubTipo.DIA_ULTIMAS_4_SEMANAS) {
                                        await App.NavigateMasterDetail(new Resultado());
                                    } else {
                                        await App.NavigateMasterDetail(new ResultadoSemClima());
                                    }
                                }
                                break;
                            // Always goes to the month/year picker, whatever the subtype.
                            case Enumerators.Tipo.VENDAS_ANTERIOR:
                                Global.TIPO = (int)Enumerators.Tipo.VENDAS_ANTERIOR;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                await App.NavigateMasterDetail(new SelecionarMesAno());
                                break;
                            // Choosing a day opens the date picker; every other subtype opens the
                            // month/year picker instead of the selection page.
                            case Enumerators.Tipo.ATINGIMENTO:
                                Global.TIPO = (int)Enumerators.Tipo.ATINGIMENTO;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new SelecionarMesAno());
                                }
                                break;
                            // Skips any selection step and opens the month results page directly.
                            case Enumerators.Tipo.ATINGIMENTO_ANTERIOR:
                                Global.TIPO = (int)Enumerators.Tipo.ATINGIMENTO_ANTERIOR;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                await App.NavigateMasterDetail(new ResultadoMeses());
                                break;
                            // Follows the most common pattern in this switch: DIA_ESCOLHER opens
                            // the date picker, and any other subtype opens the generic Selecionar
                            // page. TICKET, PA, MIX, both stock reports, RESUMO_PRODUTO,
                            // GOOGLE_MAPS and BASE_ANALITICA_VENDAS route the same way.
                            case Enumerators.Tipo.ATINGIMENTO_LOJA:
                                Global.TIPO = (int)Enumerators.Tipo.ATINGIMENTO_LOJA;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new Selecionar());
                                }
                                break;
                            case Enumerators.Tipo.TICKET:
                                Global.TIPO = (int)Enumerators.Tipo.TICKET;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new Selecionar());
                                }
                                break;
                            // Always opens the month/year picker.
                            case Enumerators.Tipo.PA_PREVISTO:
                                Global.TIPO = (int)Enumerators.Tipo.PA_PREVISTO;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                await App.NavigateMasterDetail(new SelecionarMesAno());
                                break;
                            case Enumerators.Tipo.PA:
                                Global.TIPO = (int)Enumerators.Tipo.PA;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new Selecionar());
                                }
                                break;
                            case Enumerators.Tipo.MIX:
                                Global.TIPO = (int)Enumerators.Tipo.MIX;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new Selecionar());
                                }
                                break;
                            // Always opens the date picker, even when the subtype is not
                            // DIA_ESCOLHER.
                            case Enumerators.Tipo.COMPARATIVO:
                                Global.TIPO = (int)Enumerators.Tipo.COMPARATIVO;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                await App.NavigateMasterDetail(new SelecionarData(false));
                                break;
                            case Enumerators.Tipo.DIAS_LOJAS:
                                Global.TIPO = (int)Enumerators.Tipo.DIAS_LOJAS;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                // Reset to false here and in NOTA_1000, PRODUTO, INDICADORES,
                                // VENDAS_POR_HORA and both INADIMPLENCIA cases. The remaining
                                // cases leave whatever value an earlier flow stored.
                                Global.ADICIONARLOJA = false;
                                await App.NavigateMasterDetail(new Selecionar());
                                break;
                            case Enumerators.Tipo.TROCA:
                                Global.TIPO = (int)Enumerators.Tipo.TROCA;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                await App.NavigateMasterDetail(new Selecionar());
                                break;
                            // Opens a situation picker instead of the date or store selection used
                            // elsewhere.
                            case Enumerators.Tipo.NOTA_1000:
                                Global.TIPO = (int)Enumerators.Tipo.NOTA_1000;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                Global.ADICIONARLOJA = false;
                                await App.NavigateMasterDetail(new SelecionarSituacao());
                                break;
                            case Enumerators.Tipo.ESTOQUE_CURVA_ABC:
                                Global.TIPO = (int)Enumerators.Tipo.ESTOQUE_CURVA_ABC;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new Selecionar());
                                }
                                break;
                            case Enumerators.Tipo.ESTOQUE_ANALITICO:
                                Global.TIPO = (int)Enumerators.Tipo.ESTOQUE_ANALITICO;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new Selecionar());
                                }
                                break;
                            // A non-day subtype goes straight to the ranking results page without
                            // the Selecionar step.
                            case Enumerators.Tipo.PRODUTO_RANKING:
                                Global.TIPO = (int)Enumerators.Tipo.PRODUTO_RANKING;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new ResultadoRankingSemPosicao());
                                }
                                break;
                            case Enumerators.Tipo.PRODUTO:
                                Global.TIPO = (int)Enumerators.Tipo.PRODUTO;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                Global.ADICIONARLOJA = false;
                                await App.NavigateMasterDetail(new Selecionar());
                                break;
                            // Resets the store flag and then always opens the month/year picker.
                            case Enumerators.Tipo.INDICADORES:
                                Global.TIPO = (int)Enumerators.Tipo.INDICADORES;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                Global.ADICIONARLOJA = false;
                                await App.NavigateMasterDetail(new SelecionarMesAno());
                                break;
                            case Enumerators.Tipo.RESUMO_PRODUTO:
                                Global.TIPO = (int)Enumerators.Tipo.RESUMO_PRODUTO;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new Selecionar());
                                }
                                break;
                            case Enumerators.Tipo.GOOGLE_MAPS:
                                Global.TIPO = (int)Enumerators.Tipo.GOOGLE_MAPS;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new Selecionar());
                                }
                                break;
                            case Enumerators.Tipo.BASE_ANALITICA_VENDAS:
                                Global.TIPO = (int)Enumerators.Tipo.BASE_ANALITICA_VENDAS;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                if (item.SubTipo == (int)SubTipo.DIA_ESCOLHER) {
                                    await App.NavigateMasterDetail(new SelecionarData(false));
                                } else {
                                    await App.NavigateMasterDetail(new Selecionar());
                                }
                                break;
                            // Always opens the date picker after resetting the store flag.
                            case Enumerators.Tipo.VENDAS_POR_HORA:
                                Global.TIPO = (int)Enumerators.Tipo.VENDAS_POR_HORA;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                Global.ADICIONARLOJA = false;
                                await App.NavigateMasterDetail(new SelecionarData(false));
                                break;
                            case Enumerators.Tipo.INADIMPLENCIA_HORA:
                                Global.TIPO = (int)Enumerators.Tipo.INADIMPLENCIA_HORA;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                Global.ADICIONARLOJA = false;
                                await App.NavigateMasterDetail(new SelecionarData(false));
                                break;
                            // Unlike the hourly variant above, this opens Selecionar rather than
                            // the date picker.
                            case Enumerators.Tipo.INADIMPLENCIA_DIA:
                                Global.TIPO = (int)Enumerators.Tipo.INADIMPLENCIA_DIA;
                                Global.SUBTIPO = item.SubTipo;
                                Global.PreencheComplemento(item.SubTipo);
                                Global.ADICIONARLOJA = false;
                                await App.NavigateMasterDetail(new Selecionar());
                                break;
                            // Navigation-only entry: Global.TIPO and SUBTIPO keep their previous
                            // values.
                            case Enumerators.Tipo.SELECIONAR_CONEXAO:
                                await App.NavigateMasterDetail(new SelecionarConexao());
                                break;
                            case Enumerators.Tipo.SAIR:
                                // Leaves the report state in Global untouched and opens the login
                                // page with false as its argument.
                                await App.NavigateMasterDetail(new Login(false));
                                break;
                        }

                    } catch (Exception erro) {
                        // Not awaited, so the handler ends while the alert is still showing, and
                        // any error raised by the alert itself goes unobserved.
                        DisplayAlert("Confirmação", erro.Message, "OK");
                    }

                };
            } catch (Exception ex) {
                // Turns construction failures, such as from InitializeComponent or the first list
                // build, into an alert instead of an unhandled exception.
                base.DisplayAlert("Confirmação", ex.Message, "OK");
            }

        }

        /// <summary>
        /// Expects the sender to be a Button whose CommandParameter is one of the group copies
        /// currently in _expandedGroups. The copy's position there is also the source group's
        /// position in _allGroups. For example, tapping the third header gives index 2, flips
        /// _allGroups[2].Expanded, and the rebuild then shows or hides that group's items. A
        /// parameter that is not in the list gives -1, and the indexer below throws.
        /// </summary>
        void HeaderTapped(object sender, EventArgs args) {
            int index = _expandedGroups.IndexOf((ItemMenuGrupo)((Button)sender).CommandParameter);
            // The flag is flipped on the source group, not the copy, because the copies are thrown
            // away by the rebuild that follows.
            _allGroups[index].Expanded = !_allGroups[index].Expanded;
            UpdateListContent();
        }

        /// <summary>
        /// Rebuilds the whole display list instead of adding or removing items in place, and hands
        /// it to the ListView as a new ItemsSource. Collapsed groups still appear as empty groups,
        /// so their headers stay visible and tappable.
        /// </summary>
        void UpdateListContent() {
            // A fresh collection each time, so copies from the previous build are no longer
            // referenced by the view once ItemsSource is replaced.
            _expandedGroups = new ObservableCollection<ItemMenuGrupo>();
            foreach (ItemMenuGrupo group in _allGroups) {
                // Copy the group without its items.
                ItemMenuGrupo groupCopy =
                new ItemMenuGrupo(group.Title, group.ShortName, group.Expanded);

                // Add the items if the Expanded property is true.
                if (group.Expanded)
                    foreach (ItemMenu monkey in group)
                        groupCopy.Add(monkey);

                // Add the group to the ObservableCollection.
                _expandedGroups.Add(groupCopy);
            }

            // Assign to the ListView.
            GroupedView.ItemsSource = _expandedGroups;
        }
    }
}
