/*
 * Helpers that describe the current device as one string, in two formats. The second format also
 * includes the assembly version.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using FenriVan.Helpers;
using Xamarin.Essentials;

namespace FenriVan.Helpers

{
	internal class Utils
	{
		/// <summary>
		/// A static flag that any code can read or set. No code in this class uses it.
		/// </summary>
		public static bool DeviceOrient { get; set; }

		public static string GetDeviceInfos()
		{
			var platform = DeviceInfo.Platform;
			var model = DeviceInfo.Model;
			var ver = DeviceInfo.VersionString;
			var man = DeviceInfo.Manufacturer;
			var id = DeviceInfo.Idiom;
			// Format: "manufacturer, model, platform, version (idiom)".
			string info = man + ", " + model + ", " + platform.ToString() + ", " + ver + " " + "(" + id.ToString() + ")";

			return info;
		}



		// Infos über Device
		public static string GetDeviceInfos2()
		{
			var version = PCLversion.GetVersionInfo().ToString();
			var platform = DeviceInfo.Platform;
			var model = DeviceInfo.Model;
			var man = DeviceInfo.Manufacturer;
			var ver = DeviceInfo.VersionString;
			var id = DeviceInfo.Idiom;

			string modelcut;
			// The model is cut to its first 7 characters to keep the semicolon-separated string
			// short. Shorter models are used in full.
			if (model.Length > 7)
			{
				modelcut = model.Substring(0, 7);
			}
			else { modelcut = model; }

			// Format: "manufacturer platform;model;osversion;idiom;Version=...". The last part
			// comes from PCLversion.GetVersionInfo.
			string info = man + " " + platform.ToString() + ";" + modelcut + ";" + ver + ";" + id.ToString() + ";" + version;

			return info;
		}
	}

}
