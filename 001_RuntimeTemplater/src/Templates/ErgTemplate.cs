/*
 * Renders an emergency guide page for one ErgModel entry. StylesFragment paints the body with a
 * fixed orange background, and SpecificFragment writes a dark banner with the guide number and
 * name, then three cards. The cards hold potential hazards (health, fire or explosion), public
 * safety (general text, protective clothing, evacuation) and emergency response (fire, spill or
 * leak, first aid). Each subsection pairs a gray label with its content, so every title and
 * content value from the model appears once, in this fixed order.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Template for ERG guide rendering.
    /// </summary>
    public class ErgTemplate : BaseTemplate
    {
        private readonly ErgModel _model;

        public ErgTemplate(ErgModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// Styles for ERG preview.
        /// </summary>
        protected override string StylesFragment()
        {
            StringBuilder builder = new();

            // The rule targets body, so the orange fills the page background; it is the only style
            // this template adds.
            var backgroundColor = "#f79727";
            builder.Append(@$"body{{ background-color: {backgroundColor} }}");

            return builder.ToString();
        }

        /// <summary>
        /// ERG HTML layout.
        /// </summary>
        protected override string SpecificFragment()
        {
            StringBuilder builder = new();

            // Despite its name, background is used as the text color on the dark card headers.
            // headerColor holds the same value as headerBackgroundColor and is used as the text
            // color on the gray labels, so the result is light text on dark headers and dark text
            // on gray labels.
            var background = "#fff";
            var headerBackgroundColor = "#231f20";
            var headerColor = "#231f20";
            var cardHeaderBackgroundColor = "#bcbdc0";

            // The guide number sits in bold after the literal word GUIDE, and the name follows in
            // the same h3.
            builder.Append(@$"<div class=""card p-3 mb-2"" style=""background-color: {headerBackgroundColor}; color: {background}; "">");
            builder.Append(@$"<h3 class=""text-center""><strong>GUIDE {_model.ErgNumber}</strong> - {_model.ErgName}</h3>");
            builder.Append(@$"</div>");
            // Empty appends add nothing, and the tabs and spaces inside the strings only add
            // whitespace between tags.
            builder.Append(@$"");

            builder.Append(@$"	<div class=""card mb-2"" style=""border: 0;"">");
            builder.Append(@$"		<h5 class=""card-header text-center"" style=""background-color: {headerBackgroundColor}; color: {background}; "">{_model.PotentionalHazardsTitle}</h5>");
            builder.Append(@$"		<div class=""card-body"" style=""padding: 0;"">");
            // The d-inline-flex wrapper lets the gray label take only the width of its text
            // instead of the full card; the content follows in an ml-2 div with a small left
            // margin.
            builder.Append(@$"            <div class=""d-inline-flex"">");
            builder.Append(@$"                <h6 class=""card-title"" style=""background-color: {cardHeaderBackgroundColor}; color: {headerColor}; padding: 0.3em;"">{_model.HealthHazardsTitle}</h6>");
            builder.Append(@$"            </div>");
            builder.Append(@$"            <div class=""ml-2"">{_model.HealthHazardsContent}</div>");
            builder.Append(@$"		</div>");
            builder.Append(@$"		<div class=""card-body"" style=""padding: 0;"">");
            builder.Append(@$"            <div class=""d-inline-flex"">");
            builder.Append(@$"                <h6 class=""card-title"" style=""background-color: {cardHeaderBackgroundColor}; color: {headerColor}; padding: 0.3em;"">{_model.FireOrExplosionHazardsTitle}</h6>");
            builder.Append(@$"            </div>");
            builder.Append(@$"            <div class=""ml-2"">{_model.FireOrExplosionHazardsContent}</div>");
            builder.Append(@$"		</div>");
            builder.Append(@$"	</div>");
            builder.Append(@$"");

            builder.Append(@$"");
            builder.Append(@$"	<div class=""card mb-2"" style=""border: 0;"">");
            builder.Append(@$"		<h5 class=""card-header text-center"" style=""background-color: {headerBackgroundColor}; color: {background}; "">{_model.PublicSafetyTitle}</h5>");
            builder.Append(@$"		<div class=""card-body"" style=""padding: 0;"">");
            // Public safety opens with its content directly, without a gray label, unlike every
            // other subsection.
            builder.Append(@$"            <div class=""ml-2"">{_model.PublicSafetyContent}</div>");
            builder.Append(@$"		</div>");
            builder.Append(@$"		<div class=""card-body"" style=""padding: 0;"">");
            builder.Append(@$"            <div class=""d-inline-flex"">");
            builder.Append(@$"                <h6 class=""card-title"" style=""background-color: {cardHeaderBackgroundColor}; color: {headerColor}; padding: 0.3em;"">{_model.ProtectiveClothingTitle}</h6>");
            builder.Append(@$"            </div>");
            builder.Append(@$"            <div class=""ml-2"">{_model.ProtectiveClothingContent}</div>");
            builder.Append(@$"		</div>");
            builder.Append(@$"		<div class=""card-body"" style=""padding: 0;"">");
            builder.Append(@$"            <div class=""d-inline-flex"">");
            builder.Append(@$"                <h6 class=""card-title"" style=""background-color: {cardHeaderBackgroundColor}; color: {headerColor}; padding: 0.3em;"">{_model.EvacuationTitle}</h6>");
            builder.Append(@$"            </div>");
            builder.Append(@$"            <div class=""ml-2"">{_model.EvacuationContent}</div>");
            builder.Append(@$"		</div>");
            builder.Append(@$"	</div>");
            builder.Append(@$"");

            builder.Append(@$"");
            builder.Append(@$"	<div class=""card mb-2"" style=""border: 0;"">");
            // The third card repeats the label and content pattern for its three subsections;
            // adding a subsection means copying a whole card-body block, including its closing
            // div.
            builder.Append(@$"		<h5 class=""card-header text-center"" style=""background-color: {headerBackgroundColor}; color: {background}; "">{_model.EmergencyResonseTitle}</h5>");
            builder.Append(@$"		<div class=""card-body"" style=""padding: 0;"">");
            builder.Append(@$"            <div class=""d-inline-flex"">");
            builder.Append(@$"                <h6 class=""card-title"" style=""background-color: {cardHeaderBackgroundColor}; color: {headerColor}; padding: 0.3em;"">{_model.FireTitle}</h6>");
            builder.Append(@$"            </div>");
            builder.Append(@$"            <div class=""ml-2"">{_model.FireContent}</div>");
            builder.Append(@$"		</div>");
            builder.Append(@$"		<div class=""card-body"" style=""padding: 0;"">");
            builder.Append(@$"            <div class=""d-inline-flex"">");
            builder.Append(@$"                <h6 class=""card-title"" style=""background-color: {cardHeaderBackgroundColor}; color: {headerColor}; padding: 0.3em;"">{_model.SpillOrLeakTitle}</h6>");
            builder.Append(@$"            </div>");
            builder.Append(@$"            <div class=""ml-2"">{_model.SpillOrLeakContent}</div>");
            builder.Append(@$"		</div>");
            builder.Append(@$"		<div class=""card-body"" style=""padding: 0;"">");
            builder.Append(@$"            <div class=""d-inline-flex"">");
            builder.Append(@$"                <h6 class=""card-title"" style=""background-color: {cardHeaderBackgroundColor}; color: {headerColor}; padding: 0.3em;"">{_model.FirstAidTitle}</h6>");
            builder.Append(@$"            </div>");
            builder.Append(@$"            <div class=""ml-2"">{_model.FirstAidContent}</div>");
            builder.Append(@$"		</div>");
            builder.Append(@$"	</div>");

            return builder.ToString();
        }
    }
}
