/*
 * Edits one address, or creates one when no address is passed in. The form binds to Address. In
 * edit mode Address is a field-by-field copy, so the original entity changes only on save. Save
 * writes on a background thread, calls the callback with Address and then closes the page.
 */
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Models;
using Logic.Config;

namespace Logic.ViewModels;

public partial class NlAdresaViewModel : BaseViewModel
{
    private readonly bool _isNewAddress;
    /// <summary>
    /// This is the entity being edited. On save it receives the edited fields and is the instance
    /// passed to Update, so its own Id selects the row.
    /// </summary>
    private readonly NlAdresy _addressBeforeEditing;
    private readonly Action<NlAdresy> _finishedCallback;
    /// <summary>
    /// In edit mode this copy keeps a default Id, because MapAddress does not copy Id.
    /// </summary>
    public NlAdresy Address { get; set; } = new();

    public NlAdresaViewModel(Action<NlAdresy> finishedCallback)
    {
        _finishedCallback = finishedCallback;
        _isNewAddress = true;
    }

    protected override PellaToVersion[] GetSupportedVersions()
    {
        return VersionsSupportedByFeature.TransportDocument;
    }

    public NlAdresaViewModel(Action<NlAdresy> finishedCallback, NlAdresy address)
    {
        _finishedCallback = finishedCallback;
        _addressBeforeEditing = address;
        MapAddress(address, Address);
    }

    [RelayCommand]
    public async Task Save()
    {
        await Task.Run(() =>
        {
            if (_isNewAddress)
            {
                AddAddress(Address);
            }
            else
            {
                UpdateAddress(Address);
            }

            // The callback receives the bound Address object. In edit mode this is the copy, not
            // the entity that was saved.
            _finishedCallback?.Invoke(Address);
        });

        // The page closes only after the database write and the callback have finished.
        await NavigatorService.PopAsync(this);
    }

    private void AddAddress(NlAdresy address)
    {
        using var db = DbHelper.GetContext();
        db.Add(address);
        db.SaveChanges();
    }

    private void UpdateAddress(NlAdresy address)
    {
        // Copying the edits into the original entity keeps its Id, so Update targets the existing
        // row.
        MapAddress(address, _addressBeforeEditing);

        using var db = DbHelper.GetContext();
        db.Update(_addressBeforeEditing);
        db.SaveChanges();
    }

    /// <summary>
    /// Only these nine fields are copied; Id is not. A new editable column must be added here.
    /// </summary>
    private void MapAddress(NlAdresy from, NlAdresy to)
    {
        to.Nazev = from.Nazev;
        to.Ulice = from.Ulice;
        to.Mesto = from.Mesto;
        to.Psc = from.Psc;
        to.Telefon = from.Telefon;
        to.Fax = from.Fax;
        to.Email = from.Email;
        to.Ico = from.Ico;
        to.Dic = from.Dic;
    }
}
