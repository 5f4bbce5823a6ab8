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
			var xxx = typeof(PCLversion).AssemblyQualifiedName.Split().GetValue(2);
			string vinfo = xxx.ToString().TrimEnd(',');
			return vinfo;
		}

		public static string GetOrCreateGuid()
		{
			Guid g;
			string stringGuid = Settings.DevGuid;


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
			var version = GetVersionInfo().Substring(8);
			var guid1 = GetOrCreateGuid().Substring(0, 14);

			string info = man.Replace(" ", "") + " | " + platform.Replace(" ", "") + " | " + ver + " | " + id;

			return info;
		}
	}
}
