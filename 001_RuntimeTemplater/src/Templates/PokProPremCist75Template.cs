/*
 * Builds a single-column HTML table holding the header and, when the model has notes, one row with
 * each note as a paragraph. The result is returned from the SpecificFragment override.
 */
using System.Text;
using RuntimeTemplater.Models;

namespace RuntimeTemplater.Templates;

public class PokProPremCist75Template : BaseTemplate
{
    private readonly PokProPremCist75Model _model;

    public PokProPremCist75Template(PokProPremCist75Model model) : base(model)
    {
        _model = model;
    }

    protected override string SpecificFragment()
    {
        var sb = new StringBuilder();

        sb.Append("<table class=\"table table-sm text-center\">");

        sb.Append("<tr>");
        sb.Append($"<th class=\"text-center\">{_model.Header}</th>");
        sb.Append("</tr>");

        // With no notes, the table contains only the header row.
        if (_model.Notes.Count > 0)
        {
            sb.Append("<tr>");
            sb.Append("<td class=\"text-left\">");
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
