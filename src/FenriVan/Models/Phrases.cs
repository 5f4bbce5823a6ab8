/*
 * Turns a pattern into a spoken-style German sentence. SemantSatz hands the pattern to
 * SemanticMap, and can wrap the result in SSML speak and prosody tags for a text-to-speech engine.
 * SemanticMap reads tokens in order. The first token whose first two characters contain a
 * lowercase letter is conjugated by VerbKonjug. Tokens starting with "[[" are replaced from a
 * small table of semantic types. All other tokens are copied unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace FenriVan.Models
{

	public class Phrases
	{
		public void BeispielSatz(string satz, bool ssml)
		{
			string input = $"<speak version='1.0' xmlns='http://www.w3.org/2001/10/synthesis' xml:lang='de-DE'> " +
				$"<prosody rate='medium'>{satz}</prosody> </speak> ";

			try
			{

			}
			catch (NullReferenceException)
			{

			}
		}



		/// <summary>
		/// With ssml false, only the plain sentence is returned, and the SSML wrapper built above
		/// is thrown away.
		/// </summary>
		public string SemantSatz(string pattern, bool ssml)
		{
			string satz = "<speak version='1.0' xmlns='http://www.w3.org/2001/10/synthesis' xml:lang='de-DE'> <prosody rate='medium'>";
			string sentence = SemanticMap(pattern, " ");
			satz = satz + sentence + "</prosody> </speak> ";

			if (ssml)
			{ return satz; }
			else
			{
				return sentence;
			}
		}

		private string SemanticMap(string pattern, string separator)
		{
			Dictionary<string, string> semtypes = new Dictionary<string, string>
			{
				 { "[[Human]]", "Ein menschliches Wesen" },
				{ "[[Anything]]", "irgend etwas" },

				{ "[[Animate]]", "ein Lebewesen" },
				{ "[[Document]]", "ein Dokument" },
				{ "[[Beverage]]", "eine Flüssigkeit" },
				{ "[[Institution]]", "eine Institution" },
				{ "[[PhysicalObject]]", "ein Objekt" },
				{ "[[Plant]]", "eine Pflanze" }
			};

			string satz = null;
			string val = null;
			string[] results;
			bool verb = true;

			try
			{
				// An empty separator array makes Split break the text on whitespace, and
				// RemoveEmptyEntries drops empty tokens caused by repeated spaces.
				results = pattern.Split(new string[0], StringSplitOptions.RemoveEmptyEntries);

				foreach (string s in results)
				{
					// Surrounding braces are trimmed before the first two characters are taken. A
					// token shorter than two characters after trimming makes Substring throw, and
					// the catch below then returns the error text.
					string delimiter = s.Trim(new char[] { '{', '}' }).Substring(0, 2);

					Match match = Regex.Match(delimiter, "[a-z]");

					if (match.Success)
					{
						// Only the first lowercase token becomes the verb. Later lowercase tokens
						// fall through to default and are copied as they are.
						if (verb)
						{
							delimiter = "verb";
							verb = false;
						}
					}

					switch (delimiter)
					{
						case "verb":
							// lookup of verbs

							string verbOutput = VerbKonjug(s);
							satz = satz + verbOutput;
							break;

						case "[[":
							// look up of semantic match

							if (semtypes.TryGetValue(s.Trim(new char[] { '{', '}' }), out val))
							{
								satz = satz + val;
							}
							else
							{
								satz = satz ?? "";
							}
							break;

						default:

							// just adding static wordings
							satz = satz + s;
							break;
					}

					// Every token, even an unknown semantic type, is followed by a space, so the
					// result ends in a space. Example: "[[Human]] lesen [[Document]]" gives "Ein
					// menschliches Wesen liest ein Dokument ".
					satz += " ";
				}
				return satz;
			}

			catch (Exception ex)
			{
				return ($"Keine gültige semantische Repräsentation! " + ex);
			}
		}

		/// <summary>
		/// Builds the third person singular present form. It checks a small irregular table first,
		/// then the endings in a fixed order. "ten", "nen" and "ern" must be tested before "en",
		/// because those words also end in "en": "arbeiten" gives "arbeitet", while "machen" gives
		/// "macht".
		/// </summary>
		private string VerbKonjug(string infinitiv)
		{
			Dictionary<string, string> irreg = new Dictionary<string, string>();

			irreg.Add("lesen", "liest");
			irreg.Add("werden", "wird");
			irreg.Add("sein", "ist");
			irreg.Add("haben", "hat");
			irreg.Add("sterben", "stirbt");
			irreg.Add("absterben", "stirbt ab");

			int length = infinitiv.Length;
			string output = null;
			string val = null;
			string ending = infinitiv.Substring(length - 2);
			// A word shorter than three characters makes this Substring throw. The exception
			// reaches SemanticMap's catch.
			string ending2 = infinitiv.Substring(length - 3);

			if (irreg.TryGetValue(infinitiv, out val))
			{
				output = val;
			}

			else if (ending2 == "ten")
			{
				output = infinitiv.Substring(0, length - 3) + "tet";
			}
			else if (ending2 == "nen")
			{
				output = infinitiv.Substring(0, length - 3) + "net";
			}
			else if (ending2 == "ern")
			{
				output = infinitiv.Substring(0, length - 3) + "ert";
			}

			else if (ending == "en")
			{
				output = infinitiv.Substring(0, length - 2) + "t";
			}

			else if (ending == "ln")
			{
				// Example: "lächeln" loses "ln" and gains "lt", giving "lächelt".
				output = infinitiv.Substring(0, length - 2) + "lt";
			}

			else
			{
				output = "(Wort unbekannt)";
			}


			return output;
		}
	}
}
