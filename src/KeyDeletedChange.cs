using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace SmartReg
{
	/// <summary>
	/// Summary description for KeyDeletionChange.
	/// </summary>
	public partial class KeyDeletedChange : RegistryChange
	{
		public readonly ChangeList DeletedValues;
		public readonly ChangeList DeletedKeys;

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
				return null;
			}
		}

		public override byte[] BinaryIndex
		{
			get
			{
				// 1 byte = Content Type (in this case, always Key Deleted Header)
				
				int pos = 0;
				// Type 0x00, the 15 common bytes, name, terminator, then 0x0D as the last byte.
				// For example, "Run" gives 21 bytes.
				byte[] returnValue = new byte[16 + (KeyName.Length + 1) + 1];
				returnValue[pos++] = 0x00;
				WriteCommonValues(returnValue, ref pos);
				returnValue[pos++] = 0x0D;
				return returnValue;
			}
		}

		/// <returns>Whether or not the undo was successful.</returns>
		public override bool Undo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			// Forwards to the four-argument overload, restoring the subkeys too.
			return this.Undo(rootKey, true, promptUser, flushKey);
		}
		
		/// <summary>
		/// Redoing a deletion removes the key again, using the redo prompt. Returns true
		/// only when the subkey was found under its parent and deleted.
		/// </summary>
		public override bool Redo(RegistryHelper rootKey, bool promptUser, bool flushKey)
		{
			DialogResult result = 0;
			if (promptUser)
			{
				result = AppHelper.ShowMessage(
					string.Format(MessageTable.Messages[MessageTable.RedoPromptIndex], this.Description),
					"Redo",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);
			}

			// If the user pressed Yes
			if (!promptUser || result == DialogResult.Yes)
			{
				RegistryKey keyCreated = rootKey.GetKey(this.KeyName);
				string subkey = keyCreated.Name;

				// If the subkey exists, go back up in the hierarchy
				// to find the parent key.
				if (keyCreated.NameIncludingRoot == this.KeyName)
				{
					RegistryKey currentKey = keyCreated.Parent;
					// Reloads the parent's subkey list once before concluding the key is absent.
					if (!currentKey.SubKeys.Contains(subkey))
						currentKey.LoadSubKeys();
				
					if (currentKey.SubKeys.Contains(subkey))
					{
						if (promptUser)
							Cursor.Current = Cursors.WaitCursor;

						currentKey.Open();
						currentKey.DeleteSubKey(subkey);

						if (flushKey)
							currentKey.Flush();

						currentKey.Close();
						currentKey.SubKeys.Remove(currentKey.SubKeys[subkey]);
					
						// Raise OnKeyChange event (UI refreshing)
						RaiseOnKeyChangeEvent(currentKey);

						if (promptUser)
							Cursor.Current = Cursors.Default;

						return true;
					}
				}
			}
			
			return false;
		}

		public override string Description
		{
			get
			{
				return "Key deleted";
			}
		}

		public override string Detail
		{
			get
			{
				return "Key deleted";
			}
		}
	}
}
