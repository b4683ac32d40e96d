/*
 * Derives keys bound to this machine and version from the system drive number. The machine key is
 * that number right-padded with '0' to 8 characters. A version code looked up by year, version and
 * rule is combined with text digit by digit in base 36 by EncodeOrDecode.
 * GetMachineAndVersionSpecificKey encodes the machine key plus "OK" with the code. DecodeRegKey
 * runs a registration key through the same routine with the reversed code, so callers can compare
 * the two results.
 */
using System;
using System.Linq;
using DarkHelpers;
using Logic.Config;
using Logic.Features.Licensing.Abstractions;
using Logic.Helpers;
using Microsoft.Extensions.Logging;
using ValueOf;

namespace Logic.Features.Licensing.Brinetro;

public class BrinetroUniqueIdentificator : IUniqueIdentificator
{
    private readonly ILogger<BrinetroUniqueIdentificator> _logger;

    private readonly ISystemDriveInfo _systemDriveInfo;

    public BrinetroUniqueIdentificator()
    {
        _logger = DI.GetLogger<BrinetroUniqueIdentificator>();
        _systemDriveInfo = DI.Resolve<ISystemDriveInfo>();
    }

    public string DecodeRegKey(string regKey, int year, PellaToVersion version, RuleNum rule)
    {
        string yearVersionRuleSpecificString = GetVersionSpecificCode(year, version, rule);
        string invertedString = ReverseString(yearVersionRuleSpecificString);
        return EncodeOrDecode(regKey, invertedString);
    }

    public string GetMachineAndVersionSpecificKey(int year, PellaToVersion version, RuleNum rule)
    {
        var machineKey = GetMachineKey();

        string yearVersionRuleSpecificString = GetVersionSpecificCode(year, version, rule);
        var toEncode = machineKey + "OK";
        return EncodeOrDecode(toEncode, yearVersionRuleSpecificString);
    }

    public string GetMachineKey()
    {
        // For example, "1234" becomes "12340000"; longer numbers are not truncated.
        return _systemDriveInfo.GetSystemDriveNumber().PadRight(8, '0');
    }

    private string GetVersionSpecificCode(int year, PellaToVersion version, RuleNum rule)
    {
        // Logs and throws when the year, version and rule have no matching entry.
        var brinetroVersionCode = BrinetroVersionCodesConfig.Codes.FirstOrDefault(a => a.Year == year && a.Version == version && a.Rule == rule);
        if (brinetroVersionCode == null)
        {
            _logger.LogError("No brinetro code found. Year: {Year}, Version: {Version}, Rule: {Rule}", year, version, rule);
            throw new Exception($"No code found for {year}_{version}_{rule}");
        }

        return brinetroVersionCode.Code;
    }




    #region Legacy source code

    private string ReverseString(string text)
    {
        char[] charArray = text.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray);
    }

    /// <summary>
    /// Each character is read as a base-36 digit ('0'-'9' as 0-9, uppercase letters as 10-35), and
    /// the text digit is subtracted from the code digit modulo 36. For example, code 'C' (12) minus
    /// text '5' gives '7', and code '2' minus '5' gives -3+36=33, which is 'X'. The code is read at
    /// the text's index, so the trimmed code must be at least as long as the text. Lowercase or
    /// other characters map outside 0-35.
    /// </summary>
    private string EncodeOrDecode(string text, string code)
    {
        int t1 = 0, t2 = 0;
        int remainder;
        string resText = "";

        code = code.Trim();
        for (int i = 0; i < text.Length; i++)
        {
            t1 = code[i];
            if (t1 >= 48 && t1 <= 57)
            {
                t1 -= 48;
            }
            else
            {
                t1 -= 55;
            }

            t2 = text[i];
            if (t2 >= 48 && t2 <= 57)
            {
                t2 -= 48;
            }
            else
            {
                t2 -= 55;
            }

            if (t1 - t2 < 0)
            {
                remainder = 36 + (t1 - t2);
            }
            else
            {
                remainder = t1 - t2;
            }

            if (remainder >= 0 && remainder <= 9)
            {
                resText += ((char)(48 + remainder)).ToString();
            }
            else
            {
                resText += ((char)(55 + remainder)).ToString();
            }
        }

        return resText;
    }
    #endregion
}
