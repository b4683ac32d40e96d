/*
 * Builds an HTML listing of the Zenrenex entries in one class for a given version and language,
 * and exposes it as Content. The constructor captures the shared services and settings and sets
 * IsBusy. InitializeAsync then builds the tree on a background thread and clears IsBusy. Rows are
 * filtered, deduplicated, grouped on two levels by their P3b code and rendered as nested divs with
 * links. LinkClickedAsync forwards a link through the communicator.
 */
using System.Text;
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.Extensions;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;

namespace Logic.ViewModels;

public partial class ClassTreeViewModel : BaseViewModel
{
    private readonly ICommunicator<CommunicatorMessage> _communicator;

    private readonly ICryptor _cryptor;
    private readonly ZenrenexVersion _version;
    private readonly LanguageCode _lang;
    private readonly bool _hp;
    private readonly string _classId;

    [ObservableProperty] private string _content = null!;

    public ClassTreeViewModel(ZenrenexVersion version, bool hp, string classId)
    {
        _communicator = CommunicatorService;
        _cryptor = CryptorService;
        _version = version;
        _lang = CurrentLanguage;
        _hp = hp;
        _classId = classId;

        // Stays true until InitializeAsync has finished building the tree.
        IsBusy = true;
    }

    public override async Task InitializeAsync()
    {
        await CreateClassTree();
        IsBusy = false;
    }

    [RelayCommand]
    private async Task LinkClickedAsync(string link)
    {
        // Common.GetBrowserLinkType picks the message type. The current version and language
        // travel with the link.
        var type = Common.GetBrowserLinkType(link);
        await _communicator.SendMessage(new CommunicatorMessage(
            type,
            _version,
            _lang,
            link,
            false));
    }


    private async Task CreateClassTree()
    {
        // The query and markup building run off the caller's thread, and Title and Content are
        // assigned from there.
        await Task.Run(() =>
        {
            //zjištění aktuální databáze
            var db = DbHelper.GetContext();

            // The finally block disposes the context even when the query or a GetWord lookup
            // throws.
            try
            {
                //vytvoření titulku
                Title = DbHelper.GetWord(db, "STitle" + (_hp ? "HP" : ""), "class-tree", _lang.ToString()) + " " + _classId;

                //výběr prvků
                IQueryable<MultiverseDto> result;
                if (!_hp)
                {
                    result = from a in db.Zenrenex
                        from p in db.P3b.Where(x => x.Trida == a.P3a && x.Kod == a.P3b && x.Version == a.Version)
                        where a.Version == _version.Code && a.P3a == _classId && a.P3b != ""
                        orderby p.Poradi, a.Un
                        select new MultiverseDto
                        {
                            Un = a.Un,
                            P3b = a.P3b,
                            P3bWithoutNumbers = Regex.Replace(a.P3b, @"\d", ""), // nahrazeni vsech cifer prazdnym stringem
                            Name = a.GetFullNameByLang(_cryptor, _lang)
                        };
                }
                else
                {
                    // This join matches any P3b code contained in the row's P3b rather than an
                    // equal one. A row can therefore pair with several codes and come out more
                    // than once, ordered by each match's Poradi.
                    result = from a in db.Zenrenex
                        from p in db.P3b.Where(x => x.Trida == a.P3a && a.P3b.Contains(x.Kod) && x.Version == a.Version)
                        where a.Hp == "1" && a.Version == _version.Code && a.P3a == _classId && a.P3b != ""
                        orderby p.Poradi, a.Un
                        select new MultiverseDto
                        {
                            Un = a.Un,
                            P3b = a.P3b,
                            P3bWithoutNumbers = Regex.Replace(a.P3b, @"\d", ""), // nahrazeni vsech cifer prazdnym stringem
                            Name = a.GetFullNameByLang(_cryptor, _lang)
                        };
                }

                // Rows are materialized before DistinctBy, which collapses the duplicates left by
                // the join. LINQ to Objects GroupBy keeps groups in order of first appearance, so
                // the Poradi and Un ordering carries into both levels.
                var state = result.AsNoTracking().ToList()
                    .DistinctBy(x => x.ToString()) //distinct
                    .GroupBy(a => a.P3bWithoutNumbers) // groupby
                    .Select(a => new BigGroup
                    {
                        Header = a.Key,
                        SubGroups = a.GroupBy(b => b.P3b)
                            .Select(b => new SmallGroup
                            {
                                Header = b.Key,
                                Items = b.ToList()
                            }).ToList()
                    }).ToList();

                //string builder pro vytvoření contentu
                StringBuilder sb = new StringBuilder();
                foreach (var bigGroup in state)
                {
                    // The label key joins "S", the class id and the digit-free code.
                    sb.Append(
                        $"<div class=\"mt-2 font-weight-bold\">{bigGroup.Header + " - " + DbHelper.GetWord(db, "S" + _classId + bigGroup.Header, "class-tree", _lang.ToString())}</div>");

                    foreach (var smallGroup in bigGroup.SubGroups)
                    {
                        // When a P3b has no digits, its subgroup header equals the big group
                        // header. It is skipped so the same heading is not printed twice.
                        if (smallGroup.Header != bigGroup.Header)
                        {
                            sb.Append(
                                $"<div class=\"mt-2 pl-4 font-italic\" >{smallGroup.Header + " - " + DbHelper.GetWord(db, "S" + _classId + smallGroup.Header, "class-tree", _lang.ToString())}</div>");
                        }

                        foreach (var item in smallGroup.Items)
                        {
                            // The href is the bare Un value, which is what LinkClickedAsync
                            // expects to receive as a link.
                            sb.Append(
                                $"<div class=\"pl-5\"><a href=\"{item.Un}\">{item.Un}</a> - {item.Name}</div>");
                        }
                    }
                }

                //template pro jednoduchost konverze vstupu
                var template =
                    new SingleStringTemplate(new SingleStringModel(sb.ToString()));

                Content = template.Transform();
            }
            finally
            {
                db?.Dispose();
            }
        });
    }
    
    /// <summary>
    /// One digit-stripped code, with its subgroups keyed by exact P3b.
    /// </summary>
    private class BigGroup
    {
        public string Header { get; set; }
        public List<SmallGroup> SubGroups { get; set; }
    }

    private class SmallGroup
    {
        public string Header { get; set; }
        public List<MultiverseDto> Items { get; set; }
    }

    private class MultiverseDto
    {
        public string Un { get; set; }
        public string P3b { get; set; }
        public string P3bWithoutNumbers { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Serves as the DistinctBy key. P3bWithoutNumbers is left out because it is derived from
        /// P3b.
        /// </summary>
        public override string ToString()
        {
            return $"{Un}|{P3b}|{Name}";
        }
    }
}
