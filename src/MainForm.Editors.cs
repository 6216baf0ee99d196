using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using wince = Microsoft.WindowsCE.Forms;
using System.Text.RegularExpressions;

namespace SmartReg
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		// Rebuild the editor windows
		private void BuildTouchHexGrid()
		{
			// Rebuilds the address, hex and character cells from scratch for the current screen
			// size. Each cell's Index is its position in the visible grid, so the byte it shows is
			// Index + ScrollOffset.
			int cy = 0;

			int xByte = 0;
			int yAddress = 0;

			// Clean up an existing VScrollBar if we have one

			if (ResultScrollBar != null)
			{
				// Hidden before it is dropped, because GridContainer.Controls.Clear further down
				// removes the old control.
				ResultScrollBar.Visible = false;
				ResultScrollBar = null;
			}

			BinaryNameLabel.Width = BinaryPanel.Width - 16;
			BinaryNameTextBox.Width = BinaryPanel.Width - 16;

			// Pick the characters per line and other sizes for the screen

			AddressBoxes.Clear();
			HexByteBoxes.Clear();
			CharByteBoxes.Clear();

			int boxHeight = 0;
			int boxWidth = 0;
			int byteBoxWidth = 0;
			int charBoxWidth = 0;
			int charByteWidth = 0;

			// A side of 320 in either direction means a QVGA screen, portrait or landscape, which
			// gets the larger cells. Every other size gets the smaller cells.
			if (Screen.PrimaryScreen.Bounds.Height == 320 ||
				Screen.PrimaryScreen.Bounds.Width == 320)
			{
				boxHeight = 20;
				boxWidth = 38;
				byteBoxWidth = 23;
				charBoxWidth = 15;
				charByteWidth = 19;
			}
			else // VGA or other high res
			{
				boxHeight = 16;
				boxWidth = 30;
				byteBoxWidth = 16;
				charBoxWidth = 13;
				charByteWidth = 15;
			}

			// Basic sizing and positioning of the screen widgets

			if (Screen.PrimaryScreen.Bounds.Width == 320)
			{
				cy = 3;

				// 6 characters per line
				ColumnCount = 6;
			}
			else if (Screen.PrimaryScreen.Bounds.Width == 240)
			{
				cy = 6;

				// 4 characters per line
				ColumnCount = 4;
			}
			else // VGA or other high res
			{
				cy = 4;

				// 4 characters per line
				ColumnCount = 4;
			}

			GridPanel.Top = BinaryNameTextBox.Top + BinaryNameTextBox.Height + 3;
			// The grid is exactly cy rows tall. At QVGA portrait that is 20 * 6 = 120 pixels.
			GridPanel.Height = boxHeight * cy;
			GridContainer.Height = GridPanel.Height - 2;
			GridContainer.Width = GridPanel.Width - 2;

			// Clears the old cells and scrollbar from the container. The Clear calls on the lists
			// above drop the references to them as well.
			GridContainer.Controls.Clear();

			// Create the scrollbar

			ResultScrollBar = new VScrollBar();
			ResultScrollBar.Parent = GridContainer;

			ResultScrollBar.ValueChanged += new System.EventHandler(this.OnScrollValueChanged);

			// Create the the boxes

			int addressOffset = 0;

			for (long i = 0; i < cy; i++)
			{
				PlainLabel newAddressBox = new PlainLabel();

				newAddressBox.Parent = GridContainer;
				newAddressBox.Bounds = new Rectangle(2, addressOffset,
					boxWidth, boxHeight);
				newAddressBox.Visible = true;

				// Left pad the address with zeros
				if (newAddressBox.Text.Length < 4)
				{
					newAddressBox.Text =
						("0000".Substring(0, 4 - newAddressBox.Text.Length)) +
						newAddressBox.Text;
				}

				newAddressBox.Font = new Font(
								"Nina",
								9, FontStyle.Regular);
				AddressBoxes.Add(newAddressBox);

				int x = newAddressBox.Width + 2;
				// The character column starts after the address box, all the hex cells and an 8
				// pixel gap.
				int charAdd = x + byteBoxWidth * ColumnCount + 8;

				for (int j = 0; j < ColumnCount; j++)
				{
					Panel byteLine = new System.Windows.Forms.Panel();
					byteLine.Bounds =
						new System.Drawing.Rectangle(x, addressOffset,
							byteBoxWidth * 3 / 4, byteBoxWidth * 3 / 4);
					// A click lands on the panel, and its single child is the EntryLabel that
					// edits the byte.
					byteLine.Click += new System.EventHandler((object sender, System.EventArgs e)=>
					{
						Panel p = (Panel)sender;
						ITextEditor vb = (ITextEditor)p.Controls[0];
						ActiveEditor = vb;

						ActiveEditor.Focus();
						// Bytes can only be added at the end of the data, one at a time. A click
						// past an empty cell is therefore sent to the first empty cell, so no gap
						// opens.
						if (vb.Index > 0 && ((ITextEditor)HexByteBoxes[vb.Index - 1]).TextLength == 0)
						{
							// Go to the first empty cell instead
							FocusFirstEmptyEntry();
						}
						else
						{
							// Clears the old cursor highlight in both columns before CursorIndex
							// moves. The bounds check guards against CursorIndex pointing past the
							// visible cells.
							if (CursorIndex < HexByteBoxes.Count)
							{
								((Control)HexByteBoxes[CursorIndex]).BackColor = Color.White;
								((Control)CharByteBoxes[CursorIndex]).BackColor = Color.White;
							}
							// Turns the grid position into an offset in Data. OriginalOffset
							// records the scroll position the edit began at.
							CursorIndex = vb.Index + ScrollOffset;
							CurrentValue = vb.Text;
							OriginalOffset = ScrollOffset;
							vb.BackColor = Color.LightBlue;
						}

						AutoSaveEnabled = true;
						ShowLeftPane();
						RefreshValueView();
					});
					byteLine.Parent = GridContainer;
					byteLine.Visible = true;

					EntryLabel byteBox = new EntryLabel();

					byteBox.Parent = byteLine;
					byteBox.Bounds = new Rectangle(0, 0, byteLine.Width, byteLine.Height);
					byteBox.Visible = true;

					byteBox.Font = new Font(
									"Nina",
									9, FontStyle.Regular);
					// xByte counts the cells in the rows already built, so the indexes run 0, 1, 2
					// and so on across all rows.
					byteBox.Index = xByte + j;

					byteBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(
						this.byte_KeyPress);

					byteBox.KeyUp += new KeyEventHandler(
						(object sender, KeyEventArgs e )=>
						{
							switch(e.KeyCode)
							{
								case System.Windows.Forms.Keys.Left:
									if (CursorIndex > 0)
									{
										ActiveEditor = (ITextEditor)HexByteBoxes[ComputeNavigationIndex(-1)];
								
										RefreshValueView();
									}
									break;

								case System.Windows.Forms.Keys.Right:
									if (CursorIndex < Data.Length)
									{
										ActiveEditor = (ITextEditor)HexByteBoxes[ComputeNavigationIndex(1)];
										RefreshValueView();
									}
									break;

								case System.Windows.Forms.Keys.Up:
									// SmallChange equals ColumnCount, so Up and Down move exactly
									// one row. The check stops Up from going before byte 0.
									if (CursorIndex >= ResultScrollBar.SmallChange)
									{
										ActiveEditor = (ITextEditor)HexByteBoxes[ComputeNavigationIndex(ResultScrollBar.SmallChange * -1)];
										RefreshValueView();
									}
									break;

								case System.Windows.Forms.Keys.Down:
									// Using <= lets the cursor reach the position just past the
									// last byte, where a new byte can be appended.
									if (CursorIndex + ResultScrollBar.SmallChange <= Data.Length)
									{
										ActiveEditor = (ITextEditor)HexByteBoxes[ComputeNavigationIndex(ResultScrollBar.SmallChange)];
										RefreshValueView();
									}
									break;
							}
						});

					HexByteBoxes.Add(byteBox);

					x = x + byteBoxWidth;
				}

				for (int j = 0; j < ColumnCount; j++)
				{
					Panel charLine = new System.Windows.Forms.Panel();
					charLine.Bounds =
						new System.Drawing.Rectangle(charAdd, addressOffset,
						charBoxWidth, charByteWidth * 3 / 4);
					charLine.Click += new EventHandler((object sender, System.EventArgs e) =>
					{
						Panel p = (Panel)sender;
						ITextEditor vb = (ITextEditor)p.Controls[0];
						ActiveEditor = vb;

						ActiveEditor.Focus();
						if (vb.Index > 0 && ((ITextEditor)CharByteBoxes[vb.Index - 1]).TextLength == 0)
						{
							// Go to the first empty cell instead
							FocusFirstEmptyEntry();
						}
						else
						{
							if (CursorIndex < CharByteBoxes.Count)
							{
								((Control)HexByteBoxes[CursorIndex]).BackColor = Color.White;
								((Control)CharByteBoxes[CursorIndex]).BackColor = Color.White;
							}
							CursorIndex = vb.Index + ScrollOffset;
							selectedText = vb.Text;
							OriginalOffset = ScrollOffset;
							vb.BackColor = Color.LightBlue;
						}
						ShowRightPane();
						RefreshValueView();
					});
					charLine.Parent = GridContainer;
					charLine.Visible = true;
					charLine.KeyUp += new System.Windows.Forms.KeyEventHandler((object sender, KeyEventArgs e) =>
					{
					});

					EntryLabel charBox = new EntryLabel();
					charBox.TextAlign = ContentAlignment.TopCenter;

					charBox.Parent = charLine;
					charBox.Bounds = new Rectangle(0, 0, charLine.Width, charLine.Height);
					charBox.Visible = true;

					charBox.Font = new Font(
									"Nina",
									9, FontStyle.Regular);
					charBox.Index = xByte + j;

					charBox.KeyPress += new KeyPressEventHandler(
						(object sender, KeyPressEventArgs e)
						=>
						{
							// Character 8 is Backspace. It removes the byte before the cursor and
							// moves the cursor back one place.
							if (e.KeyChar == 8)
							{
								if (CursorIndex > 0)
								{
									RemoveByteAt(--CursorIndex);
									ActiveEditor = (ITextEditor)CharByteBoxes[ComputeNavigationIndex(-1)];
									RefreshValueView();
								}
							}
							else
							{
								// Typing always inserts a new byte rather than overwriting one.
								// The existing bytes shift right to make room.
								if (CursorIndex <= Data.Length)
								{
									// Make room for the typed character
									InsertByteAt(CursorIndex);
								}
								Data[CursorIndex] = (byte)e.KeyChar;
								ActiveEditor = (ITextEditor)CharByteBoxes[ComputeNavigationIndex(1)];
								RefreshValueView();
							}
						});

					charBox.KeyUp += new KeyEventHandler(
						(object sender, KeyEventArgs e) =>
						{
							switch(e.KeyCode)
							{
								case System.Windows.Forms.Keys.Left:
									if (CursorIndex > 0)
									{
										ActiveEditor = (ITextEditor)CharByteBoxes[ComputeNavigationIndex(-1)];

										RefreshValueView();
									}
									break;

								case System.Windows.Forms.Keys.Right:
									if (CursorIndex < Data.Length)
									{
										ActiveEditor = (ITextEditor)CharByteBoxes[ComputeNavigationIndex(1)];
										RefreshValueView();
									}
									break;

								case System.Windows.Forms.Keys.Up:
									if (CursorIndex >= ResultScrollBar.SmallChange)
									{
										ActiveEditor = (ITextEditor)CharByteBoxes[ComputeNavigationIndex(ResultScrollBar.SmallChange * -1)];
										RefreshValueView();
									}
									break;

								case System.Windows.Forms.Keys.Down:
									if (CursorIndex + ResultScrollBar.SmallChange <= Data.Length)
									{
										ActiveEditor = (ITextEditor)CharByteBoxes[ComputeNavigationIndex(ResultScrollBar.SmallChange)];
										RefreshValueView();
									}
									break;
							}
						});
					CharByteBoxes.Add(charBox);
					charAdd += charBoxWidth;
				}

				xByte += ColumnCount;

				addressOffset += newAddressBox.Height;
			}

			// Finish up the scrollbar now that we know where to put it

			int hScrollLeft = boxWidth + 2 + byteBoxWidth * ColumnCount + 8 +
				charBoxWidth * ColumnCount + charBoxWidth / 6;

			ResultScrollBar.Bounds = new Rectangle(hScrollLeft, yAddress, 15, boxHeight * cy);
			ResultScrollBar.Visible = true;
			ResultScrollBar.SmallChange = ColumnCount;
			// One page is the whole grid. At 240 wide that is 4 * 6 = 24 bytes.
			ResultScrollBar.LargeChange = ColumnCount * cy;

			// Now we know how wide the window section is!!!
			GridPanel.Width = GridContainer.Left + ResultScrollBar.Left + ResultScrollBar.Width;

			GridBuilt = true;

			// GridContainer holds the interior of the scrollable portion
			GridContainer.BringToFront();
		}

		// Fill in the bytes and values in the array
		private void FillHexRows(byte[] regEntry, int startAddress)
		{
			int i = 0;
			int address = startAddress;
			// Insert the addresses
			while (i < AddressBoxes.Count)
			{
				// Addresses are padded to 4 hex digits, so 0x1C shows as "001C". Each row's
				// address is ColumnCount more than the row above.
				string hexString = address.ToString("X");
				if (hexString.Length < 4)
				{
					hexString = ("0000".Substring(0, 4 - hexString.Length)) + hexString;
				}
				((Label)AddressBoxes[i++]).Text = hexString;

				address += ColumnCount;
			}
			while (i < AddressBoxes.Count)
			{
				((Label)AddressBoxes[i++]).Text = "";
			}

			bool highlighted = false;

			// Insert the characters and values
			for (int i2 = 0; i2 < HexByteBoxes.Count; i2++)
			{
				ITextEditor lxByte = (ITextEditor)HexByteBoxes[i2];
				ITextEditor lxChar = (ITextEditor)CharByteBoxes[i2];
				lxByte.BackColor = Color.White;
				lxChar.BackColor = Color.White;

				if (startAddress + i2 < regEntry.Length)
				{
					string byteString = regEntry[startAddress + i2].ToString("x");
					if (byteString.Length == 1)
					{
						byteString = "0" + byteString;
					}
					lxByte.Text = byteString;

					// Insert the characters if they are printable
					// Otherwise insert a dot to indicate a non-printable character
					if (regEntry[startAddress + i2] >= 32)
					{
						lxChar.Text = new System.String((char)regEntry[startAddress + i2], 1);
					}
					else
					{
						lxChar.Text = ".";
					}
					// When the grid is filtered, the cursor byte is highlighted in the hex column
					// if the bytes item is checked, and in the character column otherwise.
					if (IsFiltered && startAddress + i2 == CursorIndex)
					{
						if (SelectedBytesItem != null && SelectedBytesItem.Checked)
						{
							lxByte.BackColor = Color.LightBlue;
						}
						else
						{
							lxChar.BackColor = Color.LightBlue;
						}
						highlighted = true;
					}
				}
				else
				{
					lxByte.Text = "";
					lxChar.Text = "";
					// If the cursor is not on a visible byte, the first blank cell is highlighted
					// instead. That is where the next byte will be appended.
					if (IsFiltered && !highlighted)
					{
						if (SelectedBytesItem != null && SelectedBytesItem.Checked)
						{
							lxByte.BackColor = Color.LightBlue;
						}
						else
						{
							lxChar.BackColor = Color.LightBlue;
						}
						highlighted = true;
					}
				}
			}

			// Now deal with the scrollbar
			UpdateScrollBar();
		}

		private void UpdateScrollBar()
		{
			ResultScrollBar.Minimum = 0;
			ResultScrollBar.Maximum = Data.Length;
			// When all of the data fits on one page, the scroll position is reset to the top.
			if (Data.Length <= HexByteBoxes.Count)
			{
				ResultScrollBar.Value = 0;
			}
			else
			{
				ResultScrollBar.Value = ScrollOffset;
			}

			ResultScrollBar.BringToFront();
		}

		// Shorten a long path to its first part and its last two parts
		private string ShortenPathMiddle(string path)
		{
			string path2 = path;
			string[] pathParts =
				path2.Split('\\');

			if (pathParts.Length <= 3)
			{
				return(path);
			}

			System.Text.StringBuilder newPath = new StringBuilder();

			newPath.Append(pathParts[0]);
			newPath.Append("\\...\\");
			newPath.Append(pathParts[pathParts.Length - 2]);
			newPath.Append("\\");
			newPath.Append(pathParts[pathParts.Length - 1]);

			return(newPath.ToString());
		}

		private string GetLastPathPart(string pathName)
		{
			string path = pathName;
			string[] pathParts =
				path.Split('\\');

			// A path with a trailing separator, such as "HKLM\", gives the hive name rather than
			// an empty string.
			if (pathParts.Length == 2 && pathParts[1].Length == 0)
			{
				return(pathParts[0]);
			}

			return(pathParts[pathParts.Length - 1]);
		}

		// Select a new key that gets us a value to display
		private void OnRegistryItemSelected(
			object sender, System.EventArgs e)
		{
			if (KeyListView.SelectedIndices.Count > 0)
			{
				int index = KeyListView.SelectedIndices[0];
				ListViewItem item = KeyListView.Items[index];

				SelectedValue = CurrentKey.Values[item.Text];
			}
		}

		private bool IsValidRegexPattern(string expression)
		{
			try
			{
				// Confirm that the expression is valid
				Regex.IsMatch("", expression);
				return(true);
			}
			catch (Exception e)
			{
				AppHelper.ShowMessage("Invalid regular expression: " + e.Message);
				return(false);
			}
		}

		private SmartReg.RegistryKey.SearchMode GetSearchMode()
		{
			// Figure out our type
			if (IsFiltered)
			{
				if (ContainsTextCheckBox.Checked)
				{
					return(SmartReg.RegistryKey.SearchMode.Substring);
				}
				else if (ExactMatchCheckBox.Checked)
				{
					return(SmartReg.RegistryKey.SearchMode.Exact);
				}
				return(SmartReg.RegistryKey.SearchMode.Regex);
			}
			else
			{
				// Casts the combo index straight to the enum, so the order of the combo items must
				// match the order of SearchMode.
				return((SmartReg.RegistryKey.SearchMode)SearchModeComboBox.SelectedIndex);
			}
		}

		private void SaveLastKeyViewed(object o)
		{
			// Save the current key so that we can reselect it after the list updates
			if (CurrentKey != null && CurrentKey.NameIncludingRoot != StatusText)
			{
				Settings.LastKeyViewed = StatusText = CurrentKey.NameIncludingRoot;
			}
		}

		// A delayed keyboard action
		private void MarkSearchDirty(object o)
		{
			IsBusy = true;
		}

		public void SearchThread()
		{
			// The flag is static and shared. A cancel sets it, and it is checked after each root
			// key, so it takes effect only when the current root's search returns.
			SmartReg.RegistryKey.IsSearchStopped = false;
			IsLoading = true;

			try
			{
				foreach (SmartReg.RegistryKey rv in SearchRoots)
				{
					// Search for the string
					rv.Search(SearchTextBox.Text, SearchKeysCheckBox.Checked,
						SearchValuesCheckBox.Checked, SearchDataCheckBox.Checked,
						GetSearchMode(), CaseSensitiveCheckBox.Checked);
					if (SmartReg.RegistryKey.IsSearchStopped)
					{
						// The cancel was pressed
						break;
					}
				}

				string status;

				if (SmartReg.RegistryKey.IsSearchStopped)
				{
					status = "Search cancelled.";
				}
				else
				{
					status = "Search complete.";
				}

				// Completion is reported through a delegate with a status message, whether the
				// search finished or was cancelled.
				EndSearchDelegate(this, new MessageEventArgs(status));
			}
			catch (Exception x)
			{
				AppHelper.ShowMessage("Problem finding text: " + x.Message, "SmartReg");
				EndSearchDelegate(this, new MessageEventArgs("Search failed"));
			}
			finally
			{
				// IsLoading is cleared even when the search throws.
				IsLoading = false;
			}
		}

		// Keep the status text and the menus in sync
		private void UpdateSearchMenuText(object sender, System.EventArgs e)
		{
			SearchStatusLabel.Text = LastQuery;
			if (LastQuery.StartsWith("Search ") &&
				((MainMenu)this.Menu).MenuItems[1].Text == "Cancel")
			{
				((MainMenu)this.Menu).MenuItems[1].Text = "Return";
			}
		}

		private void OnNavigateBackClick(object sender, System.EventArgs e)
		{
			DoEntireSearch();
		}

		// Open a key from its full path, starting with the hive name
		private void OpenRegistryKeyPath(string NameIncludingRoot)
		{
			// An unknown hive name leaves the default value of RegistryHive.
			RegistryHive hiveKey = default(RegistryHive);

			string[] keyPath =
				NameIncludingRoot.Split('\\');
			if (keyPath.Length > 0)
			{
				switch (keyPath[0])
				{
					case "HKCR":
						hiveKey = RegistryHive.HKCR;
						break;
					case "HKCU":
						hiveKey = RegistryHive.HKCU;
						break;
					case "HKLM":
						hiveKey = RegistryHive.HKLM;
						break;
					case "HKU":
						hiveKey = RegistryHive.HKU;
						break;
				}
			}
			// For "HKLM\Software\X" the key name is "X" and the path without its hive is
			// "Software\X". The path must contain a separator after the hive, or Substring throws.
			SmartReg.RegistryKey regKey = new SmartReg.RegistryKey(hiveKey,
				keyPath[keyPath.Length - 1],
				NameIncludingRoot.Substring(keyPath[0].Length + 1));

			OpenKeySearch(regKey);
		}

		private TreeNode FindTreeNodeByText(TreeNodeCollection nodes, string name)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text == name)
				{
					return(node);
				}
			}
			return(null);
		}

		// Open the selected favorite
		private void OnFavoritesOpenClick(object sender, System.EventArgs e)
		{
			OpenSelectedFavorite();
		}

		private void OpenSelectedFavorite()
		{
			if (FavouritesListView.SelectedIndices.Count > 0)
			{
				// The selected row index is used directly as an index into Favorites, so the list
				// must stay in the same order as Favorites.
				ShowChildKey(Settings.Favourites[FavouritesListView.SelectedIndices[0]]);
			}
		}

		private void OnFirstOptionChecked(object sender, System.EventArgs e)
		{
			// These two handlers keep the pair of checkboxes mutually exclusive.
			SelectedKeyCheckBox.Checked = true;
			WholeRegistryCheckBox.Checked = false;
		}

		private void OnSecondOptionChecked(object sender, System.EventArgs e)
		{
			WholeRegistryCheckBox.Checked = true;
			SelectedKeyCheckBox.Checked = false;
		}

		// Add a new entry to the list, select it and scroll it into view
		private void AddNewListEntry()
		{
			ListViewItem newKeyItem = new ListViewItem(StringItemTextBox.Text);
			StringListView.Items.Add(newKeyItem);
			newKeyItem.Selected = true;
			newKeyItem.Focused = true;
			StringListView.EnsureVisible(newKeyItem.Index);

			SaveStringValues(CurrentRegistryValue);

			ShowScreen(ViewMode.Unset, false);
		}

		private void OnSearchBoxEntered(object sender, System.EventArgs e)
		{
			((TextBoxBase)DataTextBox).SelectAll();
			if (IsFiltered)
			{
				inputPanel.Enabled = true;
				LastSavedTime = DateTime.Now;
			}
		}

		private void OnEventNoOpA(object sender, System.EventArgs e)
		{
		}

		private void OnEventNoOpB(object sender, System.EventArgs e)
		{
		}

		private void OnEventNoOpC(object sender, System.EventArgs e)
		{
		}

		private void OnSearchBoxLeft(object sender, System.EventArgs e)
		{
			if (IsFiltered)
			{
				inputPanel.Enabled = false;
				LastSavedTime = DateTime.Now;
			}
		}

		private void EnableUndoItems(object sender, System.EventArgs e)
		{
			UndoEnabled = true;
			if (KeysUndoMenuItem != null)
			{
				KeysUndoMenuItem.Enabled = true;
			}
			if (ValuesUndoMenuItem != null)
			{
				ValuesUndoMenuItem.Enabled = true;
			}
			if (HelpMenuItem != null)
			{
				HelpMenuItem.Enabled = true;
			}
			if (TreeUndoMenuItem != null)
			{
				TreeUndoMenuItem.Enabled = true;
			}
		}

		private void DisableUndoItems(object sender, System.EventArgs e)
		{
			UndoEnabled = false;
			if (KeysUndoMenuItem != null)
			{
				KeysUndoMenuItem.Enabled = false;
			}
			if (ValuesUndoMenuItem != null)
			{
				ValuesUndoMenuItem.Enabled = false;
			}
			if (HelpMenuItem != null)
			{
				HelpMenuItem.Enabled = false;
			}
			if (TreeUndoMenuItem != null)
			{
				TreeUndoMenuItem.Enabled = false;
			}
		}

		private void EnableRedoItems(object sender, System.EventArgs e)
		{
			RedoEnabled = true;
			if (KeysRedoMenuItem != null)
			{
				KeysRedoMenuItem.Enabled = true;
			}
			if (ValuesRedoMenuItem != null)
			{
				ValuesRedoMenuItem.Enabled = true;
			}
			if (AboutMenuItem != null)
			{
				AboutMenuItem.Enabled = true;
			}
			if (TreeRedoMenuItem != null)
			{
				TreeRedoMenuItem.Enabled = true;
			}
		}

		private void DisableRedoItems(object sender, System.EventArgs e)
		{
			RedoEnabled = false;
			if (KeysRedoMenuItem != null)
			{
				KeysRedoMenuItem.Enabled = false;
			}
			if (ValuesRedoMenuItem != null)
			{
				ValuesRedoMenuItem.Enabled = false;
			}
			if (AboutMenuItem != null)
			{
				AboutMenuItem.Enabled = false;
			}
			if (TreeRedoMenuItem != null)
			{
				TreeRedoMenuItem.Enabled = false;
			}
		}

		private bool ExportAllToFile()
		{
			return(SaveExportFile(true));
		}

		private bool ExportSelectedToFile()
		{
			return(SaveExportFile(false));
		}

		private bool SaveExportFile(bool exportAll)
		{
			bool status = false;

			try
			{
				RegistryValuePair directoryItem = (RegistryValuePair)ExportFolderComboBox.SelectedItem;
				string exportFile = ExportFileTextBox.Text.Trim();

				if (exportFile.Length == 0)
				{
					AppHelper.ShowMessage("Please enter a file name.");
				}
				else if (exportFile.IndexOfAny(Path.InvalidPathChars) > -1 ||
					exportFile.IndexOf("?") > -1)
				{
					AppHelper.ShowMessage("Invalid file name.");
				}
				else
				{
					// Forces the .reg extension, so "backup" and "backup.txt" both become
					// "backup.reg".
					exportFile = Path.ChangeExtension(exportFile, ".reg");
					try
					{
						Cursor.Current = Cursors.WaitCursor;

						// The file goes into the folder stored in the selected combo item's Data.
						string fullFilePath = Path.Combine(directoryItem.Data, exportFile);

						if (exportAll)
						{
							Registry.Export(fullFilePath);
						}
						else
						{
							CurrentKey.Export(fullFilePath);
						}

						Cursor.Current = Cursors.Default;

						AppHelper.ShowMessage(string.Format("Export file \"{0}\" written successfully.",
							fullFilePath));

						status = true;
					}
					catch (Exception x)
					{
						Cursor.Current = Cursors.Default;

						AppHelper.ShowMessage("Export failed: " + x.ToString());
					}
				}
			}
			catch
			{
				AppHelper.ShowMessage("Invalid file name.");
			}

			return(status);
		}

		// Import the selected .reg file into the registry
		private void ImportSelectedFile()
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				if (RegFileList.Items.Count > 0 && RegFileList.SelectedIndices.Count == 1)
				{
					ListViewItem item = RegFileList.Items[RegFileList.SelectedIndices[0]];

					// The second column of the row holds the folder the file is in.
					string fileName = Path.Combine(item.SubItems[1].Text, item.Text);

					// Import fills these lists with the keys it adds and the keys it changes. They
					// are stored with the file name so the import is kept in the history.
					ChangeList newEntriesRoot = new ChangeList(Registry);
					ChangeList changedEntriesRoot = new ChangeList(Registry);

					// Load fileName into the registry
					Registry.ImportRegistryFile(fileName,
								   Tracker,
								   ref newEntriesRoot,
								   ref changedEntriesRoot);

					// Stash the change set in the history
					AddImportFileToCache(
						new ChangeSet(
						DateTime.Now,
						item.Text,
						newEntriesRoot,
						changedEntriesRoot));

					FolderTree.CollapseAll();

					if (CurrentKey != null)
					{
						OpenKeySearch(CurrentKey);

						// Reselect the current node to cause it to rebuild
						// since a value change might have affected this.
						FolderTree.SelectedNode.Collapse();
						FolderTree.SelectedNode.Expand();
					}

					Cursor.Current = Cursors.Default;

					AppHelper.ShowMessage("Import completed successfully.");
				}
			}
			catch (Exception x)
			{
				Cursor.Current = Cursors.Default;

				AppHelper.ShowMessage("Import failed: " + x.ToString());
			}
			Cursor.Current = Cursors.Default;
		}

		private void OnRootLocationChanged(object sender, System.EventArgs e)
		{
			switch (ExportLocationComboBox.Text)
			{
				case "Main Memory":
					LoadDirectoryList(@"\My Documents");
					break;

				case "Storage":
					LoadDirectoryList(@"\Storage\My Documents");
					break;

				case "Storage Card":
					LoadDirectoryList(@"\Storage Card");
					break;
			}
		}

		private void LoadDirectoryList(string baseDirectoryName)
		{
			DirectoryInfo myDirectory = new DirectoryInfo(baseDirectoryName);

			ExportFolderComboBox.Items.Clear();

			// The first entry is the base folder itself and is selected by default. Its direct
			// subfolders follow.
			ExportFolderComboBox.Items.Add(new RegistryValuePair("None", baseDirectoryName));
			ExportFolderComboBox.SelectedIndex = 0;

			// A missing folder, such as a storage card that is not inserted, has no subfolders.
			foreach (DirectoryInfo folder in myDirectory.Exists ? myDirectory.GetDirectories("*") : new DirectoryInfo[0])
			{
				ExportFolderComboBox.Items.Add(new RegistryValuePair(folder.Name, folder.FullName));
			}
		}

		private void OnImportClick(object sender, System.EventArgs e)
		{
			ImportSelectedFile();
			ShowScreen(ViewMode.Unset);
		}

		private void OnImportSelectionChanged(object sender, System.EventArgs e)
		{
			if (RegFileList.SelectedIndices.Count > 0)
			{
				ImportFolderLabel.Text = RegFileList.Items[RegFileList.SelectedIndices[0]].SubItems[1].Text;
			}
		}

		private void OnScreenResized(object sender, System.EventArgs e)
		{
			// Redo the layout when the screen width changes
			if (Screen.PrimaryScreen.Bounds.Width != SelectedIndex)
			{
				ApplyScreenLayout();
				SelectedIndex = Screen.PrimaryScreen.Bounds.Width;
			}
		}

		private void ConvertDWordBase()
		{
			// The old base has to be read before Settings.DWordBase is overwritten, because it is
			// needed to parse the text already in the box.
			string baseString = Settings.DWordBase;

			// First update our view of the world
			Settings.DWordBase = SelectedBaseString;

			// If the old base isn't what is just selected, do the conversion
			if (baseString != SelectedBaseString &&
				DataTextBox.Text != "")
			{
				try
				{
					// Parses the text with the old base, then shows it in the new base. If parsing
					// fails, the text is left unchanged.
					RegistryValue tempValue = new RegistryValue(
						ValueType.DWord,
						baseString, DataTextBox.Text);

					tempValue.NumericBase = SelectedBaseString;
					DataTextBox.Text = tempValue.StringValue;
				}
				catch
				{
				}
				finally
				{
					// Now update the edit box
					if (IsFiltered)
					{
						if (HexCheckBox.Checked)
						{
							SetInputMode(DataTextBox, InputMode.Text);
						}
						else
						{
							SetInputMode(DataTextBox, InputMode.Numeric);
						}
					}
					else if (BaseComboBox.Text == "Hexadecimal")
					{
						SetInputMode(DataTextBox, InputMode.Text);
					}
					else
					{
						SetInputMode(DataTextBox, InputMode.Numeric);
					}
				}
			}
		}

		// Only allow the appropriate keystrokes
		private void FilterDWordKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (TypeCaptionLabel.Text == "DWord")
			{
				string acceptableCharacters = "";

				// Figure out where its from...
				if (IsFiltered)
				{
					if (DecimalCheckBox.Checked)
					{
						acceptableCharacters = "0123456789";
					}
					else if (HexCheckBox.Checked)
					{
						acceptableCharacters = "0123456789abcdefABCDEF";
					}
					else // Binary
					{
						acceptableCharacters = "01";
					}
				}
				else
				{
					switch (BaseComboBox.Text)
					{
						case "Decimal":
							acceptableCharacters =
								"0123456789";
							break;
						case "Hexadecimal":
							acceptableCharacters =
								"0123456789abcdefABCDEF";
							break;
						case "Binary":
							acceptableCharacters = "01";
							break;
					}
				}

				// Let control characters such as backspace through
				if (e.KeyChar >= ' ' && acceptableCharacters.IndexOf(e.KeyChar) == -1)
				{
					e.Handled = true;
				}
			}
		}

		// Apply the edited character cell when Enter is pressed
		private void OnCellEnterPressed(
			object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				try
				{
					EntryTextBox vbSender = (EntryTextBox)sender;
					ApplyAsciiEdit(vbSender);
				}
				catch (Exception)
				{
				}
				e.Handled = true;
			}
		}

		// Apply the edited hex cell when Enter is pressed and only allow hex digits
		private void OnHexCellKeyPress(
			object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				try
				{
					EntryTextBox vbSender = (EntryTextBox)sender;
					ApplyHexEdit(vbSender);
				}
				catch (InvalidHexException)
				{
					AppHelper.ShowMessage("Invalid hex value");
				}
				catch (Exception)
				{
				}
				e.Handled = true;
				return;
			}

			// Control characters pass so that Backspace and similar keys still work in a hex cell.
			if (e.KeyChar < ' ')
			{
				e.Handled = false;
				return;
			}

			if ("0123456789abcdefABCDEF".IndexOf(e.KeyChar) == -1)
			{
				e.Handled = true;
			}
		}

		private void OnHexCellEntered(object sender, System.EventArgs e)
		{
			EntryTextBox currentBox = (EntryTextBox)sender;
			ActiveEditor = currentBox; 

			if (currentBox.Index > 0 && ((TextBox)HexByteBoxes[currentBox.Index - 1]).TextLength == 0)
			{
				// Go to the first empty cell instead
				FocusFirstEmptyEntry();
			}
			else
			{
				CursorIndex = currentBox.Index + ScrollOffset;
				CurrentValue = currentBox.Text;
				OriginalOffset = ScrollOffset;
				currentBox.SelectAll();
			}
		}

		private void OnAsciiCellEntered(object sender, System.EventArgs e)
		{
			EntryTextBox currentBox = (EntryTextBox)sender;
			ActiveEditor = currentBox; 

			if (currentBox.Index > 0 && ((TextBox)CharByteBoxes[currentBox.Index - 1]).TextLength == 0)
			{
				// Go to the first empty cell instead
				FocusFirstEmptyEntry();
			}
			else
			{
				CursorIndex = currentBox.Index + ScrollOffset;
				selectedText = currentBox.Text;
				OriginalOffset = ScrollOffset;
				currentBox.SelectAll();
			}
		}

		private void ValidateHexCellLeave(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// The edit applies only if the view has not scrolled since the cell was entered.
				// Otherwise Index + ScrollOffset would point at a different byte.
				if (ScrollOffset == OriginalOffset)
				{
					EntryTextBox byteValue = (EntryTextBox)sender;
					// Pad if just 1 digit is present
					if (byteValue.Text.Length == 0)
					{
						// If an emptied cell is inside the data, it gets its old value back. An
						// empty cell past the end is ignored.
						if (byteValue.Index + ScrollOffset < Data.Length)
						{
							// Just put it back the way it was if we are in the middle
							byteValue.Text = CurrentValue;
						}
						else
						{
							// If "after string's end", don't update
							return;
						}
					}
					else if (byteValue.Text.Length == 1)
					{
						// A single digit is padded to two, so "a" is saved as "0a".
						byteValue.Text = "0" + byteValue.Text;
					}
					byteValue.SelectAll();

					// Update our array with this edit and also the character display
					ApplyHexEdit(byteValue);

					// Reset the text so the box redraws it
					TextBox tempBox = (TextBox)sender;
					string editText = tempBox.Text;
					// Clearing the text and setting it again forces the box to repaint.
					tempBox.Text = "";
					tempBox.Text = editText;
				}
			}
			catch (InvalidHexException)
			{
				// Cancelling the validation keeps focus in the cell until a valid hex value is
				// entered.
				e.Cancel = true;
				AppHelper.ShowMessage("Invalid hex value");
			}
			catch (Exception)
			{
				e.Cancel = true;
			}
		}

		private void ValidateAsciiCellLeave(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (ScrollOffset == OriginalOffset)
				{
					EntryTextBox charValue = (EntryTextBox)sender;
					// Put the old character back if the box was emptied
					if (charValue.Text.Length == 0)
					{
						charValue.Text = selectedText;
					}
					charValue.SelectAll();

					// Update our array with this edit and also the byte display
					ApplyAsciiEdit(charValue);

					// Reset the text so the box redraws it
					TextBox tempBox = (TextBox)sender;
					string editText = tempBox.Text;
					tempBox.Text = "";
					tempBox.Text = editText;
				}
			}
			catch (Exception)
			{
				e.Cancel = true;
			}
		}

		// Update the entry of the byte part of value edit box
		private void ApplyHexEdit(ITextEditor byteValue)
		{
			// Update the passed-in values to the edit text displayed for this point
			if (byteValue.Text != CurrentValue)
			{
				// The comparison with CurrentValue skips the parse and write when the text has not
				// changed since the cell was entered.
				char newByte = (char)RegistryHelper.ParseHexValue(byteValue.Text);

				// Parse the byte as a string and update it as such
				if (byteValue.Index + ScrollOffset < Data.Length)
				{
					// Just update the value for "middle of existing string"
					Data[byteValue.Index + ScrollOffset] = (byte)newByte;
				}
				else
				{
					// If we are adding on to the exiting string, lengthen it!!!
					AppendByte((byte)newByte);
				}

				// Next, update the parallel character display
				ITextEditor charValue = (ITextEditor)CharByteBoxes[byteValue.Index];
				// The mirrored character cell uses the same rule as FillHexRows: bytes below 32
				// show as a dot.
				if (newByte >= 32)
				{
					charValue.Text = new System.String(newByte, 1);
				}
				else
				{
					charValue.Text = ".";
				}

				UpdateScrollBar();
			}
		}

		// Update the entry of the char part of value edit box
		private void ApplyAsciiEdit(ITextEditor charValue)
		{
			// Update the passed-in values to the edit text displayed for this point
			if (charValue.Text != selectedText)
			{
				// Only the first character is used, and the cast to byte keeps just its low 8
				// bits.
				int charVal = (int)charValue.Text[0];
				if (charValue.Index + ScrollOffset < Data.Length)
				{
					// Just update the value for "middle of existing string"
					Data[charValue.Index + ScrollOffset] = (byte)charVal;
				}
				else
				{
					// If we are adding on to the exiting string, lengthen it!!!
					AppendByte((byte)charVal);
				}

				// Next, update the parallel byte display

				ITextEditor byteValue = (ITextEditor)HexByteBoxes[charValue.Index];
				// For example, character 'A' (65) shows as "41", and a value below 16 is padded to
				// two digits.
				byteValue.Text = charVal.ToString("x");
				if (byteValue.Text.Length == 1)
				{
					byteValue.Text = "0" + byteValue.Text;
				}

				UpdateScrollBar();
			}
		}

		/// <summary>
		/// Allocates a new array one byte longer and replaces Data with it. Any other reference to
		/// the old array will not see the new byte.
		/// </summary>
		private void AppendByte(byte newByte)
		{
			byte[] tempArray = new byte[ Data.Length + 1 ];
			Data.CopyTo(tempArray, 0);
			tempArray[tempArray.Length - 1] = newByte;
			Data = tempArray;
		}
	}
}
