/*
 * Records a created value. It stores a copy of the given bytes and writes them as a data block
 * with a two-byte length prefix, and it writes no index record or XML of its own.
 */
using System;
using System.ComponentModel;
namespace SmartReg
{
	/// <summary>
	/// Summary description for AlteredNumberDataValueChange.
	/// </summary>
	public class ValueCreatedChange : ValueChange
	{
		/// <summary>
		/// Clones the array so that later edits by the caller do not change the record. A null
		/// array throws.
		/// </summary>
		public ValueCreatedChange(
			DateTime timeStamp, 
			string fullKeyName, 
			string valueName,
			ValueType type,
			byte[] oldvalue) : base(timeStamp, fullKeyName, valueName, type, (byte[]) oldvalue.Clone())
		{
		}

		public ValueCreatedChange(
			int dataOffset,
			int dataSize,
			DateTime timeStamp, 
			string fullKeyName, 
			string valueName,
			ValueType type) : base(dataOffset, dataSize, timeStamp, fullKeyName, valueName, type)
		{
		}

		public override byte[] BinaryData
		{
			get
			{
				int pos = 0;
				byte[] returnValue = new byte[extraData.Length + 2];
				// Writes a little-endian length: low byte first, then high byte. For example, 300
				// bytes give 44 and 1. The prefix holds lengths up to 65535.
				returnValue[pos++] = (byte) (extraData.Length % 256); // 0-255
				returnValue[pos++] = (byte) (extraData.Length / 256);
				extraData.CopyTo (returnValue, pos);
				return returnValue;
			}
		}

		public override string Description
		{
			get
			{
				return string.Format(
					"Numeric value \"{0}\" changed", ValueName);
			}
		}

		public override string Detail
		{
			get
			{
				// Detail gives the full key, the value name and its type on separate lines.
				return string.Format(
					"In the following key:\n\n{0}" + 
					"\n\nThe value \"{1}\" was changed.  [New Type: {2}]\n",
					KeyName, ValueName, Type);
			}
		}
	}
}
