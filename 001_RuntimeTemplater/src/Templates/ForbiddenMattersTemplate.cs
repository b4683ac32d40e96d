/*
 * Renders a heading and a table with one row per entry in Matters, marking entries in the list
 * with the alert-danger class.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Template for forbidden matters grid.
    /// </summary>
    public class ForbiddenMattersTemplate : BaseTemplate
    {
        private readonly ForbiddenMattersModel _model;

        public ForbiddenMattersTemplate(ForbiddenMattersModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// Forbidden matters layout.
        /// </summary>
        protected override string SpecificFragment()
        {
            StringBuilder html = new();

            html.Append($@"<h3>{_model.Heading}</h3>");

            html.Append($@"<table>");
            foreach (var item in _model.Matters)
            {
                // The opening tag is built in three appends so the class attribute is inserted
                // only for entries whose IsInTheList is true; the closing bracket must follow in
                // every case.
                html.Append("<tr");
                // If forbidden UN, set class
                if (item.IsInTheList)
                {
                    html.Append(@" class=""alert-danger""");
                }
                html.Append($@">");

                html.Append($@"<td>{item.Un}</td>");
                html.Append($@"<td>{item.Name}</td>");
                html.Append($@"<td>{item.P3a}</td>");
                html.Append($@"<td>{item.P3b}</td>");
                // The last cell repeats the model-wide TransportDenied text on every row, whether
                // or not the entry is in the list. An empty Matters gives a table with no rows.
                html.Append($@"<td>{_model.TransportDenied}</td>");

                html.Append($@"</tr>");
            }
            html.Append($@"</table>");

            return html.ToString();
        }
    }
}
