namespace Logic.HelperModels.Settings;

/// <summary>
/// Like AsyncEditableSetting, with a save that runs synchronously.
/// </summary>
public class EditableSetting<T>(Func<T?, T?, bool> canSave, Action<T> save)
    : AsyncEditableSetting<T>(canSave, value =>
    {
        save(value);
        return Task.CompletedTask;
    });
