/*
 * Backs the settings page by exposing the intro and item-audio switches, localized labels and
 * version text for binding. The constructor seeds the switch fields from the stored Settings, then
 * loads the label strings and builds the info line. After that, each switch setter raises a change
 * notification and writes the new value back to Settings.
 */
using FenriVan.Helpers;
using FenriVan.Resx;
using Prism.Navigation;
using Xamarin.Essentials;

namespace FenriVan.ViewModels
{
    public class SettingsPageViewModel : ViewModelBase
    {
        INavigationService _navigationService;

        string _androidInfo;
        string _statustext;
        bool _visIntro;
        bool _itemAudio;
        string _appInfoH;

        string _rTitle;
        string _rIntroanz;
        string _rHinwtext;
        string _rFontsize;
        string _rItemaudio;

        /// <summary>
        /// Filled when the instance is created, before the constructor body runs.
        /// </summary>
        string _pclinfo = PCLversion.GetVersionInfo();

        public string PclInfo
        {
            get { return _pclinfo; }
            set { SetProperty(ref _pclinfo, value); }
        }

        public string AndroidInfo
        {
            get { return _androidInfo; }
            set { SetProperty(ref _androidInfo, value); }
        }

        public string StatusText
        {
            get { return _statustext; }
            set { SetProperty(ref _statustext, value); }
        }

        public bool VisIntro
        {
            get { return _visIntro; }
            set
            {
                // SetProperty must run first so the toggle helper reads the new value from the
                // field.
                SetProperty(ref _visIntro, value);
                SwitchVisintroToggle();
            }
        }

        /// <summary>
        /// Copies the field just updated by the VisIntro setter into Settings.VisIntro, so the
        /// stored flag follows the switch after each set.
        /// </summary>
        void SwitchVisintroToggle()
        {
            if (_visIntro)
            {
                Settings.VisIntro = true;
                return;
            }
            Settings.VisIntro = false;
        }

        public bool ItemAudio
        {
            get { return _itemAudio; }
            set
            {
                SetProperty(ref _itemAudio, value);
                ItemAudioToggle();
            }
        }

        /// <summary>
        /// Same write-through as SwitchVisintroToggle, for Settings.ItemAudio.
        /// </summary>
        void ItemAudioToggle()
        {
            if (_itemAudio)
            {
                Settings.ItemAudio = true;
                return;
            }
            Settings.ItemAudio = false;
        }

        public string AppInfoH
        {
            get { return _appInfoH; }
            set { SetProperty(ref _appInfoH, value); }
        }

        public SettingsPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            _navigationService = navigationService;
            // Assigning the fields directly skips the setters, so loading the stored values
            // neither writes them back nor raises change notifications.
            _visIntro = Settings.VisIntro;
            _itemAudio = Settings.ItemAudio;
            FindResources();
            AndroidInfo = ShowAppInfo();
        }

        string ShowAppInfo()
        {
            var platform = DeviceInfo.Platform;
            var appName = AppInfo.Name;
            // Yields text such as "Android | app name | version", joining the platform, app name
            // and version string with " | ".
            return platform.ToString() + " | " + appName + " | " + PCLversion.GetVersionInfo();
        }

        /// <summary>
        /// Sets four label properties from the localized resources through their setters, so bound
        /// views get change notifications.
        /// </summary>
        void FindResources()
        {
            rTitle = AppResources.sepTitle;
            rIntroanzeigen = AppResources.sepIntroanzeigen;
            rItemaudio = AppResources.itpItemAudio;
            rFontsize = AppResources.sepFontzsize;
        }

        public string rTitle
        {
            get { return _rTitle; }
            set { SetProperty(ref _rTitle, value); }
        }

        public string rIntroanzeigen
        {
            get { return _rIntroanz; }
            set { SetProperty(ref _rIntroanz, value); }
        }

        public string rHinwtext
        {
            get { return _rHinwtext; }
            set { SetProperty(ref _rHinwtext, value); }
        }

        public string rFontsize
        {
            get { return _rFontsize; }
            set { SetProperty(ref _rFontsize, value); }
        }

        public string rItemaudio
        {
            get { return _rItemaudio; }
            set { SetProperty(ref _rItemaudio, value); }
        }
    }
}
