/*
 * Cleans field text. Windows line breaks become spaces, and for P6 "640" followed by one word
 * character can optionally be cut to "640", so "640C" becomes "640".
 */
using System.Text.RegularExpressions;

namespace Logic.Processors {
    public static class ZenrenexFieldCleaner {
        private static string Clean(string text) {
            // Null stays null, and only "\r\n" pairs are replaced.
            return text?.Replace("\r\n", " ");
        }

        public static string CleanP6(string text, bool replace640X) {
            string cleaned = Clean(text);
            if (string.IsNullOrEmpty(cleaned) || !replace640X) {
                return cleaned;
            }
            return Regex.Replace(cleaned, @"640\w{1}", "640");
        }
    }
}
