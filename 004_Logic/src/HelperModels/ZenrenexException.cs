/*
 * An exception that carries an error code, which GetErrorMessage turns into display text: either
 * the inner exception's message or a localized resource string looked up by that code.
 */
using System;
using Logic.Localization;

namespace Logic.HelperModels;

public class ZenrenexException : Exception
{
    public string ErrorCode { get; set; }

    public ZenrenexException(string message, string errorCode, Exception innerException = null) : base(message, innerException)
    {
        ErrorCode = errorCode;
    }

    public string GetErrorMessage()
    {
        // Only err_unknown together with an inner exception uses the raw inner message;
        // err_unknown without one falls through to the resource lookup.
        if (ErrorCode == "err_unknown" && InnerException is not null)
        {
            return InnerException.Message;
        }

        else
        {
            try
            {
                var message = Gen.ResourceManager.GetString(ErrorCode);
                return message;
            }
            catch
            {
                return "UNKNOWN ERROR";
            }
        }
    }
}
