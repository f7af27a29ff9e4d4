// Small working replacement for SmartLocalization: reads the game's language files
// (Resources/Localization/<code>.txt beside the build, one "key=text" a line) and raises
// OnChangeLanguage when the language changes.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager
	{
		internal static LanguageManager instance;
		public static LanguageManager Instance => instance ??= new LanguageManager();

		public event ChangeLanguageEventHandler OnChangeLanguage;
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public void ChangeLanguage(string languageCode)
		{
			texts.Clear();
			foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", languageCode + ".txt")))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
			OnChangeLanguage?.Invoke(this);
		}

		public string GetTextValue(string key) => texts.TryGetValue(key, out var text) ? text : null;
	}
}
