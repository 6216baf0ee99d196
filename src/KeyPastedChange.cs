/*
 * Records a key created by a paste. It keeps the pasted value and key lists and writes type 0x04
 * records that end with a 0x0F trailer byte. It keeps the base class's XML and undo, and has its
 * own descriptions.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
namespace SmartReg
{
	/// <summary>
	/// Summary description for KeyCreationChange.
	/// </summary>
	public class KeyPastedChange : KeyCreatedChange
	{		
		/// <summary>
		/// Stored as given; Reload passes null for both lists.
		/// </summary>
		public readonly ChangeList PastedValues;
		
		public readonly ChangeList PastedKeys;

		public KeyPastedChange(System.DateTime timeStamp, string fullKeyName, ChangeList newValues, ChangeList newKeys) : base (timeStamp, fullKeyName)
		{
			PastedValues = newValues;
			PastedKeys = newKeys;
		}

		public KeyPastedChange (int dataOffset, int dataSize, System.DateTime timeStamp, string fullKeyName, ChangeList newValues, ChangeList newKeys) : base (dataOffset, dataSize, timeStamp, fullKeyName)
		{
			PastedValues = newValues;
			PastedKeys = newKeys;
		}
		
		public override string XML
		{
			get
			{
				return base.XML;
			}
		}

		public override byte[] BinaryData
		{
			get
			{
				int pos = 0;
				byte[] returnValue = new byte[16 + (KeyName.Length + 1) + 1];
				returnValue[pos++] = 0x04;
				WriteCommonValues(returnValue, ref pos);
				// After WriteCommonValues, pos already points at the last byte, so the trailer
				// fills it without advancing.
				returnValue[pos] = 0x0F;
				return returnValue;
			}
		}

		public override byte[] BinaryIndex
		{
			get
			{
				// 1 byte = Content Type (in this case, always Key Type Header)
				
				int pos = 0;
				// The same 16-byte header plus the name and its zero, followed by one trailer
				// byte.
				byte[] returnValue = new byte[16 + (KeyName.Length + 1) + 1];
				returnValue[pos++] = 0x04;
				WriteCommonValues(returnValue, ref pos);
				returnValue[pos++] = 0x0F;

				return returnValue;
			}
		}

		public override string Description
		{
			get
			{
				return "Key created";
			}
		}

		public override string Detail
		{
			get
			{
				return "Key pasted";
			}
		}
	}
}
