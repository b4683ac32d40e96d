/*
 * Renders a pressure table from ZkusTlakModel: a three-row header followed by one row per entry in
 * Items. The header spans eight columns. Three identity columns have rowspan 3. Four pressure
 * columns sit under MinPressTitle, split by WithIsolationTitle and WithoutIsolationTitle into MPa
 * and bar pairs. MaxWeightTitle sits over a kg/l unit cell. Each item row must fill the same eight
 * columns for the grid to line up.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    public class ZkusTlakTemplate : BaseTemplate
    {
        private readonly ZkusTlakModel _model;

        public ZkusTlakTemplate(ZkusTlakModel model) : base(model)
        {
            _model = model;
        }

        protected override string SpecificFragment()
        {
            StringBuilder contentBuilder = new StringBuilder();

            contentBuilder.Append("<table>");
            contentBuilder.Append("    <tr>");
            contentBuilder.Append($"        <th rowspan=\"3\">{_model.UnTitle}</th>");
            contentBuilder.Append($"        <th rowspan=\"3\" style=\"width: 50%\">{_model.NameTitle}</th>");
            contentBuilder.Append($"        <th rowspan=\"3\">{_model.ClassCodeTitle}</th>");
            contentBuilder.Append($"        <th colspan=\"4\">{_model.MinPressTitle}</th>");
            // MaxWeightTitle spans only two rows, so the kg/l cell in the third header row lands
            // beneath it, after the four MPa and bar cells.
            contentBuilder.Append($"        <th rowspan=\"2\">{_model.MaxWeightTitle}</th>");
            contentBuilder.Append("    </tr>");
            contentBuilder.Append("    <tr>");
            contentBuilder.Append($"        <th colspan=\"2\">{_model.WithIsolationTitle}</th>");
            contentBuilder.Append($"        <th colspan=\"2\">{_model.WithoutIsolationTitle}</th>");
            contentBuilder.Append("    </tr>");
            contentBuilder.Append("    <tr>");
            contentBuilder.Append("        <th>(MPa)</th>");
            contentBuilder.Append("        <th>(bar)</th>");
            contentBuilder.Append("        <th>(MPa)</th>");
            contentBuilder.Append("        <th>(bar)</th>");
            contentBuilder.Append("        <th>kg/l</th>");
            contentBuilder.Append("    </tr>");
            // With an empty Items list only the three header rows are written.
            foreach (var item in _model.Items)
            {

                contentBuilder.Append("    <tr>");
                contentBuilder.Append($"        <td>{item.Un}</td>");
                contentBuilder.Append($"        <td>{item.Text}</td>");
                contentBuilder.Append($"        <td>{item.KlasKod}</td>");
                // When ShowOneSentence is set, OneSentence fills all five value columns in one
                // cell. Otherwise the two pressure pairs and the weight are written one per cell.
                // Either way the row totals eight cells with the first three.
                if (item.ShowOneSentence)
                {
                    contentBuilder.Append($"            <td colspan=\"5\">{item.OneSentence}</td>");
                }
                else
                {
                    contentBuilder.Append($"            <td>{item.TlakSmpa}</td>");
                    contentBuilder.Append($"            <td>{item.TlakSbar}</td>");
                    contentBuilder.Append($"            <td>{item.TlakBmpa}</td>");
                    contentBuilder.Append($"            <td>{item.TlakBbar}</td>");
                    contentBuilder.Append($"            <td>{item.Hmotnost}</td>");
                }
                contentBuilder.Append("    </tr>");
            }
            contentBuilder.Append("</table>");

            return contentBuilder.ToString();
        }
    }
}
