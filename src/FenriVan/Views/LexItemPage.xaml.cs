/*
 * Code-behind for the lexicon entry page; it only loads the XAML.
 */
using Xamarin.Forms;

namespace FenriVan.Views
{
    public partial class LexItemPage : ContentPage
    {
        public LexItemPage()
        {
            InitializeComponent();
        }
    }
}
