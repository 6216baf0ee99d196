/*
 * Records a value whose data was rewritten, built on ValueUpdatedChange's old and new data. It
 * drops the parent's two-block data record and writes neither binary data nor an index record.
 */
using System;
namespace SmartReg
{
	/// <summary>
	/// Summary description for AlteredMultistringDataValueChange.
	/// </summary>
	public class ValueRewriteChange : ValueUpdatedChange
	{
		/// <summary>
		/// Hands both the old and the new bytes to ValueUpdatedChange.
		/// </summary>
		public ValueRewriteChange(
			DateTime timeStamp, 
			string fullKeyName, 
			string valueName,
			ValueType valType,
			byte[] oldData,
			byte[] newData) : base(timeStamp, fullKeyName, valueName, valType, oldData, newData)
		{
		}

		/// <summary>
		/// Built from an index entry, so both blocks stay in the data file at the given offset and
		/// size.
		/// </summary>
		public ValueRewriteChange(
			int dataOffset, 
			int dataSize, 
			DateTime timeStamp, 
			string fullKeyName, 
			string valueName,
			ValueType valType) : base(dataOffset, dataSize, timeStamp, fullKeyName, valueName, valType)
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
