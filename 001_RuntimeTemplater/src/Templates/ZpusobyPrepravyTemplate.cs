/*
 * Renders a heading, then either a bulleted list of the model's WaysOfTransport or, when that list
 * is empty, a single paragraph with the None text.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    public class ZpusobyPrepravyTemplate : BaseTemplate
    {
        private readonly ZpusobyPrepravyModel _model;

        public ZpusobyPrepravyTemplate(ZpusobyPrepravyModel model) : base(model)
        {
            _model = model;
        }

        protected override string SpecificFragment()
        {
            StringBuilder contentBuilder = new StringBuilder();

            contentBuilder.Append($"<h3>{_model.Heading}</h3>");
            // The list element is written only when there is at least one entry, so an empty list
            // never yields an empty bulleted list.
            if (_model.WaysOfTransport.Count > 0)
            {
                contentBuilder.Append("<ul>");
                foreach (string way in _model.WaysOfTransport)
                {
                    contentBuilder.Append($"<li>{way}</li>");
                }
                contentBuilder.Append("</ul>");
            }
            else
            {
                contentBuilder.Append($"<p>{_model.None}</p>");
            }
            return contentBuilder.ToString();
        }
    }
}
