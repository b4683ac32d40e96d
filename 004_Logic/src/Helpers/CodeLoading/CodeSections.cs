using DarkHelpers;

namespace Logic.Helpers.CodeLoading;

/// <summary>
/// Contains the definitions of Code Sections as found in the IMDG code. Supports the CodeSections used for loading IMDG code Excel file.
/// https://www.common-code.com/cSiteGlobal/Files/en/1_Products/1120_IMDG_Code/1120_Additional_Elements/fg_cs.htm
/// </summary>
public class CodeSections : DarkObservableObject
{
    /// <summary>
    /// Every main section the platform offers. Within this class it is used only to reset IsLoaded
    /// in Clear.
    /// </summary>
    private readonly List<CodeSection> _mainSections;

    private readonly List<CodeSection> _secondarySections;

    /// <summary>
    /// The current main selection, replaced whole by SelectMainSections and never merged.
    /// </summary>
    private readonly List<CodeSection> _selectedMainSections;

    private readonly List<CodeSection> _selectedSecondarySections;
    /// <summary>
    /// These flags mirror the selection lists for binding. UpdateIsSelected recomputes them, so
    /// setting one directly changes no list and is overwritten at the next selection change.
    /// </summary>
    private bool _isSelected_Main_Zenrenex;
    private bool _isSelected_Main_Chem;
    private bool _isSelected_Main_Distances;
    private bool _isSelected_Main_Imdg;
    private bool _isSelected_Secondary_Podm;
    private bool _isSelected_Secondary_Kus;
    private bool _isSelected_Secondary_Prepr;
    private bool _isSelected_Secondary_Cist;
    private bool _isSelected_Secondary_ZvlUstan;

    /// <summary>
    /// Základní informace o IMDG látce (kapitola 3.1, 3.3 a 3.4)
    /// </summary>
    public CodeSection Essentials { get; set; }

    /// <summary>
    /// Informace o ZENRENEX vlastnostech IMDG látky (kapitola 3.2)
    /// </summary>
    public CodeSection Main_Zenrenex { get; set; }

    /// <summary>
    /// Informace o fyzikálních vlastnostech IMDG látky (kapitola 3.2)
    /// </summary>
    public CodeSection Main_Chem { get; set; }

    /// <summary>
    /// Vzdálenosti od pracovníků, obyvatel nebo lodi pro svítící světlice, elektrické zapalovače a podobné nástroje podobného použití (kapitola 3.2)
    /// </summary>
    public CodeSection Main_Distances { get; set; }

    /// <summary>
    /// Informace ZENRENEX dostupné v IMDG kódu (kapitola 3.2)
    /// </summary>
    public CodeSection Main_Imdg { get; set; }

    /// <summary>
    /// Pokyny pro balení (kapitola 4.1)
    /// </summary>
    public CodeSection Secondary_Podm { get; set; }

    /// <summary>
    /// Pokyny pro kusové balení(kapitola 4.1)
    /// </summary>
    public CodeSection Secondary_Kus { get; set; }

    /// <summary>
    /// Předpisy pro balení(kapitola 4.1)
    /// </summary>
    public CodeSection Secondary_Prepr { get; set; }

    /// <summary>
    /// Vnější zásobníky (systémy pro zadržení)(kapitola 6.8)
    /// </summary>
    public CodeSection Secondary_Cist { get; set; }

    /// <summary>
    /// Zvláštní ustanovení pro vnitřní zásobníky (systémy pro zadržení)(kapitola 4.2)
    /// </summary>
    public CodeSection Secondary_ZvlUstan { get; set; }


    /// <summary>
    /// Informace o ZENRENEX vlastnostech IMDG látky (kapitola 3.2)
    /// </summary>
    public bool IsSelected_Main_Zenrenex
    {
        get => _isSelected_Main_Zenrenex;
        set => SetProperty(ref _isSelected_Main_Zenrenex, value);
    }

    /// <summary>
    /// Informace o fyzikálních vlastnostech IMDG látky (kapitola 3.2)
    /// </summary>
    public bool IsSelected_Main_Chem
    {
        get => _isSelected_Main_Chem;
        set => SetProperty(ref _isSelected_Main_Chem, value);
    }

    /// <summary>
    /// Vzdálenosti od pracovníků, obyvatel nebo lodi pro svítící světlice, elektrické zapalovače a podobné nástroje podobného použití (kapitola 3.2)
    /// </summary>
    public bool IsSelected_Main_Distances
    {
        get => _isSelected_Main_Distances;
        set => SetProperty(ref _isSelected_Main_Distances, value);
    }

    /// <summary>
    /// Informace ZENRENEX dostupné v IMDG kódu (kapitola 3.2)
    /// </summary>
    public bool IsSelected_Main_Imdg
    {
        get => _isSelected_Main_Imdg;
        set => SetProperty(ref _isSelected_Main_Imdg, value);
    }

    /// <summary>
    /// Pokyny pro balení (kapitola 4.1)
    /// </summary>
    public bool IsSelected_Secondary_Podm
    {
        get => _isSelected_Secondary_Podm;
        set => SetProperty(ref _isSelected_Secondary_Podm, value);
    }

    /// <summary>
    /// Pokyny pro kusové balení(kapitola 4.1)
    /// </summary>
    public bool IsSelected_Secondary_Kus
    {
        get => _isSelected_Secondary_Kus;
        set => SetProperty(ref _isSelected_Secondary_Kus, value);
    }

    /// <summary>
    /// Předpisy pro balení(kapitola 4.1)
    /// </summary>
    public bool IsSelected_Secondary_Prepr
    {
        get => _isSelected_Secondary_Prepr;
        set => SetProperty(ref _isSelected_Secondary_Prepr, value);
    }

    /// <summary>
    /// Vnější zásobníky (systémy pro zadržení)(kapitola 6.8)
    /// </summary>
    public bool IsSelected_Secondary_Cist
    {
        get => _isSelected_Secondary_Cist;
        set => SetProperty(ref _isSelected_Secondary_Cist, value);
    }

    /// <summary>
    /// Zvláštní ustanovení pro vnitřní zásobníky (systémy pro zadržení)(kapitola 4.2)
    /// </summary>
    public bool IsSelected_Secondary_ZvlUstan
    {
        get => _isSelected_Secondary_ZvlUstan;
        set => SetProperty(ref _isSelected_Secondary_ZvlUstan, value);
    }

    /// <summary>
    /// Main constructor defining the CodeSections contained by IMDG code.
    /// </summary>
    public CodeSections(IPlatformCodeSections platformSections)
    {
        // The section objects must exist before the platform provider runs, because it returns
        // these same instances.
        Essentials = new CodeSection(CodeSectionKey.Essentials);
        Main_Zenrenex = new CodeSection(CodeSectionKey.Main_Zenrenex);
        Main_Chem = new CodeSection(CodeSectionKey.Main_Chem);
        Main_Distances = new CodeSection(CodeSectionKey.Main_Distances);
        Main_Imdg = new CodeSection(CodeSectionKey.Main_Imdg);
        Secondary_Podm = new CodeSection(CodeSectionKey.Secondary_Podm);
        Secondary_Kus = new CodeSection(CodeSectionKey.Secondary_Kus);
        Secondary_Prepr = new CodeSection(CodeSectionKey.Secondary_Prepr);
        Secondary_Cist = new CodeSection(CodeSectionKey.Secondary_Cist);
        Secondary_ZvlUstan = new CodeSection(CodeSectionKey.Secondary_ZvlUstan);

        // The platform decides which sections count as main or secondary. Each array is copied
        // into a new list, so later changes do not touch the returned arrays.
        var mainSections = platformSections.GetMainSections(this);
        _mainSections = new List<CodeSection>(mainSections);

        var secondarySections = platformSections.GetSecondarySections(this);
        _secondarySections = new List<CodeSection>(secondarySections);

        var selectedMainSections = platformSections.GetDefaultSelectedMainSections(this);
        _selectedMainSections = new List<CodeSection>(selectedMainSections);

        var selectedSecondarySections = platformSections.GetDefaultSelectedSecondarySections(this);
        _selectedSecondarySections = new List<CodeSection>(selectedSecondarySections);

        // Brings the flags in line with the platform's default selection.
        UpdateIsSelected();
    }

    public List<CodeSection> GetSelectedSections()
    {
        // Essentials always comes first and is always included. Main and secondary picks are
        // appended without removing duplicates.
        var list = new List<CodeSection>() { Essentials };
        list.AddRange(_selectedMainSections);
        list.AddRange(_selectedSecondarySections);

        return list;
    }

    /// <summary>
    /// Replaces the main selection. Nothing checks that the given sections belong to the main
    /// group, and a null array throws from AddRange.
    /// </summary>
    public void SelectMainSections(CodeSection[] selectedSections)
    {
        _selectedMainSections.Clear();
        _selectedMainSections.AddRange(selectedSections);
        UpdateIsSelected();
    }

    public void SelectSecondarySections(CodeSection[] selectedSections)
    {
        _selectedSecondarySections.Clear();
        _selectedSecondarySections.AddRange(selectedSections);
        UpdateIsSelected();
    }

    /// <summary>
    /// Must run after every change to the selection lists, because the flags are updated nowhere
    /// else.
    /// </summary>
    private void UpdateIsSelected()
    {
        IsSelected_Main_Zenrenex = IsSectionSelected(Main_Zenrenex);
        IsSelected_Main_Chem = IsSectionSelected(Main_Chem);
        IsSelected_Main_Distances = IsSectionSelected(Main_Distances);
        IsSelected_Main_Imdg = IsSectionSelected(Main_Imdg);
        IsSelected_Secondary_Podm = IsSectionSelected(Secondary_Podm);
        IsSelected_Secondary_Kus = IsSectionSelected(Secondary_Kus);
        IsSelected_Secondary_Prepr = IsSectionSelected(Secondary_Prepr);
        IsSelected_Secondary_Cist = IsSectionSelected(Secondary_Cist);
        IsSelected_Secondary_ZvlUstan = IsSectionSelected(Secondary_ZvlUstan);
    }

    /// <summary>
    /// A section counts as selected in either list. On mobile every section is main, so
    /// secondary-named sections are flagged through the main list.
    /// </summary>
    private bool IsSectionSelected(CodeSection section)
    {
        return _selectedMainSections.Contains(section) || _selectedSecondarySections.Contains(section);
    }

    /// <summary>
    /// Resets loaded state only; selection and IsEnabled are kept. Essentials belongs to neither
    /// list, so it is reset on its own.
    /// </summary>
    public void Clear()
    {
        Essentials.IsLoaded = false;
        _mainSections.ForEach(a => { a.IsLoaded = false; });
        _secondarySections.ForEach(a => { a.IsLoaded = false; });
    }
}
