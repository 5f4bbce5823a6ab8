/*
 * Runs a lexicon search when its page is opened with a "suchstring" parameter. It loads the
 * matching LexItem list through a LexItemManager built on the REST service and sets ListStatus to
 * a localized count or a "nothing found" text. Selecting an entry navigates to LexItemPage with
 * that item under the key "lexitem".
 */
using FenriVan.Models;
using FenriVan.Resx;
using FenriVan.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FenriVan.ViewModels
{
    public class LexListPageViewModel : ViewModelBase, INavigationAware, INavigatedAware
    {
        private INavigationService _navigationService;
        private ILexRestService _lexrestService;
        private ILexItemManager _lexitemManager;
        private IPageDialogService _dialogService;

        ObservableCollection<LexItem> _lexitems;
        public ObservableCollection<LexItem> LexItems
        { 
            get { return _lexitems; }
            set { SetProperty(ref _lexitems, value); }
        }

        LexItem _lexitem;
        public LexItem LexItem
        {
            get { return _lexitem; }
            set { SetProperty(ref _lexitem, value); }
        }
        
        /// <summary>
        /// _maintext starts as "start..." until it is set through MainText.
        /// </summary>
        String param_suchstring,_suchstring, _maintext = "start...";
        string _canform;
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // Den Suchstring holen
            if (parameters.ContainsKey("suchstring"))
            {
                param_suchstring = (string)parameters["suchstring"];

                // A new manager is built on each search from the injected REST service, and it
                // replaces the one passed to the constructor.
                _lexitemManager = new LexItemManager(_lexrestService);

                List<LexItem> items = await _lexitemManager.GetTasksAsync(param_suchstring);

                LexItems = new ObservableCollection<LexItem>(items);


                // _lexitems is the collection just assigned through LexItems. A single entry whose
                // Canform contains "Keine Einträge" is a placeholder for an empty result, so it
                // reports the same status as a count of 0.
                if (_lexitems.Count == 1)
                {
                    if (_lexitems[0].Canform.Contains("Keine Einträge"))
                    {
                        ListStatus = AppResources.lipKeineEgefunden;
                    }
                    else
                    {
                        ListStatus = AppResources.lip1Egefunden;
                    }
                }
                else if (_lexitems.Count == 0)
                {
                    ListStatus = AppResources.lipKeineEgefunden;
                }
                else
                {
                    // For 5 items the status is "5" followed directly by the localized suffix, so
                    // any space must come from the resource text.
                    ListStatus = _lexitems.Count.ToString() + AppResources.lipEgefunden;
                }
            }
            else
            {
                // Reached when the page is opened without a "suchstring" parameter; the list is
                // left as it was.
                ListStatus = AppResources.lipKeinsuchbegr;
            }
        }

        
        public string Suchstring
        {
            get { return _suchstring; }
            set { SetProperty(ref _suchstring, value); }
        }

        public string Canform
        {
            get { return _canform; }
            set { SetProperty(ref _canform, value); }
        }

        public string MainText
        {
            get { return _maintext; }
            set { SetProperty(ref _maintext, value); }
        }

        String _listStatus;
        public String ListStatus { 
                get { return _listStatus;  }
                set { SetProperty(ref _listStatus, value); }
                }

        public DelegateCommand<LexItem> LexItemSelectedCommand
        {
            // Each read of the property returns a new command instance.
            get { return new DelegateCommand<LexItem>(OnLexItemSelectedCommand); }
        }

        public DelegateCommand LexAnzeigen { get; set; }

        public LexListPageViewModel( INavigationService navigationService,
            IPageDialogService dialogService,
            ILexRestService lexrestService,
            ILexItemManager lexitemManager
            ) : base (navigationService)
        {
            _navigationService = navigationService;
            _lexrestService = lexrestService;
            _dialogService = dialogService;
            _lexitemManager = lexitemManager;

            LexAnzeigen = new DelegateCommand(LexListe);

            rTitle = AppResources.lipTitle;

        }


        void LexListe()
        {
            // The alert is not awaited, so the command returns at once.
            _dialogService.DisplayAlertAsync("Test", "Nichts...",
                "OK");
        }

        async void Showtest()
        {
            await _dialogService.DisplayAlertAsync("Toolbar", "Command aus Toolbar", "OK");
        }

        async void OnLexItemSelectedCommand(LexItem lexitem)
        {

            NavigationParameters navParams = new NavigationParameters();
            // The key "lexitem" is the one LexItemPageViewModel.OnNavigatedTo looks for when it
            // takes over the selected entry.
            navParams.Add("lexitem", lexitem);

            await _navigationService.NavigateAsync("LexItemPage", navParams);
        }

        string _rTitle;
        public string rTitle { get { return _rTitle; } set { SetProperty(ref _rTitle, value); } }


    }
}
