// Stand-in for DarkHelpers.Commands.DarkAsyncCommand (DarkHelpers package): only the members this project calls.
using System.Windows.Input;

namespace DarkHelpers.Commands;

public class DarkAsyncCommand : ICommand
{
    private readonly Func<Task> _execute;

    // Always executable, so there is no change to announce.
    public event EventHandler? CanExecuteChanged { add { } remove { } }

    public DarkAsyncCommand(Func<Task> execute)
    {
        _execute = execute;
    }

    public bool CanExecute(object? parameter) => true;

    /// <summary>
    /// Starts the task; an exception it throws is rethrown on the caller's context.
    /// </summary>
    public async void Execute(object? parameter) => await _execute();
}
