/*
 * Represents a paste of a whole key tree. It reuses KeyPastedChange's lists, XML and descriptions
 * but returns no binary index or data, in place of the parent's 0x04 records.
 */
using System;
namespace SmartReg
{
	/// <summary>
	/// Summary description for PasteKeyChange.
	/// </summary>
	public class KeyTreePasteChange : KeyPastedChange
	{
		public KeyTreePasteChange (
			DateTime timeStamp, 
			string fullKeyName, 
			ChangeList newValues, 
			ChangeList newKeys) : base(timeStamp, fullKeyName, newValues, newKeys)
		{
		}

		public KeyTreePasteChange (int dataOffset, int dataSize, DateTime timeStamp, string fullKeyName, ChangeList newValues, ChangeList newKeys) : base (dataOffset, dataSize, timeStamp, fullKeyName, newValues, newKeys)
		{
		}

		public override byte[] BinaryData
		{
			get
			{
				return null;
			}
		}

		public override byte[] BinaryIndex
		{
			get
			{
				return null;
			}
		}
	}
}
