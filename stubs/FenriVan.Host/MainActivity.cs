// Stand-in for FenriVan's Android head (MainActivity): the host's part and no more, on the console platform.
// FENRIVAN_LEXURL, when set, points the app at the lexicon server on this machine.
using System;
using FenriVan.Data;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Console;

namespace FenriVan.Droid
{
    public class MainActivity : FormsApplicationActivity
    {
        protected override void OnCreate()
        {
            Forms.Init();
            var url = Environment.GetEnvironmentVariable("FENRIVAN_LEXURL");
            if (!string.IsNullOrEmpty(url))
                Constants.RestUrlLex = Constants.AndroidOldUrlLex = url;
            LoadApplication(new App());
        }

        static void Main() => new MainActivity().Run();
    }
}
