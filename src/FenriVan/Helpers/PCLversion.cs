/*
 * Builds identity strings for the running app. One is the version taken from the assembly name.
 * Another is a per-install id that is created once and then kept in Settings. The third is a short
 * device description joined with " | ".
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Essentials;

namespace FenriVan.Helpers
{
	public class PCLversion
	{
		public static string GetVersionInfo()
		{
			// The assembly-qualified name reads "type, assembly, Version=..., Culture=..., ...".
			// Splitting on whitespace makes the third token the "Version=..." entry, and TrimEnd
			// removes its trailing comma.
			string vinfo = typeof(PCLversion).AssemblyQualifiedName.Split()[2].TrimEnd(',');
			return vinfo;
		}

		public static string GetOrCreateGuid()
		{
			Guid g;
			string stringGuid = Settings.DevGuid;


			// An empty or missing value means no id has been stored yet. A new GUID is then saved
			// and read back, so every later call returns the same stored string.
			if (string.IsNullOrWhiteSpace(stringGuid))

			{
				g = Guid.NewGuid();
				Settings.DevGuid = g.ToString();
				stringGuid = Settings.DevGuid;
			}
			return stringGuid;
		}



		// Infos über Device
		public static string GetDeviceInfos2()
		{
			var man = DeviceInfo.Manufacturer;
			var platform = DeviceInfo.Platform.ToString();
			var ver = DeviceInfo.VersionString;
			var id = DeviceInfo.Idiom.ToString();
			var guid1 = GetOrCreateGuid().Substring(0, 14);

			// Spaces are removed from the manufacturer and platform only; the OS version and idiom
			// are used as they come.
			string info = man.Replace(" ", "") + " | " + platform.Replace(" ", "") + " | " + ver + " | " + id;

			return info;
		}
	}
}
