/*
 * Backs the page that shows one lexicon entry. OnNavigatedTo takes the LexItem passed under the
 * key "lexitem" and hides the definition and example controls when those texts are empty. It then
 * turns a string of '0'/'1' flags from Settings into one bool property per field. Tapping a field
 * runs SpeakText, which dims that field's SVG to opacity 0.3 for 200 ms and then reads the text
 * aloud through Xamarin.Essentials text-to-speech, but only when Settings.ItemAudio is on. The
 * labels are copied from AppResources once, in the constructor, and a separate command opens the
 * entry's Wiktionary page in the system browser.
 */
using FenriVan.Helpers;
using FenriVan.Models;
using FenriVan.Resx;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenriVan.ViewModels
{
    /// <summary>
    /// Every bindable property goes through SetProperty, so a changed value raises a change
    /// notification for the bound page. The speech, browser and button methods read LexItem
    /// directly and therefore need OnNavigatedTo to have set it first.
    /// </summary>
    public class LexItemPageViewModel : ViewModelBase, INavigationAware, INavigatedAware
    {
        private INavigationService _navigationService;
        private IPageDialogService _dialogService;
        private string featanzeige;
        /// <summary>
        /// Holds the flag string chosen in FeatAnzeigen; each character position maps to one field
        /// flag in FillItemPage.
        /// </summary>
        private string auswahl16;
        string _auswahlStr;
        public string AuswahlStr
        {
            get { return _auswahlStr; }
            set { SetProperty(ref _auswahlStr, value); }
        }

        private LexItem _lexitem;
        public LexItem LexItem
        {
            get { return _lexitem; }
            set { SetProperty(ref _lexitem, value); }
        }

        private string _statusText;
        public string StatusText
        {
            get { return _statusText; }
            set { SetProperty(ref _statusText, value); }
        }

        /// <summary>
        /// The four visibility flags start as true, so every control is visible until ChangeButtons
        /// decides otherwise for the current entry.
        /// </summary>
        private bool _defVisible = true;

        public bool DefVisible
        {
            get { return _defVisible; }
            set { SetProperty(ref _defVisible, value); }
        }

        private bool _beispVisible = true;
        public bool BeispVisible
        {
            get { return _beispVisible; }
            set { SetProperty(ref _beispVisible, value); }
        }

        private bool _semantVisible = true;

        public bool SemantVisible
        {
            get { return _semantVisible; }
            set { SetProperty(ref _semantVisible, value); }
        }
        private bool _wiktVisible = true;

        public bool WiktVisible
        {
            get { return _wiktVisible; }
            set { SetProperty(ref _wiktVisible, value); }
        }


        /// <summary>
        /// All three opacity values start at 1.0 in the constructor; SpeakText drops one of them to
        /// 0.3 for 200 ms as tap feedback.
        /// </summary>
        double _svgOpacC; // der opacity-Wert des Canform-SVG
        public double SvgOpacC
        {
            get { return _svgOpacC; }
            set { SetProperty(ref _svgOpacC, value); }
        }
        double _svgOpacD; // der opacity-Wert des Definition-SVG
        public double SvgOpacD
        {
            get { return _svgOpacD; }
            set { SetProperty(ref _svgOpacD, value); }
        }
        double _svgOpacB; // der opacity-Wert des Beispiel-SVG
        public double SvgOpacB
        {
            get { return _svgOpacB; }
            set { SetProperty(ref _svgOpacB, value); }
        }

        /// <summary>
        /// The string parameter selects the field to read: "pdefinition", "pdescription" or
        /// "pcanform". Any other value makes SpeakText speak a fixed fallback word.
        /// </summary>
        public DelegateCommand<string> TapSpeakCommand { get; private set; }

        /// <summary>
        /// The three speech commands read their field text straight away, with no opacity flash;
        /// WiktionaryCommand opens the browser instead.
        /// </summary>
        public DelegateCommand DefinitionSpCommand { get; set; }
        public DelegateCommand BeispielSpCommand { get; set; }
        public DelegateCommand SemantikSpCommand { get; set; }
        public DelegateCommand WiktionaryCommand { get; set; }



        public LexItemPageViewModel(IPageDialogService dialogService,
                INavigationService navigationService
                ) : base(navigationService)
        {
            _dialogService = dialogService;
            _navigationService = navigationService;

            DefinitionSpCommand = new DelegateCommand(ShowDefinition);
            BeispielSpCommand = new DelegateCommand(ShowBeispiel);
            SemantikSpCommand = new DelegateCommand(ShowSemantik);
            WiktionaryCommand = new DelegateCommand(NavToWiktionary);

            TapSpeakCommand = new DelegateCommand<string>(SpeakText);

            // Auswahlstring für die Anzeige holen
            featanzeige = Settings.FeatAnzeige;
            // The backing fields are written directly here, so no change notification is raised
            // for this initial value.
            _svgOpacC = _svgOpacD = _svgOpacB = 1.0;

            // Copies the localized captions into the r* properties so the page can bind to them.
            FindResources();
            StatusText = "Konstruktor";
        }

        /// <summary>
        /// Satz wird mit der TTS vorgelesen. Gleichzeitig wird das frame, in dem da
        /// Satz eingebettet ist (Definition, Beispiel..)ausgegraut
        /// </summary>
        /// <param name="param"></param>
        private async void SpeakText(string param)
        {
            /* param ist der Name des
             * ausgewählten Definition etc. field. Dann
             * ensprechend den entsprechenden Text vorlesen.
             *
             * Das frame, in dem die ausgewählte Definition etc.
             * steht, wird für 200 ms ausgegraut.
             */
            string ausgabetext;
            string satz;        // die eigentliche Ausgabe


            // Each case dims its own frame's SVG, waits 200 ms and restores full opacity before
            // the text is handed on, so the voice starts only after the flash has ended. A null
            // Definition or Description is replaced by a spoken placeholder. Canform text is first
            // reordered by SpeakCanform. Every case except default passes its text through
            // TextClean.GetSatz.
            switch (param)
            {
                case "pdefinition":
                    ausgabetext = LexItem.Definition ?? "Definition fehlt.";
                    satz = TextClean.GetSatz(ausgabetext);
                    SvgOpacD = 0.3;
                    await Task.Delay(200);
                    SvgOpacD = 1.0;
                    break;

                case "pdescription":
                    ausgabetext = LexItem.Description ?? "Beispiel fehlt.";
                    satz = TextClean.GetSatz(ausgabetext);
                    SvgOpacB = 0.3;
                    await Task.Delay(200);
                    SvgOpacB = 1.0;
                    break;

                case "pcanform":
                    ausgabetext = SpeakCanform(LexItem.Canform);
                    satz = TextClean.GetSatz(ausgabetext);
                    SvgOpacC = 0.3;
                    await Task.Delay(200);
                    SvgOpacC = 1.0;
                    break;

                default:
                    satz = "unbestimmt.";
                    break;
            }

            // The call is not awaited, so SpeakText finishes without waiting for the speech to
            // end.
            SpeakTextAsync(satz);
  
        }

        /// <summary>
        /// Builds the spoken form from LexItem.Canform. For a multi-word entry whose Canform starts
        /// with its Head, every occurrence of Head is removed and Head is appended at the end.
        /// Example: Canform "machen bang/Sb" with Head "machen" gives " bang/Sb machen", and the
        /// leading space is kept. In all other cases Canform is returned unchanged.
        /// </summary>
        private string SpeakCanform(string orig)
        {
            /* Wenn der Entryform Mehrwortausdruck enthält,
             * dann ist das Canform i.a. so etwas wie
             * "bang/Sb machen" und das Head "machen".
             */

            string res = LexItem.Canform;
            if(LexItem.Entryform.Contains("Mehrwort"))
            {
                if (LexItem.Head != String.Empty)
                {
                    string zuloeschen = LexItem.Head;
                    if(LexItem.Canform.StartsWith(LexItem.Head))
                    {
                        res = res.Replace(zuloeschen, "");
                        res = res + " " + zuloeschen;
                    }
                }
            }

            return res;
        } // SpeakCanform



        /// <summary>
        /// LexItem must be assigned before ChangeButtons, because that method reads its Definition
        /// and Description. FeatAnzeigen then sets the per-field flags from the settings. When no
        /// "lexitem" parameter is present, the LexItem already held stays in place.
        /// </summary>
        override public void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.ContainsKey("lexitem"))
            {
                LexItem = (LexItem)parameters["lexitem"];
            }
            ChangeButtons();
  
            FeatAnzeigen();
            StatusText = "NavigatedTo";
        }


        private void FeatureAuswahl(string featanzeige)
        {
            StatusText = "FeatureAuswahl";
        }


        private void NavToWiktionary()
        {
            // Einfach Canform + Head einsetzen

            string wikwort = LexItem.Canform;

            // Uses the same reordering as SpeakCanform, so for Canform "machen bang" with Head
            // "machen" the lookup word becomes " bang machen".
            if (LexItem.Entryform.Contains("Mehrwort"))
            {
                if (LexItem.Head != String.Empty)
                {
                    string zuloeschen = LexItem.Head;
                    if (LexItem.Canform.StartsWith(LexItem.Head))
                    {
                        wikwort = wikwort.Replace(zuloeschen, "");
                        wikwort = wikwort + " " + zuloeschen;
                    }
                }
            }



            // The word is appended to the German mobile Wiktionary page path. The call is not
            // awaited, so the method returns before the browser opens.
            Browser.OpenAsync(new Uri("https://de.m.wiktionary.org/wiki/" + wikwort),
                BrowserLaunchMode.SystemPreferred);
        }

        private void ShowSemantik()
        {
            // A null Constr1 is spoken as a single period.
            string satz = LexItem.Constr1 ?? ".";

            SpeakTextAsync(satz);
        }

        private void ShowBeispiel()
        {
            string satz = LexItem.Description ?? "Beispiel fehlt.";

            SpeakTextAsync(satz);
        }

        private void ShowDefinition()
        {
            string satz = LexItem.Definition ?? "keine Definition";

            SpeakTextAsync(satz);
        }

        /// <summary>
        /// Returns at once when Settings.ItemAudio is off. Otherwise it starts with the first
        /// installed TTS locale and replaces it with each locale whose Language contains "de", so
        /// the last matching locale wins. With no match the first locale is used; with an empty
        /// list the locale stays null.
        /// </summary>
        private async void SpeakTextAsync(string txt)
        {
            if (!Settings.ItemAudio)
                return;

            // alle installierten TTS-Sprachen holen
            IEnumerable<Locale> locales = await TextToSpeech.GetLocalesAsync();

            // Erste verfügbare Sprache
            Locale locale_deu = locales.FirstOrDefault();

            // Landessprache auf deu einstellen
            foreach (var loc in locales)
            {
                // A substring test rather than equality, so any language code that contains "de"
                // counts as a match.
                if (loc.Language.Contains("de"))
                {
                    locale_deu = loc;
                }
            }

            // Sprechoptionen mit ggfls. fixierter Sprache
            SpeechOptions so = new SpeechOptions() { Locale = locale_deu };

            // ansprechen mit auf deutsch fixierter Sprachausgabe
            await TextToSpeech.SpeakAsync(txt, so)
                .ContinueWith(t =>
                {
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Only ever sets the two flags to false; nothing in this method sets them back to true.
        /// The Wiktionary button is forced visible on every call.
        /// </summary>
        private void ChangeButtons()
        {
            if (String.IsNullOrEmpty(LexItem.Definition))
                DefVisible = false;

            if (String.IsNullOrEmpty(LexItem.Description))
                BeispVisible = false;

            // immer sichtbar
            WiktVisible = true;

        }

        private void FeatAnzeigen()
        {

            // When FeatAnzeige is "userdef", the user's own flag string is used; otherwise
            // Settings.AuswahlString is used.
            if (Settings.FeatAnzeige == "userdef")
                auswahl16 = Settings.UserdefAuswahl;
            else
                auswahl16 = Settings.AuswahlString;

            FillItemPage(auswahl16);
        }

        /// <summary>
        /// Belegt mit den Variablen IdSt etc die ausgewählten Felder
        /// </summary>
        /// <param name="ausw"></param>
        private void FillItemPage(string ausw)
        {
            // Position i of ausw sets field flag i, and only the character '1' gives true.
            // Positions 0 to 14 are read, so ausw needs at least 15 characters or indexing throws
            // IndexOutOfRangeException. Example: "100100000000001" turns on IdSt, DefiSt and
            // DescSt and leaves every other flag false.
            IdSt = (ausw[0] == '1') ? true : false;
            CanformSt = (ausw[1] == '1') ? true : false;
            CanplusSt = (ausw[2] == '1') ? true : false;
            DefiSt = (ausw[3] == '1') ? true : false;
            PartSt = (ausw[4] == '1') ? true : false;
            EntrSt = (ausw[5] == '1') ? true : false;
            PattSt = (ausw[6] == '1') ? true : false;
            BaupSt = (ausw[7] == '1') ? true : false;
            NatcSt = (ausw[8] == '1') ? true : false;
            SynfSt = (ausw[9] == '1') ? true : false;
            SemtSt = (ausw[10] == '1') ? true : false;
            RegpSt = (ausw[11] == '1') ? true : false;
            DomtSt = (ausw[12] == '1') ? true : false;
            JakcSt = (ausw[13] == '1') ? true : false;
            DescSt = (ausw[14] == '1') ? true : false;
        }


        /// <summary>
        /// Each *St flag controls whether one field is shown. The string position belonging to each
        /// flag follows the order in FillItemPage, not the declaration order here.
        /// </summary>
        bool _idSt;
        public bool IdSt
        {
            get { return _idSt; }
            set { SetProperty(ref _idSt, value); }
        }

        bool _canformSt;
        public bool CanformSt
        {
            get { return _canformSt; }
            set { SetProperty(ref _canformSt, value); }
        }

        bool _canplusSt;
        public bool CanplusSt
        {
            get { return _canplusSt; }
            set { SetProperty(ref _canplusSt, value); }
        }

        bool _defiSt;
        public bool DefiSt
        {
            get { return _defiSt; }
            set { SetProperty(ref _defiSt, value); }
        }

        bool _partSt;
        public bool PartSt
        {
            get { return _partSt; }
            set { SetProperty(ref _partSt, value); }
        }

        bool _entrSt;
        public bool EntrSt
        {
            get { return _entrSt; }
            set { SetProperty(ref _entrSt, value); }
        }

        bool _semtSt;
        public bool SemtSt
        {
            get { return _semtSt; }
            set { SetProperty(ref _semtSt, value); }
        }

        bool _domtSt;
        public bool DomtSt
        {
            get { return _domtSt; }
            set { SetProperty(ref _domtSt, value); }
        }

        bool _regpSt;
        public bool RegpSt
        {
            get { return _regpSt; }
            set { SetProperty(ref _regpSt, value); }
        }

        bool _synfSt;
        public bool SynfSt
        {
            get { return _synfSt; }
            set { SetProperty(ref _synfSt, value); }
        }

        bool _pattSt;
        public bool PattSt
        {
            get { return _pattSt; }
            set { SetProperty(ref _pattSt, value); }
        }

        bool _jakcSt;
        public bool JakcSt
        {
            get { return _jakcSt; }
            set { SetProperty(ref _jakcSt, value); }
        }

        bool _descSt;
        public bool DescSt
        {
            get { return _descSt; }
            set { SetProperty(ref _descSt, value); }
        }

        bool _baupSt;
        public bool BaupSt
        {
            get { return _baupSt; }
            set { SetProperty(ref _baupSt, value); }
        }

        bool _natcSt;
        public bool NatcSt
        {
            get { return _natcSt; }
            set { SetProperty(ref _natcSt, value); }
        }

        bool _constr1St;
        public bool Constr1St
        {
            get { return _constr1St; }
            set { SetProperty(ref _constr1St, value); }
        }

        /// <summary>
        /// Runs once, from the constructor; the captions are not reloaded afterwards.
        /// </summary>
        private void FindResources()
        {
            rId = AppResources.aupId;
            rCanform = AppResources.aupCanform;
            rCanformplus = AppResources.aupCanformplus;
            rDefinition = AppResources.aupDefinition;
            rPartofsp = AppResources.aupPartofsp;
            rEntryform = AppResources.aupEntryform;
            rPattern = AppResources.aupPattern;
            rBauplan = AppResources.aupBauplan;
            rNatclause = AppResources.aupNatclause;
            rSynframe = AppResources.aupSynframe;
            rSemtype = AppResources.aupSemtype;
            rRegpol = AppResources.aupRegpol;
            rDomtop = AppResources.aupDomtop;
            rJakcode = AppResources.aupJakcode;
            rDescr = AppResources.aupDescr;
            rTitle = AppResources.itpTitle;

            rBtnDefinition = AppResources.itpBtnDefinition;
            rBtnBeispiel = AppResources.itpBtnBeispiel;
            rBtnWiktionary = AppResources.itpBtnWiktionary;



        }

        /// <summary>
        /// The r* strings hold the localized captions the page binds to; FindResources fills them
        /// from AppResources.
        /// </summary>
        string _rTitle;
        public string rTitle { get { return _rTitle; } set { SetProperty(ref _rTitle, value); } }


        string _rid;
        public string rId { get { return _rid; } set { SetProperty(ref _rid, value); } }


        string _rCanform;
        public string rCanform { get { return _rCanform; } set { SetProperty(ref _rCanform, value); } }


        string _rCanformplus;
        public string rCanformplus { get { return _rCanformplus; } set { SetProperty(ref _rCanformplus, value); } }

        string _rDefinition;
        public string rDefinition { get { return _rDefinition; } set { SetProperty(ref _rDefinition, value); } }

        string _rPartofsp;
        public string rPartofsp { get { return _rPartofsp; } set { SetProperty(ref _rPartofsp, value); } }


        string _rEntryform;
        public string rEntryform { get { return _rEntryform; } set { SetProperty(ref _rEntryform, value); } }

        string _rPattern;
        public string rPattern { get { return _rPattern; } set { SetProperty(ref _rPattern, value); } }


        string _rBauplan;
        public string rBauplan { get { return _rBauplan; } set { SetProperty(ref _rBauplan, value); } }


        string _rNatclause;
        public string rNatclause { get { return _rNatclause; } set { SetProperty(ref _rNatclause, value); } }


        string _rSynframe;
        public string rSynframe { get { return _rSynframe; } set { SetProperty(ref _rSynframe, value); } }


        string _rSemtype;
        public string rSemtype { get { return _rSemtype; } set { SetProperty(ref _rSemtype, value); } }

        string _rRegpol;
        public string rRegpol { get { return _rRegpol; } set { SetProperty(ref _rRegpol, value); } }


        string _rDomtop;
        public string rDomtop { get { return _rDomtop; } set { SetProperty(ref _rDomtop, value); } }


        string _rJakcode;
        public string rJakcode { get { return _rJakcode; } set { SetProperty(ref _rJakcode, value); } }


        string _rDescr;
        public string rDescr { get { return _rDescr; } set { SetProperty(ref _rDescr, value); } }

        string _rConstr1;
        public string rConstr1 { get { return _rConstr1; } set { SetProperty(ref _rConstr1, value); } }


        string _rBtnDefinition;
        public string rBtnDefinition { get { return _rBtnDefinition; } set { SetProperty(ref _rBtnDefinition, value); } }

        string _rBtnBeispiel;
        public string rBtnBeispiel { get { return _rBtnBeispiel; } set { SetProperty(ref _rBtnBeispiel, value); } }

        string _rBtnWiktionary;
        public string rBtnWiktionary { get { return _rBtnWiktionary; } set { SetProperty(ref _rBtnWiktionary, value); } }


    }
}
