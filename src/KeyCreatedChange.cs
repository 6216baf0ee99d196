/*
 * Records the creation of a registry key. Its index record holds type 0x03, offsets and lengths, a
 * timestamp and the key name, with no data block and no trailer byte, which matches Reload
 * skipping the trailer for every type but 0x03. Undo deletes the key again after an optional
 * prompt.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace SmartReg
{
	/// <summary>
	/// Summary description for Change.
	/// </summary>
	public partial class KeyCreatedChange : RegistryChange
	{

		/// <summary>
		/// Used for a change just made, which has no position in the data file yet.
		/// </summary>
		public KeyCreatedChange(System.DateTime timeStamp, string fullKeyName) : base(timeStamp, fullKeyName)
		{
		}

		/// <summary>
		/// Used when the change is read back from the index file, with its data offset and size.
		/// </summary>
		public KeyCreatedChange(int dataOffset, int dataSize, System.DateTime timeStamp, string fullKeyName) : base(dataOffset, dataSize, timeStamp, fullKeyName)
		{
		}

		public override string XML
		{
			get
			{
				// Writes an NK element whose timestamp uses the format string from MessageTable
				// and whose key name is XML-escaped.
				return string.Format("<NK ts=\"{0}\" k=\"{1}\"/>",
					Timestamp.ToString(MessageTable.Messages[MessageTable.TimestampFormatIndex]), System.Security.SecurityElement.Escape(KeyName));
			}
		}

		public override byte[] BinaryData
		{
			get
			{
				return null;
			}
		}

		public override byte[] BinaryIndex
		{
			get
			{
				int pos = 0;
				// 1 type byte, 4 offset bytes, 4 length bytes and 7 timestamp bytes make 16, plus
				// the name and its zero. For example, a 6-character key name gives 23 bytes.
				byte[] returnValue = new byte[16 + (KeyName.Length + 1)];
				returnValue[pos++] = 0x03;
				WriteCommonValues(returnValue, ref pos);
				return returnValue;
			}
		}

		public override bool Undo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			System.Windows.Forms.DialogResult result = 0;
			if (promptUser)
			{
				result = AppHelper.ShowMessage(
					string.Format(MessageTable.Messages[MessageTable.UndoPromptIndex], this.Description),
					"Undo",
					System.Windows.Forms.MessageBoxButtons.YesNo,
					System.Windows.Forms.MessageBoxIcon.Question,
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}

			// If the user pressed Yes
			if (!promptUser || result == System.Windows.Forms.DialogResult.Yes)
			{
				// The deletion goes ahead only when the resolved key's full name matches KeyName
				// exactly.
				RegistryKey keyToDelete = rootKey.GetKey(this.KeyName);
				string subkey = keyToDelete.Name;

				// If the subkey exists, go back up in the hierarchy
				// to find the parent key.
				if (keyToDelete.NameIncludingRoot == this.KeyName)
				{

					if (promptUser)
						Cursor.Current = Cursors.WaitCursor;

					RegistryKey currentKey = keyToDelete.Parent;
					// The parent's cached subkey list may be stale, so it is reloaded before the
					// second check.
					if (!currentKey.SubKeys.Contains(subkey))
						currentKey.LoadSubKeys();
				
					if (currentKey.SubKeys.Contains(subkey))
					{
						currentKey.Open();
						currentKey.DeleteSubKey(subkey);

						if (flushKey)
							currentKey.Flush();

						currentKey.Close();
						currentKey.SubKeys.Remove(currentKey.SubKeys[subkey]);
					
						// Raise OnKeyChange event (UI refreshing)
						RaiseOnKeyChangeEvent(currentKey);
					}
					if (promptUser)
						Cursor.Current = Cursors.Default;
					// Returns true once the name matched, even if the subkey was not found under
					// its parent. A declined prompt or a name that does not match returns false.
					return true;
				}
			}
			
			return false;
		}

		public override string Description
		{
			get
			{
				return "New key created";
			}
		}

		public override string Detail
		{
			get
			{
				return "New key created";
			}
		}
	}
}
