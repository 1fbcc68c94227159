// Stands in for the SmartLocalization plugin's SmartCultureInfo.
namespace SmartLocalization
{
	/// <summary>
	/// One supported culture: its code (e.g. "en-US") and English name (e.g. "English (United States)").
	/// </summary>
	public class SmartCultureInfo
	{
		public string languageCode;
		public string englishName;

		public SmartCultureInfo(string languageCode, string englishName)
		{
			this.languageCode = languageCode;
			this.englishName = englishName;
		}
	}
}
