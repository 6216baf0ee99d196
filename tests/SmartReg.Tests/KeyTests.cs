/*
 * Checks key operations on the key screen: creating, renaming, deleting with undo and redo,
 * copying or cutting and then pasting, and refusing empty or existing names. The constructor makes
 * HKLM\Software\Target and HKLM\Software\A, which has two values and a subkey Sub with one value.
 * AssertTreeA checks that whole shape at any path, so a moved or restored key can be compared with
 * the original.
 */
using System.Windows.Forms;
using SmartReg;
using Xunit;

namespace SmartReg.Tests
{
	public class KeyTests : Device
	{
		public KeyTests()
		{
			MakeKey(RegistryHive.HKLM, "Software\\Target");
			// Creating Sub also leaves A in place, and the next call adds A's values.
			MakeKey(RegistryHive.HKLM, "Software\\A\\Sub", "inner", 7u);
			MakeKey(RegistryHive.HKLM, "Software\\A", "count", 26u, "name", "text");
			Start();
		}

		private static void AssertTreeA(string path)
		{
			RegistryKey key = Key(RegistryHive.HKLM, path);
			Assert.True(key.Exists);
			Assert.Equal(26u, System.BitConverter.ToUInt32(key.Values["count"].Data, 0));
			Assert.Equal("text", key.Values["name"].StringValue);
			// Sub is A's only subkey, so it is at index 0.
			Assert.Equal("Sub", key.SubKeys[0].Name);
			Assert.Equal(7u, System.BitConverter.ToUInt32(Key(RegistryHive.HKLM, path + "\\Sub").Values["inner"].Data, 0));
		}

		[Fact]
		public void NewKeyIsCreatedSelectedAndLogged()
		{
			SelectKey(RegistryHive.HKLM, "Software");
			Click("OnNewKeyClicked");
			Assert.Equal("NewKey", ActiveMode);
			Box("NameTextBox").Text = "Fresh";
			Done();
			Assert.True(new RegistryKey(RegistryHive.HKLM, "Fresh", "Software\\Fresh").Exists);
			Assert.Equal("HKLM\\Software\\Fresh", CurrentKey.NameIncludingRoot);
			Assert.Equal("Keys", ActiveMode);
			Assert.IsType<KeyCreatedChange>(Get<ChangeTracker>("Tracker").NewestChange);
		}

		[Fact]
		public void EmptyAndExistingKeyNamesAreRefused()
		{
			SelectKey(RegistryHive.HKLM, "Software");
			Click("OnNewKeyClicked");
			Box("NameTextBox").Text = " ";
			Done();
			// The check ignores case, so target matches the existing Target.
			Box("NameTextBox").Text = "target";
			Done();
			// Each refusal has its own message, and the screen stays on NewKey.
			Assert.Equal(new[] { "Please enter a name", "Subkey already exists" }, Messages.ToArray());
			Assert.Equal("NewKey", ActiveMode);
		}

		[Fact]
		public void RenameKeepsSubkeysAndValues()
		{
			SelectKey(RegistryHive.HKLM, "Software\\A");
			Click("OnRenameKeyClicked");
			// The name box starts with the key's current name.
			Assert.Equal("A", Box("NameTextBox").Text);
			Box("NameTextBox").Text = "Renamed";
			Done();
			AssertTreeA("Software\\Renamed");
			Assert.False(new RegistryKey(RegistryHive.HKLM, "A", "Software\\A").Exists);
			Assert.Equal("HKLM\\Software\\Renamed", CurrentKey.NameIncludingRoot);
			Assert.IsType<KeyRenamedChange>(Get<ChangeTracker>("Tracker").NewestChange);
		}

		[Fact]
		public void DeleteThenUndoRestoresValuesAndSubkeys()
		{
			SelectKey(RegistryHive.HKLM, "Software\\A");
			Click("OnDeleteKeyClicked");
			Assert.False(new RegistryKey(RegistryHive.HKLM, "A", "Software\\A").Exists);
			// Deleting a key selects its parent.
			Assert.Equal("HKLM\\Software", CurrentKey.NameIncludingRoot);
			Click("OnUndoClicked");
			AssertTreeA("Software\\A");
			Click("OnRedoClicked");
			Assert.False(new RegistryKey(RegistryHive.HKLM, "A", "Software\\A").Exists);
		}

		[Fact]
		public void CopiedTreeIsPastedWhole()
		{
			SelectKey(RegistryHive.HKLM, "Software\\A");
			// After OnCutClicked and a paste, A is found in both places, so this handler leaves
			// the source in place.
			Click("OnCutClicked");
			SelectKey(RegistryHive.HKLM, "Software\\Target");
			Click("OnPasteClicked");
			Assert.Equal("PasteKey", ActiveMode);
			Assert.Equal("A", Box("NameTextBox").Text);
			Done();
			AssertTreeA("Software\\Target\\A");
			AssertTreeA("Software\\A");
			Assert.Equal("HKLM\\Software\\Target\\A", CurrentKey.NameIncludingRoot);
			Click("OnUndoClicked");
			Assert.False(new RegistryKey(RegistryHive.HKLM, "A", "Software\\Target\\A").Exists);
		}

		[Fact]
		public void CutKeyIsDeletedAndPastedElsewhere()
		{
			SelectKey(RegistryHive.HKLM, "Software\\A");
			// OnDeleteSubkeyClicked deletes A at once but keeps it for the later paste.
			Click("OnDeleteSubkeyClicked");
			Assert.False(new RegistryKey(RegistryHive.HKLM, "A", "Software\\A").Exists);
			SelectKey(RegistryHive.HKLM, "Software\\Target");
			Click("OnPasteClicked");
			Done();
			AssertTreeA("Software\\Target\\A");
		}

		[Fact]
		public void CutOfARootKeyOrOfAKeyGoneFromTheRegistryDeletesNothing()
		{
			SelectKey(RegistryHive.HKLM, "Software\\A");
			// Moves to the hive root, whose path is empty.
			Click("OnRootKeyClicked");
			Assert.Equal("HKLM\\", CurrentKey.NameIncludingRoot);
			// On the root the handler deletes nothing and logs no change.
			Click("OnDeleteSubkeyClicked");
			AssertTreeA("Software\\A");
			Assert.Null(Get<ChangeTracker>("Tracker").NewestChange);

			SelectKey(RegistryHive.HKLM, "Software\\Target");
			RegistryKey software = new RegistryKey(RegistryHive.HKLM, "Software", "Software");
			software.Open();
			// Target is deleted outside the form, so the form still shows a key that is gone from
			// the registry.
			software.DeleteSubKey("Target");
			software.Close();
			Click("OnDeleteSubkeyClicked");
			Assert.Equal("Delete key failed", Messages[Messages.Count - 1]);
			// The failed delete logs no change either.
			Assert.Null(Get<ChangeTracker>("Tracker").NewestChange);
		}

		[Fact]
		public void PasteRefusesAnExistingName()
		{
			SelectKey(RegistryHive.HKLM, "Software\\Target");
			Click("OnCutClicked");
			SelectKey(RegistryHive.HKLM, "Software");
			Click("OnPasteClicked");
			Done();
			// Software already holds Target, so pasting it there is refused.
			Assert.Equal("Subkey already exists", Messages[0]);
		}
	}
}
