/*
 * Starts the Prism application. RegisterTypes binds page names and service interfaces in the
 * container, then OnInitialized loads the XAML and navigates to MainPage inside a NavigationPage.
 */
using FenriVan.Services;
using FenriVan.Views;
using Prism;
using Prism.Ioc;
using Prism.Unity;
using Xamarin.Forms;

namespace FenriVan
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Passes null as the platform initializer, so no platform-specific registrations are
        /// added.
        /// </summary>
        public App() : this(null) { }

        public App(IPlatformInitializer initializer) : base(initializer) { }

        protected override async void OnInitialized()
        {
            InitializeComponent();

            // Each URI segment must match a name registered in RegisterTypes. MainPage is wrapped
            // in a NavigationPage so that later NavigateAsync calls from its view model push onto
            // that stack.
            await NavigationService.NavigateAsync("NavigationPage/MainPage");
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<MainPage>();
            containerRegistry.RegisterForNavigation<LexListPage>();
            containerRegistry.RegisterForNavigation<LexItemPage>();
            containerRegistry.RegisterForNavigation<AuswahlPage>();
            containerRegistry.RegisterForNavigation<SettingsPage>();
            containerRegistry.RegisterForNavigation<HelpPage>();

            // Register, not RegisterSingleton, so each view model that resolves one of these
            // services gets its own new instance.
            containerRegistry.Register<ILexRestService, LexRestService>();
            containerRegistry.Register<ILexItemManager, LexItemManager>();
            containerRegistry.Register<ITextService, TextService>();
        }
    }
}
