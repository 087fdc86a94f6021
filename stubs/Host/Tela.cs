// Part of the stand-in for the Xamarin.Forms phone platform: the screen, as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace Host
{
    /// <summary>A numbered thing on the screen: a control, a list row or group header (a Cell), or a MenuItem.</summary>
    sealed class Controle
    {
        public Element Alvo;
        public ListView Lista;       // for rows and group headers
        public int Grupo = -1, Indice = -1;  // Indice -1: a group header
    }

    /// <summary>
    /// What the phone shows now: the page in front (MainPage, or the top modal page, then down through
    /// NavigationPage.CurrentPage, the MasterDetail's Master while presented else its Detail,
    /// TabbedPage.CurrentPage), its title, then each control numbered in visual-tree order.
    /// List rows are the ListView's own cells (its TemplatedItems, as a platform renderer uses them),
    /// so the same cell objects are shown and tapped.
    /// </summary>
    sealed class Tela
    {
        public readonly List<Page> Cadeia = new List<Page>();
        public readonly List<Controle> Controles = new List<Controle>();
        public readonly List<ListView> Listas = new List<ListView>();
        readonly StringBuilder texto = new StringBuilder();

        public string Texto => texto.ToString();

        public Tela(Application app)
        {
            Page p = app?.MainPage;
            if (p != null && p.Navigation.ModalStack.Count > 0) p = p.Navigation.ModalStack[p.Navigation.ModalStack.Count - 1];
            while (p != null)
            {
                Cadeia.Add(p);
                p = p switch
                {
                    NavigationPage n => n.CurrentPage,
                    FlyoutPage f => f.IsPresented ? f.Flyout : f.Detail,
                    TabbedPage t => t.CurrentPage,
                    _ => null,
                };
            }
            if (Cadeia.Count == 0) { texto.AppendLine("== (no page) =="); return; }
            var pagina = Cadeia[Cadeia.Count - 1];
            texto.AppendLine($"== {Titulo(pagina)} ==");
            foreach (var t in Cadeia.OfType<TabbedPage>())
                texto.AppendLine("tabs: " + string.Join(" | ", t.Children.Select((c, i) => $"{i + 1} {Titulo(c)}{(c == t.CurrentPage ? " *" : "")}")));
            Andar(pagina, Adicionar, null);
        }

        static string Titulo(Page p) => string.IsNullOrEmpty(p.Title) ? p.GetType().Name : p.Title;

        Controle Adicionar(string linha, Element alvo)
        {
            var c = new Controle { Alvo = alvo };
            Controles.Add(c);
            if (alvo is VisualElement v && !v.IsEnabled) linha += " (disabled)";
            texto.Append(Controles.Count).Append(' ').AppendLine(linha.TrimEnd());
            return c;
        }

        /// <summary>
        /// Walks the visual tree. Inside a cell (<paramref name="textos"/> not null) labels go into the
        /// row's line and other controls are collected for after it.
        /// </summary>
        void Andar(Element e, Func<string, Element, Controle> add, List<string> textos)
        {
            if (e is VisualElement v && !v.IsVisible) return;
            switch (e)
            {
                case Label x:
                    var s = x.FormattedText != null ? string.Concat(x.FormattedText.Spans.Select(sp => sp.Text)) : x.Text;
                    if (textos != null) textos.Add(s); else add("label: " + s, x);
                    return;
                case Entry x: add($"{Dica(x.Placeholder)}entry: {(x.IsPassword ? new string('*', x.Text?.Length ?? 0) : x.Text)}", x); return;
                case Editor x: add($"{Dica(x.Placeholder)}editor: {x.Text}", x); return;
                case SearchBar x: add($"{Dica(x.Placeholder)}search: {x.Text}", x); return;
                case Button x:
                    var rotulo = string.IsNullOrEmpty(x.Text) && x.ImageSource is FileImageSource img ? $"<{img.File}>" : x.Text;
                    add("button: " + rotulo, x);
                    return;
                case Switch x: add("switch: " + (x.IsToggled ? "on" : "off"), x); return;
                case Picker x:
                    var escolha = x.SelectedIndex >= 0 && x.SelectedIndex < x.Items.Count ? x.Items[x.SelectedIndex] : "-";
                    add($"{Dica(x.Title)}picker: {escolha} ({string.Join(" | ", x.Items)})", x);
                    return;
                case DatePicker x: add("date: " + x.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), x); return;
                case ListView x: Lista(x); return;
            }
            if (textos == null && e is View w && Toque(w) != null) add("tappable:", w);
            foreach (var filho in ((IElementController)e).LogicalChildren) Andar(filho, add, textos);
        }

        static string Dica(string p) => string.IsNullOrEmpty(p) ? "" : $"[{p}] ";

        /// <summary>The first TapGestureRecognizer on the view itself.</summary>
        internal static TapGestureRecognizer Toque(View v) => v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();

        /// <summary>The first view under <paramref name="e"/> (itself included) that has a TapGestureRecognizer.</summary>
        internal static View ComToque(Element e)
        {
            if (e is View v && Toque(v) != null) return v;
            foreach (var filho in ((IElementController)e).LogicalChildren)
                if (ComToque(filho) is View achado) return achado;
            return null;
        }

        void Lista(ListView lv)
        {
            Listas.Add(lv);
            if (lv.Header is View cabecalho) Andar(cabecalho, Adicionar, null);
            var itens = (ITemplatedItemsList<Cell>)lv.TemplatedItems;
            if (lv.IsGroupingEnabled)
                for (int g = 0; g < itens.Count; g++)
                {
                    var grupo = itens.GetGroup(g);
                    Celula(grupo.HeaderContent, "group", lv, g, -1);
                    for (int i = 0; i < grupo.Count; i++) Celula(grupo[i], "row", lv, g, i);
                }
            else
                for (int i = 0; i < itens.Count; i++) Celula(itens[i], "row", lv, -1, i);
            if (lv.Footer is View rodape) Andar(rodape, Adicionar, null);
        }

        /// <summary>One line for the cell's texts, then its buttons and other controls, then its context actions.</summary>
        void Celula(Cell c, string tipo, ListView lv, int g, int i)
        {
            if (c == null) return;
            var textos = new List<string>();
            var extras = new List<(string linha, Element alvo)>();
            if (c is TextCell t) { textos.Add(t.Text); textos.Add(t.Detail); }
            else if (c is ViewCell vc && vc.View != null) Andar(vc.View, (l, e) => { extras.Add((l, e)); return null; }, textos);
            var linha = string.Join(" | ", textos.Where(s => !string.IsNullOrEmpty(s)));
            // A group header holding only a button (a common pattern) shows as that button alone.
            if (i >= 0 || linha.Length > 0 || extras.Count == 0)
            {
                var ctl = Adicionar($"{tipo}: {linha}", c);
                ctl.Lista = lv; ctl.Grupo = g; ctl.Indice = i;
            }
            foreach (var (l, e) in extras) Adicionar($"{tipo} {l}", e);
            foreach (var m in c.ContextActions) Adicionar($"{tipo} action: {m.Text}", m);
        }
    }
}
