/*
 * Renders an equipment page: a logo, a centered header, up to three titled lists of
 * image-and-caption items, a rule and a three-line footer. Parts one and two are always written,
 * while part three depends on PartThreeEnabled. StylesFragment supplies the equipmentImage class
 * that every item image uses, so both overrides are needed for the intended item size.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Template for showing equipment.
    /// </summary>
    public class EquipmentTemplate : BaseTemplate
    {
        /// <summary>
        /// This is the same object that was given to the base constructor, held with its concrete
        /// type so the EquipmentModel members can be read.
        /// </summary>
        private readonly EquipmentModel _model;

        public EquipmentTemplate(EquipmentModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// Builds the template style.
        /// </summary>
        protected override string StylesFragment()
        {
            // Caps each item image at 120 by 120 pixels; the logo instead gets its own inline
            // 200-pixel limit.
            return @".equipmentImage{ max-width: 120px; max-height: 120px; }";
        }

        /// <summary>
        /// Builds the specific content for EquipmentModel.
        /// </summary>
        protected override string SpecificFragment()
        {
            StringBuilder html = new();

            // Logo
            html.Append($@"<img class=""img-fluid rounded"" src=""{_model.SoldarelLogoPath}"" style=""max-width:200px;max-height:200px;"" />");

            // Header
            html.Append($@"<h1 class=""text-center"">{_model.HeaderTitle}</h1>");

            html.Append($@"<br>");

            // Part 1
            html.Append($@"<p><strong>{_model.PartOneTitle}</strong></p>");

            html.Append($@"<ul class=""list-group"">");
            // Each item becomes one list-group-item holding a figure with its ImagePath image and
            // Title caption; an empty list still writes an empty ul. Parts two and three repeat
            // this same markup.
            foreach (var item in _model.PartOneItems)
            {
                html.Append($@"    <li class=""list-group-item"">");
                html.Append($@"        <figure class=""figure"">");
                html.Append($@"            <img src=""{item.ImagePath}"" class=""equipmentImage figure-img img-fluid rounded"">");
                html.Append($@"            <figcaption class=""figure-caption text-left"">{item.Title}</figcaption>");
                html.Append($@"        </figure>");
                html.Append($@"    </li>");
            }
            html.Append($@"</ul>");

            html.Append($@"<br>");
            // Appending the empty string adds no output.
            html.Append($@"");

            // Part 2
            html.Append($@"<p><strong>{_model.PartTwoTitle}</strong></p>");

            html.Append($@"");
            html.Append($@"<ul class=""list-group"">");
            foreach (var item in _model.PartTwoItems)
            {
                html.Append($@"    <li class=""list-group-item"">");
                html.Append($@"        <figure class=""figure"">");
                html.Append($@"            <img src=""{item.ImagePath}"" class=""equipmentImage figure-img img-fluid rounded"">");
                html.Append($@"            <figcaption class=""figure-caption text-left"">{item.Title}</figcaption>");
                html.Append($@"        </figure>");
                html.Append($@"    </li>");
            }
            html.Append($@"</ul>");

            html.Append($@"<br>");
            html.Append($@"");

            // Part 3
            if (_model.PartThreeEnabled)
            {
                // The title and list of part three are written together or not at all; when it is
                // disabled, the br and hr that follow still separate the lists from the footer.
                html.Append($@"    <p><strong>{_model.PartThreeTitle}</strong></p>");
                html.Append($@"    <ul class=""list-group"">");
                foreach (var item in _model.PartThreeItems)
                {
                    html.Append($@"        <li class=""list-group-item"">");
                    html.Append($@"            <figure class=""figure"">");
                    html.Append($@"                <img src=""{item.ImagePath}"" class=""equipmentImage figure-img img-fluid rounded"">");
                    html.Append($@"                <figcaption class=""figure-caption text-left"">{item.Title}</figcaption>");
                    html.Append($@"            </figure>");
                    html.Append($@"        </li>");
                }
                html.Append($@"    </ul>");
            }

            html.Append($@"");
            html.Append($@"<br>");
            html.Append($@"<hr>");
            html.Append($@"");


            // Footer
            html.Append($@"<footer>");
            html.Append($@"    <div class=""container-fluid text-center"">");
            // The three footer titles share one small paragraph, split by br elements, inside a
            // centered container.
            html.Append($@"        <p><small>{_model.FooterTitleOne}<br>{_model.FooterTitleTwo}<br>{_model.FooterTitleThree}</small></p>");
            html.Append($@"    </div>");
            html.Append($@"</footer>");

            return html.ToString();
        }
    }
}
