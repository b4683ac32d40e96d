/*
 * Renders the model's items as an HTML table fragment, returned from the SpecificFragment
 * override. A two-row header sits over one row per item, and each item's four list columns are
 * joined with line breaks.
 */
using System.Text;
using RuntimeTemplater.Models;

namespace RuntimeTemplater.Templates;

public class PVetyTemplate : BaseTemplate
{
    private readonly PvetyModel _model;

    public PVetyTemplate(PvetyModel model) : base(model)
    {
        _model = model;
    }

    protected override string SpecificFragment()
    {
        var sb = new StringBuilder();

        sb.Append("<table>");

        sb.Append("<tr class=\"text-center\">");
        // Spanning two rows keeps this cell beside both header rows. The colspan of 4 on the next
        // cell covers exactly the four sub-headers below, and the five widths add up to 100
        // percent.
        sb.Append($"<th rowspan=\"2\" width=\"5%\">{_model.SentenceTitle}</th>");
        sb.Append($"<th colspan=\"4\">{_model.GuideTitle}</th>");
        sb.Append("</tr>");

        sb.Append("<tr class=\"text-center\">");
        sb.Append($"<th width=\"25%\">{_model.PreventionTitle}</th>");
        sb.Append($"<th width=\"25%\">{_model.ReactionTitle}</th>");
        sb.Append($"<th width=\"25%\">{_model.StorageTitle}</th>");
        sb.Append($"<th width=\"20%\">{_model.RemovalTitle}</th>");
        sb.Append("</tr>");

        foreach (var item in _model.PVety)
        {
            sb.Append("<tr>");
            sb.Append($"<td>{item.Name}</td>");
            // Each list becomes one cell with <br> between its entries, so ["a", "b"] gives
            // a<br>b, and an empty list gives an empty cell.
            sb.Append($"<td>{string.Join("<br>", item.Prevention)}</td>");
            sb.Append($"<td>{string.Join("<br>", item.Reaction)}</td>");
            sb.Append($"<td>{string.Join("<br>", item.Storage)}</td>");
            sb.Append($"<td>{string.Join("<br>", item.Removal)}</td>");
            sb.Append("</tr>");
        }

        sb.Append("</table>");

        return sb.ToString();
    }
}
