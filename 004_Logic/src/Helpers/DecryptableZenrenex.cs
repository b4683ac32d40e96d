/*
 * Builds a subclass copy of a Zenrenex record that also carries one DecryptableText wrapper per
 * language, a pair of flags a caller computes once, and the synonyms joined into one string.
 * FromZenrenex copies each listed property across and wraps each of the six language fields in its
 * own DecryptableText. The base language properties keep the values as read, and each wrapper
 * changes only its own Value when decrypted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.Models;

namespace Logic.Helpers;

/// <summary>
/// Adds to Zenrenex lazily decrypted copies of each language text, a cached B19/fish-mark result and a
/// joined synonym list.
/// </summary>
public class DecryptableZenrenex : Zenrenex
{
    /// <summary>
    /// Each wrapper starts with the same string as the matching base property (DecryptableCz from
    /// Cz, and so on). Decrypting it leaves the base property untouched.
    /// </summary>
    public DecryptableText DecryptableCz { get; set; }
    public DecryptableText DecryptableEn { get; set; }
    public DecryptableText DecryptableDe { get; set; }
    public DecryptableText DecryptableFr { get; set; }
    public DecryptableText DecryptablePl { get; set; }
    public DecryptableText DecryptableSk { get; set; }

    /// <summary>
    /// With Un 1203, Version "A" and LatkaId 7 this gives "UN 1203 (A - 7)".
    /// </summary>
    public override string ToString()
    {
        return $"UN {Un} ({Version} - {LatkaId})";
    }

    /// <summary>
    /// False until SetB19AndFishMark runs. Callers use it to tell a stored false in HasB19 or
    /// HasFishMark apart from flags that were never computed.
    /// </summary>
    public bool B19AndFishMarkChecked { get; private set; }
    public bool HasB19 { get; private set; }
    public bool HasFishMark { get; private set; }

    /// <summary>
    /// Sets both flags together and marks them checked, so the stored result can be reused instead
    /// of being worked out again.
    /// </summary>
    public void SetB19AndFishMark(bool hasB19, bool hasFishMark)
    {
        HasB19 = hasB19;
        HasFishMark = hasFishMark;
        B19AndFishMarkChecked = true;
    }

    /// <summary>
    /// The synonyms passed to FromZenrenex, joined with ';'; an empty sequence gives "".
    /// </summary>
    public string AllSynonyms { get; set; }

    /// <summary>
    /// Passes an empty synonym list, so AllSynonyms becomes "".
    /// </summary>
    public static DecryptableZenrenex FromZenrenex(Zenrenex zenrenex)
    {
        return FromZenrenex(zenrenex, Array.Empty<string>());
    }

    /// <summary>
    /// Only the properties listed here are copied. CS0618 is suppressed around Id because that
    /// member is marked obsolete, yet the copy must still carry it. The synonyms must not be null,
    /// because string.Join throws on a null sequence.
    /// </summary>
    public static DecryptableZenrenex FromZenrenex(Zenrenex zenrenex, IEnumerable<string> synonyms)
    {
        var decryptableZenrenex = new DecryptableZenrenex
        {
#pragma warning disable CS0618
            Id = zenrenex.Id,
#pragma warning restore CS0618
                Version = zenrenex.Version,
                LatkaId = zenrenex.LatkaId,
                Un = zenrenex.Un,
                Nr = zenrenex.Nr,
                P3a = zenrenex.P3a,
                P3b = zenrenex.P3b,
                P4 = zenrenex.P4,
                P5 = zenrenex.P5,
                P6 = zenrenex.P6,
                P7 = zenrenex.P7,
                P7b = zenrenex.P7b,
                P8 = zenrenex.P8,
                P9a = zenrenex.P9a,
                P9b = zenrenex.P9b,
                P10 = zenrenex.P10,
                P11 = zenrenex.P11,
                P12 = zenrenex.P12,
                P13 = zenrenex.P13,
                P14 = zenrenex.P14,
                P15 = zenrenex.P15,
                P15a = zenrenex.P15a,
                P16 = zenrenex.P16,
                P17 = zenrenex.P17,
                P18 = zenrenex.P18,
                P19 = zenrenex.P19,
                P20 = zenrenex.P20,
                P21 = zenrenex.P21,
                Pozn = zenrenex.Pozn,

                Cz = zenrenex.Cz,
                De = zenrenex.De,
                En = zenrenex.En,
                Fr = zenrenex.Fr,
                Sk = zenrenex.Sk,
                Pl = zenrenex.Pl,

                Rid = zenrenex.Rid,
                Nova = zenrenex.Nova,
                Wgk = zenrenex.Wgk,
                Chem = zenrenex.Chem,
                Priz = zenrenex.Priz,
                Hp = zenrenex.Hp,

                P5rid = zenrenex.P5rid,
                P13rid = zenrenex.P13rid,
                P16rid = zenrenex.P16rid,
                P17rid = zenrenex.P17rid,
                P18rid = zenrenex.P18rid,
                P19rid = zenrenex.P19rid,
                P20rid = zenrenex.P20rid,

                RidDenied = zenrenex.RidDenied,
                ZenrenexDenied = zenrenex.ZenrenexDenied,
                ZenrenexNot = zenrenex.ZenrenexNot,
                RidNot = zenrenex.RidNot,
                ZenrenexOnly = zenrenex.ZenrenexOnly,
                RidOnly = zenrenex.RidOnly,
                Chyba = zenrenex.Chyba,
                Ryba = zenrenex.Ryba,

                DecryptableCz = new DecryptableText(zenrenex.Cz),
                DecryptableEn = new DecryptableText(zenrenex.En),
                DecryptableDe = new DecryptableText(zenrenex.De),
                DecryptableFr = new DecryptableText(zenrenex.Fr),
                DecryptablePl = new DecryptableText(zenrenex.Pl),
                DecryptableSk = new DecryptableText(zenrenex.Sk),

                AllSynonyms = string.Join(';', synonyms)
        };

        return decryptableZenrenex;
    }
}
