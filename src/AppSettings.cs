/*
 * Holds the program's options in fields whose starting values serve as defaults, and keeps them as
 * string values under one HKCU key through the RegistryKey helpers. Load replaces each field from
 * the registry but keeps the field as it is when the stored text is empty. Save creates the key
 * first and then writes every field, booleans as their ToString text and favourites as one line
 * each.
 */
namespace SmartReg
{
	using System;
	using System.Text;

	/// <summary>
	/// The program's settings, kept as string values in the registry.
	/// </summary>
	public class AppSettings
	{
		public const string SettingsPath = "Software\\SmartReg";

		public bool ShowBothPanes = true;
		public bool ShowNavInfo = true;
		public bool ShowValueHeadings = true;
		public string TextSize = "Medium";
		public string DWordListBase = "Hexadecimal";
		public string DWordBase = "Hexadecimal";
		public string LastKeyViewed = "";
		/// <summary>
		/// RegistryEntry items, sorted.
		/// </summary>
		public System.Collections.Generic.List<RegistryEntry> Favourites = new System.Collections.Generic.List<RegistryEntry>();

		private static string Read(string name, string fallback)
		{
			string text = RegistryKey.GetStringValue(RegistryHive.HKCU, SettingsPath, name);
			// An empty result gives fallback, so a value stored as empty text reads back as the
			// field's current value.
			return text.Length == 0 ? fallback : text;
		}

		public void Load()
		{
			// The comparison with bool.TrueString is ordinal, so "True" gives true and any other
			// stored text, such as "true", gives false.
			ShowBothPanes = Read("ShowBothPanes", ShowBothPanes.ToString()) == bool.TrueString;
			ShowNavInfo = Read("ShowNavInfo", ShowNavInfo.ToString()) == bool.TrueString;
			ShowValueHeadings = Read("ShowValueHeadings", ShowValueHeadings.ToString()) == bool.TrueString;
			TextSize = Read("TextSize", TextSize);
			DWordListBase = Read("DWordListBase", DWordListBase);
			DWordBase = Read("DWordBase", DWordBase);
			LastKeyViewed = Read("LastKeyViewed", LastKeyViewed);
			Favourites.Clear();
			// Each line is expected as hive name, backslash, path. The empty item after Save's
			// final newline, and any line beginning with a backslash, fail pos > 0 and are
			// skipped. For "HKLM\Software\X", pos is 4, so the hive is "HKLM" and the path is
			// "Software\X".
			foreach (string line in Read("Favourites", "").Split('\n'))
			{
				int pos = line.IndexOf('\\');
				if (pos > 0)
					Favourites.Add(new RegistryEntry((RegistryHive)Enum.Parse(typeof(RegistryHive), line.Substring(0, pos)), line.Substring(pos + 1)));
			}
		}

		public void Save()
		{
			// The settings key is created under an opened HKCU root before the writes below, which
			// all go to SettingsPath.
			RegistryKey root = new RegistryKey(RegistryHive.HKCU, "", "");
			root.Open();
			root.CreateKey(SettingsPath);
			root.Close();
			Write("ShowBothPanes", ShowBothPanes.ToString());
			Write("ShowNavInfo", ShowNavInfo.ToString());
			Write("ShowValueHeadings", ShowValueHeadings.ToString());
			Write("TextSize", TextSize);
			Write("DWordListBase", DWordListBase);
			Write("DWordBase", DWordBase);
			Write("LastKeyViewed", LastKeyViewed);
			// Each favourite's ToString text is ended by '\n', the separator Load splits on.
			StringBuilder favourites = new StringBuilder();
			foreach (RegistryEntry favourite in Favourites)
				favourites.Append(favourite.ToString()).Append('\n');
			Write("Favourites", favourites.ToString());
		}

		private static void Write(string name, string text)
		{
			RegistryKey.SaveStringValue(RegistryHive.HKCU, SettingsPath, name, text);
		}
	}
}
