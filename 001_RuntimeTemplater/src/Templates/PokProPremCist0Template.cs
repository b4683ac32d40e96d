/*
 * Renders a PokProPremCist0Model as one table. It has a header row spanning every column, a row of
 * column titles, one row per item and an optional notes row. ViewAll adds a sixth column,
 * NextAllowed, to the titles and to every item row.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    public class PokProPremCist0Template : BaseTemplate
    {
        private readonly PokProPremCist0Model _model;

        public PokProPremCist0Template(PokProPremCist0Model model) : base(model)
        {
            _model = model;
        }

        protected override string SpecificFragment()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table class=\"table table-sm text-center\">");
            // colSpan must equal the number of cells per row so the header and notes rows span the
            // full width: 6 when ViewAll adds NextAllowed, otherwise 5.
            int colSpan = _model.ViewAll ? 6 : 5;
            sb.Append("<tr>");
            sb.Append($"<th class=\"text-center\" colspan=\"{colSpan}\">{_model.Header}</th>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append($"<th>{_model.CodeTitle}</th>");
            sb.Append($"<th>{_model.MinPressTitle}</th>");
            sb.Append($"<th>{_model.TankThicknessTitle}</th>");
            sb.Append($"<th>{_model.PressEquipmentTitle}</th>");
            sb.Append($"<th>{_model.DownSpoutTitle}</th>");
            if (_model.ViewAll)
                sb.Append($"<th>{_model.NextAllowedTitle}</th>");
            sb.Append("</tr>");
            foreach (var row in _model.Items)
            {
                sb.Append("<tr>");
                sb.Append($"<td>{row.Code}</td>");
                sb.Append($"<td>{row.MinPress}</td>");
                sb.Append($"<td>{row.TankThickness}</td>");
                sb.Append($"<td>{row.PressEquipment}</td>");
                sb.Append($"<td>{row.DownSpout}</td>");
                if (_model.ViewAll)
                    sb.Append($"<td>{row.NextAllowed}</td>");
                sb.Append("</tr>");
            }
            // With no notes, this row is left out. Otherwise all notes go into one left-aligned
            // cell spanning colSpan, one paragraph per note, so two notes give one row with two p
            // elements.
            if (_model.Notes.Count > 0)
            {
                sb.Append("<tr>");
                sb.Append($"<td class=\"text-left\" colspan=\"{colSpan}\">");
                foreach (var note in _model.Notes)
                {
                    sb.Append($"<p>{note}</p>");
                }
                sb.Append("</td>");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
    }
}
