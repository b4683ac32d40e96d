/*
 * Builds a three-part HTML fragment. The first part is a matrix of sign rows against fixed sign
 * columns, with images from ImagesDirPath. The second lists the matters with a delete link per
 * row. The third is a compatibility grid followed by legends and footnotes. The styles override
 * supplies the CSS those cells and images use. Every row of the first table must produce eighteen
 * cells after its two leading cells to line up with the header, and the branches in
 * SpecificFragment are arranged to keep that count.
 */
using System.IO;
using System.Text;
using RuntimeTemplater.Models;

namespace RuntimeTemplater.Templates;

public class SpolNaklTemplate : BaseTemplate
{
    private readonly SpolNaklModel _model;

    public SpolNaklTemplate(SpolNaklModel model) : base(model)
    {
        _model = model;
    }

    /// <summary>
    /// The img rule fixes the height of every image, including the header and row images below. The
    /// cell classes apply wherever a compatibility cell's Description names them.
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

    /// <summary>
    /// Writes every part in sequence into one builder, so moving a block moves its place in the
    /// output.
    /// </summary>
    protected override string SpecificFragment()
    {
        var sb = new StringBuilder();

        sb.Append($"<caption>{_model.ForTitle}<strong> {_model.MatterNameTitle}</strong></caption>");

        sb.Append("<table class=\"table table-sm\">");
        sb.Append("    <tr>");
        // The colspan of 2 covers the name and image cells that start every data row, leaving
        // eighteen sign columns after it.
        sb.Append($"        <th class=\"text-center\" colspan=\"2\">{_model.SecurityMarkTitle}</th>");
        // Each sign header opens its img tag in one Append and finishes the src attribute and
        // closing in the next. These calls must stay paired and in order, or the markup breaks.
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->1<br><img");
        // Path.Combine joins the directory and file name with the platform's separator. For
        // example, "img" and "1.gif" give img\1.gif on Windows and img/1.gif elsewhere, and an
        // empty ImagesDirPath leaves just the file name.
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "1.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->1.4<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "14.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->1.5<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "15.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->1.6<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "16.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->2.1-2.3<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "21.gif")}\" /><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "22.gif")}\" /><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "23.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->3<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "3.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->4.1<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "41.gif")}\" /></th>");
        // This combined column shows two images side by side in one cell and lines up with Z411 in
        // the data rows.
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->4.1 + 1<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "41.gif")}\" /><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "1.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->4.2<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "42.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->4.3<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "43.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->5.1<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "51.gif")}\" /></th>");
        sb.Append("        ");
        // Both branches emit exactly two header cells, so the column count is the same whichever
        // way the version flag is set. Only the images differ: the set flag adds 52.gif, with
        // 52_new.gif on a second line.
        if (_model.VersionOlderThan2011)
        {
            sb.Append("        <th class=\"text-center\"><!--DONTLINK-->5.2<br><img");
            sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "52.gif")}\" /><br><img");
            sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "52_new.gif")}\" /></th>");
            sb.Append("        <th class=\"text-center\"><!--DONTLINK-->5.2 + 1<br><img");
            sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "52.gif")}\" /><img");
            sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "1.gif")}\" /><br><img");
            sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "52_new.gif")}\" /></th>");
        }
        else
        {
            sb.Append("        <th class=\"text-center\"><!--DONTLINK-->5.2<br><img");
            sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "52_new.gif")}\" /></th>");
            sb.Append("        <th class=\"text-center\"><!--DONTLINK-->5.2 + 1<br><img");
            sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "52_new.gif")}\" /><img");
            sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "1.gif")}\" /></th>");
        }

        // The remaining headers, from 6.1 to 9 + 9A, match Z61, Z62, Z7a, Z8 and Z9 by position in
        // each data row.
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->6.1<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "61.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->6.2<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "62.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->7A - 7C<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "7a.gif")}\" /><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "7b.gif")}\" /><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "7c.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->8<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "8.gif")}\" /></th>");
        sb.Append("        <th class=\"text-center\"><!--DONTLINK-->9 + 9A<br><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "9.gif")}\" /><img");
        sb.Append($"                src=\"{Path.Combine(_model.ImagesDirPath, "9a.gif")}\" /></th>");
        sb.Append("    </tr>");
        sb.Append("");
        // Each entry in Znacky becomes one row: a label cell, an image cell, then the eighteen
        // sign cells in header order.
        foreach (var item in _model.Znacky)
        {
            sb.Append("    <tr>");
            // A name of exactly "9" is replaced by the combined 9 + 9A label and two images from
            // ImagesDirPath, matching the last header column. Any other name is shown as given.
            if (item.Name == "9")
            {
                sb.Append("        <td class=\"text-center\"><!--DONTLINK-->9 + 9A</td>");

                sb.Append("         <td class=\"text-center\">");
                sb.Append($"        <img src=\"{Path.Combine(_model.ImagesDirPath, "9.gif")}\" />");
                sb.Append($"        <img src=\"{Path.Combine(_model.ImagesDirPath, "9a.gif")}\" />");
                sb.Append("         </td>");
            }
            else
            {
                sb.Append($"        <td class=\"text-center\"><!--DONTLINK-->{item.Name}</td>");
                // ImagePath is used as given here; unlike the header images, it is not combined
                // with ImagesDirPath.
                sb.Append($"         <td class=\"text-center\"><img src=\"{item.ImagePath}\" /></td>");
            }
                

            // When merged, one cell spanning four columns stands in for Z1, Z14, Z15 and Z16, so
            // the row still has eighteen sign cells. Its link target is FirstFourMergedValue, and
            // its text is the title, a space, then that value.
            if (item.FirstFourMerged)
            {
                sb.Append(
                    $"            <td class=\"text-center\" colspan=\"4\"><a href=\"{item.FirstFourMergedValue}\">{item.FirstFourMergedTitle} {item.FirstFourMergedValue}</a></td>");
            }
            else
            {
                sb.Append($"            <td class=\"text-center\">{item.Z1}</td>");
                sb.Append($"            <td class=\"text-center\">{item.Z14}</td>");
                sb.Append($"            <td class=\"text-center\">{item.Z15}</td>");
                sb.Append($"            <td class=\"text-center\">{item.Z16}</td>");
            }

            // These fourteen cells follow the header order from 2.1-2.3 onward; Z411 falls under
            // 4.1 + 1 and Z521 under 5.2 + 1.
            sb.Append($"        <td class=\"text-center\">{item.Z21}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z3}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z41}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z411}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z42}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z43}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z51}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z52}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z521}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z61}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z62}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z7a}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z8}</td>");
            sb.Append($"        <td class=\"text-center\">{item.Z9}</td>");
            sb.Append("    </tr>");
        }

        sb.Append("");
        sb.Append("</table>");
        sb.Append("");

        // The seventh header is left blank because that column holds each matter's delete link.
        sb.Append("<table class=\"table table-sm\">");
        sb.Append("<tr>");
        sb.Append($"<th>{_model.UnTitle}</th>");
        sb.Append($"<th>{_model.NameDescTitle}</th>");
        sb.Append($"<th>{_model.ClassTitle}</th>");
        sb.Append($"<th>{_model.ClassCodeTitle}</th>");
        sb.Append($"<th>{_model.CaseClassTitle}</th>");
        sb.Append($"<th>{_model.SafetyMarksTitle}</th>");
        sb.Append("<th></th>");
        sb.Append("</tr>");

        // Writes one row per matter; an empty Matters list leaves only the header row.
        foreach (var item in _model.Matters)
        {
            sb.Append("<tr>");
            sb.Append($"<td>{item.Un}</td>");
            sb.Append($"<td>{item.Name}</td>");
            sb.Append($"<td class=\"dont-link\">{item.Class}</td>");
            sb.Append($"<td class=\"dont-link\">{item.ClassCode}</td>");
            sb.Append($"<td class=\"dont-link\">{item.CaseClass}</td>");
            sb.Append($"<td class=\"dont-link\">{item.SafetyMarks}</td>");
            // The href is the literal prefix DELETE_MATTER_ followed by the matter's Id, so Id 42
            // gives DELETE_MATTER_42. DeleteMatterTitle is the link text on every row.
            sb.Append($"<td><a href=\"DELETE_MATTER_{item.Id}\" class=\"btn btn-link\">{_model.DeleteMatterTitle}</a></td>");
            sb.Append("</tr>");
        }

        sb.Append("</table>");
        

        // Each outer element of CompatibilityTableData becomes a row and each inner element a cell
        // whose class attribute is its Description. A Description such as cellDenied therefore
        // picks up the matching style from StylesFragment.
        sb.Append("<table>");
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

        // The four legend boxes are always written, in this order, whatever the grid contains.
        sb.Append($"<div class=\"alert alert-success\" role=\"alert\">{_model.LegendAllowedTitle}</div>");
        sb.Append($"<div class=\"alert alert-danger\" role=\"alert\">{_model.LegendDenyTitle}</div>");
        sb.Append($"<div class=\"alert alert-warning\" role=\"alert\">{_model.LegendUndecidedTitle}</div>");
        sb.Append($"<div class=\"alert alert-secondary\" role=\"alert\">{_model.LegendTransportDenyTitle}</div>");

        sb.Append("<br>");
        // Each of the eight legend texts is written only when its own flag is set, independently
        // of the others, and always in the order 1 to 4, then A to D. With every flag off, nothing
        // appears between the break and the footnotes.
        if (_model.Legend1Enabled)
        {
            sb.Append($"<p class=\"font-italic small\">{_model.Legend1}</p>");
        }

        if (_model.Legend2Enabled)
        {
            sb.Append($"<p class=\"font-italic small\">{_model.Legend2}</p>");
        }

        if (_model.Legend3Enabled)
        {
            sb.Append($"<p class=\"font-italic small\">{_model.Legend3}</p>");
        }

        if (_model.Legend4Enabled)
        {
            sb.Append($"<p class=\"font-italic small\">{_model.Legend4}</p>");
        }

        if (_model.LegendAEnabled)
        {
            sb.Append($"<p class=\"font-italic small\">{_model.LegendA}</p>");
        }

        if (_model.LegendBEnabled)
        {
            sb.Append($"<p class=\"font-italic small\">{_model.LegendB}</p>");
        }

        if (_model.LegendCEnabled)
        {
            sb.Append($"<p class=\"font-italic small\">{_model.LegendC}</p>");
        }

        if (_model.LegendDEnabled)
        {
            sb.Append($"<p class=\"font-italic small\">{_model.LegendD}</p>");
        }

        // ZenrenexX always comes before the numbered lines. The numbers 1 to 4 are literal prefixes
        // tied to Zenrenex1 to Zenrenex4.
        sb.Append($"<p><i>{_model.ZenrenexX}</i></p>");
        sb.Append($"<p><i>1 - {_model.Zenrenex1}</i></p>");
        sb.Append($"<p><i>2 - {_model.Zenrenex2}</i></p>");
        sb.Append($"<p><i>3 - {_model.Zenrenex3}</i></p>");
        sb.Append($"<p><i>4 - {_model.Zenrenex4}</i></p>");

        return sb.ToString();
    }
}
