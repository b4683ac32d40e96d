/*
 * Tests DbHelper's text lookups over a small seeded set of Lang and Lookup rows, calling each
 * through both the context extension form and the static DbHelper form. Lang rows are matched by
 * Key, Page and Lang1 together, so one key can hold different texts per page and language, and a
 * miss returns null. The constructor re-points DbHelper's static connection at this class's
 * fixture before every test.
 */
using Data;
using Data.Contexts;
using Data.Models;

using Xunit;

namespace Pellato.Tests;

public class WordsFixture : DatabaseFixture
{
    protected override void Seed(PellatoContext db)
    {
        // The SM text is a verbatim string, so it stores a literal backslash-r backslash-n rather
        // than a real line break; that literal sequence is what the line-break replacement works
        // on.
        db.Lang.AddRange(
            new Lang { Key = "SName", Page = "main", Lang1 = "CZ", Text = "Název" },
            new Lang { Key = "SName", Page = "main", Lang1 = "EN", Text = "Name" },
            new Lang { Key = "SM", Page = "instructions-for-movable-tanks", Lang1 = "CZ", Text = @"první\r\ndruhý" },
            new Lang { Key = "STitlePrint", Page = "checklist", Lang1 = "CZ", Text = "Kontrolní list {0}" },
            new Lang { Key = "or", Page = "main", Lang1 = "CZ", Text = "nebo" },
            new Lang { Key = "or", Page = "P08", Lang1 = "EN", Text = "or" });
        db.Lookup.Add(new Lookup { Code = "H300", Type = "H", Version = "2023", Lang = "CZ", Text = "Při požití může způsobit smrt." });
    }
}

public class DbHelperWordTests : IClassFixture<WordsFixture>
{
    public DbHelperWordTests(WordsFixture fixture)
    {
        fixture.Use();
    }

    [Fact]
    public void GetWord_FindsByKeyPageAndLanguage()
    {
        using var db = DbHelper.GetContext();

        Assert.Equal("Název", db.GetWord("SName", "main", "CZ"));
        Assert.Equal("Name", DbHelper.GetWord(db, "SName", "main", "EN"));
        // The same key on another page is a miss because page is part of the match.
        Assert.Null(db.GetWord("SName", "checklist", "CZ"));
        Assert.Null(db.GetWord("SNone", "main", "CZ"));
    }

    [Fact]
    public void GetWord_WithLineBreak_ReplacesStoredLineBreaks()
    {
        using var db = DbHelper.GetContext();

        // The fifth argument replaces the stored escaped line break. GetHtmlWord gives the same
        // result with <br>, and the plain call returns the text unchanged.
        Assert.Equal("první<br>druhý", DbHelper.GetWord(db, "SM", "instructions-for-movable-tanks", "CZ", "<br>"));
        Assert.Equal("první<br>druhý", db.GetHtmlWord("SM", "instructions-for-movable-tanks", "CZ"));
        Assert.Equal(@"první\r\ndruhý", db.GetWord("SM", "instructions-for-movable-tanks", "CZ"));
    }

    [Fact]
    public void GetTemplatedWord_FillsTheArguments()
    {
        using var db = DbHelper.GetContext();

        // The extra argument fills the {0} slot of the stored template, giving the padded number
        // after the title words.
        Assert.Equal("Kontrolní list 0042", DbHelper.GetTemplatedWord(db, "STitlePrint", "checklist", "CZ", "0042"));
    }

    [Fact]
    public void TranslateConjunctions_ReplacesPlaceholdersWithWordsOfThePage()
    {
        using var db = DbHelper.GetContext();

        // Each {--or--} is replaced by the or row for the given page and language. With no page or
        // language the main CZ row is used, a placeholder without a row stays as written, and null
        // input yields an empty string.
        Assert.Equal("LQ1 or LQ2", DbHelper.TranslateConjunctions(db, "LQ1 {--or--} LQ2", "P08", "EN"));
        Assert.Equal("nebo", db.TranslateConjunctions("{--or--}", "main", "CZ"));
        Assert.Equal("nebo", DbHelper.TranslateConjunctions(db, "{--or--}"));
        Assert.Equal("A {--and--} B", DbHelper.TranslateConjunctions(db, "A {--and--} B", "P08", "EN"));
        Assert.Equal("", DbHelper.TranslateConjunctions(db, null, "P08", "EN"));
    }

    [Fact]
    public void GetLookup_FindsByCodeTypeVersionAndLanguage()
    {
        using var db = DbHelper.GetContext();

        Assert.Equal("Při požití může způsobit smrt.", db.GetLookup("H300", "H", "2023", "CZ"));
        // Version is part of the match, so 2021 misses the row stored for 2023.
        Assert.Null(DbHelper.GetLookup(db, "H300", "H", "2021", "CZ"));
    }
}
