/*
 * Shows the test-pressure table for one version and language as HTML, with either only the rows
 * for the given UN or all rows. InitializeAsync sets the localized title and loads the current
 * mode, and toggling ViewAll reloads in the background. LoadZkusTlak guards loads with IsBusy and
 * caches each mode's HTML. GenerateZkusTlak queries on a worker thread, decrypts the texts and
 * renders one DTO per row through the template.
 */
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using DarkHelpers;
using Data.Contexts;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;

namespace Logic.ViewModels;

public partial class ZkusTlakViewModel : BaseViewModel
{
    /// <summary>
    /// Cached HTML for the filtered mode; it is null until first generated, then reused each time
    /// the view switches back.
    /// </summary>
    private string _htmlNotViewAll;

    private string _htmlViewAll;

    /// <summary>
    /// Platné UN:
    /// Prázdný řetězec = kód je platný i bez doplňkového UN
    /// Null = platný kód neexistuje
    /// </summary>
    private readonly string _un;

    private readonly ZenrenexVersion _version;

    private readonly LanguageCode _lang;

    private readonly ICommunicator<CommunicatorMessage> _communicator;

    private readonly ICryptor _cryptor;

    private bool _viewAll;

    public bool ViewAll
    {
        get => _viewAll;
        set
        {
            // A reload starts only when the value actually changes, because SetProperty returns
            // false for an equal value; it runs fire-and-forget, with errors passed to
            // TaskErrorHandlerService.
            if (SetProperty(ref _viewAll, value))
            {
                ViewAllChanged(value).SafeFireAndForget(TaskErrorHandlerService);
            }
        }
    }

    [ObservableProperty] private string _htmlContent;

    public ZkusTlakViewModel(ZenrenexVersion version, LanguageCode lang, string un)
    {
        _cryptor = CryptorService;
        _communicator = CommunicatorService;
        _version = version;
        _lang = lang;
        _un = un;
    }

    public override async Task InitializeAsync()
    {
        using (var db = DbHelper.GetContext())
        {
            Title = DbHelper.GetWord(db, "STitle", "test-press", _lang.ToString());
        }

        // ViewAll is false unless it was set before this point, so the first load normally shows
        // only the rows for _un.
        await LoadZkusTlak(ViewAll);
    }

    [RelayCommand]
    private async Task LinkClicked(string link)
    {
        await LinkClickedAsync(link, _communicator, _version, _lang, false);
    }

    private async Task ViewAllChanged(bool viewAll)
    {
        await LoadZkusTlak(viewAll);
    }

    private async Task LoadZkusTlak(bool viewAll)
    {
        // A call made while another load runs returns at once without loading; the finally block
        // clears IsBusy even when generation throws.
        if (IsBusy)
        {
            return;
        }

        IsBusy = true;

        try
        {
            if (viewAll)
            {
                if (_htmlViewAll is null)
                {
                    // Each mode is generated at most once per instance; for example, switching on,
                    // off and on again queries the database only twice.
                    _htmlViewAll = await GenerateZkusTlak(viewAll);
                }
                HtmlContent = _htmlViewAll;
            }
            else
            {
                if (_htmlNotViewAll is null)
                {
                    _htmlNotViewAll = await GenerateZkusTlak(viewAll);
                }
                HtmlContent = _htmlNotViewAll;
            }
        }
        finally
        {
            IsBusy = false;
        }
    }

    private async Task<string> GenerateZkusTlak(bool viewAll)
    {
        // The query and the rendering run on a thread-pool thread with their own context, which is
        // disposed when the lambda ends.
        return await Task.Run(() =>
        {
            using var db = DbHelper.GetContext();

            // DefaultIfEmpty makes this a left join, so ZkusTlak rows with no text in the current
            // language are still returned.
            var query = from z in db.ZkusTlak
                        from t in db.ZkusTlakTexty
                                    .Where(a => a.ZkusTlakId == z.Id && a.Lang == _lang.ToString())
                                    .DefaultIfEmpty()
                        where z.Version == _version.Code
                        select new
                        {
                            z.Un,
                            z.Version,
                            z.KlasKod,
                            z.Odkaz1,
                            z.Odkaz2,
                            z.TlakBbar,
                            z.TlakBmpa,
                            z.TlakSbar,
                            z.TlakSmpa,
                            z.Hmotnost,
                            t.Text
                        };

            // The UN filter is added only in filtered mode; composing it onto the query keeps the
            // filtering in the database.
            if (!viewAll)
            {
                query = query.Where(a => a.Un == _un);
            }

            // ToList loads every row before the loop, which then runs further GetWord lookups on
            // the same context.
            var data = query
                    .AsNoTracking()
                    .ToList();

            // These are the localized column headers, all looked up under the test-press group in
            // the current language.
            var model = new ZkusTlakModel
                        {
                            UnTitle = DbHelper.GetWord(db, "SUN", "test-press", _lang.ToString()),
                            NameTitle = DbHelper.GetWord(db, "SName", "test-press", _lang.ToString()),
                            ClassCodeTitle = DbHelper.GetWord(db, "SClassCode", "test-press", _lang.ToString()),
                            MinPressTitle = DbHelper.GetWord(db, "SMinPress", "test-press", _lang.ToString()),
                            MaxWeightTitle = DbHelper.GetWord(db, "SMaxWeight", "test-press", _lang.ToString()),
                            WithIsolationTitle =
                                DbHelper.GetWord(db, "SWithIsolation", "test-press", _lang.ToString()),
                            WithoutIsolationTitle = DbHelper.GetWord(db,
                                                                     "SWithoutIsolation",
                                                                     "test-press",
                                                                     _lang.ToString())
                        };

            foreach (var item in data)
            {
                // Each row's text is decrypted here, one row at a time, before it goes into the
                // template.
                var text = _cryptor.Decrypt(item.Text);
                var dto = new ZkusTlakDto
                          {
                              Un = item.Un,
                              Text = text,
                              KlasKod = item.KlasKod
                          };

                // Odkaz1 decides how a row is shown: a leading brace gives a translated sentence,
                // MEGC gives a fixed sentence, any other value gives one or two links, and an
                // empty value gives the pressure and weight columns.
                if (Common.Substring(item.Odkaz1, 0, 1)
                        == "{") //v textu se předpokládá věta s pomlčkou. Využíváme se placholderu {} v DB
                {
                    dto.ShowOneSentence = true;
                    dto.OneSentence = DbHelper.TranslateConjunctions(db, item.Odkaz1, "test-press", _lang.ToString());
                }
                else if (item.Odkaz1 == "MEGC")
                {
                    dto.ShowOneSentence = true;
                    dto.OneSentence = DbHelper.GetWord(db, "SMEGCOnly", "test-press", _lang.ToString()) ?? "";
                }
                else if (!string.IsNullOrEmpty(item.Odkaz1))
                {
                    // Example: Odkaz1 X and Odkaz2 Y fill SDesc2 with two anchors whose href and
                    // text are X and Y; with Odkaz2 empty, SDesc1 gets only the X anchor.
                    if (!string.IsNullOrEmpty(item.Odkaz2))
                    {
                        var formatText = DbHelper.GetWord(db, "SDesc2", "test-press", _lang.ToString());
                        var odkaz1 = $"<a href=\"{item.Odkaz1}\">{item.Odkaz1}</a>";
                        var odkaz2 = $"<a href=\"{item.Odkaz2}\">{item.Odkaz2}</a>";
                        var oneSentence = StringTemplater.Fill(formatText, odkaz1, odkaz2);
                        dto.ShowOneSentence = true;
                        dto.OneSentence = oneSentence;
                    }
                    else
                    {
                        var formatText = DbHelper.GetWord(db, "SDesc1", "test-press", _lang.ToString());
                        var odkaz1 = $"<a href=\"{item.Odkaz1}\">{item.Odkaz1}</a>";
                        var oneSentence = StringTemplater.Fill(formatText, odkaz1);
                        dto.ShowOneSentence = true;
                        dto.OneSentence = oneSentence;
                    }
                }
                else
                {
                    // Pressure and weight are copied only for rows with no reference; rows that
                    // show a sentence leave these fields unset.
                    dto.TlakSmpa = item.TlakSmpa;
                    dto.TlakSbar = item.TlakSbar;
                    dto.TlakBmpa = item.TlakBmpa;
                    dto.TlakBbar = item.TlakBbar;
                    dto.Hmotnost = item.Hmotnost;
                }

                model.Items.Add(dto);
            }

            return new ZkusTlakTemplate(model).Transform();
        });
    }
}
