/*
 * Shows every saved address, newest Id first, and supports adding, editing and deleting entries.
 * An added address is appended to the list, while an edit reloads the whole list from the
 * database. Deleting asks for confirmation and then removes the row from the database before
 * removing it from the list.
 */
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Models;
using DarkHelpers;
using Logic.Config;
using Logic.Localization;

namespace Logic.ViewModels;

public partial class NlAdresyViewModel : BaseViewModel
{
    [ObservableProperty] private NlAdresy? _selectedAddress;

    protected override PellaToVersion[] GetSupportedVersions()
    {
        return VersionsSupportedByFeature.TransportDocument;
    }

    public DarkObservableCollection<NlAdresy> Addresses { get; set; } = new();

    public NlAdresyViewModel()
    {
    }

    public override async Task InitializeAsync()
    {
        await ReloadAsync();
    }

    public async Task ReloadAsync()
    {
        // Runs on the thread pool, so the collection is changed from that thread.
        await Task.Run(LoadAddresses);
    }

    private void LoadAddresses()
    {
        // Clearing before AddRange makes a reload replace the list instead of extending it.
        Addresses.Clear();

        var favAddresses = GetAddresses();

        Addresses.AddRange(favAddresses, NotifyCollectionChangedAction.Add);
    }

    private List<NlAdresy> GetAddresses()
    {
        using var db = DbHelper.GetContext();
        return db.NlAdresy.OrderByDescending(a => a.Id).ToList();
    }

    [RelayCommand]
    private void AddAddress()
    {
        // A new address is appended at the end, even though loading orders by newest first. Its
        // place changes on the next reload.
        NavigatorService.PushNlAdresaAsync(newAddress =>
        {
            Addresses.Add(newAddress);
        });
    }

    [RelayCommand]
    private void EditAddress(NlAdresy? address)
    {
        // After an edit the entire list is reloaded from the database instead of one entry being
        // replaced.
        NavigatorService.PushNlAdresaAsync(
            async item =>
            {
                await ReloadAsync();
            },
            address);
    }

    [RelayCommand]
    private async Task RemoveAddress(NlAdresy? address)
    {
        var shouldDelete = await AlertsService.DisplayAlert(
            Gen.common_delete,
            Gen.nlAdresy_deleteCustomerConfirmation,
            Gen.common_yes,
            Gen.common_no);

        // If the user declines, neither the database nor the list changes.
        if (!shouldDelete)
        {
            return;
        }

        using (var db = DbHelper.GetContext())
        {
            db.NlAdresy.Remove(address);
            db.SaveChanges();
        }

        // The entry leaves the list only after SaveChanges has returned without throwing.
        Addresses.Remove(address);
    }
}
