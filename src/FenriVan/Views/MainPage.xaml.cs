/*
 * Xamarin.Forms page whose constructor only builds its XAML-defined layout.
 */
using Xamarin.Forms;

namespace FenriVan.Views
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            // Loads the XAML markup; named elements are unset before this call.
            InitializeComponent();
        }
    }
}
