/*
 * Handles a Result's errors, either synchronously and silently or as an awaitable task.
 */
using FluentResults;

namespace Logic.Services.Abstractions
{
    public interface IResultErrorHandler
    {
        void HandleSilently(ResultBase result);
        Task HandleAsync(ResultBase result);
    }
}
