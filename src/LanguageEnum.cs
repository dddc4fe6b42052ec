/// <summary>
/// The word languages, with the values WordSettings saves as LangID.
/// </summary>
public enum LanguageEnum
{
	Swedish = 0,
	US,
	NL,
	DK,
	NO
}
