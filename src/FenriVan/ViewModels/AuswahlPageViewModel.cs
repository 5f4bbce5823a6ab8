/*
 * Lets the user pick which of fifteen entry fields are selected, and keeps the choice as a string
 * of '0' and '1' characters with one character per field. The constructor loads the label texts
 * into the r-prefixed properties. It then reads the saved string from Settings.UserdefAuswahl and
 * unpacks it into the Cb-prefixed booleans. SaveAuswahlCommand does the reverse: it packs the
 * booleans into a new string and stores it in Settings. Reading and writing must use the same
 * character order, because position is the only link between a character and its checkbox.
 */
using System;
using Prism.Behaviors;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using FenriVan.Helpers;
using System.Resources;

namespace FenriVan.ViewModels
{
    public class AuswahlPageViewModel : ViewModelBase
    {
        private INavigationService _navigationService;
        private IPageDialogService _dialogService;
        /// <summary>
        /// Holds the selection flags as one character per field; FillCheckboxes reads indices 0 to
        /// 14, and BuildAuswahlString writes the same fifteen positions.
        /// </summary>
        private string _auswahlStr;

        /// <summary>
        /// Backing fields for the checkbox properties; each maps to one character of _auswahlStr
        /// through its position in FillCheckboxes and BuildAuswahlString.
        /// </summary>
        private bool _cbid;
        private bool _cbCanform;
        private bool _cbCanformplus;
        private bool _cbDefinition;
        private bool _cbPartofsp;
        private bool _cbEntryform;
        private bool _cbPattern;
        private bool _cbBauplan;
        private bool _cbNatclause;
        private bool _cbSynframe;
        private bool _cbSemtype;
        private bool _cbRegpol;
        private bool _cbDomtop;
        private bool _cbJakcode;
        private bool _cbDescr;
        private bool _cbConstr1;

        /// <summary>
        /// Backing fields for the label texts, copied from the resources in FindResources.
        /// </summary>
        private string _rTitle;
        private string _rid;
        private string _rCanform;
        private string _rCanformplus;
        private string _rDefinition;
        private string _rPartofsp;
        private string _rEntryform;
        private string _rPattern;
        private string _rBauplan;
        private string _rNatclause;
        private string _rSynframe;
        private string _rSemtype;
        private string _rRegpol;
        private string _rDomtop;
        private string _rJakcode;
        private string _rDescr;
        private string _rConstr1;
        private string _rSaveselection;

        public string AuswahlStr
        {
            get { return _auswahlStr; }
            set { SetProperty(ref _auswahlStr, value); }
        }
        public DelegateCommand SaveAuswahlCommand { get; set; }
        /// <summary>
        /// The order here matters: the command is wired, the labels are loaded, and the saved
        /// string is written into the field before FillCheckboxes reads it. Calling FillCheckboxes
        /// any earlier would index a null string.
        /// </summary>
        public AuswahlPageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
            this._navigationService = navigationService;
            this._dialogService = dialogService;
            SaveAuswahlCommand = new DelegateCommand(BuildAuswahlString);
            FindResources();
            // Assigning the field instead of AuswahlStr skips the setter; FillCheckboxes then
            // reads the value back through the getter.
            this._auswahlStr = FenriVan.Helpers.Settings.UserdefAuswahl;
            FillCheckboxes();
        }
        /// <summary>
        /// Copies each label text from Resx.AppResources into its property; this runs only from the
        /// constructor, so the texts are fixed once the object is built.
        /// </summary>
        private void FindResources()
        {
            this.rTitle = Resx.AppResources.aupTitle;
            this.rId = Resx.AppResources.aupId;
            this.rCanform = Resx.AppResources.aupCanform;
            this.rCanformplus = Resx.AppResources.aupCanformplus;
            this.rDefinition = Resx.AppResources.aupDefinition;
            this.rPartofsp = Resx.AppResources.aupPartofsp;
            this.rEntryform = Resx.AppResources.aupEntryform;
            this.rPattern = Resx.AppResources.aupPattern;
            this.rBauplan = Resx.AppResources.aupBauplan;
            this.rNatclause = Resx.AppResources.aupNatclause;
            this.rSynframe = Resx.AppResources.aupSynframe;
            this.rSemtype = Resx.AppResources.aupSemtype;
            this.rRegpol = Resx.AppResources.aupRegpol;
            this.rDomtop = Resx.AppResources.aupDomtop;
            this.rJakcode = Resx.AppResources.aupJakcode;
            this.rDescr = Resx.AppResources.aupDescr;
            this.rSaveselection = Resx.AppResources.aupSaveselection;
        }
        /// <summary>
        /// Unpacks the stored string: a checkbox is set only when its character is '1', so any
        /// other character leaves it unchecked. The string must be non-null and at least fifteen
        /// characters long, or the indexing throws; characters after index 14 are ignored. For
        /// example, "100000000000001" checks only CbId and CbDescr.
        /// </summary>
        private void FillCheckboxes()
        {
            CbId = AuswahlStr[0] == '1';
            CbCanform = AuswahlStr[1] == '1';
            CbCanformplus = AuswahlStr[2] == '1';
            CbDefinition = AuswahlStr[3] == '1';
            CbPartofsp = AuswahlStr[4] == '1';
            CbEntryform = AuswahlStr[5] == '1';
            CbPattern = AuswahlStr[6] == '1';
            CbBauplan = AuswahlStr[7] == '1';
            CbNatclause = AuswahlStr[8] == '1';
            CbSynframe = AuswahlStr[9] == '1';
            CbSemtype = AuswahlStr[10] == '1';
            CbRegpol = AuswahlStr[11] == '1';
            CbDomtop = AuswahlStr[12] == '1';
            CbJakcode = AuswahlStr[13] == '1';
            CbDescr = AuswahlStr[14] == '1';
        }
        /// <summary>
        /// Packs the checkboxes back into a string, one character per box, in the same order that
        /// FillCheckboxes reads them, so a page built after saving restores the same state. With
        /// only CbCanform and CbPattern checked, the result is "010000100000000".
        /// </summary>
        private void BuildAuswahlString()
        {
            // id,canform,canformplus,definition,partofsp,entryform,pattern,bauplan,natclause,synframe,semtype,regpol,domtop,jakcode,descr
            String auswahl = CbId ? "1" : "0";
            auswahl += CbCanform ? "1" : "0";
            auswahl += CbCanformplus ? "1" : "0";
            auswahl += CbDefinition ? "1" : "0";
            auswahl += CbPartofsp ? "1" : "0";
            auswahl += CbEntryform ? "1" : "0";
            auswahl += CbPattern ? "1" : "0";
            auswahl += CbBauplan ? "1" : "0";
            auswahl += CbNatclause ? "1" : "0";
            auswahl += CbSynframe ? "1" : "0";
            auswahl += CbSemtype ? "1" : "0";
            auswahl += CbRegpol ? "1" : "0";
            auswahl += CbDomtop ? "1" : "0";
            auswahl += CbJakcode ? "1" : "0";
            auswahl += CbDescr ? "1" : "0";
            // Stores the result in three places: the page's own property, Settings.AuswahlString
            // and Settings.UserdefAuswahl. The last of these is the value the constructor reads.
            AuswahlStr = auswahl;
            FenriVan.Helpers.Settings.AuswahlString = auswahl;
            FenriVan.Helpers.Settings.UserdefAuswahl = auswahl;
        }
        /// <summary>
        /// Each checkbox property stores its flag through SetProperty; the flag reaches Settings
        /// only when SaveAuswahlCommand runs, so toggling a box on its own changes nothing stored.
        /// </summary>
        public bool CbId { get { return _cbid; } set { SetProperty(ref _cbid, value); } }
        public bool CbCanform { get { return _cbCanform; } set { SetProperty(ref _cbCanform, value); } }
        public bool CbCanformplus { get { return _cbCanformplus; } set { SetProperty(ref _cbCanformplus, value); } }
        public bool CbDefinition { get { return _cbDefinition; } set { SetProperty(ref _cbDefinition, value); } }
        public bool CbPartofsp { get { return _cbPartofsp; } set { SetProperty(ref _cbPartofsp, value); } }
        public bool CbEntryform { get { return _cbEntryform; } set { SetProperty(ref _cbEntryform, value); } }
        public bool CbPattern { get { return _cbPattern; } set { SetProperty(ref _cbPattern, value); } }
        public bool CbBauplan { get { return _cbBauplan; } set { SetProperty(ref _cbBauplan, value); } }
        public bool CbNatclause { get { return _cbNatclause; } set { SetProperty(ref _cbNatclause, value); } }
        public bool CbSynframe { get { return _cbSynframe; } set { SetProperty(ref _cbSynframe, value); } }
        public bool CbSemtype { get { return _cbSemtype; } set { SetProperty(ref _cbSemtype, value); } }
        public bool CbRegpol { get { return _cbRegpol; } set { SetProperty(ref _cbRegpol, value); } }
        public bool CbDomtop { get { return _cbDomtop; } set { SetProperty(ref _cbDomtop, value); } }
        public bool CbJakcode { get { return _cbJakcode; } set { SetProperty(ref _cbJakcode, value); } }
        public bool CbDescr { get { return _cbDescr; } set { SetProperty(ref _cbDescr, value); } }
        public bool CbConstr1 { get { return _cbConstr1; } set { SetProperty(ref _cbConstr1, value); } }

        /// <summary>
        /// Label properties filled by FindResources; their setters go through SetProperty, like the
        /// checkbox properties.
        /// </summary>
        public string rTitle
        {
            get { return _rTitle; }
            set { SetProperty(ref _rTitle, value); }
        }
        public string rId
        {
            get { return _rid; }
            set { SetProperty(ref _rid, value); }
        }
        public string rCanform
        {
            get { return _rCanform; }
            set { SetProperty(ref _rCanform, value); }
        }
        public string rCanformplus
        {
            get { return _rCanformplus; }
            set { SetProperty(ref _rCanformplus, value); }
        }
        public string rDefinition
        {
            get { return _rDefinition; }
            set { SetProperty(ref _rDefinition, value); }
        }
        public string rPartofsp
        {
            get { return _rPartofsp; }
            set { SetProperty(ref _rPartofsp, value); }
        }
        public string rEntryform
        {
            get { return _rEntryform; }
            set { SetProperty(ref _rEntryform, value); }
        }
        public string rPattern
        {
            get { return _rPattern; }
            set { SetProperty(ref _rPattern, value); }
        }
        public string rBauplan
        {
            get { return _rBauplan; }
            set { SetProperty(ref _rBauplan, value); }
        }
        public string rNatclause
        {
            get { return _rNatclause; }
            set { SetProperty(ref _rNatclause, value); }
        }
        public string rSynframe
        {
            get { return _rSynframe; }
            set { SetProperty(ref _rSynframe, value); }
        }
        public string rSemtype
        {
            get { return _rSemtype; }
            set { SetProperty(ref _rSemtype, value); }
        }
        public string rRegpol
        {
            get { return _rRegpol; }
            set { SetProperty(ref _rRegpol, value); }
        }
        public string rDomtop
        {
            get { return _rDomtop; }
            set { SetProperty(ref _rDomtop, value); }
        }
        public string rJakcode
        {
            get { return _rJakcode; }
            set { SetProperty(ref _rJakcode, value); }
        }
        public string rDescr
        {
            get { return _rDescr; }
            set { SetProperty(ref _rDescr, value); }
        }
        public string rConstr1
        {
            get { return _rConstr1; }
            set { SetProperty(ref _rConstr1, value); }
        }
        public string rSaveselection
        {
            get { return _rSaveselection; }
            set { SetProperty(ref _rSaveselection, value); }
        }
    }
}
