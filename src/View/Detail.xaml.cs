/*
 * Page whose content is defined entirely by its XAML.
 */
using Xamarin.Forms;

namespace GalbeTra.View
{
    public partial class Detail : ContentPage
    {
        public Detail()
        {
            InitializeComponent();
        }
    }
}
