/*
 * View model of the start page: it holds the search term, four display-option switches of which
 * exactly one is on, and a rotating intro tip. The switch setters write Settings.FeatAnzeige (and
 * a selection string), and ShowAnzeige then re-derives all four switches from that stored value.
 * Intro texts load on the first OnNavigatedTo. After that, NextIntro draws random entries and
 * UsedPhrases rejects recent repeats. Commands navigate to the list, settings, help and selection
 * pages, and the list page gets the search term as a parameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using FenriVan.Helpers;
using FenriVan.Models;
using FenriVan.Resx;
using FenriVan.Services;
using Prism.Commands;
using Prism.Navigation;

namespace FenriVan.ViewModels
{
    public class MainPageViewModel : ViewModelBase, INavigatedAware
    {
        INavigationService _navigationService;
        ITextService _textService;
        UsedPhrases _usedPhrases = new UsedPhrases();
        Random _random = new Random();
        /// <summary>
        /// Null means not yet loaded; OnNavigatedTo uses that to load the texts once.
        /// </summary>
        List<IntroText> _intros;

        string _suchbegriff;
        bool _swDefault;
        bool _swNlp;
        bool _swJakob;
        bool _swRich;
        bool _visIntro;
        string _inText;
        double _frameOpac = 1.0;
        string _userLanguage;
        string _status;

        public DelegateCommand LexListPageCommand { get; set; }
        public DelegateCommand<string> CompletedCommand { get; set; }
        public DelegateCommand SettingsCommand { get; set; }
        public DelegateCommand HelpCommand { get; set; }
        public DelegateCommand<string> TapUserdefCommand { get; set; }
        public DelegateCommand<string> TapIntroCommand { get; set; }

        public MainPageViewModel(INavigationService navigationService, ITextService textService) : base(navigationService)
        {
            _navigationService = navigationService;
            _textService = textService;

            LexListPageCommand = new DelegateCommand(NavToLexList);
            // Ignores its string parameter and searches with the bound Suchbegriff, so completing
            // the entry and pressing the button act alike.
            CompletedCommand = new DelegateCommand<string>(param => NavToLexList());
            SettingsCommand = new DelegateCommand(() => _navigationService.NavigateAsync("SettingsPage"));
            HelpCommand = new DelegateCommand(() => _navigationService.NavigateAsync("HelpPage"));
            TapUserdefCommand = new DelegateCommand<string>(param => _navigationService.NavigateAsync("AuswahlPage"));
            TapIntroCommand = new DelegateCommand<string>(ChangeIntro);

            // ShowAnzeige sets the backing fields through SetProperty rather than the Sw setters,
            // so the constructor reads the switches from Settings without writing Settings back.
            ShowAnzeige();
            _userLanguage = CultureInfo.CurrentUICulture.Name;
            _status = PCLversion.GetDeviceInfos2();
            FindResources();
        }

        /// <summary>
        /// Runs on every arrival, including returns from SettingsPage, so a changed tip visibility
        /// shows at once. As async void, it leaves InText null until the first load finishes.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // nach Einstellungen wieder lesen
            VisIntro = Settings.VisIntro;

            if (_intros == null)
            {
                _intros = await _textService.GetIntroTexts();
                NextIntro();
            }
        }

        void NavToLexList()
        {
            NavigationParameters navParams = new NavigationParameters();
            // A blank or whitespace-only term adds no parameter at all, so LexListPage gets no
            // suchstring key instead of an empty one.
            if (!String.IsNullOrWhiteSpace(Suchbegriff))
                navParams.Add("suchstring", Suchbegriff);

            _navigationService.NavigateAsync("LexListPage", navParams);
        }

        // Intro zufällig, aber keins der zuletzt gezeigten
        void NextIntro()
        {
            int satzid;
            do
            {
                // Draws until Repetition reports the index as not recently shown; that call also
                // records the index it accepts, so the next draw avoids it.
                satzid = _random.Next(_intros.Count);
            }
            while (_usedPhrases.Repetition(satzid, _intros.Count));

            InText = ScharfesS.Transform(_intros[satzid].Text);
        }

        async void ChangeIntro(string param)
        {
            NextIntro();
            // Dims the tip frame for 200 ms as feedback. Rapid taps overlap, and each one restores
            // full opacity after its own delay.
            FrameOpac = 0.3;
            await Task.Delay(200);
            FrameOpac = 1.0;
        }

        // genau eine Anzeigeoption ist an, wie Settings.FeatAnzeige sagt
        void SwitchAnzeige(bool an, string featanzeige, string auswahl)
        {
            // Only a switch turned on writes Settings. When the active switch is turned off,
            // FeatAnzeige is unchanged, so ShowAnzeige sets that switch back on and exactly one
            // stays on.
            if (an)
            {
                Settings.FeatAnzeige = featanzeige;
                // The user-defined option passes null and keeps the previous AuswahlString;
                // StartTests checks this after switching from nlp.
                if (auswahl != null)
                    Settings.AuswahlString = auswahl;
            }
            ShowAnzeige();
        }

        void ShowAnzeige()
        {
            string featanzeige = Settings.FeatAnzeige;
            // At most one comparison is true; a FeatAnzeige value outside these four leaves all
            // switches off.
            SetProperty(ref _swDefault, featanzeige == "default", nameof(SwDefault));
            SetProperty(ref _swNlp, featanzeige == "nlp", nameof(SwNlp));
            SetProperty(ref _swJakob, featanzeige == "jakob", nameof(SwJakob));
            SetProperty(ref _swRich, featanzeige == "userdef", nameof(SwRich));
        }

        public string Suchbegriff
        {
            get { return _suchbegriff; }
            set { SetProperty(ref _suchbegriff, value); }
        }

        public bool SwDefault
        {
            get { return _swDefault; }
            set
            {
                SetProperty(ref _swDefault, value);
                // SetProperty runs first so the binding sees the tapped value; SwitchAnzeige may
                // then overwrite the field through ShowAnzeige. That order is what makes a
                // turned-off switch bounce back on.
                SwitchAnzeige(value, "default", "0011001000111010");
            }
        }

        public bool SwNlp
        {
            get { return _swNlp; }
            set
            {
                SetProperty(ref _swNlp, value);
                SwitchAnzeige(value, "nlp", "0011111111100000");
            }
        }

        public bool SwJakob
        {
            get { return _swJakob; }
            set
            {
                SetProperty(ref _swJakob, value);
                SwitchAnzeige(value, "jakob", "0011000000000110");
            }
        }

        public bool SwRich
        {
            get { return _swRich; }
            set
            {
                SetProperty(ref _swRich, value);
                SwitchAnzeige(value, "userdef", null);
            }
        }

        public bool VisIntro
        {
            get { return _visIntro; }
            set { SetProperty(ref _visIntro, value); }
        }

        public string InText
        {
            get { return _inText; }
            set { SetProperty(ref _inText, value); }
        }

        public double FrameOpac
        {
            get { return _frameOpac; }
            set { SetProperty(ref _frameOpac, value); }
        }

        public string UserLanguage
        {
            get { return _userLanguage; }
            set { SetProperty(ref _userLanguage, value); }
        }

        public string Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); }
        }

        /// <summary>
        /// Read once at construction, so later changes to the resources' culture do not reach the
        /// bound page texts.
        /// </summary>
        void FindResources()
        {
            rTitle = AppResources.mapTitle;
            rSettings = AppResources.mapSettings;
            rHelp = AppResources.mapHelp;
            rAuswahl = AppResources.mapAuswahl;
            rPlaceholder = AppResources.mapPlaceholder;
            rBtnsuche = AppResources.mapBtnsuche;
            rAnzeigeopt = AppResources.mapAnzeigeopt;
            rOptdefault = AppResources.mapOptdefault;
            rOptnlp = AppResources.mapOptnlp;
            rOptjakob = AppResources.mapOptjakob;
            rOptuserdef = AppResources.mapOptuserdef;
        }

        string _rTitle;
        public string rTitle { get { return _rTitle; } set { SetProperty(ref _rTitle, value); } }

        string _rSettings;
        public string rSettings { get { return _rSettings; } set { SetProperty(ref _rSettings, value); } }

        string _rHelp;
        public string rHelp { get { return _rHelp; } set { SetProperty(ref _rHelp, value); } }

        string _rAuswahl;
        public string rAuswahl { get { return _rAuswahl; } set { SetProperty(ref _rAuswahl, value); } }

        string _rPlaceholder;
        public string rPlaceholder { get { return _rPlaceholder; } set { SetProperty(ref _rPlaceholder, value); } }

        string _rBtnsuche;
        public string rBtnsuche { get { return _rBtnsuche; } set { SetProperty(ref _rBtnsuche, value); } }

        string _rAnzeigeopt;
        public string rAnzeigeopt { get { return _rAnzeigeopt; } set { SetProperty(ref _rAnzeigeopt, value); } }

        string _rOptdefault;
        public string rOptdefault { get { return _rOptdefault; } set { SetProperty(ref _rOptdefault, value); } }

        string _rOptnlp;
        public string rOptnlp { get { return _rOptnlp; } set { SetProperty(ref _rOptnlp, value); } }

        string _rOptjakob;
        public string rOptjakob { get { return _rOptjakob; } set { SetProperty(ref _rOptjakob, value); } }

        string _rOptuserdef;
        public string rOptuserdef { get { return _rOptuserdef; } set { SetProperty(ref _rOptuserdef, value); } }
    }
}
