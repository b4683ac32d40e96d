/*
 * Holds the program's fixed lookup data as public static lists on one class: three rule sets with
 * shortcut properties, several lists of code strings, wagon and road-vehicle labelling
 * definitions, tunnel and sign codes, and a two-level packaging catalogue in five languages.
 * Nothing here computes a value; C# static initialisation builds every list in declaration order
 * before any member is first read. Each list is one shared, mutable object, so a change made
 * through any reference is seen by every caller for the life of the process. CaseCodes and the
 * five packaging catalogues carry the same 106 leaf codes.
 */
using Logic.HelperModels.Dto;
using Logic.HelperModels.Drawing;
using Logic.HelperModels.Main;

namespace Logic.Config;

/// <summary>
/// The class is static, so it has no instances and each member exists once per application domain.
/// Static initialisers run top to bottom before any member is first read; none of them reads
/// another list of this class, and the shortcut properties index RuleTypes only when called.
/// Readonly fields and get-only auto-properties behave alike for callers: neither can be reassigned
/// from outside, and both hand out the one shared List, whose contents Add, Remove, Clear or an
/// indexer assignment still change for everyone.
/// </summary>
public static class Constants {
    /// <summary>
    /// This shortcut reads a fixed position of RuleTypes each time it is accessed, so the list must
    /// keep ZENRENEX, RID and ADNR at positions 0, 1 and 2. If a rule set is inserted anywhere but the
    /// end, or the list is sorted, RuleTypeZenrenex silently returns a different rule set. Removing an
    /// entry makes the higher shortcuts throw ArgumentOutOfRangeException. These are
    /// expression-bodied properties rather than fields, so they do not depend on field
    /// initialisation order and always reflect what the list holds now.
    /// </summary>
    public static RuleType RuleTypeZenrenex => RuleTypes[0];
    /// <summary>
    /// Indexes RuleTypes[1] on every call, which is the RID entry. RID is the only entry whose C
    /// and Suf differ, "R" against "RID". ADNR has "N" for both, and ZENRENEX has empty strings for
    /// both. Mixing up C and Suf therefore gives a visibly different string only for this rule set;
    /// for the other two, reading either property returns the same value.
    /// </summary>
    public static RuleType RuleTypeRid => RuleTypes[1];
    /// <summary>
    /// Indexes RuleTypes[2], the ADNR entry, with AppName "ADNRem". As a worked case, removing RID
    /// leaves [ZENRENEX, ADNR]. RuleTypeRid then quietly returns the ADNR entry, because ADNR has
    /// moved to position 1. This property then throws ArgumentOutOfRangeException, because position
    /// 2 no longer exists. Inserting a new rule set at index 1 instead shifts ADNR to index 3. This
    /// shortcut would then return RID, and RuleTypeRid would return the newly inserted entry.
    /// </summary>
    public static RuleType RuleTypeAdnr => RuleTypes[2];

    /// <summary>
    /// The order of this list matters, because RuleTypeZenrenex, RuleTypeRid and RuleTypeAdnr pick
    /// entries by index. Each entry's Type matches the shortcut for its position. AppName is always
    /// Text followed by "em": "RID" gives "RIDem". Only the reference is readonly; Add, Remove or
    /// assigning to an element changes the list for every caller.
    /// </summary>
    public static readonly List<RuleType> RuleTypes = new() {
        new RuleType { Type = RuleNum.ZENRENEX, C = "", Suf = "", Text = "ZENRENEX", AppName = "PellaTo" },
        new RuleType { Type = RuleNum.RID, C = "R", Suf = "RID", Text = "RID", AppName = "RIDem" },
        new RuleType { Type = RuleNum.ADNR, C = "N", Suf = "N", Text = "ADNR", AppName = "ADNRem" }
    }; 
    
    /// <summary>
    /// There are six entries, and their Code runs E0 to E5 in list order, so the entry named En
    /// sits at index n. Inserting or reordering entries breaks that match for any code that indexes
    /// the list instead of searching it by Code. E1 to E3 share VnitrniObal 30 and step VnejsiObal
    /// down through 1000, 500 and 300. E4 and E5 use VnitrniObal 1 with VnejsiObal 500 and 300. E0
    /// is the only entry with -1 in both fields. Multiplying by its values gives a negative
    /// product, and dividing by them gives a negative quotient.
    /// </summary>
    public static readonly List<VynMnoz> VynMnozs = new() {
        new VynMnoz { Code = VynMnoz.VynMnozNum.E0, VnitrniObal = -1, VnejsiObal = -1 },
        new VynMnoz { Code = VynMnoz.VynMnozNum.E1, VnitrniObal = 30, VnejsiObal = 1000 },
        new VynMnoz { Code = VynMnoz.VynMnozNum.E2, VnitrniObal = 30, VnejsiObal = 500 },
        new VynMnoz { Code = VynMnoz.VynMnozNum.E3, VnitrniObal = 30, VnejsiObal = 300 },
        new VynMnoz { Code = VynMnoz.VynMnozNum.E4, VnitrniObal = 1, VnejsiObal = 500 },
        new VynMnoz { Code = VynMnoz.VynMnozNum.E5, VnitrniObal = 1, VnejsiObal = 300 }
    };

    /// <summary>
    /// Holds thirteen codes as zero-padded four-character strings in ascending order. They are
    /// strings, so List.Contains compares them exactly and ordinally: "0104" matches, while "104"
    /// and " 0104" do not. A caller therefore has to pad a number to four digits before looking it
    /// up. Nothing enforces the ascending order. Contains ignores order, but List.BinarySearch on
    /// this list would return wrong answers as soon as an entry was appended out of sequence.
    /// </summary>
    public static readonly List<string> DozorNadVozidly = new() {
        "0104", "0237", "0255", "0267", "0289",
        "0361", "0365", "0366", "0440", "0441",
        "0455", "0456", "0500"
    };

    /// <summary>
    /// Holds the two adjacent codes 1202 and 1203. Neither of them appears in any other list of
    /// this class, so a code matched here is matched nowhere else. Likewise, searching B19Matters
    /// or any Clp list for "1202" returns false. The list is separate from B19Matters, so a check
    /// that needs both sets has to search each list on its own. With two entries, Contains performs
    /// at most two ordinal string comparisons.
    /// </summary>
    public static readonly List<string> B19MattersZenrenex = new() { "1202", "1203" };

    /// <summary>
    /// These use the same four-digit string form as DozorNadVozidly. None of the eight numbers is
    /// repeated in B19MattersZenrenex or in any of the Clp lists.
    /// </summary>
    public static readonly List<string> B19Matters = new() {
        "1075", "1223", "1267", "1268", "1300",
        "1863", "3475", "3494"
    };

    /// <summary>
    /// Holds twenty-three codes in ascending string order, each from 1037 up to 3317, so none needs
    /// zero padding. None of them appears in B19MattersClpHp, B19MattersClpAlarm or
    /// B19MattersClpAlarmHp, so among the four Clp lists a code found here belongs only to this
    /// one. Lookups are exact string matches: "1037" is found, but "01037", "1037 " and "1037.0"
    /// are not.
    /// </summary>
    public static readonly List<string> B19MattersClp = new() {
        "1037", "1146", "1150", "1218", "1338", 
        "1570", "1710", "1827", "1846", "2078", 
        "2219", "2259", "2289", "2362", "2389",
        "2412", "2504", "2619", "2664", "2815", 
        "2967", "3022", "3317"
    };
    
    /// <summary>
    /// Holds thirty-four codes in ascending order, laid out six per row. Five of them, 2733, 2735,
    /// 2810, 2811 and 3261, also appear in B19MattersClpAlarmHp, so these codes belong to both
    /// lists. The result can differ between a caller that checks the two lists in turn and stops at
    /// the first hit, and a caller that collects every match. The stopping caller's answer also
    /// depends on which list it checks first. None of these codes occurs in B19MattersClp or
    /// B19MattersClpAlarm.
    /// </summary>
    public static readonly List<string> B19MattersClpHp = new() {
        "1149", "1325", "1479", "1661", "1759", "1992",
        "1993", "2047", "2206", "2291", "2660", "2698",
        "2733", "2735", "2783", "2810", "2811", "2872",
        "2922", "2925", "3027", "3077", "3089", "3185",
        "3234", "3259", "3260", "3261", "3265", "3267",
        "3271", "3288", "3345", "3454"
    };
    
    /// <summary>
    /// Holds seven codes in ascending order, from 1304 to 2942. None of the seven appears in any
    /// other code list of this class. A match here is therefore exclusive, and it never coincides
    /// with a match in B19MattersClp, B19MattersClpHp or B19MattersClpAlarmHp. The list is short,
    /// so a linear Contains makes at most seven ordinal comparisons before returning false for an
    /// absent code.
    /// </summary>
    public static readonly List<string> B19MattersClpAlarm = new() {
        "1304", "2266", "2386", "2399", "2502", "2679", "2942"
    };
    
    /// <summary>
    /// Holds fifteen codes in ascending order. The five codes 2733, 2735, 2810, 2811 and 3261 are
    /// shared with B19MattersClpHp. That is the only overlap between any two of the four Clp lists,
    /// so removing one of those five from just one list leaves it still matched by the other. The
    /// other ten codes, from 1564 to 3439, appear in no other list of this class.
    /// </summary>
    public static readonly List<string> B19MattersClpAlarmHp = new() {
        "1564", "1986", "2309", "2730", "2733", "2735", "2810", 
        "2811", "2923", "2928", "2930", "3082", "3261", "3286", "3439"
    };
    
    /// <summary>
    /// Holds eight wagon definitions numbered 0 to 7, each number equal to the entry's index. As
    /// long as nothing is inserted or reordered, VagOznVozDefinitions[n] and a search for
    /// definition number n give the same entry. Each entry wraps exactly one VehicleDefinitions
    /// member, unlike several road-vehicle entries below. Those members are read while this field
    /// is initialised, so VehicleDefinitions has been initialised before this list is built.
    /// </summary>
    public static readonly List<OznaceniVozidlaDefinition> VagOznVozDefinitions = new() {
        new OznaceniVozidlaDefinition(0, VehicleDefinitions.VagKusovka),
        new OznaceniVozidlaDefinition(1, VehicleDefinitions.VagKuskont),
        new OznaceniVozidlaDefinition(2, VehicleDefinitions.VagVolne),
        new OznaceniVozidlaDefinition(3, VehicleDefinitions.VagVolnekont),
        new OznaceniVozidlaDefinition(4, VehicleDefinitions.VagCis),
        new OznaceniVozidlaDefinition(5, VehicleDefinitions.VagCistkont),
        new OznaceniVozidlaDefinition(6, VehicleDefinitions.VagCistprem),
        new OznaceniVozidlaDefinition(7, VehicleDefinitions.VagBat),
    };
    
    /// <summary>
    /// Holds eight strings, the same count as VagOznVozDefinitions. Positions 4, 5 and 6 hold "_o",
    /// and every other position holds an empty string. Matched by position, those three fall on
    /// VagCis, VagCistkont and VagCistprem, which are definitions 4 to 6. The two lists are tied
    /// only by index. Inserting a wagon definition without inserting a string at the same index
    /// here shifts every later pairing by one. A ninth definition would have no string at all, so
    /// NazevVagOrange[8] would throw ArgumentOutOfRangeException.
    /// </summary>
    public static readonly List<string> NazevVagOrange = new() {
        "", "", "", "", "_o", "_o", "_o", ""
    };
    
    /// <summary>
    /// Holds ten road-vehicle definitions numbered 0 to 9 in index order. Entries 4 to 7 each pass
    /// two VehicleDefinitions members and the other six pass one, so the number of members per
    /// entry varies between one and two. The list is a get-only auto-property with an initialiser,
    /// so it is built once into a hidden backing field. Every read of the property returns that
    /// same instance, which makes it behave like the readonly fields around it.
    /// </summary>
    public static List<OznaceniVozidlaDefinition> CarOznVozDefinitions { get; } = new() {
        new OznaceniVozidlaDefinition(0, VehicleDefinitions.CarKus),
        new OznaceniVozidlaDefinition(1, VehicleDefinitions.CarKont),
        new OznaceniVozidlaDefinition(2, VehicleDefinitions.CarOs),
        new OznaceniVozidlaDefinition(3, VehicleDefinitions.CarSyp),
        new OznaceniVozidlaDefinition(4, VehicleDefinitions.CarKontSyp, VehicleDefinitions.CarKontSyp2),
        new OznaceniVozidlaDefinition(5, VehicleDefinitions.CarCis1, VehicleDefinitions.CarCis2),
        new OznaceniVozidlaDefinition(6, VehicleDefinitions.CarCistPriv, VehicleDefinitions.CarCistPrza),
        new OznaceniVozidlaDefinition(7, VehicleDefinitions.CarCistSnim1, VehicleDefinitions.CarCistSnim2),
        new OznaceniVozidlaDefinition(8, VehicleDefinitions.CarCisKont),
        new OznaceniVozidlaDefinition(9, VehicleDefinitions.CarBateriovy),
    };
    
    /// <summary>
    /// Holds four consecutive codes, 2908 to 2911, exposed as a get-only property that returns the
    /// same shared list on every read. None of the four occurs in any other code list of this
    /// class. As with the fields, callers cannot replace the list but can change its contents. For
    /// example, ExceptedPackagesMatters.Add("2912") makes "2912" visible to every other reader at
    /// once.
    /// </summary>
    public static List<string> ExceptedPackagesMatters { get; } = new() {
        "2908", "2909", "2910", "2911"
    };
    
    /// <summary>
    /// Holds ten codes in ascending order. The first, "0004", is zero-padded like DozorNadVozidly,
    /// so "4" would not be found. "1798" also appears in ForbiddenMatters, so that code satisfies a
    /// check against both lists at once. Which result prevails then depends on how the caller
    /// combines the two checks. No other code here appears in another list of this class.
    /// </summary>
    public static readonly List<string> DemoUnNumbers = new() {
        "0004", "1057", "1164", "1327", "1332", "1380", "1760", "1798", "1990", "2876"
    };

    /// <summary>
    /// Holds five strings, each opening with a space and ending in a closing parenthesis, so one
    /// can be joined to a name with no separator. For example, "X" + SynonymaZdroje[4] gives "X
    /// (dle IUPAC)". The reverse direction needs the leading space too: "X(dle
    /// IUPAC)".EndsWith(SynonymaZdroje[4]) is false. No entry is empty, so appending any entry
    /// always changes the text it is joined to.
    /// </summary>
    public static readonly List<string> SynonymaZdroje = new() {
        " (dle 1272/2008/ES)",
        " (dle Vyhl. 369/2005 Sb.)",
        " (dle Zák. 163/2001 Z.z.)",
        " (dle 67/548/EHS)",
        " (dle IUPAC)"
    };

    /// <summary>
    /// Holds twelve codes with "-" last. The order is not a plain string sort. Ordinally, "B/D"
    /// comes before "B1000C" because '/' sorts below '1', and "-" sorts before every letter.
    /// Calling Sort() would therefore move "-" to the front and move "B1000C" and "C5000D" after
    /// their slash forms. Positions would change too: IndexOf("C") returns 4 now but would return 5
    /// after sorting. Matching is exact and case-sensitive, so "b" and "B/ D" are not found.
    /// </summary>
    public static readonly List<string> Tunnels = new() {
        "B", "B1000C", "B/D", "B/E", "C", "C5000D", "C/D", "C/E", "D", "D/E", "E", "-"
    };

    /// <summary>
    /// Holds eight codes, some with a dotted part such as "3256.2" or "3179.1". Each string is its
    /// own key, so "3257" and "3257.1" are separate entries, and a lookup for one never finds the
    /// other. The first four entries are exactly Sign580OznaceniVozidelLatkaIds, in the same order.
    /// The other four, 2448, 3179, 3179.1 and 3250, belong only to this list.
    /// </summary>
    public static readonly List<string> Sign580LatkaIds = new() {
        "3256.2", "3257", "3257.1", "3258", "2448", "3179", "3179.1", "3250"
    };
    
    /// <summary>
    /// Holds four codes that form the leading part of Sign580LatkaIds. Every code found here is
    /// also found there, but not the reverse: "3250", for example, is only in the longer list. The
    /// two are separate List objects, so adding a code to one does not add it to the other. Keeping
    /// this list a subset of that one takes editing both.
    /// </summary>
    public static readonly List<string> Sign580OznaceniVozidelLatkaIds = new() {
        "3256.2", "3257", "3257.1", "3258"
    };
    
    /// <summary>
    /// Holds sixteen codes in ascending order; the first two are zero-padded as "0020" and "0021".
    /// Contains is an exact ordinal check, so "20" does not match "0020". "1798" also appears in
    /// DemoUnNumbers, and no other code here appears in any other list of this class. Appending a
    /// code out of sequence would not affect Contains, but it would break any binary search over
    /// the list.
    /// </summary>
    public static readonly List<string> ForbiddenMatters = new() {
        "0020", "0021", "1798", "2186", "2249", "2421", "2455", 
        "3097", "3100", "3121", "3127", "3132", "3133", "3135", "3137", "3255"
    };
    
    /// <summary>
    /// Holds 106 packaging codes in ordinal ascending order. That order is why "11HZ1" follows
    /// "11H2" ('Z' sorts after '2') and "1A1" follows "13M2" ('A' sorts after '3'). The codes are
    /// exactly the leaf codes of CasesCz, one for one, and the same 106 leaves occur in CasesEn,
    /// CasesDe, CasesSk and CasesPl. A new packaging type therefore needs its code inserted here at
    /// its sorted position and a child node added in all five catalogues. List.BinarySearch on this
    /// list would misbehave once the order broke.
    /// </summary>
    public static readonly List<string> CaseCodes = new() {
        "11A", "11B", "11C", "11D", "11F", "11G", "11H1", "11H2", "11HZ1", "11HZ2", "11N",
        "13H1", "13H2", "13H3", "13H4", "13H5", "13L1", "13L2", "13L3", "13L4", "13M1", "13M2",
        "1A1", "1A2", "1B1", "1B2", "1D", "1G", "1H1", "1H2", "1N1", "1N2",
        "21A", "21B", "21H1", "21H2", "21HZ1", "21HZ2", "21N", "2C1", "2C2",
        "31A", "31B", "31H1", "31H2", "31HZ1", "31HZ2", "31N",
        "3A1", "3A2", "3B1", "3B2", "3H1", "3H2",
        "4A", "4B", "4C1", "4C2", "4D", "4F", "4G", "4H1", "4H2",
        "50A", "50B", "50C", "50D", "50F", "50G", "50H", "50N",
        "51H", "51M",
        "5H1", "5H2", "5H3", "5H4", "5L1", "5L2", "5L3", "5M1", "5M2",
        "6HA1", "6HA2", "6HB1", "6HB2", "6HC", "6HD1", "6HD2", "6HG1", "6HG2", "6HH1", "6HH2",
        "6PA1", "6PA2", "6PB1", "6PB2", "6PC", "6PD1", "6PD2", "6PG1", "6PG2", "6PH1", "6PH2",
        "OA1", "OA2"
    };
    
    /// <summary>
    /// Holds the Czech packaging catalogue: thirty-four group nodes with codes "0" to "33", each
    /// holding one kind of packaging as Children. Leaf labels open with the code in square
    /// brackets, and leaves set no Children. Group codes are all digits and every leaf code
    /// contains a letter, so the two kinds of code never collide. Group codes are strings, so an
    /// ordinal sort would put "10" before "2". CasesEn, CasesDe and CasesSk reuse these group codes
    /// with the same children; CasesPl does not.
    /// </summary>
    public static readonly List<ObalDto> CasesCz = new() {
        new ObalDto("0", "Sudy z oceli") { Children = new() {
            new ObalDto("1A1", "[1A1] s neodnímatelným víkem"),
            new ObalDto("1A2", "[1A2] s odnímatelným víkem")
        } },
        new ObalDto("1", "Sudy z hliníku") { Children = new() {
            new ObalDto("1B1", "[1B1] s neodnímatelným víkem"),
            new ObalDto("1B2", "[1B2] s odnímatelným víkem")
        } },
        new ObalDto("2", "Sudy z kovu jiného než hliník nebo ocel") { Children = new() {
            new ObalDto("1N1", "[1N1] s neodnímatelným víkem"),
            new ObalDto("1N2", "[1N2] s odnímatelným víkem")
        } },
        new ObalDto("3", "Kanystry z oceli nebo hliníku") { Children = new() {
            new ObalDto("3A1", "[3A1] z oceli s neodnímatelným víkem"),
            new ObalDto("3A2", "[3A2] z oceli s odnímatelným víkem"),
            new ObalDto("3B1", "[3B1] z hliníku s neodnímatelným víkem"),
            new ObalDto("3B2", "[3B2] z hliníku s odnímatelným víkem"),
        } },
        new ObalDto("4", "Sudy z překližky") { Children = new() {
            new ObalDto("1D", "[1D]")
        } },
        new ObalDto("5", "Sudy z přírodního dřeva") { Children = new() {
            new ObalDto("2C1", "[2C1] se zátkou"),
            new ObalDto("2C2", "[2C2] s odnímatelným víkem"),
        } },
        new ObalDto("6", "Sudy z lepenky") { Children = new() {
            new ObalDto("1G", "[1G]")
        } },
        new ObalDto("7", "Sudy a kanystry z plastu") { Children = new() {
            new ObalDto("1H1", "[1H1] sudy s neodnímatelným víkem"),
            new ObalDto("1H2", "[1H2] sudy s odnímatelným víkem"),
            new ObalDto("3H1", "[3H1] kanystry s neodnímatelným víkem"),
            new ObalDto("3H2", "[3H2] kanystry s odnímatelným víkem")
        } },
        new ObalDto("8", "Bedny z přírodního dřeva") { Children = new() {
            new ObalDto("4C1", "[4C1] jednoduché"),
            new ObalDto("4C2", "[4C2] s prachotěsnými stěnami")
        } },
        new ObalDto("9", "Bedny z překližky") { Children = new() {
            new ObalDto("4D", "[4D]")
        } },
        new ObalDto("10", "Bedny z dřevovláknitých materiálů") { Children = new() {
            new ObalDto("4F", "[4F]")
        } },
        new ObalDto("11", "Bedny z lepenky") { Children = new() {
            new ObalDto("4G", "[4G]")
        } },
        new ObalDto("12", "Bedny z plastu") { Children = new() {
            new ObalDto("4H1", "[4H1] Bedny z pěnových hmot"),
            new ObalDto("4H2", "[4H2] Bedny z tuhého plastu")
        } },
        new ObalDto("13", "Bedny z oceli nebo hliníku") { Children = new() {
            new ObalDto("4A", "[4A] z oceli"),
            new ObalDto("4B", "[4B] z hliníku")
        } },
        new ObalDto("14", "Pytle z textilní tkaniny") { Children = new() {
            new ObalDto("5L1", "[5L1] bez vnitřního pytle nebo bez vnitřního povlaku"),
            new ObalDto("5L2", "[5L2] prachotěsné"),
            new ObalDto("5L3", "[5L3] odolné proti vodě")
        } },
        new ObalDto("15", "Pytle z plastové tkaniny") { Children = new() {
            new ObalDto("5H1", "[5H1] bez vnitřního pytle nebo bez vnitřního povlaku"),
            new ObalDto("5H2", "[5H2] prachotěsné"),
            new ObalDto("5H3", "[5H3] odolné proti vodě")
        } },
        new ObalDto("16", "Pytle z plastové fólie") { Children = new() {
            new ObalDto("5H4", "[5H4]")
        } },
        new ObalDto("17", "Pytle z papíru") { Children = new() {
            new ObalDto("5M1", "[5M1] vícevrstvé"),
            new ObalDto("5M2", "[5M2] vícevrstvé, odolné proti vodě")
        } },
        new ObalDto("18", "Kompozitní obaly (plast)") { Children = new() {
            new ObalDto("6HA1", "[6HA1]  Nádoba z plastu s vnějším obalem z oceli tvaru sudu"),
            new ObalDto("6HA2", "[6HA2]  Nádoba z plastu s vnějším obalem z  oceli tvaru laťovky nebo bedny"),
            new ObalDto("6HB1", "[6HB1]  Nádoba z plastu s vnějším obalem z hliníku tvaru sudu"),
            new ObalDto("6HB2", "[6HB2]  Nádoba z plastu s vnějším obalem z hliníku tvaru laťovky nebo bedny"),
            new ObalDto("6HC", "[6HC] Nádoba z plastu s vnějším obalem z přírodního dřeva tvaru bedny"),
            new ObalDto("6HD1", "[6HD1]  Nádoba z plastu s vnějším obalem z překližky tvaru sudu"),
            new ObalDto("6HD2", "[6HD2]  Nádoba z plastu s vnějším obalem z překližky tvaru bedny"),
            new ObalDto("6HG1", "[6HG1]  Nádoba z plastu s vnějším obalem z lepenky tvaru sudu"),
            new ObalDto("6HG2", "[6HG2]  Nádoba z plastu s vnějším obalem z lepenky tvaru bedny"),
            new ObalDto("6HH1", "[6HH1]  Nádoba z plastu s vnějším obalem z plastu tvaru sudu"),
            new ObalDto("6HH2", "[6HH2]  Nádoba z plastu s vnějším obalem z tuhého plastu tvaru bedny")
        } },
        new ObalDto("19", "Kompozitní obaly (sklo, porcelán nebo kamenina)") { Children = new() {
            new ObalDto("6PA1", "[6PA1] Nádoba s vnějším obalem z oceli tvaru sudu"),
            new ObalDto("6PA2", "[6PA2] Nádoba s vnějším obalem z oceli tvaru laťovky nebo bedny"),
            new ObalDto("6PB1", "[6PB1] Nádoba s vnějším obalem z hliníku tvaru sudu"),
            new ObalDto("6PB2", "[6PB2] Nádoba s vnějším obalem z hliníku tvaru laťovky nebo bedny"),
            new ObalDto("6PC", "[6PC]  Nádoba s vnějším okrajem ze dřeva tvaru bedny"),
            new ObalDto("6PD1", "[6PD1] Nádoba s vnějším obalem z překližky tvaru sudu"),
            new ObalDto("6PD2", "[6PD2] Nádoba s vnějším obalen z proutěného koše"),
            new ObalDto("6PG1", "[6PG1] Nádoba s vnějším obalem z lepenky tvaru sudu"),
            new ObalDto("6PG2", "[6PG2] Nádoba s vnějším obalem z lepenky tvaru bedny"),
            new ObalDto("6PH1", "[6PH1] Nádoba s vnějším obalem z pěnové hmoty"),
            new ObalDto("6PH2", "[6PH2] Nádoba s vnějším obalem z tuhého plastu")
        } },
        new ObalDto("20", "Obaly z jemného plechu") { Children = new() {
            new ObalDto("OA1", "[OA1] s neodnímatelným víkem"),
            new ObalDto("OA2", "[OA2] s odnímatelným víkem")
        } },
        new ObalDto("21", "IBC pro tuhé látky plněné a vyprázdňované samospádem") { Children = new() {
            new ObalDto("11A", "[11A] z ocele (všechny typy a povrchové úpravy)"),
            new ObalDto("11B", "[11B] z hliníku"),
            new ObalDto("11N", "[11N] z kovu (mimo ocel a hliník)")
        } },
        new ObalDto("22", "IBC pro tuhé látky plněné a vyprázdňované přetlakem vyšším než 10kPa") { Children = new() {
            new ObalDto("21A", "[21A] z ocele (všechny typy a povrchové úpravy)"),
            new ObalDto("21B", "[21B] z hliníku"),
            new ObalDto("21N", "[21N] z kovu (mimo ocel a hliník)")
        } },
        new ObalDto("23", "IBC pro kapaliny") { Children = new() {
            new ObalDto("31A", "[31A] z ocele (všechny typy a povrchové úpravy)"),
            new ObalDto("31B", "[31B] z hliníku"),
            new ObalDto("31N", "[31N] z kovu (mimo ocel a hliník)")
        } },
        new ObalDto("24", "IBC ze dřeva pro přepravu tuhých látek, plněných a vyprazdňovaných samospádem") { Children = new() {
            new ObalDto("11C", "[11C] Přírodní dřevo s vnitřním vyložením"),
            new ObalDto("11D", "[11D] Překližka s vnitřním vyložením"),
            new ObalDto("11F", "[11F] Dřevovláknitý materiál s vnitřním vyložením")
        } },
        new ObalDto("25", "IBC z lepenky pro přepravu tuhých látek, které se plní a vyprazdňují samospádem") { Children = new() {
            new ObalDto("11G", "[11G] IBC z lepenky")
        } },
        new ObalDto("26", "IBC s vnitřní nádobou z plastu") { Children = new() {
            new ObalDto("11HZ1", "[11HZ1] z tuhého plastu, pro tuhé látky plněné a vyprazdňované samospádem"),
            new ObalDto("11HZ2", "[11HZ2] z flexibilního plastu, pro tuhé látky plněné a vyprazdňované samospádem"),
            new ObalDto("21HZ1", "[21HZ1] z tuhého plastu, pro tuhé látky plněné a vyprazdňované pod tlakem"),
            new ObalDto("21HZ2", "[21HZ2] z flexibilního plastu, pro tuhé látky plněné a vyprazdňované pod tlakem"),
            new ObalDto("31HZ1", "[31HZ1] z tuhého plastu, pro kapaliny"),
            new ObalDto("31HZ2", "[31HZ2] z flexibilního plastu, pro kapaliny")
        } },
        new ObalDto("27", "IBC z tuhých plastů") { Children = new() {
            new ObalDto("11H1",
                "[11H1] pro přepravu tuhých látek, které se  plní a vyprazdňují samospádem, opatřené konstrukční výstrojí (rámem), odolávající plnému zatížení při stohování"),
            new ObalDto("11H2",
                "[11H2] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, samonosné"),
            new ObalDto("21H1",
                "[21H1] pro přepravu tuhých látek, které se  plní a vyprazdňují pod tlakem, opatřené konstrukční výstrojí (rámem), odolávající plnému zatížení při stohování"),
            new ObalDto("21H2",
                "[21H2] pro přepravu tuhých látek, které se  plní a vyprazdňují pod tlakem, samonosné"),
            new ObalDto("31H1",
                "[31H1] pro přepravu kapalin, opatřené konstrukční výstrojí (rámem), odolávající plnému zatížení při stohování"),
            new ObalDto("31H2", "[31H2] pro přepravu kapalin, samonosné")
        } },
        new ObalDto("28", "flexibilní IBC") { Children = new() {
            new ObalDto("13H1",
                "[13H1] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, plastová tkanina bez vnitřního povlaku nebo vnitřního vyložení"),
            new ObalDto("13H2",
                "[13H2] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, plastová tkanina s vnitřním povlakem"),
            new ObalDto("13H3",
                "[13H3] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, plastová tkanina s vnitřním vyložením"),
            new ObalDto("13H4",
                "[13H4] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, plastová tkanina s vnitřním povlakem a vnitřním vyložením"),
            new ObalDto("13H5",
                "[13H5] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, plastová fólie"),
            new ObalDto("13L1",
                "[13L1] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, textilní tkanina bez vnitřního povlaku nebo vnitřnho vyložení"),
            new ObalDto("13L2",
                "[13L2] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, textilní tkanina s vnitřním povlakem"),
            new ObalDto("13L3",
                "[13L3] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, textilní tkanina s vnitřním vyložením"),
            new ObalDto("13L4",
                "[13L4] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, textilní tkanina s vnitřním povlakem a vnitřním vyložením"),
            new ObalDto("13M1",
                "[13M1] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, papír, vícevrstvý"),
            new ObalDto("13M2",
                "[13M2] pro přepravu tuhých látek, které se plní a vyprazdňují samospádem, papír, vícevrstvý, odolný proti vodě")
        } },
        new ObalDto("29", "velké obaly z kovu\t") { Children = new() {
            new ObalDto("50A", "[50A] z oceli"),
            new ObalDto("50B", "[50B] z hliníku"),
            new ObalDto("50N", "[50N] z kovu (vyjma oceli nebo hliníku)")
        } },
        new ObalDto("30", "velké obaly ze dřeva") { Children = new() {
            new ObalDto("50C", "[50C] z přírodního dřeva"),
            new ObalDto("50D", "[50D] z překližky"),
            new ObalDto("50F", "[50F] z dřevovláknitých materiálů")
        } },
        new ObalDto("31", "velké obaly z lepenky") { Children = new() {
            new ObalDto("50G", "[50G] z tuhé lepenky")
        } },
        new ObalDto("32", "velké obaly z tuhých plastů") { Children = new() {
            new ObalDto("50H", "[50H] z tuhých plastů")
        } },
        new ObalDto("33", "velké obaly z flexibilních materiálů") { Children = new() {
            new ObalDto("51H", "[51H] z flexibilního plastu"),
            new ObalDto("51M", "[51M] z papíru\t")
        } }
    };
    
    /// <summary>
    /// Holds the English catalogue, which has the same shape as CasesCz. It has the same groups "0"
    /// to "33", and the same leaf codes sit under the same group in the same order. For example,
    /// the third child of group "7" is "3H1" in both catalogues. Only the label text differs. The
    /// five catalogues are separate object trees, so editing a label or adding a child here leaves
    /// the other languages untouched. A new packaging type has to be added to each catalogue on its
    /// own.
    /// </summary>
    public static readonly List<ObalDto> CasesEn = new() {
        new ObalDto("0", "Steel drums") { Children = new() {
            new ObalDto("1A1", "[1A1] non-removable head"),
            new ObalDto("1A2", "[1A2] removable head")
        } },
        new ObalDto("1", "Aluminium drums") { Children = new() {
            new ObalDto("1B1", "[1B1] non-removable head"),
            new ObalDto("1B2", "[1B2] removable head")
        } },
        new ObalDto("2", "Metal drums (other than steel or aluminium)") { Children = new() {
            new ObalDto("1N1", "[1N1] non-removable head"),
            new ObalDto("1N2", "[1N2] removable head")
        } },
        new ObalDto("3", "Steel or aluminium jerricans") { Children = new() {
            new ObalDto("3A1", "[3A1] steel with non-removable head"),
            new ObalDto("3A2", "[3A2] steel with removable head"),
            new ObalDto("3B1", "[3B1] aluminium with non-removable head"),
            new ObalDto("3B2", "[3B2] aluminium with removable head")
        } },
        new ObalDto("4", "Plywood drums") { Children = new() {
            new ObalDto("1D", "[1D]")
        } },
        new ObalDto("5", "Natural wood barrels") { Children = new() {
            new ObalDto("2C1", "[2C1] bung type"),
            new ObalDto("2C2", "[2C2] removable head")
        } },
        new ObalDto("6", "Fibre drums") { Children = new() {
            new ObalDto("1G", "[1G]")
        } },
        new ObalDto("7", "Plastics drums and jerricans") { Children = new() {
            new ObalDto("1H1", "[1H1] drums with non-removable head"),
            new ObalDto("1H2", "[1H2] drums with removable head"),
            new ObalDto("3H1", "[3H1] jerricans with non-removable head"),
            new ObalDto("3H2", "[3H2] jerricans with removable head")
        } },
        new ObalDto("8", "Natural wood boxes") { Children = new() {
            new ObalDto("4C1", "[4C1] ordinary"),
            new ObalDto("4C2", "[4C2] with sift-proof walls")
        } },
        new ObalDto("9", "Plywood boxes") { Children = new() {
            new ObalDto("4D", "[4D]")
        } },
        new ObalDto("10", "Reconstituted wood boxes") { Children = new() {
            new ObalDto("4F", "[4F]")
        } },
        new ObalDto("11", "Fibreboard boxes") { Children = new() {
            new ObalDto("4G", "[4G]")
        } },
        new ObalDto("12", "Plastics boxes") { Children = new() {
            new ObalDto("4H1", "[4H1] expanded boxes"),
            new ObalDto("4H2", "[4H2] solid boxes")
        } },
        new ObalDto("13", "Steel or aluminium boxes") { Children = new() {
            new ObalDto("4A", "[4A] steel"),
            new ObalDto("4B", "[4B] aluminium")
        } },
        new ObalDto("14", "Textile bags") { Children = new() {
            new ObalDto("5L1", "[5L1] without inner liner or coating"),
            new ObalDto("5L2", "[5L2] sift-proof"),
            new ObalDto("5L3", "[5L3] water resistant")
        } },
        new ObalDto("15", "Woven plastics bags") { Children = new() {
            new ObalDto("5H1", "[5H1] without inner liner or coating"),
            new ObalDto("5H2", "[5H2] sift-proof"),
            new ObalDto("5H3", "[5H3] water resistant")
        } },
        new ObalDto("16", "Plastics film bags") { Children = new() {
            new ObalDto("5H4", "[5H4]")
        } },
        new ObalDto("17", "Paper bags") { Children = new() {
            new ObalDto("5M1", "[5M1] multiwall"),
            new ObalDto("5M2", "[5M2] multiwall, water resistant")
        } },
        new ObalDto("18", "Composite packagings (plastics)") { Children = new() {
            new ObalDto("6HA1", "[6HA1]  plastics receptacle with outer steel drum"),
            new ObalDto("6HA2", "[6HA2]  plastics receptacle with outer steel crate or box"),
            new ObalDto("6HB1", "[6HB1]  plastics receptacle with outer aluminium drum"),
            new ObalDto("6HB2", "[6HB2]  plastics receptacle with outer aluminium crate or box"),
            new ObalDto("6HC", "[6HC]   plastics receptacle with outer wooden box"),
            new ObalDto("6HD1", "[6HD1]  plastics receptacle with outer plywood drum"),
            new ObalDto("6HD2", "[6HD2]  plastics receptacle with outer plywood box"),
            new ObalDto("6HG1", "[6HG1]  plastics receptacle with outer fibre drum"),
            new ObalDto("6HG2", "[6HG2]  plastics receptacle with outer fibreboard box"),
            new ObalDto("6HH1", "[6HH1]  plastics receptacle with outer plastics drum"),
            new ObalDto("6HH2", "[6HH2]  with outer solid plastics box")
        } },
        new ObalDto("19", "Composite packagings(Glass, porcelain or stoneware receptacle)") { Children = new() {
            new ObalDto("6PA1", "[6PA1] receptacle with outer packaging- steel drum"),
            new ObalDto("6PA2", "[6PA2] receptacle with outer packaging- steel crate or box"),
            new ObalDto("6PB1", "[6PB1] receptacle with outer packaging- aluminium drum"),
            new ObalDto("6PB2", "[6PB2] receptacle with outer packaging- aluminium crate or box"),
            new ObalDto("6PC", "[6PC]  receptacle with outer packaging- wooden box"),
            new ObalDto("6PD1", "[6PD1] receptacle with outer packaging- plywood drum"),
            new ObalDto("6PD2", "[6PD2] receptacle with outer packaging- wickerwork humper"),
            new ObalDto("6PG1", "[6PG1] receptacle with outer packaging- fibre drum"),
            new ObalDto("6PG2", "[6PG2] receptacle with outer packaging- fibreboard box"),
            new ObalDto("6PH1", "[6PH1] receptacle with outer packaging- expanded plastics packaging"),
            new ObalDto("6PH2", "[6PH2] receptacle with outer packaging- solid plastics")
        } },
        new ObalDto("20", "Steel light gauge metal packagings") { Children = new() {
            new ObalDto("OA1", "[OA1] with non-removable head"),
            new ObalDto("OA2", "[OA2] with removable head")
        } },
        new ObalDto("21", "IBC for solids, filled or discharged by gravity") { Children = new() {
            new ObalDto("11A", "[11A] steel (all types and surface modifications)"),
            new ObalDto("11B", "[11B] aluminium"),
            new ObalDto("11N", "[11N] metal(other than steel or aluminium)")
        } },
        new ObalDto("22", "IBC for solids, filled or discharged under pressure exceeds 10kPa") { Children = new() {
            new ObalDto("21A", "[21A] steel (all types and surface modifications)"),
            new ObalDto("21B", "[21B] aluminium"),
            new ObalDto("21N", "[21N] metal(other than steel or aluminium)")
        } },
        new ObalDto("23", "IBC for liquids") { Children = new() {
            new ObalDto("31A", "[31A] steel (all types and surface modifications)"),
            new ObalDto("31B", "[31B] aluminium"),
            new ObalDto("31N", "[31N] metal(other than steel or aluminium)")
        } },
        new ObalDto("24", "Wooden IBC for solids, filled or discharged by gravity") { Children = new() {
            new ObalDto("11C", "[11C] for solids, filled or discharged by gravity with inner liner"),
            new ObalDto("11D", "[11D] plywood with inner liner"),
            new ObalDto("11F", "[11F] reconstituted wood with inner liner")
        } },
        new ObalDto("25", "Fibreboard IBC for solids, filled or discharged by gravity") { Children = new() {
            new ObalDto("11G", "[11G] Fibreboard IBC")
        } },
        new ObalDto("26", "Composite IBC with plastics inner receptacle") { Children = new() {
            new ObalDto("11HZ1", "[11HZ1] for solids, filled or discharged by gravity, with rigid plastics receptacle"),
            new ObalDto("11HZ2", "[11HZ2] for solids, filled or discharged by gravity, with flexible plastics receptacle"),
            new ObalDto("21HZ1", "[21HZ1] for solids, filled or discharged under pressure, with rigid plastics receptacle"),
            new ObalDto("21HZ2", "[21HZ2] for solids, filled or discharged under pressure, with flexible plastics receptacle"),
            new ObalDto("31HZ1", "[31HZ1] for liquids, with rigid plastics receptacle"),
            new ObalDto("31HZ2", "[31HZ2] for liquids, with flexible plastics receptacle")
        } },
        new ObalDto("27", "Rigid plastics IBC") { Children = new() {
            new ObalDto("11H1", "[11H1] for solids, filled or discharged by gravity, fitted with structural equipment"),
            new ObalDto("11H2", "[11H2] for solids, filled or discharged by gravity, freestanding"),
            new ObalDto("21H1", "[21H1] for solids, filled or discharged under pressure, fitted with structural equipment"),
            new ObalDto("21H2", "[21H2] for solids, filled or discharged under pressure,freestanding"),
            new ObalDto("31H1", "[31H1] for liquids, fitted with structural equipment"),
            new ObalDto("31H2", "[31H2] for liquids, freestanding")
        } },
        new ObalDto("28", "Flexible IBC") { Children = new() {
            new ObalDto("13H1", "[13H1] for solids, filled or discharged by gravity, woven plastics without coating or liner"),
            new ObalDto("13H2", "[13H2] for solids, filled or discharged by gravity, woven plastics, coated"),
            new ObalDto("13H3", "[13H3] for solids, filled or discharged by gravity, woven plastics with liner"),
            new ObalDto("13H4", "[13H4] for solids, filled or discharged by gravity, woven plastics, coated and with liner"),
            new ObalDto("13H5", "[13H5] for solids, filled or discharged by gravity, plastics film"),
            new ObalDto("13L1", "[13L1] for solids, filled or discharged by gravity, textile without coating or liner"),
            new ObalDto("13L2", "[13L2] for solids, filled or discharged by gravity, coated textile"),
            new ObalDto("13L3", "[13L3] for solids, filled or discharged by gravity, textile with liner"),
            new ObalDto("13L4", "[13L4] for solids, filled or discharged by gravity, coated textile and with liner"),
            new ObalDto("13M1", "[13M1] for solids, filled or discharged by gravity, paper, multiwall"),
            new ObalDto("13M2", "[13M2] for solids, filled or discharged by gravity, paper, multiwall, water resistant")
        } },
        new ObalDto("29", "Metal large packagings\t") { Children = new() {
            new ObalDto("50A", "[50A] steel"),
            new ObalDto("50B", "[50B] aluminium"),
            new ObalDto("50N", "[50N] metal (other than steel or aluminium)")
        } },
        new ObalDto("30", "Wooden large packagings") { Children = new() {
            new ObalDto("50C", "[50C] natural wood"),
            new ObalDto("50D", "[50D] plywood"),
            new ObalDto("50F", "[50F] reconstituted wood")
        } },
        new ObalDto("31", "fibreboard large packagings") { Children = new() {
            new ObalDto("50G", "[50G] rigid fibreboard")
        } },
        new ObalDto("32", "for plastics large packagings") { Children = new() {
            new ObalDto("50H", "[50H] rigid plastics")
        } },
        new ObalDto("33", "flexible material large packagings") { Children = new() {
            new ObalDto("51H", "[51H] flexible plastics"),
            new ObalDto("51M", "[51M] flexible paper\t")
        } }
    };
    
    public static readonly List<ObalDto> CasesDe = new() {
        new ObalDto("0", "Fässer aus Stahl") { Children = new() {
            new ObalDto("1A1", "[1A1] nicht abnehmbarer Deckel"),
            new ObalDto("1A2", "[1A2] abnehmbarer Deckel")
        } },
        new ObalDto("1", "Fässer aus Aluminium") { Children = new() {
            new ObalDto("1B1", "[1B1] nicht abnehmbarer Deckel"),
            new ObalDto("1B2", "[1B2] abnehmbarer Deckel")
        } },
        new ObalDto("2", "Fässer aus Metall, außer Stahl und Aluminium") { Children = new() {
            new ObalDto("1N1", "[1N1] nicht abnehmbarer Deckel"),
            new ObalDto("1N2", "[1N2] abnehmbarer Deckel")
        } },
        new ObalDto("3", "Kanister aus Stahl oder Aluminium") { Children = new() {
            new ObalDto("3A1", "[3A1] aus Stahl, nicht abnehmbarer Deckel"),
            new ObalDto("3A2", "[3A2] aus Stahl, abnehmbarer Deckel"),
            new ObalDto("3B1", "[3B1] aus Aluminium,  nicht abnehmbarer Deckel"),
            new ObalDto("3B2", "[3B2] aus Aluminium, abnehmbarer Deckel")
        } },
        new ObalDto("4", "Fässer aus Sperrholz") { Children = new() {
            new ObalDto("1D", "[1D]")
        } },
        new ObalDto("5", "Fässer aus Naturholz") { Children = new() {
            new ObalDto("2C1", "[2C1] mit Spund"),
            new ObalDto("2C2", "[2C2] abnehmbarer Deckel")
        } },
        new ObalDto("6", "Fässer aus Pappe") { Children = new() {
            new ObalDto("1G", "[1G]")
        } },
        new ObalDto("7", "Fässer und Kanister aus Kunststoff") { Children = new() {
            new ObalDto("1H1", "[1H1] Fässer, nicht abnehmbarer Deckel"),
            new ObalDto("1H2", "[1H2] Fässer, abnehmbarer Deckel"),
            new ObalDto("3H1", "[3H1] Kanister, nicht abnehmbarer Deckel"),
            new ObalDto("3H2", "[3H2] Kanister, abnehmbarer Deckel")
        } },
        new ObalDto("8", "Kisten aus Naturholz") { Children = new() {
            new ObalDto("4C1", "[4C1] einfach"),
            new ObalDto("4C2", "[4C2] mit staubdichten Wänden")
        } },
        new ObalDto("9", "Kisten aus Sperrholz") { Children = new() {
            new ObalDto("4D", "[4D]")
        } },
        new ObalDto("10", "Kisten aus Holzfaserwerkstoff") { Children = new() {
            new ObalDto("4F", "[4F]")
        } },
        new ObalDto("11", "Kisten aus Pappe") { Children = new() {
            new ObalDto("4G", "[4G]")
        } },
        new ObalDto("12", "Kisten aus Kunststoff") { Children = new() {
            new ObalDto("4H1", "[4H1] Kisten, Schaumstoffe"),
            new ObalDto("4H2", "[4H2] Kisten, starre Kunststoffe")
        } },
        new ObalDto("13", "Kisten aus Stahl oder Aluminium") { Children = new() {
            new ObalDto("4A", "[4A] Stahl"),
            new ObalDto("4B", "[4B] Aluminium")
        } },
        new ObalDto("14", "Säcke aus Textilgewebe") { Children = new() {
            new ObalDto("5L1", "[5L1] ohne Innenauskleidung oder Beschichtung"),
            new ObalDto("5L2", "[5L2] staubdicht"),
            new ObalDto("5L3", "[5L3] wasserbeständig")
        } },
        new ObalDto("15", "Säcke aus Kunststoffgewebe") { Children = new() {
            new ObalDto("5H1", "[5H1] ohne Innenauskleidung oder Beschichtung"),
            new ObalDto("5H2", "[5H2] staubdicht"),
            new ObalDto("5H3", "[5H3] wasserbeständig")
        } },
        new ObalDto("16", "Säcke aus Kunststofffolie") { Children = new() {
            new ObalDto("5H4", "[5H4]")
        } },
        new ObalDto("17", "Säcke aus Papier") { Children = new() {
            new ObalDto("5M1", "[5M1] mehrlagig"),
            new ObalDto("5M2", "[5M2] mehrlagig, wasserbeständig")
        } },
        new ObalDto("18", "Kombinationsverpackungen") { Children = new() {
            new ObalDto("6HA1", "[6HA1]  Kunststoffgefäß, in einem Fass aus Stall"),
            new ObalDto("6HA2", "[6HA2]  Kunststoffgefäß, in einem Verschlag oder einer Kiste aus Stahl"),
            new ObalDto("6HB1", "[6HB1]  Kunststoffgefäß, in einem Fass aus Aluminium"),
            new ObalDto("6HB2", "[6HB2]  Kunststoffgefäß, in einem Verschlag oder einer Kiste aus Aluminium"),
            new ObalDto("6HC", "[6HC] Kunststoffgefäß, in einer Kiste aus Naturholz"),
            new ObalDto("6HD1", "[6HD1]  Kunststoffgefäß, in einem Fass aus Sperrholz"),
            new ObalDto("6HD2", "[6HD2]  Kunststoffgefäß, in einer Kiste aus Sperrholz"),
            new ObalDto("6HG1", "[6HG1]  Kunststoffgefäß, in einem Fass aus Pappe"),
            new ObalDto("6HG2", "[6HG2]  Kunststoffgefäß, in einer Kiste aus Pappe"),
            new ObalDto("6HH1", "[6HH1]  Kunststoffgefäß, in einem Fass aus Kunststoff"),
            new ObalDto("6HH2", "[6HH2]  Kunststoffgefäß, in einer Kiste aus starrem Kunststoff")
        } },
        new ObalDto("19", "Kombinationsverpackungen (Gefäß aus Porzellan, Glas oder Steinzeug)") { Children = new() {
            new ObalDto("6PA1", "[6PA1] in einem Fass aus Stahl"),
            new ObalDto("6PA2", "[6PA2] in einem Verschlag oder einer Kiste aus Stahl"),
            new ObalDto("6PB1", "[6PB1] in einem Fass aus Aluminium"),
            new ObalDto("6PB2", "[6PB2] in einem Verschlag oder einer Kiste aus Aluminium"),
            new ObalDto("6PC", "[6PC]  in einer Kiste aus Naturholz"),
            new ObalDto("6PD1", "[6PD1] in einem Fass aus Sperrholz"),
            new ObalDto("6PD2", "[6PD2] in einem Weidenkorb"),
            new ObalDto("6PG1", "[6PG1] in einem Fass aus Pappe"),
            new ObalDto("6PG2", "[6PG2] in einer Kiste aus Pappe"),
            new ObalDto("6PH1", "[6PH1] in einer Außenverpackung aus Schaumstoff"),
            new ObalDto("6PH2", "[6PH2] in einer Außenverpackung aus starrem Kunststoff")
        } },
        new ObalDto("20", "Feinstblechverpackungen aus Stahl") { Children = new() {
            new ObalDto("OA1", "[OA1] nicht abnehmbarer Deckel"),
            new ObalDto("OA2", "[OA2] abnehmbarer Deckel")
        } },
        new ObalDto("21", "IBC für feste Stoffe, die durch Schwerkraft gefüllt oder entleert werden") { Children = new() {
            new ObalDto("11A", "[11A] aus Stahl (alle Arten und Oberflächenbehandlungen)"),
            new ObalDto("11B", "[11B] aus Aluminium"),
            new ObalDto("11N", "[11N] aus Metall (außer Stahl und Aluminium).")
        } },
        new ObalDto("22", "IBC für feste Stoffe, die durch einen Überdruck von mehr als 10\u00A0kPa (0,1\u00A0bar) gefüllt oder entleert werden") { Children = new() {
            new ObalDto("21A", "[21A] aus Stahl (alle Arten und Oberflächenbehandlungen)"),
            new ObalDto("21B", "[21B] aus Aluminium"),
            new ObalDto("21N", "[21N] aus Metall (außer Stahl und Aluminium)")
        } },
        new ObalDto("23", "IBC für flüssige Stoffe") { Children = new() {
            new ObalDto("31A", "[31A] aus Stahl (alle Arten und Oberflächenbehandlungen)"),
            new ObalDto("31B", "[31B] aus Aluminium"),
            new ObalDto("31N", "[31N] aus Metall (außer Stahl und Aluminium)")
        } },
        new ObalDto("24", "IBC aus Holz für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft") { Children = new() {
            new ObalDto("11C", "[11C] aus Naturholz mit Innenauskleidung"),
            new ObalDto("11D", "[11D] aus Sperrholz mit Innenauskleidung"),
            new ObalDto("11F", "[11F] aus Holzfaserwerkstoff mit Innenauskleidung")
        } },
        new ObalDto("25", "IBC aus Pappe für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft") { Children = new() {
            new ObalDto("11G", "[11G] IBC aus Pappe")
        } },
        new ObalDto("26", ". Kombination IBC mit einem Kunststoff-Innenbehälter") { Children = new() {
            new ObalDto("11HZ1", "[11HZ1] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, mit starrem Kunststoff-Innenbehälter"),
            new ObalDto("11HZ2", "[11HZ2] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, mit flexiblem Kunststoff-Innenbehälter"),
            new ObalDto("21HZ1", "[21HZ1] für feste Stoffe bei Befüllung oder Entleerung unter Druck, mit starrem Kunststoff-Innenbehälter"),
            new ObalDto("21HZ2", "[21HZ2] für feste Stoffe bei Befüllung oder Entleerung unter Druck, mit flexiblem Kunststoff-Innenbehälter"),
            new ObalDto("31HZ1", "[31HZ1] für flüssige Stoffe, mit starrem Kunststoff-Innenbehälter"),
            new ObalDto("31HZ2", "[31HZ2] für flüssige Stoffe, mit flexiblem Kunststoff-Innenbehälter")
        } },
        new ObalDto("27", "IBC aus starrer Kunststoff") { Children = new() {
            new ObalDto("11H1",
                "[11H1] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, mit baulicher Ausrüstung"),
            new ObalDto("11H2",
                "[11H2] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, freitragend"),
            new ObalDto("21H1",
                "[21H1] für feste Stoffe bei Befüllung oder Entleerung unter Druck, mit baulicher Ausrüstung"),
            new ObalDto("21H2", "[21H2] für feste Stoffe bei Befüllung oder Entleerung unter Druck, freitragend"),
            new ObalDto("31H1", "[31H1] für flüssige Stoffe, mit baulicher Ausrüstung"),
            new ObalDto("31H2", "[31H2] für flüssige Stoffe, freitragend")
        } },
        new ObalDto("28", "flexibel IBC") { Children = new() {
            new ObalDto("13H1",
                "[13H1] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft,Kunststoffgewebe ohne Beschichtung oder Innenauskleidung"),
            new ObalDto("13H2",
                "[13H2] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, Kunststoffgewebe, beschichtet"),
            new ObalDto("13H3",
                "[13H3] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, Kunststoffgewebe mit Innenauskleidung"),
            new ObalDto("13H4",
                "[13H4] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, Kunststoffgewebe, beschichtet und mit Innenauskleidung"),
            new ObalDto("13H5", "[13H5] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, Kunststofffolie"),
            new ObalDto("13L1", "[13L1] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, ohne Beschichtung oder Innenauskleidung"),
            new ObalDto("13L2", "[13L2] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, beschichtet"),
            new ObalDto("13L3", "[13L3] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, mit Innenauskleidung"),
            new ObalDto("13L4",
                "[13L4] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, beschichtet und mit Innenauskleidung"),
            new ObalDto("13M1", "[13M1] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, Papier, mehrlagig"),
            new ObalDto("13M2",
                "[13M2] für feste Stoffe bei Befüllung oder Entleerung durch Schwerkraft, Papier, mehrlagig, wasserbeständig")
        } },
        new ObalDto("29", "Großverpackungen aus Metall") { Children = new() {
            new ObalDto("50A", "[50A] aus Stahl"),
            new ObalDto("50B", "[50B] aus Aluminium"),
            new ObalDto("50N", "[50N] aus Metall (außer Stahl und Aluminium)")
        } },
        new ObalDto("30", "Großverpackungen aus Holz") { Children = new() {
            new ObalDto("50C", "[50C] aus Naturholz mit Innenauskleidung"),
            new ObalDto("50D", "[50D] aus Sperrholz mit Innenauskleidung"),
            new ObalDto("50F", "[50F] aus Holzfaserwerkstoff mit Innenauskleidung")
        } },
        new ObalDto("31", "Großverpackungen aus Pappe") { Children = new() {
            new ObalDto("50G", "[50G] aus starrer Pappe")
        } },
        new ObalDto("32", "Großverpackungen aus starrem Kunststoff") { Children = new() {
            new ObalDto("50H", "[50H] aus starrem Kunststoff")
        } },
        new ObalDto("33", "Großverpackungen aus flexiblem Kunststoff") { Children = new() {
            new ObalDto("51H", "[51H] aus flexiblem Kunststoff"),
            new ObalDto("51M", "[51M] aus Papier")
        } }
    };
    
    /// <summary>
    /// Holds the Polish catalogue, whose grouping is coarser: twenty groups "0" to "19" that still
    /// hold the same 106 leaf codes. Group "0" gathers every drum type from 1A1 to 1H2, and group
    /// "2" gathers every box type. Group numbers here therefore do not line up with the other four
    /// catalogues. For example, "7" is plastic drums and jerricans in CasesCz but the
    /// gravity-filled metal IBC group (11A, 11B, 11N) here. Leaf codes identify the same packaging
    /// across languages; group codes and positions do not.
    /// </summary>
    public static readonly List<ObalDto> CasesPl = new() {
        new ObalDto("0", "Bębny") { Children = new() {
            new ObalDto("1A1", "[1A1] Stal z wiekiem niezdejmowanym"),
            new ObalDto("1A2", "[1A2] Stal z wiekiem zdejmowanym"),
            new ObalDto("1B1", "[1B1] Aluminium z wiekiem niezdejmowanym"),
            new ObalDto("1B2", "[1B2] Aluminium z wiekiem zdejmowanym"),
            new ObalDto("1N1", "[1N1] Metal, inny niż stal lub aluminium z wiekiem niezdejmowanym"),
            new ObalDto("1N2", "[1N2] Metal, inny niż stal lub aluminium z wiekiem zdejmowanym"),
            new ObalDto("1D", "[1D]  Sklejka"),
            new ObalDto("2C1", "[2C1] Drewno zwykłe"),
            new ObalDto("2C2", "[2C2] Drewno ze ścianami pyłoszczelnymi"),
            new ObalDto("1G", "[1G]  Tektura"),
            new ObalDto("1H1", "[1H1] Tworzywo sztuczne z wiekiem niezdejmowanym"),
            new ObalDto("1H2", "[1H2] Tworzywo sztuczne z wiekiem zdejmowanym")
        } },
        new ObalDto("1", "Kanistry") { Children = new() {
            new ObalDto("3A1", "[3A1] Stal z wiekiem niezdejmowanym"),
            new ObalDto("3A2", "[3A2] Stal z wiekiem zdejmowanym"),
            new ObalDto("3B1", "[3B1] Aluminium z wiekiem niezdejmowanym"),
            new ObalDto("3B2", "[3B2] Aluminium z wiekiem zdejmowanym"),
            new ObalDto("3H1", "[3H1] Tworzywo sztuczne z wiekiem niezdejmowanym"),
            new ObalDto("3H2", "[3H2] Tworzywo sztuczne z wiekiem zdejmowanym")
        } },
        new ObalDto("2", "Skrzynie") { Children = new() {
            new ObalDto("4C1", "[4C1] Drewno zwykłe"),
            new ObalDto("4C2", "[4C2] Drewno ze ścianami pyłoszczelnymi"),
            new ObalDto("4D", "[4D]  Sklejka"),
            new ObalDto("4F", "[4F]  Materiał drewnopochodny"),
            new ObalDto("4G", "[4G]  Tektura"),
            new ObalDto("4H1", "[4H1] Tworzywo sztuczne spienione"),
            new ObalDto("4H2", "[4H2] Tworzywo sztuczne sztywne"),
            new ObalDto("4A", "[4A]  Stal"),
            new ObalDto("4B", "[4B] Aluminium")
        } },
        new ObalDto("3", "Worki") { Children = new() {
            new ObalDto("5L1", "[5L1] Tkanina bez wkładki i wykładziny wewnętrznej"),
            new ObalDto("5L2", "[5L2] Tkanina pyłoszczelne\t"),
            new ObalDto("5L3", "[5L3] Tkanina wodoodporne"),
            new ObalDto("5H1", "[5H1] Tkanina z tworzywa sztucznego bez wkładki i wykładziny wewnętrznej\t"),
            new ObalDto("5H2", "[5H2] Tkanina z tworzywa sztucznego pyłoszczelne"),
            new ObalDto("5H3", "[5H3] Tkanina z tworzywa sztucznego wodoodporne"),
            new ObalDto("5H4", "[5H4] Folia z tworzywa sztucznego"),
            new ObalDto("5M1", "[5M1] Papier wielowarstwowy"),
            new ObalDto("5M2", "[5M2] Papier")
        } },
        new ObalDto("4", "Opakowania złożone (tworzywo sztuczne)") { Children = new() {
            new ObalDto("6HA1", "[6HA1]  Naczynia z tworzywa sztucznego z zewnętrznym bębnem stalowym"),
            new ObalDto("6HA2", "[6HA2]  Naczynia z tworzywa sztucznego z zewnętrzną klatką stalową lub skrzynią stalową"),
            new ObalDto("6HB1", "[6HB1]  Naczynia z tworzywa sztucznego z zewnętrznym bębnem aluminiowym"),
            new ObalDto("6HB2", "[6HB2]  Naczynia z tworzywa sztucznego z zewnętrzną klatką aluminiową lub skrzynią aluminiową"),
            new ObalDto("6HC", "[6HC]   Naczynia z tworzywa sztucznego z zewnętrzną skrzynią drewnianą"),
            new ObalDto("6HD1", "[6HD1]  Naczynia z tworzywa sztucznego z zewnętrznym bębnem ze sklejki"),
            new ObalDto("6HD2", "[6HD2]  Naczynia z tworzywa sztucznego z zewnętrzną skrzynią ze sklejki"),
            new ObalDto("6HG1", "[6HG1]  Naczynia z tworzywa sztucznego z zewnętrznym bębnem tekturowym"),
            new ObalDto("6HG2", "[6HG2]  Naczynia z tworzywa sztucznego z zewnętrzną skrzynią tekturową"),
            new ObalDto("6HH1", "[6HH1]  Naczynia z tworzywa sztucznego z zewnętrznym bębnem z tworzywa sztucznego"),
            new ObalDto("6HH2", "[6HH2]  Naczynia z tworzywa sztucznego z zewnętrzną skrzynią ze sztywnego tworzywa sztucznego")
        } },
        new ObalDto("5", "Opakowania złożone (naczynia szklane, porcelanowe lub z kamionki)") { Children = new() {
            new ObalDto("6PA1", "[6PA1] Naczynia z zewnętrznym bębnem stalowym"),
            new ObalDto("6PA2", "[6PA2] Naczynia z zewnętrzną klatką stalową lub skrzynią stalową"),
            new ObalDto("6PB1", "[6PB1] Naczynia z zewnętrznym bębnem aluminiowym"),
            new ObalDto("6PB2", "[6PB2] Naczynia z zewnętrzną klatką aluminiową lub skrzynią aluminiową"),
            new ObalDto("6PC", "[6PC]  Naczynia z zewnętrzną skrzynią drewnianą"),
            new ObalDto("6PD1", "[6PD1] Naczynia z zewnętrznym bębnem ze sklejki"),
            new ObalDto("6PD2", "[6PD2] Naczynia z zewnętrznym koszem wiklinowym"),
            new ObalDto("6PG1", "[6PG1] Naczynia z zewnętrznym bębnem tekturowy"),
            new ObalDto("6PG2", "[6PG2] Naczynia z zewnętrzną skrzynią tekturową"),
            new ObalDto("6PH1", "[6PH1] Naczynia z zewnętrznym opakowaniem ze spienionego tworzywa sztucznego"),
            new ObalDto("6PH2", "[6PH2] Naczynia z zewnętrznym opakowaniem ze sztywnego tworzywa sztucznego")
        } },
        new ObalDto("6", "Opakowania metalowe lekkie") { Children = new() {
            new ObalDto("OA1", "[OA1] z wiekiem niezdejmowanym"),
            new ObalDto("OA2", "[OA2] z wiekiem zdejmowanym")
        } },
        new ObalDto("7", "DPPL dla materiałów stałych, ładowanych i rozładowywanych grawitacyjnie") { Children = new() {
            new ObalDto("11A", "[11A] ze stali (wszystkie rodzaje i obróbki powierzchni)"),
            new ObalDto("11B", "[11B] z aluminium"),
            new ObalDto("11N", "[11N] z innego metalu (oprócz stali i aluminium)")
        } },
        new ObalDto("8", "DPPL dla materiałów stałych, ładowanych i rozładowywanych i rozładowywanych pod ciśnieniem manometrycznym wyższym od 10 kPa (0,1 bara)") { Children = new() {
            new ObalDto("21A", "[21A] ze stali (wszystkie rodzaje i obróbki powierzchni)"),
            new ObalDto("21B", "[21B] z aluminium"),
            new ObalDto("21N", "[21N] z innego metalu (oprócz stali i aluminium)")
        } },
        new ObalDto("9", "DPPL dla materiałów ciekłych.") { Children = new() {
            new ObalDto("31A", "[31A] ze stali (wszystkie rodzaje i obróbki powierzchniy)"),
            new ObalDto("31B", "[31B] z aluminium"),
            new ObalDto("31N", "[31N] z innego metalu (oprócz stali i aluminium)")
        } },
        new ObalDto("10", "DPPL drewniane dla materiałów stałych, ładowanych i rozładowywanych grawitacyjnie") { Children = new() {
            new ObalDto("11C", "[11C] Drewno z wykładziną wewnętrzną"),
            new ObalDto("11D", "[11D] Sklejka z wykładziną wewnętrzną"),
            new ObalDto("11F", "[11F] Kateriał drewnopochodny z wykładziną wewnętrzną")
        } },
        new ObalDto("11", "DPPL z tektury dla materiałów stałych, ładowanych i rozładowywanych grawitacyjnie") { Children = new() {
            new ObalDto("11G", "[11G] DPPL z tektury")
        } },
        new ObalDto("12", "DPPL z naczyniem wewnętrznym z tworzywa sztucznego") { Children = new() {
            new ObalDto("11HZ1", "[11HZ1] z sztywnego tworzywa sztucznego, do materiałów stałych, ładowanych i rozładowywanych grawitacyjnie"),
            new ObalDto("11HZ2", "[11HZ2] z elastycznego tworzywa sztucznego, do materiałów stałych, ładowanych i rozładowywanych grawitacyjnie"),
            new ObalDto("21HZ1", "[21HZ1] z sztywnego tworzywa sztucznego, do materiałów stałych, ładowanych i rozładowywanych pod ciśnieniem wyższym niż 10 kPa (0,1 bara)"),
            new ObalDto("21HZ2", "[21HZ2] z elastycznego tworzywa sztucznego, do materiałów stałych, ładowanych i rozładowywanych pod ciśnieniem wyższym niż 10 kPa (0,1 bara)"),
            new ObalDto("31HZ1", "[31HZ1] z sztywnego tworzywa sztucznego, do materiałów ciekłych"),
            new ObalDto("31HZ2", "[31HZ2] z elastycznego tworzywa sztucznego, do materiałów ciekłych")
        } },
        new ObalDto("13", "DPPL ze sztywnego tworzywa sztucznego") { Children = new() {
            new ObalDto("11H1", "[11H1] do materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, z wyposażeniem wykonanym tak, aby wytrzymywało całkowite obciążenie przy spiętrzeniu DPPL w stosie"),
            new ObalDto("11H2", "[11H2] do materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, samonosné"),
            new ObalDto("21H1", "[21H1] do materiałów stałych, ładowanych i rozładowywanych pod ciśnieniem wyższym niż 10 kPa (0,1 bara), z wyposażeniem wykonanym tak, aby wytrzymywało całkowite obciążenie przy spiętrzeniu DPPL w stosie"),
            new ObalDto("21H2", "[21H2] do materiałów stałych, ładowanych i rozładowywanych pod ciśnieniem wyższym niż 10 kPa (0,1 bara), wolno stojące"),
            new ObalDto("31H1", "[31H1] do materiałów ciekłych, z wyposażeniem wykonanym tak, aby wytrzymywało całkowite obciążenie przy spiętrzeniu DPPL w stosie"),
            new ObalDto("31H2", "[31H2] do materiałów ciekłych, samonosné")
        } },
        new ObalDto("14", "elastyczne DPPL") { Children = new() {
            new ObalDto("13H1", "[13H1] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, tkanina z tworzywa sztucznego bez powłoki i wykładziny wewnętrznej"),
            new ObalDto("13H2", "[13H2] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, tkanina z tworzywa sztucznego powlekana"),
            new ObalDto("13H3", "[13H3] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, tkanina z tworzywa sztucznego z wykładziną wewnętrzną"),
            new ObalDto("13H4", "[13H4] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, tkanina z tworzywa sztucznego powlekana i z wykładziną wewnętrzną"),
            new ObalDto("13H5", "[13H5] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, folia z tworzywa sztucznego"),
            new ObalDto("13L1", "[13L1] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, tkanina włókiennicza bez powłoki i wykładziny wewnętrznej"),
            new ObalDto("13L2", "[13L2] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, tkanina włókiennicza, powlekana"),
            new ObalDto("13L3", "[13L3] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, tkanina włókiennicza z wykładziną wewnętrzną"),
            new ObalDto("13L4", "[13L4] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, tkanina włókiennicza, powlekana i z wykładziną wewnętrzną"),
            new ObalDto("13M1", "[13M1] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, papier wielowarstwowy"),
            new ObalDto("13M2", "[13M2] do transportu materiałów stałych, ładowanych i rozładowywanych grawitacyjnie, papier wielowarstwowy wodoodporny")
        } },
        new ObalDto("15", "Duże Opakowania z innego metalu\t") { Children = new() {
            new ObalDto("50A", "[50A] ze stali"),
            new ObalDto("50B", "[50B] z aluminium"),
            new ObalDto("50N", "[50N] z innego metalu (oprócz stali i aluminium)")
        } },
        new ObalDto("16", "Duże Opakowania z drewna") { Children = new() {
            new ObalDto("50C", "[50C] z drewna"),
            new ObalDto("50D", "[50D] ze sklejki"),
            new ObalDto("50F", "[50F] z materiałów drewnopochodnych")
        } },
        new ObalDto("17", "Duże Opakowania z tektury") { Children = new() {
            new ObalDto("50G", "[50G] z sztywnej tektury")
        } },
        new ObalDto("18", "Duże Opakowania z sztywnego tworzywa sztucznego") { Children = new() {
            new ObalDto("50H", "[50H] z sztywnego tworzywa sztucznego")
        } },
        new ObalDto("19", "Duże Opakowania z elastycznych materiałów") { Children = new() {
            new ObalDto("51H", "[51H] z elastycznego tworzywa sztucznego"),
            new ObalDto("51M", "[51M] z papieru\t")
        } }
    };
    
    /// <summary>
    /// Holds the Slovak catalogue, which matches CasesCz in group codes "0" to "33", in children
    /// and in child order. A group code taken from CasesCz, CasesEn or CasesDe therefore finds the
    /// same kind of packaging here. Labels are stored exactly as typed. Group "15" ends with a
    /// space and group "29" ends with a tab, so an exact comparison against those labels without
    /// that whitespace fails. The node codes themselves carry no surrounding whitespace.
    /// </summary>
    public static readonly List<ObalDto> CasesSk = new() {
        new ObalDto("0", "Sudy z ocele") { Children = new() {
            new ObalDto("1A1", "[1A1] s neodoberateľným vekom"),
            new ObalDto("1A2", "[1A2] s odoberateľným vekom")
        } },
        new ObalDto("1", "Sudy z hliníka") { Children = new() {
            new ObalDto("1B1", "[1B1] s neodoberateľným vekom"),
            new ObalDto("1B2", "[1B2] s odoberateľným vekom")
        } },
        new ObalDto("2", "Sudy z kovu, iného ako oceľ alebo hliník") { Children = new() {
            new ObalDto("1N1", "[1N1] s neodoberateľným vekom"),
            new ObalDto("1N2", "[1N2] s odoberateľným vekom")
        } },
        new ObalDto("3", "Kanistry z ocele alebo hliníku") { Children = new() {
            new ObalDto("3A1", "[3A1] z ocele s neodoberateľným vekom"),
            new ObalDto("3A2", "[3A2] z ocele s odoberateľným vekom"),
            new ObalDto("3B1", "[3B1] z hliníka s neodoberateľným vekom"),
            new ObalDto("3B2", "[3B2] z hliníka s odoberateľným vekom")
        } },
        new ObalDto("4", "Sudy z preglejky") { Children = new() {
            new ObalDto("1D", "[1D]")
        } },
        new ObalDto("5", "Sudy z prírodného dreva") { Children = new() {
            new ObalDto("2C1", "[2C1] so zátkou"),
            new ObalDto("2C2", "[2C2] s odoberateľným vekom")
        } },
        new ObalDto("6", "Sudy z lepenky") { Children = new() {
            new ObalDto("1G", "[1G]")
        } },
        new ObalDto("7", "Sudy a kanistry z plastu") { Children = new() {
            new ObalDto("1H1", "[1H1] sudy s neodoberateľným vekom"),
            new ObalDto("1H2", "[1H2] sudy s odoberateľným vekom"),
            new ObalDto("3H1", "[3H1] kanistry s neodoberateľným vekom"),
            new ObalDto("3H2", "[3H2] kanistry s odoberateľným vekom")
        } },
        new ObalDto("8", "Debny z prírodného dreva") { Children = new() {
            new ObalDto("4C1", "[4C1] jednoduché"),
            new ObalDto("4C2", "[4C2] s prachotesnými stenami")
        } },
        new ObalDto("9", "Debny z preglejky") { Children = new() {
            new ObalDto("4D", "[4D]")
        } },
        new ObalDto("10", "Debny z drevovláknitých materiálov") { Children = new() {
            new ObalDto("4F", "[4F]")
        } },
        new ObalDto("11", "Debny zo zvlášť pevnej lepenky") { Children = new() {
            new ObalDto("4G", "[4G]")
        } },
        new ObalDto("12", "Debny z plastu") { Children = new() {
            new ObalDto("4H1", "[4H1] Debny z penového plastu"),
            new ObalDto("4H2", "[4H2] Debny z pevného plastu")
        } },
        new ObalDto("13", "Debny z ocele alebo hliníka") { Children = new() {
            new ObalDto("4A", "[4A] z ocele"),
            new ObalDto("4B", "[4B] z hliníka")
        } },
        new ObalDto("14", "Vrecia z textilnej tkaniny") { Children = new() {
            new ObalDto("5L1", "[5L1] bez vnútornej vložky alebo povlaku"),
            new ObalDto("5L2", "[5L2] prachotesná"),
            new ObalDto("5L3", "[5L3] odolná proti vode")
        } },
        new ObalDto("15", "Vrecia z tkaniny z plastu ") { Children = new() {
            new ObalDto("5H1", "[5H1] bez vnútornej vložky alebo povlaku"),
            new ObalDto("5H2", "[5H2] prachotesná"),
            new ObalDto("5H3", "[5H3] odolná proti vode")
        } },
        new ObalDto("16", "Vrecia z fólie z plastu") { Children = new() {
            new ObalDto("5H4", "[5H4]")
        } },
        new ObalDto("17", "Vrecia z papieru") { Children = new() {
            new ObalDto("5M1", "[5M1] viacvrstvový"),
            new ObalDto("5M2", "[5M2] viacvrstvový, odolný proti vode")
        } },
        new ObalDto("18", "Zložené obaly (plast)") { Children = new() {
            new ObalDto("6HA1", "[6HA1]  Nádoba z plastu s vonkajším obalom z ocele v tvare suda"),
            new ObalDto("6HA2", "[6HA2]  Nádoba z plastu s vonkajším obalom z ocele v tvare klietky alebo debny"),
            new ObalDto("6HB1", "[6HB1]  Nádoba z plastu s vonkajším obalom z hliníka v tvare suda"),
            new ObalDto("6HB2", "[6HB2]  Nádoba z plastu s vonkajším obalom z hliníka v tvare klietky alebo debny"),
            new ObalDto("6HC", "[6HC] Nádoba z plastu s vonkajším obalom z dreva v tvare debny"),
            new ObalDto("6HD1", "[6HD1]  Nádoba z plastu s vonkajším obalom z preglejky v tvare suda"),
            new ObalDto("6HD2", "[6HD2]  Nádoba z plastu s vonkajším obalom z preglejky v tvare debny"),
            new ObalDto("6HG1", "[6HG1]  Nádoba z plastu s vonkajším obalom  z lepenky v tvare suda"),
            new ObalDto("6HG2", "[6HG2]  Nádoba z plastu s vonkajším obalom  zo zvlášť pevnej lepenky v tvare debny"),
            new ObalDto("6HH1", "[6HH1]  Nádoba z plastu s vonkajším obalom  z plastu v tvare suda"),
            new ObalDto("6HH2", "[6HH2]  Nádoba z plastu s vonkajšou debnou z pevného plastu")
        } },
        new ObalDto("19", "Zložené obaly (Nádoba zo skla, porcelánu alebo kameniny)") { Children = new() {
            new ObalDto("6PA1", "[6PA1] Nádoba s vonkajším obalom  z ocele v tvare suda"),
            new ObalDto("6PA2", "[6PA2] Nádoba s vonkajším obalom  z ocele v tvare klietky alebo debny"),
            new ObalDto("6PB1", "[6PB1] Nádoba s vonkajším obalom  z hliníka v tvare suda"),
            new ObalDto("6PB2", "[6PB2] Nádoba s vonkajším obalom  z hliníka v tvare klietky alebo debny"),
            new ObalDto("6PC", "[6PC]  Nádoba s vonkajším obalom  z dreva tvare debny"),
            new ObalDto("6PD1", "[6PD1] Nádoba s vonkajším obalom  z preglejky v tvare suda"),
            new ObalDto("6PD2", "[6PD2] Nádoba s vonkajším prúteným košom"),
            new ObalDto("6PG1", "[6PG1] Nádoba s vonkajším obalom  z lepenky tvare suda"),
            new ObalDto("6PG2", "[6PG2] Nádoba s vonkajším obalom  zo zvlášť pevnej lepenky v tvare debny"),
            new ObalDto("6PH1", "[6PH1] Nádoba s vonkajším obalom  z penového plastu"),
            new ObalDto("6PH2", "[6PH2] Nádoba s vonkajším obalom  z pevného plastu")
        } },
        new ObalDto("20", "Obaly z tenkého plechu") { Children = new() {
            new ObalDto("OA1", "[OA1] s neodoberateľným vekom"),
            new ObalDto("OA2", "[OA2] s odoberateľným vekom")
        } },
        new ObalDto("21", "IBC nádoby na pevné látky plnené a vyprázdňované samospádom") { Children = new() {
            new ObalDto("11A", "[11A] z ocele (všetky typy a povrchové úpravy)"),
            new ObalDto("11B", "[11B] z hliníka"),
            new ObalDto("11N", "[11N] z kovu (iné ako oceľ alebo hliník)")
        } },
        new ObalDto("22", "IBC nádoby na pevné látky plnené a vyprázdňované pod tlakom viac ako 10kPa") { Children = new() {
            new ObalDto("21A", "[21A] z ocele (všetky typy a povrchové úpravy)"),
            new ObalDto("21B", "[21B] z hliníka"),
            new ObalDto("21N", "[21N] z kovu (iné ako oceľ alebo hliník)")
        } },
        new ObalDto("23", "IBC nádoby na kvapalné látky") { Children = new() {
            new ObalDto("31A", "[31A] z ocele (všetky typy a povrchové úpravy)"),
            new ObalDto("31B", "[31B] z hliníka"),
            new ObalDto("31N", "[31N] z kovu (iné ako oceľ alebo hliník)")
        } },
        new ObalDto("24", "IBC nádoby z dreva na pevné látky  plnené alebo vyprázdňované samospádom") { Children = new() {
            new ObalDto("11C", "[11C] Prírodné drevo s vnútornou vložkou"),
            new ObalDto("11D", "[11D] Preglejka s vnútornou vložkou"),
            new ObalDto("11F", "[11F] Drevovláknitý materiál s vnútornou vložkou")
        } },
        new ObalDto("25", "IBC nádoby zo zvlášť pevnej lepenky na pevné látky plnené a vyprázdňované samospádom") { Children = new() {
            new ObalDto("11G", "[11G] IBC zo zvlášť pevnej lepenky")
        } },
        new ObalDto("26", "Zložené IBC nádoby s vnútornou nádobou z plastu") { Children = new() {
            new ObalDto("11HZ1", "[11HZ1] na pevné látky plnené alebo vyprázdňované samospádom s vnútornou nádobou z pevného plastu"),
            new ObalDto("11HZ2", "[11HZ2] na pevné látky plnené alebo vyprázdňované samospádom s vnútornou nádobou z pružného plastu"),
            new ObalDto("21HZ1", "[21HZ1] na pevné látky plnené alebo vyprázdňované pod tlakom s vnútornou nádobou z pevného plastu"),
            new ObalDto("21HZ2", "[21HZ2] na pevné látky plnené alebo vyprázdňované pod tlakom s vnútornou nádobou z pružného plastu"),
            new ObalDto("31HZ1", "[31HZ1] na kvapalné látky s vnútornou nádobou z pevného plastu"),
            new ObalDto("31HZ2", "[31HZ2] na kvapalné látky s vnútornou nádobou z pružného plastu")
        } },
        new ObalDto("27", "IBC nádoby z pevného plastu") { Children = new() {
            new ObalDto("11H1",
                "[11H1] na pevné látky plnené alebo vyprázdňované samospádom, prispôsobené konštrukčným vybavením"),
            new ObalDto("11H2", "[11H2] na pevné látky plnené alebo vyprázdňované samospádom, samonosná"),
            new ObalDto("21H1",
                "[21H1] na pevné látky plnené alebo vyprázdňované pod tlakom, prispôsobené konštrukčným vybavením"),
            new ObalDto("21H2", "[21H2] na pevné látky plnené alebo vyprázdňované pod tlakom, samonosná"),
            new ObalDto("31H1",
                "[31H1] na kvapalné látky s prispôsobeným konštrukčným vybavením"),
            new ObalDto("31H2", "[31H2] na kvapalné látky, samonosná")
        } },
        new ObalDto("28", "Pružné IBC nádoby") { Children = new() {
            new ObalDto("13H1",
                "[13H1] na pevné látky plnené alebo vyprázdňované samospádom, plastová tkanina bez povlaku alebo vložky"),
            new ObalDto("13H2",
                "[13H2] na pevné látky plnené alebo vyprázdňované samospádom, plastová tkanina povlečená"),
            new ObalDto("13H3",
                "[13H3] na pevné látky plnené alebo vyprázdňované samospádom, plastová tkanina s vnútornou vložkou"),
            new ObalDto("13H4",
                "[13H4] na pevné látky plnené alebo vyprázdňované samospádom, plastová tkanina povlečená a s vnútornou vložkou"),
            new ObalDto("13H5",
                "[13H5] na pevné látky plnené alebo vyprázdňované samospádom, plastová fólia"),
            new ObalDto("13L1",
                "[13L1] na pevné látky plnené alebo vyprázdňované samospádom, textil bez povlaku alebo vložky"),
            new ObalDto("13L2",
                "[13L2] na pevné látky plnené alebo vyprázdňované samospádom, textil povlečený"),
            new ObalDto("13L3",
                "[13L3] na pevné látky plnené alebo vyprázdňované samospádom, textil s vložkou"),
            new ObalDto("13L4",
                "[13L4] na pevné látky plnené alebo vyprázdňované samospádom, textil povlečený a s vložkou"),
            new ObalDto("13M1",
                "[13M1] na pevné látky plnené alebo vyprázdňované samospádom, papier, viacvrstvový"),
            new ObalDto("13M2",
                "[13M2] na pevné látky plnené alebo vyprázdňované samospádom, papier, viacvrstvový, odolný proti vode")
        } },
        new ObalDto("29", "veľké obaly z kovu\t") { Children = new() {
            new ObalDto("50A", "[50A] z ocele"),
            new ObalDto("50B", "[50B] z hliníka"),
            new ObalDto("50N", "[50N] z kovu (iné ako oceľ alebo hliník)")
        } },
        new ObalDto("30", "veľké obaly z dreva") { Children = new() {
            new ObalDto("50C", "[50C] z prírodného dreva"),
            new ObalDto("50D", "[50D] z preglejky"),
            new ObalDto("50F", "[50F] z drevovláknitých materiálov")
        } },
        new ObalDto("31", "veľké obaly zo zvlášť pevnej lepenky") { Children = new() {
            new ObalDto("50G", "[50G] zo zvlášť pevnej lepenky")
        } },
        new ObalDto("32", "veľké obaly z plastu") { Children = new() {
            new ObalDto("50H", "[50H] z pevných plastov")
        } },
        new ObalDto("33", "veľké obaly z pružných materiálov") { Children = new() {
            new ObalDto("51H", "[51H] z pružného plastu"),
            new ObalDto("51M", "[51M] z pružného papiera\t")
        } }
    };
};
