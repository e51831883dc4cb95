// Stand-in for NGUI (Localization): the language the game selects; the game's own LocalizeManager holds the texts.
public static class Localization
{
	public static string language;
}
