/*
 * Lets a view model receive Prism navigation parameters when it is initialized.
 */
using Prism.Navigation;

namespace FenriVan.ViewModels
{
    public interface IInitialize
    {
        void OnInitialized(INavigationParameters parameters);
    }
}
