/*
 * Builds an HTML fragment from a MainEmsModel with two sections, FIRE and LEAK. Each section has
 * three headings and a three-column table, and every label and value is a model property placed
 * straight into the markup. Rows guarded by an Enabled flag are appended only when that flag is
 * true, so the model decides how tall each table is. The pieces are joined with no newlines, so
 * the indentation inside the literals only puts spaces between tags.
 */
using RuntimeTemplater.Models;
using System.Linq;
using System.Text;

namespace RuntimeTemplater.Templates
{
    public class MainEmsTemplate : BaseTemplate
    {
        /// <summary>
        /// Holds the model as its exact type, alongside the copy passed to the base, so
        /// SpecificFragment can read the MainEmsModel properties.
        /// </summary>
        private readonly MainEmsModel _model;

        public MainEmsTemplate(MainEmsModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// The output order is fixed: FIRE headings and table, a line break, then LEAK headings and
        /// table. The FIRE and LEAK HTML comments mark where each section starts in the output.
        /// </summary>
        protected override string SpecificFragment()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<!--FIRE-->");
            sb.Append($"<h5>{_model.FireTitle1}</h5>");
            sb.Append($"<h4 class=\"text-center\"><strong>{_model.FireTitle2}</strong></h4>");
            sb.Append($"<h4 class=\"text-center\">{_model.FireTitle3}</h4>");
            // Appending an empty string adds nothing to the output, so these calls have no effect
            // on the markup.
            sb.Append("");
            sb.Append("<table>");
            sb.Append("    <tbody>");
            sb.Append("        <tr>");
            sb.Append($"            <td colspan=\"2\">{_model.FireTyp1Title}</td>");
            sb.Append($"            <td>{_model.FireTyp1}</td>");
            sb.Append("        </tr>");
            // FireTyp2Title spans two rows, so this row and the next have only two cells of their
            // own. The FireTyp3 pair and the FireTyp4 pair share that left cell, which keeps three
            // columns per row.
            sb.Append("        <tr>");
            sb.Append($"            <td rowspan=\"2\">{_model.FireTyp2Title}</td>");
            sb.Append($"            <td>{_model.FireTyp3Title}</td>");
            sb.Append($"            <td>{_model.FireTyp3}</td>");
            sb.Append("        </tr>");
            sb.Append("        <tr>");
            sb.Append($"            <td>{_model.FireTyp4Title}</td>");
            sb.Append($"            <td>{_model.FireTyp4}</td>");
            sb.Append("        </tr>");
            // A colspan="2" title fills both label columns, so single-level rows still line up
            // with the three-column layout.
            sb.Append("        <tr>");
            sb.Append($"            <td colspan=\"2\">{_model.FireTyp5Title}</td>");
            sb.Append($"            <td>{_model.FireTyp5}</td>");
            sb.Append("        </tr>");
            sb.Append("");
            // The three optional two-row blocks reuse FireTyp9Title and FireTyp10Title as
            // sub-labels; only the group title and the One, Two or Three values differ. For
            // example, if only FireTyp11Enabled is true, two rows appear under FireTyp11Title with
            // FireTyp9Two and FireTyp10Two.
            if (_model.FireTyp8OneEnabled)
            {
                sb.Append("        <tr>");
                sb.Append($"            <td rowspan=\"2\">{_model.FireTyp8Title}</td>");
                sb.Append($"            <td>{_model.FireTyp9Title}</td>");
                sb.Append($"            <td>{_model.FireTyp9One}</td>");
                sb.Append("        </tr>");
                sb.Append("        <tr>");
                sb.Append($"            <td>{_model.FireTyp10Title}</td>");
                sb.Append($"            <td>{_model.FireTyp10One}</td>");
                sb.Append("        </tr>");
            }
            sb.Append("");
            if (_model.FireTyp11Enabled)
            {
                sb.Append("        <tr>");
                sb.Append($"            <td rowspan=\"2\">{_model.FireTyp11Title}</td>");
                sb.Append($"            <td>{_model.FireTyp9Title}</td>");
                sb.Append($"            <td>{_model.FireTyp9Two}</td>");
                sb.Append("        </tr>");
                sb.Append("        <tr>");
                sb.Append($"            <td>{_model.FireTyp10Title}</td>");
                sb.Append($"            <td>{_model.FireTyp10Two}</td>");
                sb.Append("        </tr>");
            }
            sb.Append("");
            if (_model.FireTyp12Enabled)
            {
                sb.Append("        <tr>");
                sb.Append($"            <td rowspan=\"2\">{_model.FireTyp12Title}</td>");
                sb.Append($"            <td>{_model.FireTyp9Title}</td>");
                sb.Append($"            <td>{_model.FireTyp9Three}</td>");
                sb.Append("        </tr>");
                sb.Append("        <tr>");
                sb.Append($"            <td>{_model.FireTyp10Title}</td>");
                sb.Append($"            <td>{_model.FireTyp10Three}</td>");
                sb.Append("        </tr>");
            }
            sb.Append("");
            // FireTyp8Title is used again here, as a single merged row with FireTyp8Two. If both
            // FireTyp8OneEnabled and FireTyp8TwoEnabled are true, that title appears twice in the
            // table.
            if (_model.FireTyp8TwoEnabled)
            {
                sb.Append("        <tr>");
                sb.Append($"            <td colspan=\"2\">{_model.FireTyp8Title}</td>");
                sb.Append($"            <td>{_model.FireTyp8Two}</td>");
                sb.Append("        </tr>");
            }
            sb.Append("");
            sb.Append("        <tr>");
            // The last FIRE row is always written. The bold FireTyp13Title and FireTyp13UnList
            // share one merged cell, separated by two line breaks, and FireTyp13 fills the value
            // column.
            sb.Append($"            <td colspan=\"2\"><strong>{_model.FireTyp13Title}</strong><br><br>{_model.FireTyp13UnList}</td>");
            sb.Append($"            <td>{_model.FireTyp13}</td>");
            sb.Append("        </tr>");
            sb.Append("");
            sb.Append("    </tbody>");
            sb.Append("</table>");
            sb.Append("");
            sb.Append("<br>");
            sb.Append("");
            sb.Append("<!--LEAK-->");
            sb.Append($"<h5>{_model.LeakTitle1}</h5>");
            sb.Append($"<h4 class=\"text-center\"><strong>{_model.LeakTitle2}</strong></h4>");
            sb.Append($"<h4 class=\"text-center\">{_model.LeakTitle3}</h4>");
            sb.Append("");
            sb.Append("<table>");
            sb.Append("    <tbody>");
            sb.Append("        <tr>");
            sb.Append($"            <td colspan=\"2\">{_model.LeakTyp1Title}</td>");
            sb.Append($"            <td>{_model.LeakTyp1}</td>");
            sb.Append("        </tr>");
            // The LEAK table repeats the two-level layout twice, under LeakTyp2Title and
            // LeakTyp5Title. Both use the same LeakTyp3Title and LeakTyp4Title sub-labels, with
            // the One values in the first group and the Two values in the second.
            sb.Append("        <tr>");
            sb.Append($"            <td rowspan=\"2\">{_model.LeakTyp2Title}</td>");
            sb.Append($"            <td>{_model.LeakTyp3Title}</td>");
            sb.Append($"            <td>{_model.LeakTyp3One}</td>");
            sb.Append("        </tr>");
            sb.Append("        <tr>");
            sb.Append($"            <td>{_model.LeakTyp4Title}</td>");
            sb.Append($"            <td>{_model.LeakTyp4One}</td>");
            sb.Append("        </tr>");
            sb.Append("        <tr>");
            sb.Append($"            <td rowspan=\"2\">{_model.LeakTyp5Title}</td>");
            sb.Append($"            <td>{_model.LeakTyp3Title}</td>");
            sb.Append($"            <td>{_model.LeakTyp3Two}</td>");
            sb.Append("        </tr>");
            sb.Append("        <tr>");
            sb.Append($"            <td>{_model.LeakTyp4Title}</td>");
            sb.Append($"            <td>{_model.LeakTyp4Two}</td>");
            sb.Append("        </tr>");
            // The LeakTyp13 row is unconditional and comes before the LeakTyp18 row. LeakTyp18 is
            // the only row in this table that depends on a flag.
            sb.Append("        <tr>");
            sb.Append($"            <td colspan=\"2\"><strong>{_model.LeakTyp13Title}</strong><br><br>{_model.LeakTyp13UnList}</td>");
            sb.Append($"            <td>{_model.LeakTyp13}</td>");
            sb.Append("        </tr>");
            if (_model.LeakTyp18Enabled)
            {
                sb.Append("        <tr>");
                sb.Append($"            <td colspan=\"2\"><strong>{_model.LeakTyp18Title}</strong><br><br>{_model.LeakTyp18SubTitle}</td>");
                sb.Append($"            <td>{_model.LeakTyp18}</td>");
                sb.Append("        </tr>");
            }
            sb.Append("    </tbody>");
            sb.Append("</table>");

            return sb.ToString();
        }
    }
}
