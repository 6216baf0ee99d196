using System;

namespace SmartReg
{
	/// <summary>
	/// Contains serialization information specific to value changes,
	/// including value data type, and the extra data block.
	/// </summary>
	public partial class ValueChange : RegistryChange
	{
		/// <summary>
		/// The value name for this change.
		/// </summary>
		protected readonly string ValueName;
		
		/// <summary>
		/// The value type for this change.
		/// </summary>
		protected readonly ValueType Type;

		public override string XML
		{			
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Two-byte length prefix, low byte first, then the data. For example, 300 bytes gives
		/// 0x2C, 0x01.
		/// </summary>
		public override byte[] BinaryData
		{
			get
			{
				int pos = 0;
				byte[] returnValue = new byte[extraData.Length + 2];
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
				return string.Format("Value \"{0}:\" changed", ValueName);
			}
		}

		public override string Detail
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Loads the extra data block from the binary data file.
		/// </summary>
		protected void LoadExtraData()
		{
			// The prefix is read as an unsigned 16-bit value, as BinaryData writes it.
			byte[] buffer = ReadDataBlock(dataOffset, dataSize);
			extraData = new byte[BitConverter.ToUInt16(buffer, 0)];
			Array.Copy(buffer, 2, extraData, 0, extraData.Length);
			ExtraDataLoaded = true;
		}
	}
}
