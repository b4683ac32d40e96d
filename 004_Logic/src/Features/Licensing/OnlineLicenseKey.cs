/*
 * Value object that wraps an online license key string; ValueOf runs Validate when an instance is
 * created through From, so invalid text throws InvalidOnlineLicenseKeyException.
 */
using System.Text.RegularExpressions;
using ValueOf;

namespace Logic.Features.Licensing;

public class OnlineLicenseKey : ValueOf<string, OnlineLicenseKey>
{
    /// <summary>
    /// Eight groups of four word characters joined by hyphens, e.g.
    /// xxxx-xxxx-xxxx-xxxx-xxxx-xxxx-xxxx-xxxx; the anchors reject anything extra.
    /// </summary>
    private const string Mask = @"^\w{4}-\w{4}-\w{4}-\w{4}-\w{4}-\w{4}-\w{4}-\w{4}$";

    protected override void Validate()
    {
        if (string.IsNullOrEmpty(Value))
        {
            throw new InvalidOnlineLicenseKeyException(Value);
        }

        if (!Regex.IsMatch(Value, Mask))
        {
            throw new InvalidOnlineLicenseKeyException(Value);
        }
    }
}
