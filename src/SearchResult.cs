using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;

namespace SmartReg
{
	public enum SearchMatch
	{
		KeyName,
		ValueName,
		ValueData
	}

	/// <summary>
	/// One match of a search: the key, and the value when a value name or data matched. The fields
	/// are readonly, so they can only be set inside this class.
	/// </summary>
	public class SearchResult
	{
		public readonly SearchMatch Match;
		public readonly RegistryKey Key;
		public readonly RegistryValue Value;

		public SearchResult(SearchMatch match, RegistryKey key, RegistryValue value)
		{
			Match = match;
			Key = key;
			Value = value;
		}
	}	
}
