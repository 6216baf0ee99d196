/*
 * Runs the main form of a registry editor. Start-up builds the hive tree, the change tracker and
 * the menus. ShowScreen switches panels and keeps a stack of earlier screens, and the left soft
 * key acts on whichever screen is active. Key and value edits open, write, flush and close a
 * RegistryKey, reload it, and add a record to the tracker, whose events then set Undo/Redo and
 * rebuild the tree. Search runs on a background thread and reports to the UI through BeginInvoke.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SmartReg
{
	// The rest of MainForm: start-up, screens, the left soft key, the tree and value list, search,
	// favourites and the change history.
	public partial class MainForm : System.Windows.Forms.Form
	{
		#region Start-up
		private void OnMainFormLoad(object sender, System.EventArgs e)
		{
			// This runs before anything else is built, because the label it fills decides below
			// whether start-up goes on at all.
			CheckTrialStatus();
			// CheckTrialStatus sets the trial labels only while the trial runs; otherwise the
			// program is ending, and the closed form keeps no menu.
			if (ValueLabel.Text.Length == 0)
			{
				Menu = null;
				return;
			}
			// A device shows the form over its whole screen.
			Bounds = Screen.PrimaryScreen.WorkingArea;
			Splash splash = new Splash();
			splash.Show(ValueLabel.Text);
			// DoEvents lets the splash paint before the slow loading below holds the UI thread.
			Application.DoEvents();

			Settings.Load();
			// The saved path is copied to a local now, so a tree selection made before the queued
			// delegate runs, which saves a new LastKeyViewed, cannot change the key reopened.
			string lastKeyViewed = Settings.LastKeyViewed;
			// OpenKeySearch finds a hive's root node by the hive's offset from HKCR, so the root
			// nodes must sit in the enum's order.
			Registry = new RegistryHelper(
				new RegistryKey(RegistryHive.HKCR, "HKEY_CLASSES_ROOT", ""),
				new RegistryKey(RegistryHive.HKCU, "HKEY_CURRENT_USER", ""),
				new RegistryKey(RegistryHive.HKLM, "HKEY_LOCAL_MACHINE", ""),
				new RegistryKey(RegistryHive.HKU, "HKEY_USERS", ""));
			Tracker = new ChangeTracker(Registry);
			// Both events keep the form in step with recorded changes: one sets the Undo/Redo
			// items, the other rebuilds the tree.
			Tracker.ChangeOccurred += new ChangeTracker.ChangeHandler(OnChangeOccurred);
			Tracker.KeyChangeOccurred += new ChangeTracker.KeyChangeHandler(OnKeyChangeOccurred);

			ChangeHistoryList = new ChangeHistoryListBox();
			HistoryPanel.Controls.Add(ChangeHistoryList);
			ChangeHistoryList.KeyPress += new KeyPressEventHandler(OnKeyPressEnterSelect);
			FolderTree.BeforeExpand += new TreeViewCancelEventHandler(OnFolderTreeBeforeExpand);
			FolderTree.ContextMenu = TreeContextMenu;
			KeyListView.ContextMenu = TreeContextMenu;
			ExportLocationComboBox.Items.Add("Main Memory");
			ExportLocationComboBox.Items.Add("Storage");
			ExportLocationComboBox.Items.Add("Storage Card");
			foreach (RegistryKey root in Registry.HiveKeys)
				FolderTree.Nodes.Add(NewTreeNode(root));

			// These run after the controls exist and before the first ShowScreen, which applies
			// the screen's menu.
			SaveLayoutState();
			RegisterScreenMenus();
			BuildContextMenu();
			// The log of earlier runs is read now, so Edit > Undo/Redo are set from the start.
			Tracker.Reload();
			// The handler ignores its arguments and only reads the tracker, so passing nulls sets
			// Undo/Redo from the log just read.
			OnChangeOccurred(null, null);
			LoadFavourites();
			ApplyFontSize(Settings.TextSize);
			ApplyScreenLayout();
			// Showing Keys also starts the screen stack empty.
			ShowScreen(ViewMode.Keys);
			splash.Close();
			// The tree takes a selection once it is on screen.
			BeginInvoke(new MethodInvoker(delegate
			{
				// A saved path with a backslash after its first character is reopened; any other
				// text selects the first root node.
				if (lastKeyViewed.IndexOf('\\') > 0)
					OpenRegistryKeyPath(lastKeyViewed);
				else
					FolderTree.SelectedNode = FolderTree.Nodes[0];
			}));
		}

		/// <summary>
		/// The node keeps its RegistryKey in Tag. A key with subkeys gets one child named "dummy",
		/// so the tree shows it as expandable, and its real subkeys are loaded when it is expanded.
		/// </summary>
		private TreeNode NewTreeNode(RegistryKey key)
		{
			TreeNode node = new TreeNode(key.Name);
			node.Tag = key;
			key.QueryInfo();
			if (key.SubKeyCount > 0)
				node.Nodes.Add("dummy");
			return node;
		}
		#endregion

		#region Screens
		/// <summary>
		/// Shows a screen. Unset goes back to the screen before; remember false leaves the screen
		/// being left off that list. The main screen starts the list afresh.
		/// </summary>
		private void ShowScreen(ViewMode screenToShow, bool remember)
		{
			// Unset pops the screen to return to, or falls back to Keys when the stack is empty.
			// remember is forced false so the screen being left is not pushed again.
			if (screenToShow == ViewMode.Unset)
			{
				screenToShow = UndoStack.Count > 0 ? (ViewMode)UndoStack.Pop() : ViewMode.Keys;
				remember = false;
			}
			// Keys and Values are top screens and clear the stack; any other screen pushes the one
			// being left, unless that is Unset or the same screen. From Keys, opening Options
			// pushes Keys and then Search pushes Options; going back twice pops Options, then
			// Keys.
			if (screenToShow == ViewMode.Keys || screenToShow == ViewMode.Values)
				UndoStack.Clear();
			else if (remember && ActiveMode != ViewMode.Unset && ActiveMode != screenToShow)
				UndoStack.Push(ActiveMode);
			// The old panel is hidden while ActiveMode still names the old screen; the panel shown
			// afterwards is whatever currentPanel holds once ApplyScreenMenu has run.
			if (currentPanel != null)
				currentPanel.Visible = false;
			// previous lets PrepareScreen tell a return from a string-item screen apart from a
			// fresh entry to the multi-string list.
			ViewMode previous = ActiveMode;
			ActiveMode = screenToShow;
			ApplyScreenMenu();
			currentPanel.Visible = true;
			currentPanel.BringToFront();
			PrepareScreen(previous);
		}

		/// <summary>
		/// Fills the controls of the screen just shown.
		/// </summary>
		private void PrepareScreen(ViewMode previous)
		{
			switch (ActiveMode)
			{
				case ViewMode.Keys:
					FolderTree.BringToFront();
					FolderTree.Focus();
					break;
				case ViewMode.Values:
					KeyListView.BringToFront();
					KeyListView.Focus();
					// With values present but none selected, the first row is selected and focused
					// on arrival.
					if (KeyListView.Items.Count > 0 && KeyListView.SelectedIndices.Count == 0)
						KeyListView.Items[0].Selected = KeyListView.Items[0].Focused = true;
					break;
				case ViewMode.NewKey:
					ShowValueName("");
					break;
				case ViewMode.RenameKey:
					// These cases read CurrentKey, CopiedKey, SelectedValue or CopiedValue without
					// a null check, so each must be set before its screen is shown.
					ShowValueName(CurrentKey.Name);
					break;
				case ViewMode.PasteKey:
					ShowValueName(CopiedKey.Name);
					break;
				case ViewMode.RenameValue:
					ShowValueName(SelectedValue.ValueName);
					break;
				case ViewMode.PasteValue:
					ShowValueName(CopiedValue.ValueName);
					break;
				case ViewMode.NewValue:
					ShowValueEditor(NewRegistryValue, "");
					break;
				case ViewMode.EditValue:
					// CurrentRegistryValue is the selected value itself, not a copy; SaveTextValue
					// works on its own clone.
					CurrentRegistryValue = SelectedValue;
					ShowValueEditor(SelectedValue, SelectedValue.ValueName);
					break;
				case ViewMode.Search:
					if (SearchModeComboBox.SelectedIndex < 0)
						SearchModeComboBox.SelectedIndex = 0;
					SearchTextBox.Focus();
					break;
				case ViewMode.EditMultiString:
					// Coming back from adding or editing one string keeps the list and the working
					// clone as they are, so item edits survive; only a fresh entry reloads them
					// from SelectedValue.
					if (previous != ViewMode.AddMultiStringItem && previous != ViewMode.EditMultiStringItem)
					{
						MultiStringNameLabel.Text = SelectedValue.ValueName;
						MultiStringNameLabel.Visible = true;
						MultiStringNameTextBox.Visible = false;
						// The clone takes the edits, so SelectedValue.Data stays the data before,
						// which SaveEditedValue compares against.
						CurrentRegistryValue = (RegistryValue)SelectedValue.Clone();
						LoadMultiStringItems();
					}
					break;
				case ViewMode.AddMultiStringItem:
					StringItemCaptionLabel.Text = "New String Value:";
					StringItemTextBox.Text = "";
					StringItemTextBox.Focus();
					break;
				case ViewMode.EditMultiStringItem:
					StringItemCaptionLabel.Text = "Edit String Value:";
					// The first selected row is read, so the string list must have a selection
					// when this screen opens.
					StringItemTextBox.Text = StringListView.Items[StringListView.SelectedIndices[0]].Text;
					StringItemTextBox.Focus();
					break;
				case ViewMode.EditBinary:
				case ViewMode.NewBinary:
					// The hex grid is built once, on the first binary screen, and reused after.
					if (!GridBuilt)
						BuildHexGrid();
					if (ActiveMode == ViewMode.NewBinary)
					{
						BeginHexEdit();
						break;
					}
					// Cursor and scroll return to the first byte, and Data is a copy, so edits
					// stay off SelectedValue until Done writes a clone of DraftRegistryValue that
					// carries them.
					ScrollOffset = CursorIndex = 0;
					Data = (byte[])SelectedValue.Data.Clone();
					BinaryNameLabel.Text = SelectedValue.ValueName;
					BinaryNameLabel.Visible = true;
					BinaryNameTextBox.Visible = false;
					DraftRegistryValue = SelectedValue;
					SelectedBytesItem = ByteEditItem;
					SelectedCharsItem = CharEditItem;
					ShowLeftPane();
					FillHexRows(Data, ScrollOffset);
					break;
				case ViewMode.Favourites:
					LoadFavourites();
					break;
				case ViewMode.History:
					ChangeHistoryList.Focus();
					break;
				case ViewMode.Import:
					LoadRegFiles();
					break;
				case ViewMode.ExportKey:
				case ViewMode.ExportAll:
					ExportFileTextBox.Text = "";
					// Setting SelectedIndex to the index it already has raises no change, so with
					// 0 already chosen OnRootLocationChanged is called directly instead.
					if (ExportLocationComboBox.SelectedIndex != 0)
						ExportLocationComboBox.SelectedIndex = 0;
					else
						OnRootLocationChanged(this, EventArgs.Empty);
					ExportFileTextBox.Focus();
					break;
				case ViewMode.Options:
					RefreshOptionChecks();
					break;
				case ViewMode.ChangeDetails:
					UpdateDetailView();
					break;
			}
		}

		/// <summary>
		/// The name and data of a String, Expandable String or DWord value; a DWord also gets its
		/// numeric base. An empty name means a new value, whose name is typed.
		/// </summary>
		private void ShowValueEditor(RegistryValue value, string name)
		{
			// A new value shows the name text box for typing; an existing one shows its name in
			// the fixed label.
			ShowValueName("");
			bool isNew = name.Length == 0;
			NameTextBox.Visible = isNew;
			NameLabel.Visible = !isNew;
			NameLabel.Text = name;
			TypeCaptionLabel.Visible = true;
			// Any type that is neither DWord nor String is captioned Expandable String.
			TypeCaptionLabel.Text = value.Type == ValueType.DWord ? "DWord" : value.Type == ValueType.String ? "String" : "Expandable String";
			DataTextBox.Visible = true;
			bool isDWord = value.Type == ValueType.DWord;
			BaseLabel.Visible = isDWord;
			BaseComboBox.Visible = isDWord;
			if (isDWord)
			{
				// The value takes the editor's base from the settings before StringValue is read
				// below, so the text is in that base.
				value.NumericBase = Settings.DWordBase;
				// Emptied first, so that choosing the base converts no old text.
				DataTextBox.Text = "";
				BaseComboBox.SelectedItem = Settings.DWordBase;
			}
			// A new value starts with an empty data box, a DWord included.
			DataTextBox.Text = isNew ? "" : value.StringValue;
			if (isNew)
				NameTextBox.Focus();
			else
				DataTextBox.Focus();
		}

		private void RefreshScreen(bool reloadLog)
		{
			ReloadEntries(reloadLog);
		}

		private void HideValueLabels()
		{
			NameLabel.Visible = false;
			MultiStringNameLabel.Visible = false;
			BinaryNameLabel.Visible = false;
		}

		private void OnLeftMenuClick(object sender, System.EventArgs e)
		{
			OnDoneClicked(sender, e);
		}

		/// <summary>
		/// The left soft key: what each screen's "Done", "Find", "Paste", "Rename", "Export",
		/// "Import", "Add", "Goto" or "Details" names.
		/// </summary>
		private void OnDoneClicked(object sender, System.EventArgs e)
		{
			switch (ActiveMode)
			{
				// On the two main screens the key switches between keys and values.
				case ViewMode.Keys:
					ShowScreen(ViewMode.Values);
					break;
				case ViewMode.Values:
					ShowScreen(ViewMode.Keys);
					break;
				case ViewMode.NewKey:
					CreateNewKey();
					break;
				case ViewMode.RenameKey:
					RenameSelectedKey();
					break;
				case ViewMode.PasteKey:
					PasteKey();
					break;
				case ViewMode.NewValue:
				case ViewMode.EditValue:
					SaveTextValue();
					break;
				case ViewMode.EditMultiString:
				case ViewMode.NewMultiString:
					SaveStringValues(CurrentRegistryValue);
					// A new multi-string passes its typed name; an edit passes null, so
					// SaveEditedValue compares with the selected value's data.
					SaveEditedValue(CurrentRegistryValue, ActiveMode == ViewMode.NewMultiString ? MultiStringNameTextBox.Text : null);
					break;
				case ViewMode.EditBinary:
				case ViewMode.NewBinary:
					// A byte cell still holding text, such as a single hex digit that
					// byte_KeyPress has not yet applied, is applied first so it is saved; hex and
					// character cells use different converters.
					if (ActiveEditor != null && HexByteBoxes.Contains(ActiveEditor) && ActiveEditor.TextLength > 0)
						ApplyHexEdit(ActiveEditor);
					else if (ActiveEditor != null && CharByteBoxes.Contains(ActiveEditor) && ActiveEditor.TextLength > 0)
						ApplyAsciiEdit(ActiveEditor);
					// The edited bytes go on a clone of DraftRegistryValue, so for an edit
					// SelectedValue keeps its old data for the comparison in SaveEditedValue.
					RegistryValue draft = (RegistryValue)DraftRegistryValue.Clone();
					draft.Data = Data;
					SaveEditedValue(draft, ActiveMode == ViewMode.NewBinary ? BinaryNameTextBox.Text : null);
					break;
				case ViewMode.AddMultiStringItem:
					AddNewListEntry();
					break;
				case ViewMode.EditMultiStringItem:
					// The edited text goes into the list row, the working value is rebuilt from
					// the list, and Unset pops back to the multi-string screen.
					StringListView.Items[StringListView.SelectedIndices[0]].Text = StringItemTextBox.Text;
					SaveStringValues(CurrentRegistryValue);
					ShowScreen(ViewMode.Unset, false);
					break;
				case ViewMode.RenameValue:
				case ViewMode.PasteValue:
					RenameOrPasteValue();
					break;
				case ViewMode.Search:
					// A regex search starts only when its pattern passes IsValidRegexPattern;
					// other modes start at once.
					if (GetSearchMode() != RegistryKey.SearchMode.Regex || IsValidRegexPattern(SearchTextBox.Text))
						StartSearch();
					break;
				case ViewMode.SearchResults:
					OpenSelectedSearchResult();
					break;
				case ViewMode.Favourites:
					OpenSelectedFavorite();
					break;
				case ViewMode.History:
					if (ChangeHistoryList.SelectedIndex > -1)
						ShowScreen(ViewMode.ChangeDetails);
					break;
				case ViewMode.Import:
					OnImportClick(sender, e);
					break;
				case ViewMode.ExportKey:
					// An export screen closes only when the export reports success; otherwise it
					// stays open for another try.
					if (ExportSelectedToFile())
						ShowScreen(ViewMode.Unset);
					break;
				case ViewMode.ExportAll:
					if (ExportAllToFile())
						ShowScreen(ViewMode.Unset);
					break;
				case ViewMode.Options:
					// The option controls are copied into the settings and written to the registry
					// before the screen closes.
					Settings.ShowBothPanes = BothPanesCheck.Checked;
					Settings.ShowNavInfo = ShowKeyPathCheckBox.Checked;
					Settings.ShowValueHeadings = ShowValueHeadingsCheckBox.Checked;
					Settings.TextSize = SelectedTextSize;
					Settings.DWordListBase = SelectedListBaseString;
					Settings.Save();
					// The list is refilled once its panel shows again; a hidden ListView given a
					// new font draws no heading row under Mono.
					ShowScreen(ViewMode.Unset);
					// Font and pane layout are applied after the main panel is back, then the
					// values are listed again so the new list base and font take effect.
					ApplyFontSize(Settings.TextSize);
					LayoutPanes();
					if (CurrentKey != null)
						ShowValues(CurrentKey.Values);
					break;
				default:
					// Any other screen goes back to the one before it.
					ShowScreen(ViewMode.Unset);
					break;
			}
		}

		/// <summary>
		/// Builds the Keys screen's menu on the base menu. favouritesMenu hands back the Favourites
		/// submenu, whose two fixed items LoadFavourites keeps while it rebuilds the shortcuts
		/// after them.
		/// </summary>
		private MainMenu BuildKeysMenu(ref MenuItem favouritesMenu)
		{
			MainMenu menu = BuildBaseMenu();
			LeftMenuItem.Text = "Values";
			RightMenuItem.Text = "Menu";

			MenuItem newItem = AddMenuItem(RightMenuItem, "New", null);
			AddMenuItem(newItem, "Key", new EventHandler(OnNewKeyClicked));
			AddMenuItem(newItem, "-", null);
			AddMenuItem(newItem, "String", new EventHandler(OnNewStringClicked));
			AddMenuItem(newItem, "Binary", new EventHandler(OnNewBinaryClicked));
			AddMenuItem(newItem, "DWord", new EventHandler(OnNewDWordClicked));
			AddMenuItem(newItem, "Multi-String", new EventHandler(OnNewMultiStringClicked));
			AddMenuItem(newItem, "Expandable String", new EventHandler(OnNewExpandStringClicked));

			MenuItem editItem = AddMenuItem(RightMenuItem, "Edit", null);
			KeysUndoMenuItem = AddMenuItem(editItem, "Undo", new EventHandler(OnUndoClicked));
			KeysRedoMenuItem = AddMenuItem(editItem, "Redo", new EventHandler(OnRedoClicked));
			// Undo and Redo take the current enabled flags when the menu is built.
			KeysUndoMenuItem.Enabled = UndoEnabled;
			KeysRedoMenuItem.Enabled = RedoEnabled;
			AddMenuItem(editItem, "-", null);
			AddMenuItem(editItem, "Delete Key", new EventHandler(OnDeleteKeyClicked));
			AddMenuItem(editItem, "Rename Key", new EventHandler(OnRenameKeyClicked));
			AddMenuItem(editItem, "-", null);
			AddMenuItem(editItem, "Cut Key", new EventHandler(OnDeleteSubkeyClicked));
			AddMenuItem(editItem, "Copy Key", new EventHandler(OnCutClicked));
			KeysPasteMenuItem = AddMenuItem(editItem, "Paste", new EventHandler(OnPasteClicked));
			KeysPasteMenuItem.Enabled = false;
			AddMenuItem(RightMenuItem, "-", null);

			MenuItem searchItem = AddMenuItem(RightMenuItem, "Search", null);
			AddMenuItem(searchItem, "Find", new EventHandler(OnFindClicked));
			AddMenuItem(searchItem, "Find Next", new EventHandler(OnFindNextClicked));
			AddMenuItem(searchItem, "-", null);
			AddMenuItem(searchItem, "Find All", new EventHandler(OnFindAllClicked));
			AddMenuItem(searchItem, "Previous results", new EventHandler(OnPreviousResultsClicked));

			favouritesMenu = AddMenuItem(RightMenuItem, "Favourites", null);
			AddMenuItem(favouritesMenu, "Add Selected Value", new EventHandler(OnAddFavouriteClicked));
			AddMenuItem(favouritesMenu, "List All", new EventHandler(OnListAllClicked));

			MenuItem goToItem = AddMenuItem(RightMenuItem, "Go To", null);
			AddMenuItem(goToItem, "Parent Key", new EventHandler(OnParentKeyClicked));
			AddMenuItem(goToItem, "First Sibling", new EventHandler(OnFirstSiblingClicked));
			AddMenuItem(goToItem, "Last Sibling", new EventHandler(OnLastSiblingClicked));
			AddMenuItem(goToItem, "Root Key", new EventHandler(OnRootKeyClicked));
			AddMenuItem(RightMenuItem, "-", null);

			MenuItem toolsItem = AddMenuItem(RightMenuItem, "Tools", null);
			AddMenuItem(toolsItem, "Change History", new EventHandler(OnChangeHistoryClicked));
			AddMenuItem(toolsItem, "-", null);
			AddMenuItem(toolsItem, "Import", new EventHandler(OnImportClicked));
			AddMenuItem(toolsItem, "Export", new EventHandler(OnExportClicked));
			AddMenuItem(toolsItem, "Export All", new EventHandler(OnExportAllClicked));

			AddMenuItem(RightMenuItem, "Options", new EventHandler(OnOptionsClicked));
			AddMenuItem(RightMenuItem, "About", new EventHandler(OnAboutClicked));
			AddMenuItem(RightMenuItem, "Purchase", new EventHandler(OnPurchaseClicked));
			AddMenuItem(RightMenuItem, "Exit", new EventHandler(OnExitClicked));
			return menu;
		}

		private void OnRenameKeyClicked(object sender, System.EventArgs e)
		{
			// A hive root has no Parent and is not renamed, and RenameSelectedKey reads Parent
			// without a check.
			if (CurrentKey != null && CurrentKey.Parent != null)
				ShowScreen(ViewMode.RenameKey);
		}
		#endregion

		#region Tree and value list
		private void OnFolderTreeBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			RegistryKey key = (RegistryKey)e.Node.Tag;
			// Subkeys are read only when a node is about to open.
			key.LoadSubKeys();
			PopulateTreeNode(e.Node);
		}

		private void OnFolderTreeAfterSelect(object sender, TreeViewEventArgs e)
		{
			// Each selection loads the key, drops the selected value, lists the values and stores
			// the key as last viewed, writing all settings to the registry every time.
			CurrentKey = (RegistryKey)e.Node.Tag;
			SelectedValue = null;
			CurrentKey.Load();
			ShowValues(CurrentKey.Values);
			SaveLastKeyViewed(null);
			Settings.Save();
		}

		/// <summary>
		/// Lists the values of the selected key, DWords in the list numeric base, and selects the
		/// value named selectName.
		/// </summary>
		private void ShowValues(RegistryValueCollection values, string selectName)
		{
			KeyListView.BeginUpdate();
			KeyListView.Items.Clear();
			foreach (RegistryValue value in values)
			{
				// Each value is formatted in the list base before its text is read.
				value.NumericBase = Settings.DWordListBase;
				ListViewItem item = new ListViewItem(value.ValueName);
				// Nul characters in the text show as spaces in the list.
				item.SubItems.Add(value.StringValue.Replace("\0", " "));
				// Image 2 marks the three text types; every other type gets image 3.
				item.ImageIndex = value.Type == ValueType.String || value.Type == ValueType.ExpandString || value.Type == ValueType.MultiString ? 2 : 3;
				KeyListView.Items.Add(item);
				// Names match without regard to case; when no name matches selectName,
				// SelectedValue is left as it was.
				if (string.Compare(value.ValueName, selectName, true) == 0)
				{
					item.Selected = item.Focused = true;
					SelectedValue = value;
				}
			}
			KeyListView.EndUpdate();
			if (CurrentKey != null)
				KeyPathLabel.Text = ShortenPathMiddle(CurrentKey.NameIncludingRoot);
		}

		private void SelectKey(RegistryKey key)
		{
			OpenKeySearch(key);
		}

		/// <summary>
		/// Selects the key with the same path in the tree, expanding the way to it. Where a part
		/// no longer exists, the deepest key that does is selected.
		/// </summary>
		private bool OpenKeySearch(RegistryKey key)
		{
			// The hive's root node is taken by position, the hive's offset from HKCR.
			TreeNode node = FolderTree.Nodes[(int)(key.Hive - RegistryHive.HKCR)];
			bool found = true;
			// Empty parts, from a leading, trailing or doubled backslash, are skipped. For
			// "Software\Foo", the root is expanded and "Software" found, then that node is
			// expanded and "Foo" looked up; if "Foo" is gone, the Software node is selected and
			// false returned.
			foreach (string part in key.SubPath.Split('\\'))
			{
				if (part.Length == 0)
					continue;
				// Expanding first raises BeforeExpand, which loads the children the part is
				// searched in.
				node.Expand();
				TreeNode child = FindTreeNodeByText(node.Nodes, part);
				if (child == null)
				{
					found = false;
					break;
				}
				node = child;
			}
			FolderTree.SelectedNode = node;
			node.EnsureVisible();
			return found;
		}

		private void ShowChildKey(RegistryEntry favourite)
		{
			// The favourite becomes a key with an empty name; when part of its path is gone, the
			// deepest existing key stays selected and the message is shown.
			if (!OpenKeySearch(new RegistryKey(favourite.Hive, "", favourite.Path)))
				AppHelper.ShowMessage(string.Format("The key {0} no longer exists.", favourite));
			ShowScreen(ViewMode.Keys);
		}

		/// <summary>
		/// Reloads the tree after a change made elsewhere and selects the same key again.
		/// </summary>
		private void RefreshTree()
		{
			// Each root is collapsed and emptied back to a single placeholder, so its children are
			// read again; the key shown before is then found by its path.
			RegistryKey current = CurrentKey;
			foreach (TreeNode root in FolderTree.Nodes)
			{
				root.Collapse();
				root.Nodes.Clear();
				((RegistryKey)root.Tag).QueryInfo();
				if (((RegistryKey)root.Tag).SubKeyCount > 0)
					root.Nodes.Add("dummy");
			}
			if (current != null)
				OpenKeySearch(current);
			// CurrentKey is tested again because the path search may select a different, shallower
			// key; its values are reread from the registry.
			if (CurrentKey != null)
			{
				CurrentKey.LoadValues();
				ShowValues(CurrentKey.Values);
			}
		}

		/// <summary>
		/// Rebuilds the selected node's children and selects the child named name.
		/// </summary>
		private void RefreshSelectedNode(string name)
		{
			// A node with no children gets a placeholder so Expand raises BeforeExpand; collapsing
			// and expanding reloads the children, then the named child is selected when it exists.
			TreeNode parent = FolderTree.SelectedNode;
			if (parent.Nodes.Count == 0)
				parent.Nodes.Add("dummy");
			parent.Collapse();
			parent.Expand();
			TreeNode child = FindTreeNodeByText(parent.Nodes, name);
			if (child != null)
				FolderTree.SelectedNode = child;
		}

		private void RenameSelectedKey()
		{
			string newName = NameTextBox.Text.Trim();
			if (!IsNewName(newName, CurrentKey.Parent.SubKeys.Contains(newName), "Subkey already exists"))
				return;
			string oldName = CurrentKey.Name;
			// After the rename the parent is selected and its children rebuilt, so the tree shows
			// the key under its new name, selected.
			RegistryKey renamed = RegistryChange.RenameKey(CurrentKey, newName);
			FolderTree.SelectedNode = FolderTree.SelectedNode.Parent;
			RefreshSelectedNode(newName);
			// The record holds the new full path and the old short name.
			AddHistoryEntry(new KeyRenamedChange(DateTime.Now, renamed.NameIncludingRoot, oldName));
			ShowScreen(ViewMode.Keys);
		}

		private void PasteKey()
		{
			string newName = NameTextBox.Text.Trim();
			// Subkeys are loaded first, so the duplicate check sees every existing name.
			CurrentKey.LoadSubKeys();
			if (!IsNewName(newName, CurrentKey.SubKeys.Contains(newName), "Subkey already exists"))
				return;
			Cursor.Current = Cursors.WaitCursor;
			// The name and parent set next go on the clone, not on CopiedKey, which can then be
			// pasted again.
			RegistryKey copy = (RegistryKey)CopiedKey.Clone();
			copy.Name = newName;
			copy.Parent = CurrentKey;
			// The parent is held open around SaveTree and flushed before it is closed.
			CurrentKey.Open();
			copy.SaveTree();
			CurrentKey.Flush();
			CurrentKey.Close();
			RefreshSelectedNode(newName);
			// The record holds the parent's path with its value list and key snapshot, both taken
			// after the paste.
			AddHistoryEntry(new KeyPastedChange(DateTime.Now, CurrentKey.NameIncludingRoot, BuildValueList(CurrentKey), BuildKeySnapshot(CurrentKey)));
			Cursor.Current = Cursors.Default;
			ShowScreen(ViewMode.Keys);
		}

		/// <summary>
		/// Refuses an empty name and one that already exists, with the code's messages.
		/// </summary>
		private bool IsNewName(string name, bool exists, string existsMessage)
		{
			// The empty check comes first, so an empty name gets "Please enter a name" even when
			// exists is true.
			if (name.Length == 0)
			{
				AppHelper.ShowMessage("Please enter a name");
				return false;
			}
			if (exists)
			{
				AppHelper.ShowMessage(existsMessage);
				return false;
			}
			return true;
		}
		#endregion

		#region Values
		private static string RawName(RegistryValue value)
		{
			// The default value is stored under an empty name, so records and deletes use "" for
			// it whatever ValueName shows.
			return value.IsDefault ? "" : value.ValueName;
		}

		/// <summary>
		/// The record of a created value: ValueDataChange for a number, ValueDataAddedChange for an
		/// array, ValueDataReplacedChange for text.
		/// </summary>
		private RegistryChange CreationChange(RegistryValue value)
		{
			string key = CurrentKey.NameIncludingRoot;
			// The type alone picks the record; String, Expandable String and every type not listed
			// fall to the default case.
			switch (value.Type)
			{
				case ValueType.DWord:
					return new ValueDataChange(DateTime.Now, key, RawName(value), value.Type, value.Data);
				case ValueType.Binary:
				case ValueType.MultiString:
					return new ValueDataAddedChange(DateTime.Now, key, RawName(value), value.Type, value.Data);
				default:
					return new ValueDataReplacedChange(DateTime.Now, key, RawName(value), value.Type, value.Data);
			}
		}

		/// <summary>
		/// The record of changed data: ValueCreatedChange for a number, ValueDeletedChange for
		/// text, ValueRenamedChange for bytes (each keeps the data before), ValueUpdatedChange and
		/// ValueRewriteChange for expandable and multi-strings (data before and after).
		/// </summary>
		private RegistryChange UpdateChange(RegistryValue value, byte[] oldData)
		{
			// For the DWord, String and default cases the record holds only oldData, which
			// SaveEditedValue passes as SelectedValue.Data, the data before the edit.
			string key = CurrentKey.NameIncludingRoot;
			switch (value.Type)
			{
				case ValueType.DWord:
					return new ValueCreatedChange(DateTime.Now, key, RawName(value), value.Type, oldData);
				case ValueType.String:
					return new ValueDeletedChange(DateTime.Now, key, RawName(value), value.Type, oldData);
				case ValueType.ExpandString:
					return new ValueUpdatedChange(DateTime.Now, key, RawName(value), value.Type, oldData, value.Data);
				case ValueType.MultiString:
					return new ValueRewriteChange(DateTime.Now, key, RawName(value), value.Type, oldData, value.Data);
				default:
					return new ValueRenamedChange(DateTime.Now, key, RawName(value), value.Type, oldData);
			}
		}

		private void SaveTextValue()
		{
			// A clone is edited, so SelectedValue keeps the data before for the comparison and the
			// record in SaveEditedValue.
			RegistryValue value = ActiveMode == ViewMode.NewValue ? (RegistryValue)NewRegistryValue.Clone() : (RegistryValue)SelectedValue.Clone();
			// Any exception from setting the base or the text shows "Invalid value" and leaves the
			// screen open with nothing written.
			try
			{
				// The base is set before the text, so the text is read in the base chosen on
				// screen.
				if (value.Type == ValueType.DWord)
					value.NumericBase = SelectedBaseString;
				value.StringValue = DataTextBox.Text;
			}
			catch (Exception)
			{
				AppHelper.ShowMessage("Invalid value");
				return;
			}
			SaveEditedValue(value, ActiveMode == ViewMode.NewValue ? NameTextBox.Text : null);
		}

		/// <summary>
		/// Writes a new value under newName, or the edited data of the selected value when newName
		/// is null, and records the change.
		/// </summary>
		private void SaveEditedValue(RegistryValue value, string newName)
		{
			RegistryChange change;
			// A name means creation: it is trimmed, checked for empty and duplicate, then given to
			// the value.
			if (newName != null)
			{
				newName = newName.Trim();
				if (!IsNewName(newName, CurrentKey.Values.Contains(newName), "Value already exists"))
					return;
				value.ValueName = newName;
				change = CreationChange(value);
			}
			else if (SameBytes(SelectedValue.Data, value.Data))
			{
				ShowScreen(ViewMode.Values);
				return;
			}
			else
				change = UpdateChange(value, SelectedValue.Data);
			// WriteValue reloads the key's values, so the list and the selection by name below
			// read the stored data.
			WriteValue(value);
			AddHistoryEntry(change);
			ShowValues(CurrentKey.Values, value.ValueName);
			ShowScreen(ViewMode.Values);
		}

		private void WriteValue(RegistryValue value)
		{
			// Each write opens the key, flushes and closes it, then reloads Values so later
			// lookups see the change.
			CurrentKey.Open();
			CurrentKey.SaveValue(value);
			CurrentKey.Flush();
			CurrentKey.Close();
			CurrentKey.LoadValues();
		}

		private void DeleteValue(RegistryValue value)
		{
			CurrentKey.Open();
			// The delete goes by raw name, so the default value is deleted as "".
			CurrentKey.DeleteValue(RawName(value));
			CurrentKey.Flush();
			CurrentKey.Close();
			CurrentKey.LoadValues();
		}

		private void RenameOrPasteValue()
		{
			string newName = NameTextBox.Text.Trim();
			if (!IsNewName(newName, CurrentKey.Values.Contains(newName), "Value already exists"))
				return;
			// The source value is cloned and left untouched; IsDefault is cleared because the new
			// value has a real name.
			RegistryValue value = (RegistryValue)(ActiveMode == ViewMode.PasteValue ? CopiedValue : SelectedValue).Clone();
			value.ValueName = newName;
			value.IsDefault = false;
			// A paste is recorded as a creation; a rename deletes the old value first and records
			// old and new names, so the write below adds it under the new name.
			if (ActiveMode == ViewMode.PasteValue)
				AddHistoryEntry(CreationChange(value));
			else
			{
				DeleteValue(SelectedValue);
				AddHistoryEntry(new ValueNamesChange(DateTime.Now, CurrentKey.NameIncludingRoot, RawName(SelectedValue), newName));
			}
			WriteValue(value);
			ShowValues(CurrentKey.Values, newName);
			ShowScreen(ViewMode.Values);
		}

		/// <summary>
		/// Deletes the selected value; the record keeps its data for undo.
		/// </summary>
		private void DeleteActiveValue()
		{
			// The record is added before the delete, while SelectedValue still holds its name and
			// data.
			AddHistoryEntry(new ValueChange(DateTime.Now, CurrentKey.NameIncludingRoot, RawName(SelectedValue), SelectedValue.Type, SelectedValue.Data));
			DeleteValue(SelectedValue);
			SelectedValue = null;
			ShowValues(CurrentKey.Values);
		}

		private void OnDeleteValueClicked(object sender, System.EventArgs e)
		{
			// Nothing happens with no value selected or when the answer is No.
			if (SelectedValue != null && AppHelper.ShowMessage(string.Format("Are you sure you want to delete the value {0} ?", SelectedValue.ValueName),
				"SmartReg", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				DeleteActiveValue();
		}

		private void OnCutValueClicked(object sender, System.EventArgs e)
		{
			if (SelectedValue != null)
			{
				// The value is copied before it is deleted, so it can still be pasted.
				OnCopyValueClicked(sender, e);
				DeleteActiveValue();
			}
		}

		/// <summary>
		/// Reloads the key's values and records each with its data as a ValueChange;
		/// BuildValueNodeList below does the same with ValueDataChange records.
		/// </summary>
		private ChangeList BuildValueList(RegistryKey key)
		{
			ChangeList list = new ChangeList(Registry);
			key.LoadValues();
			foreach (RegistryValue value in key.Values)
				list.Add(new ValueChange(DateTime.Now, key.NameIncludingRoot, RawName(value), value.Type, value.Data));
			return list;
		}

		private ChangeList BuildValueNodeList(RegistryKey key)
		{
			ChangeList list = new ChangeList(Registry);
			key.LoadValues();
			foreach (RegistryValue value in key.Values)
				list.Add(new ValueDataChange(DateTime.Now, key.NameIncludingRoot, RawName(value), value.Type, value.Data));
			return list;
		}

		/// <summary>
		/// Typing a hex digit into a byte cell of the touch layout; two digits make the byte.
		/// </summary>
		private void byte_KeyPress(object sender, KeyPressEventArgs e)
		{
			// A key that is not a hex digit is left unhandled and reaches the box as usual.
			if ("0123456789abcdefABCDEF".IndexOf(e.KeyChar) == -1)
				return;
			ITextEditor box = (ITextEditor)sender;
			// A box holding one digit gets the second appended; otherwise it restarts with this
			// digit. Typing "3" then "f" gives "3f", which ApplyHexEdit takes.
			box.Text = (box.TextLength == 1 ? box.Text : "") + e.KeyChar;
			if (box.TextLength == 2)
				ApplyHexEdit(box);
			// Handled stops the box adding the character itself, since its text was set here.
			e.Handled = true;
		}
		#endregion

		#region Search
		/// <summary>
		/// Starts the search on the background thread, in the selected key or the whole registry.
		/// </summary>
		private void Find()
		{
			// Results live in a static list on RegistryKey shared by every search, so it is
			// cleared and the last result dropped first.
			RegistryKey.SearchResults.Clear();
			LastSearchResult = null;
			// IsFiltered picks which control gives the scope; with no selected key the whole
			// registry is searched anyway.
			bool wholeRegistry = IsFiltered ? WholeRegistryCheckBox.Checked : SearchScopeComboBox.SelectedIndex == 1;
			SearchRoots = wholeRegistry || CurrentKey == null
				? new RegistryKey[] { Registry.ClassesRootKey, Registry.CurrentUserKey, Registry.LocalMachineKey, Registry.UsersKey }
				: new RegistryKey[] { CurrentKey };
			foreach (RegistryKey root in SearchRoots)
			{
				// The handlers are assigned, not added, so a root searched again reports each
				// result once.
				root.ResultFound = new RegistryKey.ResultEventHandler(OnResultFound);
				root.SearchStatusChanged = new RegistryKey.SearchStatusHandler(OnSearchStatusChanged);
			}
			LastQuery = "Searching...";
			UpdateSearchMenuText(this, EventArgs.Empty);
			IsLoading = true;
			backgroundThread = new Thread(new ThreadStart(SearchThread));
			// As a background thread it does not keep the process alive at exit; results come back
			// to the UI through BeginInvoke.
			backgroundThread.IsBackground = true;
			backgroundThread.Start();
		}

		private void OnResultFound(object sender, SearchResultEventArgs e)
		{
			// This runs on the search thread, so the list row is added by a delegate queued to the
			// UI thread.
			BeginInvoke(new EventHandler(delegate { ResultsListView.Items.Add(new ListViewItem(ResultText(e.Entry))); }));
		}

		private void OnSearchStatusChanged(object sender, MessageEventArgs e)
		{
			// Only the text is stored here; no control is touched from the search thread.
			LastQuery = e.Message;
		}

		private static string ResultText(SearchResult entry)
		{
			// A key match shows its full path; a value match adds " : " and the value name.
			return entry.Value == null ? entry.Key.NameIncludingRoot : entry.Key.NameIncludingRoot + " : " + entry.Value.ValueName;
		}

		/// <summary>
		/// Called on the search thread when it ends; reports on the UI thread. A single Find then
		/// opens its first match.
		/// </summary>
		private void EndSearchDelegate(object sender, MessageEventArgs e)
		{
			BeginInvoke(new EventHandler(delegate
			{
				// The end message is followed by the count, so three results give the message then
				// " 3 found.".
				LastQuery = string.Format("{0} {1} found.", e.Message, RegistryKey.SearchResults.Count);
				UpdateSearchMenuText(this, EventArgs.Empty);
				// Find All and a stopped search open nothing; a plain Find opens the first match
				// and keeps it for the next step.
				if (!IsFindAll && !RegistryKey.IsSearchStopped)
				{
					if (RegistryKey.SearchResults.Count > 0)
						OpenSearchResult(LastSearchResult = RegistryKey.SearchResults[0]);
					else
						AppHelper.ShowMessage("No matches found.");
				}
			}));
		}

		/// <summary>
		/// Goes to the match after session; null stops a search that is running.
		/// </summary>
		private void ContinueSearch(SearchResult session)
		{
			if (session == null)
			{
				RegistryKey.IsSearchStopped = true;
				return;
			}
			// IndexOf gives -1 for a result no longer in the list, so next is 0; after the last
			// result next equals Count; both show "No more matches.".
			int next = ((System.Collections.IList)RegistryKey.SearchResults).IndexOf(session) + 1;
			if (next > 0 && next < RegistryKey.SearchResults.Count)
				OpenSearchResult(LastSearchResult = RegistryKey.SearchResults[next]);
			else
				AppHelper.ShowMessage("No more matches.");
		}

		private void DoEntireSearch()
		{
			IsFindAll = true;
			StartSearch();
		}

		private void OpenSelectedSearchResult()
		{
			// The selected row number is used as an index into SearchResults, so it is checked
			// against that count as well.
			if (ResultsListView.SelectedIndices.Count > 0 && ResultsListView.SelectedIndices[0] < RegistryKey.SearchResults.Count)
				OpenSearchResult(RegistryKey.SearchResults[ResultsListView.SelectedIndices[0]]);
		}

		private void OpenSearchResult(SearchResult entry)
		{
			// The result of the path search is ignored; if the key is gone, the deepest existing
			// key is shown.
			OpenKeySearch(entry.Key);
			if (entry.Value == null)
				ShowScreen(ViewMode.Keys);
			else
			{
				ShowValues(CurrentKey.Values, entry.Value.ValueName);
				ShowScreen(ViewMode.Values);
			}
		}
		#endregion

		#region Favourites
		private void GoToFavourite(RegistryEntry favourite)
		{
			ShowChildKey(favourite);
		}

		/// <summary>
		/// Fills the favourites list and puts a shortcut for each of the first five favourites in
		/// the Favourites menus.
		/// </summary>
		private void LoadFavourites()
		{
			FavouritesListView.Items.Clear();
			foreach (RegistryEntry favourite in Settings.Favourites)
				FavouritesListView.Items.Add(new ListViewItem(favourite.ToString()));
			// There are five shortcut handlers, so at most the first five favourites get menu
			// items.
			EventHandler[] shortcuts = { OnFavouriteOneClicked, OnFavouriteTwoClicked, OnFavouriteThreeClicked, OnFavouriteFourClicked, OnFavouriteFiveClicked };
			foreach (MenuItem menu in new MenuItem[] { KeysFavouritesMenuItem, ValuesFavouritesMenuItem })
			{
				// Each Favourites menu keeps its first two items; the rest is rebuilt, with a
				// separator only when there is a favourite.
				while (menu.MenuItems.Count > 2)
					menu.MenuItems.RemoveAt(2);
				if (Settings.Favourites.Count > 0)
					AddMenuItem(menu, "-", null);
				for (int i = 0; i < Settings.Favourites.Count && i < shortcuts.Length; i++)
					AddMenuItem(menu, (i + 1) + " " + ShortenPathMiddle(Settings.Favourites[i].ToString()), shortcuts[i]);
			}
		}
		#endregion

		#region Change history
		/// <summary>
		/// Records a change in the tracker, which writes it to the log.
		/// </summary>
		private void AddHistoryEntry(RegistryChange change)
		{
			Tracker.Add(change);
		}

		private void AddImportFileToCache(ChangeSet importedFile)
		{
			AddHistoryEntry(importedFile);
		}

		/// <summary>
		/// Lists the tracker's changes, newest first; "Hide undo/redo's" leaves out the undo and
		/// redo records.
		/// </summary>
		private void ReloadEntries(bool reloadLog)
		{
			// reloadLog reads the log again first; otherwise the tracker's entries already in
			// memory are listed.
			if (reloadLog)
				Tracker.Reload();
			ChangeHistoryList.Items.Clear();
			foreach (RegistryChange change in Tracker.Entries)
			{
				// The filter drops only UndoOfUndo records, and only while the menu item is
				// checked.
				if (!(HideUndoRedoMenuItem.Checked && change is UndoOfUndo))
					ChangeHistoryList.Items.Add(change);
			}
			// The first row, the newest change, is selected, or -1 for an empty list, and the list
			// scrolls to the top.
			ChangeHistoryList.SelectedIndex = ChangeHistoryList.Items.Count > 0 ? 0 : -1;
			ChangeHistoryList.EnsureVisible(0);
		}

		/// <summary>
		/// Enables the Undo and Redo menu items when there is a change to undo or redo.
		/// </summary>
		private void OnChangeOccurred(object change, ValueEventArgs changedKey)
		{
			// Undo follows whether the tracker has a newest change and Redo follows CanRedo; the
			// arguments are not used.
			if (Tracker.NewestChange != null)
				EnableUndoItems(this, EventArgs.Empty);
			else
				DisableUndoItems(this, EventArgs.Empty);
			if (Tracker.CanRedo)
				EnableRedoItems(this, EventArgs.Empty);
			else
				DisableRedoItems(this, EventArgs.Empty);
		}

		private void OnKeyChangeOccurred(object change, ValueEventArgs changedKey)
		{
			// Any key change rebuilds the whole tree and selects the current key again.
			RefreshTree();
		}
		#endregion
	}
}
