/*
 * A view for looking up waste items through an autocomplete box and for opening related records
 * from a grid. The autocomplete source is filled from the model's getter. A picked item goes to
 * the model's SelectedOdpad, and the box is then emptied for the next search. Double-clicking a
 * grid row runs the model's open command with that row's LatkaId.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Pellato.Wpf.Implementations;
using Pellato.Wpf.Interfaces;
using Pellato.Wpf.Search;
using Pellato.Wpf.Windows;
using Data.Models;
using DarkHelpers;
using Logic.HelperModels.Dto;
using Logic.ViewModels;
using MaterialDesignExtensions.Controls;

namespace Pellato.Wpf.Views;

public partial class PrevodnikView : BaseView<PrevodnikViewModel>, IInitializableView
{
    /// <summary>
    /// The single-argument constructor always passes true for initializeFromBase.
    /// </summary>
    public PrevodnikView(PrevodnikViewModel vm) : this(vm, true) { }

    public OdpadyAutocompleteSource OdpadyAutocompleteSource { get; set; } = new();

    public PrevodnikView(PrevodnikViewModel vm, bool initializeFromBase) : base(vm, initializeFromBase)
    {
        InitializeComponent();

        // Done after InitializeComponent, so the source is set up once the XAML has been loaded.
        OdpadyAutocompleteSource.Init(vm.AllOdpadyGetter);
    }

    public async Task InitializeModel()
    {
        await this.Model.InitializeAsync();
    }

    public bool IsSupported()
    {
        return this.Model.IsSupported();
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        // Runs before the base's awaited cleanup, while the close is still being processed
        // synchronously.
        DesktopNavigationService.PassTheMainWindow(this);
        base.OnClosing(e);
    }


    private void Autocomplete_SelectedItemChanged(object sender, SelectedItemChangedEventArgs args)
    {
        // The null selection produced by the reset below is ignored here, in case clearing the box
        // raises this event again.
        if (args.SelectedItem == null)
            return;

        if (args.SelectedItem is Odpady item)
        {
            this.Model.SelectedOdpad = item;
            // Clearing both the selection and the search term leaves the box empty, ready for a
            // new lookup.
            this.AutocompleteSearch.SelectedItem = null;
            this.AutocompleteSearch.SearchTerm = null;
        }
    }

    private void DataGridMatters_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // Rows that are not MatterOdpadDto are ignored, and a null command makes the double-click
        // do nothing.
        if (DataGridMatters.SelectedItem is MatterOdpadDto item)
            this.Model.OpenMatterCommand?.TryExecute(item.LatkaId);
    }
}
