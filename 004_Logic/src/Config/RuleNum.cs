/*
 * Rule set identifiers with explicit values from 0 to 2.
 */
namespace Logic.Config;

public enum RuleNum
{
    ZENRENEX = 0,
    RID = 1,
    ADNR = 2
}
