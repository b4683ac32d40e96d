/*
 * Renders a limited-quantity table as a bare fragment, because the constructor turns off the page
 * skeleton. The table has a two-row, four-column header, then one body row chosen by
 * DenyLqEnabled. When AllInfo is set, two more tables follow: one with marking images and their
 * titles, and one with a sign title over two images.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Limit quantity table template.
    /// </summary>
    public class LimitQuantityTableTemplate : BaseTemplate
    {
        private readonly LimitQuantityTableModel _model;

        public LimitQuantityTableTemplate(LimitQuantityTableModel model) : base(model)
        {
            _model = model;
            // This runs after the base constructor and so overrides the true default; Transform
            // then returns SpecificFragment alone, without head, style element or container.
            _addHtmlHeader = false;
        }

        /// <summary>
        /// Table layout for limited quantities.
        /// </summary>
        protected override string SpecificFragment()
        {
            StringBuilder html = new();

            html.Append($@"<table>");
            html.Append($@"<tr>");
            // Each first-row header spans two columns, and the second row repeats InnerCaseTitle
            // and Piece2011Title under each one, giving four columns in all. The body rows below
            // match this width: four cells, or one cell with colspan 4.
            html.Append($@"    <th colspan=""2"">{_model.GroupCases2011Title}</th>");
            html.Append($@"    <th colspan=""2"">{_model.InnerCases2011Title}</th>");
            html.Append($@"</tr>");
            html.Append($@"<tr>");
            html.Append($@"    <th>{_model.InnerCaseTitle}</th>");
            html.Append($@"    <th>{_model.Piece2011Title}</th>");
            html.Append($@"    <th>{_model.InnerCaseTitle}</th>");
            html.Append($@"    <th>{_model.Piece2011Title}</th>");
            html.Append($@"</tr>");
            html.Append($@"      ");

            // Check limited quantities
            if (_model.DenyLqEnabled)
            {
                // In the denied case a single bold row across all four columns carries DenyLqTitle
                // and no quantities.
                html.Append($@"<tr class=""font-weight-bold"">");
                html.Append($@"    <td colspan=""4"">{_model.DenyLqTitle}</td>");
                html.Append($@"</tr>");
            }
            else
            {
                // In the allowed case a bold red row puts Id in the first and third cells and the
                // fixed text 30 kg and 20 kg in the second and fourth.
                html.Append($@"<tr class=""font-weight-bold text-danger"">");
                html.Append($@"    <td>{_model.Id}</td>");
                html.Append($@"    <td>30 kg</td>");
                html.Append($@"    <td>{_model.Id}</td>");
                html.Append($@"    <td>20 kg</td>");
                html.Append($@"</tr>");
            }
            html.Append($@"</table>");
            html.Append($@"");

            // Show additional markings if enabled
            if (_model.AllInfo)
            {
                html.Append($@"<table class=""table table-bordered"">");
                html.Append($@"<tr>");
                html.Append($@"    <td><img src=""{_model.Marking2011ImagePath}""/></td>");
                html.Append($@"    <td>{_model.Marking2011Title}</td>");
                html.Append($@"    <td><img src=""{_model.MarkingPlane2011ImagePath}""/></td>");
                html.Append($@"    <td>{_model.MarkingPlane2011Title}</td>");
                html.Append($@"</tr>");
                html.Append($@"</table>");

                html.Append($@"<table>");

                html.Append($@"<tr>");
                html.Append($@"    <td class=""font-weight-bold"">{_model.SignCar11Title}</td>");
                html.Append($@"</tr>");
                html.Append($@"<tr>");
                // The SingCar11 image paths each get their own row, so the two images stack
                // vertically under the SignCar11Title row.
                html.Append($@"    <td><img src=""{_model.SingCar11Image1Path}"" /></td>");
                html.Append($@"</tr>");
                html.Append($@"<tr>");
                html.Append($@"    <td><img src=""{_model.SingCar11Image2Path}"" /></td>");
                html.Append($@"</tr>");

                html.Append($@"</table>");
            }

            return html.ToString();
        }
    }
}
