// Stand-in for DarkHelpers.WPF.DarkWpfSynchronizer (DarkHelpers.WPF package): only the members this project calls.
using System.Windows;
using DarkHelpers.Collections;

namespace DarkHelpers.WPF;

/// <summary>
/// Runs collection changes on the WPF dispatcher, so collections bound to views can be filled
/// from worker threads. The calling thread waits until the change has run.
/// </summary>
public class DarkWpfSynchronizer : ICollectionSynchronizer
{
    public void Invoke(Action action)
    {
        var dispatcher = Application.Current?.Dispatcher;
        if (dispatcher is null || dispatcher.CheckAccess())
        {
            action();
            return;
        }

        dispatcher.Invoke(action);
    }
}
