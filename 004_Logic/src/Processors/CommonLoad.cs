/*
 * Builds a mixed-loading compatibility matrix for a set of matters. AddMatter copies the relevant
 * Zenrenex fields into CommonLoadMatter entries. RunCheck then compares every ordered pair,
 * including each matter with itself, and stores one check per pair on the first matter. A pair's
 * status comes from the 18-by-18 safety-mark table. A "." cell defers to the 12-by-12 class 1
 * compatibility-group table, and a digit cell runs numbered conditions. DenialExists reads the
 * stored checks, so it reflects only the last RunCheck.
 */
namespace Logic.Processors;

public class CommonLoad {
    public List<CommonLoadMatter> Matters { get; } = [];

    public void AddMatter(Data.Models.Zenrenex matter, long matterId) {
        var commonLoadMatter = new CommonLoadMatter {
            Id = matterId,
            Un = matter.Un,
            Class = matter.P3a,
            ClassCode = matter.P3b,
            SafetyMarks = matter.P5,
            ZenrenexDenied = matter.ZenrenexDenied
        };
        Matters.Add(commonLoadMatter);
    }

    /// <summary>
    /// Checks are cleared first, so rerunning replaces earlier results. Each matter ends with one
    /// check per matter in Matters, in list order.
    /// </summary>
    public void RunCheck() {
        foreach (var matter1 in Matters) {
            matter1.Checks.Clear();

            foreach (var matter2 in Matters) {
                if (matter1.ZenrenexDenied || matter2.ZenrenexDenied) {
                    matter1.Checks.Add(new CommonLoadMatterCheck {
                        Status = CommonLoadStatus.Prohibited,
                        MatterId = matter2.Id
                    });
                } else {
                    // Every mark pair produces a table value, but only the first distinct value
                    // counts. That value comes from the first mark of matter1 paired with the
                    // first mark of matter2. An empty list gives null, which CheckValue treats as
                    // Allowed.
                    var safetyMark = CheckSafetyMarks(matter1, matter2).Distinct().FirstOrDefault();
                    matter1.Checks.Add(CheckValue(matter1, matter2, safetyMark));
                }
            }
        }
    }

    /// <summary>
    /// Only Denied counts here. Prohibited results, including those from the denied flags, do not.
    /// </summary>
    public bool DenialExists() {
        foreach (var item in Matters) {
            foreach (var item2 in item.Checks) {
                if (item2.Status == CommonLoadStatus.Denied) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The cell code sets the status. " " gives Denied, "." defers to the class 1 table, and "4"
    /// gives Conditional. "1", "2" and "3" run that condition, while "6" needs all three. Each
    /// numbered case records its condition numbers in Links. "x", null and any other value give
    /// Allowed.
    /// </summary>
    private CommonLoadMatterCheck CheckValue(CommonLoadMatter a, CommonLoadMatter b, string? value) {
        var checket = new CommonLoadMatterCheck {
            MatterId = b.Id
        };
        switch (value) {
            case " ":
                checket.Status = CommonLoadStatus.Denied;
                break;
            case ".":
                checket.Status = CheckClass1Value(a, b);
                break;
            case "1":
                checket.Status = Condition1(a, b) ? CommonLoadStatus.Allowed : CommonLoadStatus.Prohibited;
                checket.Links.Add("1");
                break;
            case "2":
                checket.Status = Condition2(a, b) ? CommonLoadStatus.Allowed : CommonLoadStatus.Prohibited;
                checket.Links.Add("2");
                break;
            case "3":
                checket.Status = Condition3(a, b) ? CommonLoadStatus.Allowed : CommonLoadStatus.Prohibited;
                checket.Links.Add("3");
                break;
            case "4":
                checket.Status = CommonLoadStatus.Conditional;
                checket.Links.Add("4");
                break;
            case "6":
                checket.Status = Conditions123(a, b) ? CommonLoadStatus.Allowed : CommonLoadStatus.Prohibited;
                checket.Links.AddRange(new string[] { "1", "2", "3" });
                break;
            default:
                checket.Status = CommonLoadStatus.Allowed;
                break;
        }
        return checket;
    }

    private bool Conditions123(CommonLoadMatter a, CommonLoadMatter b) {
        return Condition1(a, b) && Condition2(a, b) && Condition3(a, b);
    }

    private bool Condition1(CommonLoadMatter a, CommonLoadMatter b) {
        // Fails when either classification code is exactly "1.4S".
        return !a.ClassCode.Equals("1.4S") && !b.ClassCode.Equals("1.4S");
    }

    private bool Condition2(CommonLoadMatter a, CommonLoadMatter b) {
        // True only when one side is class "1" and the other side's UN is not in
        // _mattersForValue2. Two matters with no class 1 member give false.
        return (a.Class.Equals("1") && !_mattersForValue2.Contains(b.Un)) || (b.Class.Equals("1") && !_mattersForValue2.Contains(a.Un));
    }

    private bool Condition3(CommonLoadMatter a, CommonLoadMatter b) {
        // Fails only for the pair of UN 0503 and UN 3268, in either order.
        return (!a.Un.Equals("0503") || !b.Un.Equals("3268")) && (!b.Un.Equals("0503") || !a.Un.Equals("3268"));
    }

    private CommonLoadStatus CheckClass1Value(CommonLoadMatter a, CommonLoadMatter b) {
        // The last character of the classification code is used as the compatibility group. For
        // example, "1.4S" gives "S".
        string classCode1 = Helpers.Common.Substring(a.ClassCode, Helpers.Common.StringLength(a.ClassCode) - 1);
        string classCode2 = Helpers.Common.Substring(b.ClassCode, Helpers.Common.StringLength(b.ClassCode) - 1);
        int index1 = GetCompatibilityGroupIndex(classCode1);
        int index2 = GetCompatibilityGroupIndex(classCode2);
        // A group missing from _compatibilityGroups gives index -1, and this access then throws
        // IndexOutOfRangeException. Example: groups C and D give row 2, column 3, which is "x", so
        // the pair is Allowed. Groups B and D give "a", so the pair is Conditional.
        string value = _mixedLoadingProhibClass1[index1, index2];
        return value switch
        {
            "x" => CommonLoadStatus.Allowed,
            " " => CommonLoadStatus.Denied,
            _ => CommonLoadStatus.Conditional,
        };
    }

    private int GetCompatibilityGroupIndex(string compatibilityGroup) {
        for (int i = 0; i < _compatibilityGroups.Length; i++) {
            if (_compatibilityGroups[i].Equals(compatibilityGroup)) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Builds the full cross product of both matters' marks in order. A mark missing from
    /// _safetyMarks yields "x" for that pair.
    /// </summary>
    private List<string> CheckSafetyMarks(CommonLoadMatter a, CommonLoadMatter b) {
        var markLinks = new List<string>();
        string[] safetyMarks1 = LoadSafetyMarks(a.SafetyMarks);
        string[] safetyMarks2 = LoadSafetyMarks(b.SafetyMarks);
        foreach (var mark1 in safetyMarks1) {
            foreach (var mark2 in safetyMarks2) {
                int index1 = GetSafetyMarkIndex(mark1);
                int index2 = GetSafetyMarkIndex(mark2);
                if (index1 > -1 && index2 > -1) {
                    string value = _mixedLoadingProhib[index1, index2];
                    markLinks.Add(value);
                } else {
                    markLinks.Add("x");
                }
            }
        }
        return markLinks;
    }

    private int GetSafetyMarkIndex(string mark) {
        for (int i = 0; i < _safetyMarks.Length; i++) {
            // Marks are normalized first, so "7A" is looked up as "7" and "2.1" as "2".
            if (_safetyMarks[i].Equals(AdjustSafetyMark(mark))) {
                return i;
            }
        }
        return -1;
    }

    private string AdjustSafetyMark(string mark) {
        if (mark.StartsWith("7")) {
            return "7";
        }
        if (mark.StartsWith("2")) {
            return "2";
        }
        return mark;
    }

    private string[] LoadSafetyMarks(string marks) {
        // A matter without marks yields one " " entry. " " is not in _safetyMarks, so every pair
        // with it becomes "x" and is Allowed.
        if (string.IsNullOrWhiteSpace(marks)) {
            return new string[] { " " };
        }
        // The plus in a leading "4.1+1" or "5.2+1" is swapped for "_" before splitting and
        // restored in the first item afterwards. This lets the combined mark reach the table as a
        // single entry.
        if (marks.StartsWith("4.1+1")) {
            marks = marks.Replace("4.1+1", "4.1_1");
        }
        if (marks.StartsWith("5.2+1")) {
            marks = marks.Replace("5.2+1", "5.2_1");
        }
        string[] items = Helpers.Splitter.GetP5Items(marks);
        if (items.Length > 0) {
            items[0] = items[0].Replace("4.1_1", "4.1+1");
            items[0] = items[0].Replace("5.2_1", "5.2+1");
        }
        return items;
    }

    /// <summary>
    /// The order here gives the row and column indexes of _mixedLoadingProhib. Moving an entry
    /// requires reordering that table.
    /// </summary>
    private readonly string[] _safetyMarks = new string[] {"1", "1.4", "1.5", "1.6", "2", "3", "4.1", "4.1+1", "4.2", "4.3", "5.1", "5.2", "5.2+1", "6.1", "6.2", "7", "8", "9"};
    /// <summary>
    /// The order here gives the row and column indexes of _mixedLoadingProhibClass1.
    /// </summary>
    private readonly string[] _compatibilityGroups = new string[] {"A", "B", "C", "D", "E", "F", "G", "H", "J", "L", "N", "S"};
    /// <summary>
    /// Rows and columns follow _safetyMarks. For example, "1.4" (index 1) against "9" (index 17)
    /// gives "6", so all three conditions must hold.
    /// </summary>
    private readonly string[,] _mixedLoadingProhib = new string[,] { { ".", ".", ".", ".", " ", " ", " ", " ", " ", " ", "4", " ", " ", " ", " ", " ", " ", "2" }, { ".", ".", ".", ".", "1", "1", "1", " ", "1", "1", "1", "1", " ", "1", "1", "1", "1", "6" }, { ".", ".", ".", ".", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", "2" }, { ".", ".", ".", ".", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", "2" },
        { " ", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" }, { " ", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" }, { " ", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" }, { " ", " ", " ", " ", " ", " ", " ", "x", " ", " ", " ", " ", " ", " ", " ", " ", " ", " " },
        { " ", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" }, { " ", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" }, { "4", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" }, { " ", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" },
        { " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", "x", " ", " ", " ", " ", " " }, { " ", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" }, { " ", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" }, { " ", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" },
        { " ", "1", " ", " ", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" }, { "2", "6", "2", "2", "x", "x", "x", " ", "x", "x", "x", "x", " ", "x", "x", "x", "x", "x" } };
    /// <summary>
    /// Rows and columns follow _compatibilityGroups. "x" means Allowed, " " means Denied, and the
    /// letters mean Conditional.
    /// </summary>
    private readonly string[,] _mixedLoadingProhibClass1 = new string[,] { { "x", " ", " ", " ", " ", " ", " ", " ", " ", " ", " ", " " }, { " ", "x", " ", "a", " ", " ", " ", " ", " ", " ", " ", "x" }, { " ", " ", "x", "x", "x", " ", "x", " ", " ", " ", "e", "x" }, { " ", "a", "x", "x", "x", " ", "x", " ", " ", " ", "e", "x" }, { " ", " ", "x", "x", "x", " ", "x", " ", " ", " ", "e", "x" }, { " ", " ", " ", " ", " ", "x", " ", " ", " ", " ", " ", "x" }, { " ", " ", "x", "x", "x", " ", "x", " ", " ", " ", " ", "x" }, { " ", " ", " ", " ", " ", " ", " ", "x", " ", " ", " ", "x" }, { " ", " ", " ", " ", " ", " ", " ", " ", "x", " ", " ", "x" }, { " ", " ", " ", " ", " ", " ", " ", " ", " ", "d", " ", " " }, { " ", " ", "e", "e", "e", " ", " ", " ", " ", " ", "b", "x" }, { " ", "x", "x", "x", "x", "x", "x", "x", "x", " ", "x", "x" } };
    /// <summary>
    /// UN numbers that make Condition2 fail when they are paired with a class 1 matter.
    /// </summary>
    private readonly string[] _mattersForValue2 = new string[] { "2990", "3072", "3268" };
}

/// <summary>
/// Class holds P3a, ClassCode holds P3b and SafetyMarks holds P5 from the source Zenrenex record.
/// </summary>
public class CommonLoadMatter {
    public long Id { get; set; }
    public string Un { get; set; }
    public string Class { get; set; }
    public string ClassCode { get; set; }
    public string SafetyMarks { get; set; }
    public bool ZenrenexDenied { get; set; }
    public List<CommonLoadMatterCheck> Checks { get; set; } = [];
    public override string ToString() {
        return $"{Id} | {Un} | {Class} | {ClassCode} | {SafetyMarks} | {ZenrenexDenied}";
    }
}

public class CommonLoadMatterCheck {
    /// <summary>
    /// Id of the other matter in the pair. The check itself is stored on the first matter.
    /// </summary>
    public long MatterId { get; set; }
    public CommonLoadStatus Status { get; set; }
    public List<string> Links { get; set; } = [];

    public override string ToString() {
        return string.Join(", ", Links.ToArray());
    }
}
