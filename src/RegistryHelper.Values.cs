namespace SmartReg
{
	using System;
	using System.IO;
	using System.Text;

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
			HiveKeys = new Keys();
			HiveKeys.Add(classesRoot);
			HiveKeys.Add(currentUser);
			HiveKeys.Add(localMachine);
			HiveKeys.Add(users);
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
				foreach (RegistryKey hive in HiveKeys)
					hive.WriteTo(writer);
			}
		}
	}
}
