// Stand-in for the localization package: key=value string tables in Languages/, the choice kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public enum LanguageCode
{
	EN,
	FR
}

public static class LocalizationSettings
{
	public static LanguageCode GetLanguageEnum(string code) => Enum.Parse<LanguageCode>(code);
}

public static class Language
{
	const string prefKey = "language";
	static Dictionary<LanguageCode, Dictionary<string, string>> tables = new Dictionary<LanguageCode, Dictionary<string, string>>();

	public static LanguageCode CurrentLanguage() => (LanguageCode)PlayerPrefs.GetInt(prefKey);

	public static void SwitchLanguage(string code) => PlayerPrefs.SetInt(prefKey, (int)LocalizationSettings.GetLanguageEnum(code));

	public static string CodeToEnglishName(LanguageCode code) => new CultureInfo(code.ToString()).EnglishName;

	/// <summary>
	/// The key itself when the current language has no such entry.
	/// </summary>
	public static string Get(string key) => Table(CurrentLanguage()).TryGetValue(key, out var text) ? text : key;

	static Dictionary<string, string> Table(LanguageCode code)
	{
		if (!tables.TryGetValue(code, out var table))
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Languages", code + ".txt");
			tables[code] = table = File.ReadLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
		}
		return table;
	}
}
