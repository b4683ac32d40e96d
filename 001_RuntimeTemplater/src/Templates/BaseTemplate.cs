/*
 * Wraps the body produced by a derived template in a complete HTML page built from a BaseModel.
 * Transform writes the head from the model's Encoding, Title, Css and Js values, puts
 * StylesFragment output inside a style element, and puts SpecificFragment output inside a
 * container-fluid div in the body. Derived classes override the two virtual fragments and may
 * clear _addHtmlHeader in their constructor to get the fragment alone.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Base template with shared HTML skeleton.
    /// </summary>
    public class BaseTemplate : IRuntimeTemplate
    {
        private readonly BaseModel _model;
        /// <summary>
        /// Transform reads this at call time, so a derived constructor can clear it after the base
        /// constructor has run.
        /// </summary>
        protected bool _addHtmlHeader = true;

        public BaseTemplate(BaseModel model)
        {
            _model = model;
        }

        /// <summary>
        /// Specific content of the template.
        /// </summary>
        protected virtual string SpecificFragment()
        {
            return string.Empty;
        }

        /// <summary>
        /// Specific template styles.
        /// </summary>
        protected virtual string StylesFragment()
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds the HTML structure.
        /// </summary>
        public string Transform()
        {
            // Without the skeleton StylesFragment is never called, so any styles a derived class
            // returns are dropped.
            if (!_addHtmlHeader)
            {
                return SpecificFragment();
            }

            StringBuilder html = new();

            html.Append($@"<html>");
            html.Append($@"<head>");
            html.Append($@"<meta charset=""{_model.Encoding}"">");
            html.Append($@"<meta name=""viewport"" content=""width=device-width,initial-scale=1.0,user-scalable=no,minimum-scale=1.0, maximum-scale=1.0"" />");
            html.Append($@"<meta http-equiv=""X-UA-Compatible"" content=""IE=edge"" />");

            html.Append($@"<title>{_model.Title}</title>");

            // Stylesheet links come before scripts, each in list order; an empty list writes
            // nothing.
            foreach (string css in _model.Css)
            {
                html.Append($@"<link rel=""stylesheet"" href=""{css}"">");
            }

            foreach (string js in _model.Js)
            {
                html.Append($@"<script src=""{js}""></script>");
            }

            // The style element is written even when StylesFragment returns the default empty
            // string.
            html.Append($@"<style type=""text/css"">");

            html.Append(StylesFragment());

            html.Append($@"</style>");

            html.Append($@"</head>");

            html.Append($@"<body>");
            html.Append($@"<div class=""container-fluid"">");
            html.Append($@"<br>");
            html.Append(SpecificFragment());
            html.Append($@"<br>");
            html.Append($@"</div>");
            html.Append($@"</body>");

            html.Append($@"</html>");

            return html.ToString();
        }
    }
}
