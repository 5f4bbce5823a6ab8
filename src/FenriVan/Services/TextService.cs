/*
 * Loads the intro texts from a JSON file embedded in the app assembly, picking the German file
 * when the UI culture name starts with "de" and the English one otherwise.
 */
using FenriVan.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace FenriVan.Services
{
    public class TextService : ITextService
    {
        public async Task<List<IntroText>> GetIntroTexts()
        {
            string resName = "";

            if (CultureInfo.CurrentUICulture.Name.StartsWith("de"))
            { resName = "Intros.json"; }
            else { resName = "IntrosEn.json"; }


            // An assembly-qualified name has the form "Type, Assembly, Version=…", so the second
            // comma-separated part is the assembly name.
            var assembly = Assembly.Load(new AssemblyName(typeof(TextService).AssemblyQualifiedName.Split(',')[1].Trim())); // FenriVan for Android & UWP et al
            var Projektname = assembly.GetName().Name;
            var stream = assembly.GetManifestResourceStream(Projektname + ".Data." + resName);

            using (var reader = new System.IO.StreamReader(stream))
            {
                var json = await reader.ReadToEndAsync();
                // Template telling Json.NET that the file holds an object with an Intros array.
                var def = new { Intros = new List<IntroText>() };
                return JsonConvert.DeserializeAnonymousType(json, def).Intros;
            }
        }
    }
}
