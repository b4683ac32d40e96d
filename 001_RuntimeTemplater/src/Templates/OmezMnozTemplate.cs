/*
 * Produces the limited-quantity fragment from an OmezMnozModel. In the row-by-row path, every loop
 * over Items checks for an item named LQ0 and treats it differently from the rest. ViewAll and
 * RuleTypeIsZenrenex are read only on that path.
 */
using RuntimeTemplater.Models;
using System.Text;

namespace RuntimeTemplater.Templates
{
    /// <summary>
    /// Builds the limited-quantity table only when VersionLowerThan2011 is set. Otherwise it
    /// inserts the prepared LimitQantityTableContent. The ZENRENEX text block applies in both cases.
    /// </summary>
    public class OmezMnozTemplate : BaseTemplate
    {
        private readonly OmezMnozModel _model;

        public OmezMnozTemplate(OmezMnozModel model) : base(model)
        {
            _model = model;
        }

        protected override string SpecificFragment()
        {
            StringBuilder sb = new StringBuilder();
            if (_model.VersionLowerThan2011)
            {
                sb.Append("    <table>");
                // The header spans two rows. The code column is rowspan 2 and each case group is
                // colspan 2, so the second row holds four labels and each data row needs five
                // cells. InnerCaseTitle and PieceTitle are used under both groups.
                sb.Append("    <tr class=\"font-weight-bold text-center\">");
                sb.Append($"        <th rowspan=\"2\">{_model.CodeTitle}</th>");
                sb.Append($"        <th colspan=\"2\">{_model.GroupCasesTitle}</th>");
                sb.Append($"        <th colspan=\"2\">{_model.InnerCasesTitle}</th>");
                sb.Append("    </tr>");
                sb.Append("    <tr class=\"font-weight-bold text-center\">");
                sb.Append($"        <th>{_model.InnerCaseTitle}</th>");
                sb.Append($"        <th>{_model.PieceTitle}</th>");
                sb.Append($"        <th>{_model.InnerCaseTitle}</th>");
                sb.Append($"        <th>{_model.PieceTitle}</th>");
                sb.Append("    </tr>");
                foreach (var row in _model.Items)
                {
                    // Only an item named exactly "LQ0" gets a bold row showing
                    // WithoutExceptionTitle across the four value columns in place of its numbers.
                    // The comparison is case-sensitive.
                    if (row.Name == "LQ0")
                    {
                        sb.Append("        <tr class=\"font-weight-bold text-center\">");
                        sb.Append($"        <th>{row.Name}</th>");
                        sb.Append($"        <th colspan=\"4\"><div class=\"text-center\"><h1>{_model.WithoutExceptionTitle}</h1></div></th>");
                        sb.Append("        </tr>");
                    }
                    else
                    {
                        sb.Append("        <tr class=\"text-danger font-weight-bold text-center\">");
                        // A non-empty Pozn is appended to the name as a superscript. For example,
                        // Name "LQ3" with Pozn "a" gives LQ3<sup>a</sup>, while a null or empty
                        // Pozn adds nothing.
                        sb.Append($"        <th>{(row.Name + (!string.IsNullOrEmpty(row.Pozn) ? "<sup>" + row.Pozn + "</sup>" : ""))}</th>");
                        // By position, SoVo and SoKus fall under GroupCasesTitle, and VoVo and
                        // VoKus fall under InnerCasesTitle.
                        sb.Append($"        <td>{row.SoVo}</td>");
                        sb.Append($"        <td>{row.SoKus}</td>");
                        sb.Append($"        <td>{row.VoVo}</td>");
                        sb.Append($"        <td>{row.VoKus}</td>");
                        sb.Append("        </tr>");
                    }
                }
                sb.Append("    <tr>");
                // This closing row spans all five columns and joins the four descriptions with
                // line breaks.
                sb.Append($"        <td colspan=\"5\">{_model.Description1Title}<br>{_model.Description2Title}<br>{_model.Description3Title}<br>{_model.Description4Title}</td>");
                sb.Append("    </tr>");
                sb.Append("    </table>");

                // The marking block requires ZENRENEX rules and not ViewAll. It emits one table per
                // item. Images and the UN number come from the model, so non-LQ0 items repeat the
                // same markings.
                if (_model.RuleTypeIsZenrenex && !_model.ViewAll)
                {
                    foreach (var row in _model.Items)
                    {
                        sb.Append($@"                <table>");
                        if (row.Name == "LQ0")
                        {
                            sb.Append($@"                    <tr>");
                            sb.Append($@"                    <td>{_model.DenyLqTitle}</td>");
                            sb.Append($@"                    </tr>");
                        }
                        else
                        {
                            sb.Append($@"                    <tr>");
                            sb.Append($@"                        <td>");
                            sb.Append($@"                            <div class=""text-center"" style=""position: relative"">");
                            // The wrapper is positioned relatively, so the absolute div overlays
                            // its text across the image's full width, 40 percent of the way down.
                            sb.Append($@"                                <img src=""{_model.PieceMarkingImagePath}"" class=""img-responsive"">");
                            sb.Append($@"                                <div style=""position: absolute; top: 40%; left: 0; width: 100%"">");
                            sb.Append($@"                                    <p class=""font-weight-bold"">UN{_model.Un}</p>");
                            sb.Append($@"                                </div>");
                            sb.Append($@"                            </div>");
                            sb.Append($@"                        </td>");
                            sb.Append($@"                        <td>{_model.PieceMarkingTitle}</td>");
                            sb.Append($@"                        <td>");
                            sb.Append($@"                        <img src=""{_model.PieceMarkingMoreImagePath}""/>");
                            sb.Append($@"                        </td>");
                            sb.Append($@"                        <td>{_model.PieceMarkingMoreTitle}</td>");
                            sb.Append($@"                    </tr>");
                        }
                        sb.Append($@"                </table>");
                    }
                }

                // DescriptionTitle is written on this path whatever the values of ViewAll and the
                // rule type.
                sb.Append("    <table>");
                sb.Append("        <tr>");
                sb.Append($"        <td>{_model.DescriptionTitle}</td>");
                sb.Append("        </tr>");
                sb.Append("    </table>");

                // These sign tables depend only on ViewAll, not on RuleTypeIsZenrenex. Each
                // non-LQ0 item adds an identical table with SignCar11Title and two images, so
                // three such items give three copies, while LQ0 items add nothing.
                if (!_model.ViewAll)
                {
                    foreach (var row in _model.Items)
                    {
                        if (row.Name != "LQ0")
                        {
                            sb.Append($@"                <table class=""text-center"">");
                            sb.Append($@"                <tr>");
                            sb.Append($@"                    <td class=""font-weight-bold"">{_model.SignCar11Title}</td>");
                            sb.Append($@"                </tr>");
                            sb.Append($@"                <tr>");
                            sb.Append($@"                    <td><img src=""{_model.SignCar11ImagePath1}"" /></td>");
                            sb.Append($@"                </tr>");
                            sb.Append($@"                <tr>");
                            sb.Append($@"                    <td><img src=""{_model.SignCar11ImagePath2}"" /></td>");
                            sb.Append($@"                </tr>");
                            sb.Append($@"                </table>");
                        }
                    }
                }
            }
            else
            {
                // On this path, Items, ViewAll and RuleTypeIsZenrenex are not read, and the
                // content is inserted as given.
                sb.Append($"{_model.LimitQantityTableContent}");
            }

            if (_model.ZenrenexTextContentEnabled)
            {
                sb.Append("    <table class=\"table table-bordered\">");
                sb.Append("    <tr>");
                sb.Append($"        <td>{_model.ZenrenexTextContent}</td>");
                sb.Append("    </tr>");
                sb.Append("    </table>");
            }

            return sb.ToString();
        }
    }
}
