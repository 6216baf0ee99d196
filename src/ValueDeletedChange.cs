/*
 * Records a deleted value with a copy of its old bytes, for the history list. It writes no binary
 * data or index record, and it keeps ValueChange's text and empty XML.
 */
using System;
namespace SmartReg
{
	/// <summary>
	/// Summary description for AlteredTextDataValueChange.
	/// </summary>
	public class ValueDeletedChange : ValueChange
	{
		/// <summary>
		/// Clones the old bytes before passing them on. A null array throws.
		/// </summary>
		public ValueDeletedChange(DateTime timeStamp, string fullKeyName, string valueName, ValueType type, byte[] oldvalue) : 
			base(timeStamp, fullKeyName, valueName, type, (byte[]) oldvalue.Clone())
		{
		}

		public ValueDeletedChange (int dataOffset, int dataSize, DateTime timeStamp, string fullKeyName, string valueName, ValueType type) : 
			base(dataOffset, dataSize, timeStamp, fullKeyName, valueName, type)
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
