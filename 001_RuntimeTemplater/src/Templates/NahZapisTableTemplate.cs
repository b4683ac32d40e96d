/*
 * Renders the compatibility grid from a NahZapisTableModel as an HTML table, followed by four
 * alert-styled legend boxes and four numbered notes. StylesFragment defines CSS for four cell
 * classes, and each cell takes its class from its Description, so the data decides each cell's
 * colour. Rows and cells appear in the order the model's nested sequences give them.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    public class NahZapisTableTemplate : BaseTemplate
    {
        private readonly NahZapisTableModel _model;

        public NahZapisTableTemplate(NahZapisTableModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// Replaces the base styles with rules for img and for the cellAllowed, cellConditional,
        /// cellDenied and cellProhibited classes. The same block appears in NahZapisTemplate.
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
            sb.Append("<table>");
            // No header row is written, and row lengths are not checked. A cell with Description
            // "cellDenied" and Value "X" renders as <td class="cellDenied">X</td> and picks up the
            // red rule above. A Description that matches none of the four classes gets no styling
            // from this block.
            foreach (var row in _model.CompatibilityTableData)
            {
                sb.Append("<tr>");
                foreach (var cell in row)
                {
                    sb.Append($@"<td class=""{cell.Description}"">{cell.Value}</td>");
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            sb.Append("<br>");
            // The legend order is allowed, deny, undecided, transport deny. Its colours come from
            // the alert classes, not from the cell classes in StylesFragment.
            sb.Append($"<div class=\"alert alert-success\" role=\"alert\">{_model.LegendAllowedTitle}</div>");
            sb.Append($"<div class=\"alert alert-danger\" role=\"alert\">{_model.LegendDenyTitle}</div>");
            sb.Append($"<div class=\"alert alert-warning\" role=\"alert\">{_model.LegendUndecidedTitle}</div>");
            sb.Append($"<div class=\"alert alert-secondary\" role=\"alert\">{_model.LegendTransportDenyTitle}</div>");
            // The labels 1 to 4 are fixed text. Zenrenex1 to Zenrenex4 supply only the note text after them.
            sb.Append($"<p><i>1 - {_model.Zenrenex1}</i></p>");
            sb.Append($"<p><i>2 - {_model.Zenrenex2}</i></p>");
            sb.Append($"<p><i>3 - {_model.Zenrenex3}</i></p>");
            sb.Append($"<p><i>4 - {_model.Zenrenex4}</i></p>");
            return sb.ToString();
        }
    }
}
