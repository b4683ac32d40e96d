/*
 * Builds the printed safety-mark text. The first mark is followed by the rest in parentheses. A
 * "none" marker prints the class. Class 1, or an empty result, prints the classification code
 * instead.
 */
namespace Logic.Reports {
    public static class SignPrint {
        public static string GetSignsForPrint(string znacky, string trida, string klasifikacniKod) {
            if (znacky != null && Processors.Regexes.SafetyMarksNone.IsMatch(znacky)) {
                return trida;
            }

            string signs = "";

            string[] items = Logic.Helpers.Splitter.GetP5Items(znacky);
            // Marks after the first keep "7E" as it is. Others are adjusted against themselves, so
            // a mark starting with "7" becomes "7" and "9A" becomes "9".
            for(int i = 1; i < items.Length; i++) {
                string item = items[i];
                if (!item.Equals("7E")) {
                    item = AdjustSign(item, item);
                }
                signs += (signs.Equals("") ? "" : ";") + item;
            }

            string first = items[0];
            // The first mark is adjusted against the class. For example, marks "3;6.1" with class
            // "3" print as "3 (6.1)".
            first = AdjustSign(first, trida);
            signs = first + (items.Length > 1 ? " (" + signs + ")" : "");

            if (trida.Equals("1") || signs.Equals("")) {
                signs = GetClassificationCodeForPrint(znacky, trida, klasifikacniKod);
            }

            return signs;
        }

        private static string AdjustSign(string znacka, string trida) {
            if(!trida.StartsWith("7")) {
                if (znacka.Equals("9A")) {
                    return "9";
                }
                return znacka;
            } else {
                return "7";
            }
        }

        /// <summary>
        /// Class 1 prints the code with the extra marks on a new line. For example, "1.1D" with
        /// marks 1 and 8 prints "1.1D", then "(8)". Other classes print the code unchanged.
        /// </summary>
        public static string GetClassificationCodeForPrint(string znacky, string trida, string klasifikacniKod) {
            string cleaned = klasifikacniKod;
            if (trida.Equals("1")) {
                string[] items = Logic.Helpers.Splitter.GetP5Items(znacky);
                string signs = "";
                for (int i = 1; i < items.Length; i++) {
                    signs += (signs.Equals("") ? "" : "; ") + items[i];
                }
                return klasifikacniKod + (signs.Equals("") ? "" : "\r\n(" + signs + ")");
            }
            return cleaned;
        }
    }
}
