/*
 * Renders an error page whose body is one red alert box with ErrorTitle in bold, a line break,
 * then ErrorMessage, inside the BaseTemplate skeleton; it adds no styles.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Template for error rendering.
    /// </summary>
    public class ErrorTemplate : BaseTemplate
    {
        private readonly ErrorModel _model;

        public ErrorTemplate(ErrorModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// Error HTML layout.
        /// </summary>
        protected override string SpecificFragment()
        {
            StringBuilder html = new();

            html.Append(@$"<div class=""alert alert-danger"">");
            html.Append(@$"    <strong>{_model.ErrorTitle}</strong><br>{_model.ErrorMessage}");
            html.Append(@$"</div>");

            return html.ToString();
        }
    }
}
