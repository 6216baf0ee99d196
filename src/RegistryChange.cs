using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
namespace SmartReg
{
	/// <summary>
	/// Summary description for Change.
	/// </summary>
	public abstract partial class RegistryChange
	{
		public delegate void ValueChangeHandler(object change, ValueEventArgs changedKey);
		public event ValueChangeHandler ValueChanged;

		private ValueChangeHandler valueChangeCallback;

		public delegate void KeyChangeEventHandler(object change, ValueEventArgs changedKey);
		public event KeyChangeEventHandler KeyChanged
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

		private KeyChangeEventHandler keyChangeCallback;

		public DateTime Timestamp;
		public string KeyName;

		protected byte[] extraData;

		protected readonly int dataOffset;
		protected readonly int dataSize;

		protected int DataLength;
		protected long DataFileOffset;
		
		/// <summary>
		/// Specifies whether the ExtraData field in this change is a part
		/// of the Change itself, or whether the data only exists in
		/// the binary data file and must be fetched.
		/// </summary>
		protected bool ExtraDataLoaded;
	
		/// <summary>
		/// Gets the XML representation for this change.  This is used when
		/// committing entries to ChangeLog.xml
		/// </summary>
		public abstract string XML
		{
			get;
		}

		/// <summary>
		/// Gets the binary representation for this change.
		/// </summary>
		public abstract byte[] BinaryIndex
		{
			get;
		}

		/// <summary>
		/// Gets the binary representation of the contents of this change.
		/// </summary>
		public abstract byte[] BinaryData
		{
			get;
		}

		/// <summary>
		/// Gets the key short name
		/// </summary>
		public string KeyShortName
		{
			get
			{
				string name = KeyName;
				string[] frags = name.Split('\\');
				return frags[frags.Length - 1];
			}
		}

		/// <summary>
		/// All three log files sit in the directory of the executing assembly.
		/// </summary>
		protected string Filename
		{
			get
			{
				string codebase = Assembly.GetExecutingAssembly().GetName().CodeBase;
				string basepath = Path.GetDirectoryName(codebase);
				return Path.Combine(basepath, "ChangeLog.xml");
			}
		}

		protected string BinaryIndexFile
		{
			get
			{
				string codebase = Assembly.GetExecutingAssembly().GetName().CodeBase;
				string basepath = Path.GetDirectoryName(codebase);
				return Path.Combine(basepath, MessageTable.Messages[MessageTable.ChangeLogIndexFileIndex]);
			}
		}

		protected string BinaryDataFile
		{
			get
			{
				string codebase = Assembly.GetExecutingAssembly().GetName().CodeBase;
				string basepath = Path.GetDirectoryName(codebase);
				return Path.Combine(basepath, MessageTable.Messages[MessageTable.ChangeLogDataFileIndex]);
			}
		}

		protected void RaiseOnValueChangeEvent (RegistryKey modifiedKey)
		{
			if (ValueChanged != null)
				ValueChanged (this, new ValueEventArgs(modifiedKey));
		}

		/// <summary>
		/// OpenOrCreate makes an empty file if none exists, so a missing file reports 0.
		/// </summary>
		protected long GetFileSize(string fileName)
		{
			FileStream fs = new FileStream(
				fileName,
				FileMode.OpenOrCreate);
			long returnVal = fs.Length;
			fs.Close();
			return returnVal;
		}
		
		/// <summary>
		/// Layout after the type byte: 4-byte offset slot, 4-byte length slot, 7-byte timestamp,
		/// then the key name at one byte per char plus a zero terminator. This is 15 bytes plus the
		/// name.
		/// </summary>
		protected void WriteCommonValues(byte[] buffer, ref int pos)
		{
			// Put in IDX position for later reference
			byte[] temp = BitConverter.GetBytes(DataFileOffset);

			// IDX file offset
			temp.CopyTo(buffer, pos);
			pos += 4;

			// IDX file length
			if (DataLength > 0)
				BitConverter.GetBytes(DataLength).CopyTo(buffer, pos);
			pos += 4;

			// Timestamp
			PutTimestamp(buffer, ref pos, Timestamp);

			// SubKey
			for(int i = 0; i < KeyName.Length; i++)
				buffer[pos++] = (byte) KeyName[i];
			buffer[pos++] = 0;
		}

		protected void PutTimestamp(byte[] buffer, ref int pos, DateTime timestamp)
		{
			BitConverter.GetBytes((short) timestamp.Year).CopyTo(buffer, pos);
			pos += 2;
			buffer[pos++] = (byte) timestamp.Month;
			buffer[pos++] = (byte) timestamp.Day;
			buffer[pos++] = (byte) timestamp.Hour;
			buffer[pos++] = (byte) timestamp.Minute;
			buffer[pos++] = (byte) timestamp.Second;
		}

		/// <summary>
		/// Appends one line per change and never rewrites earlier entries.
		/// </summary>
		public void WriteXML()
		{
			StreamWriter writer = new StreamWriter(Filename, true);
			writer.WriteLine(XML);
			writer.Close();
		}

		/// <summary>
		/// Two lowercase hex digits per byte, for example 0x0A becomes "0a".
		/// </summary>
		protected string FormattedData(byte[] data)
		{
			StringBuilder s = new StringBuilder(data.Length * 2);
			foreach (byte b in data)
			{
				string hex = b.ToString("x");
				if (hex.Length == 1)
					hex = "0" + hex;
				s.Append(hex);
			}
			return s.ToString();
		}

		public virtual string Detail
		{
			get
			{
				return Description;
			}
		}

		/// <summary>
		/// Gets the short name of an arbitrary key, given the full key name.
		/// </summary>
		/// <param name="fullKeyName"></param>
		protected string GetSubkeyName(string fullKeyName)
		{
			string[] frags = fullKeyName.Split('\\');
			return frags[frags.Length - 1];
		}

		/// <summary>
		/// Gets a block of bytes from the binary data file
		/// </summary>
		/// <param name="pos">Start position in file</param>
		/// <param name="size">Number of bytes to read.</param>
		protected byte[] ReadDataBlock(int pos, int size)
		{
			string codebase = Assembly.GetExecutingAssembly().GetName().CodeBase;
			string basepath = Path.GetDirectoryName(codebase);
			string dataFile = Path.Combine(basepath, MessageTable.Messages[MessageTable.ChangeLogDataFileIndex]);
			FileStream fs = new FileStream(dataFile, FileMode.Open);
			byte[] buffer = new byte[size];
			fs.Seek(pos, SeekOrigin.Begin);
			fs.Read(buffer, 0, size);
			fs.Close();
			return buffer;
		}

		/// <summary>
		/// Undoes this change.
		/// </summary>
		/// <returns>Whether or not the undo was successful.</returns>
		public abstract bool Undo(RegistryHelper rootKey, bool promptUser, bool flushKey);

		public abstract bool Redo(RegistryHelper rootKey, bool promptUser, bool flushKey);

		/// <summary>
		/// Gets the short status description for how changed the
		/// registry key entry is. So for example, if this registry
		/// entry was deleted by a change, then this property would
		/// return something along the lines of "Key Deleted".
		/// </summary>
		public abstract string Description
		{
			get;
		}
	}
}
