// Stand-in for the Xamarin.Forms phone platform. It does the platform's part and no more: sets up
// Forms, runs the app (GalbeTra.App) on one UI thread, shows the page in front as text, delivers
// alerts (answering each with its accept button) and turns typed commands into what a user's touch
// would do. Program.cs drives it from standard input; tests create one Telefone per test.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>The phone: one app on one UI thread. One open at a time per process.</summary>
    public sealed class Telefone : IDisposable
    {
        static readonly TimeSpan Limite = TimeSpan.FromSeconds(20);
        static readonly TimeSpan Calma = TimeSpan.FromMilliseconds(80);

        readonly FilaUi ui;
        readonly Application app;
        bool fechado;

        /// <summary>Where alerts and app errors are printed (Console.WriteLine by default).</summary>
        public Action<string> Saida { get; set; } = Console.WriteLine;

        /// <summary>Every alert shown, as "Título: mensagem", in order.</summary>
        public List<string> Alertas { get; } = new List<string>();

        public Telefone()
        {
            Plataforma.Preparar();
            if (Plataforma.Atual != null) throw new InvalidOperationException("another Telefone is still open; dispose it first");
            ui = new FilaUi(e => Escrever("error: the app threw " + e));
            Plataforma.Fila = ui;
            Plataforma.Atual = this;
            try
            {
                app = NaUi<Application>(() =>
                {
                    var a = new GalbeTra.App();
                    Application.Current = a;
                    a.DescendantAdded += (s, e) => Ligar(e.Element);
                    a.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) Ligar(a); };
                    Ligar(a);
                    a.SendStart();
                    return a;
                });
            }
            catch { Dispose(); throw; }
            EsperarOcioso();
        }

        /// <summary>Runs <paramref name="f"/> on the UI thread and waits for it.</summary>
        public T NaUi<T>(Func<T> f)
        {
            T r = default;
            ui.Executar(() => r = f(), Limite + Limite + Limite);
            return r;
        }

        public void NaUi(Action a) => ui.Executar(a, Limite + Limite + Limite);

        /// <summary>The screen now, as text.</summary>
        public string Tela() => NaUi(() => { Ligar(app); return new Tela(app).Texto; });

        /// <summary>Runs one command, waits until the work it started is done, and returns the screen
        /// (or an "error: ..." line when the command does not fit the screen).</summary>
        public string Executar(string comando)
        {
            var partes = (comando ?? "").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (partes.Length == 0) return "error: empty command";
            string erro = NaUi(() =>
            {
                Ligar(app);
                try { return Comando(new Tela(app), partes[0], partes.Length > 1 ? partes[1] : ""); }
                catch (Exception e) { Escrever("error: the app threw " + e); return null; }
            });
            if (erro != null) return "error: " + erro;
            EsperarOcioso();
            return Tela();
        }

        /// <summary>Does what the command's touch would do; returns an error text, or null when done.</summary>
        string Comando(Tela tela, string verbo, string resto)
        {
            var args = resto.Split(' ', 2);
            string texto = args.Length > 1 ? args[1] : "";
            switch (verbo)
            {
                case "back": return Voltar(tela);
                case "quit": return "quit ends the program's input, not a command of the screen";
                case "menu":
                    var menu = tela.Cadeia.OfType<FlyoutPage>().LastOrDefault();
                    if (menu == null) return "no menu on this screen";
                    menu.IsPresented = !menu.IsPresented;
                    return null;
                case "tab":
                    var abas = tela.Cadeia.OfType<TabbedPage>().LastOrDefault();
                    if (abas == null) return "no tabs on this screen";
                    if (!int.TryParse(args[0], out int n) || n < 1 || n > abas.Children.Count) return $"no tab {args[0]}";
                    abas.CurrentPage = abas.Children[n - 1];
                    return null;
                case "refresh":
                    // A pull on the list: the platform tells the ListView, which runs its RefreshCommand.
                    var puxavel = tela.Listas.FirstOrDefault(l => l.IsPullToRefreshEnabled);
                    if (puxavel == null) return "no list on this screen can be pulled down";
                    ((IListViewController)puxavel).SendRefreshing();
                    return null;
                case "tap": case "type": case "choose": case "date": case "toggle": break;
                default: return $"unknown command '{verbo}' (tap N, type N text, choose N item, date N dd/MM/yyyy, toggle N, tab N, refresh, back, menu, quit)";
            }
            if (!int.TryParse(args[0], out int i) || i < 1 || i > tela.Controles.Count) return $"no control {args[0]} on this screen";
            var c = tela.Controles[i - 1];
            if (c.Alvo is VisualElement v && !v.IsEnabled) return $"control {i} is disabled";
            switch (verbo, c.Alvo)
            {
                case ("tap", _): return Tocar(c);
                case ("type", Entry e): e.Text = texto; e.SendCompleted(); return null;
                case ("type", Editor e): e.Text = texto; return null;
                case ("type", SearchBar e): e.Text = texto; return null;
                case ("choose", Picker p):
                    int k = p.Items.IndexOf(texto);
                    if (k < 0 && int.TryParse(texto, out int m) && m >= 1 && m <= p.Items.Count) k = m - 1;
                    if (k < 0) return $"picker {i} has no item '{texto}'";
                    p.SelectedIndex = k;
                    return null;
                case ("date", DatePicker d):
                    if (!DateTime.TryParseExact(texto, new[] { "dd/MM/yyyy", "d/M/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var data))
                        return $"'{texto}' is not a date dd/MM/yyyy";
                    d.Date = data;
                    return null;
                case ("toggle", Switch s): s.IsToggled = !s.IsToggled; return null;
                default: return $"control {i} does not take '{verbo}'";
            }
        }

        static string Tocar(Controle c)
        {
            switch (c.Alvo)
            {
                case Button b: b.SendClicked(); return null;
                case MenuItem m: ((IMenuItemController)m).Activate(); return null;
                case Cell cel:
                    var comToque = cel is ViewCell vc && vc.View != null ? Host.Tela.ComToque(vc.View) : null;
                    if (c.Indice < 0 && comToque == null) return "a group header is not tappable";
                    if (c.Indice >= 0)
                    {
                        if (c.Grupo >= 0) c.Lista.NotifyRowTapped(c.Grupo, c.Indice, cel);
                        else c.Lista.NotifyRowTapped(c.Indice, cel);
                    }
                    comToque?.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(comToque);
                    return null;
                case View v when Host.Tela.Toque(v) != null:
                    Host.Tela.Toque(v).SendTapped(v);
                    return null;
                default: return "that control is not tappable";
            }
        }

        /// <summary>The hardware back button: closes the menu drawer, else the page handles it, else pops.</summary>
        string Voltar(Tela tela)
        {
            var gaveta = tela.Cadeia.OfType<FlyoutPage>().LastOrDefault(f => f.IsPresented);
            if (gaveta != null) { gaveta.IsPresented = false; return null; }
            var modais = app.MainPage?.Navigation.ModalStack;
            if (modais != null && modais.Count > 0)
            {
                if (!modais[modais.Count - 1].SendBackButtonPressed()) app.MainPage.Navigation.PopModalAsync();
                return null;
            }
            if (app.MainPage != null && app.MainPage.SendBackButtonPressed()) return null;
            var nav = tela.Cadeia.OfType<NavigationPage>().LastOrDefault(x => x.Navigation.NavigationStack.Count > 1);
            if (nav == null) return "nothing to go back to (a phone would leave the app)";
            nav.PopAsync();
            return null;
        }

        /// <summary>Marks the element and all below it as shown by the platform (IsPlatformEnabled),
        /// which Forms needs before it delivers a page's alerts.</summary>
        void Ligar(Element e)
        {
            if (e == null) return;
            if (e is VisualElement v && !v.IsPlatformEnabled) v.IsPlatformEnabled = true;
            foreach (var filho in ((IElementController)e).LogicalChildren) Ligar(filho);
            if (e is Application a && a.MainPage != null)
                foreach (var modal in a.MainPage.Navigation.ModalStack) Ligar(modal);
        }

        /// <summary>Waits until the UI queue is empty, no async void operation is outstanding, no
        /// HTTP request is in flight (until its body is read) and the thread pool is quiet, steadily
        /// for a short while; gives up after 20 s.</summary>
        void EsperarOcioso()
        {
            var relogio = System.Diagnostics.Stopwatch.StartNew();
            TimeSpan? desde = null;
            while (relogio.Elapsed < Limite)
            {
                if (ui.Ociosa && Plataforma.HttpEmCurso <= 0 && !Plataforma.PoolOcupado)
                {
                    desde ??= relogio.Elapsed;
                    if (relogio.Elapsed - desde >= Calma) return;
                }
                else desde = null;
                Thread.Sleep(5);
            }
            Escrever($"warning: still busy after {Limite.TotalSeconds} s ({ui.Estado}, {Plataforma.Estado})");
        }

        internal void Escrever(string linha) => Saida?.Invoke(linha);

        internal void Alerta(AlertArguments a)
        {
            lock (Alertas) Alertas.Add($"{a.Title}: {a.Message}");
            Escrever($"alert: {a.Title}: {a.Message} [{a.Accept ?? a.Cancel}]");
            // The user presses the accept button (with only one button, that one).
            Plataforma.NaFila(() => a.SetResult(a.Accept != null));
        }

        internal void Opcoes(ActionSheetArguments a)
        {
            var escolha = a.Cancel ?? a.Destruction ?? a.Buttons?.FirstOrDefault();
            Escrever($"action sheet: {a.Title} [{string.Join(" | ", a.Buttons ?? Enumerable.Empty<string>())}] -> {escolha}");
            Plataforma.NaFila(() => a.SetResult(escolha));
        }

        public void Dispose()
        {
            if (fechado) return;
            fechado = true;
            if (Plataforma.Atual == this) { Plataforma.Atual = null; Plataforma.Fila = null; }
            ui.Parar();
        }
    }
}
