using CommunityToolkit.Mvvm.ComponentModel;
using Data;
using TextCopy;
using RuntimeTemplater;

namespace Logic.ViewModels;

public partial class MainViewModel : BaseViewModel
{
    /// <summary>
    /// The generator turns each field into a public property with a capitalised first letter, such
    /// as ZenrenexTridaTip, which raises PropertyChanged only when the new value differs. Bindings must
    /// use that generated name, and the class must stay partial. The empty defaults mean readers
    /// get empty text rather than null before any value is set.
    /// </summary>
    [ObservableProperty] string zenrenexTridaTip = string.Empty;

    [ObservableProperty] string zenrenexTridaTitle = string.Empty;

    [ObservableProperty] string brineTroCislo = string.Empty;

    [ObservableProperty] string brineTroCisloTitle = string.Empty;

    [ObservableProperty] string zenrenexVynMnoz = string.Empty;

    [ObservableProperty] string zenrenexVynMnozTip = string.Empty;

    [ObservableProperty] string zenrenexVynMnozTitle = string.Empty;

    [ObservableProperty] string zenrenexVysoceRizNebVeci = string.Empty;

    [ObservableProperty] string zenrenexVysoceRizNebVeciTitle = string.Empty;

    [ObservableProperty] string zenrenexZvlastUstanTitle = string.Empty;

    [ObservableProperty] string zenrenexZvlastUstanValue = string.Empty;

    [ObservableProperty] string b19Desc = string.Empty;

    [ObservableProperty] string b19Image = string.Empty;

    [ObservableProperty] string b19Tip = string.Empty;

    /// <summary>
    /// This one is nullable, unlike its neighbours, so readers must handle null once it has been
    /// assigned.
    /// </summary>
    [ObservableProperty] string? cistKodovaniCist1 = string.Empty;

    [ObservableProperty] string cistKodovaniCist1Tip = string.Empty;

    /// <summary>
    /// It has the same nullable rule as CistKodovaniCist1.
    /// </summary>
    [ObservableProperty] string? cistKodovaniCist2 = string.Empty;

    [ObservableProperty] string cistKodovaniCist2Tip = string.Empty;

    [ObservableProperty] string cistKodovaniCistTitle = string.Empty;

    [ObservableProperty] string cistOxCistHintTitle = string.Empty;

    [ObservableProperty] string cistPokProPremCist = string.Empty;

    [ObservableProperty] string cistPokProPremCistTitle = string.Empty;

    [ObservableProperty] string cistPremistCistTitle = string.Empty;

    [ObservableProperty] string cistTypCistVoz = string.Empty;

    [ObservableProperty] string cistTypCistVozTip = string.Empty;

    [ObservableProperty] string cistTypCistVozTitle = string.Empty;

    [ObservableProperty] string cistZkusTlakyAHmotTitle = string.Empty;

    [ObservableProperty] string cistZvlUstanOPremCistTitle = string.Empty;

    [ObservableProperty] string cistZvlUstanOPremCistValue = string.Empty;

    [ObservableProperty] string cistZvlUstanProCistTitle = string.Empty;

    [ObservableProperty] string cistZvlUstanProCistValue = string.Empty;

    [ObservableProperty] string cisternyTitle = string.Empty;

    [ObservableProperty] string ergTooltipImage = string.Empty;

    [ObservableProperty] string genHeader = string.Empty;

    [ObservableProperty] string genImdgCodeTitle = string.Empty;

    [ObservableProperty] string genInfoDleChemZakTitle = string.Empty;
}
