/*
 * Fetches lexicon items for a search term over HTTP and turns the JSON reply into a list. The
 * constructor builds one HttpClient, caps its response buffer, asks for JSON and adds User-Agent
 * values chosen by platform. RefreshDataAsync then reuses that client for every search, picks the
 * base URL by Android version, and stores the parsed result in Items before returning it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using FenriVan.Models;
using Newtonsoft.Json;
using System.Threading.Tasks;
using FenriVan.Data;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace FenriVan.Services
{
    public class LexRestService : ILexRestService
    {

        HttpClient httpclient;
        public List<LexItem> Items { get; private set; }
        string kversion = "TODO...";

        public LexRestService()
        {

            // Android sieht säbsch aus,  mit <8 und <7.1 Fallunterscheidungen...
            if (DeviceInfo.Platform == DevicePlatform.Android & DeviceInfo.Version.Major < 8)
            {
                // Reads the first three characters of the version string as a number: "7.0" gives
                // 7.0, which is below 7.1, while "7.1.2" gives 7.1 and takes the else branch.
                if ((float)Convert.ToDecimal(DeviceInfo.VersionString.Substring(0, 3), CultureInfo.InvariantCulture) < 7.1)
                {
                    // für Android ohne TÜV... 
                    var httpClientHandlerA = new HttpClientHandler();
                    httpclient = new HttpClient(httpClientHandlerA);

                }
                else
                {
                    httpclient = new HttpClient(new HttpClientHandler());
                }
            }
            else
            {
                var httpClientHandler = new HttpClientHandler();
                httpclient = new HttpClient(httpClientHandler);
            }

            // A buffered response larger than 256000 bytes makes the request fail instead of being
            // read.
            httpclient.MaxResponseContentBufferSize = 256000;
            httpclient.DefaultRequestHeaders.Add("Accept", "application/json");

            // Each platform block ends in return, so only one set of User-Agent values is added,
            // and each Add appends another value to the header rather than replacing the earlier
            // one.
            if (Device.RuntimePlatform == "UWP")
            {
                httpclient.DefaultRequestHeaders.Add("User-Agent", "UWP " + Device.Idiom.ToString());
                httpclient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/vnd.github.v3+json"));
                httpclient.DefaultRequestHeaders.Add("User-Agent", " " + kversion);
                return;
            }

            if (Device.RuntimePlatform == "iOS")
            {
                httpclient.DefaultRequestHeaders.Add("User-Agent", "iOS " + Device.Idiom.ToString());
                httpclient.DefaultRequestHeaders.Add("User-Agent", " " + DeviceInfo.Manufacturer);
                httpclient.DefaultRequestHeaders.Add("User-Agent", " " + kversion);
                return;
            }

            if (Device.RuntimePlatform == "Android")
            {
                httpclient.DefaultRequestHeaders.Add("User-Agent", "Android " + Device.Idiom.ToString());
                httpclient.DefaultRequestHeaders.Add("User-Agent", " " + DeviceInfo.Manufacturer);
                httpclient.DefaultRequestHeaders.Add("User-Agent", " " + kversion);

            }
        }

        public async Task<List<LexItem>> RefreshDataAsync(string suchbegriff)
        {
            // Reset first so that a failed status code returns an empty list rather than the
            // previous search's items.
            Items = new List<LexItem>();

            string auswahl;
            // Android major version 7 or lower uses the older URL; a term "haus" becomes the
            // chosen base URL plus "haus/".
            if (DeviceInfo.Platform == DevicePlatform.Android && DeviceInfo.Version.Major <= 7) { auswahl = Constants.AndroidOldUrlLex + suchbegriff + "/"; }
            else
            { auswahl = Constants.RestUrlLex + suchbegriff + "/"; }

            var response = await httpclient.GetAsync(auswahl, HttpCompletionOption.ResponseContentRead);

            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                Items = JsonConvert.DeserializeObject<List<LexItem>>(content);
            }

            return Items;

        }
    }

}
