// Stand-in for DarkHelpers.Abstractions.ITaskErrorHandler (DarkHelpers package): only the members this project calls.
namespace DarkHelpers.Abstractions;

/// <summary>
/// Receives the exceptions of tasks started through <see cref="DarkTaskExtensions.SafeFireAndForget"/>.
/// </summary>
public interface ITaskErrorHandler
{
    void Handle(Exception ex);
}
