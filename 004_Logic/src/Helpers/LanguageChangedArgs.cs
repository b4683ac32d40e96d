using Logic.HelperModels;

namespace Logic.Helpers;

/// <summary>
/// Raised by Languager when the current language changes; Code is null when it was cleared.
/// </summary>
public class LanguageChangedArgs : EventArgs
{
    public LanguageChangedArgs(LanguageCode? code)
    {
        Code = code;
    }

    public LanguageCode? Code { get; }
}
