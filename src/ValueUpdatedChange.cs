using System;
using System.ComponentModel;
namespace SmartReg
{
	/// <summary>
	/// Summary description for AlteredExpandableDataValueChange.
	/// </summary>
	public partial class ValueUpdatedChange : RegistryChange
	{
		/// <summary>
		/// The name of the string value.
		/// </summary>
		protected readonly string ValueName;
		
		/// <summary>
		/// The type of the string value.
		/// </summary>
		protected readonly ValueType Type;

		/// <summary>
		/// The pre-changed value.
		/// </summary>
		protected byte[] OldData;
		
		/// <summary>
		/// The post-changed value.
		/// </summary>
		protected byte[] NewData;
		
		public override string XML
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Two length-prefixed blocks, old then new. For example, 3 old and 5 new bytes gives 12
		/// bytes, with the new length at offset 5 and its data at offset 7.
		/// </summary>
		public override byte[] BinaryData
		{
			get
			{
				int pos = 0;
				byte[] returnValue = new byte[OldData.Length + 2 + NewData.Length + 2];
				returnValue[pos++] = (byte) (OldData.Length % 256); // 0-255
				returnValue[pos++] = (byte) (OldData.Length / 256);
				OldData.CopyTo (returnValue, pos);
				pos += OldData.Length;
				returnValue[pos++] = (byte) (NewData.Length % 256); // 0-255
				returnValue[pos++] = (byte) (NewData.Length / 256);
				NewData.CopyTo (returnValue, pos);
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
					"Expandable string: \"{0}:\"", ValueName);
			}
		}

		public override string Detail
		{
			get
			{
				return string.Format
					(
					"Expandable string value \"{0}\" changed",
					ValueName
					);
			}
		}

		/// <summary>
		/// Loads the old and new data blocks from the binary data file.
		/// </summary>
		protected void LoadExtraData()
		{
			byte[] buffer = ReadDataBlock(dataOffset, dataSize);
			// Each length is read unsigned, as BinaryData writes it.
			OldData = new byte[BitConverter.ToUInt16(buffer, 0)];
			Array.Copy(buffer, 2, OldData, 0, OldData.Length);
			// The second prefix starts right after the old block, which is why 2 and 4 are added
			// to the old length.
			NewData = new byte[BitConverter.ToUInt16(buffer, 2 + OldData.Length)];
			Array.Copy(buffer, 4 + OldData.Length, NewData, 0, NewData.Length);
			ExtraDataLoaded = true;
		}
	}
}
