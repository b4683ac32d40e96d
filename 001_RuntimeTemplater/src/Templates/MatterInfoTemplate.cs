/*
 * Renders a MatterInfoModel as a flat run of h4 heading and paragraph pairs, in the fixed order
 * set by SpecificFragment. Scalar values go through PrepareValuePair, which replaces null, empty
 * or whitespace-only text with "-". A list property becomes "-" when it is empty; otherwise it
 * becomes the paragraphs that PrepareStringPairs and PrepareStringPair build from each
 * StringPairDto. Some entries are written only when their Visible flag is true.
 */
using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RuntimeTemplater.Templates
{
    public class MatterInfoTemplate : BaseTemplate
    {
        private readonly MatterInfoModel _model;

        /// <summary>
        /// Unlike the other templates shown here, this constructor sets the inherited
        /// _addHtmlHeader to false.
        /// </summary>
        public MatterInfoTemplate(MatterInfoModel model) : base(model)
        {
            _model = model;
            _addHtmlHeader = false;
        }

        protected override string SpecificFragment()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(PrepareValuePair(_model.MatterNameTitle, _model.MatterName));
            sb.Append(PrepareValuePair(_model.MatterClassTitle, _model.MatterClass));
            sb.Append(PrepareValuePair(_model.MatterClassCodeTitle, _model.MatterClassCode));
            sb.Append(PrepareValuePair(_model.MatterCaseClassTitle, _model.MatterCaseClass));
            sb.Append(PrepareValuePair(_model.MatterDangerIdentifierTitle, _model.MatterDangerIdentifier));
            sb.Append(PrepareValuePair(_model.MatterUnTitle, _model.MatterUn));
            // Every list section follows this rule: when Count is 0, "-" is written as the value.
            // Count is read directly, so a null list throws a NullReferenceException.
            if (_model.SafetyMarks.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.SafetyMarksTitle, "-"));
            }
            else
            {
                // Each safety mark string becomes the src of a 100 by 100 img tag, and the tags
                // are joined with no separator. Two marks therefore give two adjacent images in
                // one paragraph. The joined string is not blank, so PrepareValue leaves it
                // unchanged.
                sb.Append(PrepareValuePair(_model.SafetyMarksTitle, string.Join("", _model.SafetyMarks.Select(x => $"<img src=\"{x}\" style=\"width: 100px; height: 100px;\"/>"))));
            }
            sb.Append(PrepareValuePair(_model.CasTitle, _model.Cas));
            sb.Append(PrepareValuePair(_model.RSentencesTitle, _model.RSentences));
            sb.Append(PrepareValuePair(_model.SSentencesTitle, _model.SSentences));
            sb.Append(PrepareValuePair(_model.UnderlimitTitle, _model.Underlimit));
            sb.Append(PrepareValuePair(_model.LimitQuantityTitle, _model.LimitQuantity));
            sb.Append(PrepareValuePair(_model.VynMnozTitle, _model.VynMnoz));
            sb.Append(PrepareValuePair(_model.SpecialLawTitle, _model.SpecialLaw));
            if (_model.PokProBal.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.PokProBalTitle, "-"));
            }
            else
            {
                // The paragraphs built by PrepareStringPairs are passed as text, so
                // PrepareValuePair places them inside its own outer p element.
                sb.Append(PrepareValuePair(_model.PokProBalTitle, PrepareStringPairs(_model.PokProBal)));
            }
            if (_model.SpecialLawCase.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.SpecialLawCaseTitle, "-"));
            }
            else
            {
                sb.Append(PrepareValuePair(_model.SpecialLawCaseTitle, PrepareStringPairs(_model.SpecialLawCase)));
            }
            if (_model.LawCommonPack.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.LawCommonPackTitle, "-"));
            }
            else
            {
                sb.Append(PrepareValuePair(_model.LawCommonPackTitle, PrepareStringPairs(_model.LawCommonPack)));
            }
            if (_model.TunnelsVisible)
            {
                // Tunnels is a single StringPairDto rendered with addTitle true, so its
                // Description appears as an h6 above the value. It is written only when
                // TunnelsVisible is true.
                sb.Append(PrepareValuePair(_model.TunnelsTitle, PrepareStringPair(_model.Tunnels, true)));
            }
            // PokProPremCist is always written, with addTitle false, so only its value appears, or
            // "-" when that value is blank.
            sb.Append(PrepareValuePair(_model.PokProPremCistTitle, PrepareStringPair(_model.PokProPremCist)));
            if (_model.SpecialLawPremCist.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.SpecialLawPremCistTitle, "-"));
            }
            else
            {
                sb.Append(PrepareValuePair(_model.SpecialLawPremCistTitle, PrepareStringPairs(_model.SpecialLawPremCist)));
            }
            if (_model.TankCodeDescriptions.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.TankCodeDescriptionsTitle, "-"));
            }
            else
            {
                sb.Append(PrepareValuePair(_model.TankCodeDescriptionsTitle, PrepareStringPairs(_model.TankCodeDescriptions)));
            }
            if (_model.SpecialLawTanks.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.SpecialLawTanksTitle, "-"));
            }
            else
            {
                sb.Append(PrepareValuePair(_model.SpecialLawTanksTitle, PrepareStringPairs(_model.SpecialLawTanks)));
            }
            if (_model.TankCarTypeVisible)
            {
                sb.Append(PrepareValuePair(_model.TankCarTypeTitle, PrepareStringPair(_model.TankCarType, true)));
            }
            if (_model.SpecialLawPieceTransfer.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.SpecialLawPieceTransferTitle, "-"));
            }
            else
            {
                sb.Append(PrepareValuePair(_model.SpecialLawPieceTransferTitle, PrepareStringPairs(_model.SpecialLawPieceTransfer)));
            }
            if (_model.SpecialLawFreeMatters.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.SpecialLawFreeMattersTitle, "-"));
            }
            else
            {
                sb.Append(PrepareValuePair(_model.SpecialLawFreeMattersTitle, PrepareStringPairs(_model.SpecialLawFreeMatters)));
            }
            if (_model.SpecialLowLoadUnloadManipulation.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.SpecialLowLoadUnloadManipulationTitle, "-"));
            }
            else
            {
                sb.Append(PrepareValuePair(_model.SpecialLowLoadUnloadManipulationTitle, PrepareStringPairs(_model.SpecialLowLoadUnloadManipulation)));
            }
            if (_model.SpecialLawTransport.Count == 0)
            {
                sb.Append(PrepareValuePair(_model.SpecialLawTransportTitle, "-"));
            }
            else
            {
                sb.Append(PrepareValuePair(_model.SpecialLawTransportTitle, PrepareStringPairs(_model.SpecialLawTransport)));
            }
            sb.Append(PrepareValuePair(_model.MdsTitle, _model.Mds));
            // Ergs is the only scalar entry gated by a Visible flag; Mds and ImdgNote are written
            // every time.
            if (_model.ErgsVisible)
            {
                sb.Append(PrepareValuePair(_model.ErgsTitle, _model.Ergs));
            }
            sb.Append(PrepareValuePair(_model.ImdgNoteTitle, _model.ImdgNote));
            return sb.ToString();
        }

        /// <summary>
        /// Blank means null, empty or whitespace only. For example, "  " becomes "-", while "0" is
        /// kept as it is.
        /// </summary>
        private string PrepareValue(string value) => !string.IsNullOrWhiteSpace(value) ? value : "-";

        /// <summary>
        /// Every entry takes this shape, including entries whose value is already HTML: the header
        /// in an h4, then the prepared value in a p.
        /// </summary>
        private string PrepareValuePair(string header, string text)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"<h4>{header}</h4>");
            sb.Append($"<p>{PrepareValue(text)}</p>");
            return sb.ToString();
        }

        /// <summary>
        /// SpecificFragment never passes addTitle as true here, so list items show values only. An
        /// empty list yields an empty string, but callers check Count first and write "-" instead.
        /// </summary>
        private string PrepareStringPairs(List<StringPairDto> pairs, bool addTitle = false)
        {
            StringBuilder sb = new StringBuilder();
            foreach (StringPairDto pair in pairs)
                sb.Append(PrepareStringPair(pair, addTitle));
            return sb.ToString();
        }

        /// <summary>
        /// With addTitle true, a pair with Description "A" and an empty Value gives
        /// &lt;h6&gt;A&lt;/h6&gt;&lt;p&gt;-&lt;/p&gt;; with addTitle false, it gives only
        /// &lt;p&gt;-&lt;/p&gt;. Only Value goes through PrepareValue; Description is inserted
        /// unchanged.
        /// </summary>
        private string PrepareStringPair(StringPairDto pair, bool addTitle = false) => addTitle ? $"<h6>{pair.Description}</h6><p>{PrepareValue(pair.Value)}</p>" : "<p>" + PrepareValue(pair.Value) + "</p>";
    }
}
