/*
 * Tests of the start, settings and help pages through the console app, using the numbered inputs
 * listed in the header comment. Intros reads the tip texts straight from TextService under a
 * chosen culture, so a printed tip can be matched against the full set. Preferences are empty at
 * the start of each test, so each test begins with the standard option on and the tip visible.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using FenriVan.Helpers;
using FenriVan.Resx;
using FenriVan.Services;
using Xunit;

namespace FenriVan.Tests
{
    // Hauptseite: [1] Einstellungen [2] Hilfe [3] Auswahl [4] Suchfeld [5] Suchen [6]-[8] Standard, NLP, Jakob,
    // [9] Benutzerdefiniert [10] sein Schalter [11] Glühbirne [12] Tipp
    public class StartTests : Phone
    {
        static string[] Intros(string culture)
        {
            var before = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            // Blocks on Result while the chosen UI culture is set, so the texts are those of that
            // culture.
            try { return new TextService().GetIntroTexts().Result.Select(i => i.Text).ToArray(); }
            finally { CultureInfo.CurrentUICulture = before; }
        }

        /// <summary>
        /// Returns the rest of the first line after [12], which is the tip text, or an empty string
        /// when no tip is printed.
        /// </summary>
        static string Tip(string page) => Regex.Match(page, @"\[12\] (.*)").Groups[1].Value;

        [Fact]
        public void StartShowsTheMainPageWithATip()
        {
            var page = Run();

            Assert.StartsWith($"=== {AppResources.mapTitle} ===\n[1] {AppResources.mapSettings}\n[2] {AppResources.mapHelp}\n[3] {AppResources.mapAuswahl}\n[4] {AppResources.mapPlaceholder}: \n[5] ({AppResources.mapBtnsuche})", page);
            Assert.Contains($"{AppResources.mapOptdefault}  [6] on", page);
            Assert.Contains(Tip(page), Intros("de-DE"));
            Assert.Contains("de-DE\n", page);
        }

        [Fact]
        public void SettingsSwitchOffTipsAndItemAudio()
        {
            var output = Run("1", "1", "2", "back");

            Assert.Contains($"=== {AppResources.sepTitle} ===", output);
            Assert.Contains("| Version=1.0.0.0", output);
            // The bulb, [11], is gone from the main page once tips are switched off.
            Assert.DoesNotContain("[11]", LastPage(output));
            Assert.False(Settings.VisIntro);
            Assert.False(Settings.ItemAudio);
        }

        [Fact]
        public void HelpShowsItsTextsAndVersion()
        {
            var page = LastPage(Run("2"));

            Assert.StartsWith($"=== {AppResources.hepTitle} ===\n{AppResources.hepIntrosT}\n{AppResources.hepIntrosD}\n", page);
            Assert.Contains(AppResources.hepImprD, page);
            Assert.Contains("\nVersion=1.0.0.0\n", page);
        }

        [Fact]
        public void TappingTheTipOrTheBulbShowsAnotherOne()
        {
            var output = Run("12", "11");
            var tips = Regex.Matches(output, @"\[12\] (.*)").Select(m => m.Groups[1].Value).ToList();

            // Three tips: the one shown at start plus one per tap. Consecutive tips differ because
            // NextIntro rejects recent repeats.
            Assert.Equal(3, tips.Count);
            Assert.NotEqual(tips[0], tips[1]);
            Assert.NotEqual(tips[1], tips[2]);
        }

        [Fact]
        public void ExactlyOneDisplayOptionIsOn()
        {
            var page = LastPage(Run("7", "7"));

            Assert.Contains($"{AppResources.mapOptdefault}  [6] off", page);
            Assert.Contains($"{AppResources.mapOptnlp}  [7] on", page);
            Assert.Equal("nlp", Settings.FeatAnzeige);
            Assert.Equal("0011111111100000", Settings.AuswahlString);

            // This Run shares the test's preferences; switching to user-defined keeps the
            // selection string stored by the nlp choice.
            Run("10");
            Assert.Equal("userdef", Settings.FeatAnzeige);
            Assert.Equal("0011111111100000", Settings.AuswahlString);
        }

        [Fact]
        public void TipsAreGermanUnderAGermanUiAndEnglishOtherwise()
        {
            // de-AT gets the German texts, while fr-FR falls back to the same texts as en-US.
            Assert.NotEqual(Intros("de-AT"), Intros("fr-FR"));
            Assert.Equal(Intros("fr-FR"), Intros("en-US"));
            Assert.Contains(Intros("de-CH"), t => t.Contains("Eintrag"));
        }
    }
}
