/*
 * Xamarin.Forms page whose controls are built from its paired XAML markup.
 */
using Xamarin.Forms;

namespace FenriVan.Views
{
    public partial class LexListPage : ContentPage
    {
        public LexListPage()
        {
            InitializeComponent();
        }
    }
}
