/*
 * Xamarin.Forms page code-behind whose content all comes from the paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Diagnostics.CodeAnalysis;
using Prism.Navigation;

namespace FenriVan.Views
{
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            // Builds the XAML-declared controls; without this call the page stays empty.
            InitializeComponent();
        }

    }
}
