/*
 * Records an array value that was created. It uses ValueDataChange's storage of the bytes and
 * writes the same length-prefixed data block, with no XML or index record, and it has its own
 * descriptions.
 */
using System;
namespace SmartReg
{
	/// <summary>
	/// Summary description for NewArrayOfTextValueCreation.
	/// </summary>
	public class ValueDataAddedChange : ValueDataChange
	{
		/// <summary>
		/// The array is passed on as is; the ValueDataChange constructor makes the copy.
		/// </summary>
		public ValueDataAddedChange(
			DateTime timeStamp, 
			string fullKeyName, 
			string valueName,
			ValueType type,
			byte[] oldvalue) : base(timeStamp, fullKeyName, valueName, type, oldvalue)
	{
		}

		/// <summary>
		/// Built from an index entry, so the bytes stay in the data file until they are loaded.
		/// </summary>
		public ValueDataAddedChange(
			int dataOffset,
			int dataSize,
			DateTime timeStamp, 
			string fullKeyName, 
			string valueName,
			ValueType type) : base(dataOffset, dataSize, timeStamp, fullKeyName, valueName, type)
		{
		}

		public override string XML
		{
			get
			{
				return string.Empty;
			}
		}

		public override byte[] BinaryData
		{
			get
			{
				int pos = 0;
				byte[] returnValue = new byte[extraData.Length + 2];
				// Two-byte little-endian length, then the bytes. For example, 10 bytes give a
				// prefix of 10 and 0.
				returnValue[pos++] = (byte) (extraData.Length % 256); // 0-255
				returnValue[pos++] = (byte) (extraData.Length / 256);
				extraData.CopyTo (returnValue, pos);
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

		public override string Description
		{
			get
			{
				return string.Format(
					"Array value \"{0}\" created", ValueName);
			}
		}

		public override string Detail
		{
			get
			{
				return string.Format(
					"In the following key:\n\n{0}" + 
					"\n\nThe value \"{1}\" was created.  [New Type: {2}]\n",
					KeyName, ValueName, Type);
			}
		}
	}
}
