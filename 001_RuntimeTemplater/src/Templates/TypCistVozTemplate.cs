/*
 * Builds the HTML requirements table for the single code held in the model's Code, through the
 * SpecificFragment override. The method writes a two-row header and then one row per requirement.
 * Each optional row is chosen by MatchesAny against the codes AT, FL, OX, EX/II and EX/III, while
 * the bold section rows are written for every code. The fourth column is one comments cell whose
 * rowspan comes from RowCount, which is set from the code before that cell is written. A shared
 * supLetter string is reassigned ahead of each row that carries a superscript marker, so rows must
 * keep their order relative to those assignments.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    public class TypCistVozTemplate : BaseTemplate
    {
        /// <summary>
        /// The same model handed to the base constructor, kept with its concrete type so the
        /// table-specific titles, Comments and RowCount can be read and written.
        /// </summary>
        private readonly TypCistVozModel _model;

        public TypCistVozTemplate(TypCistVozModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// Returns the whole table as one string with no newlines, since each Append adds its
        /// fragment directly after the last. The leading spaces exist only inside the literals.
        /// </summary>
        protected override string SpecificFragment()
        {
            StringBuilder contentBuilder = new StringBuilder();

            // Header: a title row spanning all four columns, then a row where TechSpecTitle spans
            // the section-number and title columns, RequestsTitle heads the link column, and
            // CommentsTitle takes half the width.
            contentBuilder.Append("<table>");
            contentBuilder.Append("    <tr class=\"text-center\">");
            // Every {0} in MainTitle is replaced by the code; for example, a title of 'Vehicle
            // {0}' with code FL gives 'Vehicle FL'. A null MainTitle leaves the cell empty, and a
            // null Code removes the {0} text.
            contentBuilder.Append($"            <th colspan=\"4\">{_model.MainTitle?.Replace("{0}", _model.Code)}</th>");
            contentBuilder.Append("    </tr>");
            contentBuilder.Append("    <tr class=\"text-center\">");
            contentBuilder.Append($"            <th colspan=\"2\">{_model.TechSpecTitle}</th>");
            contentBuilder.Append($"            <th>{_model.RequestsTitle}</th>");
            contentBuilder.Append($"            <th style=\"width: 50%\">{_model.CommentsTitle}</th>");
            contentBuilder.Append("    </tr>");

            // RowCount must be set before the next row, because that row writes the comment cell's
            // rowspan from it. Each check is an exact, case-sensitive comparison, and at most one
            // can match. For any other code RowCount keeps whatever value the model already had.
            // The assignment writes into the caller's model, so the value remains on it after
            // rendering.
            if (_model.Code == "AT")
            {
                _model.RowCount = 12;
            }

            if (_model.Code == "FL")
            {
                _model.RowCount = 24;
            }

            if (_model.Code == "OX")
            {
                _model.RowCount = 15;
            }

            if (_model.Code == "EX/II")
            {
                _model.RowCount = 16;
            }

            if (_model.Code == "EX/III")
            {
                _model.RowCount = 25;
            }

            // The first data row is always written, and its fourth cell holds all comments in one
            // block spanning RowCount rows. For AT, counting the rows this method emits, a span of
            // 12 runs from this row through the 9.2.4 heading row. A code that matches none of the
            // lists gets only the eight unconditional rows.
            contentBuilder.Append("    <tr>");
            // The first and third columns link to the section number used as a bare relative href;
            // the second shows the matching title from the model.
            contentBuilder.Append("        <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2\">9.2.2</a></td>");
            contentBuilder.Append($"        <td class=\"r\" style=\"font-weight: bold; border: 0px;\">{_model.ElecAccessTitle}</td>");
            contentBuilder.Append("        <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\">&nbsp;</td>");
            contentBuilder.Append($"        <td rowspan=\"{_model.RowCount}\" class=\"rb\">");
            // Each comment is written as it is, followed by two line breaks, including after the
            // last one.
            foreach (string comment in _model.Comments)
            {
                contentBuilder.Append($"            {comment} <br><br>");
            }
            contentBuilder.Append("        </td>");
            contentBuilder.Append("    </tr>");

            if (MatchesAny(_model.Code, new[] { "AT", "FL", "OX", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.1\">9.2.2.1</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess1Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.1\">9.2.2.1</a></td>");
                contentBuilder.Append("        </tr>");
            }

            if (MatchesAny(_model.Code, new[] { "AT", "FL", "OX", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.2.1\">9.2.2.2.1</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess21Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.2.1\">9.2.2.2.1</a></td>");
                contentBuilder.Append("        </tr>");
            }

            // supLetter holds the superscript marker appended after the third-column link of the
            // next marked row; empty means no marker. For 9.2.2.2.2, EX/II gets a and AT gets b,
            // while FL, OX and EX/III get none. The two checks cannot both match, so their order
            // does not matter.
            string supLetter = "";
            if (MatchesAny(_model.Code, new[] { "EX/II" }))
            {
                supLetter = "<sup>a</sup>";
            }

            if (MatchesAny(_model.Code, new[] { "AT" }))
            {
                supLetter = "<sup>b</sup>";
            }

            if (MatchesAny(_model.Code, new[] { "AT", "FL", "OX", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.2.2\">9.2.2.2.2</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess22Title}</td>");
                contentBuilder.Append($"            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.2.2\">9.2.2.2.2</a>{supLetter}</td>");
                contentBuilder.Append("        </tr>");
            }

            supLetter = "";
            if (MatchesAny(_model.Code, new[] { "EX/II" }))
            {
                supLetter = "<sup>b</sup>";
            }

            if (MatchesAny(_model.Code, new[] { "FL", "OX", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.3\">9.2.2.3</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess3Title}</td>");
                contentBuilder.Append($"            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.3\">9.2.2.3</a>{supLetter}</td>");
                contentBuilder.Append("        </tr>");
            }

            if (MatchesAny(_model.Code, new[] { "AT", "FL", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.4\">9.2.2.4</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess4Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.4\">9.2.2.4</a></td>");
                contentBuilder.Append("        </tr>");
            }

            if (MatchesAny(_model.Code, new[] { "AT", "FL", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.5\">9.2.2.5</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess5Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.5\">9.2.2.5</a></td>");
                contentBuilder.Append("        </tr>");
            }

            supLetter = "";
            if (MatchesAny(_model.Code, new[] { "EX/II" }))
            {
                supLetter = "<sup>c</sup>";
            }

            if (MatchesAny(_model.Code, new[] { "AT" }))
            {
                supLetter = "<sup>b</sup>";
            }

            if (MatchesAny(_model.Code, new[] { "AT", "FL", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.6\">9.2.2.6</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess6Title}</td>");
                contentBuilder.Append($"            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.6\">9.2.2.6</a>{supLetter}</td>");
                contentBuilder.Append("        </tr>");
            }

            if (MatchesAny(_model.Code, new[] { "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.7\">9.2.2.7</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess7Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.7\">9.2.2.7</a></td>");
                contentBuilder.Append("        </tr>");
            }

            if (MatchesAny(_model.Code, new[] { "FL", "EX/III" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.8\">9.2.2.8</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess8Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.8\">9.2.2.8</a></td>");
                contentBuilder.Append("        </tr>");
            }

            if (MatchesAny(_model.Code, new[] { "FL", "EX/III" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.9\">9.2.2.9</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess9Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.9\">9.2.2.9</a></td>");
                contentBuilder.Append("        </tr>");
            }

            if (MatchesAny(_model.Code, new[] { "FL" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.9.1\">9.2.2.9.1</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess91Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.9.1\">9.2.2.9.1</a></td>");
                contentBuilder.Append("        </tr>");
            }

            if (MatchesAny(_model.Code, new[] { "EX/III" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.2.9.2\">9.2.2.9.2</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.ElecAccess92Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.2.9.2\">9.2.2.9.2</a></td>");
                contentBuilder.Append("        </tr>");
            }

            // Section heading rows such as 9.2.3 and 9.2.4 are written for every code, even one
            // that matches no list. Their bold title comes straight from the model, and their
            // third cell is left blank.
            contentBuilder.Append("    <tr>");
            contentBuilder.Append("        <td class=\"lt\" style=\"border-bottom: 0px; border-left: 0px; border-right: 0px;\"><a href=\"9.2.3\">9.2.3</a></td>");
            contentBuilder.Append($"        <td class=\"rt\" style=\"font-weight: bold; border-bottom: 0px; border-left: 0px; border-right: 0px;\">{_model.BreakSystemTitle}</td>");
            contentBuilder.Append("        <td class=\"rt\" style=\"border-bottom: 0px;\">&nbsp;</td>");
            contentBuilder.Append("    </tr>");

            if (MatchesAny(_model.Code, new[] { "AT", "FL", "OX", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.3.1\">9.2.3.1</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.BreakSystem1Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.3.1\">9.2.3.1</a></td>");
                contentBuilder.Append("        </tr>");
            }

            // Marker for the BreakSystem11 row. AT, FL and EX/III get d followed by e, written as
            // two superscripts with the comma and space inside the first. OX and EX/II get e
            // alone. The e is appended for every code, but the row is only written for the five
            // known codes.
            supLetter = "";
            if (MatchesAny(_model.Code, new[] { "AT", "FL", "EX/III" }))
            {
                supLetter = "<sup>d, </sup>";
            }
            supLetter += "<sup>e</sup>";

            if (MatchesAny(_model.Code, new[] { "AT", "FL", "OX", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\">&nbsp;</td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.BreakSystem11Title}</td>");
                contentBuilder.Append($"            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.3.1\">9.2.3.1</a>{supLetter}</td>");
                contentBuilder.Append("        </tr>");
            }

            // Marker for BreakSystem12: f for EX/II, g for AT, FL and EX/III, none for OX.
            supLetter = "";
            if (MatchesAny(_model.Code, new[] { "EX/II" }))
            {
                supLetter = "<sup>f</sup>";
            }

            if (MatchesAny(_model.Code, new[] { "AT", "FL", "EX/III" }))
            {
                supLetter = "<sup>g</sup>";
            }

            if (MatchesAny(_model.Code, new[] { "AT", "FL", "OX", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\">&nbsp;</td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.BreakSystem12Title}</td>");
                contentBuilder.Append($"            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.3.1\">9.2.3.1</a>{supLetter}</td>");
                contentBuilder.Append("        </tr>");
            }

            contentBuilder.Append("    <tr>");
            contentBuilder.Append("        <td class=\"lt\" style=\"border-bottom: 0px; border-left: 0px; border-right: 0px;\"><a href=\"9.2.4\">9.2.4</a></td>");
            contentBuilder.Append($"        <td class=\"rt\" style=\"font-weight: bold; border-bottom: 0px; border-left: 0px; border-right: 0px;\">{_model.FirePreventTitle}</td>");
            contentBuilder.Append("        <td class=\"rt text-center\" style=\"border-bottom: 0px;\">&nbsp;</td>");
            contentBuilder.Append("    </tr>");

            if (MatchesAny(_model.Code, new[] { "FL", "OX", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.4.3\">9.2.4.3</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.FirePrevent3Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\" ><a href=\"9.2.4.3\">9.2.4.3</a></td>");
                contentBuilder.Append("        </tr>");
            }

            if (MatchesAny(_model.Code, new[] { "FL", "OX", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.4.4\">9.2.4.4</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.FirePrevent4Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.4.4\">9.2.4.4</a></td>");
                contentBuilder.Append("        </tr>");
            }

            if (MatchesAny(_model.Code, new[] { "FL", "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.4.5\">9.2.4.5</a></td>");
                contentBuilder.Append($"            <td class=\"r\" style=\"border: 0px;\">{_model.FirePrevent5Title}</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.4.5\">9.2.4.5</a></td>");
                contentBuilder.Append("        </tr>");
            }

            supLetter = "";
            if (MatchesAny(_model.Code, new[] { "EX/II" }))
            {
                supLetter = "<sup>f</sup>";
            }

            contentBuilder.Append("    <tr>");
            contentBuilder.Append("        <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.4.6\">9.2.4.6</a></td>");
            contentBuilder.Append($"        <td class=\"r\" style=\"border: 0px;\">{_model.FirePrevent6Title}</td>");
            contentBuilder.Append($"        <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.4.6\">9.2.4.6</a>{supLetter}</td>");
            contentBuilder.Append("    </tr>");

            contentBuilder.Append("    <tr>");
            contentBuilder.Append("        <td class=\"l\" style=\"border: 0px;\"><a href=\"9.2.4.7\">9.2.4.7</a></td>");
            contentBuilder.Append($"        <td class=\"r\" style=\"border: 0px;\">{_model.FirePrevent7Title}</td>");
            contentBuilder.Append("        <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\">&nbsp;</td>");
            contentBuilder.Append("    </tr>");

            supLetter = "<sup>h</sup>";
            contentBuilder.Append("    <tr>");
            contentBuilder.Append("        <td class=\"l\" style=\"border: 0px;\">&nbsp</td>");
            contentBuilder.Append("        <td class=\"r\" style=\"border: 0px;\">&nbsp;</td>");
            contentBuilder.Append("        <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\">");
            contentBuilder.Append($"            <a href=\"9.2.4.7.1\">9.2.4.7.1</a>{supLetter}<br>");
            contentBuilder.Append($"            <a href=\"9.2.4.7.2\">9.2.4.7.2</a>{supLetter}<br>");
            contentBuilder.Append($"            <a href=\"9.2.4.7.5\">9.2.4.7.5</a>{supLetter}");
            contentBuilder.Append("        </td>");
            contentBuilder.Append("    </tr>");

            // FL gets one more cell listing 9.2.4.7.3 and 9.2.4.7.4, still marked h.
            if (MatchesAny(_model.Code, new[] { "FL" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\">&nbsp</td>");
                contentBuilder.Append("            <td class=\"r\" style=\"border: 0px;\">&nbsp;</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\">");
                contentBuilder.Append($"                <a href=\"9.2.4.7.3\">9.2.4.7.3</a>{supLetter}<br>");
                contentBuilder.Append($"                <a href=\"9.2.4.7.4\">9.2.4.7.4</a>{supLetter}");
                contentBuilder.Append("            </td>");
                contentBuilder.Append("        </tr>");
            }

            // The row for both EX codes lists 9.2.4.7.6 without the h marker.
            if (MatchesAny(_model.Code, new[] { "EX/III", "EX/II" }))
            {
                contentBuilder.Append("        <tr>");
                contentBuilder.Append("            <td class=\"l\" style=\"border: 0px;\">&nbsp</td>");
                contentBuilder.Append("            <td class=\"r\" style=\"border: 0px;\">&nbsp;</td>");
                contentBuilder.Append("            <td class=\"r text-center\" style=\"border-top: 0px; border-bottom: 0px;\"><a href=\"9.2.4.7.6\">9.2.4.7.6</a></td>");
                contentBuilder.Append("        </tr>");
            }

            // 9.2.5 carries the i marker for every code.
            supLetter = "<sup>i</sup>";
            contentBuilder.Append("    <tr>");
            contentBuilder.Append("        <td class=\"ltb\"><a href=\"9.2.5\">9.2.5</a></td>");
            contentBuilder.Append($"        <td class=\"rtb\" style=\"font-weight: bold;\">{_model.SpeedLimiterTitle}</td>");
            contentBuilder.Append($"        <td class=\"rtb\" style=\"text-align: center;\"><a href=\"9.2.5\">9.2.5</a>{supLetter}</td>");
            contentBuilder.Append("    </tr>");

            // 9.2.6 is written for every code, with j only for AT and FL. The 9.2.7 row after it
            // exists only for those same two codes.
            supLetter = "";
            if (MatchesAny(_model.Code, new[] { "AT", "FL" }))
            {
                supLetter = "<sup>j</sup>";
            }

            contentBuilder.Append("    <tr>");
            contentBuilder.Append("    <td class=\"l\"><a href=\"9.2.6\">9.2.6</a></td>");
            contentBuilder.Append($"    <td class=\"rtb\" style=\"font-weight: bold;\">{_model.EquipmentJoinTitle}</td>");
            contentBuilder.Append($"    <td class=\"rtb\" style=\"text-align: center;\"><a href=\"9.2.6\">9.2.6</a>{supLetter}</td>");
            contentBuilder.Append("    </tr>");

            if (MatchesAny(_model.Code, new[] { "AT", "FL" }))
            {
                contentBuilder.Append("    <tr>");
                contentBuilder.Append("    <td class=\"l\"><a href=\"9.2.7\">9.2.7</a></td>");
                contentBuilder.Append($"    <td class=\"rtb\" style=\"font-weight: bold;\">{_model.FuelDangerPreventionTitle}</td>");
                contentBuilder.Append("    <td class=\"rtb\" style=\"text-align: center;\"><a href=\"9.2.7\">9.2.7</a></td>");
                contentBuilder.Append("    </tr>");
            }

            contentBuilder.Append("</table>");

            return contentBuilder.ToString();
        }

        /// <summary>
        /// Returns true when value equals any entry under ordinal, case-sensitive string equality.
        /// An empty array gives false, and a null value matches nothing unless the array holds
        /// null. Each caller passes a new array.
        /// </summary>
        private bool MatchesAny(string value, params string[] values)
        {
            if (values.Length == 0)
            {
                return false;
            }

            return values.Any(a => a == value);
        }
    }
}
