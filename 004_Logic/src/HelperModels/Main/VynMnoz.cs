namespace Logic.HelperModels.Main;

/// <summary>
/// An excepted quantity code (E0-E5) with its largest net quantity per inner and per outer
/// packaging; -1 means not applicable.
/// </summary>
public class VynMnoz
{
    public enum VynMnozNum
    {
        E0,
        E1,
        E2,
        E3,
        E4,
        E5,
    }

    public VynMnozNum Code { get; set; }
    public int VnitrniObal { get; set; }
    public int VnejsiObal { get; set; }
}
