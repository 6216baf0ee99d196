/*
 * Holds a registry location as hive plus path, taken from a key or given directly, and prints it
 * as hive name, backslash, path.
 */
namespace SmartReg
{
	using System;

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
			// Any object is compared by its ToString text, so "HKLM\a" and "hklm\A" compare equal.
			return string.Compare(ToString(), obj.ToString(), true);
		}
	}
}
