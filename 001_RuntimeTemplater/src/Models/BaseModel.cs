/*
 * Holds the page data that every model shares: encoding, title, and lists of stylesheet and script
 * paths. The CSS and JS directories are static fields, so all instances and derived models read
 * the same pair. AddCss, Css and Js throw until Init has set those directories. Css and Js add
 * default entries the first time they are read while their list is empty.
 */
namespace RuntimeTemplater.Models
{
    public class BaseModel
    {
        private static string? _cssDirPath = null;
        private static string? _jsDirPath = null;

        /// <summary>
        /// Overwrites both static directories for every instance at once. Paths already stored in a
        /// list keep the directory that was current when they were combined.
        /// </summary>
        public static void Init(string cssDirPath, string jsDirPath)
        {
            _cssDirPath = cssDirPath;
            _jsDirPath = jsDirPath;
        }

        public string Encoding { get; set; } = "UTF-8";

        public string Title { get; set; } = "SOLDAREL CZ";

        private readonly List<string> _css = new List<string>();
        private readonly List<string> _js = new List<string>();

        public void AddCss(string cssFileName)
        {
            if (_cssDirPath == null)
            {
                throw new Exception("_cssDirPath is empty, make sure to call Init before using the BaseModel class or any class derived from it.");
            }

            _css.Add(Path.Combine(_cssDirPath, cssFileName));
        }

        public List<string> Css
        {
            get
            {
                if (_cssDirPath == null)
                {
                    throw new Exception("_cssDirPath is empty, make sure to call Init before using the BaseModel class or any class derived from it.");
                }

                // Defaults are added only while the list is empty. If AddCss has already stored an
                // entry, none of these defaults appear. DarkMode is read only at this first fill,
                // so a later change does not affect a list that is already filled.
                if (_css.Count == 0)
                {
                    _css.Add(Path.Combine(_cssDirPath, "bootstrap.min.css"));
                    // The name carries a double quote and a media attribute. When the entry is
                    // written inside a double-quoted attribute value, it closes that value and
                    // adds a print media attribute.
                    _css.Add(Path.Combine(_cssDirPath, "print.css\" media=\"print"));
                    if (TemplateSettings.DarkMode)
                    {
                        _css.Add(Path.Combine(_cssDirPath, "dark.css\" media=\"screen"));
                    }
                }

                return _css;
            }
        }

        public List<string> Js
        {
            get
            {
                if (_jsDirPath == null)
                {
                    throw new Exception("_jsDirPath is empty, make sure to call Init before using the BaseModel class or any class derived from it.");
                }

                if (_js.Count == 0)
                {
                    _js.Add(Path.Combine(_jsDirPath, "bootstrap.min.js"));
                }

                return _js;
            }
        }
    }
}
