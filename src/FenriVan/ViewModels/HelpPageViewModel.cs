/*
 * Supplies a help page with version text, device details and a set of resource strings. The
 * version text comes from PCLversion.GetVersionInfo() in a field initializer, and the device text
 * comes from Helpers.Utils.GetDeviceInfos() in the constructor. FindResources then copies eleven
 * resource strings into the r-prefixed properties: a title and five pairs whose names end in T and
 * D.
 */
using Prism.Commands;
using Prism.Navigation;
using System.Resources;
using FenriVan.Helpers;

namespace FenriVan.ViewModels
{
    public class HelpPageViewModel : ViewModelBase
    {
        private INavigationService _navigationService;
        /// <summary>
        /// Field initializers run before the constructor body, so PclInfo already holds the version
        /// text when the constructor starts.
        /// </summary>
        private string _pclinfo = PCLversion.GetVersionInfo();
        private string _deviceInfo;
        public string PclInfo
        {
            get { return _pclinfo; }
            set { SetProperty(ref _pclinfo, value); }
        }
        public string DeviceInfo
        {
            get { return _deviceInfo; }
            set { SetProperty(ref _deviceInfo, value); }
        }
        public HelpPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            this._navigationService = navigationService;
            // Written straight to the field, bypassing the DeviceInfo setter, while the object is
            // still being built.
            this._deviceInfo = Helpers.Utils.GetDeviceInfos();
            FindResources();
        }

        /// <summary>
        /// Backing fields for the resource strings; apart from the title, each T field pairs with
        /// the D field of the same stem.
        /// </summary>
        private string _rTitle;
        private string _rIntrosT;
        private string _rIntrosD;
        private string _rLexpropsT;
        private string _rLexpropsD;
        private string _rWiktT;
        private string _rWiktD;
        private string _rLangT;
        private string _rLangD;
        private string _rImprT;
        private string _rImprD;
        /// <summary>
        /// Copies each resource string from Resx.AppResources into its property; it runs only from
        /// the constructor, so the values stay as they were at construction.
        /// </summary>
        private void FindResources()
        {
            this.rTitle = Resx.AppResources.hepTitle;
            this.rIntrosT = Resx.AppResources.hepIntrosT;
            this.rIntrosD = Resx.AppResources.hepIntrosD;
            this.rLexpropsT = Resx.AppResources.hepLexpropsT;
            this.rLexpropsD = Resx.AppResources.hepLexpropsD;
            this.rWiktT = Resx.AppResources.hepWiktT;
            this.rWiktD = Resx.AppResources.hepWiktD;
            this.rLangT = Resx.AppResources.hepLangT;
            this.rLangD = Resx.AppResources.hepLangD;
            this.rImprT = Resx.AppResources.hepImprT;
            this.rImprD = Resx.AppResources.hepImprD;
        }

        /// <summary>
        /// Resource properties; each setter goes through SetProperty, like PclInfo and DeviceInfo.
        /// </summary>
        public string rTitle
        {
            get { return _rTitle; }
            set { SetProperty(ref _rTitle, value); }
        }
        public string rIntrosT
        {
            get { return _rIntrosT; }
            set { SetProperty(ref _rIntrosT, value); }
        }
        public string rIntrosD
        {
            get { return _rIntrosD; }
            set { SetProperty(ref _rIntrosD, value); }
        }
        public string rLexpropsT
        {
            get { return _rLexpropsT; }
            set { SetProperty(ref _rLexpropsT, value); }
        }
        public string rLexpropsD
        {
            get { return _rLexpropsD; }
            set { SetProperty(ref _rLexpropsD, value); }
        }
        public string rWiktT
        {
            get { return _rWiktT; }
            set { SetProperty(ref _rWiktT, value); }
        }
        public string rWiktD
        {
            get { return _rWiktD; }
            set { SetProperty(ref _rWiktD, value); }
        }
        public string rLangT
        {
            get { return _rLangT; }
            set { SetProperty(ref _rLangT, value); }
        }
        public string rLangD
        {
            get { return _rLangD; }
            set { SetProperty(ref _rLangD, value); }
        }
        public string rImprT
        {
            get { return _rImprT; }
            set { SetProperty(ref _rImprT, value); }
        }
        public string rImprD
        {
            get { return _rImprD; }
            set { SetProperty(ref _rImprD, value); }
        }
    }
}
