// Stand-in for the command extensions of the DarkHelpers package: only the members this project calls.
using System.Windows.Input;

namespace DarkHelpers;

public static class DarkCommandExtensions
{
    /// <summary>
    /// Executes the command when it can execute with the parameter; returns whether it ran.
    /// </summary>
    public static bool TryExecute(this ICommand command, object? parameter = null)
    {
        if (!command.CanExecute(parameter))
            return false;

        command.Execute(parameter);
        return true;
    }
}
