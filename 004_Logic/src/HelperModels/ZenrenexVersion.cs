/*
 * Defines a closed set of version instances, each with a string code, a year number and a
 * safety-sign suffix, and maps codes and numbers back to those shared instances. Lookups go
 * through private methods that return null for unknown input. The public lookups turn that null
 * into an ArgumentException, while GetVersionsByCodeSafely drops unknown codes. Instances compare
 * by Num, so sorting orders them by year, and AllVersions lists them newest first.
 */
using System.Collections.Generic;
using System;

namespace Logic.HelperModels;

public class ZenrenexVersion : IComparable
{
    /// <summary>
    /// Code is "2004"; lookup by code accepts both "2003" and "2004", so V2003.Code
    /// round-trips through GetVersionByCode.
    /// </summary>
    public static readonly ZenrenexVersion V2003 = new("2004", 2003, "");
    /// <summary>
    /// The two-argument constructor sets Code from Num, so each of these codes equals its year.
    /// </summary>
    public static readonly ZenrenexVersion V2005 = new(2005, "");
    public static readonly ZenrenexVersion V2007 = new(2007, "");
    public static readonly ZenrenexVersion V2009 = new(2009, "");
    public static readonly ZenrenexVersion V2011 = new(2011, "");
    public static readonly ZenrenexVersion V2013 = new(2013, "");
    public static readonly ZenrenexVersion V2015 = new(2015, "");
    public static readonly ZenrenexVersion V2017 = new(2017, "");
    /// <summary>
    /// Every version from 2019 on shares the _2019 suffix; the earlier ones use an empty suffix.
    /// </summary>
    public static readonly ZenrenexVersion V2019 = new(2019, "_2019");
    public static readonly ZenrenexVersion V2021 = new(2021, "_2019");
    public static readonly ZenrenexVersion V2023 = new(2023, "_2019");
    public static readonly ZenrenexVersion V2025 = new(2025, "_2019");

    /// <summary>
    /// These setters are public, so assigning through any static instance changes it for every
    /// holder of that reference.
    /// </summary>
    public string Code { get; set; }
    public int Num { get; set; }
    public string SafetySignSuffix { get; set; }

    private ZenrenexVersion(string code, int num, string safetySignSuffix)
    {
        Code = code;
        Num = num;
        SafetySignSuffix = safetySignSuffix;
    }

    private ZenrenexVersion(int num, string safetySignSuffix)
    {
        Code = num.ToString();
        Num = num;
        SafetySignSuffix = safetySignSuffix;
    }

    /// <summary>
    /// Matching is exact and case-sensitive; a null or unlisted code falls to the discard arm and
    /// yields null.
    /// </summary>
    private static ZenrenexVersion GetVersionByCodeSafely(string code)
    {
        return code switch
        {
            "2003" or "2004" => V2003,
            "2005" => V2005,
            "2007" => V2007,
            "2009" => V2009,
            "2011" => V2011,
            "2013" => V2013,
            "2015" => V2015,
            "2017" => V2017,
            "2019" => V2019,
            "2021" => V2021,
            "2023" => V2023,
            "2025" => V2025,
            _ => null
        };
    }

    /// <summary>
    /// Gets version by version code. For example "2013" returns <see cref="V2013"/>
    /// </summary>
    /// <param name="code">Version code</param>
    /// <returns>ZenrenexVersion</returns>
    /// <exception cref="ArgumentException">Throws exception if there is no matching version for the given code</exception>
    public static ZenrenexVersion GetVersionByCode(string code)
    {
        // Example: "2003" and "2004" both give V2003, while "2000" throws with the code in the
        // message.
        return GetVersionByCodeSafely(code) ?? throw new ArgumentException("Code [" + code + "] is not a valid version code");
    }


    /// <summary>
    /// Number 2004 is not mapped, so GetVersionByNum(2004) throws even though V2003.Code is "2004".
    /// </summary>
    private static ZenrenexVersion GetVersionByNumSafely(int num)
    {
        return num switch
        {
            2003 => V2003,
            2005 => V2005,
            2007 => V2007,
            2009 => V2009,
            2011 => V2011,
            2013 => V2013,
            2015 => V2015,
            2017 => V2017,
            2019 => V2019,
            2021 => V2021,
            2023 => V2023,
            2025 => V2025,
            _ => null
        };
    }

    /// <summary>
    /// Gets version by version num. For example 2013 returns <see cref="V2013"/>
    /// </summary>
    /// <param name="num">Version num</param>
    /// <returns>ZenrenexVersion</returns>
    /// <exception cref="ArgumentException">Throws exception if there is no matching version for the given num</exception>
    public static ZenrenexVersion GetVersionByNum(int num)
    {
        return GetVersionByNumSafely(num) ?? throw new ArgumentException($"Num [{num}] is not a valid version num");
    }

    /// <summary>
    /// Keeps the input order and skips unknown codes; repeated codes give repeated entries, and a
    /// null list throws in the foreach.
    /// </summary>
    public static List<ZenrenexVersion> GetVersionsByCodeSafely(List<string> versions)
    {
        var result = new List<ZenrenexVersion>();
        foreach (var version in versions)
        {
            var versionCode = GetVersionByCodeSafely(version);
            if (versionCode != null)
            {
                result.Add(versionCode);
            }
        }

        return result;
    }

    /// <summary>
    /// Uses Num rather than Code, so V2003 prints 2003 although its Code is "2004".
    /// </summary>
    public override string ToString()
    {
        return Num.ToString();
    }

    /// <summary>
    /// A null argument counts as smaller, so this instance sorts after it; any argument that is not
    /// a version throws.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj == null)
        {
            return 1;
        }

        if (obj is ZenrenexVersion otherVersion)
        {
            // Example: V2019.CompareTo(V2025) returns a negative number.
            return Num.CompareTo(otherVersion.Num);
        }
        else
        {
            throw new ArgumentException("Compared object is not ZenrenexVersion. Other types are not supported");
        }
    }

    /// <summary>
    /// A new list is built on each access, so a caller can change it without affecting other
    /// callers.
    /// </summary>
    public static List<ZenrenexVersion> AllVersions => new()
    {
        V2025,
        V2023,
        V2021,
        V2019,
        V2017,
        V2015,
        V2013,
        V2011,
        V2009,
        V2007,
        V2005,
        V2003,
    };

    /// <summary>
    /// Latest ZENRENEX version. Used for calls like EquipmentOnly, která jsou neverzované.
    /// </summary>
    public static ZenrenexVersion Latest => V2025;
}
