// Part of the stand-in for the Xamarin.Forms phone platform: what a platform's Forms.Init sets up
// once per process (device services, device info, system resources, alerts) and the one UI thread.
using System;
using System.Collections.Concurrent;
using System.Diagnostics.Tracing;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>Once-per-process setup, and what the current <see cref="Telefone"/> is.</summary>
    static class Plataforma
    {
        static readonly object trava = new object();
        static bool pronta;
        static int http, trabalhos;
        [ThreadStatic] internal static bool NaUi;

        /// <summary>True in the UI thread and in all work that its code starts; counts the other
        /// threads running such work now (a new HttpClient sets itself up on the pool before its
        /// request starts).</summary>
        internal static readonly AsyncLocal<bool> DoUi = new AsyncLocal<bool>(m =>
        {
            if (!m.ThreadContextChanged || NaUi || m.CurrentValue == m.PreviousValue) return;
            if (m.CurrentValue) Interlocked.Increment(ref trabalhos);
            else Interlocked.Decrement(ref trabalhos);
        });

        /// <summary>UI thread of the open Telefone (null when none is open).</summary>
        internal static FilaUi Fila;
        internal static Telefone Atual;
        /// <summary>HttpClient sends in flight, each from its start until its answer's body is read.</summary>
        internal static int HttpEmCurso => Volatile.Read(ref http);

        internal static string Estado => $"http {http}, pool queue {ThreadPool.PendingWorkItemCount}, UI work elsewhere {trabalhos}";

        /// <summary>Work queued on the thread pool, or work of the UI's code running on another thread.</summary>
        internal static bool PoolOcupado => ThreadPool.PendingWorkItemCount > 0 || Volatile.Read(ref trabalhos) > 0;

        internal static void Preparar()
        {
            lock (trava)
            {
                if (pronta) return;
                Device.PlatformServices = new Servicos();
                Device.Info = new Aparelho();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, RecursosDoSistema>();
                MessagingCenter.Subscribe<Page, AlertArguments>(trava, Page.AlertSignalName, (p, a) => Atual?.Alerta(a));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(trava, Page.ActionSheetSignalName, (p, a) => Atual?.Opcoes(a));
                // The app makes its own HttpClients, so requests in flight are counted where .NET reports them
                // (a listener stays registered, and so alive, until it is disposed).
                new Pedidos();
                pronta = true;
            }
        }

        internal static void PedidoComecou() => Interlocked.Increment(ref http);
        internal static void PedidoAcabou() => Interlocked.Decrement(ref http);

        internal static void NaFila(Action a)
        {
            var f = Fila;
            if (f != null) f.Post(_ => a(), null);
        }
    }

    /// <summary>HttpClient's own events: a send stops only once its answer's body is read, and the
    /// thread that stops it goes on to complete the app's awaited task (posting the app's
    /// continuation when the UI already awaits it), so the count leaves no gap before the answer.</summary>
    sealed class Pedidos : EventListener
    {
        protected override void OnEventSourceCreated(EventSource fonte)
        {
            if (fonte.Name == "System.Net.Http") EnableEvents(fonte, EventLevel.Informational);
        }

        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            if (e.EventName == "RequestStart") Plataforma.PedidoComecou();
            else if (e.EventName == "RequestStop") Plataforma.PedidoAcabou();
        }
    }

    /// <summary>The platform services Forms asks of a phone.</summary>
    sealed class Servicos : IPlatformServices
    {
        static readonly HttpClient cliente = new HttpClient();

        public bool IsInvokeRequired => Plataforma.Fila?.NaThread != true;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Plataforma.NaFila(action);
        public Ticker CreateTicker() => new Relogio();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        public Color GetNamedColor(string name) => Color.Default;
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage on the stand-in");
        public void OpenUriAction(Uri uri) => Plataforma.Atual?.Escrever("open: " + uri);
        public void QuitApplication() { }
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Medium => 16, NamedSize.Large => 20,
            NamedSize.Body => 16, NamedSize.Header => 24, NamedSize.Title => 22, NamedSize.Subtitle => 18,
            NamedSize.Caption => 12, _ => 14,
        };

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var resposta = await cliente.GetAsync(uri, cancellationToken);
            resposta.EnsureSuccessStatusCode();
            return await resposta.Content.ReadAsStreamAsync(cancellationToken);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var fila = Plataforma.Fila;
            Timer timer = null;
            timer = new Timer(_ => fila.Post(__ =>
            {
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan); else timer.Dispose();
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }
    }

    /// <summary>Animation ticks, about 60 a second, delivered on the UI thread.</summary>
    sealed class Relogio : Ticker
    {
        Timer timer;
        protected override void EnableTimer() =>
            timer = new Timer(_ => Plataforma.NaFila(() => { if (timer != null) SendSignals(); }), null, 16, 16);
        protected override void DisableTimer() { timer?.Dispose(); timer = null; }
    }

    sealed class Aparelho : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    /// <summary>The platform's system styles (plain Label styles under Device.Styles keys).</summary>
    public sealed class RecursosDoSistema : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var r = new ResourceDictionary();
            foreach (var chave in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
                r[chave] = new Style(typeof(Label));
            return r;
        }
    }

    /// <summary>The UI thread: a single-threaded SynchronizationContext over a queue of callbacks.</summary>
    sealed class FilaUi : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback f, object s)> fila = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Action<Exception> erro;
        readonly Thread thread;
        int pendentes, operacoes;

        public FilaUi(Action<Exception> erro)
        {
            this.erro = erro;
            thread = new Thread(Rodar) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool NaThread => Thread.CurrentThread == thread;
        /// <summary>Nothing queued or running, and no async void operation outstanding.</summary>
        public string Estado => $"UI queue {pendentes}, async void {operacoes}";
        public bool Ociosa => Volatile.Read(ref pendentes) == 0 && Volatile.Read(ref operacoes) == 0;

        void Rodar()
        {
            SetSynchronizationContext(this);
            Plataforma.NaUi = true;
            Plataforma.DoUi.Value = true;
            foreach (var (f, s) in fila.GetConsumingEnumerable())
            {
                try { f(s); }
                catch (Exception e) { erro(e); }
                finally { Interlocked.Decrement(ref pendentes); }
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref pendentes);
            try { fila.Add((d, state)); }
            catch (InvalidOperationException) { Interlocked.Decrement(ref pendentes); } // stopped
        }

        public override void Send(SendOrPostCallback d, object state) => Executar(() => d(state), Timeout.InfiniteTimeSpan);

        /// <summary>Runs <paramref name="a"/> on the UI thread and waits for it, rethrowing what it throws.</summary>
        public void Executar(Action a, TimeSpan limite)
        {
            if (NaThread) { a(); return; }
            var feito = new ManualResetEventSlim(); // not disposed: a late callback may still set it
            ExceptionDispatchInfo falha = null;
            Post(_ => { try { a(); } catch (Exception e) { falha = ExceptionDispatchInfo.Capture(e); } finally { feito.Set(); } }, null);
            if (!feito.Wait(limite)) throw new TimeoutException("the UI thread did not answer in " + limite);
            falha?.Throw();
        }

        public override void OperationStarted() => Interlocked.Increment(ref operacoes);
        public override void OperationCompleted() => Interlocked.Decrement(ref operacoes);
        public override SynchronizationContext CreateCopy() => this;

        public void Parar()
        {
            fila.CompleteAdding();
            if (!NaThread) thread.Join(TimeSpan.FromSeconds(5));
        }
    }
}
