/*
 * Produces a compatibility grid from nested row data, followed by four coloured legend boxes and
 * four numbered footnotes. It also supplies CSS whose cell classes the grid's Description values
 * can name. Both fragments come through overrides of the base template.
 */
using System.Text;
using RuntimeTemplater.Models;

namespace RuntimeTemplater.Templates;

public class SpolNaklTableTemplate : BaseTemplate
{
    private readonly SpolNaklTableModel _model;

    public SpolNaklTableTemplate(SpolNaklTableModel model) : base(model)
    {
        _model = model;
    }

    /// <summary>
    /// The four cell classes take effect only when a cell's Description holds one of these names
    /// exactly, because Description is written as the cell's class attribute.
    /// </summary>
    protected override string StylesFragment()
    {
        return @"
                img {
                        height: 38px;
                        float: center;
                }
                .cellAllowed {
                        background-color: #c3e6cb; 
                        color: #155724;
                        text-align: center;
                }
                .cellConditional{
                        background-color: #ffeeba; 
                        color: #856404;
                        text-align: center;
                }
                .cellDenied{
                        background-color: #f5c6cb; 
                        color: #721c24;
                        text-align: center;
                }
                .cellProhibited{
                        background-color: #d6d8db; 
                        color: #383d41;
                        text-align: center;
                }";
    }

    protected override string SpecificFragment()
    {
        var sb = new StringBuilder();

        sb.Append("<table>");
        // Each outer element becomes a table row and each inner element a cell, so rows may differ
        // in cell count. An empty outer sequence yields an empty table.
        foreach (var cell in _model.CompatibilityTableData)
        {
            sb.Append("<tr>");

            foreach (var item in cell)
            {
                sb.Append($"<td class=\"{item.Description}\">{item.Value}</td>");
            }

            sb.Append("</tr>");
        }

        sb.Append("</table>");

        sb.Append("<br>");

        // The legend boxes are always written in this fixed order, whatever the grid contains:
        // allowed, deny, undecided, transport deny.
        sb.Append($"<div class=\"alert alert-success\" role=\"alert\">{_model.LegendAllowedTitle}</div>");
        sb.Append($"<div class=\"alert alert-danger\" role=\"alert\">{_model.LegendDenyTitle}</div>");
        sb.Append($"<div class=\"alert alert-warning\" role=\"alert\">{_model.LegendUndecidedTitle}</div>");
        sb.Append($"<div class=\"alert alert-secondary\" role=\"alert\">{_model.LegendTransportDenyTitle}</div>");

        // The numeric prefixes are literals, so each Zenrenex property stays tied to its number
        // whatever its text says.
        sb.Append($"<p><i>1 - {_model.Zenrenex1}</i></p>");
        sb.Append($"<p><i>2 - {_model.Zenrenex2}</i></p>");
        sb.Append($"<p><i>3 - {_model.Zenrenex3}</i></p>");
        sb.Append($"<p><i>4 - {_model.Zenrenex4}</i></p>");


        return sb.ToString();
    }
}
