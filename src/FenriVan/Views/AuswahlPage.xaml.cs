/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML.
 */
using Xamarin.Forms;

namespace FenriVan.Views
{
    public partial class AuswahlPage : ContentPage
    {
        public AuswahlPage()
        {
            // Loads the XAML-defined controls; named elements are null before this runs.
            InitializeComponent();
        }
    }
}
