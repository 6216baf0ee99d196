/*
 * Writes a key created by a .reg import as a data block with no index record. The block is a 0x1A
 * type byte, a 7-byte timestamp, then the key name and a zero byte.
 */
using System;
namespace SmartReg
{
	/// <summary>
	/// A key created by an import of a .reg file.
	/// </summary>
	public class NewKeyRecord : KeyCreatedChange
	{
		public NewKeyRecord(DateTime timeStamp, string fullKeyName) : base (timeStamp, fullKeyName)
		{
		}

		public NewKeyRecord(int dataOffset, int dataSize, DateTime timeStamp, string fullKeyName) : base (dataOffset, dataSize, timeStamp, fullKeyName)
		{
		}

		public override byte[] BinaryData
		{
			get
			{
				int pos = 0;
				// 1 type byte, 7 timestamp bytes and a final zero make the 8, plus one byte per
				// character. For example, "A\B" gives 12 bytes.
				byte[] returnValue = new byte[8 + (KeyName.Length + 1)];
				returnValue[pos++] = 0x1A;
				PutTimestamp(returnValue, ref pos, Timestamp);
				for(int i = 0; i < KeyName.Length; i++)
					returnValue[pos++] = (byte) KeyName[i];
				returnValue[pos++] = 0x00;
				return returnValue;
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
