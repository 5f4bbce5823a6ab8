/*
 * Common base for Prism view models that stores the navigation service for subclasses and offers
 * empty navigation and cleanup hooks for derived classes to override.
 */
using Prism.Mvvm;
using Prism.Navigation;

namespace FenriVan.ViewModels
{
    public class ViewModelBase : BindableBase, IInitialize, IDestructible
    {
        protected INavigationService NavigationService { get; private set; }

        public ViewModelBase(INavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatingTo(INavigationParameters parameters)
        {
        }

        public virtual void Destroy()
        {
        }

        #region IInitialize implementation
        /// <summary>
        /// Not virtual, so derived classes cannot override this initialization hook, only hide it.
        /// </summary>
        public void OnInitialized(INavigationParameters parameters)
        {

        }
        #endregion
    }
}
