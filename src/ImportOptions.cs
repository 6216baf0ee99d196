using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
namespace SmartReg
{
	public class ImportOptions
	{
		public delegate void ChangeHandler(
			object change, 
			ValueEventArgs changedKey);
		public event ChangeHandler ChangeOccurred;

		private ChangeHandler changeCallback;

		public delegate void KeyChangeHandler(object change, ValueEventArgs changedKey);
		public event KeyChangeHandler KeyChangeOccurred
		{
			add 
			{ 
				keyChangeCallback += value;
			}
			remove 
			{ 
				keyChangeCallback -= value;
			}
		}

		private KeyChangeHandler keyChangeCallback;

		public readonly ChangeList Entries = null;

		/// <summary>
		/// Constructs a new ImportOptions object.
		/// </summary>
		/// <param name="rootKey">The root key to track changes for.</param>
		public ImportOptions(RegistryHelper rootKey)
		{
			Database = rootKey;
			Entries = new ChangeList (rootKey);
		}

		/// <summary>
		/// Any unrecognised type name falls back to DWord.
		/// </summary>
		private ValueType ParseValueType(string type)
		{
			switch(type)
			{
				case "String":
					return ValueType.String;
				case "ExpandString":
					return ValueType.ExpandString;
				case "Binary":
					return ValueType.Binary;
				case "DWord":
					return ValueType.DWord;
				case "MultiString":
					return ValueType.MultiString;
				default:
					return ValueType.DWord;
			}
		}

		/// <summary>
		/// Converts a hex string to a byte array.
		/// </summary>
		private byte[] HexToBytes(string hexData)
		{
			byte[] ready = new byte[hexData.Length / 2];
			int index = 0;
			for(int offset = 0; offset < hexData.Length; offset += 2)
			{
				ready[index++] = (byte) RegistryHelper.ParseHexValue(
					hexData.Substring(offset, 2));
			}
			return ready;
		}

		/// <summary>
		/// Reads the 7-byte layout written by PutTimestamp: 2-byte year, then month, day, hour,
		/// minute, second. Fractions of a second are not kept.
		/// </summary>
		public static DateTime GetTimestamp(byte[] buffer, ref int pos)
		{
			DateTime ok = new DateTime(
				BitConverter.ToInt16(buffer, pos),
				buffer[pos + 2], 
				buffer[pos + 3], 
				buffer[pos + 4], 
				buffer[pos + 5], 
				buffer[pos + 6]);
			pos += 7;
			return ok;
		}

		/// <summary>
		/// One byte per char up to a zero byte. The terminator is consumed so pos lands on the next
		/// field. A buffer with no zero byte runs off the end and throws.
		/// </summary>
		public static string GetStringFromBuffer(byte[] buffer, ref int pos)
		{
			StringBuilder builder = new StringBuilder();
			while(buffer[pos] > 0)
				builder.Append((char) buffer[pos++]);
			pos++;
			return builder.ToString();
		}

		/// <summary>
		/// This method returns a block of data from the file specified.
		/// </summary>
		private byte[] ReadFileBlock(string filename, int pos, int size)
		{
			FileStream fs = new FileStream(filename, FileMode.Open);
			byte[] buffer = new byte[size];
			fs.Seek(pos, SeekOrigin.Begin);
			fs.Read(buffer, 0, size);
			fs.Close();
			return buffer;
		}

		/// <summary>
		/// This method raises the KeyChangeOccurred event.
		/// </summary>
		/// <param name="change">The change being applied/reverted.</param>
		/// <param name="changedKey">The key that is changed.</param>
		private void RaiseKeyChange(object change, ValueEventArgs changedKey)
		{
			if (keyChangeCallback != null)
				keyChangeCallback (this, changedKey);
		}

		public static RegistryHelper Database;
	}
}
