/*
 * Shared main form and language; IsDE needs lang set, while Get returns an empty string without
 * it.
 */
namespace ObdeVik
{
    public static class Main
    {
		public const string LPUBLICKEY = "PUBLIC-KEY";
		public static FMain ui;
		public static Language lang;

		public static bool IsDE => lang.CurrentLanguage == Language.CountryCode.DE;
		public static string Get(Language.Label label)
		{
			if(lang != null)
				return lang.Get(label);
			return "";
		}
	}
}
