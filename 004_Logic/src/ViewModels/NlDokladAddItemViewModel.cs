/*
 * View model for a dialog that creates or edits one item of a transport document and persists it.
 * The constructor used picks the mode: with an item id it edits an existing row, without one it
 * creates a new row. InitializeAsync loads the localized labels first, then, when editing, reads
 * the stored row into the bound properties and looks up its substance in
 * MatterSearcher.SourceData. After loading, picking a substance (directly or through the Search
 * command) refreshes Fish and ItemName. Save copies the bound values into _item, inserts or
 * updates it in a fresh database context, and passes the item and its substance to the caller's
 * callback.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Models;
using Logic.Config;
using Logic.Extensions;
using Logic.Helpers;
using Logic.Helpers.Search;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Services;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Logic.ViewModels
{
    public partial class NlDokladAddItemViewModel : BaseViewModel
    {
        #region Service properties

        /// <summary>
        /// Used for label lookup and for the substance's display name in UpdateFishAndItemName.
        /// </summary>
        public LanguageCode Lang { get; set; }
        public ICryptor Cryptor { get; set; }
        /// <summary>
        /// Its SourceData is scanned to match the stored LatkaId to a substance when an existing
        /// item is loaded.
        /// </summary>
        public IMatterSearcher MatterSearcher { get; }

        #endregion

        #region Main properties

        /// <summary>
        /// Selected substance; its Id becomes LatkaId on save, and every change runs
        /// OnCurrentZenrenexChanged.
        /// </summary>
        [ObservableProperty] private DecryptableZenrenex _currentZenrenex;
        [ObservableProperty] private string _caseKind;
        /// <summary>
        /// Stored nulls load as zero here, so a row with no PocetKs shows 0 and is saved back as 0,
        /// not null.
        /// </summary>
        [ObservableProperty] private int _quantity;
        [ObservableProperty] private decimal _gross;
        [ObservableProperty] private decimal _weight;
        [ObservableProperty] private decimal _volume;
        [ObservableProperty] private bool _fish;
        [ObservableProperty] private string _itemName;

        #endregion

        #region UI Properties

        [ObservableProperty] private string _unTitle;
        [ObservableProperty] private string _nameTitle;
        [ObservableProperty] private string _classTitle;
        [ObservableProperty] private string _classCodeTitle;
        [ObservableProperty] private string _caseClassTitle;
        [ObservableProperty] private string _marksTitle;
        [ObservableProperty] private string _findTitle;
        [ObservableProperty] private string _searchTitle;
        [ObservableProperty] private string _mainHint1;
        [ObservableProperty] private string _mainHint2;
        [ObservableProperty] private string _secondaryHint;
        [ObservableProperty] private string _rawHeightTitle;
        [ObservableProperty] private string _itemCountTitle;
        [ObservableProperty] private string _caseKindTitle;
        [ObservableProperty] private string _weightTitle;
        [ObservableProperty] private string _capacityTitle;
        [ObservableProperty] private string _tunnelsTitle;
        [ObservableProperty] private string _fishTitle;
        [ObservableProperty] private string _transportDenyTitle;
        [ObservableProperty] private string _noTitle;

        #endregion
        
        /// <summary>
        /// Written onto the item on every save, so the item always ends up attached to this
        /// document.
        /// </summary>
        private readonly long _nlId;
        /// <summary>
        /// Read only in edit mode; it stays 0 for new items.
        /// </summary>
        private readonly long _nlItemsId;
        /// <summary>
        /// Chooses between insert and update in Save; true only through the two-argument
        /// constructor.
        /// </summary>
        private readonly bool _isNewItem;
        private readonly RuleType _ruleType;
        private readonly Action<NlItemsWithMatterDto> _returnResultAction;
        /// <summary>
        /// Starts true so that substance changes during loading leave the stored values alone.
        /// </summary>
        private bool _initalizing = true;
        /// <summary>
        /// For a new item this empty instance is what gets inserted; in edit mode it is replaced by
        /// the row read from the database, and it is also the object returned through the callback.
        /// </summary>
        NlItems _item = new NlItems();

        /// <summary>
        /// Shared setup for both public constructors: language, rule type, callback and services.
        /// </summary>
        private NlDokladAddItemViewModel(Action<NlItemsWithMatterDto> returnResultAction)
        {
            Lang = CurrentLanguage;
            _ruleType = StaticConfig.Rule;
            _returnResultAction = returnResultAction;
            Cryptor = CryptorService;
            MatterSearcher = Helpers.DI.Resolve<IMatterSearcher>();
        }

        protected override PellaToVersion[] GetSupportedVersions()
        {
            return VersionsSupportedByFeature.TransportDocument;
        }

        /// <summary>
        /// Edit mode: the int ids are widened into the long fields.
        /// </summary>
        public NlDokladAddItemViewModel(Action<NlItemsWithMatterDto> returnResultAction, int nlId, int nlItemsId) : this(returnResultAction)
        {
            _nlId = nlId;
            _nlItemsId = nlItemsId;
        }
        
        /// <summary>
        /// Create mode: only the document id is known.
        /// </summary>
        public NlDokladAddItemViewModel(Action<NlItemsWithMatterDto> returnResultAction, int nlId) : this(returnResultAction)
        {
            _nlId = nlId;
            _isNewItem = true;
        }

        /// <summary>
        /// Labels are loaded before the item, and _initalizing is cleared only at the very end of
        /// IntializeDoklad.
        /// </summary>
        public override async Task InitializeAsync()
        {
            await SetUiLanguage(Lang);
            await IntializeDoklad();
        }

        private async Task IntializeDoklad()
        {
            await Task.Run(() =>
            {
                // New items skip the load and keep the default values of the bound properties.
                if (!_isNewItem) // Probiha uprava NL polozky
                {
                    using (var ctx = DbHelper.GetContext())
                    {
                        // The context is disposed straight after the query, so the entity is
                        // detached; UpdateItem later attaches it again through Update.
                        _item = ctx.NlItems.FirstOrDefault(a => a.Id == _nlItemsId);
                    }
                    
                    if (_item != null)
                    {
                        CaseKind = _item.DruhObalu;
                        Quantity = _item.PocetKs ?? 0;
                        Gross = _item.Brutto ?? 0;
                        Weight = _item.Hmotnost ?? 0;
                        Volume = _item.Objem ?? 0;
                        Fish = _item.Ryba ?? false;
                        ItemName = _item.Nazev;
                        // If no substance with that id is in SourceData, CurrentZenrenex stays
                        // null, and Save then keeps the existing LatkaId unchanged.
                        CurrentZenrenex = MatterSearcher.SourceData.FirstOrDefault(a => a.Id == _item.LatkaId);
                    }
                }
            });
            
            // Cleared only after the load finishes, so assigning CurrentZenrenex while filling an
            // existing line does not overwrite the stored Fish and ItemName with the substance's
            // own values.
            _initalizing = false;
        }

        private async Task SetUiLanguage(LanguageCode language)
        {
            var lang = language.ToString();
            await Task.Run(() =>
            {
                using (var ctx = DbHelper.GetContext())
                {
                    // Each label is looked up by key, section and the language enum's name.
                    Title = DbHelper.GetWord(ctx, "STitle", "way-bill-item", lang);
                    UnTitle = DbHelper.GetWord(ctx, "SUN", "way-bill-item", lang);
                    NameTitle = DbHelper.GetWord(ctx, "SName", "way-bill-new-firm", lang);
                    ClassTitle = DbHelper.GetWord(ctx, "SClass", "way-bill-item", lang);
                    ClassCodeTitle = DbHelper.GetWord(ctx, "SClassCode", "way-bill-item", lang);
                    CaseClassTitle = DbHelper.GetWord(ctx, "SCaseClass", "way-bill-item", lang);
                    MarksTitle = DbHelper.GetWord(ctx, "SMarks", "way-bill-item", lang);
                    FindTitle = DbHelper.GetWord(ctx, "SFind", "way-bill-item", lang);
                    SearchTitle = DbHelper.GetWord(ctx, "SSave", "way-bill-item", lang);
                    MainHint1 = DbHelper.GetWord(ctx, "SName", "way-bill-item", lang);
                    MainHint2 = DbHelper.GetWord(ctx, "SName2", "way-bill-item", lang);
                    SecondaryHint = DbHelper.GetWord(ctx, "SNameNotice", "way-bill-item", lang);
                    RawHeightTitle = DbHelper.GetWord(ctx, "SRawWeight", "way-bill-item", lang);
                    ItemCountTitle = DbHelper.GetWord(ctx, "SItemCount", "way-bill-item", lang);
                    CaseKindTitle = DbHelper.GetWord(ctx, "SCaseKind", "way-bill-item", lang);
                    WeightTitle = DbHelper.GetWord(ctx, "SWeight", "way-bill-item", lang);
                    CapacityTitle = DbHelper.GetWord(ctx, "SCapacity", "way-bill-item", lang);
                    TunnelsTitle = DbHelper.GetWord(ctx, "SP15A", "way-bill-item", lang);
                    FishTitle = DbHelper.GetWord(ctx, "SRyba", "way-bill-item", lang);
                    // These two keys end with a part taken from the current rule type, so the text
                    // depends on StaticConfig.Rule.
                    TransportDenyTitle = DbHelper.GetWord(ctx, "STransportDeny" + _ruleType.C, "main", lang);
                    NoTitle = DbHelper.GetWord(ctx, "SNo" + _ruleType.Text, "main", lang);
                }
            });
        }
        
        /// <summary>
        /// Called by the setter generated for CurrentZenrenex whenever the value actually changes.
        /// </summary>
        partial void OnCurrentZenrenexChanged(DecryptableZenrenex value)
        {
            UpdateFishAndItemName(value);
        }

        private void UpdateFishAndItemName(DecryptableZenrenex matter)
        {
            if (_initalizing) return;
            
            // Clearing the substance resets Fish to false and ItemName to null.
            Fish = matter?.Ryba ?? false;
            ItemName = matter?.GetFullNameByLang(Cryptor, Lang);
        }

        [RelayCommand]
        public async Task Save()
        {
            IsBusy = true;
            
            await Task.Run(() =>
            {
                // Bound values are copied into _item first, so the insert or update writes what
                // the user entered.
                UpdateItemData();

                if (_isNewItem)
                {
                    SaveItem(_item);
                }
                else
                {
                    UpdateItem(_item);
                }

                var result = new NlItemsWithMatterDto
                {
                    NlItems = _item,
                    Matter = CurrentZenrenex
                };
                
                // Runs inside Task.Run, so the callback is invoked off the calling thread.
                _returnResultAction?.Invoke(result);
            });
            
            IsBusy = false;
        }
        
        [RelayCommand]
        private async Task Search()
        {
            // The search view reports its choice through AddMatterFromSearchAsync.
            await NavigatorService.PushSearchViewAsync(AddMatterFromSearchAsync, true);
        }

        private Task AddMatterFromSearchAsync(DecryptableZenrenex matter)
        {
            // Goes through the generated setter, so Fish and ItemName are refreshed from the
            // chosen substance.
            CurrentZenrenex = matter;
            return Task.CompletedTask;
        }
        
        private void UpdateItemData()
        {
            _item.NlId = _nlId;
            // Without a selected substance the previous LatkaId is kept; the long Id is narrowed
            // to int through LongToIntSafely.
            if (CurrentZenrenex is not null)
                _item.LatkaId = Helpers.Common.LongToIntSafely(CurrentZenrenex.Id);
            _item.Nazev = ItemName;
            _item.DruhObalu = CaseKind;
            _item.PocetKs = Quantity;
            _item.Brutto = Gross;
            _item.Hmotnost = Weight;
            _item.Objem = Volume;
            _item.Ryba = Fish;
        }

        private void SaveItem(NlItems item)
        {
            using (var ctx = DbHelper.GetContext())
            {
                // Add marks the new instance for insertion in a context that is used only for this
                // save.
                ctx.Add(item);
                ctx.SaveChanges();
            }
        }
        
        private void UpdateItem(NlItems item)
        {
            using (var ctx = DbHelper.GetContext())
            {
                // Update attaches the detached entity and marks it modified, so the whole row is
                // written, not just the changed fields.
                ctx.Update(item);
                ctx.SaveChanges();
            }
        }
    }
}
