// Stand-in for Xamarin.Essentials (not served by any registry here): DeviceInfo and AppInfo describe this machine and program; TextToSpeech and Browser write to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Manufacturer => RuntimeInformation.OSDescription;

        public static string Model => Environment.MachineName;

        public static DevicePlatform Platform => new DevicePlatform(new[] { "Linux", "Windows", "OSX" }.FirstOrDefault(p => RuntimeInformation.IsOSPlatform(OSPlatform.Create(p.ToUpperInvariant()))) ?? RuntimeInformation.OSDescription.Split(' ')[0]);

        public static Version Version => Environment.OSVersion.Version;

        public static string VersionString => Version.ToString();

        /// <summary>
        /// Always Desktop here, unlike Xamarin.Essentials, which reports the device's real idiom,
        /// such as Phone or Tablet.
        /// </summary>
        public static DeviceIdiom Idiom => DeviceIdiom.Desktop;
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;

        internal DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public bool Equals(DevicePlatform other) => string.Equals(name, other.name, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => obj is DevicePlatform p && Equals(p);

        public override int GetHashCode() => name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(name);

        public override string ToString() => name ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public readonly struct DeviceIdiom
    {
        readonly string name;

        internal DeviceIdiom(string name) => this.name = name;

        public static DeviceIdiom Desktop { get; } = new DeviceIdiom("Desktop");

        public override string ToString() => name ?? string.Empty;
    }

    public static class AppInfo
    {
        static Assembly Entry => Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly;

        public static string Name => Entry.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? PackageName;

        public static string PackageName => Entry.GetName().Name;

        public static string VersionString => Entry.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? Entry.GetName().Version.ToString();
    }

    public class Locale
    {
        internal Locale(string language, string country, string name, string id)
        {
            Language = language;
            Country = country;
            Name = name;
            Id = id;
        }

        public string Language { get; }

        public string Country { get; }

        public string Name { get; }

        public string Id { get; }
    }

    public class SpeechOptions
    {
        public Locale Locale { get; set; }
    }

    public static class TextToSpeech
    {
        /// <summary>
        /// Returns three fixed locales, whereas Xamarin.Essentials asks the platform speech engine
        /// for its installed ones.
        /// </summary>
        public static Task<IEnumerable<Locale>> GetLocalesAsync() => Task.FromResult<IEnumerable<Locale>>(new[]
        {
            new Locale("en", "US", "English (United States)", "en-US"),
            new Locale("de", "DE", "Deutsch (Deutschland)", "de-DE"),
            new Locale("fr", "FR", "Français (France)", "fr-FR"),
        });

        /// <summary>
        /// Writes the language code and the text to standard output and completes at once, unlike
        /// Xamarin.Essentials, which speaks the text aloud.
        /// </summary>
        public static Task SpeakAsync(string text, SpeechOptions options = default, CancellationToken cancelToken = default)
        {
            Console.Out.WriteLine($"[TTS {options?.Locale?.Language ?? ""}] {text}");
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public static class Browser
    {
        /// <summary>
        /// Only prints the URI and ignores launchMode, whereas Xamarin.Essentials opens a browser.
        /// </summary>
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            Console.Out.WriteLine("[Browser] " + (uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString));
            return Task.CompletedTask;
        }
    }
}
