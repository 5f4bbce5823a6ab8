/*
 * Loads the help page's XAML layout, then fills its labels with developer text and the installed
 * app's name and version.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace FenriVan.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HelpPage : ContentPage
	{
		public HelpPage()
		{
			// Must run before the assignments below, because it creates the labels they set.
			InitializeComponent();
			txDevInfo.Text = "Apple \u2654 - Alex Sample";
			txVersion.Text = $"{AppInfo.Name} {AppInfo.VersionString}";
		}

	}
}
