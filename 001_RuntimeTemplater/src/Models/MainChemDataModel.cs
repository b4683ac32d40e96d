/*
 * Holds the texts, flags and list data for one view as settable properties grouped under ZENRENEX,
 * CLP and DSD, with no logic of its own. Every string starts empty and every list starts as a new
 * empty list. Readers can therefore enumerate or concatenate any member without a null check,
 * unless a caller assigns null. All three flags start true, so the not-found and disabled cases
 * appear only when a caller clears them.
 */
using System.Collections.Generic;
using RuntimeTemplater.Dtos;

namespace RuntimeTemplater.Models
{
#pragma warning disable CA1819 // Properties should not return arrays
#pragma warning disable CA1002 // Do not expose generic lists

    public class MainChemDataModel : BaseModel
    {
        public string ObecneInfoTitle { get; set; } = "";

        public string CasTitle { get; set; } = "";

        public string Cas { get; set; } = "";

        public string CisloEsTitle { get; set; } = "";

        public string CisloEs { get; set; } = "";

        public string IndexCisloTitle { get; set; } = "";

        public string IndexCislo { get; set; } = "";

        public string ZnaceniTitle { get; set; } = "";

        public string KlasifikaceTitle { get; set; } = "";

        // ZENRENEX

        public string ZenrenexTitle { get; set; } = "";

        public string ZenrenexSynonyms { get; set; } = "";

        /// <summary>
        /// Holds one plain string per pictogram. The list is created empty, so nothing appears
        /// unless entries are added.
        /// </summary>
        public List<string> ZenrenexZnackyImagePaths { get; set; } = new List<string>();

        public string ZenrenexTridaTitle { get; set; } = "";

        public string ZenrenexTrida { get; set; } = "";

        public string ZenrenexKlasKodTitle { get; set; } = "";

        public string ZenrenexKlasKod { get; set; } = "";

        public string ZenrenexKlasKodHint { get; set; } = "";

        public string ZenrenexObalSkupTitle { get; set; } = "";

        public string ZenrenexObalSkup { get; set; } = "";

        public string ZenrenexKemlKodTitle { get; set; } = "";

        public string ZenrenexKemlKod { get; set; } = "";

        public string ZenrenexKemlKodHint { get; set; } = "";

        public string BrineTroCisloTitle { get; set; } = "";

        public string BrineTroCislo { get; set; } = "";

        // CLP

        public bool ClpFound { get; set; } = true;

        /// <summary>
        /// Starts empty while ClpFound starts true. A caller switching to the not-found case must
        /// set both, because neither property changes the other.
        /// </summary>
        public string ClpNotFoundText { get; set; } = "";

        public string ClpTitle { get; set; } = "";

        public string ClpSynonyms { get; set; } = "";

        public List<string> ClpZnackyImagePaths { get; set; } = new List<string>();

        public string ClpSignalWordTitle { get; set; } = "";

        public string ClpSignalWord { get; set; } = "";

        public string ClpHVetyTitle { get; set; } = "";

        public string ClpPVetyTitle { get; set; } = "";

        /// <summary>
        /// Each entry is a StringTripleDto, one string wider than the StringPairDto entries of
        /// ClpEuhVety.
        /// </summary>
        public List<StringTripleDto> ClpHVety { get; set; } = new List<StringTripleDto>();

        public string ClpEuhVetyTitle { get; set; } = "";

        public List<StringPairDto> ClpEuhVety { get; set; } = new List<StringPairDto>();

        public string ClpSeznamPVetTitle { get; set; } = "";

        public string ClpKlasifikaceTitle { get; set; } = "";

        public List<StringQuadDto> ClpKlasifikaceItems { get; set; } = new List<StringQuadDto>();

        // DSD

        public bool DsdEnabled { get; set; } = true;

        /// <summary>
        /// Independent of DsdEnabled. Both start true, and the model never derives one from the
        /// other.
        /// </summary>
        public bool DsdFound { get; set; } = true;

        public string DsdNotFoundText { get; set; } = "";

        public string DsdTitle { get; set; } = "";

        public string DsdSynonyms { get; set; } = "";

        /// <summary>
        /// Unlike the ZENRENEX and CLP pictogram lists of plain strings, each DSD pictogram entry is a
        /// pair of strings.
        /// </summary>
        public List<StringPairDto> DsdZnackyImagePaths { get; set; } = new List<StringPairDto>();

        public string DsdRVetyTitle { get; set; } = "";

        public List<StringPairDto> DsdRVety { get; set; } = new List<StringPairDto>();

        public string DsdSVetyTitle { get; set; } = "";

        public List<StringPairDto> DsdSVety { get; set; } = new List<StringPairDto>();

        public string DsdKlasifikaceTitle { get; set; } = "";

        /// <summary>
        /// Holds rows of StringPairDto lists, so rows may differ in length. Only the outer list
        /// exists at construction, and the caller must create each row list.
        /// </summary>
        public List<List<StringPairDto>> DsdKlasifikaceItems { get; set; } = new List<List<StringPairDto>>();
    }
}
