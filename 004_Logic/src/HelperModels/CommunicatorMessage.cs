/*
 * Carries one communicator message: its link type, version, language, text and an importance flag,
 * all set through the constructor. ToString shows only the type in brackets followed by the text,
 * which suits log lines.
 */
using System;
using Logic.Helpers;

namespace Logic.HelperModels;

[Serializable]
public class CommunicatorMessage
{
    /// <summary>
    /// Typ zprávy - jaký browserMethod bude použit
    /// </summary>
    public BrowserLinkType Type { get; set; }
    public string Text { get; set; }
    public LanguageCode Lang { get; set; }
    public ZenrenexVersion Version { get; set; }
    public bool Important { get; set; }

    /// <summary>
    /// The important parameter defaults to false, so callers may leave it out.
    /// </summary>
    public CommunicatorMessage(BrowserLinkType type, ZenrenexVersion version, LanguageCode lang, string text, bool important = false)
    {
        Type = type;
        Version = version;
        Lang = lang;
        Text = text;
        Important = important;
    }

    public override string ToString() => $"[{Type}] {Text}";
}
