/*
 * Declares bindable state on MainViewModel. CommunityToolkit.Mvvm's source generator turns each
 * [ObservableProperty] field into a public property that raises change notifications when set, so
 * bound views refresh. The bool flags start false, and the string fields stay null until other
 * code assigns them. Many strings come as a value, Tip and Title sharing one stem.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Logic.Dual;
using Logic.Attributes;
using Logic.Validators;
using Logic.Docs;
using System.CodeDom.Compiler;

namespace Logic.ViewModels
{
    public partial class MainViewModel : BaseViewModel
    {
        /// <summary>
        /// The generator emits PodmVybavaEnabled from this field; its setter raises nothing when
        /// the new value equals the current one, so re-setting false is silent.
        /// </summary>
        [ObservableProperty]
        protected bool _podmVybavaEnabled = false;

        [ObservableProperty]
        protected bool _podmZakazSpolNaklEnabled = false;

        [ObservableProperty]
        protected bool _podmZvlUstanEnabled = false;

        [ObservableProperty]
        protected bool _preprFlexibilniKontejnerEnabled = false;

        [ObservableProperty]
        protected bool _preprKontejnerSPlachtouEnabled = false;

        [ObservableProperty]
        protected bool _preprUzavrenyKontejnerEnabled = false;

        [ObservableProperty]
        protected bool _preprZvlUstanProLatkyVolLozEnabled = false;

        /// <summary>
        /// Bindings see the generated KusTypVozidla1 property; writing this field directly skips
        /// change notification, so assign through the property.
        /// </summary>
        [ObservableProperty]
        protected string _kusTypVozidla1;

        [ObservableProperty]
        protected string _kusTypVozidla1Tip;

        [ObservableProperty]
        protected string _kusTypVozidla1Title;

        [ObservableProperty]
        protected string _kusTypVozidla2;

        [ObservableProperty]
        protected string _kusTypVozidla2Tip;

        [ObservableProperty]
        protected string _kusTypVozidla2Title;

        /// <summary>
        /// This Title has no matching value or Tip field here.
        /// </summary>
        [ObservableProperty]
        protected string _zenrenexBezpAJineZnackyTitle;

        /// <summary>
        /// This stem has a value and Tip but no Title field.
        /// </summary>
        [ObservableProperty]
        protected string _zenrenexErg;

        [ObservableProperty]
        protected string _zenrenexErgTip;

        [ObservableProperty]
        protected string _zenrenexKemlKod;

        [ObservableProperty]
        protected string _zenrenexKemlKodTip;

        [ObservableProperty]
        protected string _zenrenexKemlKodTitle;

        [ObservableProperty]
        protected string _zenrenexKlasKod;

        [ObservableProperty]
        protected string _zenrenexKlasKodTip;

        [ObservableProperty]
        protected string _zenrenexKlasKodTitle;

        [ObservableProperty]
        protected string _zenrenexMd;

        [ObservableProperty]
        protected string _zenrenexMdTip;

        [ObservableProperty]
        protected string _zenrenexNoTitle;

        [ObservableProperty]
        protected string _zenrenexObalSkup;

        [ObservableProperty]
        protected string _zenrenexObalSkupTip;

        [ObservableProperty]
        protected string _zenrenexObalSkupTitle;

        /// <summary>
        /// This stem has a value and Title but no Tip field.
        /// </summary>
        [ObservableProperty]
        protected string _zenrenexOmezMnoz;

        [ObservableProperty]
        protected string _zenrenexOmezMnozTitle;

        [ObservableProperty]
        protected string _zenrenexPodlMnoz;

        [ObservableProperty]
        protected string _zenrenexPodlMnozTip;

        [ObservableProperty]
        protected string _zenrenexPodlMnozTitle;

        [ObservableProperty]
        protected string _zenrenexPridatDoPreprDoklTitle;

        [ObservableProperty]
        protected string _zenrenexTransportDenyTitle;

        /// <summary>
        /// This value has neither a Tip nor a Title field alongside it.
        /// </summary>
        [ObservableProperty]
        protected string _zenrenexTrida;
    }
}
