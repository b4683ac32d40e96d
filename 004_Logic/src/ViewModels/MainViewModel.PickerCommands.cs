/*
 * Picker commands for the main view model. Each command reads a table for
 * `_settings.CurrentZenrenexVersion` and alerts when no rows come back. It converts and sorts the
 * rows, lets the user pick one in `ShowSelectionPopup`, sends the chosen numbers as a
 * `MatterNumbersDto` under `MessengerTypes.MatterSelected`, and then closes the window. Commands
 * built on `ReadP3` also flag rows whose `VyrobekKod` appears, ignoring case, in the list from
 * `ConvertPRilToList`. A few commands read nothing and send a fixed number or no payload. A null
 * popup result returns before any message is sent, so the window stays open.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DarkHelpers;
using Data.Contexts;
using Data.Models;
using HtmlAgilityPack;
using Logic.Features.Images;
using Logic.Features.SearchFeat;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.HelperModels.Dto;
using Logic.Localization;
using Logic.Reporting;
using Logic.Services;
using LogicConstants;
using Microsoft.EntityFrameworkCore;
using RuntimeTemplater;
using RuntimeTemplater.Dtos;

namespace Logic.ViewModels;

public partial class MainViewModel : BaseViewModel
{
    /// <summary>
    /// Reads P3 rows with the fixed keys "name" and "ZZZ" and sends both values converted from the
    /// chosen row.
    /// </summary>
    [RelayCommand]
    public async Task PodmZakazSpolNaklClick()
    {
        // The version is read once, so `ReadP3` and `ConvertPRilToList` below work on the same
        // version.
        var version = _settings.CurrentZenrenexVersion;
        var p3a = "name";
        var p3b = "ZZZ";

        await ReadP3(version, p3a, p3b)
            .AndThen(data => data.Select(async d =>
            {
                // When the read yields no rows, the user gets an alert, nothing is sent and the
                // window stays open.
                if (!d.Any())
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                // The same two keys given to `ReadP3` are passed to the conversion.
                var stringPairs = await ConvertP3Rows(d, p3a, p3b);

                // An empty conversion result returns silently, without the alert shown for an
                // empty read.
                if (stringPairs is []) return;

                // The names are lowercased once so that `Contains` below matches without regard to
                // case; for example "ABC" in the list matches a `VyrobekKod` of "abc".
                var priLNames = (await ConvertPRilToList(version)).Select(x => x.Item2.ToLower()).ToList();

                foreach (var p3DictView in stringPairs)
                {
                    // `as string` yields null when `VyrobekKod` is not a string; such rows are
                    // skipped and keep whatever flags the conversion gave them. Only null is
                    // skipped here, so an empty code is still looked up.
                    var name = p3DictView.VyrobekKod as string;

                    if (name is null) continue;

                    // Both flags come from the same lookup, so they are always equal for rows that
                    // pass the check above.
                    p3DictView.Powered = priLNames.Contains(name.ToLower());
                    p3DictView.PoweredMatterNote = priLNames.Contains(name.ToLower());
                }

                // This list is shown in conversion order, without a sort by `Powered`.
                var text = await ShowSelectionPopup(stringPairs,
                    title: Gen.roadType_selectType,
                    displayProperty: nameof(StringPairDto.DisplayString));

                if (text is null) return;

                // `ConvertPairToMt` turns the chosen code and `UnNaz` into the two numbers of the
                // message.
                var (val1, val2) = ConvertPairToMt(text.VyrobekKod, text.UnNaz);

                // The message is sent before the window is asked to close.
                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val1, val2));

                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// Reads P4 rows by "name" for the containering code in `param` ("CV" when null). It sends only
    /// the second value from `convertValue` as the first number.
    /// </summary>
    [RelayCommand]
    public async Task KusPokProBal(string? param)
    {
        var version = _settings.CurrentZenrenexVersion;
        var param2 = "name";
        var containeringCode = param ?? "CV";
        await ReadP4(version, param2, containeringCode)
            .AndThen(lst => lst.Select(async data =>
            {
                // The empty list pattern matches a read that found no rows.
                if (data is [])
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                // The language is fetched here so that `ConvertP4Rows` gets it for each
                // invocation.
                var lang = await _languageRepository.GetLangAsync();

                // `OrderByDescending` on a bool puts flagged rows first; rows with equal flags
                // keep their converted order because LINQ ordering is stable.
                var dicts = (await ConvertP4Rows(data, lang))
                            .OrderByDescending(x => x.Powered)
                            .ToList(); //need to convert a priori due to displaying selected text with UN

                long? text;

                // In this branch the popup shows `Value` and labels each row with
                // `displayNameAndPowered` plus the note text for its key. The other branch shows
                // only the key.
                if (param2 == "name")
                    text = await ShowSelectionPopup(dicts,
                        title: Gen.packageType_selectType,
                        displayProperty: $"{nameof(StringKeyValuePairDto.Value)}",
                        valuesAreNumbers: true,
                        selectFunc: x => displayNameAndPowered(x) + MatterNoteAdditionalText(x.Key, null, null));
                else
                    text = await ShowSelectionPopup(dicts,
                        title: Gen.packageType_selectType,
                        displayProperty: $"{nameof(StringKeyValuePairDto.Key)}",
                        valuesAreNumbers: true);

                if (text is null)
                    return;

                // Only the second element is used; it becomes the first number, and the second
                // number is null.
                var (_, val2) = convertValue(text);

                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val2, null));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// Reads S3 rows and sends the first string of the chosen row's tuple as the first number.
    /// </summary>
    [RelayCommand]
    public async Task KusZvlUstanProPreprKus()
    {
        var version = _settings.CurrentZenrenexVersion;

        await ReadS3(version)
            .AndThen(lst => lst.Select(async data =>
            {
                // An empty read shows the alert and keeps the window open.
                if (data is [])
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                (string, string, string)? text = await ShowSelectionPopup(data,
                    title: Gen.packageType_selectType,
                    displayProperty: nameof(S3RowDto.Zkratka),
                    selectFunc: x => x.Nazev + MatterNoteAdditionalText(x.Zkratka, null, null));

                // The positional pattern fails on a null tuple, so a cancelled popup returns;
                // otherwise it binds the first element.
                if (text is not (var val1, _, _))
                    return;

                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val1, null));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// Same flow as `KusPokProBal`, but the containering code is fixed to "BA".
    /// </summary>
    [RelayCommand]
    public async Task KusUstanOSpolBal()
    {
        var version = _settings.CurrentZenrenexVersion;
        string param2 = "name";
        string containeringCode = "BA";
        await ReadP4(version, param2, containeringCode)
            .AndThen(lst => lst.Select(async data =>
            {
                if (data is [])
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                // The language is needed by `ConvertP4Rows` below.
                var lang = await _languageRepository.GetLangAsync();

                var dicts = (await ConvertP4Rows(data, lang))
                            .OrderByDescending(x => x.Powered)
                            .ToList(); //need to convert a priori due to displaying selected text with UN

                long? text;

                if (param2 == "name")
                    text = await ShowSelectionPopup(dicts,
                        title: Gen.packageType_selectType,
                        displayProperty: $"{nameof(StringKeyValuePairDto.Value)}",
                        valuesAreNumbers: true,
                        selectFunc: x => displayNameAndPowered(x) + MatterNoteAdditionalText(x.Key, null, null));
                else
                    text = await ShowSelectionPopup(dicts,
                        title: Gen.packageType_selectType,
                        displayProperty: $"{nameof(StringKeyValuePairDto.Key)}",
                        valuesAreNumbers: true);

                if (text is null)
                    return;

                // Only the second converted value is sent, as the first number of the message.
                var (_, val2) = convertValue(text);

                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val2, null));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// Reads P4 rows by "code" for the containering code in `param` ("BK" when null). It sends the
    /// numeric tail of the chosen key.
    /// </summary>
    [RelayCommand]
    public async Task KusStandardKapalina(string? param)
    {
        var version = _settings.CurrentZenrenexVersion;

        await ReadP4(version, "code", param ?? "BK")
            .AndThen(lst => lst.Select(async list =>
            {
                if (list is [])
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                var lang = await _languageRepository.GetLangAsync();

                // Keys of five or more characters sort by their text from index 4, e.g. "ABCD12"
                // sorts as "12". The comparison is on strings, so "10" comes before "9".
                var dicts = (await ConvertP4Rows(list, lang))
                            .OrderBy(x => x.Key.Length >= 5 ? x.Key[4..] : x.Key) //need to convert a priori due to displaying selected text with UN
                            .ToList();

                // With `valuesAreNumbers` false the popup result is used as the row itself, whose
                // `Key` is read below.
                var text = await ShowSelectionPopup(dicts,
                    title: Gen.packageType_selectType,
                    displayProperty: "DisplayString",
                    valuesAreNumbers: false,
                    selectFunc: _ => _.DisplayString + MatterNoteAdditionalText(_.Key, null, null));

                if (text is null)
                    return;

                // This cut uses the same length rule as the sort above, since length > 4 equals
                // length >= 5.
                var key2 = text.Key.Length > 4
                    ? text.Key[4..]
                    : text.Key;

                // A tail that is not a whole number gives null rather than throwing; e.g. "ABCD12"
                // gives 12, and "ABC" stays "ABC" and gives null.
                long? val2 = long.TryParse(key2, out var x)
                    ? x
                    : null;
                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val2, null));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// Reads S5a rows and sends the `Value1` of the chosen row as the first number.
    /// </summary>
    [RelayCommand]
    private async Task KusZvlUstanProObaly()
    {
        var version = _settings.CurrentZenrenexVersion;

        await ReadS5a(version)
            .AndThen(r => r.Select(async data =>
            {
                if (data is [])
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                // `valueProperty` makes the popup return the row's `Value1` instead of the row.
                long? val1 = await ShowSelectionPopup(data,
                    title: Gen.common_selectPackaging,
                    displayProperty: "DisplayString",
                    valueProperty: "Value1");

                if (val1 is null)
                    return;

                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val1, null));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// That just means that user needs to write a note in manual.
    /// </summary>
    [RelayCommand]
    private Task PreprZvlUstanProLatkyVolLoz()
    {
        // The message goes out with no `MatterNumbersDto`, unlike every other command here.
        MessagingCenter.Send(this, MessengerTypes.MatterSelected);

        CloseWindowRequest();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sends the fixed number 4023 as the first value without reading a table or showing a popup.
    /// </summary>
    [RelayCommand]
    private Task PreprKontejnerSPlachtouClick()
    {
        MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(4023, null));

        CloseWindowRequest();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sends the fixed number 4029 as the first value, with no read or popup.
    /// </summary>
    [RelayCommand]
    private Task PreprUzavrenyKontejnerClick()
    {
        MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(4029, null));

        CloseWindowRequest();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Sends the fixed number 4077 as the first value, with no read or popup.
    /// </summary>
    [RelayCommand]
    private Task PreprFlexibilniKontejnerClick()
    {
        MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(4077, null));

        CloseWindowRequest();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Reads rows through `ReadTabCislaOsvediceni` with "tyty" and the code in `param` ("TT" when
    /// null). It sorts them by `Key.VyrobekKod2` and sends both converted values of the choice.
    /// </summary>
    [RelayCommand]
    private async Task TypCistVoz(string? param)
    {
        var version = _settings.CurrentZenrenexVersion;
        await ReadTabCislaOsvediceni(version, "tyty", param ?? "TT")
            .AndThen(lst => lst.Select(async list =>
            {
                if (list is [])
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                var lang = await _languageRepository.GetLangAsync();

                var dicts = (await ConvertCislaOsvedceniRowsToPairs(list, lang))
                            .OrderBy(x => x.Key.VyrobekKod2)
                            .ToList(); //need to convert a priori due to displaying selected text with UN

                // `nameof` inside an interpolated string lets this be a constant.
                const string displayProperty = $"{nameof(StringPairDto.DisplayString)}";


                // The switch arms are tried in order. First, equal `MinQt` and `MaxQt` that are
                // not "∞" (e.g. "1" and "1") get the one-container text. Next, `ImportantSelect`
                // gets a star. All other rows get the note text. The guard compares the raw
                // `MinQt`, not the "0"-substituted tuple element.
                var text = await ShowSelectionPopup(dicts,
                    title: Gen.cleaningPlace_selectPlace,
                    displayProperty: displayProperty,
                    selectFunc: x => (x.ImportantSelect, x.MinQt.ReplaceEmptyOrNullWith("0"), x.MaxQt) switch
                    {
                        _ when x.MinQt == x.MaxQt && x.MinQt != "∞" => $"{x} {Gen.packageType_cleanOnlyOneContainer}",
                        (true, _, _) => $"{x} ⭐",
                        _ => x + MatterNoteAdditionalText(x.VyrobekKod, null, null)
                    }
                );

                if (text is null)
                    return;

                // The chosen code and `UnNaz` become the two numbers sent below.
                var (val1, val2) = ConvertPairToMt(text.VyrobekKod, text.UnNaz);

                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val1, val2));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// Reads P3 rows whose first key is "P-" plus `param`, e.g. "3" gives "P-3". It flags rows
    /// found in the `ConvertPRilToList` names and sends both converted values.
    /// </summary>
    [RelayCommand]
    private async Task CistKodovaniCist(string? param)
    {
        var version = _settings.CurrentZenrenexVersion;
        string code = param ?? "1"; //1 defaultily
        string p3a = "P-" + code; //"P-1"
        string p3b = "001";

        await ReadP3(version, p3a, p3b)
            .AndThen(data => data.Select(async d =>
            {
                if (!d.Any())
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                var stringPairs = await ConvertP3Rows(d, p3a, p3b);

                if (stringPairs is []) return;

                var priLNames = (await ConvertPRilToList(version)).Select(x => x.Item2.ToLower()).ToList();

                foreach (var p3DictView in stringPairs)
                {
                    var name = p3DictView.VyrobekKod as string;

                    // Here null, empty and whitespace codes are all skipped, so blank codes keep
                    // their converted flags.
                    if (string.IsNullOrWhiteSpace(name)) continue;

                    p3DictView.Powered = priLNames.Contains(name.ToLower());
                    p3DictView.PoweredMatterNote = priLNames.Contains(name.ToLower());
                }

                const string displayProperty = $"{nameof(StringPairDto.DisplayString)}";

                // Flagged rows are listed first. The star arm below tests `Powered` instead of
                // `ImportantSelect`, so the starred rows are the ones found by the lookup above.
                var text = await ShowSelectionPopup(stringPairs.OrderByDescending(x => x.Powered).ToList(),
                    displayProperty: displayProperty,
                    title: Gen.cleaningType_selectType,
                    selectFunc: x => (x.ImportantSelect, x.MinQt.ReplaceEmptyOrNullWith("0"), x.MaxQt) switch
                    {
                        _ when x.MinQt == x.MaxQt && x.MinQt != "∞" => $"{x} {Gen.packageType_cleanOnlyOneContainer}",
                        _ when x.Powered == true => $"{x} ⭐",
                        _ => x + MatterNoteAdditionalText(x.VyrobekKod, null,
                            null)
                    }
                );

                if (text is null) return;

                var (val1, val2) = ConvertPairToMt(text.VyrobekKod, text.UnNaz);

                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val1, val2));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// Reads P4 rows by "name" with the fixed code "BK" and sends the second converted value.
    /// </summary>
    [RelayCommand]
    private async Task CistZvlUstanProCist()
    {
        var version = _settings.CurrentZenrenexVersion;
        var param2 = "name";
        var containeringCode = "BK";
        await ReadP4(version, param2, containeringCode)
            .AndThen(lst => lst.Select(async data =>
            {
                if (data is [])
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                var lang = await _languageRepository.GetLangAsync();

                // Flagged rows come first, and within each group rows are ordered by `Value`.
                var dicts = (await ConvertP4Rows(data, lang))
                            .OrderByDescending(x => x.Powered)
                            .ThenBy(x => x.Value)
                            .ToList(); //need to convert a priori due to displaying selected text with UN

                long? text;

                if (param2 == "name")
                    text = await ShowSelectionPopup(dicts,
                        title: Gen.cleaningMethod_selectMethod,
                        displayProperty: $"{nameof(StringKeyValuePairDto.Value)}",
                        valuesAreNumbers: true,
                        selectFunc: x => displayNameAndPowered(x) +
                                         MatterNoteAdditionalText(x.Key, null, null));
                else
                    text = await ShowSelectionPopup(dicts,
                        title: Gen.cleaningMethod_selectMethod,
                        displayProperty: $"{nameof(StringKeyValuePairDto.Key)}",
                        valuesAreNumbers: true);

                if (text is null)
                    return;

                var (_, val2) = convertValue(text);

                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val2, null));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// Same flow as `KusPokProBal`, with "VV" as the default containering code.
    /// </summary>
    [RelayCommand]
    private async Task CistZkusTlakyAHmot(string? param)
    {
        var version = _settings.CurrentZenrenexVersion;
        var param2 = "name";
        var containeringCode = param ?? "VV";
        await ReadP4(version, param2, containeringCode)
            .AndThen(lst => lst.Select(async data =>
            {
                if (data is [])
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                var lang = await _languageRepository.GetLangAsync();

                var dicts = (await ConvertP4Rows(data, lang))
                            .OrderByDescending(x => x.Powered)
                            .ToList(); //need to convert a priori due to displaying selected text with UN

                long? text;

                if (param2 == "name")
                    text = await ShowSelectionPopup(dicts,
                        title: Gen.packageType_selectType,
                        displayProperty: $"{nameof(StringKeyValuePairDto.Value)}",
                        valuesAreNumbers: true,
                        selectFunc: x => displayNameAndPowered(x) +
                                         MatterNoteAdditionalText(x.Key, null, null));
                else
                    text = await ShowSelectionPopup(dicts,
                        title: Gen.packageType_selectType,
                        displayProperty: $"{nameof(StringKeyValuePairDto.Key)}",
                        valuesAreNumbers: true);

                // A null popup result returns before anything is sent.
                if (text is null) return;

                //need to convert a posteriori due to value search
                var (_, val2) = convertValue(text);

                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val2, null));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// Reads P3 rows with `param` ("CV" when null) and "01" and sends both converted values. Its
    /// note text is keyed by `VyrobekKod2`, while the other P3 commands use `VyrobekKod`.
    /// </summary>
    [RelayCommand]
    private async Task CistPokProPremCistClick(string? param)
    {
        var version = _settings.CurrentZenrenexVersion;
        string p3a = param ?? "CV";
        string p3b = "01";

        await ReadP3(version, p3a, p3b)
            .AndThen(data => data.Select(async d =>
            {
                if (!d.Any())
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                var stringPairs = await ConvertP3Rows(d, p3a, p3b);

                if (stringPairs is []) return;

                var priLNames = (await ConvertPRilToList(version)).Select(x => x.Item2.ToLower()).ToList();

                foreach (var p3DictView in stringPairs)
                {
                    var name = p3DictView.VyrobekKod as string;

                    // Blank or non-string codes are skipped, so their flags stay as converted.
                    if (string.IsNullOrWhiteSpace(name)) continue;

                    p3DictView.Powered = priLNames.Contains(name.ToLower());
                    p3DictView.PoweredMatterNote = priLNames.Contains(name.ToLower());
                }

                // This list is not sorted by the flags set above.
                var text = await ShowSelectionPopup(stringPairs,
                    title: Gen.cleaningPlace_selectType,
                    displayProperty: nameof(StringPairDto.DisplayString),
                    valuesAreNumbers: true,
                    selectFunc: x => x + MatterNoteAdditionalText(x.VyrobekKod2, null, null));

                if (text is null)
                    return;

                var (val1, val2) = ConvertPairToMt(text.VyrobekKod, text.UnNaz);

                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val1, val2));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// Reads S2 rows, labels each one with its `MinZaplMnozstvi` and the one-container text, and
    /// sends the first tuple element.
    /// </summary>
    [RelayCommand]
    private async Task CistZvlUstanOPremCist()
    {
        var version = _settings.CurrentZenrenexVersion;

        await ReadS2(version)
            .AndThen(lst => lst.Select(async list =>
            {
                if (list is [])
                {
                    await AlertsService.DisplayAlert(Gen.common_unableToSelectItem, Gen.common_allRowsNotFound);
                    return;
                }

                (long? val1, string, string)? text = await ShowSelectionPopup(list,
                    title: Gen.cleaningPlace_selectPlace,
                    displayProperty: nameof(S2RowDto.MinZaplMnozstvi),
                    selectFunc: _ => $"{_.MinZaplMnozstvi} {Gen.packageType_cleanOnlyOneContainer}"
                );

                // The first element is a `long?`, so the number sent can still be null even when a
                // row was chosen.
                if (text is not (var val1, _, _))
                    return;

                MessagingCenter.Send(this, MessengerTypes.MatterSelected, new MatterNumbersDto(val1, null));
                CloseWindowRequest();
            }));
    }

    /// <summary>
    /// `Items` is filled from `GetAdrs` with every search field null before the base initialization
    /// runs.
    /// </summary>
    public override async Task InitializeAsync()
    {
        Items = GetAdrs(new SearchParams(null, null, null, null, null)).ToObservableCollection();

        await base.InitializeAsync();
    }
}
