/*
 * For Swiss or Liechtenstein German UI cultures, replaces every "ß" with "ss". Text for any other
 * culture is returned unchanged.
 */
using FenriVan.Helpers;
using System;
using System.Globalization;

namespace FenriVan.Helpers
{
	public static class ScharfesS
	{
		public static string Transform(string de_satz)
		{

			string se_satz;
			if (CultureInfo.CurrentUICulture.Name == "de-CH" || CultureInfo.CurrentUICulture.Name == "de-LI")
			{
				se_satz = de_satz.Replace("ß", "ss");
			}
			else
			{
				se_satz = de_satz;
			}
			return se_satz;
		}
	}
}
