/*
 * Edits a free-text note stored in app settings. `InitializeAsync` loads the stored text into
 * `Notes`. When the view model was built with a new note, it appends that note as a "name: "
 * heading below a blank line. `CleanupAsync` writes `Notes` back and saves. `ClearAsync` asks for
 * confirmation and then empties both `Notes` and the stored setting at once.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Localization;
using System.Threading.Tasks;

namespace Logic.ViewModels;

public partial class MatterNotesViewModel : BaseViewModel
{
    private readonly IAppSettings _settings;
    /// <summary>
    /// Null when the parameterless constructor is used; `LoadNotes` then returns the stored text
    /// unchanged.
    /// </summary>
    private readonly string _newNote;
    public bool IsEditorFocused { get; }

    public MatterNotesViewModel()
    {
        _settings = DI.Resolve<IAppSettings>();
    }

    /// <summary>
    /// `this()` runs first, so `_settings` is resolved before the note is stored.
    /// </summary>
    public MatterNotesViewModel(string newNote) : this()
    {
        _newNote = newNote;

        IsEditorFocused = true;
    }

    [ObservableProperty]
    private string _notes;

    public override Task InitializeAsync()
    {
        var loadedNotes = LoadNotes();
        Notes = loadedNotes;

        return Task.CompletedTask;
    }

    public override Task CleanupAsync()
    {
        _settings.MatterNotes.Set(Notes);
        _settings.Save();

        return Task.CompletedTask;
    }

    private string LoadNotes()
    {
        var setNotes = _settings.MatterNotes.Value;

        if (_newNote is null)
            return setNotes;

        return AddNewNote(setNotes, _newNote);
    }

    /// <summary>
    /// Non-blank notes "A" with new note "B" give "A", two newlines and "B: ". Blank or whitespace
    /// notes are dropped and give just "B: ".
    /// </summary>
    string AddNewNote(string notes, string newNote)
    {
        if (!string.IsNullOrWhiteSpace(notes))
            return $"{notes}{Environment.NewLine}{Environment.NewLine}{newNote}: ";

        return newNote + ": ";
    }

    [RelayCommand]
    private async Task ClearAsync()
    {
        // `IsBusy` blocks a second clear while the confirmation dialog is open.
        if (IsBusy) return;
        IsBusy = true;

        if (!await AlertsService.DisplayAlert(
                Gen.common_sure,
                Gen.matterNotes_clearNotesQuestion,
                Gen.common_yes,
                Gen.common_no))
        {
            // `IsBusy` must be reset on the "no" path, or further clears stay blocked.
            IsBusy = false;
            return;
        }

        Notes = null;
        // The setting is cleared and saved immediately instead of waiting for `CleanupAsync`.
        _settings.MatterNotes.Clear();
        _settings.Save();
        IsBusy = false;
    }
}
