/// <summary>
/// Second half of string_localized: the texts the game shows (English) and the language entry type.
/// </summary>
public partial class string_localized
{
    public static string day()
    {
        return "day";
    }

    public static string today_s_gift()
    {
        return "today's gift";
    }

    public static string thank_you()
    {
        return "thank you";
    }

    public static string successful()
    {
        return "successful";
    }
}

/// <summary>
/// One entry of LIST_LANGUAGE_OBJ (the list is declared, nothing fills or reads it yet).
/// </summary>
[System.Serializable]
public class language_obj
{
}
