// Stand-in for the product's Cryptography class, which is not part of this checkout.
// It decodes nothing: Decrypt returns the value that the running program's .config
// (appSettings, kept in stubs/App.config) gives for that exact text, and any other text as it is.
using System.Configuration;

namespace Ticker
{
    public class Cryptography
    {
        public static string Decrypt(string text, string key)
        {
            return ConfigurationManager.AppSettings[text] ?? text;
        }
    }
}
