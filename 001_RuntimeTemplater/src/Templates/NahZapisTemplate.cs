/*
 * Renders the matters of a NahZapisModel as a table: one header row, then one row per matter. Each
 * row holds the matter's UN number, name, two safety-mark values and case class, plus a delete
 * link. The link's href is the text DELETE_MATTER_ followed by the matter's Id, not a navigable
 * address.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    public class NahZapisTemplate : BaseTemplate
    {
        private readonly NahZapisModel _model;

        public NahZapisTemplate(NahZapisModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// This is the same CSS block as in NahZapisTableTemplate.
        /// </summary>
        protected override string StylesFragment() =>
            @"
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

        protected override string SpecificFragment()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table class=\"table table-sm\">");
            sb.Append("<tr>");
            sb.Append($"<th>{_model.UnTitle}</th>");
            sb.Append($"<th>{_model.NameDescTitle}</th>");
            // The third header is fixed text written here, unlike the other headers, which come
            // from the model.
            sb.Append("<th>Čísla vzoru bezpečnostních značek:(V přípádě třídy 1 = klasifikační kód)</th>");
            sb.Append($"<th>{_model.CaseClassTitle}</th>");
            sb.Append($"<th>{_model.SafetyMarksTitle2}</th>");
            // The sixth header is empty so it sits above the delete-link column and each row keeps
            // six cells.
            sb.Append("<th></th>");
            sb.Append("</tr>");
            foreach (var matter in _model.Matters)
            {
                sb.Append("<tr>");
                // Each cell lines up with the header at the same position. The number gets a "UN "
                // prefix, so Un 1203 shows as " UN 1203", and SafetyMarks2 is wrapped in
                // parentheses.
                sb.Append($"<td class=\"dont-link\"> UN {matter.Un}</td>");
                sb.Append($"<td class=\"dont-link\">{matter.Name}</td>");
                sb.Append($"<td class=\"dont-link\">{matter.SafetyMarks}</td>");
                sb.Append($"<td class=\"dont-link\">{matter.CaseClass}</td>");
                sb.Append($"<td class=\"dont-link\">({matter.SafetyMarks2})</td>");
                // The Id is inserted as is, so Id 42 gives the href DELETE_MATTER_42.
                sb.Append($"<td><a href=\"DELETE_MATTER_{matter.Id}\" class=\"btn btn-link\">{_model.DeleteMatterTitle}</a></td>");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
    }
}
