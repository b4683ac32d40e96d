/*
 * User dialogs: the single-button alert and error return no value, the ok/cancel overload returns
 * the choice as a bool, and the action sheet returns a string for the choice.
 */
namespace Logic.Services.Abstractions
{
    public interface IAlerts
    {
        Task DisplayAlert(string title, string text, string ok);
        Task DisplayError(string title, string text, string ok);
        Task<bool> DisplayAlert(string title, string text, string ok, string cancel);
        Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons);
    }
}
