namespace SmartReg
{	
	using System;
	using System.IO;

	/// <summary>
	/// Registry helpers for the CE platform.
	/// </summary>
	public partial class RegistryHelper
	{
		public Keys HiveKeys;
		public RegistryKey ClassesRootKey;
		public RegistryKey CurrentUserKey;
		public RegistryKey LocalMachineKey;
		public RegistryKey UsersKey;

		/// <summary>
		/// Looks up a registry key by its complete name, starting with
		/// the abbreviated name of the root key.
		/// </summary>
		/// <param name="nameIncludingRoot">Name of the key including its root.</param>
		/// <returns>The key found.</returns>
		public RegistryKey GetKey (string nameIncludingRoot)
		{
			// Get the root name (everything before the 1st slash)
			int pos = nameIncludingRoot.IndexOf ('\\');
			// A name with no backslash makes pos -1, and Substring then throws.
			string root = nameIncludingRoot.Substring (0, pos);
			RegistryKey key = null;

			// Only the abbreviated root names are accepted here; any other root leaves key null,
			// and the walk below then fails.
			switch (root)
			{
				case "HKCR":
					key = GetSpecialKey (RegistryHive.HKCR);
					break;
				case "HKCU":
					key = GetSpecialKey (RegistryHive.HKCU);
					break;
				case "HKLM":
					key = GetSpecialKey (RegistryHive.HKLM);
					break;
				case "HKU":
					key = GetSpecialKey (RegistryHive.HKU);
					break;
			}

			// Now walk down the tree to get the desired key
			string remainder = nameIncludingRoot.Substring (pos + 1);
			string[] keyNames = remainder.Split ('\\');
			for( int i = 0; i < keyNames.Length; i++ )
			{
				// Subkeys are loaded lazily, only when a name is missing from the cached list.
				if (!key.SubKeys.Contains( keyNames[i] ) )
					key.LoadSubKeys ();
				// A name that is still not found after loading is skipped, so the walk returns the
				// deepest key that does exist.
				if ( key.SubKeys.Contains (keyNames[i]) )
					key = key.SubKeys[keyNames[i]];
			}

			return (key);
		}
		// read an entire file into one of our encapsulated keys
		internal void ImportRegistryFile (string filePath, ChangeTracker tracker, ref ChangeList newKeys, ref ChangeList valueChanges)
		{
			using (StreamReader theFile = new StreamReader (filePath))
			{
				string line ;
				RegistryKey currentKey = null, parentKey = null;
				string lastValueName = "", partValue = "";
				bool manyLines = false;

				while ((line = theFile.ReadLine()) != null)
				{
					line = line.Trim();
					// A value continued onto the next line with a trailing backslash is collected
					// here and written only once its last line arrives.
					if (manyLines)
					{
						if (line.EndsWith ("\\"))
						{
							partValue += line.Substring (0, line.Length - 1);
							manyLines = true;
						} else
						{
							partValue += line;
							manyLines = false;

							currentKey.Open ();
							AddValueToKey (lastValueName, partValue, currentKey, valueChanges);
							currentKey.Flush ();
							currentKey.Close ();
						}
					} else if (line.StartsWith ("[") && line.EndsWith ("]"))
					{
						// Open a new key
						string fullname = line.Substring (1, line.Length - 2);
						string[] names = fullname.Split ("\\".ToCharArray ());
						string rootName = names[0], lastName ="", remainder="", parentPath="", parentName="";
						if (names.Length > 1)
							lastName = names[names.Length - 1];
						// For a root with no path, remainder stays empty.
						if (rootName != fullname)
							remainder = fullname.Remove (0, rootName.Length+1);
						if (remainder.IndexOf ("\\") > -1)
						{
							parentPath = remainder.Substring (0, remainder.LastIndexOf ("\\") );
							parentName = names[names.Length - 2];
						}
						parentKey = null;
						parentKey = new RegistryKey(GetRoot(rootName), parentName, parentPath);
						currentKey = new RegistryKey(GetRoot(rootName), lastName, remainder, parentKey);
						// A missing key is created under its parent and recorded in newKeys; a key
						// that already exists is not recorded.
						if (!currentKey.Exists)
						{
							currentKey.Parent.Open ();
							currentKey.SaveTree ();
							currentKey.Parent.Flush ();
							currentKey.Parent.Close ();
							// add it to the list of new keys
							newKeys.Add (new NewKeyRecord (DateTime.Now, currentKey.NameIncludingRoot));
						}
						// Existing values are loaded so that AddValueToKey can compare against
						// them.
						currentKey.LoadValues ();
					} else if ((line.StartsWith ("\"") || line.StartsWith ("@=")) && line.Length > 1)
					{
						// The default value is written @=, without quotes around its name.
						if (line.StartsWith ("@="))
							line = "\"@\"" + line.Substring (1);
						int pos = line.IndexOf ("\"", 1);
						if (pos > -1)
						{
							lastValueName = line.Substring (1, pos - 1);
							// The name @ stands for the default value, which is stored under an
							// empty name.
							if (lastValueName == "@")
								lastValueName = "";
							int eqPos = line.IndexOf ("=", pos);
							// When there is no '=', eqPos is -1, and the whole line is kept as the
							// value.
							partValue = line.Remove (0,eqPos+1);
							if (line.EndsWith ("\\"))
							{
								partValue = partValue.Substring (0, partValue.Length - 1);
								manyLines = true;
							} else
							{
								currentKey.Open ();
								AddValueToKey (lastValueName, partValue, currentKey, valueChanges);
								currentKey.Flush ();
								currentKey.Close ();
							}
						}
					}
				}
			}
		}

		private RegistryHive GetRoot(string name)
		{
			switch (name)
			{
				case "HKEY_CLASSES_ROOT":
					return RegistryHive.HKCR;
				case "HKEY_CURRENT_USER":
					return RegistryHive.HKCU;
				case "HKEY_LOCAL_MACHINE":
					return RegistryHive.HKLM;
				case "HKEY_USERS":
					return RegistryHive.HKU;
			}
			// Any root name that is not recognised falls back to HKCR.
			return RegistryHive.HKCR;
		}

		#region Static helpers
		/// <summary>
		/// Parses a string of hex values into an array of bytes.
		/// </summary>
		/// <param name="hexString">a string of hex values like ff,ff,23,54,6e</param>
		/// <returns>the array of byte values</returns>
		public static byte[] ParseHexValues (string hexString)
		{
			// split the value by commas: ff,ff,32,54
			string[] hexValues=hexString.Split (",".ToCharArray());
			byte[] bytes = new byte[hexValues.Length];
			// parse each one
			for (int i = 0; i < hexValues.Length ; i++)
			{
				// Each part is cast to byte, so a part over ff keeps only its low 8 bits.
				bytes[i] = (byte)ParseHexValue (hexValues[i]);
			}
			return bytes;
		}

		/// <summary>
		/// Converts/parses one or more hex values into an uint value.
		/// </summary>
		/// <param name="hexString">a string of hex values</param>
		/// <returns>the parsed integer</returns>
		/// <exception cref="InvalidHexException">thrown if a character wasn't in (0-9a-fA-F)
		/// </exception>
		public static uint ParseHexValue (string hexString)
		{
			string hex = "0123456789abcdef";

			uint multiplier = 1, theNum = 0;
			string s = hexString.ToLower ();
			// The string is read from its last digit, with the place value growing by 16 each
			// step. For example, "1f" gives 15 + 1*16 = 31.
			for (int i = s.Length-1; i >= 0; i--)
			{
				// get the digit value
				int digit = hex.IndexOf(s.Substring(i,1));
				if (digit == -1)
					throw new InvalidHexException();
				theNum += ((uint)digit) * multiplier;
				// More than eight digits overflow uint without raising an error.
				multiplier *= 16;
			}
			return theNum;
		}
		/// <summary>
		/// Parses a string representation of a binary value into an integer.
		/// </summary>
		/// <param name="binaryString">value to parse</param>
		/// <returns>the integer representation</returns>
		public static uint ParseBinaryValue (string binaryString)
		{
			string hex = "01";
			uint multiplier = 1, theNum = 0;
			for (int i = binaryString.Length -1; i >= 0; i--)
			{
				// Any character other than 0 or 1 gives -1, which becomes uint.MaxValue and is
				// added in without an error.
				uint digit = (uint)(hex.IndexOf (binaryString.Substring (i,1)));
				theNum += digit * multiplier;
				multiplier *= 2;
			}
			return theNum;
		}
		#endregion
		public static AppSettings KeyCacheStore = null;
	}
    public class InvalidHexException : Exception { }
}
