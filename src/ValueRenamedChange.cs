/*
 * Records a renamed value with a copy of its bytes. It writes no binary data or index record and
 * keeps ValueChange's descriptions and empty XML.
 */
using System;
namespace SmartReg
{
	/// <summary>
	/// Summary description for AlteredArrayOfDataValueChange.
	/// </summary>
	public class ValueRenamedChange : ValueChange
	{		
		/// <summary>
		/// Clones the bytes before passing them on, so a null array throws here.
		/// </summary>
		public ValueRenamedChange(DateTime timeStamp, string fullKeyName, string valueName, ValueType type, byte[] oldvalue) : 
			base(timeStamp, fullKeyName, valueName, type, (byte[]) oldvalue.Clone())
		{
		}

		public ValueRenamedChange (int dataOffset, int dataSize, DateTime timeStamp, string fullKeyName, string valueName, ValueType type) : 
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
