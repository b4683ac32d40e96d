/*
 * Builds a seven-column HTML table with three header rows and one row per item, then places the
 * model's AssList in a div below it. The result is returned from the SpecificFragment override.
 */
using System.Text;
using RuntimeTemplater.Models;

namespace RuntimeTemplater.Templates;

public class StandardKapalinaTemplate : BaseTemplate
{
    private readonly StandardKapalinaModel _model;

    public StandardKapalinaTemplate(StandardKapalinaModel model) : base(model)
    {
        _model = model;
    }

    protected override string SpecificFragment()
    {
        var sb = new StringBuilder();

        sb.Append("<table>");

        // Only this first header row comes from the model; the second and third rows are fixed
        // literal text that does not change with the model's content.
        sb.Append("    <tr>");
        sb.Append($"        <th class=\"text-center\">{_model.UnTitle}</th>");
        sb.Append($"        <th class=\"text-center\">{_model.NameTitle}</th>");
        sb.Append($"        <th class=\"text-center\">{_model.DescTitle}</th>");
        sb.Append($"        <th class=\"text-center\">{_model.ClassTitle}</th>");
        sb.Append($"        <th class=\"text-center\">{_model.ClassCodeTitle}</th>");
        sb.Append($"        <th class=\"text-center\">{_model.CaseClassTitle}</th>");
        sb.Append($"        <th class=\"text-center\">{_model.SolidTitle}</th>");
        sb.Append("    </tr>");
        // Every header row and item row has exactly seven cells, so a new column has to be added
        // to all three header rows and to the item row together to keep the columns aligned.
        sb.Append("    <tr>");
        sb.Append("        <th class=\"text-center\"></th>");
        sb.Append("        <th class=\"text-center\">3.1.2</th>");
        sb.Append("        <th class=\"text-center\">3.1.2</th>");
        sb.Append("        <th class=\"text-center\">2.2</th>");
        sb.Append("        <th class=\"text-center\">2.2</th>");
        sb.Append("        <th class=\"text-center\">2.1.1.3</th>");
        sb.Append("        <th class=\"text-center\"></th>");
        sb.Append("    </tr>");
        sb.Append("    <tr>");
        sb.Append("        <th class=\"text-center\">(1)</th>");
        sb.Append("        <th class=\"text-center\">(2a)</th>");
        sb.Append("        <th class=\"text-center\">(2b)</th>");
        sb.Append("        <th class=\"text-center\">(3a)</th>");
        sb.Append("        <th class=\"text-center\">(3b)</th>");
        sb.Append("        <th class=\"text-center\">(4)</th>");
        sb.Append("        <th class=\"text-center\">(5)</th>");
        sb.Append("    </tr>");
        // Writes one row per item in the model's order; every cell except Name is centred.
        foreach (var item in _model.Items)
        {
            sb.Append("    <tr>");
            sb.Append($"        <td class=\"text-center\">{item.Un}</td>");
            sb.Append($"        <td>{item.Name}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Desc}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Class}</td>");
            sb.Append($"        <td class=\"text-center\">{item.ClassCode}</td>");
            sb.Append($"        <td class=\"text-center\">{item.CaseClass}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Solid}</td>");
            sb.Append("    </tr>");
        }
        
        sb.Append("</table>");
        sb.Append("<br>");
        // AssList is written verbatim after the table and a line break, even when the item list is
        // empty.
        sb.Append($"<div>{_model.AssList}</div>");

        return sb.ToString();
    }
}
