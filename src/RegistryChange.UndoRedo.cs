using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace SmartReg
{
	// The rest of the change classes: constructors, the binary log, undo and redo.
	public abstract partial class RegistryChange
	{
		protected RegistryChange(DateTime timeStamp, string fullKeyName)
		{
			Timestamp = timeStamp;
			KeyName = fullKeyName;
			ExtraDataLoaded = true;
		}

		/// <summary>
		/// A change read back from the log; its data block stays in the data file until needed.
		/// </summary>
		protected RegistryChange(int dataOffset, int dataSize, DateTime timeStamp, string fullKeyName)
		{
			this.dataOffset = dataOffset;
			this.dataSize = dataSize;
			Timestamp = timeStamp;
			KeyName = fullKeyName;
		}

		protected void RaiseOnKeyChangeEvent(RegistryKey modifiedKey)
		{
			if (keyChangeCallback != null)
				keyChangeCallback(this, new ValueEventArgs(modifiedKey));
		}

		/// <summary>
		/// Appends BinaryData to the data file and BinaryIndex, which points at it, to the index
		/// file. A change without an index record is not kept in the binary log.
		/// </summary>
		public void WriteBinary()
		{
			DataFileOffset = GetFileSize(BinaryDataFile);
			byte[] data = BinaryData;
			DataLength = data == null ? 0 : data.Length;
			byte[] index = BinaryIndex;
			if (index == null)
				return;
			if (data != null)
				AppendTo(BinaryDataFile, data);
			AppendTo(BinaryIndexFile, index);
		}

		private static void AppendTo(string fileName, byte[] bytes)
		{
			using (FileStream fs = new FileStream(fileName, FileMode.Append))
				fs.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Asks the undo or redo question of MessageTable when promptUser is set.
		/// </summary>
		protected bool Confirm(bool promptUser, int messageIndex, string caption)
		{
			return !promptUser || AppHelper.ShowMessage(string.Format(MessageTable.Messages[messageIndex], Description),
				caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}

		/// <summary>
		/// The key with exactly this full name, or null when it does not exist.
		/// </summary>
		protected static RegistryKey FindKey(RegistryHelper rootKey, string fullKeyName)
		{
			RegistryKey key = rootKey.GetKey(fullKeyName);
			return string.Compare(key.NameIncludingRoot.TrimEnd('\\'), fullKeyName.TrimEnd('\\'), true) == 0 ? key : null;
		}

		protected static RegistryKey FindParent(RegistryHelper rootKey, string fullKeyName)
		{
			string parentName = fullKeyName.Substring(0, fullKeyName.LastIndexOf('\\'));
			if (parentName.IndexOf('\\') < 0)
				parentName += "\\";
			return FindKey(rootKey, parentName);
		}

		/// <summary>
		/// Creates the key again with the recorded values and subkeys.
		/// </summary>
		protected bool RestoreTree(RegistryHelper rootKey, string fullKeyName, ChangeList values, ChangeList keys)
		{
			RegistryKey parent = FindParent(rootKey, fullKeyName);
			if (parent == null)
				return false;
			string name = GetSubkeyName(fullKeyName);
			parent.Open();
			parent.CreateKey(name);
			parent.Flush();
			parent.Close();
			parent.LoadSubKeys();
			RegistryKey key = parent.SubKeys[name];
			if (values != null)
				foreach (ValueChange value in values)
					value.WriteTo(key);
			if (keys != null)
				foreach (KeyPastedChange subKey in keys)
					RestoreTree(rootKey, subKey.KeyName, subKey.PastedValues, subKey.PastedKeys);
			parent.QueryInfo();
			RaiseOnKeyChangeEvent(parent);
			return true;
		}

		/// <summary>
		/// The registry API has no rename: the tree is copied under the new name with SaveTree and
		/// the old key is deleted.
		/// </summary>
		internal static RegistryKey RenameKey(RegistryKey key, string newName)
		{
			RegistryKey parent = key.Parent;
			key.LoadAll();
			RegistryKey copy = (RegistryKey)key.Clone();
			copy.Name = newName;
			parent.Open();
			copy.SaveTree();
			parent.DeleteSubKey(key.Name);
			parent.Flush();
			parent.Close();
			parent.LoadSubKeys();
			return parent.SubKeys[newName];
		}

		protected bool RenameKey(RegistryHelper rootKey, string fullKeyName, string newName)
		{
			RegistryKey key = FindKey(rootKey, fullKeyName);
			if (key == null || key.Parent == null)
				return false;
			RenameKey(key, newName);
			RaiseOnKeyChangeEvent(key.Parent);
			return true;
		}

		protected static byte[] ReadValue(RegistryKey key, string valueName, out ValueType type)
		{
			RegistryValueCollection values = new RegistryValueCollection();
			key.LoadValues(values);
			foreach (RegistryValue value in values)
			{
				if (string.Compare(value.IsDefault ? "" : value.ValueName, valueName, true) == 0)
				{
					type = value.Type;
					return value.Data;
				}
			}
			type = ValueType.String;
			return null;
		}

		/// <summary>
		/// Writes the value, or deletes it when data is null.
		/// </summary>
		protected static void WriteValue(RegistryKey key, string valueName, ValueType type, byte[] data)
		{
			key.Open();
			if (data == null)
				key.DeleteValue(valueName);
			else
				key.SaveValue(new RegistryValue(valueName, key.NameIncludingRoot, type, data));
			key.Flush();
			key.Close();
		}
	}

	public partial class ValueChange
	{
		/// <summary>
		/// Data written again by a redo, taken when the change is undone.
		/// </summary>
		private byte[] redoData;

		public ValueChange(DateTime timeStamp, string fullKeyName, string valueName, ValueType type, byte[] data)
			: base(timeStamp, fullKeyName)
		{
			ValueName = valueName;
			Type = type;
			extraData = data;
		}

		public ValueChange(int dataOffset, int dataSize, DateTime timeStamp, string fullKeyName, string valueName, ValueType type)
			: base(dataOffset, dataSize, timeStamp, fullKeyName)
		{
			ValueName = valueName;
			Type = type;
		}

		/// <summary>
		/// The recorded data: the new data for a created value, the data before for the others.
		/// </summary>
		private byte[] Data
		{
			get
			{
				if (!ExtraDataLoaded)
					LoadExtraData();
				return extraData;
			}
		}

		/// <summary>
		/// ValueDataChange and its subclasses record a value that was created.
		/// </summary>
		private bool IsCreation
		{
			get
			{
				return this is ValueDataChange;
			}
		}

		internal void WriteTo(RegistryKey key)
		{
			WriteValue(key, ValueName, Type, Data);
		}

		public override bool Undo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			RegistryKey key = FindKey(rootKey, KeyName);
			if (key == null || !Confirm(promptUser, MessageTable.UndoPromptIndex, "Undo"))
				return false;
			ValueType current;
			redoData = ReadValue(key, ValueName, out current);
			WriteValue(key, ValueName, Type, IsCreation ? null : Data);
			RaiseOnKeyChangeEvent(key);
			return true;
		}

		public override bool Redo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			RegistryKey key = FindKey(rootKey, KeyName);
			if (key == null || !Confirm(promptUser, MessageTable.RedoPromptIndex, "Redo"))
				return false;
			WriteValue(key, ValueName, Type, IsCreation ? Data : redoData);
			RaiseOnKeyChangeEvent(key);
			return true;
		}
	}

	public partial class ValueUpdatedChange
	{
		public ValueUpdatedChange(DateTime timeStamp, string fullKeyName, string valueName, ValueType type, byte[] oldData, byte[] newData)
			: base(timeStamp, fullKeyName)
		{
			ValueName = valueName;
			Type = type;
			OldData = oldData;
			NewData = newData;
		}

		public ValueUpdatedChange(int dataOffset, int dataSize, DateTime timeStamp, string fullKeyName, string valueName, ValueType type)
			: base(dataOffset, dataSize, timeStamp, fullKeyName)
		{
			ValueName = valueName;
			Type = type;
		}

		private bool Apply(RegistryHelper rootKey, bool promptUser, int messageIndex, string caption, bool undo)
		{
			RegistryKey key = FindKey(rootKey, KeyName);
			if (key == null || !Confirm(promptUser, messageIndex, caption))
				return false;
			if (!ExtraDataLoaded)
				LoadExtraData();
			WriteValue(key, ValueName, Type, undo ? OldData : NewData);
			RaiseOnKeyChangeEvent(key);
			return true;
		}

		public override bool Undo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			return Apply(rootKey, promptUser, MessageTable.UndoPromptIndex, "Undo", true);
		}

		public override bool Redo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			return Apply(rootKey, promptUser, MessageTable.RedoPromptIndex, "Redo", false);
		}
	}

	public partial class ValueNamesChange
	{
		public ValueNamesChange(DateTime timeStamp, string fullKeyName, string oldValueName, string newValueName)
			: base(timeStamp, fullKeyName)
		{
			OldValueName = oldValueName;
			NewValueName = newValueName;
		}

		private bool Rename(RegistryHelper rootKey, bool promptUser, int messageIndex, string caption, string from, string to)
		{
			RegistryKey key = FindKey(rootKey, KeyName);
			ValueType type = ValueType.String;
			byte[] data = key == null ? null : ReadValue(key, from, out type);
			if (data == null || !Confirm(promptUser, messageIndex, caption))
				return false;
			WriteValue(key, to, type, data);
			WriteValue(key, from, type, null);
			RaiseOnKeyChangeEvent(key);
			return true;
		}

		public override bool Undo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			return Rename(rootKey, promptUser, MessageTable.UndoPromptIndex, "Undo", NewValueName, OldValueName);
		}

		public override bool Redo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			return Rename(rootKey, promptUser, MessageTable.RedoPromptIndex, "Redo", OldValueName, NewValueName);
		}
	}

	public partial class KeyRenamedChange
	{
		public KeyRenamedChange(DateTime timeStamp, string fullKeyName, string oldName)
			: base(timeStamp, fullKeyName)
		{
			OldName = oldName;
		}

		public override bool Undo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			return Confirm(promptUser, MessageTable.UndoPromptIndex, "Undo") && RenameKey(rootKey, KeyName, OldName);
		}

		public override bool Redo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			string oldFullName = KeyName.Substring(0, KeyName.LastIndexOf('\\') + 1) + OldName;
			return Confirm(promptUser, MessageTable.RedoPromptIndex, "Redo") && RenameKey(rootKey, oldFullName, KeyShortName);
		}
	}

	public partial class KeyCreatedChange
	{
		/// <summary>
		/// Creates the key again; a pasted key gets its recorded values and subkeys back too.
		/// </summary>
		public override bool Redo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			if (!Confirm(promptUser, MessageTable.RedoPromptIndex, "Redo"))
				return false;
			KeyPastedChange pasted = this as KeyPastedChange;
			return RestoreTree(rootKey, KeyName, pasted == null ? null : pasted.PastedValues, pasted == null ? null : pasted.PastedKeys);
		}
	}

	public partial class KeyDeletedChange
	{
		public KeyDeletedChange(DateTime timeStamp, string fullKeyName, ChangeList deletedValues, ChangeList deletedKeys)
			: base(timeStamp, fullKeyName)
		{
			DeletedValues = deletedValues;
			DeletedKeys = deletedKeys;
		}

		public KeyDeletedChange(int dataOffset, int dataSize, DateTime timeStamp, string fullKeyName)
			: base(dataOffset, dataSize, timeStamp, fullKeyName)
		{
		}

		/// <summary>
		/// Creates the deleted key again, with its values and, when restoreSubKeys is set, its
		/// subkeys.
		/// </summary>
		public bool Undo(RegistryHelper rootKey, bool restoreSubKeys, bool promptUser, bool flushKey)
		{
			if (!Confirm(promptUser, MessageTable.UndoPromptIndex, "Undo"))
				return false;
			return RestoreTree(rootKey, KeyName, DeletedValues, restoreSubKeys ? DeletedKeys : null);
		}
	}

	/// <summary>
	/// The changes of one operation, built with the registry they apply to.
	/// </summary>
	public class ChangeList : ArrayList
	{
		public readonly RegistryHelper Registry;

		public ChangeList(RegistryHelper registry)
		{
			Registry = registry;
		}
	}

	/// <summary>
	/// One import of a .reg file: the keys it created and the values it added or changed.
	/// </summary>
	public class ChangeSet : RegistryChange
	{
		public readonly string FileName;
		public readonly ChangeList NewKeys;
		public readonly ChangeList ValueChanges;

		public ChangeSet(DateTime timeStamp, string fileName, ChangeList newKeys, ChangeList valueChanges)
			: base(timeStamp, fileName)
		{
			FileName = fileName;
			NewKeys = newKeys;
			ValueChanges = valueChanges;
		}

		public override string XML { get { return string.Empty; } }
		public override byte[] BinaryIndex { get { return null; } }
		public override byte[] BinaryData { get { return null; } }

		public override string Description
		{
			get
			{
				return string.Format("Import of {0}", FileName);
			}
		}

		public override string Detail
		{
			get
			{
				return string.Format("The file {0} was imported: {1} keys created, {2} values added or changed.",
					FileName, NewKeys.Count, ValueChanges.Count);
			}
		}

		/// <summary>
		/// Undoes the values, then the keys, newest first.
		/// </summary>
		public override bool Undo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			if (!Confirm(promptUser, MessageTable.UndoPromptIndex, "Undo"))
				return false;
			for (int i = ValueChanges.Count - 1; i >= 0; i--)
				((RegistryChange)ValueChanges[i]).Undo(rootKey, false, flushKey);
			for (int i = NewKeys.Count - 1; i >= 0; i--)
				((RegistryChange)NewKeys[i]).Undo(rootKey, false, flushKey);
			return true;
		}

		public override bool Redo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			if (!Confirm(promptUser, MessageTable.RedoPromptIndex, "Redo"))
				return false;
			foreach (RegistryChange change in NewKeys)
				change.Redo(rootKey, false, flushKey);
			foreach (RegistryChange change in ValueChanges)
				change.Redo(rootKey, false, flushKey);
			return true;
		}
	}

	/// <summary>
	/// A history entry recording that a change was undone. Undoing it redoes the change.
	/// </summary>
	public class UndoOfUndo : RegistryChange
	{
		/// <summary>
		/// The change that was undone; null when the entry was read back from the log.
		/// </summary>
		public readonly RegistryChange Change;

		public UndoOfUndo(DateTime timeStamp, string fullKeyName, RegistryChange change)
			: base(timeStamp, fullKeyName)
		{
			Change = change;
		}

		public UndoOfUndo(int dataOffset, int dataSize, DateTime timeStamp, string fullKeyName)
			: base(dataOffset, dataSize, timeStamp, fullKeyName)
		{
		}

		protected virtual byte RecordType { get { return 0x05; } }

		public override string XML { get { return string.Empty; } }
		public override byte[] BinaryData { get { return null; } }

		/// <summary>
		/// Record type, the common values, then 0x0E as the last byte.
		/// </summary>
		public override byte[] BinaryIndex
		{
			get
			{
				int pos = 0;
				byte[] returnValue = new byte[16 + (KeyName.Length + 1) + 1];
				returnValue[pos++] = RecordType;
				WriteCommonValues(returnValue, ref pos);
				returnValue[pos] = 0x0E;
				return returnValue;
			}
		}

		public override string Description
		{
			get
			{
				return Change == null ? "Undo" : "Undo: " + Change.Description;
			}
		}

		public override bool Undo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			return Change != null && Change.Redo(rootKey, promptUser, flushKey);
		}

		public override bool Redo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			return Change != null && Change.Undo(rootKey, promptUser, flushKey);
		}
	}

	/// <summary>
	/// A history entry recording that a change was redone. Undoing it undoes the change.
	/// </summary>
	public class UndoOfRedo : UndoOfUndo
	{
		public UndoOfRedo(DateTime timeStamp, string fullKeyName, RegistryChange change)
			: base(timeStamp, fullKeyName, change)
		{
		}

		public UndoOfRedo(int dataOffset, int dataSize, DateTime timeStamp, string fullKeyName)
			: base(dataOffset, dataSize, timeStamp, fullKeyName)
		{
		}

		protected override byte RecordType { get { return 0x06; } }

		public override string Description
		{
			get
			{
				return Change == null ? "Redo" : "Redo: " + Change.Description;
			}
		}

		public override bool Undo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			return Change != null && Change.Undo(rootKey, promptUser, flushKey);
		}

		public override bool Redo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			return Change != null && Change.Redo(rootKey, promptUser, flushKey);
		}
	}
}
