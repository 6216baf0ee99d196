/*
 * Checks round trips through .reg export and import. The constructor builds HKLM\Software\Tree,
 * whose Child subkey holds a default string and 40 zero bytes, while Tree itself holds values that
 * test string escaping, a DWord, a multi-string and an expandable string. Then it starts the form.
 * Dump turns a key tree into one string of value names, types and Base64 data, so a tree before
 * export and after import can be compared in a single assertion.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SmartReg;
using Xunit;

namespace SmartReg.Tests
{
	public class ImportExportTests : Device
	{
		public ImportExportTests()
		{
			// The empty value name makes the default value.
			MakeKey(RegistryHive.HKLM, "Software\\Tree\\Child", "", "default text", "bytes", new byte[40]);
			// 3000000000 is above Int32.MaxValue, so the export must write it as an unsigned
			// eight-digit hex, b2d05e00.
			MakeKey(RegistryHive.HKLM, "Software\\Tree", "quote", "say \"hi\" \\ there", "number", 3000000000u);
			RegistryKey tree = new RegistryKey(RegistryHive.HKLM, "Tree", "Software\\Tree");
			// This value is built through its ValueName and StringValueArray setters rather than
			// from raw data.
			RegistryValue multi = new RegistryValue(ValueType.MultiString);
			multi.ValueName = "multi";
			multi.StringValueArray = new[] { "a", "b" };
			tree.Open();
			tree.SaveValue(multi);
			// Saved as ExpandString, so the export writes it as hex(2).
			tree.SaveValue(new RegistryValue("expand", "", ValueType.ExpandString, "%TEMP%"));
			tree.Close();
			Start();
		}

		private static string Dump(string path)
		{
			RegistryKey key = Key(RegistryHive.HKLM, path);
			StringBuilder text = new StringBuilder(path);
			foreach (RegistryValue value in key.Values)
				text.AppendFormat("|{0}:{1}:{2}", value.ValueName, value.Type, Convert.ToBase64String(value.Data));
			foreach (RegistryKey subKey in key.SubKeys)
				text.Append("/").Append(Dump(path + "\\" + subKey.Name));
			return text.ToString();
		}

		private void Export(string handler, string fileName)
		{
			SelectKey(RegistryHive.HKLM, "Software\\Tree");
			Click(handler);
			// The export screen starts with Main Memory and no folder, which the tests expect to
			// put the file in \My Documents.
			Assert.Equal("Main Memory", Get<ComboBox>("ExportLocationComboBox").Text);
			Assert.Equal("None", Get<ComboBox>("ExportFolderComboBox").Text);
			Box("ExportFileTextBox").Text = fileName;
			Done();
		}

		private void Import(string fileName)
		{
			Click("OnImportClicked");
			Assert.Equal("Import", ActiveMode);
			ListView files = List("RegFileList");
			foreach (ListViewItem item in files.Items)
				item.Selected = item.Text == fileName;
			Done();
		}

		private void DeleteTree()
		{
			SelectKey(RegistryHive.HKLM, "Software\\Tree");
			Click("OnDeleteKeyClicked");
		}

		[Fact]
		public void ExportedKeyImportsBackTheSameAfterDeletion()
		{
			string before = Dump("Software\\Tree");
			Export("OnExportClicked", "tree");
			Assert.Equal("Keys", ActiveMode);
			string file = Path.Combine(Folder, "\\My Documents", "tree.reg");
			// The message names the file's path relative to the device folder.
			Assert.Contains(file.Replace(Folder + "/", ""), Messages[0]);
			string text = File.ReadAllText(file);
			Assert.StartsWith(RegistryHelper.ExportHeader, text);
			// The default value is written as @ on the line right after its key header, with CRLF
			// line ends.
			Assert.Contains("[HKEY_LOCAL_MACHINE\\Software\\Tree\\Child]\r\n@=\"default text\"", text);
			// Backslashes and quotes in the data are each escaped with a backslash.
			Assert.Contains("\"quote\"=\"say \\\"hi\\\" \\\\ there\"", text);
			Assert.Contains("\"number\"=dword:b2d05e00", text);
			// Non-empty hex data starts on a continuation line, so the first line ends in a
			// backslash.
			Assert.Contains("\"multi\"=hex(7):\\", text);

			DeleteTree();
			Import("tree.reg");
			Assert.Equal("Import completed successfully.", Messages[Messages.Count - 1]);
			Assert.Equal(before, Dump("Software\\Tree"));
			// The whole import is logged as one ChangeSet, so a single undo removes the imported
			// tree.
			Assert.IsType<ChangeSet>(Get<ChangeTracker>("Tracker").NewestChange);
			Click("OnUndoClicked");
			Assert.False(new RegistryKey(RegistryHive.HKLM, "Tree", "Software\\Tree").Exists);
		}

		[Fact]
		public void ExportedKeyKeepsItsValuesListedAndOpen()
		{
			Export("OnExportClicked", "tree");
			// After an export, the key's values must still be listed and editable.
			Click("OnSecondModeClick");
			foreach (ListViewItem item in List("KeyListView").Items)
				item.Selected = item.Text == "quote";
			Click("OnEditValueClicked");
			Assert.Equal("EditValue", ActiveMode);
			Assert.Equal("say \"hi\" \\ there", Box("DataTextBox").Text);
		}

		[Fact]
		public void ExportAllWritesEveryHive()
		{
			string before = Dump("Software\\Tree");
			// The .txt name is saved as all.reg.
			Export("OnExportAllClicked", "all.txt");
			string text = File.ReadAllText(Path.Combine(Folder, "\\My Documents", "all.reg"));
			foreach (string hive in new[] { "HKEY_CLASSES_ROOT", "HKEY_CURRENT_USER", "HKEY_LOCAL_MACHINE", "HKEY_USERS" })
				Assert.Contains("[" + hive + "]", text);
			DeleteTree();
			Import("all.reg");
			// Importing the dump of all hives restores Tree exactly as it was.
			Assert.Equal(before, Dump("Software\\Tree"));
		}

		[Fact]
		public void EmptyOrInvalidFileNamesAreRefused()
		{
			Export("OnExportClicked", " ");
			Export("OnExportClicked", "what?");
			// A blank name and a name with ? are each refused with their own message, and the
			// screen stays on ExportKey.
			Assert.Equal(new[] { "Please enter a file name.", "Invalid file name." }, Messages.ToArray());
			Assert.Equal("ExportKey", ActiveMode);
		}

		[Fact]
		public void StorageCardThatIsNotInsertedOffersOnlyItsOwnFolder()
		{
			// Removing the card's folder makes the card count as not inserted.
			Directory.Delete(Path.Combine(Folder, "\\Storage Card"));
			SelectKey(RegistryHive.HKLM, "Software\\Tree");
			Click("OnExportClicked");
			// Index 2 of the location list is Storage Card.
			Get<ComboBox>("ExportLocationComboBox").SelectedIndex = 2;
			Assert.Equal("Storage Card", Get<ComboBox>("ExportLocationComboBox").Text);
			// None is the only folder offered.
			Assert.Single(Get<ComboBox>("ExportFolderComboBox").Items);
			Assert.Equal("None", Get<ComboBox>("ExportFolderComboBox").Text);
		}

		[Fact]
		public void ImportReadsContinuationLinesDefaultValuesExistingKeysAndUnknownRoots()
		{
			// A hand-written file with a hex value split over an indented continuation line and a
			// key under the unknown root HKEY_NOWHERE.
			File.WriteAllText(Path.Combine(Folder, "\\My Documents", "hand.reg"),
				"REGEDIT4\r\n\r\n[HKEY_LOCAL_MACHINE\\Software\\Tree]\r\n@=\"root default\"\r\n\"number\"=dword:0000000a\r\n" +
				"\"bin\"=hex:01,02,\\\r\n  03,04\r\n\r\n[HKEY_NOWHERE\\Lost]\r\n\"x\"=\"y\"\r\n");
			Import("hand.reg");
			RegistryKey tree = Key(RegistryHive.HKLM, "Software\\Tree");
			Assert.Equal("root default", tree.Values["Default"].StringValue);
			Assert.Equal(10u, BitConverter.ToUInt32(tree.Values["number"].Data, 0));
			Assert.Equal(new byte[] { 1, 2, 3, 4 }, tree.Values["bin"].Data);
			// The key under the unknown root ends up in HKCR.
			Assert.Equal("y", Key(RegistryHive.HKCR, "Lost").Values["x"].StringValue);
			ChangeSet import = (ChangeSet)Get<ChangeTracker>("Tracker").NewestChange;
			// Tree already exists, so only Lost is a new key. The default, number, bin and x
			// values make the four value changes.
			Assert.Single(import.NewKeys);
			Assert.Equal(4, import.ValueChanges.Count);
		}
	}
}
