/*
 * Picks a MatterStatus from a Zenrenex and a RuleType. The rule type chooses which flag pair
 * counts: the Zenrenex pair for ZENRENEX, the Rid pair for RID, and neither for any other type.
 * Within a pair Denied outranks Not; after that Ryba gives Fish, and otherwise the result is Ok.
 */
using System;
using System.Globalization;
using Data.Models;
using Logic.Config;
using Logic.HelperModels.Enums;

namespace Pellato.Wpf.Converters;

//prevede Zenrenex na MatterStatus
public class ZenrenexToMatterStatusConverter : OneWayMultiConverterBase
{
    public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Needs exactly two values, an Zenrenex first and a RuleType second. Anything else, including
        // unset binding values, throws.
        if (values is null || values.Length != 2 || values[0] is not Zenrenex zenrenex || values[1] is not RuleType ruleType)
        {
            throw new NotSupportedException($"Values are not the correct types or are null. Correct types are value 1:{typeof(Zenrenex)}, value 2:{typeof(RuleType)}");
        }

        switch (ruleType.Type)
        {
            case RuleNum.ZENRENEX:
                if (zenrenex.ZenrenexDenied)
                {
                    return MatterStatus.Denied;
                }

                if (zenrenex.ZenrenexNot)
                {
                    return MatterStatus.Not;
                }

                break;
            case RuleNum.RID:
                if (zenrenex.RidDenied)
                {
                    return MatterStatus.Denied;
                }

                if (zenrenex.RidNot)
                {
                    return MatterStatus.Not;
                }

                break;
        }

        // Example: rule RID with RidNot and Ryba both set returns Not before reaching here, while
        // rule ZENRENEX with only RidDenied set lets Ryba decide between Fish and Ok.
        if (zenrenex.Ryba)
        {
            return MatterStatus.Fish;
        }

        return MatterStatus.Ok;
    }
}
