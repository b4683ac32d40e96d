// Stand-in for the collection synchronizer abstraction of the DarkHelpers package: only what this project needs.
namespace DarkHelpers.Collections;

/// <summary>
/// Runs a change of a <see cref="DarkObservableCollection{T}"/> (the change and its events) on the
/// thread its listeners expect, e.g. a UI thread. Invoke returns once the action has run.
/// </summary>
public interface ICollectionSynchronizer
{
    void Invoke(Action action);
}
