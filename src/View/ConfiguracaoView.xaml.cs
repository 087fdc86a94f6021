/*
 * Tabbed page that binds a caller-supplied view model as its data context, showing any setup
 * exception's message in an alert.
 */
using GalbeTra.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ConfiguracaoView : TabbedPage
	{
		private ConfiguracaoViewModel _viewModel;

		public ConfiguracaoView (ConfiguracaoViewModel view)
		{
			try
			{
				// If this throws, the view model is never stored or bound.
				InitializeComponent ();
				_viewModel = view;
				BindingContext = _viewModel;
			}
			catch (Exception e)
			{
				DisplayAlert("Confirmação", e.Message, "OK");
			}
		}
	}
}
