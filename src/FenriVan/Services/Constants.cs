/*
 * Static connection settings for the lexicon REST service. It holds a search base address for all
 * devices, a second one for other Android devices, and a user name and password.
 */
namespace FenriVan.Data
{
    public static class Constants
    {
        //Production
        //Alle Devices
        public static string RestUrlLex = "https://wordbook.example/api/v2/lex/suche/";

        //andere Androids
        public static string AndroidOldUrlLex = "http://wordbook.example/api/v2/lex/suche/";

        //auth....
        public static string UsernameLex = "???";
        public static string PasswordLex = "???";
    }
}
