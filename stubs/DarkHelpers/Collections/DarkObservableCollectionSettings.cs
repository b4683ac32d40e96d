// Stand-in for DarkHelpers.Collections.DarkObservableCollectionSettings (DarkHelpers package): only the members this project calls.
namespace DarkHelpers.Collections;

public static class DarkObservableCollectionSettings
{
    /// <summary>
    /// The synchronizer every <see cref="DarkObservableCollection{T}"/> runs its changes through;
    /// null runs them directly on the calling thread.
    /// </summary>
    internal static ICollectionSynchronizer? Synchronizer { get; private set; }

    /// <summary>
    /// From now on all collections run their changes through a new <typeparamref name="T"/>.
    /// </summary>
    public static void RegisterSynchronizer<T>() where T : ICollectionSynchronizer, new()
    {
        Synchronizer = new T();
    }
}
