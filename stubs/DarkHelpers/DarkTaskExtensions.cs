// Stand-in for the task extensions of the DarkHelpers package: only the members this project calls.
using DarkHelpers.Abstractions;

namespace DarkHelpers;

public static class DarkTaskExtensions
{
    /// <summary>
    /// Lets the task run without being awaited; its exception goes to the handler. The returned
    /// task completes when the task has finished and never faults.
    /// </summary>
    public static Task SafeFireAndForget(this Task task, ITaskErrorHandler handler, bool continueOnCapturedContext = true)
    {
        return ObserveAsync(task, handler, continueOnCapturedContext);
    }

    private static async Task ObserveAsync(Task task, ITaskErrorHandler handler, bool continueOnCapturedContext)
    {
        try
        {
            await task.ConfigureAwait(continueOnCapturedContext);
        }
        catch (Exception ex)
        {
            handler.Handle(ex);
        }
    }
}
