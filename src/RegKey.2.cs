namespace SmartReg
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Reflection;
	using System.Text;
	using System.Windows.Forms;

	// The rest of RegistryHelper: the four hive keys, value import and whole-registry export.
	public partial class RegistryHelper
	{
		/// <summary>
		/// First line of an exported .reg file; the import skips it.
		/// </summary>
		public const string ExportHeader = "Windows Registry Editor Version 5.00";

		public RegistryHelper(RegistryKey classesRoot, RegistryKey currentUser, RegistryKey localMachine, RegistryKey users)
		{
			ClassesRootKey = classesRoot;
			CurrentUserKey = currentUser;
			LocalMachineKey = localMachine;
			UsersKey = users;
			defaultKey = new Keys();
			defaultKey.Add(classesRoot);
			defaultKey.Add(currentUser);
			defaultKey.Add(localMachine);
			defaultKey.Add(users);
		}

		public RegistryKey GetSpecialKey(RegistryHive hive)
		{
			switch (hive)
			{
				case RegistryHive.HKCR:
					return ClassesRootKey;
				case RegistryHive.HKCU:
					return CurrentUserKey;
				case RegistryHive.HKLM:
					return LocalMachineKey;
				default:
					return UsersKey;
			}
		}

		/// <summary>
		/// Writes one value of a .reg file ("string", dword:, hex:, hex(2):, hex(7):) to the open
		/// key, recording a new value or a changed one in valueChanges.
		/// </summary>
		internal void AddValueToKey(string valueName, string valueText, RegistryKey key, ChangeList valueChanges)
		{
			ValueType type;
			byte[] data;
			valueText = valueText.Trim();
			if (valueText.StartsWith("\"") && valueText.EndsWith("\"") && valueText.Length > 1)
			{
				type = ValueType.String;
				string text = valueText.Substring(1, valueText.Length - 2).Replace("\\\"", "\"").Replace("\\\\", "\\");
				data = Encoding.Unicode.GetBytes(text + "\0");
			}
			else if (valueText.StartsWith("dword:"))
			{
				type = ValueType.DWord;
				data = BitConverter.GetBytes(ParseHexValue(valueText.Substring(6)));
			}
			else if (valueText.StartsWith("hex"))
			{
				int colon = valueText.IndexOf(':');
				if (colon < 0)
					return;
				type = valueText.StartsWith("hex(") ? (ValueType)ParseHexValue(valueText.Substring(4, valueText.IndexOf(')') - 4)) : ValueType.Binary;
				string hex = valueText.Substring(colon + 1).Replace(" ", "").TrimEnd(',');
				data = hex.Length == 0 ? new byte[0] : ParseHexValues(hex);
			}
			else
				return;

			RegistryValue existing = null;
			foreach (RegistryValue value in key.Values)
			{
				if (string.Compare(value.IsDefault ? "" : value.ValueName, valueName, true) == 0)
					existing = value;
			}
			if (existing == null)
				valueChanges.Add(new ValueDataChange(DateTime.Now, key.NameIncludingRoot, valueName, type, data));
			else if (existing.Type != type || Convert.ToBase64String(existing.Data) != Convert.ToBase64String(data))
				valueChanges.Add(new ValueUpdatedChange(DateTime.Now, key.NameIncludingRoot, valueName, type, existing.Data, data));
			else
				return;
			key.SaveValue(new RegistryValue(valueName, key.NameIncludingRoot, type, data));
		}

		/// <summary>
		/// Writes the whole registry, hive by hive, to a .reg file.
		/// </summary>
		public void Export(string fileName)
		{
			using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.Unicode))
			{
				writer.NewLine = "\r\n";
				writer.WriteLine(ExportHeader);
				foreach (RegistryKey hive in defaultKey)
					hive.WriteTo(writer);
			}
		}
	}

	public partial class RegistryEntry
	{
		public RegistryEntry(RegistryKey key)
		{
			Hive = key.Hive;
			Path = key.SubPath;
		}

		public RegistryEntry(RegistryHive hive, string path)
		{
			Hive = hive;
			Path = path;
		}

		public override string ToString()
		{
			return RegistryKey.HiveName(Hive) + "\\" + Path;
		}

		/// <summary>
		/// Favourites sort by their full name, without case.
		/// </summary>
		public int CompareTo(object obj)
		{
			return string.Compare(ToString(), obj.ToString(), true);
		}
	}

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
			return text.Length == 0 ? fallback : text;
		}

		public void Load()
		{
			ShowBothPanes = Read("ShowBothPanes", ShowBothPanes.ToString()) == bool.TrueString;
			ShowNavInfo = Read("ShowNavInfo", ShowNavInfo.ToString()) == bool.TrueString;
			ShowValueHeadings = Read("ShowValueHeadings", ShowValueHeadings.ToString()) == bool.TrueString;
			TextSize = Read("TextSize", TextSize);
			DWordListBase = Read("DWordListBase", DWordListBase);
			DWordBase = Read("DWordBase", DWordBase);
			LastKeyViewed = Read("LastKeyViewed", LastKeyViewed);
			Favourites.Clear();
			foreach (string line in Read("Favourites", "").Split('\n'))
			{
				int pos = line.IndexOf('\\');
				if (pos > 0)
					Favourites.Add(new RegistryEntry((RegistryHive)Enum.Parse(typeof(RegistryHive), line.Substring(0, pos)), line.Substring(pos + 1)));
			}
		}

		public void Save()
		{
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

	/// <summary>
	/// Message boxes, the version text and the trial count.
	/// </summary>
	public static class AppHelper
	{
		public delegate DialogResult MessageHandler(string text, string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);

		/// <summary>
		/// Shows the message; tests put their own answer here.
		/// </summary>
		public static MessageHandler Prompt = MessageBox.Show;

		public static DialogResult ShowMessage(string text)
		{
			return ShowMessage(text, MessageTable.Messages[MessageTable.AppNameIndex]);
		}

		public static DialogResult ShowMessage(string text, string caption)
		{
			return ShowMessage(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons,
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return Prompt(text, caption, buttons, icon, defaultButton);
		}

		/// <summary>
		/// Major.minor of the assembly version, for example "2.1".
		/// </summary>
		public static string GetVersionText()
		{
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			return version.Major + "." + version.Minor;
		}

		/// <summary>
		/// Days left of the trial, from the trial record.
		/// </summary>
		public static int GetRemainingCount()
		{
			return MainForm.TrialDays - MainForm.GetDaysRemaining();
		}
	}
}
