/*
 * Builds a nine-column HTML table in which items that share an Un value collapse into a single
 * row, followed by up to two full-width note rows. The result is returned from the
 * SpecificFragment override.
 */
using System.Linq;
using System.Text;
using RuntimeTemplater.Models;

namespace RuntimeTemplater.Templates;

public class PokProPremCist23Template : BaseTemplate
{
    private readonly PokProPremCist23Model _model;

    public PokProPremCist23Template(PokProPremCist23Model model) : base(model)
    {
        _model = model;
    }

    protected override string SpecificFragment()
    {
        var sb = new StringBuilder();
        
        sb.Append("<table class=\"table table-sm text-center\">");

        sb.Append("<tr>");
        // The colspan of 9 matches the nine column headers, the nine data cells per row and the
        // note rows below.
        sb.Append($"<th colspan=\"9\">{_model.Header}</th>");
        sb.Append("</tr>");


        sb.Append("<tr>");
        sb.Append($"<th>{_model.UnTitle}</th>");
        sb.Append($"<th>{_model.MatterTitle}</th>");
        sb.Append($"<th>{_model.MinPressTitle}</th>");
        sb.Append($"<th>{_model.MinSizeTitle}</th>");
        sb.Append($"<th>{_model.DownSpoutTitle}</th>");
        sb.Append($"<th>{_model.PressRequestTitle}</th>");
        sb.Append($"<th>{_model.FillingLimitTitle}</th>");
        sb.Append($"<th>{_model.ControlledTempTitle}</th>");
        sb.Append($"<th>{_model.CriticalTempTitle}</th>");
        sb.Append("</tr>");

        // GroupBy keeps keys in the order they first appear and keeps items in their original
        // order within each group. Items with Un values A, B, A therefore yield a row for A, then
        // a row for B.
        var groups = _model.Items
            .GroupBy(item => item.Un);

        foreach (var group in groups)
        {
            // Every group holds at least one item, so FirstOrDefault never returns null here. All
            // columns except the matter come from this first item only.
            var tmp = group.FirstOrDefault();
            // Each item's Matter is wrapped in its own paragraph and the results are concatenated,
            // so the A group above lists both of its matters in one cell.
            var mats = string.Join(string.Empty, group.Select(item => 
                "<p>" + item.Matter + "</p>"
            ));
            
            
            sb.Append("<tr>");
            sb.Append($"<td>{tmp!.Un}</td>");
            sb.Append($"<td class=\"text-left\">{mats}</td>");
            sb.Append($"<td>{tmp!.MinPress}</td>");
            sb.Append($"<td>{tmp!.MinSize}</td>");
            sb.Append($"<td>{tmp!.DownSpout}</td>");
            sb.Append($"<td>{tmp!.PressRequest}</td>");
            sb.Append($"<td>{tmp!.FillingLimit}</td>");
            sb.Append($"<td>{tmp!.ControlledTemp}</td>");
            sb.Append($"<td>{tmp!.CriticalTemp}</td>");
            sb.Append("</tr>");
        }

        // Each note list produces a row only when it is non-empty, with every note as its own
        // paragraph; Notes1 always precedes Notes2.
        if (_model.Notes1.Count > 0)
        {
            sb.Append("<tr>");
            sb.Append("<td class=\"text-left\" colspan=\"9\">");
            foreach (var note in _model.Notes1)
            {
                sb.Append($"<p>{note}</p>");
            }
            sb.Append("</td>");
            sb.Append("</tr>");
        }
        
        if (_model.Notes2.Count > 0)
        {
            sb.Append("<tr>");
            sb.Append("<td class=\"text-left\" colspan=\"9\">");
            foreach (var note in _model.Notes2)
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
