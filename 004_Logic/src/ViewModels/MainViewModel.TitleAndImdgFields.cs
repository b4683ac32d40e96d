/*
 * Holds the string state of the main view model that the views bind to: titles, values, their
 * tooltip texts and two content strings. Each field carries ObservableProperty, so the
 * CommunityToolkit.Mvvm source generator emits a matching public property for this partial class.
 * Setting that property raises change notification, so bound controls refresh. No logic lives
 * here.
 */
using DarkHelpers;
using DarkHelpers.Core;
using Logic.ViewModels;
using System.Net.Http.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using HtmlAgilityPack;
using CommunityToolkit.Mvvm.Input;

namespace Logic.ViewModels
{
    public partial class MainViewModel : BaseViewModel
    {
        /// <summary>
        /// The generator names each property by dropping the underscore and capitalizing the next
        /// letter, so _genMdTitle becomes GenMdTitle, and bindings must use the generated name
        /// rather than the field.
        /// </summary>
        [ObservableProperty]
        private string _genMdTitle;

        [ObservableProperty]
        private string _genObalyTitle;

        [ObservableProperty]
        private string _genOdpadyTitle;

        [ObservableProperty]
        private string _genPodlimitTitle;

        [ObservableProperty]
        private string _genPredpisyTitle;

        [ObservableProperty]
        private string _genPredpisyTooltipImage;

        [ObservableProperty]
        private string _genPrepravLatkaTitle;

        [ObservableProperty]
        private string _genSynonyma;

        [ObservableProperty]
        private string _genSynonymaTip;

        [ObservableProperty]
        private string _genUnikLatkyTitle;

        /// <summary>
        /// Most values below come with a Tip field and a Title field, as with _imdgEms, _imdgEmsTip
        /// and _imdgEmsTitle, but _imdgNote has only a Tip.
        /// </summary>
        [ObservableProperty]
        private string _imdgEms;

        [ObservableProperty]
        private string _imdgEmsTip;

        [ObservableProperty]
        private string _imdgEmsTitle;

        /// <summary>
        /// The generated setter raises a change only when the new string differs from the current
        /// one.
        /// </summary>
        [ObservableProperty]
        private string _imdgHtmlContent;

        [ObservableProperty]
        private string _imdgNote;

        [ObservableProperty]
        private string _imdgNoteTip;

        [ObservableProperty]
        private string _imdgObalSkup;

        [ObservableProperty]
        private string _imdgObalSkupTip;

        [ObservableProperty]
        private string _imdgObalSkupTitle;

        [ObservableProperty]
        private string _imdgOmezMnoz;

        [ObservableProperty]
        private string _imdgOmezMnozTip;

        [ObservableProperty]
        private string _imdgOmezMnozTitle;

        [ObservableProperty]
        private string _imdgTrida;

        [ObservableProperty]
        private string _imdgTridaTip;

        [ObservableProperty]
        private string _imdgTridaTitle;

        [ObservableProperty]
        private string _imdgVedlNebezp;

        [ObservableProperty]
        private string _imdgVedlNebezpTip;

        [ObservableProperty]
        private string _imdgVedlNebezpTitle;

        [ObservableProperty]
        private string _infoHtmlContent;

        [ObservableProperty]
        private string _kusObalyANadobyTitle;

        [ObservableProperty]
        private string _kusObalyZJemnPlechuTitle;

        [ObservableProperty]
        private string _kusPokynyProBaleniTitle;

        /// <summary>
        /// Among the Kus fields, only this entry has a Tip beside its Title.
        /// </summary>
        [ObservableProperty]
        private string _kusStandardKapalinaTip;

        [ObservableProperty]
        private string _kusStandardKapalinaTitle;

        [ObservableProperty]
        private string _kusTlakoveNadobyTitle;

        /// <summary>
        /// Like every field here it has no initializer, so its generated property returns null
        /// until something assigns it.
        /// </summary>
        [ObservableProperty]
        private string _kusUstanOSpolBalTitle;
    }
}
