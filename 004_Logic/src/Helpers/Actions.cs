/*
 * Two methods that do nothing, one with no argument and one taking a single value of any type.
 */
namespace Logic.Helpers;

public static class Actions
{
    public static void Empty()
    {
    }

    public static void Empty<T>(T value)
    {
    }
}
