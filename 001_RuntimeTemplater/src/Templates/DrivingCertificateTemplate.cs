/*
 * Renders a certificate page whose body is an optional centered paragraph followed by a centered
 * image, placed into the skeleton that BaseTemplate.Transform builds.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Template for certificate showing.
    /// </summary>
    public class DrivingCertificateTemplate : BaseTemplate
    {
        private readonly DrivingCertificateModel _model;

        public DrivingCertificateTemplate(DrivingCertificateModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// Builds the specific fragment.
        /// </summary>
        protected override string SpecificFragment()
        {
            StringBuilder html = new();

            // Preset text if available.
            if (!string.IsNullOrEmpty(_model.Text))
            {
                // A null or empty Text drops the paragraph; the image block is written in either
                // case.
                html.Append($@"<p class=""text-center"">{_model.Text}</p>");
            }

            // Certificate image.
            html.Append($@"<div class=""text-center"">");
            html.Append($@"<img src=""{_model.ImagePath}""/>");
            html.Append($@"</div>");

            return html.ToString();
        }
    }
}
