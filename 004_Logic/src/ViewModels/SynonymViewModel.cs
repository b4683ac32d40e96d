/*
 * Lists the synonyms stored for one un value under one version. The constructor records the
 * language, the version and un. InitializeAsync, run afterwards, reads three localized labels for
 * Title, UnTitle and NameTitle, then fills Synonyms from the database and returns an already
 * completed task.
 */
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DarkHelpers;
using Data;
using Logic.Config;
using Logic.HelperModels;

namespace Logic.ViewModels;

public partial class SynonymViewModel : BaseViewModel
{
    private readonly LanguageCode _lang;
    private readonly ZenrenexVersion   _version;

    [ObservableProperty]
    private string _un;

    [ObservableProperty]
    private string _unTitle;

    [ObservableProperty]
    private string _nameTitle;

    public DarkObservableCollection<string> Synonyms { get; set; } = new();

    public SynonymViewModel(LanguageCode lang, ZenrenexVersion version, string un)
    {
        _lang    = lang;
        _version = version;

        Un = un;
    }

    protected override PellaToVersion[] GetSupportedVersions()
    {
        return VersionsSupportedByFeature.Synonyms;
    }

    public override Task InitializeAsync()
    {
        using var hp = DbHelper.GetContext();

        Title      = DbHelper.GetWord(hp, "STitle",  "synonyms", _lang.ToString());
        UnTitle    = DbHelper.GetWord(hp, "SUN",     "synonyms", _lang.ToString());
        NameTitle  = DbHelper.GetWord(hp, "SName",   "synonyms", _lang.ToString());

        // The query is deferred, so the loop below must enumerate it while the context from the
        // using declaration is still open. Rows must match both the version code and the un given
        // to the constructor, and they arrive sorted by synonym text.
        var synonyms = hp.Synonyma.Where(a => a.Version == _version.Code && a.Un == _un).OrderBy(a => a.Synonyma1);

        foreach (var k in synonyms)
        {
            Synonyms.Add(k.Synonyma1);
        }

        return Task.CompletedTask;
    }
}
