/*
 * Expands German dictionary abbreviations in a sentence. The text is split on whitespace, and each
 * word that exactly matches a key in the fixed table is swapped for its long form.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenriVan.Helpers
{
	public static class TextClean
	{
		/// <summary>
		/// Keys must match a whole whitespace-separated token, case-sensitively and including any
		/// punctuation. So "etw." matches, but "etw.," or "Etw." do not.
		/// </summary>
		static readonly Dictionary<string, string> tmap = new Dictionary<string, string>
		{
			 { "etw.", "etwas" },
			 { "jmd.", "jemand" },
			 { "jem.","jemand"},
			 { "od.", "oder"},
			{ "jmdm.", "jemandem" },
			{ "jmdm", "jemandem" },
			 { "jmdn", "jemanden" },
			{ "jmdn./", "jemanden oder" },
			{ "jmd./", "jemand oder" },
			{ "megabyte", "megabytes" },
			{ "z.B.", "zum Beispiel" },
			{ "jmds","jemanden"},
			{ "jmds.","jemanden"},
		};
		public static string GetSatz(string osatz)
		{
			string satz=null;

			// Example: "etw. od. jmdn" becomes "etwas oder jemanden ", because a space is appended
			// after every token. An empty input gives " ", and a null input throws.
			foreach (string to in osatz.Split())
			{
				satz = satz + (Get(to) ?? to) + " ";
			}

			return satz;
		}

		public static string Get(string abk)
		{
		
			if (tmap.TryGetValue(abk, out string result))
			{
				return result;
			}
			return null;
		}

	}
}
