/*
 * Holds MainForm's trial-period logic and the input handling of its hex and character byte editor.
 * The trial record is one registry string under HKCR, built by WriteTrialRecord and read back by
 * ReadInstallDate and ReadExpiryDate, which GetDaysRemaining combines into a capped day count. The
 * editor keeps the value in Data, with CursorIndex as the absolute byte position and ScrollOffset
 * as the first byte shown. Two parallel box lists, HexByteBoxes and CharByteBoxes, show that
 * window; key handlers edit Data, move ActiveEditor through ComputeNavigationIndex, then redraw
 * with RefreshValueView or FillHexRows. Most checkbox handlers keep each option group mutually
 * exclusive.
 */
namespace SmartReg
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.WindowsCE.Forms;
	using System.Text;
	using System.Threading;

	/// <summary>
	/// Main Form for SmartReg.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The number of days the trial version may be used.
		/// </summary>
		internal static int TrialDays = 14;
		/// <summary>
		/// The five parts are formatted as uppercase hex without leading zeros and joined with
		/// dashes inside braces to name the HKCR key of the trial record; every trial method
		/// rebuilds the name the same way.
		/// </summary>
		internal static long guidPart1=2072333660L;
		internal static long guidPart2=43296L;
		internal static long guidPart3=18286L;
		internal static long guidPart4=38081L;
		internal static long guidPart5=33426327680713L;

		private static System.Threading.Thread backgroundThread = null;

		public enum InputMode
		{
			None = 0,
			Numeric = 1,
			Alphabetic = 2,
			Text = 3
		}

		/// <summary>
		/// Screen identifiers passed to ShowScreen; ActiveMode holds the current one, and the
		/// mode-click handlers compare against it so the screen already shown is not reloaded.
		/// </summary>
		private enum ViewMode
		{
			Unset = 0,
			Keys = 1,
			Values = 2,
			NewKey = 3,
			EditValue = 4,
			NewValue = 5,
			Search = 6,
			SearchResults = 7,
			EditMultiString = 8,
			NewMultiString = 9,
			EditBinary = 10,
			NewBinary = 11,
			AddMultiStringItem = 12,
			Favourites = 13,
			History = 14,
			About = 15,
			PasteKey = 16,
			PasteValue = 17,
			RenameKey = 18,
			RenameValue = 19,
			Import = 20,
			ExportKey = 21,
			ExportAll = 22,
			Options = 23,
			EditMultiStringItem = 24,
			ChangeDetails = 25
		}

		/// <summary>
		/// Pairs a value name with its data, both as strings; since ToString returns only the name,
		/// a list control shows names while the data travels with each item.
		/// </summary>
		private struct RegistryValuePair
		{
			public string Name;
			public string Data;

			public RegistryValuePair(string name, string data)
			{
				Name = name;
				Data = data;
			}

			/// <summary>
			/// The folder combo box shows the name.
			/// </summary>
			public override string ToString()
			{
				return Name;
			}
		}

		#region Trial
		/// <summary>
		/// Compares the two dates of the trial record and returns the day count,
		/// capped at the number of trial days.
		/// </summary>
		internal static int GetDaysRemaining()
		{
			int days;
			DateTime dt = ReadInstallDate();
			DateTime stamp = ReadExpiryDate();
			// Dates read back carry no time of day, so any moment after midnight of the stored day
			// counts as later, and the second date is moved to now and saved.
			if(DateTime.Now > stamp)
			{
				stamp = DateTime.Now;
				WriteTrialRecord(dt	,stamp);
			}
			else if(DateTime.Now < stamp)
			{
				// The clock reads earlier than the saved second date, so the first date is pulled
				// back one day and saved, widening the gap by one day on each such call.
				dt = dt.AddDays(-1);
				WriteTrialRecord(dt,stamp);
			}

			// Normally the first date precedes the second and the result is the whole-day gap:
			// first 3 March, second 10 March gives 7.
			if(dt < stamp)
			{
				days = (stamp.Subtract(dt)).Days;
			}
			else 
			{
				// When the first date is not earlier, the reverse gap plus TrialDays is used, so
				// equal dates give 14.
				days = (dt.Subtract(stamp)).Days  + TrialDays;
			}
			// Caps the result, so a 20-day gap still returns 14.
			if(days > TrialDays)
			{
				days = TrialDays;
			}
			return days;
		}
		/// <summary>
		/// Returns the first date stored in the trial record.
		/// If there is no record, a new one is written.
		/// </summary>
		internal static DateTime ReadInstallDate()		
		{
			string key = "{" +
				guidPart1.ToString("X") + "-" +
				guidPart2.ToString("X") + "-" +
				guidPart3.ToString("X") + "-" + 
				guidPart4.ToString("X") + "-" +
				guidPart5.ToString("X") + "}";
			// An empty string is treated as no record, so a fresh one with both dates set to now
			// is written and parsed instead.
			string tmp = RegistryKey.GetStringValue(RegistryHive.HKCR,key,"Default");
			if(tmp.Length == 0)
				tmp = WriteTrialRecord(DateTime.Now,DateTime.Now);
			// Each date part is one character whose code is the number plus a fixed offset,
			// matching WriteTrialRecord: index 1 holds month plus 105, index 4 year minus 2000
			// plus 69, index 6 day plus 65; month 3 is stored as code 108 and read back as 3.
			char[] chars = tmp.ToCharArray();
			int month = chars[1]-105;
			int day = chars[4]-69+2000;
			int year = chars[6]-65;
			// The variable named day holds the year and the one named year holds the day, so the
			// constructor still receives year, month, day in that order.
			return new DateTime(day,month,year);
		}
		/// <summary>
		/// Returns the second date stored in the trial record.
		/// If there is no record, a new one is written.
		/// </summary>
		internal static DateTime ReadExpiryDate()		
		{
			string key = "{" +
				guidPart1.ToString("X") + "-" +
				guidPart2.ToString("X") + "-" +
				guidPart3.ToString("X") + "-" + 
				guidPart4.ToString("X") + "-" +
				guidPart5.ToString("X") + "}";
			string tmp = RegistryKey.GetStringValue(RegistryHive.HKCR,key,"Default");
			if(tmp.Length == 0)
				tmp = WriteTrialRecord(DateTime.Now,DateTime.Now);
			char[] chars = tmp.ToCharArray();
			// Reads the second date from index 11 (year minus 2000 plus 68), index 8 (month plus
			// 108) and index 9 (day plus 67), mirroring char4, char5 and char6 in
			// WriteTrialRecord.
			int year = chars[11]-68+2000;
			int month = chars[8]-108;
			int day = chars[9]-67;
			return new DateTime(year,month,day);
		}
		/// <summary>
		/// Writes both dates, mixed with random filler characters,
		/// to the trial record.
		/// </summary>
		/// <param name="date1">First date.</param>
		/// <param name="date2">Second date.</param>
		/// <returns>the string that was stored in the registry</returns>
		internal static string WriteTrialRecord(DateTime date1, DateTime date2)
		{
			string key = "{" +
				guidPart1.ToString("X") + "-" +
				guidPart2.ToString("X") + "-" +
				guidPart3.ToString("X") + "-" + 
				guidPart4.ToString("X") + "-" +
				guidPart5.ToString("X") + "}";

			// Each part gets its own offset; day 31 with offset 65 gives character code 96.
			char char1 = (char)(69 + (date1.Year-2000));
			char char2 = (char)(105 + date1.Month);
			char char3 = (char)(65 + date1.Day);

			char char4 = (char)(68 + (date2.Year-2000));
			char char5 = (char)(108 + date2.Month);
			char char6 = (char)(67 + date2.Day);

			Random rand = new Random();
			// Random.Next excludes its upper bound, so char9 and char8 are uppercase A to Y and
			// char10 is lowercase a to z; each filler appears twice in the record.
			char char9 = (char)rand.Next(65, 90);
			char char10 = (char)rand.Next(97, 123);
			char char8 = (char)rand.Next(65, 90);
			// Layout by index: 0 'Y', 1 first month, 2 and 12 char9, 3 and 7 char10, 4 first year,
			// 5 and 10 char8, 6 first day, 8 second month, 9 second day, 11 second year. The read
			// methods depend on these positions, so both sides must change together.
			string cookie = "Y" + char2 + 
				char9 + 
				char10 + 
				char1 + 
				char8 + 
				char3 +
				char10 +  
				char5 + 
				char6 + 
				char8 + 
				char4 + 
				char9;
			// The key is created through an opened HKCR root and flushed and closed before
			// SaveStringValue stores the record in it.
			RegistryKey root = new RegistryKey(RegistryHive.HKCR,"","");
			root.Open();
			root.CreateKey(key);
			root.Flush();
			root.Close();
			RegistryKey.SaveStringValue(RegistryHive.HKCR,key,"",cookie);
			return cookie;
		}
		#endregion

		#region HexViewerTools
		/// <summary>
		/// Adds one new element to Data at index and shifts all
		/// following values up by one.
		/// </summary>
		/// <param name="Index">the index to insert a new value
		/// after all values are shifted up.
		/// </param>
		private void InsertByteAt(int Index)
		{
			// Index must lie from 0 to Data.Length; inserting at the end goes through AppendByte
			// with a zero byte, while elsewhere the new slot is left zero by the fresh array.
			if (Index == Data.Length)
			{
				AppendByte(0x00);
				return;
			}
			else
			{
				byte[] newArray = new byte[Data.Length + 1];
				if (Index == 0)
				{
					Data.CopyTo(newArray, 1);
				}
				else
				{
					// For Data {A,B,C} and Index 1, A keeps slot 0 and B, C move to slots 2 and 3,
					// giving {A,0,B,C}.
					Array.Copy(Data, 0, newArray, 0, Index );
					Array.Copy(Data, Index, newArray, Index + 1, Data.Length - Index);
				}
				Data = newArray;
			}
		}
		/// <summary>
		/// Removes the value at the specified index.
		/// </summary>
		/// <param name="Index">the index of the value to remove</param>
		private void RemoveByteAt(int Index)
		{
			// Arrays of one byte or none are left unchanged, so this method never empties Data.
			if (Data.Length > 1)
			{
				byte[] newArray = new byte[Data.Length - 1];
				if (Index == 0 )
				{
					Array.Copy(Data, 1, newArray, 0, newArray.Length);

				}
				else if (Index == Data.Length - 1)
				{
					Array.Copy(Data, 0, newArray, 0, newArray.Length);
				}
				else
				{
					Array.Copy(Data, 0, newArray, 0, Index );
					// For Data {A,B,C,D} and Index 1, A stays and C, D move down to slots 1 and 2,
					// giving {A,C,D}.
					Array.Copy(Data, Index + 1, newArray, Index, Data.Length - Index - 1);
				}

				Data = newArray;
			}
		}
		#endregion

		#region Misc Events
		private void FocusFirstEmptyEntry()
		{
			// The bytes menu check picks the hex list; otherwise the character list is searched.
			if (SelectedBytesItem.Checked)
				FocusFirstEmptyPrimary();
			else
				FocusFirstEmptySecondary();
		}
		private void FocusFirstEmptyPrimary()
		{
			int indexToSetFocus;
			// Stops at the first box with no text; if every box has text the index equals Count
			// and nothing gets focus.
			for(indexToSetFocus = 0;
				indexToSetFocus < HexByteBoxes.Count && ((ITextEditor)HexByteBoxes[indexToSetFocus]).TextLength > 0;
				indexToSetFocus ++)
			{
			}
			if(indexToSetFocus < HexByteBoxes.Count)
				((ITextEditor)HexByteBoxes[indexToSetFocus]).Focus();
		}
		private void FocusFirstEmptySecondary()
		{
			int indexToSetFocus;
			for(indexToSetFocus = 0;
				indexToSetFocus < CharByteBoxes.Count && ((ITextEditor)CharByteBoxes[indexToSetFocus]).TextLength > 0;
				indexToSetFocus ++)
			{
			}
			if(indexToSetFocus < CharByteBoxes.Count)
				((ITextEditor)CharByteBoxes[indexToSetFocus]).Focus();
		}
		private void OnModeChangeClick(object sender, System.EventArgs e)
		{
			// Goes to the favourites screen whatever mode is active.
			ShowScreen(ViewMode.Favourites);
		}
		private void OnKeysModeClick(object sender, System.EventArgs e)
		{
			if (ActiveMode != ViewMode.Keys)
				ShowScreen(ViewMode.Keys);
		}
		private void OnSecondModeClick(object sender, System.EventArgs e)
		{
			if (ActiveMode != ViewMode.Values)
				ShowScreen(ViewMode.Values);
		}
		private void OnPrimaryPanelClick(object sender, System.EventArgs e)
		{
			Panel control = (Panel)sender;
			ITextEditor keyBox = (ITextEditor)control.Controls[0];
			ActiveEditor = keyBox;
			ActiveEditor.Focus();
			// If the character cell just before this slot is empty, focus jumps to the first empty
			// cell and the cursor is not moved onto this one.
			if (keyBox.Index > 0 && ((ITextEditor)CharByteBoxes[keyBox.Index-1]).TextLength == 0)
			{
				FocusFirstEmptyEntry();
			}
			else
			{
				// Clears the highlight of both boxes at the old cursor before moving it; the guard
				// keeps a cursor at or past the box count from indexing the lists.
				if (CursorIndex < CharByteBoxes.Count)
				{
					((Control)HexByteBoxes[CursorIndex]).BackColor = Color.White;
					((Control)CharByteBoxes[CursorIndex]).BackColor = Color.White;
				}
				// Slot plus ScrollOffset gives the absolute byte: slot 3 with offset 16 is byte
				// 19. OriginalOffset then records the offset the cursor was placed at.
				CursorIndex = keyBox.Index + this.ScrollOffset;
				selectedText = keyBox.Text;
				this.OriginalOffset = this.ScrollOffset;
				keyBox.BackColor = Color.LightBlue;
			}

			ShowRightPane();
			RefreshValueView();
		}
		/// <summary>
		/// Mirror of the hex-panel handler for a character cell; it also stores the cell text in
		/// CurrentValue and sets AutoSaveEnabled.
		/// </summary>
		private void OnSecondaryPanelClick(object sender, System.EventArgs e)
		{
			Panel control = (Panel)sender;
			ITextEditor valueBox = (ITextEditor)control.Controls[0];
			ActiveEditor = valueBox;
			ActiveEditor.Focus();
			if (valueBox.Index > 0 && ((ITextEditor)this.HexByteBoxes[valueBox.Index-1]).TextLength == 0)
			{
				FocusFirstEmptyEntry();
			}
			else
			{
				if (CursorIndex  < HexByteBoxes.Count)
				{
					((Control)HexByteBoxes[CursorIndex]).BackColor = Color.White;
					((Control)CharByteBoxes[CursorIndex]).BackColor = Color.White;
				}
				CursorIndex = valueBox.Index + this.ScrollOffset;
				this.CurrentValue = valueBox.Text;
				this.OriginalOffset = this.ScrollOffset;
				valueBox.BackColor = Color.LightBlue;
			}
			AutoSaveEnabled = true;

			ShowLeftPane();
			RefreshValueView();
		}

		private void OnScrollValueChanged(object sender, System.EventArgs e)
		{
			if (ScrollOffset != ResultScrollBar.Value)
			{
				ScrollOffset = ResultScrollBar.Value;
				// If the cursor byte is still inside the window of HexByteBoxes.Count bytes, the
				// box at CursorIndex minus ScrollOffset becomes active: offset 8, 8 boxes, cursor
				// 12 gives box 4. Otherwise SelectActivePane chooses.
				if (ScrollOffset <= CursorIndex && ScrollOffset + HexByteBoxes.Count > CursorIndex)
				{
					if (SelectedBytesItem.Checked)
					{
						ActiveEditor = (ITextEditor)HexByteBoxes[CursorIndex - ScrollOffset];
					}
					else
					{
						ActiveEditor = (ITextEditor)CharByteBoxes[CursorIndex-ScrollOffset];
					}
				}
				else
					SelectActivePane();
				RefreshValueView();
			}
		}
		#endregion

		#region Hex/Ascii Viewer KeyListeners
		private void OnBlankKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		/// <summary>
		/// Key listener for button pressed on hex value
		/// value gets inserted at index, with e.KeyValue.
		/// </summary>
		private void OnKeyDownStoreByte(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// A zero byte is first inserted at the cursor and then overwritten, so typing inserts
			// instead of replacing.
			if (this.CursorIndex <= Data.Length)
			{
				InsertByteAt(CursorIndex);
			}

			// The cast keeps only the low 8 bits of KeyValue.
			Data[CursorIndex] = (byte)e.KeyValue;
			CursorIndex++;
			FillHexRows(Data, ScrollOffset);
		}
		/// <summary>
		/// Key listener for button pressed on an ascii value.
		/// Value gets inserted at index, with e.KeyChar.
		/// </summary>
		private void OnKeyPressEntry(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Character code 8 is backspace; any other character is inserted at the cursor.
			if (e.KeyChar == 0x08)
			{
				if (CursorIndex > 0)
				{
					// The cursor is decremented before removal, so the byte just before the old
					// cursor is deleted; at CursorIndex 0 nothing happens.
					RemoveByteAt(--CursorIndex);
					ActiveEditor = (ITextEditor)CharByteBoxes[ComputeNavigationIndex(-1)];
					RefreshValueView();
				}
			}
			else
			{
				if (CursorIndex <= Data.Length)
				{
					InsertByteAt(CursorIndex);
				}
				Data[CursorIndex] = (byte)e.KeyChar;
				ActiveEditor = (ITextEditor)CharByteBoxes[ComputeNavigationIndex(1)];
				RefreshValueView();
			}
		}
		private void OnKeyDownIgnored(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		/// <summary>
		/// Left and Right step one byte, Up and Down step ResultScrollBar.SmallChange bytes; guards
		/// compare CursorIndex with 0 and Data.Length, and these handlers do not change CursorIndex
		/// themselves.
		/// </summary>
		private void OnPrimaryArrowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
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
					// With SmallChange 8, Up is allowed from byte 8 onward, and Down while
					// CursorIndex plus 8 is at most Data.Length.
					if (CursorIndex >= ResultScrollBar.SmallChange)
					{
						ActiveEditor = (ITextEditor)HexByteBoxes[ComputeNavigationIndex(-1 * ResultScrollBar.SmallChange)];
						RefreshValueView();
					}
					break;
				case System.Windows.Forms.Keys.Down:
					if (CursorIndex + ResultScrollBar.SmallChange <= Data.Length)
					{
						ActiveEditor = (ITextEditor)HexByteBoxes[ComputeNavigationIndex(ResultScrollBar.SmallChange)];
						RefreshValueView();
					}
					break;
			}
		}
		/// <summary>
		/// Same navigation as the hex handler, applied to the character boxes.
		/// </summary>
		private void OnSecondaryArrowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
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
						ActiveEditor = (ITextEditor)CharByteBoxes[ComputeNavigationIndex(-1 * ResultScrollBar.SmallChange)];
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
		}
		#endregion

		#region Result viewer key helpers
		private void HandleArrowNavigation(Control upControl, Control downControl, System.Windows.Forms.KeyEventArgs e)
		{
			// Up or Down move focus and mark the key handled only when IsFiltered is set and more
			// than 3 ms have passed since LastSavedTime; otherwise the key keeps its default
			// behaviour.
			if ( IsFiltered)
			{
				TimeSpan ts = DateTime.Now - LastSavedTime;
				e.Handled = false;
				if (ts.TotalMilliseconds > 3)
				{
					if (e.KeyCode == System.Windows.Forms.Keys.Up )
					{
						upControl.Focus();
						e.Handled = true;
						return;
					}
					else if (e.KeyCode == System.Windows.Forms.Keys.Down)
					{
						downControl.Focus();
						e.Handled = true;
						return;
					}
				}
			}
		}
		#endregion

		#region Search screen events
		private void OnSearchTextKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.HandleArrowNavigation(WholeRegistryCheckBox, SearchKeysCheckBox, e);
		}
		/// <summary>
		/// Shows the soft input panel and stamps LastSavedTime, which HandleArrowNavigation checks
		/// before letting arrows move focus.
		/// </summary>
		private void OnEntryActivatedStart(object sender, System.EventArgs e)
		{
			if (IsFiltered)
			{
				inputPanel.Enabled = true;
				LastSavedTime = DateTime.Now;
			}
		}
		#endregion

		#region Option check boxes
		/// <summary>
		/// The three match options act as radio buttons: clicking one checks it and clears the
		/// other two.
		/// </summary>
		private void OnContainsTextClick(object sender, System.EventArgs e)
		{
			ContainsTextCheckBox.Checked = true;
			ExactMatchCheckBox.Checked = false;
			RegexCheckBox.Checked = false;
		}
		private void OnExactMatchClick(object sender, System.EventArgs e)
		{
			ContainsTextCheckBox.Checked = false;
			ExactMatchCheckBox.Checked = true;
			RegexCheckBox.Checked = false;
		}
		private void OnRegexClick(object sender, System.EventArgs e)
		{
			ContainsTextCheckBox.Checked = false;
			ExactMatchCheckBox.Checked = false;
			RegexCheckBox.Checked = true;
		}
		private void OnDecimalClick(object sender, System.EventArgs e)
		{
			DecimalCheckBox.Checked = true;
			HexCheckBox.Checked = false;
			BinaryCheckBox.Checked = false;
			// After switching base, ConvertDWordBase is called for the newly checked base.
			ConvertDWordBase();
		}
		private void OnHexClick(object sender, System.EventArgs e)
		{
			DecimalCheckBox.Checked = false;
			HexCheckBox.Checked = true;
			BinaryCheckBox.Checked = false;
			ConvertDWordBase();
		}
		private void OnBinaryClick(object sender, System.EventArgs e)
		{
			DecimalCheckBox.Checked = false;
			HexCheckBox.Checked = false;
			BinaryCheckBox.Checked = true;
			ConvertDWordBase();
		}
		#endregion
		
		private int ComputeNavigationIndex(int increment)
		{
			// With no active editor, the cursor's current slot is returned and nothing scrolls.
			if (this.ActiveEditor == null) return (CursorIndex - ScrollOffset);
			int index = ActiveEditor.Index + increment;
			if (index < 0)
			{
				// Crossing the top wraps to the end of the previous window: with 8 boxes, slot 0
				// and increment -1 give slot 7 while ScrollOffset drops by 8, floored at 0.
				index = this.HexByteBoxes.Count + index;
				this.ScrollOffset -= HexByteBoxes.Count;
				if (ScrollOffset < 0)
					ScrollOffset = 0;
			}
			else if (index >= HexByteBoxes.Count)
			{
				// Crossing the bottom wraps forward: slot 7 plus 1 with 8 boxes gives slot 0 and
				// ScrollOffset rises by 8, capped at the last byte index.
				index -= HexByteBoxes.Count;
				this.ScrollOffset += HexByteBoxes.Count;
				if (ScrollOffset > Data.Length-1)
					ScrollOffset = Data.Length-1;
			}
			return index;
		}

		/// <summary>
		/// Shows the soft input panel, but only while IsFiltered is set; the other lettered enable
		/// handlers do the same.
		/// </summary>
		private void OnEnableInputPanelA(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = true;
			}
		}
		private void OnEnableInputPanelB(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = true;
			}
		}
		private void OnEnableInputPanelC(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = true;
			}
		}
		/// <summary>
		/// Hides the soft input panel under the same IsFiltered condition; the other lettered
		/// disable handlers match it.
		/// </summary>
		private void OnDisableInputPanelA(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = false;
			}
		}
		private void OnDisableInputPanelB(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = false;
			}
		}
		private void OnDisableInputPanelC(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = false;
			}
		}
		private void OnDisableInputPanelD(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = false;
			}
		}
		private void OnDisableInputPanelE(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = false;
			}
		}
		private void OnDisableInputPanelF(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = false;
			}
		}
		private void OnDisableInputPanelG(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = false;
			}
		}
		private void OnKeyPressEnterSelect(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter (code 13) is always swallowed and opens change details only when a history
			// entry is selected.
			if (e.KeyChar == 13)
			{
				e.Handled = true;
				if (ChangeHistoryList.SelectedIndex > -1)
				{
					ShowScreen(ViewMode.ChangeDetails);
				}
			}
		}

		private void OnRefreshRequested(object sender, System.EventArgs e)
		{
			// Re-runs the base conversion for whichever base box is checked.
			ConvertDWordBase();
		}
		private void OnSmallTextClick(object sender, System.EventArgs e)
		{
			// Text-size and list-base options are also exclusive, but nothing is recomputed on
			// click.
			SmallTextCheckBox.Checked = true;
			MediumTextCheckBox.Checked = false;
			LargeTextCheckBox.Checked = false;
		}
		private void OnMediumTextClick(object sender, System.EventArgs e)
		{
			SmallTextCheckBox.Checked = false;
			MediumTextCheckBox.Checked = true;
			LargeTextCheckBox.Checked = false;
		}
		private void OnLargeTextClick(object sender, System.EventArgs e)
		{
			SmallTextCheckBox.Checked = false;
			MediumTextCheckBox.Checked = false;
			LargeTextCheckBox.Checked = true;
		}
		private void OnListDecimalClick(object sender, System.EventArgs e)
		{
			ListDecimalCheckBox.Checked = true;
			ListHexCheckBox.Checked = false;
			ListBinaryCheckBox.Checked = false;
		}
		private void OnListHexClick(object sender, System.EventArgs e)
		{
			ListDecimalCheckBox.Checked = false;
			ListHexCheckBox.Checked = true;
			ListBinaryCheckBox.Checked = false;
		}
		private void OnListBinaryClick(object sender, System.EventArgs e)
		{
			ListDecimalCheckBox.Checked = false;
			ListHexCheckBox.Checked = false;
			ListBinaryCheckBox.Checked = true;
		}

		private void OnNameTextKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// With the base checkboxes shown, Up goes to BinaryCheckBox and Down to DataTextBox;
			// otherwise both go to DataTextBox.
			if (BinaryCheckBox.Visible)
			{
				this.HandleArrowNavigation(BinaryCheckBox, DataTextBox, e);
				return;
			}
			this.HandleArrowNavigation(DataTextBox, DataTextBox, e);
		}
		private void OnNameBoxKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Arrow targets follow visibility: the name box first, then the base checkboxes,
			// falling back to the data box.
			if (this.IsFiltered)
			{
				Control upControl = null, downControl = null;
				if (this.NameTextBox.Visible)
				{
					upControl = NameTextBox;
					if (this.DecimalCheckBox.Visible)
					{
						downControl = DecimalCheckBox;
					}
					else
					{
						downControl = NameTextBox;
					}
				}
				else if (DecimalCheckBox.Visible)
				{
					upControl = BinaryCheckBox;
					downControl = DecimalCheckBox;
				}
				else
				{
					upControl = DataTextBox;
					downControl = DataTextBox;
				}
				this.HandleArrowNavigation(upControl, downControl, e);
			}
		}
		private void OnEntryActivatedTime(object sender, System.EventArgs e)
		{
			if ( IsFiltered)
			{
				inputPanel.Enabled = true;
				LastSavedTime = DateTime.Now;
			}
		}

		private void OnResultListKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.HandleArrowNavigation(StringListView, StringListView, e);
		}
		private void CheckTrialStatus()
		{
			int daysCheck = AppHelper.GetRemainingCount();
			// Counts outside 1 to 14 show the trial message and exit; the upper limit is the
			// literal 14, not TrialDays, so the two must change together.
			if (daysCheck <= 0 || daysCheck > 14)
			{
				ShowTrialMessage();
				ExitApplication();
				return;
			}
			UpdateTrialLabels(daysCheck);
		}
		private void OnEmptyClick(object sender, System.EventArgs e)
		{
		}
		private void ShowTrialMessage()
		{
			// The text is message 0 followed by message 1, with message 2 as caption.
			string message = MessageTable.Messages[1];
			string caption = MessageTable.Messages[2];
			AppHelper.ShowMessage(MessageTable.Messages[0] + message, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}
		private void ExitApplication()
		{
			Application.Exit();
		}
		private void UpdateTrialLabels(int daysLeft)
		{
			// 1 gives "Trial Version (1 day remaining)", 3 gives "(3 days remaining)"; the same
			// text goes on three labels.
			string txt = "Trial Version (" + daysLeft
				+ " day" + (daysLeft==1?"":"s")
				+ " remaining)";
			this.FooterSizeLabel.Text = txt;
			this.ValueLabel.Text = txt;
			this.PreviewSizeLabel.Text = txt;
		}
	}
}
