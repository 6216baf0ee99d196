/*
 * Builds the soft-key menus for each screen of the registry editor, picks the panel that belongs
 * to the active mode, and lays out the binary editor's grid of address labels, hex boxes and
 * character boxes. Each menu builder calls BuildBaseMenu first and then sets the LeftMenuItem and
 * RightMenuItem texts and sub-items. RegisterScreenMenus stores one menu per ViewMode in
 * ItemCache, and ApplyScreenMenu later swaps the form's Menu to the entry for ActiveMode. The
 * grid's boxes share ScrollOffset, CursorIndex, OriginalOffset and Data with the menu handlers, so
 * insert, delete, paging and goto all redraw through FillHexRows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SmartReg
{
	public partial class MainForm : Form
	{

		#region Menu code

		/// <summary>
		/// Builds the binary editor menu. Left is "Done"; Right holds the pane switches,
		/// insert/delete, paging, goto and cancel. It returns the two pane-switch items through the
		/// ref parameters.
		/// </summary>
		private MainMenu BuildEditMenu(ref MenuItem newMenuitem,
												 ref MenuItem addKeyvalueMenuitem) {

			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Done";
			this.RightMenuItem.Text = "Menu";

			// The two ref items let each caller keep its own byte-pane and character-pane menu
			// items, because the EditBinary and NewBinary screens each build a separate menu.
			newMenuitem = this.AddMenuItem(RightMenuItem, "Edit Bytes",
									   new System.EventHandler((object sender, System.EventArgs e) => {
				ShowLeftPane();
				RefreshValueView();
			}));
			addKeyvalueMenuitem = this.AddMenuItem(RightMenuItem, "Edit Characters",
									   new System.EventHandler((object sender, System.EventArgs e) => {
				ShowRightPane();
				RefreshValueView();
			}));
            this.AddMenuItem(RightMenuItem, "-", null);
            this.AddMenuItem(RightMenuItem, "Insert",
				new System.EventHandler((object sender, System.EventArgs e) => {
				// Insert only acts when the cursor is on an existing byte. At or past the end it
				// does nothing, but the grid is still redrawn and the active box reselected.
				if (CursorIndex < Data.Length) {
					this.InsertByteAt(CursorIndex);
				}
				this.FillHexRows(Data, ScrollOffset);
				if (ActiveEditor != null) {
					ActiveEditor.SelectAll();
				}
			}));
			DeleteItem = this.AddMenuItem(RightMenuItem, "Delete",
				new System.EventHandler((object sender, System.EventArgs e) => {
				// Delete follows the same rule: a cursor past the last byte removes nothing and
				// only refreshes the view.
				if (CursorIndex < Data.Length) {
					RemoveByteAt(CursorIndex);
				}
				this.FillHexRows(Data, ScrollOffset);
				if (ActiveEditor != null) {
					ActiveEditor.SelectAll();
				}
			}));
            this.AddMenuItem(RightMenuItem, "-", null);
            PageUpItem = this.AddMenuItem(RightMenuItem, "Page Up",
				new System.EventHandler((object sender, System.EventArgs e) => {
				PageBack();
			}));
			PageDownItem = this.AddMenuItem(RightMenuItem, "Page Down",
				new System.EventHandler((object sender, System.EventArgs e) => {
				PageForward();
			}));
			MenuItem gotoMenu = this.AddMenuItem(RightMenuItem, "Goto", null);
			this.AddMenuItem(gotoMenu, "Top",
				new System.EventHandler((object sender, System.EventArgs e) => {
				ScrollOffset = 0;
				SelectActivePane();
				RefreshValueView();
			}));
			this.AddMenuItem(gotoMenu, "Bottom",
				new System.EventHandler((object sender, System.EventArgs e) => {
				// Data that fits on one page starts at offset 0. Otherwise the offset is rounded
				// down to a whole page. For example, 50 bytes with 24 boxes gives 50/24 = 2, and 2
				// × 24 = 48, so the last page shows bytes 48 and 49.
				if (Data.Length <= HexByteBoxes.Count) {
					ScrollOffset = 0;
				} else {
					ScrollOffset = (Data.Length / HexByteBoxes.Count) * HexByteBoxes.Count;
				}
				FillHexRows(Data, ScrollOffset);
				FocusFirstEmptyEntry();
			}));
            this.AddMenuItem(RightMenuItem, "-", null);
            this.AddMenuItem(RightMenuItem, "Cancel", 
				new System.EventHandler(OnCancelClicked));
			return returnMenu;
		}

		/// <summary>
		/// Passes straight through to BuildEditMenu. RegisterScreenMenus uses it for the NewBinary
		/// screen, so that screen gets its own menu object and its own pair of pane items.
		/// </summary>
		private MainMenu BuildEditMenuFromItems(ref MenuItem newMenuitem,
											 ref MenuItem addKeyvalueMenuitem) {
			return BuildEditMenu(ref newMenuitem, ref addKeyvalueMenuitem);
		}

		private MainMenu BuildAddMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			this.LeftMenuItem.Text = "Add";
			this.RightMenuItem.Text = "Cancel";
			return returnMenu;		
		}

		/// <summary>
		/// Builds the change-history menu with undo/redo, jumps to either end of ChangeHistoryList,
		/// and a view toggle. The toggle item is kept in HideUndoRedoMenuItem so its text or state
		/// can be changed later.
		/// </summary>
		private MainMenu BuildDetailsMenu() {

			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Details";
			this.RightMenuItem.Text = "Menu";

			this.AddMenuItem(RightMenuItem, "Undo", OnUndoValueClicked);
			this.AddMenuItem(RightMenuItem, "Redo", OnRedoValueClicked);
            this.AddMenuItem(RightMenuItem, "-", null);
            this.AddMenuItem(RightMenuItem, "Go to Top",
				new System.EventHandler((object sender, System.EventArgs e) => {
				// Both jump handlers check the item count first, because selecting index 0 or
				// Count - 1 in an empty list would be out of range.
				if (ChangeHistoryList.Items.Count > 0) {
					ChangeHistoryList.SelectedIndex = 0;
					ChangeHistoryList.EnsureVisible(0);
				}
			}));
			this.AddMenuItem(RightMenuItem, "Go to Bottom",
				new System.EventHandler((object sender, System.EventArgs e) => {
				if (ChangeHistoryList.Items.Count > 0) {
					ChangeHistoryList.SelectedIndex = ChangeHistoryList.Items.Count - 1;
					ChangeHistoryList.EnsureVisible(ChangeHistoryList.SelectedIndex);
				}
			}));
            this.AddMenuItem(RightMenuItem, "-", null);
            this.HideUndoRedoMenuItem = this.AddMenuItem(RightMenuItem, "Hide undo/redo's",
				new System.EventHandler(OnToggleViewClicked));
            this.AddMenuItem(RightMenuItem, "-", null);
            this.AddMenuItem(RightMenuItem, "Leave list", 
				new System.EventHandler(OnCancelClicked));
			return returnMenu;
		}

		private void ReservedMenuHook() {}

		/// <summary>
		/// Menu for the favourites screen: Left reads "Goto", and Right offers removing a favourite
		/// or cancelling.
		/// </summary>
		private MainMenu BuildGotoMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Goto";
			this.RightMenuItem.Text = "Menu";
			this.AddMenuItem(RightMenuItem, "Delete", OnRemoveFavouriteClicked);
			this.AddMenuItem(RightMenuItem, "Cancel", OnCancelClicked);
			return returnMenu;
		}

		private MainMenu BuildDoneMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Done";
			return returnMenu;
		}

		private MainMenu BuildPasteKeyMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Paste";
			this.RightMenuItem.Text = "Cancel";
			return returnMenu;		
		}

		private MainMenu BuildPasteValueMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Paste";
			this.RightMenuItem.Text = "Cancel";
			return returnMenu;		
		}

		private MainMenu BuildRenameKeyMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Rename";
			this.RightMenuItem.Text = "Cancel";
			return returnMenu;		
		}

		private MainMenu BuildRenameValueMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Rename";
			this.RightMenuItem.Text = "Cancel";
			return returnMenu;		
		}

		private MainMenu BuildImportMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Import";
			this.RightMenuItem.Text = "Cancel";
			return returnMenu;		
		}

		private MainMenu BuildExportKeyMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Export";
			this.RightMenuItem.Text = "Cancel";
			return returnMenu;		
		}

		private MainMenu BuildExportAllMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Export";
			this.RightMenuItem.Text = "Cancel";
			return returnMenu;		
		}

		private MainMenu BuildOptionsMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Done";
			this.RightMenuItem.Text = "Cancel";
			return returnMenu;
		}

		/// <summary>
		/// Menu for a single change's details: Left is "Done", and Right offers undo, redo, a
		/// separator and cancel.
		/// </summary>
		private MainMenu BuildUndoRedoMenu() {
			MainMenu returnMenu = BuildBaseMenu();
			// set default 
			this.LeftMenuItem.Text = "Done";
			this.RightMenuItem.Text = "Menu";
			this.AddMenuItem(RightMenuItem, "Undo", OnUndoValueClicked);
			this.AddMenuItem(RightMenuItem, "Redo", OnRedoValueClicked);
			this.AddMenuItem(RightMenuItem, "-", null);
			this.AddMenuItem(RightMenuItem, "Cancel", OnCancelClicked);
			return returnMenu;
		}

		/// <summary>
		/// Builds every screen menu once and stores it in ItemCache under its ViewMode.
		/// ApplyScreenMenu looks menus up only by ActiveMode, so a screen needs an entry here
		/// before it is shown. The ref arguments fill the fields that other code, such as
		/// BeginHexEdit, reads afterwards.
		/// </summary>
		private void RegisterScreenMenus() {
			this.ItemCache.Add	(ViewMode.Keys,
							 this.BuildKeysMenu(ref KeysFavouritesMenuItem));
			this.ItemCache.Add	(ViewMode.Values,
							 this.BuildFullMenu(ref ValuesFavouritesMenuItem));
			this.ItemCache.Add	(ViewMode.NewKey,
							 this.BuildDoneCancelMenu());
			this.ItemCache.Add	(ViewMode.EditValue,
							 this.BuildValueDoneMenu());
			this.ItemCache.Add	(ViewMode.NewValue,
							 this.BuildNameDoneMenu());
			this.ItemCache.Add	(ViewMode.Search,
							 this.BuildFindMenu());
			this.ItemCache.Add	(ViewMode.SearchResults,
							 this.BuildEditMenu());
			this.ItemCache.Add	(ViewMode.EditMultiString,
							 this.BuildStringListMenu());
			this.ItemCache.Add	(ViewMode.NewMultiString,
							 this.BuildStringListGoToMenu());
			this.ItemCache.Add	(ViewMode.EditBinary,
							 this.BuildEditMenu(ref ByteEditItem, ref CharEditItem));
			this.ItemCache.Add	(ViewMode.NewBinary,
							 this.BuildEditMenuFromItems(ref ByteEditMenuItem, ref CharEditMenuItem));
			this.ItemCache.Add	(ViewMode.AddMultiStringItem,
							 this.BuildAddMenu());
			this.ItemCache.Add	(ViewMode.Favourites,
							 this.BuildGotoMenu());
			this.ItemCache.Add	(ViewMode.History,
							 this.BuildDetailsMenu());
			this.ItemCache.Add	(ViewMode.About,
							 this.BuildDoneMenu());
			this.ItemCache.Add	(ViewMode.PasteKey,
							 this.BuildPasteKeyMenu());
			this.ItemCache.Add	(ViewMode.PasteValue,
							 this.BuildPasteValueMenu());
			this.ItemCache.Add	(ViewMode.RenameKey,
							 this.BuildRenameKeyMenu());
			this.ItemCache.Add	(ViewMode.RenameValue,
							 this.BuildRenameValueMenu());
			this.ItemCache.Add	(ViewMode.Import,
							 this.BuildImportMenu());
			this.ItemCache.Add	(ViewMode.ExportKey,
							 this.BuildExportKeyMenu());
			this.ItemCache.Add	(ViewMode.ExportAll,
							 this.BuildExportAllMenu());
			this.ItemCache.Add	(ViewMode.Options,
							 this.BuildOptionsMenu());
			this.ItemCache.Add	(ViewMode.EditMultiStringItem,
							 this.BuildEditDoneMenu());
			this.ItemCache.Add	(ViewMode.ChangeDetails,
							 this.BuildUndoRedoMenu());
		}

		/// <summary>
		/// Sets the corresponding menu based on the current screen.
		/// </summary>
		private void ApplyScreenMenu() {
			// The cache entry is cast back to MainMenu because ItemCache is read through an
			// untyped indexer.
			Menu = (MainMenu) ItemCache[ActiveMode];
			// The key and value list screens also hide the value labels whenever their menu is
			// applied.
			if (ActiveMode == ViewMode.Keys || ActiveMode == ViewMode.Values) {
				HideValueLabels();
			}
		}

		/// <summary>
		/// Creates a child item under a menu item. A null handler leaves Click unsubscribed, which
		/// the "-" separator entries and the "Goto" submenu parent rely on. The new item is
		/// returned so callers can keep it or add sub-items to it.
		/// </summary>
		private MenuItem AddMenuItem(MenuItem parent, String text, EventHandler handler) {
			MenuItem newMenuItem = new MenuItem();
			newMenuItem.Text = text;
			if (handler != null) {
				newMenuItem.Click += handler;
			}
			parent.MenuItems.Add(newMenuItem);
			return newMenuItem;
		}

		/// <summary>
		/// Adds the menu item to the specified context menu
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="text"></param>
		/// <param name="handler"></param>
		private MenuItem AddMenuItem(ContextMenu parent, String text, EventHandler handler) {
			MenuItem newMenuItem = new MenuItem();
			newMenuItem.Text = text;
			if (handler != null) {
				newMenuItem.Click += handler;
			}
			parent.MenuItems.Add(newMenuItem);
			return newMenuItem;
		}

		#endregion Menu code

		#region Panels and visibility related code

		/// <summary>
		/// Maps ActiveMode to the panel that shows it; several modes share a panel, e.g. the seven
		/// name-entry modes all use EditPanel. A mode not listed returns null, so callers must
		/// handle a missing panel.
		/// </summary>
		private System.Windows.Forms.Panel currentPanel {
			get {
				switch (ActiveMode) {
					case ViewMode.Keys:
					case ViewMode.Values:
						return KeysPanel;
					case ViewMode.NewKey:
					case ViewMode.EditValue:
					case ViewMode.NewValue:
					case ViewMode.PasteKey:
					case ViewMode.PasteValue:
					case ViewMode.RenameValue:
					case ViewMode.RenameKey:
						return EditPanel;
					case ViewMode.SearchResults:
						return ResultsPanel;
					case ViewMode.Search:
						return SearchPanel;
					case ViewMode.NewMultiString:
					case ViewMode.EditMultiString:
						return MultiStringPanel;
					case ViewMode.AddMultiStringItem:
					case ViewMode.EditMultiStringItem:
						return StringItemPanel;
					case ViewMode.NewBinary:
					case ViewMode.EditBinary:
						return BinaryPanel;
					case ViewMode.Favourites:
						return FavouritesPanel;
					case ViewMode.History:
						return HistoryPanel;
					case ViewMode.About:
						return AboutPanel;
					case ViewMode.Import:
						return ImportPanel;
					case ViewMode.ExportKey:
					case ViewMode.ExportAll:
						return ExportPanel;
					case ViewMode.Options:
						return OptionsPanel;
					case ViewMode.ChangeDetails:
						return ChangeDetailsPanel;
				}
				return null;
			}
		}

		/// <summary>
		/// Shorthand for the two-argument ShowScreen with true as the second argument.
		/// </summary>
		private void ShowScreen(ViewMode screenToShow) {
			this.ShowScreen(screenToShow, true);
		}

		#endregion Panels and visibility related code

		#region UI Updating methods
		/// <summary>
		/// Fills the change-details panel from the selected history entry. Each label is stretched
		/// to the panel's right edge, and the key label's height is sized to fit its wrapped text.
		/// The labels below it are then stacked under it.
		/// </summary>
		private void UpdateDetailView() {
			RegistryChange selectedData = ChangeHistoryList.SelectedItem;
			ChangeTimestampLabel.Width = ChangeDetailsPanel.Width - ChangeTimestampLabel.Left;;
			ChangeKeyLabel.Width = ChangeDetailsPanel.Width - ChangeKeyLabel.Left;
			ChangeDetailLabel.Width = ChangeDetailsPanel.Width - ChangeDetailLabel.Left;
			ChangeTimestampLabel.Text = selectedData.Timestamp.ToString();
			// A space after each backslash gives the label a break point inside long key paths, so
			// the text can wrap over several lines.
			ChangeKeyLabel.Text = selectedData.KeyName.Replace("\\","\\ ");
			Graphics graphics = CreateGraphics();
			SizeF rSize = graphics.MeasureString(ChangeKeyLabel.Text, ChangeKeyLabel.Font);
			graphics.Dispose();
			// Height is one measured line (×1.2, truncated) times the number of lines. For
			// example, a line height of 13 and a text width of 500 in a 200-wide label give
			// (int)15.6 = 15 × (500/200 + 1) = 15 × 3 = 45.
			ChangeKeyLabel.Height = (int)(rSize.Height * 1.2f) * ((int) rSize.Width / ChangeKeyLabel.Width + 1);
			ChangeDetailsLabel.Top = ChangeKeyLabel.Top + ChangeKeyLabel.Height;
			ChangeDetailLabel.Top = ChangeDetailsLabel.Top + ChangeDetailsLabel.Height;
			// The detail label takes all the space left below its heading, down to the panel's
			// bottom.
			ChangeDetailLabel.Height = ChangeDetailsPanel.Height - ChangeDetailLabel.Top;
			ChangeDetailLabel.Text = selectedData.Detail;
			// The "affected key" caption is shown only when the change has a key name.
			if (ChangeKeyLabel.Text.Length == 0) {
				AffectedKeyCaptionLabel.Visible = false;
			} else {
				AffectedKeyCaptionLabel.Visible = true;
			}
		}

		private void RefreshScreen() {
			this.RefreshScreen(true);
		}

		/// <summary>
		/// The message is written into ExportFileTextBox.
		/// </summary>
		private void SetStatusText(String message) {
			ExportFileTextBox.Text = message;
		}

		/// <summary>
		/// Refills RegFileList with every .reg file found under the root directory, then selects,
		/// focuses and scrolls to the first one. The finally block puts the wait cursor back even
		/// when the directory scan throws.
		/// </summary>
		private void LoadRegFiles() {
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try {
				RegFileList.Items.Clear();
				this.AddRegFiles(new System.IO.DirectoryInfo("\\"));
				if (RegFileList.Items.Count > 0) {
					RegFileList.Items[0].Selected = true;
					RegFileList.Items[0].Focused = true;
					RegFileList.EnsureVisible(0);
				}
			} finally {
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies Settings into the options screen. Text size and list base each have two controls:
		/// a combo box, shown when IsFiltered is false, and three check boxes, shown when it is
		/// true. All three boxes are cleared first so only the matching one ends up checked. A
		/// setting value not in the switch leaves every box unchecked and the combo index as it
		/// was.
		/// </summary>
		private void RefreshOptionChecks() {
			BothPanesCheck.Checked		= Settings.ShowBothPanes;
			ShowKeyPathCheckBox.Checked	= Settings.ShowNavInfo;
			ShowValueHeadingsCheckBox.Checked	= Settings.ShowValueHeadings;
			SmallTextCheckBox.Checked	= false;
			MediumTextCheckBox.Checked		= false;
			LargeTextCheckBox.Checked		= false;
			switch (Settings.TextSize) {
				case "Small":
					textSizeCombo.SelectedIndex	= 0;
					SmallTextCheckBox.Checked	= true;
					break;
				case "Medium":
					textSizeCombo.SelectedIndex = 1;
					MediumTextCheckBox.Checked		= true;
					break;
				case "Large":
					textSizeCombo.SelectedIndex = 2;
					LargeTextCheckBox.Checked		= true;
					break;
			}
			ListDecimalCheckBox.Checked		= false;
			ListHexCheckBox.Checked	= false;
			ListBinaryCheckBox.Checked			= false;
			switch (Settings.DWordListBase) {
				case "Decimal":
					listBaseCombo.SelectedIndex	= 0;
					ListDecimalCheckBox.Checked		= true;
					break;
				case "Hexadecimal":
					listBaseCombo.SelectedIndex = 1;
					ListHexCheckBox.Checked	= true;
					break;
				case "Binary":
					listBaseCombo.SelectedIndex = 2;
					ListBinaryCheckBox.Checked			= true;
					break;
			}
			textSizeCombo.Visible		= !IsFiltered;
			listBaseCombo.Visible		= !IsFiltered;
			ListDecimalCheckBox.Visible		= IsFiltered;
			ListHexCheckBox.Visible	= IsFiltered;
			ListBinaryCheckBox.Visible			= IsFiltered;
			SmallTextCheckBox.Visible	= IsFiltered;
			MediumTextCheckBox.Visible		= IsFiltered;
			LargeTextCheckBox.Visible		= IsFiltered;
		}

		#endregion UI Updating methods

		/// <summary>
		/// This appends all the child directories and files for a given directory
		/// to the reg file list
		/// </summary>
		/// <param name="directory">An inital directory to start at to find all the regfiles</param>
		private void AddRegFiles(System.IO.DirectoryInfo directory) {
			// Files of a directory are added before its subdirectories are searched, depth first.
			// Each row holds the file name plus the containing directory's full path as a
			// sub-item.
			foreach (System.IO.FileInfo file in directory.GetFiles("*.reg")) {
				System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(file.Name);
				item.SubItems.Add(directory.FullName);
				RegFileList.Items.Add(item);
			}
			foreach (System.IO.DirectoryInfo dir in directory.GetDirectories()) {
				this.AddRegFiles(dir);
			}
		}

		/// <summary>
		/// Switches the edit panel to name-only entry: the name text box is shown and the type,
		/// data and number-base controls are hidden.
		/// </summary>
		private void ShowValueName(string nameValue) {
			NameTextBox.Text			= nameValue;
			NameLabel.Visible			= false;
			NameTextBox.Visible		= true;
			TypeCaptionLabel.Visible			= false;
			DataTextBox.Visible			= false;
			BaseLabel.Visible		= false;
			DecimalCheckBox.Visible		= false;
			HexCheckBox.Visible		= false;
			BinaryCheckBox.Visible	= false;
			BaseComboBox.Visible	= false;
		}

		/// <summary>
		/// Starts a new multi-string value. NewRegistryValue and CurrentRegistryValue refer to the
		/// same new object, so edits through either reach it. Its array is set to empty rather than
		/// null, and the list view is cleared.
		/// </summary>
		private void BeginMultiStringEdit() {
			MultiStringNameTextBox.Text = "";
			MultiStringNameLabel.Visible = false;
			MultiStringNameTextBox.Visible = true;
			MultiStringNameTextBox.Focus();
			NewRegistryValue = new RegistryValue(ValueType.MultiString);
			CurrentRegistryValue = NewRegistryValue;
			CurrentRegistryValue.StringValueArray = new string[0];
			StringListView.Items.Clear();
		}

		private void LoadMultiStringItems() {
			StringListView.Items.Clear();
			// A value without a string array simply shows an empty list.
			if (CurrentRegistryValue.StringValueArray != null) {
				foreach (string line in CurrentRegistryValue.StringValueArray) {
					StringListView.Items.Add(new System.Windows.Forms.ListViewItem(line));
				}
			}
		}

		/// <summary>
		/// Resets the binary editor for a new value: empty data, cursor and scroll at 0, and an
		/// empty, enabled name box. It uses the NewBinary menu's pane items, which
		/// RegisterScreenMenus filled through its ref arguments, so that registration must already
		/// have run.
		/// </summary>
		private void BeginHexEdit() {
			ScrollOffset = CursorIndex = 0;
			Data = new byte[0];
			BinaryNameTextBox.Visible = true;
			BinaryNameTextBox.Enabled = true;
			BinaryNameTextBox.Text = "";
			BinaryNameLabel.Visible = false;
			BinaryNameTextBox.BringToFront();
			DraftRegistryValue = NewRegistryValue;
			SelectedBytesItem = ByteEditMenuItem;
			SelectedCharsItem = CharEditMenuItem;
			ShowLeftPane();
			this.FillHexRows(Data, ScrollOffset);
		}

		/// <summary>
		/// Lays out the address labels, hex byte boxes and character boxes of the binary editor.
		/// </summary>
		private void BuildHexGrid() {
			// The filtered layout is built entirely by BuildTouchHexGrid; none of the code below
			// runs in that case.
			if (IsFiltered) {
				BuildTouchHexGrid();
				return;
			}
			int rowTop = 0;
			int firstIndexInRow = 0;
			int rowHeight;
			int addressWidth;
			int byteBoxSize;
			int charBoxWidth;
			int charBoxHeight;
			int rowCount;

			// Any previous scroll bar is hidden and dropped, and the box lists are cleared, so
			// rebuilding never leaves old boxes indexed alongside the new ones.
			if (ResultScrollBar != null) {
				ResultScrollBar.Visible = false;
				ResultScrollBar = null;
			}
			BinaryNameLabel.Width = BinaryPanel.Width - 16;
			BinaryNameTextBox.Width = BinaryPanel.Width - 16;
			AddressBoxes.Clear();
			HexByteBoxes.Clear();
			CharByteBoxes.Clear();

			Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
			// A 320-pixel side in either direction selects the larger box sizes. The width alone
			// picks the grid shape: 320 → 6×6, 240 → 9 rows × 4, anything else → 8 × 4.
			// HexByteBoxes.Count ends up as rowCount × ColumnCount, e.g. 36 on a 240-wide screen,
			// which is the page size the paging and goto code use.
			if (screenBounds.Height == 320 || screenBounds.Width == 320) {
				rowHeight		= 23;
				addressWidth	= 44;
				byteBoxSize		= 23;
				charBoxWidth	= 19;
				charBoxHeight	= 22;
			} else {
				rowHeight		= 16;
				addressWidth	= 30;
				byteBoxSize		= 16;
				charBoxWidth	= 13;
				charBoxHeight	= 15;
			}
			if (screenBounds.Width == 320) {
				rowCount = 6;
				ColumnCount = 6;
			} else if (screenBounds.Width == 240) {
				rowCount = 9;
				ColumnCount = 4;
			} else {
				rowCount = 8;
				ColumnCount = 4;
			}

			GridPanel.Top = BinaryNameTextBox.Top + BinaryNameTextBox.Height + 3;
			GridPanel.Height = rowHeight * rowCount;
			GridContainer.Top = 0;
			GridContainer.Left = 0;
			GridContainer.Height = GridPanel.Height;
			GridContainer.Width = GridPanel.Width;
			GridContainer.Controls.Clear();

			ResultScrollBar = new VScrollBar();
			ResultScrollBar.Parent = GridContainer;
			ResultScrollBar.ValueChanged += new EventHandler(OnScrollValueChanged);

			for (int row = 0; row < rowCount; row++) {
				PlainLabel offsetLabel = new PlainLabel();
				offsetLabel.Parent = GridContainer;
				offsetLabel.Bounds = new Rectangle(0, rowTop, addressWidth, rowHeight);
				offsetLabel.Visible = true;
				// Left-pads the label text with zeros to four characters; for example, "A" becomes
				// "000A".
				if (offsetLabel.Text.Length < 4) {
					offsetLabel.Text = "0000".Substring(0, 4 - offsetLabel.Text.Length) + offsetLabel.Text;
				}
				offsetLabel.Font = new Font("Nina", 9f, FontStyle.Regular);
				AddressBoxes.Add(offsetLabel);

				int hexLeft = offsetLabel.Width + 2;
				// The character column starts past all the hex boxes plus an 8-pixel gap. For
				// example, at 240 wide: hexLeft = 30 + 2 = 32, and charLeft = 32 + 16 × 4 + 8 =
				// 104.
				int charLeft = hexLeft + byteBoxSize * ColumnCount + 8;

				for (int column = 0; column < ColumnCount; column++) {
					EntryTextBox hexBox = new EntryTextBox();
					hexBox.Parent = GridContainer;
					hexBox.Bounds = new Rectangle(hexLeft, rowTop, byteBoxSize, byteBoxSize);
					hexBox.Visible = true;
					hexBox.Font = new Font("Nina", 9f, FontStyle.Regular);
					hexBox.MaxLength = 2;
					hexBox.KeyPress += new KeyPressEventHandler((object sender, KeyPressEventArgs e) => {
						// Enter commits the box at once. Invalid hex shows a message, and any
						// other exception is swallowed; either way the key itself is consumed.
						if (e.KeyChar == '\r') {
							try {
								ApplyHexEdit((EntryTextBox)sender);
							} catch (InvalidHexException) {
								AppHelper.ShowMessage("Invalid hex value");
							} catch (Exception) {
							}
							e.Handled = true;
							return;
						}
						// Control characters such as backspace pass through unhandled so normal
						// editing still works. Any printable character that is not a hex digit is
						// dropped.
						if (e.KeyChar < ' ') {
							e.Handled = false;
							return;
						}
						if ("0123456789abcdefABCDEF".IndexOf(e.KeyChar) == -1) {
							e.Handled = true;
						}
					});
					hexBox.GotFocus += new EventHandler((object sender, EventArgs e) => {
						EntryTextBox focusedBox = (EntryTextBox)sender;
						ActiveEditor = focusedBox;
						// Focusing a box whose predecessor is empty jumps to the first empty
						// entry, so bytes can only be appended without gaps.
						if (focusedBox.Index > 0 && ((TextBox)HexByteBoxes[focusedBox.Index - 1]).TextLength == 0) {
							FocusFirstEmptyEntry();
							return;
						}
						// Converts the box's position on the page to a byte index. For example,
						// offset 36 with box 5 gives byte 41. The old text and the current offset
						// are saved for the Validating handler.
						CursorIndex = focusedBox.Index + ScrollOffset;
						CurrentValue = focusedBox.Text;
						OriginalOffset = ScrollOffset;
						focusedBox.SelectAll();
					});
					hexBox.Validating += new CancelEventHandler((object sender, CancelEventArgs e) => {
						try {
							// The edit is applied only if the page has not scrolled since the box
							// took focus. After a scroll, the box shows a different byte than the
							// one it was opened on.
							if (ScrollOffset == OriginalOffset) {
								EntryTextBox leavingBox = (EntryTextBox)sender;
								// An emptied box over an existing byte gets its previous value
								// back. An empty box past the end adds nothing.
								if (leavingBox.Text.Length == 0) {
									if (leavingBox.Index + ScrollOffset < Data.Length) {
										leavingBox.Text = CurrentValue;
									} else {
										return;
									}
								} else if (leavingBox.Text.Length == 1) {
									// A single digit is zero-padded, e.g. "A" → "0A", so
									// ApplyHexEdit always receives two characters.
									leavingBox.Text = "0" + leavingBox.Text;
								}
								leavingBox.SelectAll();
								ApplyHexEdit(leavingBox);
								string enteredText = leavingBox.Text;
								leavingBox.Text = "";
								leavingBox.Text = enteredText;
							}
						} catch (InvalidHexException) {
							// Setting Cancel keeps focus in the box until its value is valid.
							e.Cancel = true;
							AppHelper.ShowMessage("Invalid hex value");
						} catch (Exception) {
							e.Cancel = true;
						}
					});
					hexBox.Index = firstIndexInRow + column;
					HexByteBoxes.Add(hexBox);
					hexLeft += hexBox.Width;
				}

				for (int column = 0; column < ColumnCount; column++) {
					EntryTextBox charBox = new EntryTextBox();
					charBox.Parent = GridContainer;
					charBox.Bounds = new Rectangle(charLeft, rowTop, charBoxWidth, charBoxHeight);
					charBox.MaxLength = 1;
					charBox.Visible = true;
					charBox.Font = new Font("Nina", 9f, FontStyle.Regular);
					charBox.KeyPress += new KeyPressEventHandler((object sender, KeyPressEventArgs e) => {
						if (e.KeyChar == '\r') {
							try {
								ApplyAsciiEdit((EntryTextBox)sender);
							} catch (Exception) {
							}
							e.Handled = true;
						}
					});
					charBox.GotFocus += new EventHandler((object sender, EventArgs e) => {
						EntryTextBox focusedBox = (EntryTextBox)sender;
						ActiveEditor = focusedBox;
						if (focusedBox.Index > 0 && ((TextBox)CharByteBoxes[focusedBox.Index - 1]).TextLength == 0) {
							FocusFirstEmptyEntry();
							return;
						}
						CursorIndex = focusedBox.Index + ScrollOffset;
						selectedText = focusedBox.Text;
						OriginalOffset = ScrollOffset;
						focusedBox.SelectAll();
					});
					// Same flow as the hex boxes, one character per box. An emptied box is
					// refilled with the text saved on focus, and any failure keeps focus in place.
					charBox.Validating += new CancelEventHandler((object sender, CancelEventArgs e) => {
						try {
							if (ScrollOffset == OriginalOffset) {
								EntryTextBox leavingBox = (EntryTextBox)sender;
								if (leavingBox.Text.Length == 0) {
									leavingBox.Text = selectedText;
								}
								leavingBox.SelectAll();
								ApplyAsciiEdit(leavingBox);
								string enteredText = leavingBox.Text;
								leavingBox.Text = "";
								leavingBox.Text = enteredText;
							}
						} catch (Exception) {
							e.Cancel = true;
						}
					});
					// Indexes run row by row, so with 4 columns, row 2 column 1 is index 9.
					charBox.Index = firstIndexInRow + column;
					CharByteBoxes.Add(charBox);
					charLeft += charBox.Width;
				}

				firstIndexInRow += ColumnCount;
				rowTop += offsetLabel.Height;
			}

			// The scroll bar sits just right of the character column. For example, at 240 wide: 30
			// + 2 + 64 + 8 + 52 + 13/6 (= 2) = 158.
			int scrollBarLeft = addressWidth + 2 + byteBoxSize * ColumnCount + 8 + charBoxWidth * ColumnCount + charBoxWidth / 6;
			ResultScrollBar.Bounds = new Rectangle(scrollBarLeft, 0, 15, rowHeight * rowCount);
			ResultScrollBar.Visible = true;
			// One small step scrolls one row of bytes, and one large step scrolls one full page.
			ResultScrollBar.SmallChange = ColumnCount;
			ResultScrollBar.LargeChange = ColumnCount * rowCount;
			GridPanel.Width = GridContainer.Left + ResultScrollBar.Left + ResultScrollBar.Width;
			GridBuilt = true;
		}
	}	
}
