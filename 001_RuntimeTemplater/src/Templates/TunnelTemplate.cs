/*
 * Builds a two-column HTML table with a title row and one row per entry in Tunnels, showing each
 * entry's Value and Description. The result is returned from the SpecificFragment override.
 */
using System.Text;
using RuntimeTemplater.Models;

namespace RuntimeTemplater.Templates;

public class TunnelTemplate : BaseTemplate
{
    private readonly TunnelModel _model;

    public TunnelTemplate(TunnelModel model) : base(model)
    {
        _model = model;
    }

    protected override string SpecificFragment()
    {
        var sb = new StringBuilder();

        sb.Append("<table>");

        sb.Append("    <tr>");
        sb.Append($"        <th>{_model.CodeTitle}</th>");
        sb.Append($"        <th>{_model.LimitationTitle}</th>");
        sb.Append("    </tr>");

        // An empty Tunnels list leaves only the title row.
        foreach (var item in _model.Tunnels)
        {
            sb.Append("        <tr>");
            sb.Append($"            <td>{item.Value}</td>");
            sb.Append($"            <td>{item.Description}</td>");
            sb.Append("        </tr>");
        }

        sb.Append("</table>");

        return sb.ToString();
    }
}
