/*
 * Holds string state on the main view model's partial class, with no methods. The
 * CommunityToolkit.Mvvm source generator turns each [ObservableProperty] field into a public
 * property. That property raises property-change notifications, so views bound to it refresh
 * whenever it is assigned a different string.
 */
using DarkHelpers;
using System.Data;
using System.Net.Http.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data.DataSets;
using FluentResults;
using Logic.DataTable.RowIds.Matter;
using Logic.Dialogs;
using Logic.Helpers;
using Logic.Models;
using Logic.Models.Prepravky;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using RuntimeTemplater;
using TextCopy;
using static Logic.DataTable.RowIds.Ciselnik.CiselnikenumRows;

namespace Logic.ViewModels;

public partial class MainViewModel : BaseViewModel
{
    /// <summary>
    /// The generated property drops the leading underscore and capitalises the next letter, so
    /// _podmZakazSpolNakl becomes PodmZakazSpolNakl. Because nothing here initialises the field, it
    /// stays null until assigned.
    /// </summary>
    [ObservableProperty] private string _podmZakazSpolNakl;
    [ObservableProperty] private string _podmZvlUstan;
    [ObservableProperty] private string _preprBkKontejneryTitle;
    [ObservableProperty] private string _preprFlexibilniKontejner;
    [ObservableProperty] private string _preprFlexibilniKontejnerTip;
    [ObservableProperty] private string _preprFlexibilniKontejnerTitle;
    /// <summary>
    /// Fields sharing a stem, such as _preprKontejnerSPlachtou with its Tip and Title forms, are
    /// separate properties, and each raises its own notification.
    /// </summary>
    [ObservableProperty] private string _preprKontejnerSPlachtou;
    [ObservableProperty] private string _preprKontejnerSPlachtouTip;
    [ObservableProperty] private string _preprKontejnerSPlachtouTitle;
    [ObservableProperty] private string _preprUzavrenyKontejner;
    [ObservableProperty] private string _preprUzavrenyKontejnerTip;
    [ObservableProperty] private string _preprUzavrenyKontejnerTitle;
    [ObservableProperty] private string _preprVolLozLatekTitle;
    [ObservableProperty] private string _preprVozidlaAKontejneryTitle;
    [ObservableProperty] private string _preprZvlUstanProLatkyVolLozTitle;
    [ObservableProperty] private string _preprZvlUstanProLatkyVolLozValue;
    [ObservableProperty] private string _unikHtmlContent;
    [ObservableProperty] private string _zvlUstCistTitle;
    [ObservableProperty] private string _zvlUstNaklVyklManTitle;
    [ObservableProperty] private string _zvlUstNaklVyklManValue;
    [ObservableProperty] private string _zvlUstObalyTitle;
    [ObservableProperty] private string _zvlUstObecneTitle;
    [ObservableProperty] private string _zvlUstPremCistTitle;
    [ObservableProperty] private string _zvlUstPreprKusTitle;
    [ObservableProperty] private string _zvlUstProvozTitle;
    [ObservableProperty] private string _zvlUstVolLozTitle;
    /// <summary>
    /// Setting a generated property to an equal string raises no notification.
    /// </summary>
    [ObservableProperty] private string _zvlastUstanProTitle;
}
