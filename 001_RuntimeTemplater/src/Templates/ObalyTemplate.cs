using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Builds the packaging card: the header, then the image beside two bold name lines, then two
    /// item lists. The ZENRENEX text follows outside the card.
    /// </summary>
    public class ObalyTemplate : BaseTemplate
    {
        private readonly ObalyModel _model;

        public ObalyTemplate(ObalyModel model) : base(model)
        {
            _model = model;
        }

        protected override string SpecificFragment()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"card\">");
            sb.Append("<div class=\"card-header\">");
            sb.Append($"{_model.Header}");
            sb.Append("</div>");
            sb.Append("<div class=\"card-body\">");
            // clearfix contains the floated image, so the item paragraphs start below it rather
            // than wrapping around it.
            sb.Append("<div class=\"clearfix\">");
            sb.Append($"<img src=\"{_model.NameImage}\" class=\"float-left\">");
            sb.Append("<p>");
            sb.Append($"<strong>{_model.NameTop}</strong><br>");
            sb.Append($"<strong>{_model.NameBottom}</strong>");
            sb.Append("</p>");
            sb.Append("</div>");
            sb.Append("<p>");
            // Every item, including the last, is followed by a <br>. An empty list leaves an empty
            // paragraph.
            foreach (string item in _model.ItemsTop)
                sb.Append($"{item}<br>");
            sb.Append("</p>");
            sb.Append("<p>");
            foreach (string item in _model.ItemsBottom)
                sb.Append($"{item}<br>");
            sb.Append("</p>");
            sb.Append("</div>");
            sb.Append("</div>");
            sb.Append("<br>");
            // ZenrenexText is appended as-is, after the card's closing tags.
            sb.Append(_model.ZenrenexText);

            return sb.ToString();
        }
    }
}
