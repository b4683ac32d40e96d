/*
 * Exception for a string that fails online license key validation; its message includes the
 * rejected value.
 */
using System;

namespace Logic.Features.Licensing;

public class InvalidOnlineLicenseKeyException : Exception
{
    public InvalidOnlineLicenseKeyException(string licenseKey) : base($"Provided value is not a valid online license key. Provided value: {licenseKey}")
    {
    }
}
