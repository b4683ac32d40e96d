/*
 * Holds the view-model state as dozens of [ObservableProperty] fields. For each one, the
 * CommunityToolkit.Mvvm source generator emits a public property that raises PropertyChanging and
 * PropertyChanged, along with partial OnXxxChanging and OnXxxChanged hooks. The class must stay
 * partial because those generated members live in another part of it. Alongside them are a few
 * plain private fields and readonly service references. Only the generated properties notify
 * listeners, so code that writes a backing field directly leaves bound views showing the old
 * value.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Logic.Config;
using Logic.Features.Drawing;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Logic.Helpers.Search;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using RuntimeTemplater.Dtos;

namespace Logic.ViewModels;

public partial class MainViewModel : BaseViewModel
{
    /// <summary>
    /// This is a plain string rather than an observable field, so assigning it raises no
    /// notification and nothing can bind to it. Like every unassigned string field, it starts as
    /// null.
    /// </summary>
    private string _firstLatkaIdToLoad;
    /// <summary>
    /// The generator turns this into PodmCisternyEnabled by dropping the leading underscore and
    /// capitalising the first letter. The same naming rule applies to every [ObservableProperty]
    /// field here.
    /// </summary>
    [ObservableProperty] private bool _podmCisternyEnabled;
    /// <summary>
    /// This flag is declared outside the CommandPalette region, while its Checked partner sits
    /// inside it. Region directives only group lines in the editor and have no effect on
    /// compilation or on the generated members.
    /// </summary>
    [ObservableProperty] private bool _podmVolneLozeneEnabled;

    /// <summary>
    /// This field is not observable, so replacing the object updates no generated property by
    /// itself. Any view state that depends on it must be copied into the observable fields
    /// explicitly.
    /// </summary>
    private DecryptableZenrenex _currentZenrenex;

    /// <summary>
    /// The generated setter compares the old and new values with
    /// EqualityComparer&lt;ZenrenexImageDto&gt;.Default. It raises notifications and runs the
    /// change hooks only when the two differ, so assigning the same value again does nothing.
    /// </summary>
    [ObservableProperty] private ZenrenexImageDto _podmOznaceniVozidlaSelected;
    /// <summary>
    /// The generated property is named EquipmentPreview, the same as its type, which C# allows.
    /// Inside the class, the compiler resolves the bare name as either the type or the property
    /// depending on context.
    /// </summary>
    [ObservableProperty] private EquipmentPreview _equipmentPreview;

    #region CommandPalette

    /// <summary>
    /// Every Enabled flag is a bool field and so starts as false. Each one stays off until code
    /// assigns true through its generated property.
    /// </summary>
    [ObservableProperty] private bool _kusTypVozidla1Enabled;
    [ObservableProperty] private bool _kusTypVozidla2Enabled;

    /// <summary>
    /// Each flag in this group shares its stem with a string family declared below, for example
    /// ZenrenexErgEnabled with ZenrenexErg and ZenrenexErgTip. The flag and the strings are
    /// separate properties, and setting one never changes the others.
    /// </summary>
    [ObservableProperty] private bool _zenrenexErgEnabled;
    [ObservableProperty] private bool _zenrenexMdEnabled;
    [ObservableProperty] private bool _zenrenexNoEnabled;
    [ObservableProperty] private bool _zenrenexOmezMnozEnabled;
    [ObservableProperty] private bool _zenrenexPodlMnozEnabled;
    [ObservableProperty] private bool _zenrenexTransportDenyEnabled;
    [ObservableProperty] private bool _zenrenexVynMnozEnabled;
    [ObservableProperty] private bool _zenrenexVysoceRizNebVeciEnabled;
    [ObservableProperty] private bool _zenrenexZvlastUstanEnabled;

    /// <summary>
    /// Unlike the surrounding flags, this one carries an Accented suffix. It pairs with the B19Desc
    /// string declared below and also defaults to false.
    /// </summary>
    [ObservableProperty] private bool _b19DescAccented;
    [ObservableProperty] private bool _b19Enabled;

    /// <summary>
    /// There are two numbered Cist kodovani flags, each matching its own value and Tip strings.
    /// Both share the single CistKodovaniCistTitle.
    /// </summary>
    [ObservableProperty] private bool _cistKodovaniCist1Enabled;
    [ObservableProperty] private bool _cistKodovaniCist2Enabled;
    [ObservableProperty] private bool _cistPokProPremCistEnabled;
    [ObservableProperty] private bool _cistTypCistVozEnabled;
    [ObservableProperty] private bool _cistZkusTlakyAHmotEnabled;
    [ObservableProperty] private bool _cistZvlUstanOPremCistEnabled;
    [ObservableProperty] private bool _cistZvlUstanProCistEnabled;

    [ObservableProperty] private bool _genSynonymaEnabled;
    [ObservableProperty] private bool _kusObalyANadobyEnabled;
    [ObservableProperty] private bool _kusObalyZJemnPlechuEnabled;
    [ObservableProperty] private bool _kusStandardKapalinaEnabled;
    [ObservableProperty] private bool _kusTlakoveNadobyEnabled;
    [ObservableProperty] private bool _kusUstanOSpolBalEnabled;
    [ObservableProperty] private bool _kusVelkeNadobyEnabled;
    [ObservableProperty] private bool _kusVelkeObalyEnabled;
    [ObservableProperty] private bool _kusVizOdkazyEnabled;
    [ObservableProperty] private bool _kusZvlUstanProObalyEnabled;
    [ObservableProperty] private bool _kusZvlUstanProPreprKusEnabled;

    /// <summary>
    /// Checked and Enabled here are two independent notifying properties. Changing one raises
    /// notifications for that property only and does not touch its partner.
    /// </summary>
    [ObservableProperty] private bool _podmBatVozidloChecked;
    [ObservableProperty] private bool _podmBatVozidloEnabled;

    /// <summary>
    /// This flag's Enabled partner, PodmCisternyEnabled, is declared near the top of the class.
    /// </summary>
    [ObservableProperty] private bool _podmCisternyChecked;

    [ObservableProperty] private bool _podmDozorNadVozEnabled;
    [ObservableProperty] private bool _podmKusovaPodobaChecked;
    [ObservableProperty] private bool _podmKusovaPodobaEnabled;

    /// <summary>
    /// NahZapisEnabled is grouped with the Podm flags but keeps its own prefix. Its text lives in
    /// NahZapisTitle and NahZapisTip.
    /// </summary>
    [ObservableProperty] private bool _podmPisPokEnabled;
    [ObservableProperty] private bool _nahZapisEnabled;
    [ObservableProperty] private bool _podmPremCisternyChecked;
    [ObservableProperty] private bool _podmPremCisternyEnabled;
    [ObservableProperty] private bool _podmProvozEnabled;
    [ObservableProperty] private bool _podmTunelEnabled;
    /// <summary>
    /// This flag's Enabled partner, PodmVolneLozeneEnabled, is declared near the top of the class.
    /// </summary>
    [ObservableProperty] private bool _podmVolneLozeneChecked;

    [ObservableProperty] private bool _podmVseobUstanEnabled;
    [ObservableProperty] private bool _podmVybavaEnabled;
    [ObservableProperty] private bool _podmZakazSpolNaklEnabled;
    [ObservableProperty] private bool _podmZvlUstanEnabled;

    /// <summary>
    /// These flags match the Prepr string families below, which share stems such as
    /// PreprFlexibilniKontejner.
    /// </summary>
    [ObservableProperty] private bool _preprFlexibilniKontejnerEnabled;
    [ObservableProperty] private bool _preprKontejnerSPlachtouEnabled;
    [ObservableProperty] private bool _preprUzavrenyKontejnerEnabled;
    [ObservableProperty] private bool _preprZvlUstanProLatkyVolLozEnabled;

    #endregion CommandPalette

    /// <summary>
    /// String families share a stem and differ by suffix: a bare value, a Tip and a Title. For
    /// example, KusTypVozidla1, KusTypVozidla1Tip and KusTypVozidla1Title. All of them start as
    /// null rather than an empty string, so bindings see null until something is assigned.
    /// </summary>
    [ObservableProperty] private string _kusTypVozidla1;
    [ObservableProperty] private string _kusTypVozidla1Tip;
    [ObservableProperty] private string _kusTypVozidla1Title;

    [ObservableProperty] private string _kusTypVozidla2;
    [ObservableProperty] private string _kusTypVozidla2Tip;
    [ObservableProperty] private string _kusTypVozidla2Title;

    /// <summary>
    /// Some stems have only a Title field with no value or Tip partner, so they produce just one
    /// generated property.
    /// </summary>
    [ObservableProperty] private string _zenrenexBezpAJineZnackyTitle;

    /// <summary>
    /// ZenrenexErg has a value and a Tip but no Title field.
    /// </summary>
    [ObservableProperty] private string _zenrenexErg;
    [ObservableProperty] private string _zenrenexErgTip;

    /// <summary>
    /// This is a complete family: value, Tip and Title.
    /// </summary>
    [ObservableProperty] private string _zenrenexKemlKod;
    [ObservableProperty] private string _zenrenexKemlKodTip;
    [ObservableProperty] private string _zenrenexKemlKodTitle;

    [ObservableProperty] private string _zenrenexKlasKod;
    [ObservableProperty] private string _zenrenexKlasKodTip;
    [ObservableProperty] private string _zenrenexKlasKodTitle;

    [ObservableProperty] private string _zenrenexMd;
    [ObservableProperty] private string _zenrenexMdTip;
    [ObservableProperty] private string _zenrenexNoTitle;

    [ObservableProperty] private string _zenrenexObalSkup;
    [ObservableProperty] private string _zenrenexObalSkupTip;
    [ObservableProperty] private string _zenrenexObalSkupTitle;

    [ObservableProperty] private string _zenrenexOmezMnoz;
    [ObservableProperty] private string _zenrenexOmezMnozTitle;

    [ObservableProperty] private string _zenrenexPodlMnoz;
    [ObservableProperty] private string _zenrenexPodlMnozTip;
    [ObservableProperty] private string _zenrenexPodlMnozTitle;

    [ObservableProperty] private string _zenrenexPridatDoPreprDoklTitle;

    [ObservableProperty] private string _zenrenexTransportDenyTitle;

    [ObservableProperty] private string _zenrenexTrida;
    [ObservableProperty] private string _zenrenexTridaTip;
    [ObservableProperty] private string _zenrenexTridaTitle;

    /// <summary>
    /// The Brine prefix breaks the Zenrenex naming of its neighbours. The family has a value and a
    /// Title but no Tip.
    /// </summary>
    [ObservableProperty] private string _brineTroCislo;
    [ObservableProperty] private string _brineTroCisloTitle;

    [ObservableProperty] private string _zenrenexVynMnoz;
    [ObservableProperty] private string _zenrenexVynMnozTip;
    [ObservableProperty] private string _zenrenexVynMnozTitle;

    [ObservableProperty] private string _zenrenexVysoceRizNebVeci;
    [ObservableProperty] private string _zenrenexVysoceRizNebVeciTitle;

    /// <summary>
    /// Here the content field uses an explicit Value suffix instead of the bare stem, producing
    /// ZenrenexZvlastUstanTitle and ZenrenexZvlastUstanValue. The same pattern appears in several
    /// Cist, Kus, Podm, Prepr and ZvlUst families.
    /// </summary>
    [ObservableProperty] private string _zenrenexZvlastUstanTitle;
    [ObservableProperty] private string _zenrenexZvlastUstanValue;

    /// <summary>
    /// B19Desc is the text whose styling flag is B19DescAccented. B19Image is a string property,
    /// not an image object.
    /// </summary>
    [ObservableProperty] private string _b19Desc;
    [ObservableProperty] private string _b19Image;
    [ObservableProperty] private string _b19Tip;

    [ObservableProperty] private string _cistKodovaniCist1;
    [ObservableProperty] private string _cistKodovaniCist1Tip;

    [ObservableProperty] private string _cistKodovaniCist2;
    [ObservableProperty] private string _cistKodovaniCist2Tip;

    /// <summary>
    /// This title is shared by both numbered Cist kodovani families above.
    /// </summary>
    [ObservableProperty] private string _cistKodovaniCistTitle;
    [ObservableProperty] private string _cistOxCistHintTitle;
    [ObservableProperty] private string _cistPokProPremCist;
    [ObservableProperty] private string _cistPokProPremCistTitle;
    [ObservableProperty] private string _cistPremistCistTitle;
    [ObservableProperty] private string _cistTypCistVoz;
    [ObservableProperty] private string _cistTypCistVozTip;
    [ObservableProperty] private string _cistTypCistVozTitle;
    [ObservableProperty] private string _cistZkusTlakyAHmotTitle;
    [ObservableProperty] private string _cistZvlUstanOPremCistTitle;
    [ObservableProperty] private string _cistZvlUstanOPremCistValue;
    [ObservableProperty] private string _cistZvlUstanProCistTitle;
    [ObservableProperty] private string _cistZvlUstanProCistValue;

    /// <summary>
    /// From here on, many fields are standalone titles with no value partner. Each one still gets
    /// its own notifying property.
    /// </summary>
    [ObservableProperty] private string _cisternyTitle;

    /// <summary>
    /// Image-named fields such as this one, B19Image and GenPredpisyTooltipImage are typed string.
    /// The generator stores whatever string is assigned, without loading or checking anything.
    /// </summary>
    [ObservableProperty] private string _ergTooltipImage;

    /// <summary>
    /// GenHeader is a single string with no Title or Tip companion.
    /// </summary>
    [ObservableProperty] private string _genHeader;

    [ObservableProperty] private string _genImdgCodeTitle;

    [ObservableProperty] private string _genInfoDleChemZakTitle;

    [ObservableProperty] private string _genMdTitle;

    [ObservableProperty] private string _genObalyTitle;

    [ObservableProperty] private string _genOdpadyTitle;

    [ObservableProperty] private string _genPodlimitTitle;

    [ObservableProperty] private string _genPredpisyTitle;
    [ObservableProperty] private string _genPredpisyTooltipImage;

    [ObservableProperty] private string _genPrepravLatkaTitle;

    [ObservableProperty] private string _genSynonyma;
    [ObservableProperty] private string _genSynonymaTip;

    [ObservableProperty] private string _genUnikLatkyTitle;

    /// <summary>
    /// The Imdg families follow the same value, Tip and Title layout as the Zenrenex ones. Each has
    /// its own properties, so setting one never updates another.
    /// </summary>
    [ObservableProperty] private string _imdgEms;
    [ObservableProperty] private string _imdgEmsTip;
    [ObservableProperty] private string _imdgEmsTitle;

    /// <summary>
    /// The three HtmlContent fields, here and further down as InfoHtmlContent and UnikHtmlContent,
    /// are plain strings. The generated setter only stores them and raises notifications, without
    /// any HTML processing.
    /// </summary>
    [ObservableProperty] private string _imdgHtmlContent;

    [ObservableProperty] private string _imdgNote;
    [ObservableProperty] private string _imdgNoteTip;

    [ObservableProperty] private string _imdgObalSkup;
    [ObservableProperty] private string _imdgObalSkupTip;
    [ObservableProperty] private string _imdgObalSkupTitle;

    [ObservableProperty] private string _imdgOmezMnoz;
    [ObservableProperty] private string _imdgOmezMnozTip;
    [ObservableProperty] private string _imdgOmezMnozTitle;

    [ObservableProperty] private string _imdgTrida;
    [ObservableProperty] private string _imdgTridaTip;
    [ObservableProperty] private string _imdgTridaTitle;

    [ObservableProperty] private string _imdgVedlNebezp;
    [ObservableProperty] private string _imdgVedlNebezpTip;
    [ObservableProperty] private string _imdgVedlNebezpTitle;

    [ObservableProperty] private string _infoHtmlContent;

    [ObservableProperty] private string _kusObalyANadobyTitle;

    [ObservableProperty] private string _kusObalyZJemnPlechuTitle;

    [ObservableProperty] private string _kusPokynyProBaleniTitle;

    [ObservableProperty] private string _kusStandardKapalinaTip;
    [ObservableProperty] private string _kusStandardKapalinaTitle;

    [ObservableProperty] private string _kusTlakoveNadobyTitle;

    [ObservableProperty] private string _kusUstanOSpolBalTitle;
    [ObservableProperty] private string _kusUstanOSpolBalValue;

    [ObservableProperty] private string _kusVelkeNadobyTitle;

    [ObservableProperty] private string _kusVelkeObalyTitle;

    [ObservableProperty] private string _kusVizOdkazyTitle;

    [ObservableProperty] private string _kusZvlUstanProObalyTitle;
    [ObservableProperty] private string _kusZvlUstanProObalyValue;

    [ObservableProperty] private string _kusZvlUstanProPreprKusTitle;
    [ObservableProperty] private string _kusZvlUstanProPreprKusValue;

    [ObservableProperty] private string _kusovaPrepravaTitle;

    /// <summary>
    /// PodmBatVozidlo has Tip and Title strings alongside the Checked and Enabled flags declared in
    /// the CommandPalette region. Together these make four separate properties for one stem.
    /// </summary>
    [ObservableProperty] private string _podmBatVozidloTip;
    [ObservableProperty] private string _podmBatVozidloTitle;

    [ObservableProperty] private string _podmCisternyTip;

    [ObservableProperty] private string _podmCisternyTitle;

    /// <summary>
    /// PodmDozorNadVoz is a full value, Tip and Title family that matches the
    /// PodmDozorNadVozEnabled flag.
    /// </summary>
    [ObservableProperty] private string _podmDozorNadVoz;
    [ObservableProperty] private string _podmDozorNadVozTip;
    [ObservableProperty] private string _podmDozorNadVozTitle;
    [ObservableProperty] private string _podmKusovaPodobaTip;
    [ObservableProperty] private string _podmKusovaPodobaTitle;

    [ObservableProperty] private string _podmNaklAVyklTitle;

    [ObservableProperty] private string _podmOznaceniVozidlaTitle;

    [ObservableProperty] private string _podmPisPokTip;

    [ObservableProperty] private string _podmPisPokTitle;
    [ObservableProperty] private string _nahZapisTitle;
    [ObservableProperty] private string _nahZapisTip;

    [ObservableProperty] private string _podmPremCisternyTip;

    [ObservableProperty] private string _podmPremCisternyTitle;

    /// <summary>
    /// PodmProvoz uses the Value suffix for its content, like the other Value-suffixed families.
    /// </summary>
    [ObservableProperty] private string _podmProvozTitle;
    [ObservableProperty] private string _podmProvozValue;

    /// <summary>
    /// PodmTitle stands alone, separate from the many Podm-prefixed titles around it.
    /// </summary>
    [ObservableProperty] private string _podmTitle;

    /// <summary>
    /// PodmTunel is a full family and matches the PodmTunelEnabled flag.
    /// </summary>
    [ObservableProperty] private string _podmTunel;
    [ObservableProperty] private string _podmTunelTip;
    [ObservableProperty] private string _podmTunelTitle;

    [ObservableProperty] private string _podmVolneLozeneTip;
    [ObservableProperty] private string _podmVolneLozeneTitle;

    [ObservableProperty] private string _podmVseobUstan;

    [ObservableProperty] private string _podmVybavaTitle;

    [ObservableProperty] private string _podmZakazSpolNakl;

    [ObservableProperty] private string _podmZvlUstan;

    /// <summary>
    /// These Prepr titles have no value strings and no flags.
    /// </summary>
    [ObservableProperty] private string _preprBkKontejneryTitle;

    [ObservableProperty] private string _preprFlexibilniKontejner;
    [ObservableProperty] private string _preprFlexibilniKontejnerTip;
    [ObservableProperty] private string _preprFlexibilniKontejnerTitle;

    [ObservableProperty] private string _preprKontejnerSPlachtou;
    [ObservableProperty] private string _preprKontejnerSPlachtouTip;
    [ObservableProperty] private string _preprKontejnerSPlachtouTitle;

    [ObservableProperty] private string _preprUzavrenyKontejner;
    [ObservableProperty] private string _preprUzavrenyKontejnerTip;
    [ObservableProperty] private string _preprUzavrenyKontejnerTitle;

    [ObservableProperty] private string _preprVolLozLatekTitle;

    [ObservableProperty] private string _preprVozidlaAKontejneryTitle;

    [ObservableProperty] private string _preprZvlUstanProLatkyVolLozTitle;
    [ObservableProperty] private string _preprZvlUstanProLatkyVolLozValue;

    [ObservableProperty] private string _unikHtmlContent;

    /// <summary>
    /// The ZvlUst titles form a run of standalone strings. Only ZvlUstNaklVyklMan also has a Value
    /// partner.
    /// </summary>
    [ObservableProperty] private string _zvlUstCistTitle;

    [ObservableProperty] private string _zvlUstNaklVyklManTitle;
    [ObservableProperty] private string _zvlUstNaklVyklManValue;

    [ObservableProperty] private string _zvlUstObalyTitle;

    [ObservableProperty] private string _zvlUstObecneTitle;

    [ObservableProperty] private string _zvlUstPremCistTitle;

    [ObservableProperty] private string _zvlUstPreprKusTitle;

    [ObservableProperty] private string _zvlUstProvozTitle;

    [ObservableProperty] private string _zvlUstVolLozTitle;

    /// <summary>
    /// ZvlastUstanProTitle is the last observable field. Every field after it is a plain readonly
    /// reference with no generated property.
    /// </summary>
    [ObservableProperty] private string _zvlastUstanProTitle;

    /// <summary>
    /// Readonly fields can be assigned only in an initializer or during construction. After that,
    /// the references stay fixed for the instance's lifetime, although the objects they point to
    /// may still change.
    /// </summary>
    private readonly ILogger<MainViewModel> _logger;
    /// <summary>
    /// This is a readonly RuleType value fixed when the instance is constructed. It is not
    /// observable, so views cannot be notified about it.
    /// </summary>
    private readonly RuleType _ruleType;
    private readonly INavigationService _navigator;
    private readonly IDistancesDrawer _imager;
    private readonly IFileHandler _fileHandler;
    /// <summary>
    /// The communicator is typed to CommunicatorMessage, so it is declared to work only with that
    /// message type.
    /// </summary>
    private readonly ICommunicator<CommunicatorMessage> _communicator;
    private readonly IMatterSearcher _matterSearcher;
    private readonly IAppSettings _settings;
    private readonly IUrlOpener _urlOpener;
}
