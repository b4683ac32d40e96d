/*
 * Turns a VynMnozModel into table markup through BaseTemplate's SpecificFragment override. Unlike
 * the other templates shown, its constructor also sets the inherited _addHtmlHeader flag to false.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Renders the exempted-quantity table: one header row and one data row, followed by
    /// ZenrenexContent.
    /// </summary>
    public class VynMnozTemplate : BaseTemplate
    {
        private readonly VynMnozModel _model;

        public VynMnozTemplate(VynMnozModel model) : base(model)
        {
            _model = model;
            // Set after base(model) has run, so this replaces whatever the base constructor left
            // in the flag.
            _addHtmlHeader = false;
        }

        protected override string SpecificFragment()
        {
            StringBuilder contentBuilder = new StringBuilder();

            contentBuilder.Append("<table>");
            contentBuilder.Append("    <tr>");
            contentBuilder.Append($"        <th>{_model.VynMnoKodTitle}</th>");
            // Each of the two right-hand headers stacks its title and note with a line break
            // between them. A null note still leaves the break in place.
            contentBuilder.Append("        <th class=\"text-center\">");
            contentBuilder.Append($"            {_model.VynMnoVnitrniTitle}");
            contentBuilder.Append($"            <br>{_model.VynMnoVnitrniPozn}");
            contentBuilder.Append("        </th>");
            contentBuilder.Append("        <th class=\"text-center\">");
            contentBuilder.Append($"            {_model.VynMnoVnejsiTitle}");
            contentBuilder.Append($"            <br>{_model.VynMnoVnejsiPozn}");
            contentBuilder.Append("        </th>");
            contentBuilder.Append("    </tr>");
            // The single data row carries the text-danger and font-weight-bold classes, so all
            // three values share that styling.
            contentBuilder.Append("    <tr class=\"text-danger font-weight-bold\">");
            contentBuilder.Append($"        <td>{_model.VynMnoKod}</td>");
            contentBuilder.Append($"        <td>{_model.VynMnoVnitrni}</td>");
            contentBuilder.Append($"        <td>{_model.VynMnoVnejsi}</td>");
            contentBuilder.Append("    </tr>");
            contentBuilder.Append("</table>");
            // ZenrenexContent is appended as markup after the table. A null value adds nothing.
            contentBuilder.Append($"{_model.ZenrenexContent}");
            return contentBuilder.ToString();
        }
    }
}
