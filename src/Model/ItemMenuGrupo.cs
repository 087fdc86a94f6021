/*
 * Builds the report menu as groups of ItemMenu entries. Each group is itself an
 * ObservableCollection of its items and carries a title, a short name and an Expanded flag. The
 * static all property assembles the whole menu from Tipo and SubTipo codes, stored as ints, which
 * is what Global.TIPO holds and the report screens compare against. Because all creates new
 * objects on every read, expanding a group only lasts in the instance the caller keeps.
 */
using System.Collections.ObjectModel;
using GalbeTra.Enumerators;

namespace GalbeTra.Model
{
    /// <summary>
    /// Grupo do menu de relatórios; Expanded diz se os seus itens aparecem.
    /// </summary>
    public class ItemMenuGrupo : ObservableCollection<ItemMenu>
    {
        /// <summary>
        /// Title and ShortName are fixed at construction. Expanded is a plain property, so changing
        /// it raises no notification; only adding or removing items notifies bindings.
        /// </summary>
        public string Title { get; private set; }
        public string ShortName { get; private set; }
        public bool Expanded { get; set; }

        public ItemMenuGrupo(string title, string shortName, bool expanded = false)
        {
            Title = title;
            ShortName = shortName;
            Expanded = expanded;
        }

        /// <summary>
        /// O menu, montado a cada leitura com todos os grupos fechados.
        /// </summary>
        public static ObservableCollection<ItemMenuGrupo> all
        {
            get
            {
                // The order here is the display order of groups and items. Several items share a
                // Tipo and differ only in SubTipo: the first six "Vendas" items are all Tipo 1,
                // with SubTipo 1 to 5 and 7. A literal 0 converts to SubTipo even though no member
                // has that value, so those items store SubTipo 0. For example, "Vendas por Mês"
                // becomes Tipo 3 with SubTipo 0.
                return new ObservableCollection<ItemMenuGrupo>
                {
                    Grupo("Vendas", "V",
                        Item("Hoje", Tipo.VENDAS, SubTipo.DIA_HOJE),
                        Item("Ontem", Tipo.VENDAS, SubTipo.DIA_ONTEM),
                        Item("Hoje e Ontem", Tipo.VENDAS, SubTipo.DIA_HOJE_ONTEM),
                        Item("Últimos 3 Dias", Tipo.VENDAS, SubTipo.DIA_ULTIMOS_3_DIAS),
                        Item("Últimos 7 Dias", Tipo.VENDAS, SubTipo.DIA_ULTIMOS_7_DIAS),
                        Item("Escolher Data", Tipo.VENDAS, SubTipo.DIA_ESCOLHER),
                        Item("Vendas por Mês", Tipo.VENDAS_ANTERIOR, 0),
                        Item("Vendas por Hora", Tipo.VENDAS_POR_HORA, 0),
                        Item("Comparativo", Tipo.COMPARATIVO, 0),
                        Item("PA", Tipo.PA, SubTipo.DIA_HOJE),
                        Item("PA Previsto", Tipo.PA_PREVISTO, 0),
                        Item("Mapa das Lojas", Tipo.GOOGLE_MAPS, SubTipo.DIA_HOJE)),
                    Grupo("Financeiro", "F",
                        Item("Indicadores", Tipo.INDICADORES, 0),
                        Item("Mix de Pagamentos", Tipo.MIX, SubTipo.DIA_HOJE),
                        Item("Títulos a Pagar", Tipo.INADIMPLENCIA_DIA, 0),
                        Item("Pedidos", Tipo.BASE_ANALITICA_VENDAS, SubTipo.DIA_ULTIMOS_7_DIAS)),
                    Grupo("Metas", "M",
                        Item("Atingimento", Tipo.ATINGIMENTO, 0),
                        Item("Atingimento Anterior", Tipo.ATINGIMENTO_ANTERIOR, 0),
                        Item("Atingimento por Loja", Tipo.ATINGIMENTO_LOJA, SubTipo.DIA_HOJE)),
                    Grupo("Produtos", "P",
                        Item("Ranking de Produtos", Tipo.PRODUTO_RANKING, SubTipo.DIA_HOJE),
                        Item("Produtos", Tipo.PRODUTO, SubTipo.DIA_HOJE),
                        Item("Estoque", Tipo.ESTOQUE_ANALITICO, 0),
                        Item("Curva ABC", Tipo.ESTOQUE_CURVA_ABC, SubTipo.DIA_HOJE),
                        Item("Resumo de Produtos", Tipo.RESUMO_PRODUTO, SubTipo.DIA_HOJE)),
                    Grupo("Atendimento", "A",
                        Item("Mensagens", Tipo.INADIMPLENCIA_HORA, 0),
                        Item("Enviar Mensagem", Tipo.TROCA, 0),
                        Item("Tickets da Loja", Tipo.DIAS_LOJAS, SubTipo.DIA_ULTIMOS_7_DIAS),
                        Item("Tickets por Situação", Tipo.NOTA_1000, 0),
                        Item("Abrir Ticket", Tipo.TICKET, 0)),
                    Grupo("Configurações", "C",
                        Item("Selecionar Conexão", Tipo.SELECIONAR_CONEXAO, 0),
                        Item("Sair", Tipo.SAIR, 0))
                };
            }
        }

        /// <summary>
        /// Adds the params items to a new collapsed group in the given order; with no items it
        /// returns an empty group.
        /// </summary>
        static ItemMenuGrupo Grupo(string title, string shortName, params ItemMenu[] itens)
        {
            var grupo = new ItemMenuGrupo(title, shortName);
            foreach (var item in itens)
                grupo.Add(item);
            return grupo;
        }

        /// <summary>
        /// Turns both enums into their int codes. For example, Tipo.VENDAS with
        /// SubTipo.DIA_ULTIMOS_7_DIAS becomes Tipo 1 and SubTipo 5.
        /// </summary>
        static ItemMenu Item(string nome, Tipo tipo, SubTipo subTipo)
        {
            return new ItemMenu { Nome = nome, Tipo = (int)tipo, SubTipo = (int)subTipo };
        }
    }
}
