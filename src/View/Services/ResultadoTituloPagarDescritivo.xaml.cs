/*
 * Code-behind for a compiled Xamarin.Forms content view whose layout lives entirely in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View.Services
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultadoTituloPagarDescritivo : Xamarin.Forms.ContentView
    {
        /// <summary>
        /// InitializeComponent builds the XAML-declared elements; without it the view stays empty.
        /// </summary>
        public ResultadoTituloPagarDescritivo()
        {
			// Initialize code
            InitializeComponent();
        }
    }
}
