/*
 * Renders a distance table, an image and a text paragraph from MainDistancesModel. The table has
 * three header rows and one data row of six cells, split into a small-pills group and a
 * large-pills group of three columns each.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Template for distance tables and BV3 image.
    /// </summary>
    public class MainDistancesTemplate : BaseTemplate
    {
        private readonly MainDistancesModel _model;

        public MainDistancesTemplate(MainDistancesModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// Particular layout HTML.
        /// </summary>
        protected override string SpecificFragment()
        {
            StringBuilder html = new();

            // Table with distances
            html.Append($@"<table>");
            html.Append($@"    <tbody>");
            html.Append($@"        <tr>");
            html.Append($@"            <th colspan=""3"">{_model.SmallPillsTitle}<br><small>{_model.SmallPillsInfoTitle}</small></th>");
            html.Append($@"            <th colspan=""3"">{_model.LargePillsTitle}<br><small>{_model.LargePillsInfoTitle}</small></th>");
            html.Append($@"        </tr>");
            html.Append($@"        <tr>");
            // FirstTitle spans two header rows, while ThenTitle spans the Day and Night columns
            // below it, so each group reads first, then day and night.
            html.Append($@"            <th rowspan=""2"">{_model.FirstTitle}</th>");
            html.Append($@"            <th colspan=""2"">{_model.ThenTitle}</th>");
            html.Append($@"            <th rowspan=""2"">{_model.FirstTitle}</th>");
            html.Append($@"            <th colspan=""2"">{_model.ThenTitle}</th>");
            html.Append($@"        </tr>");
            html.Append($@"        <tr>");
            html.Append($@"            <th>{_model.DayTitle}<br><small>{_model.KmTitle}</small></th>");
            html.Append($@"            <th>{_model.NightTitle}<br><small>{_model.KmTitle}</small></th>");
            html.Append($@"            <th>{_model.DayTitle}<br><small>{_model.KmTitle}</small></th>");
            html.Append($@"            <th>{_model.NightTitle}<br><small>{_model.KmTitle}</small></th>");
            html.Append($@"        </tr>");
            html.Append($@"        <tr>");
            // The six data cells must stay in this order to sit under their headers: Sim, Spdm and
            // Spnm under the small group's first, day and night columns, and Lim, Lpdm and Lpnm
            // under the large group's.
            html.Append($@"            <td>{_model.Sim}</td>");
            html.Append($@"            <td>{_model.Spdm}</td>");
            html.Append($@"            <td>{_model.Spnm}</td>");
            html.Append($@"            <td>{_model.Lim}</td>");
            html.Append($@"            <td>{_model.Lpdm}</td>");
            html.Append($@"            <td>{_model.Lpnm}</td>");
            html.Append($@"        </tr>");
            html.Append($@"    </tbody>");
            html.Append($@"</table>");
            html.Append($@"");
            // Bv3ImageBase64 is written as the whole src value, so a browser shows it only if it
            // is a complete URL or data URI rather than bare base64 text.
            html.Append($@"<img class=""my-2"" src=""{_model.Bv3ImageBase64}"" alt=""BV3"">");
            html.Append($@"<p>{_model.OchrVzdContent}</p>");

            return html.ToString();
        }
    }
}
