/*
 * Loads one stored rule text for a chapter, version, language and rule type, decrypts it, and
 * returns either the whole text or one named section. A section lies between <!--START name--> and
 * <!--END name--> markers. The result goes through Html.ReplaceImageDirPlaceholder; before that
 * call, ret is still null when no record or section was found.
 */
using System.Text.RegularExpressions;
using Data.Contexts;
using Data.Models;
using Logic.Config;
using Logic.HelperModels;
using Logic.Services.Abstractions;

namespace Logic.Helpers;

public static class Obaly
{
    public static string? GetZenrenexTextForObaly(
        string kapitola,
        string? cast,
        ZenrenexVersion version,
        LanguageCode lang,
        RuleType ruleType,
        bool addTitle = false)
    {
        ICryptor cryptor = DI.Resolve<ICryptor>();

        Predpisy? data;

        // The context is disposed right after the query, and decryption then works on the record
        // already loaded.
        using (PellatoContext db = Data.DbHelper.GetContext())
        {
            data = db.Predpisy.FirstOrDefault(a =>
                a.Version == version.Code
                && a.Lang == lang.ToString()
                && a.Type == ruleType.C
                && a.Kapitola == kapitola);
        }

        string? ret = null;

        if (data is not null)
        {
            string? text = cryptor.Decrypt(data.Text);

            if (!string.IsNullOrEmpty(cast))
            {
                string escapedCast = Regex.Escape(cast);
                // The escaped name matches literally, (.|\n) lets the section span lines, and the
                // lazy +? stops at the first matching END marker.
                Match match = Regex.Match(text, $"<!--START {escapedCast}-->(?<value>(.|\\n)+?)<!--END {escapedCast}-->");

                if (match.Success)
                {
                    if (addTitle)
                    {
                        ret = $"<strong>{cast}</strong><br>";
                    }

                    ret += match.Groups["value"].ToString();
                }
            }
            else
            {
                ret = text;
            }
        }

        return Logic.Helpers.Html.ReplaceImageDirPlaceholder(ret);
    }
}
