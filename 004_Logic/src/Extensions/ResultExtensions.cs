/*
 * Joins the text of every error in a FluentResults result into one comma-separated string.
 */
using FluentResults;

namespace Logic.Extensions;

public static class ResultExtensions
{
    public static string GetErrorSummary(this ResultBase result)
    {
        var errors = result.Errors.Select(x => x.ToString());
        return string.Join(", ", errors);
    }
}
