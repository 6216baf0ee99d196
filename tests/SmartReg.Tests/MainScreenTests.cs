/*
 * Drives the main window through the Device base's helpers. The constructor builds HKLM\Software\A
 * with three subkeys and two values, then starts the form, so every test begins on the Keys screen
 * with that data in place. The tests cover tree expansion and the value list, label placement, the
 * left soft key, sibling and parent navigation, options and their persistence, the About screen
 * and the purchase message.
 */
using System.Drawing;
using System.Windows.Forms;
using SmartReg;
using Xunit;

namespace SmartReg.Tests
{
	public class MainScreenTests : Device
	{
		public MainScreenTests()
		{
			MakeKey(RegistryHive.HKLM, "Software\\A\\B1");
			MakeKey(RegistryHive.HKLM, "Software\\A\\B2");
			MakeKey(RegistryHive.HKLM, "Software\\A\\B3");
			// Values are given as name and data pairs; count is 26, which the default list base
			// shows as 1A.
			MakeKey(RegistryHive.HKLM, "Software\\A", "count", 26u, "name", "text");
			Start();
		}

		[Fact]
		public void ExpandingListsSubkeysAndSelectingListsValuesInTheListBase()
		{
			// Node 2 is HKEY_LOCAL_MACHINE, the third hive. Before expansion its only child is a
			// dummy placeholder; expanding loads the real subkeys, and each of those starts with
			// its own dummy.
			TreeNode hklm = Get<TreeView>("FolderTree").Nodes[2];
			Assert.Equal("dummy", hklm.Nodes[0].Text);
			hklm.Expand();
			Assert.Equal("Software", hklm.Nodes[0].Text);
			Assert.Equal("dummy", hklm.Nodes[0].Nodes[0].Text);

			SelectKey(RegistryHive.HKLM, "Software\\A");
			ListView list = List("KeyListView");
			Assert.Equal("count", list.Items[0].Text);
			Assert.Equal("1A", list.Items[0].SubItems[1].Text);
			Assert.Equal("text", list.Items[1].SubItems[1].Text);
			Assert.Equal("HKLM\\Software\\A", Get<Label>("KeyPathLabel").Text);
		}

		[Fact]
		public void KeyPathAndSearchStatusLieInsideTheClientAreaOnScreen()
		{
			// Clipping the client rectangle to the working area means a label pushed off the
			// usable screen counts as outside.
			Rectangle client = Rectangle.Intersect(Form.RectangleToScreen(Form.ClientRectangle), Screen.PrimaryScreen.WorkingArea);
			foreach (string name in new[] { "KeyPathLabel", "SearchStatusLabel" })
			{
				Label label = Get<Label>(name);
				Rectangle shown = label.Parent.RectangleToScreen(label.Bounds);
				Assert.True(shown.Top >= client.Top && shown.Bottom <= client.Bottom, name + " at " + shown + ", client area " + client);
			}
		}

		[Fact]
		public void LeftSoftKeySwitchesKeysAndValues()
		{
			// Done toggles between Keys and Values, and menu item 0 names the mode the next press
			// leads to.
			Done();
			Assert.Equal("Values", ActiveMode);
			Assert.Equal("Keys", Form.Menu.MenuItems[0].Text);
			Done();
			Assert.Equal("Keys", ActiveMode);
			Assert.Equal("Values", Form.Menu.MenuItems[0].Text);
		}

		[Fact]
		public void GoToParentSiblingsAndRoot()
		{
			SelectKey(RegistryHive.HKLM, "Software\\A\\B2");
			Click("OnFirstSiblingClicked");
			Assert.Equal("B1", CurrentKey.Name);
			Click("OnLastSiblingClicked");
			Assert.Equal("B3", CurrentKey.Name);
			Click("OnParentKeyClicked");
			Assert.Equal("HKLM\\Software\\A", CurrentKey.NameIncludingRoot);
			Click("OnRootKeyClicked");
			Assert.Equal("HKLM\\", CurrentKey.NameIncludingRoot);
		}

		[Fact]
		public void OptionsAreSavedAppliedAndKeptAcrossRuns()
		{
			SelectKey(RegistryHive.HKLM, "Software\\A");
			Click("OnOptionsClicked");
			Assert.Equal("Options", ActiveMode);
			Assert.True(Get<CheckBox>("BothPanesCheck").Checked);
			// Index 0 of the list base is Decimal and index 2 of the text size is Large, as the
			// saved settings below confirm; Large gives a 10 point tree font.
			Get<ComboBox>("listBaseCombo").SelectedIndex = 0;
			Get<ComboBox>("textSizeCombo").SelectedIndex = 2;
			Get<CheckBox>("BothPanesCheck").Checked = false;
			Done();
			Assert.Equal("Keys", ActiveMode);
			Assert.Equal("26", List("KeyListView").Items[0].SubItems[1].Text);
			Assert.Equal(10f, Get<TreeView>("FolderTree").Font.Size);

			AppSettings saved = new AppSettings();
			saved.Load();
			Assert.Equal("Decimal", saved.DWordListBase);
			Assert.Equal("Large", saved.TextSize);
			Assert.False(saved.ShowBothPanes);
			Assert.Equal("HKLM\\Software\\A", saved.LastKeyViewed);

			// Disposing and starting again checks that the last key and the decimal base come back
			// from the saved settings.
			Form.Dispose();
			Start();
			Assert.Equal("HKLM\\Software\\A", CurrentKey.NameIncludingRoot);
			Assert.Equal("26", List("KeyListView").Items[0].SubItems[1].Text);
		}

		[Fact]
		public void CancelLeavesOptionsAsTheyWere()
		{
			Click("OnOptionsClicked");
			Get<ComboBox>("listBaseCombo").SelectedIndex = 2;
			// Back leaves the options unsaved, so the stored base stays at its Hexadecimal
			// default.
			Click("OnBackClicked");
			AppSettings saved = new AppSettings();
			saved.Load();
			Assert.Equal("Hexadecimal", saved.DWordListBase);
		}

		[Fact]
		public void AboutShowsVersionAndTrialThenGoesBack()
		{
			Click("OnAboutClicked");
			Assert.Equal("About", ActiveMode);
			Assert.True(Get<Panel>("AboutPanel240").Visible);
			Assert.Equal("SmartReg " + AppHelper.GetVersionText(), Get<Label>("AboutVersionLabel240").Text);
			Assert.Equal("Trial Version (14 days remaining)", Get<Label>("FooterSizeLabel").Text);
			Done();
			Assert.Equal("Keys", ActiveMode);
		}

		[Fact]
		public void PurchaseShowsItsMessage()
		{
			Click("OnPurchaseClicked");
			Assert.Contains("purchase", Messages[0]);
		}
	}
}
