/*
 * Shows modal alert and error dialogs for the shared IAlerts service. Each call moves onto the UI
 * thread with Dispatcher.Invoke, which blocks the caller until the dialog closes, so the returned
 * tasks are already complete. Dialogs are owned by the active window, or by the main window when
 * no window is active.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Logic.Services.Abstractions;
using WpfApplication = System.Windows.Application;

namespace Pellato.Wpf.Dialogs;

public class Alerts : IAlerts
{
    public Task DisplayAlert(string title, string text, string ok)
    {
        WpfApplication.Current.Dispatcher.Invoke(() =>
            {
                SimpleDialogWindow dialog = new(title, text, ok) { Owner = GetCurrentWindow() };
                dialog.ShowDialog();
            }
        );

        return Task.CompletedTask;
    }

    public Task<bool> DisplayAlert(string title, string text, string ok, string cancel)
    {
        var result = WpfApplication.Current.Dispatcher.Invoke(() =>
            {
                SimpleDialogWindow dialog = new(title, text, ok, cancel) { Owner = GetCurrentWindow() };

                return dialog.ShowDialog();
            }
        );

        // ShowDialog yields a nullable bool; only an explicit true, set by the OK button, counts
        // as confirmed, while cancel or closing the window gives false.
        return Task.FromResult(result.HasValue && result.Value);
    }

    public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
    {
        throw new NotSupportedException();
    }

    public Task DisplayError(string title, string text, string ok)
    {
        WpfApplication.Current.Dispatcher.Invoke(() =>
            {
                ErrorDialogWindow dialog = new(title, text, ok) { Owner = GetCurrentWindow() };
                dialog.ShowDialog();
            }
        );

        return Task.CompletedTask;
    }

    private Window? GetCurrentWindow()
    {
        Window? currentWindow = WpfApplication.Current.Windows.OfType<Window>().FirstOrDefault(a => a.IsActive);
        if (currentWindow is not null)
        {
            return currentWindow;
        }

        Window? anyWindow = WpfApplication.Current.MainWindow;
        if (anyWindow is not null)
        {
            return anyWindow;
        }

        // With no windows at all, the dialog opens without an owner.
        return null;
    }
}
