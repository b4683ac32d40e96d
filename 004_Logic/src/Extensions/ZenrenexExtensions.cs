/*
 * Picks a Zenrenex name column for a language and decrypts it with a cryptor. This works for both
 * the decryptable wrapper and the stored data model. Other helpers choose between the RID and
 * standard P fields by rule type, and step cyclically through an observable collection.
 */
using System.Collections.ObjectModel;
using Logic.Config;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Services.Abstractions;

namespace Logic.Extensions;

public static class ZenrenexExtensions
{
    public static async Task<string> GetFullNameByLangAsync(this DecryptableZenrenex matter, ICryptor cryptor, LanguageCode lang)
    {
        // Runs the lookup and decryption on a thread-pool thread. An unsupported language then
        // shows up as the ArgumentException when the task is awaited.
        return await Task.Run(() => matter.GetFullNameByLang(cryptor, lang));
    }
    
    public static string GetFullNameByLang(this DecryptableZenrenex matter, ICryptor cryptor, LanguageCode lang)
    {
        return matter.GetDecryptableNameByLang(lang).GetDecryptedValue(cryptor);
    }

    /// <summary>
    /// Six languages are mapped, and any other code throws. A new LanguageCode value therefore
    /// needs a branch here and in the data-model overload below.
    /// </summary>
    public static DecryptableText GetDecryptableNameByLang(this DecryptableZenrenex matter, LanguageCode lang)
    {
        return lang switch
        {
            LanguageCode.CZ => matter.DecryptableCz,
            LanguageCode.EN => matter.DecryptableEn,
            LanguageCode.SK => matter.DecryptableSk,
            LanguageCode.DE => matter.DecryptableDe,
            LanguageCode.PL => matter.DecryptablePl,
            LanguageCode.FR => matter.DecryptableFr,
            _ => throw new ArgumentException($"{lang} is not a supported language")
        };
    }
    
    /// <summary>
    /// Same language mapping as for DecryptableZenrenex, but passes the stored column string straight to
    /// the cryptor.
    /// </summary>
    public static string GetFullNameByLang(this Data.Models.Zenrenex matter, ICryptor cryptor, LanguageCode lang)
    {
        string fullName;
        switch (lang)
        {
            case LanguageCode.CZ:
                fullName = matter.Cz;
                break;
            case LanguageCode.EN:
                fullName = matter.En;
                break;
            case LanguageCode.SK:
                fullName = matter.Sk;
                break;
            case LanguageCode.DE:
                fullName = matter.De;
                break;
            case LanguageCode.PL:
                fullName = matter.Pl;
                break;
            case LanguageCode.FR:
                fullName = matter.Fr;
                break;
            default:
                throw new ArgumentException($"{lang} is not a supported language");
        }
        
        // Decrypt is reached only after a language matched, because an unsupported one throws
        // first.
        return cryptor.Decrypt(fullName);
    }
    
    /// <summary>
    /// Returns the item before currentItem and wraps from first to last, so in [a, b, c] the item
    /// before a is c. An item that is not in the collection gives default. IndexOf finds the first
    /// match, so with duplicates the first one decides the position.
    /// </summary>
    public static T PreviousItem<T>(this ObservableCollection<T> collection, T currentItem)
    {
        var index = collection.IndexOf(currentItem);
        if (index == -1)
            return default;
        if (index == 0)
            return collection[^1];
        return collection[index - 1];
    }
    
    /// <summary>
    /// Works like PreviousItem in the other direction, so in [a, b, c] the item after c is a.
    /// </summary>
    public static T NextItem<T>(this ObservableCollection<T> collection, T currentItem)
    {
        var index = collection.IndexOf(currentItem);
        if (index == -1)
            return default;
        if (index == collection.Count - 1)
            return collection[0];
        return collection[index + 1];
    }

    public static string GetP13(this DecryptableZenrenex matter, RuleType ruleType)
    {
        // The RID rule type picks the rid column and any other rule picks the standard one. The
        // '!' only silences nullability warnings, so a null column is still returned as null.
        // GetP16 through GetP20 follow the same pattern.
        return ruleType.Type == RuleNum.RID ? matter.P13rid! : matter.P13!;
    }
    
    public static string GetP16(this DecryptableZenrenex matter, RuleType ruleType)
    {
        return ruleType.Type == RuleNum.RID ? matter.P16rid! : matter.P16!;
    }
    
    public static string GetP17(this DecryptableZenrenex matter, RuleType ruleType)
    {
        return ruleType.Type == RuleNum.RID ? matter.P17rid! : matter.P17!;
    }
    
    public static string GetP18(this DecryptableZenrenex matter, RuleType ruleType)
    {
        return ruleType.Type == RuleNum.RID ? matter.P18rid! : matter.P18!;
    }
    
    public static string GetP19(this DecryptableZenrenex matter, RuleType ruleType)
    {
        return ruleType.Type == RuleNum.RID ? matter.P19rid! : matter.P19!;
    }
    
    public static string GetP20(this DecryptableZenrenex matter, RuleType ruleType)
    {
        return ruleType.Type == RuleNum.RID ? matter.P20rid! : matter.P20!;
    }
    
    /// <summary>
    /// Gives the same result as GetFullNameByLang on the decryptable wrapper.
    /// </summary>
    public static string GetDecryptedValue(this DecryptableZenrenex matter, ICryptor cryptor, LanguageCode lang)
    {
        return matter.GetDecryptableNameByLang(lang).GetDecryptedValue(cryptor);
    }
}
