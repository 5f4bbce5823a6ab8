/*
 * End-to-end tests that type input into the console app, with the class fixture's local lexicon
 * server answering searches, and check the printed list and entry pages and the speech and browser
 * lines. Inputs are the bracketed numbers the pages print, "4 term" fills the search field, and
 * "back" returns. Preferences start empty for each test, through Phone's constructor, but persist
 * between the Runs within one test. Later Runs therefore inherit option switches and saved
 * selections from earlier ones.
 */
using FenriVan.Helpers;
using FenriVan.Resx;
using Xunit;

namespace FenriVan.Tests
{
    // Suche, Trefferliste und Eintrag gegen den Lexikonserver auf diesem Rechner
    public class LexTests : Phone, IClassFixture<LexServerFixture>
    {
        /// <summary>
        /// Canformplus text of the Buch entry as the fixture server returns it, shared by the exact
        /// page comparisons below.
        /// </summary>
        const string Buch = "Buch, das (des Buches, die Bücher)";

        [Fact]
        public void SearchListsTheMatchingEntries()
        {
            // LastPage keeps the text from the last "=== " header, which is the page on screen
            // when the input ran out.
            var page = LastPage(Run("4 lesen"));

            // Hits are numbered [1.1], [1.2] and so on. [1.3] present and [1.4] absent means three
            // matches for lesen, in line with the count line.
            Assert.StartsWith($"=== {AppResources.lipTitle} ===\n[1.1] lesen (liest, las, hat gelesen) | jmd. erfasst", page);
            Assert.Contains("[1.3] ablesen", page);
            Assert.DoesNotContain("[1.4]", page);
            Assert.Contains("\n3" + AppResources.lipEgefunden + "\n", page);
        }

        [Fact]
        public void SearchStatusForOneNoneAndNoWord()
        {
            Assert.Contains("\n" + AppResources.lip1Egefunden + "\n", LastPage(Run("4 Buch")));
            Assert.Contains("\n" + AppResources.lipKeineEgefunden + "\n", LastPage(Run("4 xyz")));
            Assert.Contains("\n" + AppResources.lipKeinsuchbegr + "\n", LastPage(Run("5")));
        }

        [Fact]
        public void EntryPageShowsTheFieldsOfTheStandardOption()
        {
            // With fresh preferences the standard option is active. The exact equality pins the
            // field order and the [n] numbering of the speaker and button targets.
            var page = LastPage(Run("4 Buch", "1.1"));

            Assert.Equal($"=== {AppResources.itpTitle} ===\n" +
                $"{AppResources.aupCanformplus}  {Buch}\n" +
                $"{AppResources.aupDefinition}  [1] gebundenes Werk aus bedruckten Seiten  <Speaker.png>\n" +
                $"{AppResources.aupPattern}  [[Document]]\n" +
                $"{AppResources.aupSemtype}  Dokument\n" +
                $"{AppResources.aupRegpol}  neutral\n" +
                $"{AppResources.aupDomtop}  Literatur\n" +
                $"{AppResources.aupDescr}  [2] Das Buch liegt auf dem Tisch.  <Speaker.png>\n" +
                $"[3] ({AppResources.itpBtnDefinition})\n[4] ({AppResources.itpBtnBeispiel})\n[5] ({AppResources.itpBtnWiktionary})\n---\n", page);
        }

        [Fact]
        public void NlpAndJakobShowTheirFields()
        {
            // Inputs 7 and 8 switch on the NLP and Jakob options before searching, which changes
            // the fields the entry page lists.
            var nlp = LastPage(Run("7", "4 lesen", "1.1"));
            foreach (var field in new[] { AppResources.aupPartofsp, AppResources.aupEntryform, AppResources.aupBauplan, AppResources.aupNatclause, AppResources.aupSynframe })
                Assert.Contains("\n" + field + "  ", nlp);
            Assert.DoesNotContain("\n" + AppResources.aupDescr + "  ", nlp);

            var jakob = LastPage(Run("8", "4 lesen", "1.1"));
            Assert.Contains($"\n{AppResources.aupJakcode}  J1.1\n", jakob);
            Assert.DoesNotContain("\n" + AppResources.aupPattern + "  ", jakob);
        }

        [Fact]
        public void ButtonsHideWhereTheEntryHasNoDefinitionOrExample()
        {
            var ohneBeispiel = LastPage(Run("4 ablesen", "1.1"));
            Assert.Contains($"({AppResources.itpBtnDefinition})", ohneBeispiel);
            Assert.DoesNotContain($"({AppResources.itpBtnBeispiel})", ohneBeispiel);

            var ohneDefinition = LastPage(Run("4 gießen", "1.1"));
            Assert.DoesNotContain($"({AppResources.itpBtnDefinition})", ohneDefinition);
            Assert.Contains($"({AppResources.itpBtnBeispiel})", ohneDefinition);
        }

        [Fact]
        public void DefinitionIsReadAloudInGermanWithAbbreviationsWrittenOut()
        {
            // Inputs 1 and 4 tap the definition and example speakers. The abbreviation jmd. comes
            // out as jemand, as TextClean does.
            var output = Run("4 lesen", "1.1", "1", "4");

            Assert.Contains("\n[TTS de] jemand erfasst einen geschriebenen Text mit den Augen \n", output);
            Assert.Contains("\n[TTS de] Sie liest jeden Abend in der Zeitung.\n", output);
        }

        [Fact]
        public void MultiWordCanformIsReadWithItsHeadLast()
        {
            // Auswahl: Grundform dazu, speichern, benutzerdefiniert
            var output = Run("3", "2", "16", "back", "10", "4 Bahnhof", "1.1", "1");

            // The second Run shares this test's preferences, so its search still uses the
            // user-defined option saved in the first.
            Assert.Contains("\n[TTS de]  verstehen Bahnhof \n", output);
            // Grundform beginnt nicht mit dem Head: so vorgelesen, wie sie steht
            Assert.Contains("\n[TTS de] die Daumen drücken \n", Run("4 Daumen", "1.1", "1"));
        }

        [Fact]
        public void NothingIsReadAloudWithItemAudioOff()
        {
            // 1 opens Settings, 2 turns item audio off (see SettingsSwitchOffTipsAndItemAudio) and
            // back returns; after that neither speaker prints a TTS line.
            var output = Run("1", "2", "back", "4 lesen", "1.1", "1", "3");

            Assert.DoesNotContain("[TTS", output);
        }

        [Fact]
        public void WiktionaryOpensTheWord()
        {
            // Spaces and non-ASCII letters are percent-escaped in the wiki path, for example ü as
            // its UTF-8 bytes %C3%BC.
            Assert.Contains("\n[Browser] https://de.m.wiktionary.org/wiki/Buch\n", Run("4 Buch", "1.1", "5"));
            Assert.Contains("/wiki/%20verstehen%20Bahnhof\n", Run("4 Bahnhof", "1.1", "5"));
            Assert.Contains("/wiki/die%20Daumen%20dr%C3%BCcken\n", Run("4 Daumen", "1.1", "5"));
        }

        [Fact]
        public void TheSavedChoiceIsWhatTheUserDefinedOptionShows()
        {
            // Id und Beispiel dazu
            var page = LastPage(Run("3", "1", "15", "16", "back", "10", "4 Buch", "1.1"));

            // The saved selection is compared as a whole stored string, and the page check then
            // shows the Id line that this selection adds.
            Assert.Equal("101100110000001", Settings.UserdefAuswahl);
            Assert.StartsWith($"=== {AppResources.itpTitle} ===\n" +
                $"{AppResources.aupId}  4\n" +
                $"{AppResources.aupCanformplus}  {Buch}\n" +
                $"{AppResources.aupDefinition}  [1] gebundenes Werk aus bedruckten Seiten  <Speaker.png>\n" +
                $"{AppResources.aupPattern}  [[Document]]\n" +
                $"{AppResources.aupBauplan}\n" +
                $"{AppResources.aupDescr}  [2] Das Buch liegt auf dem Tisch.  <Speaker.png>\n[3] (", page);
        }
    }
}
