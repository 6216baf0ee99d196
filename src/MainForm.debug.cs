 /*
  * Holds the program's entry point and the main form's screen- and settings-dependent setup. Main
  * runs the form and reports any exception that escapes it. ApplyFontSize picks one point size and
  * copies it from the folder tree to the other list controls. SaveLayoutState records control
  * fonts and coordinates under fixed string keys in NameMap and TypeMap. ApplyLayoutForScreen
  * shows one of two search-panel variants by IsFiltered and places its controls by the exact
  * screen width, while LoadTextSize decides from a count from AppHelper whether the app continues.
  */
 using System;
 using System.Drawing;
 using System.Windows.Forms;  
 using Microsoft.WindowsCE.Forms;
 using System.Runtime.InteropServices;
 
 
 namespace SmartReg
 {
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Entry point. An exception that escapes Application.Run ends the form's message loop. It
		/// is passed to DebugWriteLine and then shown in full, stack trace included, through
		/// AppHelper.ShowMessage before Main returns.
		/// </summary>
		static void Main()
		{
		    try 
            {
                Application.Run(new MainForm());  
            } 
		    catch (Exception ex)
		    {
		        DebugWriteLine("Exception in Main(): " + ex.Message);
		        AppHelper.ShowMessage(ex.ToString());
            }
		}
		
		/// <summary>
		/// Maps the setting name to a point size in the Nina face: Small is 8, Medium 9, Large 10.
		/// Matching is exact and case-sensitive, so "small", null or any other string sets no new
		/// font. The five copies below still run and give every list the tree's current font.
		/// </summary>
		private void ApplyFontSize(string fontSize)
		{
			switch (fontSize)
			{
				case "Small":
					FolderTree.Font = new Font("Nina", 8, FontStyle.Regular);
					break;
				case "Medium":
					FolderTree.Font = new Font("Nina", 9, FontStyle.Regular);
					break;
				case "Large":
					FolderTree.Font = new Font("Nina", 10, FontStyle.Regular);
					break;
			}
			// FolderTree.Font is the single source, so for "Medium" all six controls end up at 9
			// points.
			KeyListView.Font = FolderTree.Font;
			ResultsListView.Font = FolderTree.Font;
			FavouritesListView.Font = FolderTree.Font;
			RegFileList.Font = FolderTree.Font;
			ChangeHistoryList.Font = FolderTree.Font;
			
		}
		
		/// <summary>
		/// Its body is empty, so every call, including the one in Main's exception handler, writes
		/// nothing and returns at once.
		/// </summary>
		public static void DebugWriteLine(string text)
		{
		}
		
		
		/// <summary>
		/// Reads a count from AppHelper and lets the app go on only when it lies in 1 through 14
		/// inclusive. For example, 0, a negative value or 15 each lead to ShowTrialMessage and then
		/// ExitApplication. A count of 7 is passed to UpdateTrialLabels.
		/// </summary>
		private void LoadTextSize()
		{
			int remaining = AppHelper.GetRemainingCount();
			
			if ((remaining <= 0) || (remaining > 14))
			{
				ShowTrialMessage();
				ExitApplication();
				return;
			}
			else
			{
				UpdateTrialLabels(remaining);
			}
		}
		
		/// <summary>
		/// Records current control fonts and coordinates in NameMap and TypeMap under fixed string
		/// keys. The keys follow their own naming rather than the field names: ListDecimalCheckBox
		/// is stored as "chkDecimal2" and DecimalCheckBox as "chkDecimal". Any code reading these
		/// maps must use the exact strings written here.
		/// </summary>
		private void SaveLayoutState()
		{
			// One font is stored per control kind: comboFont comes from listBaseCombo and
			// labelFont from TextSizeLabel.
			NameMap.Add("comboFont", listBaseCombo.Font);
			NameMap.Add("labelFont", TextSizeLabel.Font);
			NameMap.Add("checkboxFont", BothPanesCheck.Font);
			NameMap.Add("chkShowKeyPath.Top", ShowKeyPathCheckBox.Top);
			NameMap.Add("chkShowValueHeadings.Top", ShowValueHeadingsCheckBox.Top);
			NameMap.Add("lblTextSize.Top", TextSizeLabel.Top);
			NameMap.Add("cboTextSize.Top", textSizeCombo.Top);
			NameMap.Add("lblListNumericBase.Top", ListNumericBaseLabel.Top);
			NameMap.Add("cboListNumericBase.Top", listBaseCombo.Top);
			NameMap.Add("chkSmall.Top", SmallTextCheckBox.Top);
			NameMap.Add("chkMedium.Top", MediumTextCheckBox.Top);
			NameMap.Add("chkLarge.Top", LargeTextCheckBox.Top);
			NameMap.Add("chkDecimal2.Top", ListDecimalCheckBox.Top);
			NameMap.Add("chkHex2.Top", ListHexCheckBox.Top);
			NameMap.Add("chkBinary2.Top", ListBinaryCheckBox.Top);
			// Left positions are stored only for the six option check boxes whose Tops were saved
			// just above.
			NameMap.Add("chkSmall.Left", SmallTextCheckBox.Left);
			NameMap.Add("chkMedium.Left", MediumTextCheckBox.Left);
			NameMap.Add("chkLarge.Left", LargeTextCheckBox.Left);
			NameMap.Add("chkDecimal2.Left", ListDecimalCheckBox.Left);
			NameMap.Add("chkHex2.Left", ListHexCheckBox.Left);
			NameMap.Add("chkBinary2.Left", ListBinaryCheckBox.Left);

			// TypeMap receives the search box font plus the Left and Width of the three base check
			// boxes, so both position and size are kept for those.
			TypeMap.Add("Font", SearchTextBox.Font);
			TypeMap.Add("chkDecimal.Left", DecimalCheckBox.Left);
			TypeMap.Add("chkDecimal.Width", DecimalCheckBox.Width);
			TypeMap.Add("chkHex.Left", HexCheckBox.Left);
			TypeMap.Add("chkHex.Width", HexCheckBox.Width);
			TypeMap.Add("chkBinary.Left", BinaryCheckBox.Left);
			TypeMap.Add("chkBinary.Width", BinaryCheckBox.Width);

			// cboBase.Top goes into NameMap, not TypeMap, although it comes after the TypeMap
			// entries.
			NameMap.Add("cboBase.Top", BaseComboBox.Top);

		}

		/// <summary>
		/// Widths are compared with ==, so a screen that is not 176, 240 or 320 pixels wide gets
		/// only the visibility change. Such a screen keeps the controls' earlier positions. When
		/// IsFiltered is true the five scope and option check boxes are shown and the two combo
		/// boxes hidden; when false it is the reverse.
		/// </summary>
		private void ApplyLayoutForScreen()
		{
			SelectedKeyCheckBox.Visible = IsFiltered;
			WholeRegistryCheckBox.Visible = IsFiltered;
			ContainsTextCheckBox.Visible = IsFiltered;
			ExactMatchCheckBox.Visible = IsFiltered;
			RegexCheckBox.Visible = IsFiltered;
			SearchScopeComboBox.Visible = !IsFiltered;
			SearchModeComboBox.Visible = !IsFiltered;
            
           
			// Filtered layouts exist for 240 and 320 only. A filtered 176-pixel screen matches
			// neither and also skips the unfiltered block below.
			if (IsFiltered)
			{
			    // Rows here are 31 pixels apart: 10 and 41 for the scope boxes, then 149, 180, 211
			    // and 242 for the option boxes. The 320 layout uses 21-pixel steps instead.
			    if (Screen.PrimaryScreen.Bounds.Width == 240)
			    {
			        SelectedKeyCheckBox.Location = new Point(54, 10);
                    SelectedKeyCheckBox.Size = new Size(132, 20);
			        WholeRegistryCheckBox.Location = new Point(54, 41);
                    WholeRegistryCheckBox.Size = new Size(132, 20);

                    SearchTextBox.Location = new Point(39, 73);
			        // Width fills the panel with a 10-pixel right margin: a 240-wide panel gives
			        // 240 - 39 - 10 = 191.
			        SearchTextBox.Size = new Size(SearchPanel.Width - SearchTextBox.Left - 10, 24);
			        SearchKeysCheckBox.Location = new Point(39, 113);
			        SearchKeysCheckBox.Size = new Size(63, 20);
			        SearchValuesCheckBox.Location = new Point(102, 113);
			        SearchValuesCheckBox.Size = new Size(71, 20);
			        SearchDataCheckBox.Location = new Point(173, 113);
			        SearchDataCheckBox.Size = new Size(63, 20);
                    ContainsTextCheckBox.Location = new Point(54, 149);
                    ContainsTextCheckBox.Size = new Size(111, 20);
                    ExactMatchCheckBox.Location = new Point(54, 180);
                    ExactMatchCheckBox.Size = new Size(111, 20);

			        RegexCheckBox.Location = new Point(54, 211);
			        RegexCheckBox.Size = new Size(143, 20);

                    CaseSensitiveCheckBox.Location = new Point(54, 242);
			        CaseSensitiveCheckBox.Size = new Size(115, 20);

			        // Labels sit at x = 0, level with the rows they name; for example, the options
			        // label at 150 lines up with ContainsTextCheckBox at 149.
			        SearchOptionsLabel.Location = new Point(0, 150);
			        SearchOptionsLabel.Size = new Size(60, 24);

			        SearchInLabel.Location = new Point(0, 114);
			        SearchInLabel.Size = new Size(24, 22);

					SearchScopeLabel.Location = new Point(0, 10);
					SearchScopeLabel.Size = new Size(56, 22);

			        SearchForLabel.Location = new Point(0, 76);
                    SearchForLabel.Size = new Size(32, 24);
			        
			        return;
			    }

                // Tighter variant: rows start at 0 and step by 21, and the Keys, Values and Data
                // boxes share one row at x = 24, 72 and 128.
                if (Screen.PrimaryScreen.Bounds.Width == 320)
                {
                    SelectedKeyCheckBox.Location = new Point(54, 0);
                    SelectedKeyCheckBox.Size = new Size(112, 20);
                    WholeRegistryCheckBox.Location = new Point(54, 21);
                    WholeRegistryCheckBox.Size = new Size(112, 20);

                    SearchTextBox.Location = new Point(32, 43);
                    SearchTextBox.Size = new Size(SearchPanel.Width - SearchTextBox.Left - 10, 24);
                    SearchKeysCheckBox.Location = new Point(24, 73);
                    SearchKeysCheckBox.Size = new Size(48, 20);
                    SearchValuesCheckBox.Location = new Point(72, 73);
                    SearchValuesCheckBox.Size = new Size(56, 20);
                    SearchDataCheckBox.Location = new Point(128, 73);
                    SearchDataCheckBox.Size = new Size(48, 20);
                    ContainsTextCheckBox.Location = new Point(54, 96);
                    ContainsTextCheckBox.Size = new Size(96, 20);
                    ExactMatchCheckBox.Location = new Point(54, 117);
                    ExactMatchCheckBox.Size = new Size(96, 20);

                    RegexCheckBox.Location = new Point(54, 138);
                    RegexCheckBox.Size = new Size(128, 20);

                    CaseSensitiveCheckBox.Location = new Point(54, 159);
                    CaseSensitiveCheckBox.Size = new Size(100, 20);

                    SearchOptionsLabel.Location = new Point(0, 97);
                    SearchOptionsLabel.Size = new Size(60, 24);

                    SearchInLabel.Location = new Point(0, 74);
                    SearchInLabel.Size = new Size(24, 22);

                    // Only the size of SearchScopeLabel is set here. Its location stays whatever
                    // it was before, from the designer or an earlier 240-pixel pass.
                    SearchScopeLabel.Size = new Size(56, 22);

                    SearchForLabel.Location = new Point(0, 46);
                    SearchForLabel.Size = new Size(32, 24);

                    return;

                }
                
            }

			// Reached only when no filtered branch returned. In this variant, the scope and mode
			// combo boxes stand in for the scope and option check boxes.
			if (!IsFiltered)
			{
                
                // Stacks Keys, Values and Data vertically in 25-pixel steps (60, 85, 110) to fit
                // the narrow screen. SearchTextBox gets a fixed width of 138.
                if (Screen.PrimaryScreen.Bounds.Width == 176)
                {
                    SearchScopeLabel.Location = new Point(0, 5);
                    SearchScopeLabel.Size = new Size(56, 22);

                    SearchScopeComboBox.Location = new Point(46, 0);
                    // Combo width fills the panel minus a 5-pixel margin: a 176-wide panel gives
                    // 176 - 46 - 5 = 125.
                    SearchScopeComboBox.Size = new Size(SearchPanel.Width - SearchScopeComboBox.Left - 5, 26);

                    SearchForLabel.Location = new Point(0, 30);
                    SearchForLabel.Size = new Size(32, 24);

                    SearchTextBox.Location = new Point(32, 30);
                    SearchTextBox.Size = new Size(138, 24);

                    SearchInLabel.Location = new Point(0, 60);
                    SearchInLabel.Size = new Size(24, 22);

                    SearchKeysCheckBox.Location = new Point(32, 60);
                    SearchKeysCheckBox.Size = new Size(48, 20);
                    SearchValuesCheckBox.Location = new Point(32, 85);
                    SearchValuesCheckBox.Size = new Size(56, 20);
                    SearchDataCheckBox.Location = new Point(32, 110);
                    SearchDataCheckBox.Size = new Size(48, 20);

                    SearchOptionsLabel.Location = new Point(0, 135);
                    SearchOptionsLabel.Size = new Size(60, 24);

                    SearchModeComboBox.Location = new Point(48, 130);
                    SearchModeComboBox.Size = new Size(SearchPanel.Width - SearchModeComboBox.Left - 4, 26);

                    CaseSensitiveCheckBox.Location = new Point(48, 160);
                    CaseSensitiveCheckBox.Size = new Size(100, 20);
                    return;
                }
                // At 240 pixels, the text box and check boxes take their widths from
                // SearchPanel.Width, so they follow any change to the panel size made before this
                // call.
                if (Screen.PrimaryScreen.Bounds.Width == 240)
                {
                    SearchScopeLabel.Location = new Point(0, 5);
                    SearchScopeLabel.Size = new Size(56, 22);

                    SearchScopeComboBox.Location = new Point(60, 4);
                    SearchScopeComboBox.Size = new Size(SearchPanel.Width - SearchScopeComboBox.Left - 5, 26);

                    SearchForLabel.Location = new Point(0, 40);
                    SearchForLabel.Size = new Size(32, 24);

                    SearchTextBox.Location = new Point(40, 40);
                    SearchTextBox.Size = new Size(SearchPanel.Width - SearchTextBox.Left - 5, 24);

                    SearchInLabel.Location = new Point(0, 80);
                    SearchInLabel.Size = new Size(24, 22);

                    SearchKeysCheckBox.Location = new Point(40, 80);
                    // Each check box keeps a 10-pixel right margin, so with a 240-wide panel it is
                    // 240 - 40 - 10 = 190 wide.
                    SearchKeysCheckBox.Size = new Size(SearchPanel.Width - SearchKeysCheckBox.Left - 10, 20);
                    SearchValuesCheckBox.Location = new Point(40, 115);
                    SearchValuesCheckBox.Size = new Size(SearchPanel.Width - SearchValuesCheckBox.Left - 10, 20);
                    SearchDataCheckBox.Location = new Point(40, 150);
                    SearchDataCheckBox.Size = new Size(SearchPanel.Width - SearchDataCheckBox.Left - 10, 20);

                    SearchOptionsLabel.Location = new Point(0, 182);
                    SearchOptionsLabel.Size = new Size(70, 24);

                    // The options label widens to 70 here, and the mode combo starts at x = 70 on
                    // the same row.
                    SearchModeComboBox.Location = new Point(70, 180);
                    SearchModeComboBox.Size = new Size(SearchPanel.Width - SearchModeComboBox.Left - 4, 26);

                    CaseSensitiveCheckBox.Location = new Point(70, 215);
                    CaseSensitiveCheckBox.Size = new Size(SearchPanel.Width - CaseSensitiveCheckBox.Left - 10, 20);

                    return;
                    
                }

                // Uses the same coordinates as the 176-pixel branch, so the compact left-hand
                // layout is kept. Only the combo widths grow with the panel.
                if (Screen.PrimaryScreen.Bounds.Width == 320)
                {
                    SearchScopeLabel.Location = new Point(0, 5);
                    SearchScopeLabel.Size = new Size(56, 22);

                    SearchScopeComboBox.Location = new Point(46, 0);
                    SearchScopeComboBox.Size = new Size(SearchPanel.Width - SearchScopeComboBox.Left - 5, 26);

                    SearchForLabel.Location = new Point(0, 30);
                    SearchForLabel.Size = new Size(32, 24);

                    SearchTextBox.Location = new Point(32, 30);
                    SearchTextBox.Size = new Size(138, 24);

                    SearchInLabel.Location = new Point(0, 60);
                    SearchInLabel.Size = new Size(24, 22);

                    SearchKeysCheckBox.Location = new Point(32, 60);
                    SearchKeysCheckBox.Size = new Size(48, 20);
                    SearchValuesCheckBox.Location = new Point(32, 85);
                    SearchValuesCheckBox.Size = new Size(56, 20);
                    SearchDataCheckBox.Location = new Point(32, 110);
                    SearchDataCheckBox.Size = new Size(48, 20);

                    SearchOptionsLabel.Location = new Point(0, 135);
                    SearchOptionsLabel.Size = new Size(60, 24);

                    SearchModeComboBox.Location = new Point(48, 130);
                    SearchModeComboBox.Size = new Size(SearchPanel.Width - SearchModeComboBox.Left - 4, 26);

                    CaseSensitiveCheckBox.Location = new Point(48, 160);
                    CaseSensitiveCheckBox.Size = new Size(100, 20);
                    return;
                }
            }
		}
	}
}
