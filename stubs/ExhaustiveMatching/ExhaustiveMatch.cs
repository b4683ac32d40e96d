// Stand-in for ExhaustiveMatching.ExhaustiveMatch (ExhaustiveMatching package): only the members this project calls.
using System.ComponentModel;

namespace ExhaustiveMatching;

public static class ExhaustiveMatch
{
    /// <summary>
    /// The exception to throw when a switch meets a value none of its cases handles.
    /// </summary>
    public static InvalidEnumArgumentException Failed<T>(T value)
    {
        return new InvalidEnumArgumentException($"The value '{value}' of type {typeof(T).FullName} is not handled.");
    }
}
