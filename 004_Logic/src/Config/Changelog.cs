/*
 * Holds a static list of releases, each with a version and its change notes, which may cite issue
 * numbers.
 */
using Logic.Helpers;
using Logic.Services.Abstractions;

namespace Logic.Config;

public class Changelog
{
    public record Release(string Version, List<Change> Changes);
    public record Change(string Description, params int[] IssueIds);

    public static List<Release> Releases { get; } = new()
    {
        new Release(DI.Resolve<IProductVersionHelper>().GetCurrentVersionString().Split('+')[0], new List<Change>
        {
            new("Přidána možnost zálohovat / obnovit ze zálohy", 272),
            new("Malé opravy a vylepšení"),
        })
    };
}
