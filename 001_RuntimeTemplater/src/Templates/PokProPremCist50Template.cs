/*
 * Builds a six-column HTML table with one row per item and an optional full-width notes row,
 * returned from the SpecificFragment override. The pressure column shows either a templated text
 * or four stacked values, depending on the length of MinPressM.
 */
using System.Text;
using RuntimeTemplater.Models;

namespace RuntimeTemplater.Templates;

public class PokProPremCist50Template : BaseTemplate
{
    private readonly PokProPremCist50Model _model;

    public PokProPremCist50Template(PokProPremCist50Model model) : base(model)
    {
        _model = model;
    }

    protected override string SpecificFragment()
    {
        var sb = new StringBuilder();

        sb.Append("<table class=\"table table-sm text-center\">");

        sb.Append("<tr>");
        sb.Append($"<th class=\"text-center\" colspan=\"6\">{_model.Header}</th>");
        sb.Append("</tr>");


        sb.Append("<tr>");
        sb.Append($"<th>{_model.UnTitle}</th>");
        sb.Append($"<th>{_model.MatterTitle}</th>");
        sb.Append($"<th>{_model.MaxPressTitle}</th>");
        sb.Append($"<th>{_model.UnderSlotTitle}</th>");
        sb.Append($"<th>{_model.PressEquipmentTitle}</th>");
        sb.Append($"<th>{_model.MaxFillingTitle}</th>");
        sb.Append("</tr>");


        foreach (var item in _model.Items)
        {
            sb.Append("<tr>");
            sb.Append($"<td>{item.Un}</td>");
            sb.Append($"<td class=\"text-left\">{item.Text}</td>");

            // A null MinPressM makes the null-conditional comparison false, so the else branch
            // runs. Otherwise a value of five or more characters, such as "12345", picks the
            // templated text, while "12" picks the stacked values.
            if (item.MinPressM?.Length > 4)
            {
                // Every "{0}" in MaxPressLinkTitle is replaced by MinPressM; a null title leaves
                // the cell empty.
                var tmp = _model.MaxPressLinkTitle?.Replace("{0}", item.MinPressM);
                sb.Append($"<td>{tmp}</td>");
            }
            else
            {
                sb.Append($"<td>{item.MinPressM}<br>{item.MinPressV}<br>{item.MinPressSs}<br>{item.MinPressI}</td>");
            }

            sb.Append($"<td>{item.UnderSlot}</td>");
            sb.Append($"<td>{item.PressEquipment}</td>");
            sb.Append($"<td>{item.MaxFilling}</td>");
            sb.Append("</tr>");
        }

        // The colspan of 6 matches the six header columns.
        if (_model.Notes.Count > 0)
        {
            sb.Append("<tr>");
            sb.Append("<td class=\"text-left\" colspan=\"6\">");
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
