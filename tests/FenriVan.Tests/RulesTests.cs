/*
 * Unit tests of the text helpers and the intro-repetition rule, run without the app or the server.
 * They pin exact strings, trailing spaces included, which the end-to-end speech checks also
 * expect.
 */
using System.Globalization;
using FenriVan.Helpers;
using FenriVan.Models;
using Xunit;

namespace FenriVan.Tests
{
    public class RulesTests
    {
        [Fact]
        public void TextCleanWritesOutAbbreviationsAndKeepsOtherWords()
        {
            Assert.Equal("jemand liest etwas vor ", TextClean.GetSatz("jmd. liest etw. vor"));
        }

        [Fact]
        public void UsedPhrasesReportsRepeatsAndTrimsPastItsSteps()
        {
            var used = new UsedPhrases();
            for (var id = 0; id < 6; id++)
                Assert.False(used.Repetition(id, 7));
            Assert.True(used.Repetition(3, 7));

            // 7 Sätze: 5 Schritte; die sechs gezeigten sind mehr, die ersten fünf fallen heraus
            Assert.False(used.Repetition(6, 7));
            // Index 6 pushes the history past its limit and leaves only 5 and 6, so 0 counts as
            // new again while 6 is a repeat.
            Assert.Equal(new[] { 5, 6 }, used.PhraseList);
            Assert.False(used.Repetition(0, 7));
            Assert.True(used.Repetition(6, 7));

            // 40 Sätze: nach 38 gezeigten fallen die ersten heraus
            var viele = new UsedPhrases();
            for (var id = 0; id < 40; id++)
                viele.Repetition(id, 40);
            // After 40 distinct ids from a pool of 40, index 0 is accepted again because the
            // earliest entries were dropped.
            Assert.False(viele.Repetition(0, 40));
        }

        [Theory]
        [InlineData("de-CH", "Die Strasse ist gross.")]
        [InlineData("de-LI", "Die Strasse ist gross.")]
        [InlineData("de-DE", "Die Straße ist groß.")]
        public void ScharfesSIsWrittenSsOnlyInSwitzerlandAndLiechtenstein(string culture, string expected)
        {
            var before = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            // ScharfesS reads CurrentUICulture, so each case sets it and restores it in finally.
            try { Assert.Equal(expected, ScharfesS.Transform("Die Straße ist groß.")); }
            finally { CultureInfo.CurrentUICulture = before; }
        }

        [Fact]
        public void SemantSatzMakesASentenceOfAPattern()
        {
            var phrases = new Phrases();
            // Semantic types in double brackets become noun phrases and the infinitive becomes
            // third person singular. Braces around a type are dropped, and passing true wraps the
            // sentence in SSML.
            Assert.Equal("Ein menschliches Wesen liest ein Dokument ", phrases.SemantSatz("[[Human]] lesen [[Document]]", false));
            Assert.Equal("ein Lebewesen trinkt eine Flüssigkeit ", phrases.SemantSatz("[[Animate]] trinken [[Beverage]]", false));
            Assert.Equal("eine Institution arbeitet ", phrases.SemantSatz("[[Institution]] arbeiten", false));
            Assert.Equal("eine Institution arbeitet ", phrases.SemantSatz("{[[Institution]]} arbeiten", false));
            Assert.Equal("<speak version='1.0' xmlns='http://www.w3.org/2001/10/synthesis' xml:lang='de-DE'> <prosody rate='medium'>eine Institution arbeitet </prosody> </speak> ", phrases.SemantSatz("[[Institution]] arbeiten", true));
            // A type used twice is replaced in both places by the same phrase, capital letter
            // included.
            Assert.Equal("Ein menschliches Wesen schenkt Ein menschliches Wesen irgend etwas ", phrases.SemantSatz("[[Human]] schenken [[Human]] [[Anything]]", false));
        }
    }
}
