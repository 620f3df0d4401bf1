/*
 * Holds the class's shared static language state: the selected language name, a settings key, a
 * list of language objects and fourteen language-name constants.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class string_localized
{
    /// <summary>
    /// Starts as null because it has no initializer.
    /// </summary>
    public static string language_selected;
    private static string SETTING_LANGUAGE = "SETTING_LANGUAGE";
    /// <summary>
    /// Also null until something assigns a list.
    /// </summary>
    public static List<language_obj> LIST_LANGUAGE_OBJ;

    /// <summary>
    /// Each value is a full English name spelled like a UnityEngine.SystemLanguage member, such as
    /// ChineseSimplified, rather than an ISO code.
    /// </summary>
    private const string EN = "English";
    private const string RU = "Russian";
    private const string PO = "Portuguese";
    private const string VN = "Vietnamese";
    private const string TR = "Turkish";
    private const string DE = "German";
    private const string FR = "French";
    private const string ES = "Spanish";
    private const string KR = "Korean";
    private const string JP = "Japanese";
    private const string CN = "ChineseSimplified";
    private const string TW = "ChineseTraditional";
    private const string IT = "Italian";
    private const string ID = "Indonesian";
}
