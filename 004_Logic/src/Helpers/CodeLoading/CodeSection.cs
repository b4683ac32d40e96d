/*
 * Represents one loadable section identified by a key, with a loaded flag and an enabled flag that
 * starts true; only IsEnabled is set through SetProperty.
 */
using DarkHelpers;

namespace Logic.Helpers.CodeLoading;

public class CodeSection : DarkObservableObject
{
    private bool _isEnabled = true;

    public CodeSectionKey Key { get; set; }
    public bool IsLoaded { get; set; }
    public bool IsEnabled
    {
        get => _isEnabled; set => SetProperty(ref _isEnabled, value);
    }

    public CodeSection(CodeSectionKey key)
    {
        Key = key;
    }
}
