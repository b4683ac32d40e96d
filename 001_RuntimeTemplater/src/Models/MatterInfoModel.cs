/*
 * Gathers titles, values, visibility flags and StringPairDto data describing one matter for
 * display. No string or list has an initializer, so every one starts null. This includes the lists
 * and single pairs declared without a nullable mark, so readers must not assume an empty list. The
 * three bool flags start false.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays
#pragma warning disable CA1002 // Do not expose generic lists

    /// <summary>
    /// Each Title string is a separate member from the value beside it; nothing here fills one from
    /// the other.
    /// </summary>
    public class MatterInfoModel : BaseModel
    {
        public string? MatterNameTitle { get; set; }

        public string? MatterName { get; set; }

        public string? MatterClassTitle { get; set; }

        public string? MatterClass { get; set; }

        public string? MatterClassCodeTitle { get; set; }

        public string? MatterClassCode { get; set; }

        public string? MatterCaseClassTitle { get; set; }

        public string? MatterCaseClass { get; set; }

        public string? MatterDangerIdentifierTitle { get; set; }

        public string? MatterDangerIdentifier { get; set; }

        public string? MatterUnTitle { get; set; }

        public string? MatterUn { get; set; }

        public string? SafetyMarksTitle { get; set; }

        /// <summary>
        /// A nullable list of plain strings, unlike the StringPairDto lists further down.
        /// </summary>
        public List<string>? SafetyMarks { get; set; }

        public string? CasTitle { get; set; }

        public string? Cas { get; set; }

        public string? RSentencesTitle { get; set; }

        public string? RSentences { get; set; }

        public string? SSentencesTitle { get; set; }

        public string? SSentences { get; set; }

        public string? UnderlimitTitle { get; set; }

        public string? Underlimit { get; set; }

        public string? LimitQuantityTitle { get; set; }

        public string? LimitQuantity { get; set; }

        public string? VynMnozTitle { get; set; }

        public string? VynMnoz { get; set; }

        public string? MdsTitle { get; set; }

        public string? Mds { get; set; }

        /// <summary>
        /// Starts false and is not computed from Ergs. A caller that sets Ergs must also set this
        /// flag if it is wanted.
        /// </summary>
        public bool ErgsVisible { get; set; }

        public string? ErgsTitle { get; set; }

        public string? Ergs { get; set; }

        public string? ImdgNoteTitle { get; set; }

        public string? ImdgNote { get; set; }

        public string? SpecialLawTitle { get; set; }

        public string? SpecialLaw { get; set; }

        public string? PokProBalTitle { get; set; }

        /// <summary>
        /// Marked nullable, while the later StringPairDto lists are not, though none of them has an
        /// initializer.
        /// </summary>
        public List<StringPairDto>? PokProBal { get; set; }

        public string? SpecialLawCaseTitle { get; set; }

        public List<StringPairDto> SpecialLawCase { get; set; }

        public string? LawCommonPackTitle { get; set; }

        public List<StringPairDto> LawCommonPack { get; set; }

        /// <summary>
        /// TunnelsVisible and TankCarTypeVisible both start false and are set separately from the
        /// pair properties beside them.
        /// </summary>
        public bool TunnelsVisible { get; set; }

        public string? TunnelsTitle { get; set; }

        /// <summary>
        /// A single StringPairDto rather than a list. With no initializer it is null until
        /// assigned, so it must be set before its members are read.
        /// </summary>
        public StringPairDto Tunnels { get; set; }

        public string? PokProPremCistTitle { get; set; }

        public StringPairDto PokProPremCist { get; set; }

        public string? SpecialLawPremCistTitle { get; set; }

        public List<StringPairDto> SpecialLawPremCist { get; set; }

        public string? TankCodeDescriptionsTitle { get; set; }

        public List<StringPairDto> TankCodeDescriptions { get; set; }

        public string? SpecialLawTanksTitle { get; set; }

        public List<StringPairDto> SpecialLawTanks { get; set; }

        public bool TankCarTypeVisible { get; set; }

        public string? TankCarTypeTitle { get; set; }

        public StringPairDto TankCarType { get; set; }

        public string? SpecialLawPieceTransferTitle { get; set; }

        public List<StringPairDto> SpecialLawPieceTransfer { get; set; }

        public string? SpecialLawFreeMattersTitle { get; set; }

        public List<StringPairDto> SpecialLawFreeMatters { get; set; }

        public string? SpecialLowLoadUnloadManipulationTitle { get; set; }

        public List<StringPairDto> SpecialLowLoadUnloadManipulation { get; set; }

        public string? SpecialLawTransportTitle { get; set; }

        public List<StringPairDto> SpecialLawTransport { get; set; }
    }
}
