/*
 * Reports quitting as supported and quits by shutting down the current WPF application.
 */
using System.Windows;
using Logic.Services.Abstractions;

namespace Pellato.Wpf.Implementations;

public class WpfAppRestarter : IAppRestarter
{
    public bool IsQuitSupported()
    {
        return true;
    }

    public void Quit()
    {
        Application.Current.Shutdown();
    }
}
