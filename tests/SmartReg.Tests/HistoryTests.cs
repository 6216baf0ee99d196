/*
 * Checks the change history. Each key created or deleted is logged and listed newest first, can be
 * undone or redone from the list or the Edit menu, and is read back from the change log when a new
 * form starts. The constructor makes HKLM\Software and selects it. NewKey creates a subkey there
 * through the new-key screen, so each call adds one change.
 */
using System;
using System.Windows.Forms;
using SmartReg;
using Xunit;

namespace SmartReg.Tests
{
	public class HistoryTests : Device
	{
		public HistoryTests()
		{
			MakeKey(RegistryHive.HKLM, "Software");
			Start();
			SelectKey(RegistryHive.HKLM, "Software");
		}

		private void NewKey(string name)
		{
			// Creating a key selects the new key, so Software is selected again before each
			// creation.
			SelectKey(RegistryHive.HKLM, "Software");
			Click("OnNewKeyClicked");
			Box("NameTextBox").Text = name;
			Done();
		}

		private ChangeHistoryListBox ChangeHistoryList
		{
			get
			{
				return Get<ChangeHistoryListBox>("ChangeHistoryList");
			}
		}

		[Fact]
		public void ChangesAreListedNewestFirstWithDetails()
		{
			Click("OnChangeHistoryClicked");
			Assert.Equal("History", ActiveMode);
			// The list is empty because the change logs were deleted before the test.
			Assert.Empty(ChangeHistoryList.Items);
			NewKey("First");
			NewKey("Second");
			Click("OnChangeHistoryClicked");
			// The newest change, Second, is the one selected first.
			Assert.Equal("HKLM\\Software\\Second", ChangeHistoryList.SelectedItem.KeyName);
			ChangeHistoryList.SelectedIndex = 1;
			Done();
			Assert.Equal("ChangeDetails", ActiveMode);
			// The key label shows the path with a space after each backslash.
			Assert.Equal("HKLM\\ Software\\ First", Get<Label>("ChangeKeyLabel").Text);
			Assert.Equal("New key created", Get<Label>("ChangeDetailLabel").Text);
			Done();
			Assert.Equal("History", ActiveMode);
		}

		[Fact]
		public void ListLowerThanOneRowStillPaints()
		{
			NewKey("First");
			Click("OnChangeHistoryClicked");
			// The list is made lower than one row. Painting runs on a background thread that must
			// finish within five seconds, so a paint that never returns fails the test instead of
			// hanging it.
			ChangeHistoryList.Height = 10;
			System.Threading.Thread paint = new System.Threading.Thread(() => ChangeHistoryList.DrawToBitmap(new System.Drawing.Bitmap(240, 10), new System.Drawing.Rectangle(0, 0, 240, 10)));
			paint.IsBackground = true;
			paint.Start();
			Assert.True(paint.Join(5000));
		}

		[Fact]
		public void SelectedChangeIsUndoneAndRedoneAndHiddenOnRequest()
		{
			NewKey("First");
			NewKey("Second");
			Click("OnChangeHistoryClicked");
			ChangeHistoryList.SelectedIndex = 1;
			// Index 1 is First's creation. Undoing it asks first, and the question names the
			// operation.
			Click("OnUndoValueClicked");
			Assert.StartsWith("This will undo the following operation: New key created.", Messages[0]);
			Assert.False(new RegistryKey(RegistryHive.HKLM, "First", "Software\\First").Exists);
			Assert.Equal("Keys", ActiveMode);

			Click("OnChangeHistoryClicked");
			// The undo is logged as a new UndoOfUndo change and is selected as the newest.
			Assert.IsType<UndoOfUndo>(ChangeHistoryList.SelectedItem);
			// The list now reads UndoOfUndo, Second, First, so index 2 is First's creation again.
			ChangeHistoryList.SelectedIndex = 2;
			Click("OnRedoValueClicked");
			Assert.True(new RegistryKey(RegistryHive.HKLM, "First", "Software\\First").Exists);

			Click("OnChangeHistoryClicked");
			// Four entries: two creations, the undo and the redo.
			Assert.Equal(4, ChangeHistoryList.Items.Count);
			Click("OnToggleViewClicked");
			// Toggling the view hides two of the four entries.
			Assert.Equal(2, ChangeHistoryList.Items.Count);
		}

		[Fact]
		public void EditUndoAndRedoFollowTheNewestChangeAndEnableTheirItems()
		{
			MenuItem undo = Get<MenuItem>("KeysUndoMenuItem"), redo = Get<MenuItem>("KeysRedoMenuItem");
			// Undo is disabled while nothing is logged.
			Assert.False(undo.Enabled);
			NewKey("First");
			NewKey("Second");
			Assert.True(undo.Enabled);
			Assert.False(redo.Enabled);
			Click("OnUndoClicked");
			// Two undos remove Second and then First, newest first.
			Click("OnUndoClicked");
			Assert.False(new RegistryKey(RegistryHive.HKLM, "First", "Software\\First").Exists);
			Assert.False(undo.Enabled);
			Assert.True(redo.Enabled);
			// Redo restores only the oldest undone change, First, so Second stays undone.
			Click("OnRedoClicked");
			Assert.True(new RegistryKey(RegistryHive.HKLM, "First", "Software\\First").Exists);
			Assert.False(new RegistryKey(RegistryHive.HKLM, "Second", "Software\\Second").Exists);
			TreeNode software = Get<TreeView>("FolderTree").SelectedNode;
			// Expanding loads the child nodes, which must show First alone.
			software.Expand();
			Assert.Equal("HKLM\\Software\\First", ((RegistryKey)software.Nodes[0].Tag).NameIncludingRoot);
			Assert.Equal(1, software.Nodes.Count);
		}

		[Fact]
		public void EditUndoAndRedoFollowAnUndoInTheListInThisRunAndTheNext()
		{
			NewKey("First");
			NewKey("Second");
			Click("OnChangeHistoryClicked");
			// Index 0 is Second. Undoing it from the list leaves First as the change that the Edit
			// menu's undo works on next.
			ChangeHistoryList.SelectedIndex = 0;
			Click("OnUndoValueClicked");
			Click("OnUndoClicked");
			// Messages[1] is the second confirmation, the one from the Edit menu's undo.
			Assert.StartsWith("This will undo the following operation: New key created.", Messages[1]);
			Assert.False(new RegistryKey(RegistryHive.HKLM, "First", "Software\\First").Exists);

			// A new form reads the log again, so the undo and redo state must carry over.
			Form.Dispose();
			Start();
			MenuItem undo = Get<MenuItem>("KeysUndoMenuItem"), redo = Get<MenuItem>("KeysRedoMenuItem");
			Assert.False(undo.Enabled);
			// Both changes are undone, so only redo is enabled.
			Assert.True(redo.Enabled);
			Click("OnRedoClicked");
			Assert.True(new RegistryKey(RegistryHive.HKLM, "First", "Software\\First").Exists);
			// Redo brings back First only, so Second stays undone.
			Assert.False(new RegistryKey(RegistryHive.HKLM, "Second", "Software\\Second").Exists);
			Assert.True(undo.Enabled);
		}

		[Fact]
		public void BinaryLogIsReadBackInTheNextRun()
		{
			NewKey("Kept");
			SelectKey(RegistryHive.HKLM, "Software\\Kept");
			Click("OnDeleteKeyClicked");
			// Taken right after the delete; the logged timestamp must be less than five seconds
			// earlier.
			DateTime now = DateTime.Now;
			Form.Dispose();
			Start();
			Click("OnChangeHistoryClicked");
			// The creation and the deletion make two entries read back from the log.
			Assert.Equal(2, ChangeHistoryList.Items.Count);
			Assert.IsType<KeyDeletedChange>(ChangeHistoryList.SelectedItem);
			Assert.Equal("HKLM\\Software\\Kept", ChangeHistoryList.SelectedItem.KeyName);
			Assert.True((now - ChangeHistoryList.SelectedItem.Timestamp).TotalSeconds < 5);
			Assert.IsType<KeyCreatedChange>(ChangeHistoryList.Items[0]);
		}
	}
}
