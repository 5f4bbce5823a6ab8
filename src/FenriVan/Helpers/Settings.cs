/*
 * Typed wrappers around Xamarin.Essentials Preferences. Each property reads and writes one key of
 * the same name and has a fixed default. The values persist across launches, and setting a
 * property writes it at once.
 */
using FenriVan;
using Xamarin.Essentials;

namespace FenriVan.Helpers
{
	public static class Settings
	{
		/// <summary>
		/// The default is an empty string, which PCLversion.GetOrCreateGuid treats as "no id yet"
		/// and replaces with a new GUID.
		/// </summary>
		public static string DevGuid
		{
			get => Preferences.Get("DevGuid", string.Empty);
			set => Preferences.Set("DevGuid", value);
		}


		public static bool FirstTime
		{
			// The default true means the flag reads true until some code explicitly stores false.
			get => Preferences.Get("FirstTime", true);
			set => Preferences.Set("FirstTime", value);
		}

		public static string FeatAnzeige
		{
			get => Preferences.Get("FeatAnzeige", "default");
			set => Preferences.Set("FeatAnzeige", value);
		}
		public static int MyFontSize
		{
			get => Preferences.Get("MyFontSize", 2);
			set => Preferences.Set("MyFontSize", value);
		}


		public static bool Fontsize
		{
			get => Preferences.Get("Fontsize", true);
			set => Preferences.Set("Fontsize", value);
		}

		public static bool VisIntro
		{
			get => Preferences.Get("VisIntro", true);
			set => Preferences.Set("VisIntro", value);
		}



		public static string AuswahlString
		{

			// The default is a fixed 16-character string of 0s and 1s. It is returned as text, and
			// any meaning of its positions is up to the callers.
			get => Preferences.Get("AuswahlString", "0011001000111010");
			set => Preferences.Set("AuswahlString", value);
		}

		public static string UserdefAuswahl
		{
			// This default is also a 16-character 0/1 string, with a different pattern from
			// AuswahlString.
			get => Preferences.Get("UserdefAuswahl", "0011001100000000");
			set => Preferences.Set("UserdefAuswahl", value);
		}

		public static bool ItemAudio
		{
			get => Preferences.Get("ItemAudio", true);
			set => Preferences.Set("ItemAudio", value);
		}
	}
}
