/*
 * Covers creating, editing, renaming, deleting, copying and pasting values in HKCU\K, which starts
 * with a string s, a DWord d of 26 and binary b of 1, 2, 3; HKCU\Other is an empty paste target.
 * Each test works the screens, then checks the result through Stored, which reads a fresh key
 * rather than the list shown. Some tests also check the kind of change the tracker recorded and
 * that undo restores the data.
 */
using System;
using System.Windows.Forms;
using SmartReg;
using Xunit;

namespace SmartReg.Tests
{
	public class ValueTests : Device
	{
		public ValueTests()
		{
			MakeKey(RegistryHive.HKCU, "Other");
			MakeKey(RegistryHive.HKCU, "K", "s", "hello", "d", 26u, "b", new byte[] { 1, 2, 3 });
			Start();
			SelectKey(RegistryHive.HKCU, "K");
		}

		private static RegistryValue Stored(string name)
		{
			// Returns null when the name is absent, which the rename and delete tests rely on.
			return Key(RegistryHive.HKCU, "K").Values[name];
		}

		[Fact]
		public void NewStringAndExpandableString()
		{
			Click("OnNewStringClicked");
			Assert.Equal("NewValue", ActiveMode);
			Box("NameTextBox").Text = "greeting";
			Box("DataTextBox").Text = "hi there";
			Done();
			Assert.Equal("hi there", Stored("greeting").StringValue);
			Assert.Equal("Values", ActiveMode);
			Assert.IsType<ValueDataReplacedChange>(Get<ChangeTracker>("Tracker").NewestChange);

			Click("OnNewExpandStringClicked");
			Box("NameTextBox").Text = "path";
			Box("DataTextBox").Text = "%windir%";
			Done();
			Assert.Equal(ValueType.ExpandString, Stored("path").Type);
		}

		[Fact]
		public void NewDWordIsTypedInTheChosenBaseAndConvertedWhenTheBaseChanges()
		{
			Click("OnNewDWordClicked");
			ComboBox bases = Get<ComboBox>("BaseComboBox");
			// The editor opens in Hexadecimal, and changing the base rewrites the typed text: 1A
			// becomes 26, then 11010.
			Assert.Equal("Hexadecimal", bases.Text);
			Box("NameTextBox").Text = "number";
			Box("DataTextBox").Text = "1A";
			bases.SelectedItem = "Decimal";
			Assert.Equal("26", Box("DataTextBox").Text);
			bases.SelectedItem = "Binary";
			Assert.Equal("11010", Box("DataTextBox").Text);
			Done();
			Assert.Equal(26u, BitConverter.ToUInt32(Stored("number").Data, 0));
			Assert.IsType<ValueDataChange>(Get<ChangeTracker>("Tracker").NewestChange);
		}

		[Fact]
		public void EmptyOrExistingValueNamesAreRefused()
		{
			Click("OnNewStringClicked");
			Done();
			Box("NameTextBox").Text = "S";
			Done();
			// An empty name is refused first; S then clashes with the existing s, so value names
			// compare without case.
			Assert.Equal(new[] { "Please enter a name", "Value already exists" }, Messages.ToArray());
			Assert.Equal("hello", Stored("s").StringValue);
		}

		private void SelectString(int index)
		{
			// Leaves exactly one item selected, so the next button acts on that index only.
			foreach (ListViewItem item in List("StringListView").Items)
				item.Selected = item.Index == index;
		}

		private void MenuClick(string text)
		{
			// Clicks every item with matching text in the submenu of menu item 1.
			foreach (MenuItem item in Form.Menu.MenuItems[1].MenuItems)
			{
				if (item.Text == text)
					item.PerformClick();
			}
		}

		[Fact]
		public void NewMultiStringWithTheListEditor()
		{
			Click("OnNewMultiStringClicked");
			Assert.Equal("NewMultiString", ActiveMode);
			Box("MultiStringNameTextBox").Text = "list";
			foreach (string text in new[] { "one", "two", "three" })
			{
				Click("OnAddStringClicked");
				Box("StringItemTextBox").Text = text;
				Done();
			}
			Assert.Equal("NewMultiString", ActiveMode);
			// Trace: one, two, three; moving index 2 up gives one, three, two; editing index 0
			// gives first, three, two; deleting index 2 leaves first, three.
			SelectString(2);
			Click("OnMoveStringUpClicked");
			SelectString(0);
			Click("OnEditStringClicked");
			Assert.Equal("one", Box("StringItemTextBox").Text);
			Box("StringItemTextBox").Text = "first";
			Done();
			SelectString(2);
			Click("OnDeleteStringClicked");
			Done();
			Assert.Equal(new[] { "first", "three" }, Stored("list").StringValueArray);
		}

		[Fact]
		public void EditMultiStringWritesOnDone()
		{
			Click("OnNewMultiStringClicked");
			Box("MultiStringNameTextBox").Text = "list";
			Click("OnAddStringClicked");
			Box("StringItemTextBox").Text = "a";
			Done();
			Done();
			SelectValue("list");
			Click("OnEditValueClicked");
			Assert.Equal("EditMultiString", ActiveMode);
			SelectString(0);
			// With a single item, moving it down leaves a alone; adding b then gives a, b.
			Click("OnMoveStringDownClicked");
			Click("OnAddStringClicked");
			Box("StringItemTextBox").Text = "b";
			Done();
			Done();
			Assert.Equal(new[] { "a", "b" }, Stored("list").StringValueArray);
			Assert.IsType<ValueRewriteChange>(Get<ChangeTracker>("Tracker").NewestChange);
		}

		[Fact]
		public void ByteEditorWritesNewAndEditedBinaryValues()
		{
			Click("OnNewBinaryClicked");
			Assert.Equal("NewBinary", ActiveMode);
			Box("BinaryNameTextBox").Text = "bytes";
			Set("Data", new byte[] { 0xAB, 0xCD });
			Done();
			Assert.Equal(new byte[] { 0xAB, 0xCD }, Stored("bytes").Data);

			SelectValue("b");
			Click("OnModifyBinaryClicked");
			Assert.Equal("EditBinary", ActiveMode);
			// Each byte shows as two hex digits, so byte 1 reads 01.
			Assert.Equal("01", ((TextBox)Get<System.Collections.ArrayList>("HexByteBoxes")[0]).Text);
			// The expected 0, 1, 2 follows if Insert puts a zero before the first byte, giving 0,
			// 1, 2, 3, and Delete at cursor 3 removes the trailing 3.
			MenuClick("Insert");
			Set("CursorIndex", 3);
			MenuClick("Delete");
			Done();
			Assert.Equal(new byte[] { 0, 1, 2 }, Stored("b").Data);
			Assert.IsType<ValueRenamedChange>(Get<ChangeTracker>("Tracker").NewestChange);
		}

		[Fact]
		public void CharacterTypedInTheCharacterPaneIsKeptOnDone()
		{
			SelectValue("b");
			Click("OnModifyBinaryClicked");
			MenuClick("Edit Characters");
			TextBox box = (TextBox)Get<System.Collections.ArrayList>("CharByteBoxes")[3];
			box.Focus();
			Application.DoEvents();
			// Typing B in the fourth character box, past the three existing bytes, adds 0x42, the
			// ASCII code of B.
			box.Text = "B";
			Done();
			Assert.Equal(new byte[] { 1, 2, 3, 0x42 }, Stored("b").Data);
		}

		[Fact]
		public void RemovingFromAnEmptyByteEditorLeavesItEmpty()
		{
			Click("OnNewBinaryClicked");
			// Removing index 0 from no bytes must leave the array empty rather than fail.
			Call("RemoveByteAt", 0);
			Assert.Empty(Get<byte[]>("Data"));
		}

		[Fact]
		public void EditStringAndDWordInPlace()
		{
			SelectValue("s");
			Click("OnEditValueClicked");
			Assert.Equal("EditValue", ActiveMode);
			Assert.Equal("s", Get<Label>("NameLabel").Text);
			Assert.Equal("hello", Box("DataTextBox").Text);
			Box("DataTextBox").Text = "changed";
			Done();
			Assert.Equal("changed", Stored("s").StringValue);
			Assert.IsType<ValueDeletedChange>(Get<ChangeTracker>("Tracker").NewestChange);
			Click("OnUndoClicked");
			Assert.Equal("hello", Stored("s").StringValue);

			SelectValue("d");
			Click("OnEditValueClicked");
			// The DWord edit shows its value in hexadecimal, and FF is parsed as 255.
			Assert.Equal("1A", Box("DataTextBox").Text);
			Box("DataTextBox").Text = "FF";
			Done();
			Assert.Equal(255u, BitConverter.ToUInt32(Stored("d").Data, 0));
			Assert.IsType<ValueCreatedChange>(Get<ChangeTracker>("Tracker").NewestChange);
		}

		[Fact]
		public void RenameAndDeleteValue()
		{
			SelectValue("s");
			Click("OnRenameValueClicked");
			Assert.Equal("s", Box("NameTextBox").Text);
			Box("NameTextBox").Text = "t";
			Done();
			Assert.Null(Stored("s"));
			Assert.Equal("hello", Stored("t").StringValue);
			Assert.IsType<ValueNamesChange>(Get<ChangeTracker>("Tracker").NewestChange);

			SelectValue("t");
			Click("OnDeleteValueClicked");
			Assert.Null(Stored("t"));
			Click("OnUndoClicked");
			Assert.Equal("hello", Stored("t").StringValue);
		}

		[Fact]
		public void CutCopyAndPasteValue()
		{
			SelectValue("d");
			Click("OnCopyValueClicked");
			Click("OnPasteClicked");
			Assert.Equal("PasteValue", ActiveMode);
			// Pasting under the same name in the same key is refused until a new name is given.
			Done();
			Assert.Equal("Value already exists", Messages[0]);
			Box("NameTextBox").Text = "copy";
			Done();
			Assert.Equal(26u, BitConverter.ToUInt32(Stored("copy").Data, 0));

			SelectValue("s");
			// Cut removes the value from K at once; pasting into Other keeps the name s and its
			// data.
			Click("OnCutValueClicked");
			Assert.Null(Stored("s"));
			SelectKey(RegistryHive.HKCU, "Other");
			Click("OnPasteClicked");
			Done();
			Assert.Equal("hello", Key(RegistryHive.HKCU, "Other").Values["s"].StringValue);
		}
	}
}
