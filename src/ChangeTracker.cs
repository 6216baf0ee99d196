using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
namespace SmartReg
{
	public class ChangeTracker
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
		/// Constructs a new ChangeTracker object.
		/// </summary>
		/// <param name="rootKey">The root key to track changes for.</param>
		public ChangeTracker(RegistryHelper rootKey)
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
				keyChangeCallback (change, changedKey);
		}

		public static RegistryHelper Database;

		/// <summary>
		/// Changes undone, through Undo or the history list, and not redone since.
		/// </summary>
		private readonly System.Collections.ArrayList undone = new System.Collections.ArrayList();

		/// <summary>
		/// The undone changes that Redo can apply again, newest last; a new change empties it.
		/// </summary>
		private readonly System.Collections.ArrayList redoable = new System.Collections.ArrayList();

		/// <summary>
		/// The tracker's own undo and redo of the newest change.
		/// </summary>
		public ChangeTracker Editor
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// The newest change that is not undone; undo/redo records are not changes of their own.
		/// </summary>
		public RegistryChange NewestChange
		{
			get
			{
				for (int i = Entries.Count - 1; i >= 0; i--)
				{
					RegistryChange change = (RegistryChange) Entries[i];
					if (!(change is UndoOfUndo) && !undone.Contains(change))
						return change;
				}
				return null;
			}
		}

		public bool CanRedo
		{
			get
			{
				return redoable.Count > 0;
			}
		}

		/// <summary>
		/// Records a new change; what was undone before it can no longer be redone.
		/// </summary>
		public void Add(RegistryChange change)
		{
			Hook(change);
			redoable.Clear();
			Record(change);
		}

		private RegistryChange Hook(RegistryChange change)
		{
			change.KeyChanged += new RegistryChange.KeyChangeEventHandler(RaiseKeyChange);
			return change;
		}

		/// <summary>
		/// Keeps the change in the list and writes it to the log files.
		/// </summary>
		private void Record(RegistryChange change)
		{
			Reload();
			Entries.Add(change);
			if (change.XML.Length > 0)
				change.WriteXML();
			change.WriteBinary();
			knownLength = IndexLength;
			RaiseChange(change);
		}

		private void RaiseChange(RegistryChange change)
		{
			if (ChangeOccurred != null)
				ChangeOccurred(change, null);
		}

		public bool Undo()
		{
			RegistryChange change = NewestChange;
			if (change == null || !change.Undo(Database, true, true))
				return false;
			Log(new UndoOfUndo(DateTime.Now, change.KeyName, change));
			return true;
		}

		public bool Redo()
		{
			if (redoable.Count == 0)
				return false;
			RegistryChange change = (RegistryChange) redoable[redoable.Count - 1];
			if (!change.Redo(Database, true, true))
				return false;
			Log(new UndoOfRedo(DateTime.Now, change.KeyName, change));
			return true;
		}

		/// <summary>
		/// Records an undo or redo, made here or in the history list, so that Undo and Redo
		/// follow it.
		/// </summary>
		public void Log(UndoOfUndo entry)
		{
			Mark(entry, entry.Change);
			Record(Hook(entry));
		}

		private void Mark(UndoOfUndo entry, RegistryChange change)
		{
			undone.Remove(change);
			redoable.Remove(change);
			if (!(entry is UndoOfRedo) && change != null)
			{
				undone.Add(change);
				redoable.Add(change);
			}
		}

		/// <summary>
		/// The change that an undo or redo record read back from the log was made to: the newest
		/// change of its key not yet undone, or its newest undone one for a redo. The log does not
		/// name it, and value changes are not in it.
		/// </summary>
		private RegistryChange Target(UndoOfUndo entry)
		{
			for (int i = Entries.Count - 1; i >= 0; i--)
			{
				RegistryChange change = (RegistryChange) Entries[i];
				if (!(change is UndoOfUndo) && change.KeyName == entry.KeyName && undone.Contains(change) == (entry is UndoOfRedo))
					return change;
			}
			return null;
		}

		/// <summary>
		/// How much of the binary index file Entries already holds.
		/// </summary>
		private long knownLength = 0;

		private static string IndexFile
		{
			get
			{
				string basepath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
				return Path.Combine(basepath, MessageTable.Messages[MessageTable.ChangeLogIndexFileIndex]);
			}
		}

		private static long IndexLength
		{
			get
			{
				return File.Exists(IndexFile) ? new FileInfo(IndexFile).Length : 0;
			}
		}

		/// <summary>
		/// Adds the index records written since the last look, by earlier runs, and marks what
		/// their undo and redo records undid and redid.
		/// </summary>
		public void Reload()
		{
			long length = IndexLength;
			if (length <= knownLength)
				return;
			byte[] buffer = ReadFileBlock(IndexFile, (int) knownLength, (int) (length - knownLength));
			knownLength = length;
			int pos = 0;
			while (pos < buffer.Length)
			{
				byte type = buffer[pos++];
				int offset = BitConverter.ToInt32(buffer, pos);
				int size = BitConverter.ToInt32(buffer, pos + 4);
				pos += 8;
				DateTime timestamp = GetTimestamp(buffer, ref pos);
				string keyName = GetStringFromBuffer(buffer, ref pos);
				RegistryChange change;
				switch (type)
				{
					case 0x00:
						change = new KeyDeletedChange(offset, size, timestamp, keyName);
						break;
					case 0x04:
						change = new KeyPastedChange(offset, size, timestamp, keyName, null, null);
						break;
					case 0x05:
						change = new UndoOfUndo(offset, size, timestamp, keyName);
						break;
					case 0x06:
						change = new UndoOfRedo(offset, size, timestamp, keyName);
						break;
					default:
						change = new KeyCreatedChange(offset, size, timestamp, keyName);
						break;
				}
				// Every record but a created key's ends with a trailer byte.
				if (type != 0x03)
					pos++;
				if (change is UndoOfUndo)
					Mark((UndoOfUndo) change, Target((UndoOfUndo) change));
				else
					redoable.Clear();
				Entries.Add(Hook(change));
			}
		}
	}
}
