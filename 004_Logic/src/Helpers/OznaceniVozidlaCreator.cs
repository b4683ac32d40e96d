/*
 * Produces vehicle marking pictures for one matter. GetOznaceniVozidla picks the car or wagon
 * definition list by rule type and gives each definition a localized caption and an enabled flag
 * taken from the matter's fields. Only enabled entries reach PrepareBitmaps, which draws one
 * bitmap per vehicle definition with the hazard identification number and safety-sign images, and
 * adds any exclusion warning to the caption. The static constructor resolves the logger, settings
 * and drawer from DI once, so DI must be configured before first use.
 */
using Data.Contexts;
using Data.Models;
using Logic.Config;
using Logic.Features.Drawing;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.HelperModels.Drawing;
using Logic.Processors;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using SkiaSharp;

namespace Logic.Helpers;

public static class OznaceniVozidlaCreator
{
    private static readonly ILogger _logger;
    private static readonly IAppSettings _settings;
    private static readonly IVehicleMarksDrawer _vehicleMarksDrawer;

    static OznaceniVozidlaCreator()
    {
        _logger = DI.GetLogger(typeof(OznaceniVozidlaCreator));
        _settings = DI.Resolve<IAppSettings>();
        _vehicleMarksDrawer = DI.Resolve<IVehicleMarksDrawer>();
    }

    public static List<OznVozDto> GenerateAllOznaceniVozidlaForMatter(
        PellatoContext db,
        DecryptableZenrenex matter,
        ZenrenexVersion version,
        LanguageCode lang,
        RuleType ruleType)
    {
        // Computed once and used both for the enabled checks and for choosing the hazard number
        // and the signs.
        bool noTransport = GeneralZenrenex.IsNoTransport(matter, ruleType.Type);

        IEnumerable<OznaceniVozidlaDto> vsechnaOznaceniOdpovidajici = GetOznaceniVozidla(db, matter, lang, ruleType, noTransport)
            .Where(a => a.IsEnabled);

        return PrepareBitmaps(db, matter, vsechnaOznaceniOdpovidajici, version, ruleType, lang, noTransport);
    }

    public static async Task GenerateAndShowAllOznaceniVozidlaForMatter(
        PellatoContext db,
        DecryptableZenrenex matter,
        ZenrenexVersion version,
        LanguageCode lang,
        RuleType ruleType,
        INavigationService navigator)
    {
        List<OznVozDto> all = GenerateAllOznaceniVozidlaForMatter(
            db,
            matter,
            version,
            lang,
            ruleType);

        // The navigator receives the full list, which is empty when no category is enabled.
        await navigator.PushOznVozAsync(all);
    }

    public static List<OznaceniVozidlaDto> GetOznaceniVozidla(
        PellatoContext db,
        Zenrenex matter,
        LanguageCode lang,
        RuleType ruleType,
        bool noTransport)
    {
        List<OznaceniVozidlaDto> all = new List<OznaceniVozidlaDto>();

        // Any rule type other than ZENRENEX uses the wagon definitions, which have their own word
        // keys and category numbering.
        List<OznaceniVozidlaDefinition> definitions = ruleType.Type == RuleNum.ZENRENEX
            ? Constants.CarOznVozDefinitions
            : Constants.VagOznVozDefinitions;

        foreach (OznaceniVozidlaDefinition def in definitions)
        {
            OznaceniVozidlaDto a = new OznaceniVozidlaDto(def.VehicleDefinitions);

            if (ruleType.Type == RuleNum.ZENRENEX)
            {
                // Word keys are numbered from 1, so category 0 looks up "SSignCar1".
                a.Text = Data.DbHelper.GetWord(db, "SSignCar" + (def.Category + 1), "main", lang.ToString());
                a.IsEnabled = GetIsEnabledZenrenex(matter, def.Category, noTransport);
            }
            else
            {
                a.ImageNameSuffix = GetOrangeVagSuffix(matter, def.Category);
                a.Text = Data.DbHelper.GetWord(db, "SSignCarRID" + (def.Category + 1), "main", lang.ToString());
                a.IsEnabled = GetIsEnabledRid(matter, def.Category, noTransport);
            }

            all.Add(a);
        }

        return all;
    }

    private static bool GetIsEnabledZenrenex(Zenrenex matter, int category, bool isNoTransport)
    {
        // Several categories share one check, so for example categories 3 and 4 are always enabled
        // or disabled together; any category outside 0-9 is disabled.
        return category switch
        {
            0 or 1 or 2 => PripustnostPreprav.KusovaPodoba(matter.P8),
            3 or 4 => PripustnostPreprav.VolneLozene(matter.P10, matter.P17, isNoTransport),
            5 or 6 or 7 or 8 => PripustnostPreprav.Cisterny(matter.P12, isNoTransport),
            9 => PripustnostPreprav.BatVozidlo(matter.P3a, matter.P12, matter.P20, isNoTransport),
            _ => false,
        };
    }

    private static bool GetIsEnabledRid(Zenrenex matter, int category, bool isNoTransport)
    {
        // These are the same checks as the car mapping, shifted to the wagon numbering 0-7: wagon
        // category 2 uses the check that car category 3 uses.
        return category switch
        {
            0 or 1 => PripustnostPreprav.KusovaPodoba(matter.P8),
            2 or 3 => PripustnostPreprav.VolneLozene(matter.P10, matter.P17, isNoTransport),
            4 or 5 or 6 => PripustnostPreprav.Cisterny(matter.P12, isNoTransport),
            7 => PripustnostPreprav.BatVozidlo(matter.P3a, matter.P12, matter.P20, isNoTransport),
            _ => false,
        };
    }

    private static string? GetOrangeVagSuffix(Zenrenex matter, int category)
    {
        // The suffix applies only when P3a is "2" and P3b starts with 2, 3 or 4, e.g. P3b "3A". A
        // null P3b fails the length test. The category indexes NazevVagOrange, so it must lie
        // within that array.
        if (matter.P3a == "2" && matter.P3b?.Length > 0 && "234".Contains(matter.P3b[0]))
        {
            return Constants.NazevVagOrange[category];
        }

        return null;
    }

    private static List<OznVozDto> PrepareBitmaps(
        PellatoContext db,
        DecryptableZenrenex matter,
        IEnumerable<OznaceniVozidlaDto> vsechnaOznaceniVozidla,
        ZenrenexVersion version,
        RuleType ruleType,
        LanguageCode lang,
        bool isNoTransport)
    {
        (List<string> imageSigns, string? warning) = GetSignsForOznaceniVozidla(matter, version, db, lang, isNoTransport);

        string? hazardIdenfiticationNumber = GeneralZenrenex.GetHazardIdenfiticationNumber(matter, ruleType.Type, isNoTransport);
        string assetDir = _settings.ImagesForAppPath.Value!;

        List<OznVozDto> all = new List<OznVozDto>();

        foreach (OznaceniVozidlaDto oznVoz in vsechnaOznaceniVozidla)
        {
            List<SKBitmap> drawVehicle = new List<SKBitmap>();

            foreach (VehicleDefinition vehDef in oznVoz.VehicleDefinitions)
            {
                // A null suffix adds nothing, so the plain ImageName plus ".png" is used.
                string vehBasePath = Path.Combine(_settings.ImagesForAppPath.Value!, vehDef.ImageName + oznVoz.ImageNameSuffix + ".png");

                // The same hazard number and sign list are drawn onto every vehicle of every
                // entry.
                SKBitmap bitmap = _vehicleMarksDrawer.DrawVehicle(vehBasePath, vehDef, hazardIdenfiticationNumber, matter, imageSigns, assetDir);

                drawVehicle.Add(bitmap);
            }

            // The caption is joined to the warning by a newline; a warning is produced only for
            // excepted UN numbers.
            string text = Common.JoinAndRemoveEmptyEntries(
                Environment.NewLine,
                oznVoz.Text,
                warning);

            all.Add(new OznVozDto
            {
                Bitmaps = drawVehicle,
                Text = text,
            });
        }

        return all;
    }

    /// <summary>
    /// Serch in <see cref="Constants.ExceptedPackagesMatters"/> to skip adding images to specific matters.<br />
    /// Replace image 9a to 9.
    /// </summary>
    private static (List<string> signs, string? warning) GetSignsForOznaceniVozidla(
        DecryptableZenrenex matter,
        ZenrenexVersion version,
        PellatoContext db,
        LanguageCode lang,
        bool noTransport)
    {
        List<string> imageSigns = new List<string>();

        if (matter is null || version is null)
        {
            _logger.LogError("One or more parameters are invalid: version, matter");

            return (imageSigns, null);
        }

        // Excepted UN numbers get no sign images at all, only a localized warning for the
        // captions.
        if (Constants.ExceptedPackagesMatters.Contains(matter.Un))
        {
            string warning = Data.DbHelper.GetWord(db, "SSignCarExcludedItems", "main", lang.ToString());
            return (imageSigns, warning);
        }

        (List<ZenrenexImageDto> items, _) = SafetySigns.GetSignsAndNotes(db, _settings.ImagesForAppPath.Value!, version, matter, lang, noTransport);

        // Notes from GetSignsAndNotes are discarded; only sign image paths are kept.
        foreach (ZenrenexImageDto item in items)
        {
            // Sign 580 is kept only for substances listed in Sign580OznaceniVozidelLatkaIds.
            if (item.ImageName == "580")
            {
                if (!Constants.Sign580OznaceniVozidelLatkaIds.Contains(matter.LatkaId))
                {
                    continue;
                }
            }

            if (item.ImageName.Equals("9a", StringComparison.OrdinalIgnoreCase))
            {
                item.ImageName = "9";
                // The item is rewritten in place, so its new name and path stay on the object that
                // GetSignsAndNotes returned.
                item.ImagePath = GetSignFilePath("9", version);
            }

            imageSigns.Add(item.ImagePath!);
        }

        return (imageSigns, null);
    }

    private static string GetSignFilePath(string sign, ZenrenexVersion version)
    {
        // For example, sign "9" with suffix "S" gives "z9S.gif" in the app image folder.
        return Path.Combine(_settings.ImagesForAppPath.Value!, "z" + sign + version.SafetySignSuffix + ".gif");
    }
}
