/*
 * Xamarin.Forms content page whose XAML is compiled at build time and loaded when constructed.
 */
namespace FenriVan.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPage : ContentPage
    {
        public HelpPage()
        {
            // Builds the page from its XAML; controls from the markup are null before this call.
            this.InitializeComponent();
        }
    }
}
