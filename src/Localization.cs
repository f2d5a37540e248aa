// The language the menu chose: "English" or "Portugese".
public static class Localization
{
    public static string currentLanguage = "English";

    public static void ChangeLanguage(string language)
    {
        currentLanguage = language;
    }
}
