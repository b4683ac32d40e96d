/*
 * Lists the transport document rows whose Archiv value is "0", newest Id first, in a bindable
 * collection.
 */
using Data;
using Data.Models;
using DarkHelpers;
using Logic.Config;
using Microsoft.EntityFrameworkCore;

namespace Logic.ViewModels;

public class NaklListyViewModel : BaseViewModel
{
    protected override PellaToVersion[] GetSupportedVersions()
    {
        return VersionsSupportedByFeature.TransportDocument;
    }

    public DarkObservableCollection<Nl> NaklLists { get; set; } = new();

    public NaklListyViewModel()
    {
    }

    public override Task InitializeAsync()
    {
        // Loads synchronously on the calling thread and returns a task that has already completed.
        LoadNaklLists();
        return Task.CompletedTask;
    }

    internal void LoadNaklLists()
    {
        // The list is cleared first so that calling this again replaces its contents instead of
        // duplicating them.
        NaklLists.Clear();

        foreach (var nl in GetNaklLists())
        {
            NaklLists.Add(nl);
        }
    }

    internal List<Nl> GetNaklLists()
    {
        using var db = DbHelper.GetContext();
        // AsNoTracking returns detached entities, which is enough because the context is disposed
        // immediately after.
        return db.Nl.Where(a => a.Archiv == "0").OrderByDescending(a => a.Id).AsNoTracking().ToList();
    }
}
