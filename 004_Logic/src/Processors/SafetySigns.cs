/*
 * Builds the safety-sign images and footnotes for one item from its P5 marking text, plus extra
 * signs chosen by the item's flags and substance id. Both lists come back empty when transport is
 * excluded, the item is null, or P5 matches the "none" pattern. A P5 entry that matches the
 * chapter pattern becomes a linked note, a few special codes get custom images and notes, and any
 * other entry becomes an image named after itself. File paths are set for every image in one final
 * pass.
 */
using System.Text.RegularExpressions;
using Data;
using Data.Contexts;
using Logic.Config;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Helpers;

namespace Logic.Processors;

public static class SafetySigns
{
    public static (List<ZenrenexImageDto> safetySigns, List<ZenrenexZnackyNote> safetyNotes) GetSignsAndNotes(PellatoContext db, string imagesDirPath, ZenrenexVersion version, DecryptableZenrenex? item, LanguageCode lang, bool isNoTransport) {
        var imageDtos = new List<ZenrenexImageDto>();
        var notes = new List<ZenrenexZnackyNote>();

        if (isNoTransport) {
            return (imageDtos, notes);
        }

        if (item is null) {
            return (imageDtos, notes);
        }

        if (Regexes.SafetyMarksNone.IsMatch(item.P5)) {
            return (imageDtos, notes);
        }

        // Empty entries from the splitter are skipped.
        foreach (var singleSafetyMarking in Splitter.GetP5Items(item.P5)) {
            if (string.IsNullOrEmpty(singleSafetyMarking)) {
                continue;
            }

            var match = Regexes.VizZenrenexChapter.Match(singleSafetyMarking);

            // A chapter reference gives only a note, with the "chapter" group as its link, and
            // never an image.
            if (match.Success) {
                var zenrenexChapter = match.Groups["chapter"]?.ToString();
                notes.Add(new ZenrenexZnackyNote { Text = singleSafetyMarking, Link = zenrenexChapter });
                continue;
            }

            // "7X" is shown with the 7D image and a footnote pointing to 5.1.5.3.4.
            if (singleSafetyMarking == "7X") {
                imageDtos.Add(new ZenrenexImageDto { ImageName = "7D" });
                var v7DfootnoteText = DbHelper.GetWord(db, "SSee", "spol-nakl", lang.ToString());
                notes.Add(new ZenrenexZnackyNote { Text = $"{v7DfootnoteText} 5.1.5.3.4", Link = "5.1.5.3.4" });
                continue;
            }

            if (singleSafetyMarking == "5.2") {
                // Versions after 2011 show only the new 5.2 image. Older versions show the old and
                // new images side by side, each with its own tooltip text.
                if (version.Num > 2011) {
                    imageDtos.Add(new ZenrenexImageDto { ImageName = "52_new" });
                }
                else {
                    imageDtos.Add(new ZenrenexImageDto { ImageName = "52", ImageTip = DbHelper.GetWord(db, "SBZ52old", "main", lang.ToString()) });
                    imageDtos.Add(new ZenrenexImageDto { ImageName = "52_new", ImageTip = DbHelper.GetWord(db, "SBZ52new", "main", lang.ToString()) });
                }

                continue;
            }

            // Only this fallback trims the entry, so " 5.2" misses the check above and becomes
            // image "5.2", which gives file z52 plus the suffix.
            imageDtos.Add(new ZenrenexImageDto { ImageName = singleSafetyMarking.Trim() });
        }

        // The tooltip key includes the active rule's suffix, so the hint text can change with the
        // rule. The hint and its accented note are added only when the fish mark is absent.
        if (item.HasB19) {
            var dto = new ZenrenexImageDto { ImageName = "77" };

            if (!item.HasFishMark) {
                dto.ImageTip = DbHelper.GetWord(db, $"S77ZENRENEXHint{StaticConfig.Rule.Suf}", "main", lang.ToString());

                var note = new ZenrenexZnackyNote { Text = DbHelper.GetWord(db, $"S77ZENRENEXHint{StaticConfig.Rule.Suf}", "main", lang.ToString()), Accented = true, Link = "2.2.9.1.10.1.2" };
                notes.Add(note);
            }

            imageDtos.Add(dto);
        }

        // The 580 note is left out for substances that are also in the vehicle-marking id set.
        if (Constants.Sign580LatkaIds.Contains(item.LatkaId)) {
            imageDtos.Add(new ZenrenexImageDto { ImageName = "580" });

            if (!Constants.Sign580OznaceniVozidelLatkaIds.Contains(item.LatkaId)) {
                notes.Add(new ZenrenexZnackyNote { Text = DbHelper.GetWord(db, "S580ZENRENEXHint", "main", lang.ToString()), Link = "5.3.3", Accented = true });
            }
        }
        
        // This runs after every image has been added, including 77 and 580, so each one gets a
        // path. Dots are removed, so "4.1" becomes z41 plus the version suffix and .gif.
        foreach (var dto in imageDtos) {
            dto.ImagePath = Path.Combine(imagesDirPath, $"z{dto.ImageName.Replace(".", string.Empty)}{version.SafetySignSuffix}.gif");
        }

        return (imageDtos, notes);
    }
}
