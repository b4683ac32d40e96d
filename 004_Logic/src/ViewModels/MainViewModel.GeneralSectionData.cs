/*
 * Fills the general-section properties of the main view model for one selected item: emergency
 * guide code, MD number, limited and excepted quantities, the P15 quantity limit, high-consequence
 * goods, transport-denied flags and safety signs. Each method queries PellatoContext for the given
 * version and language, then sets a value, its enabled flag and its tooltip together. When nothing
 * matches, most methods clear all three, so no value is left over from a previously selected item.
 * Localized labels come from DbHelper.GetWord in the "main" group, keyed by the language code.
 */
using System.Collections.Generic;
using System.Linq;
using Logic.Config;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.HelperModels.Main;
using Logic.Processors;
using Data;
using Data.Models;
using Data.Contexts;
using Logic.Helpers;
using Microsoft.EntityFrameworkCore;
using System;
using SafetySigns = Logic.Processors.SafetySigns;

namespace Logic.ViewModels;

public partial class MainViewModel : BaseViewModel
{
   #region Funkce

   internal void GetZenrenexErg(PellatoContext db, ZenrenexVersion version, Zenrenex item, LanguageCode lang)
   {
      // Only the first ID of the sorted list is shown; the IDs are strings, so they sort by text
      // order.
      var ergs = GetErgsForMatter(db, version, item, lang).FirstOrDefault();

      if (!string.IsNullOrEmpty(ergs))
      {
         ZenrenexErgEnabled = true;
         ZenrenexErg = ergs;
         // The tooltip is the localized hint word, then " - ", then the shown guide code.
         ZenrenexErgTip = $"{DbHelper.GetWord(db, "SERGHint", "main", lang.ToString())} - {ZenrenexErg}";
      }
      else
      {
         ZenrenexErgEnabled = false;
         ZenrenexErg = null;
         ZenrenexErgTip = null;
      }
   }

   private List<string> GetErgsForMatter(PellatoContext db, ZenrenexVersion version, Zenrenex item, LanguageCode lang)
   {
      // From 2013 on, guide codes are matched by UN number alone; older versions also require the
      // Nr to match. The IDs come back sorted and without duplicates, and GetZenrenexErg shows only the
      // first.
      return version.Num >= 2013
         ? db.ErgLatky.Where(a => a.Version == version.Code && a.Cislo == item.Un).Select(a => a.ErgId)
            .OrderBy(a => a).Distinct().ToList()
         : db.ErgLatky.Where(a => a.Version == version.Code && a.Cislo == item.Un && a.Nr == item.Nr).Select(a => a.ErgId)
            .OrderBy(a => a).Distinct().ToList();
   }

   internal void GetZenrenexMd(PellatoContext db, ZenrenexVersion version, Zenrenex item, LanguageCode lang)
   {
      // The list holds only MD numbers whose MD has a state row for the current language code.
      var mds = GetMdsByZenrenexAndState(db, item, version, lang);

      if (mds.Count > 0)
      {
         // The first qualifying MD is shown; the tooltip is only the generic hint word.
         ZenrenexMd = mds[0];
         ZenrenexMdEnabled = true;
         ZenrenexMdTip = DbHelper.GetWord(db, "SMDHint", "main", lang.ToString());
      }
      else
      {
         ZenrenexMd = null;
         ZenrenexMdEnabled = false;
         ZenrenexMdTip = null;
      }
   }

   private List<string> GetMdsByZenrenexAndState(PellatoContext db, Zenrenex item, ZenrenexVersion version, LanguageCode lang)
   {
      var list = new List<string>();
      // MdLatky rows matching the UN number are joined to Md rows of this version. Sorting by Id
      // applies within each MdLatky match, not across all of them.
      var mds = (
         from mdLatky in db.MdLatky
         where mdLatky.Un == item.Un
         from md in db.Md.Where(a => (long?)a.Id == mdLatky.MdId && a.Version == version.Code).OrderBy(a => a.Id)
         select new { md.Id, md.Cislo }).ToList();

      foreach (var md in mds)
      {
         // A separate Any query runs for each MD found. Stat is compared with the language code's
         // enum name.
         var hasState = db.MdStaty.Any(a => a.MdId == (long?)md.Id && a.Stat == lang.ToString());

         if (hasState)
            list.Add(md.Cislo);
      }
      return list;
   }

   internal void GetZenrenexOmezMnoz(PellatoContext db, string? omezMnoz, LanguageCode lang)
   {
      // Null or empty input is stored as it is; only non-empty text has its conjunctions
      // translated.
      if (!string.IsNullOrEmpty(omezMnoz))
      {
         omezMnoz = DbHelper.TranslateConjunctions(db, omezMnoz, "main", lang.ToString());
      }

      ZenrenexOmezMnoz = omezMnoz;
   }

   internal void GetZenrenexVynMnoz(PellatoContext db, ZenrenexVersion version, Zenrenex item, LanguageCode lang)
   {
      // The item's P7b code is looked up in the fixed Constants table. With no match, the field is
      // disabled and both the value and the tooltip are cleared.
      VynMnoz? vynMnoz = Constants.VynMnozs.FirstOrDefault(a => a.Code.ToString() == item.P7b);

      if (vynMnoz is null)
      {
         ZenrenexVynMnozEnabled = false;
         ZenrenexVynMnoz = null;
         ZenrenexVynMnozTip = null;
      }
      else
      {
         // For versions up to 2009, the value and the tooltip are still filled, but the field is
         // disabled.
         ZenrenexVynMnozEnabled = version.Num > 2009;

         ZenrenexVynMnoz = item.P7b;

         // A negative amount means no limit value exists and shows the localized "N/A" word. For
         // example, -1 shows that word, while 30 shows "30".
         var vnitrni = vynMnoz.VnitrniObal < 0 ? DbHelper.GetWord(db, "SVynMnoNA", "main", lang.ToString()) : vynMnoz.VnitrniObal.ToString();
         var vnejsi = vynMnoz.VnejsiObal < 0 ? DbHelper.GetWord(db, "SVynMnoNA", "main", lang.ToString()) : vynMnoz.VnejsiObal.ToString();

         // The tooltip has two lines: the inner-packaging amount with its note, then the
         // outer-packaging amount with its note.
         ZenrenexVynMnozTip = $"{DbHelper.GetWord(db, "SVynMnoVnitrni", "main", lang.ToString())}: {vnitrni} {DbHelper.GetWord(db, "SVynMnoVnitrniPozn", "main", lang.ToString())}{Environment.NewLine}";
         ZenrenexVynMnozTip += $"{DbHelper.GetWord(db, "SVynMnoVnejsi", "main", lang.ToString())}: {vnejsi} {DbHelper.GetWord(db, "SVynMnoVnejsiPozn", "main", lang.ToString())}";
      }
   }

   internal void GetZenrenexPodlMnoz(PellatoContext db, ZenrenexVersion version, Zenrenex item, LanguageCode lang)
   {
      // P15 rows for this version and code are ordered by Poradi, then by Trida. The inner join
      // drops rows that have no text in the current language.
      var p15 = db.P15.Where(a => a.Version == version.Code && a.Kod == item.P15)
         .OrderBy(a => a.Poradi).ThenBy(a => a.Trida);

      var p15texts = (from p15X in p15
         from text in db.P15Texty.Where(a => a.P15Id == p15X.Id && a.Lang == lang.ToString())
         select new { P15 = p15X, P15Text = text }).ToList();

      string? ome = null;
      ZenrenexPodlMnozTip = null;

      if (p15texts.Count > 0)
      {
         ZenrenexPodlMnozTip = DbHelper.GetWord(db, $"SStintHint{_ruleType.Suf}", "main", lang.ToString());

         foreach (var item2 in p15texts)
         {
            // Each pass overwrites ome, so the limit of the last ordered row is the one kept. If
            // there are no rows, ome stays null.
            ome = item2.P15?.Limit;

            if (ome == "bez omez.")
            {
               ome = DbHelper.GetWord(db, "SWithoutLimit", "main", lang.ToString());
            }

            ZenrenexPodlMnozTip += $"{Environment.NewLine}{item2.P15?.Trida} - {item2.P15Text?.Text}";
         }
      }

      // For these UN numbers the limit is fixed at "50" whatever the P15 rows say. The tooltip is
      // still built from those rows.
      var vnimkyPp = new[] { "0081", "0082", "0084", "0241", "0331", "0332", "0482", "1005", "1017" };

      if (vnimkyPp.Contains(item.Un))
         ZenrenexPodlMnoz = "50";
      else
         ZenrenexPodlMnoz = ome;
   }

   private void GetZenrenexVysoceRizNebVeci(PellatoContext db, Zenrenex item)
   {
      var trida = db.T110312.Where(a => a.Trida == item.P3a).AsNoTracking().ToList();
      // Dots are removed before parsing, so "5.1" becomes 51, "6.2" becomes 62 and "1" stays 1.
      int tridaInt = Common.StringToIntSafely(item.P3a?.Replace(".", ""));

      // Dispatch happens only if T110312 lists the class and the parsed number is positive. Other
      // classes, such as 7, match no case and leave the current values untouched.
      if (trida.Count > 0 && tridaInt > 0)
      {
         switch (tridaInt)
         {
            case 1:
               GetZenrenexVysoceRizNebVeciTrida1(db, item.P3a, item.P3b, item.Un);
               break;
            case 2:
               GetZenrenexVysoceRizNebVeciTrida2(db, item.P3a, item.P3b, item.Un);
               break;
            case 3 or 41 or 42 or 43:
               GetZenrenexVysoceRizNebVeciTrida3a4x(db, item.P3a, item.P3b, item.P4);
               break;
            case 8 or 51 or 61:
               GetZenrenexVysoceRizNebVeciTrida51a61a8(db, item.P3a, item.P3b, item.P4, item.Un);
               break;
            case 62:
               GetZenrenexVysoceRizNebVeciTrida62(db, item.P3a, item.P20, item.Un);
               break;
         }
      }
      else
      {
         ZenrenexVysoceRizNebVeci = null;
         ZenrenexVysoceRizNebVeciEnabled = false;
      }
   }

   private void GetTransportDenyAndNo(PellatoContext db, Zenrenex item, RuleType ruleType, LanguageCode lang)
   {
      ZenrenexTransportDenyEnabled = GeneralZenrenex.IsDenied(item, ruleType.Type);
      ZenrenexNoEnabled = GeneralZenrenex.IsNot(item, ruleType.Type);

      // UN 1845 under RID uses a separate title key, formed by appending "553" to the normal key.
      if (item.Un == "1845" && ruleType.Type == RuleNum.RID)
      {
         ZenrenexNoTitle = DbHelper.GetWord(db, "SNo" + ruleType.Text + "553", "main", lang.ToString());
      }
      else
      {
         ZenrenexNoTitle = DbHelper.GetWord(db, "SNo" + ruleType.Text, "main", lang.ToString());
      }
   }

   private void GetZenrenexBezpAJineZnacky(PellatoContext db, ZenrenexVersion version, DecryptableZenrenex item, LanguageCode lang,
      bool isNoTransport)
   {
      // Both lists are cleared first, so they hold only the signs and notes of the current item.
      ZenrenexBezpAJineZnackyNotes.Clear();
      ZenrenexBezpAJineZnackyImages.Clear();

      // The images folder is taken from the settings each time this runs.
      var (imageDtos, notes) = SafetySigns.GetSignsAndNotes(db, _settings.ImagesForAppPath.Value, version, item, lang, isNoTransport);

      ZenrenexBezpAJineZnackyNotes.AddRange(notes);
      ZenrenexBezpAJineZnackyImages.AddRange(imageDtos);
   }

   #endregion
}
