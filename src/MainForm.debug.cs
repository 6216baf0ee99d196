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
		/// Entry point. Any exception that escapes the form's message loop is caught here and shown
		/// in full to the user instead of ending the process unhandled.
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
		/// Sets the font on the tree first, then copies that font to every list, so all six
		/// controls always end up with the same font.
		/// </summary>
		private void ApplyFontSize(string fontSize)
		{
			// There is no default case. Any other value, including null, leaves the tree font
			// unchanged, and the lists still get whatever font the tree already has.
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
			// This must come after the switch so the lists pick up the font that was just chosen.
			KeyListView.Font = FolderTree.Font;
			ResultsListView.Font = FolderTree.Font;
			HistoryListView.Font = FolderTree.Font;
			RegFileList.Font = FolderTree.Font;
			EntryList.Font = FolderTree.Font;
			
		}
		
		public static void DebugWriteLine(string text)
		{
		}
		
		
		private void LoadTextSize()
		{
			int remaining = AppHelper.GetRemainingCount();
			
			// Only counts from 1 to 14 are accepted. Zero, negative or anything above 14 is
			// treated as used up, and the app exits.
			if ((remaining <= 0) || (remaining > 14))
			{
				ShowTrialMessage();
				ExitApplication();
				// Returns right after requesting exit so the trial labels are never updated with a
				// count that was rejected.
				return;
			}
			else
			{
				// Reached only with a remaining count between 1 and 14.
				UpdateTrialLabels(remaining);
			}
		}
		
		/// <summary>
		/// Records current fonts and positions under fixed string keys. The keys name controls that
		/// differ from the fields read, so code that looks them up must use these exact strings.
		/// </summary>
		private void SaveLayoutState()
		{
			// These three fonts are stored before any layout change, so they keep the values the
			// designer set.
			NameMap.Add("comboFont", listBaseCombo.Font);
			NameMap.Add("labelFont", PreviewStateLabel.Font);
			NameMap.Add("checkboxFont", BothPanesCheck.Font);
			NameMap.Add("chkShowKeyPath.Top", GridLinesCheckBox.Top);
			NameMap.Add("chkShowValueHeadings.Top", GridFilterCheckBox.Top);
			NameMap.Add("lblTextSize.Top", PreviewStateLabel.Top);
			NameMap.Add("cboTextSize.Top", textSizeCombo.Top);
			NameMap.Add("lblListNumericBase.Top", PreviewTimeLabel.Top);
			NameMap.Add("cboListNumericBase.Top", listBaseCombo.Top);
			NameMap.Add("chkSmall.Top", MinimizeCheckBox.Top);
			NameMap.Add("chkMedium.Top", MediumTextCheck.Top);
			NameMap.Add("chkLarge.Top", LargeTextCheck.Top);
			NameMap.Add("chkDecimal2.Top", AlertCheckBox.Top);
			NameMap.Add("chkHex2.Top", HexadecimalCheck.Top);
			NameMap.Add("chkBinary2.Top", BinaryCheck.Top);
			NameMap.Add("chkSmall.Left", MinimizeCheckBox.Left);
			NameMap.Add("chkMedium.Left", MediumTextCheck.Left);
			NameMap.Add("chkLarge.Left", LargeTextCheck.Left);
			NameMap.Add("chkDecimal2.Left", AlertCheckBox.Left);
			NameMap.Add("chkHex2.Left", HexadecimalCheck.Left);
			NameMap.Add("chkBinary2.Left", BinaryCheck.Left);

			// Font and the three Left and Width pairs go into TypeMap. Every other entry,
			// including cboBase.Top below, goes into NameMap.
			TypeMap.Add("Font", FilterTextBox.Font);
			TypeMap.Add("chkDecimal.Left", HexValueCheck.Left);
			TypeMap.Add("chkDecimal.Width", HexValueCheck.Width);
			TypeMap.Add("chkHex.Left", LockCheckBox.Left);
			TypeMap.Add("chkHex.Width", LockCheckBox.Width);
			TypeMap.Add("chkBinary.Left", BinaryValueCheck.Left);
			TypeMap.Add("chkBinary.Width", BinaryValueCheck.Width);

			NameMap.Add("cboBase.Top", EncodingComboBox.Top);

		}

		/// <summary>
		/// Lays out the detail controls for the filtered or unfiltered mode at a fixed screen
		/// width. Each width branch returns when it is done, so at most one branch runs. Any width
		/// not handled for the current mode leaves the designer layout untouched.
		/// </summary>
		private void ApplyLayoutForScreen()
		{
			// Visibility is set before the width checks, so it applies even on screens that get no
			// repositioning.
			AutoRefreshCheckBox.Visible = IsFiltered;
			ConfirmDeleteCheckBox.Visible = IsFiltered;
			BackupCheckBox.Visible = IsFiltered;
			CompressCheckBox.Visible = IsFiltered;
			EncryptCheckBox.Visible = IsFiltered;
			SortComboBox.Visible = !IsFiltered;
			ZoomComboBox.Visible = !IsFiltered;
            
           
			// The filtered mode only handles 240 and 320 pixel screens. On a 176 pixel screen it
			// keeps the designer positions.
			if (IsFiltered)
			{
			    if (Screen.PrimaryScreen.Bounds.Width == 240)
			    {
			        AutoRefreshCheckBox.Location = new Point(54, 10);
                    AutoRefreshCheckBox.Size = new Size(132, 20);
			        ConfirmDeleteCheckBox.Location = new Point(54, 41);
                    ConfirmDeleteCheckBox.Size = new Size(132, 20);

                    FilterTextBox.Location = new Point(39, 73);
			        // The text box stretches to 10 pixels short of the panel's right edge. For
			        // example, with a 230 pixel panel the width is 230 - 39 - 10 = 181.
			        FilterTextBox.Size = new Size(DetailPanel.Width - FilterTextBox.Left - 10, 24);
			        ShowHiddenCheckBox.Location = new Point(39, 113);
			        ShowHiddenCheckBox.Size = new Size(63, 20);
			        // The three check boxes sit side by side. Each Left equals the previous Left
			        // plus its Width: 39+63=102 and 102+71=173.
			        ShowSystemCheckBox.Location = new Point(102, 113);
			        ShowSystemCheckBox.Size = new Size(71, 20);
			        ReadOnlyCheckBox.Location = new Point(173, 113);
			        ReadOnlyCheckBox.Size = new Size(63, 20);
                    BackupCheckBox.Location = new Point(54, 149);
                    BackupCheckBox.Size = new Size(111, 20);
                    CompressCheckBox.Location = new Point(54, 180);
                    CompressCheckBox.Size = new Size(111, 20);

			        EncryptCheckBox.Location = new Point(54, 211);
			        EncryptCheckBox.Size = new Size(143, 20);

                    ExpandAllCheckBox.Location = new Point(54, 242);
			        ExpandAllCheckBox.Size = new Size(115, 20);

			        ErrorLabel.Location = new Point(0, 150);
			        ErrorLabel.Size = new Size(60, 24);

			        VersionLabel.Location = new Point(0, 114);
			        VersionLabel.Size = new Size(24, 22);

					AuthorLabel.Location = new Point(0, 10);
					AuthorLabel.Size = new Size(56, 22);

			        PathLabel.Location = new Point(0, 76);
                    PathLabel.Size = new Size(32, 24);
			        
			        return;
			    }

                // The 320 layout packs rows about 21 pixels apart, against 31 in the 240 layout.
                if (Screen.PrimaryScreen.Bounds.Width == 320)
                {
                    AutoRefreshCheckBox.Location = new Point(54, 0);
                    AutoRefreshCheckBox.Size = new Size(112, 20);
                    ConfirmDeleteCheckBox.Location = new Point(54, 21);
                    ConfirmDeleteCheckBox.Size = new Size(112, 20);

                    FilterTextBox.Location = new Point(32, 43);
                    FilterTextBox.Size = new Size(DetailPanel.Width - FilterTextBox.Left - 10, 24);
                    ShowHiddenCheckBox.Location = new Point(24, 73);
                    ShowHiddenCheckBox.Size = new Size(48, 20);
                    // The same side-by-side rule applies here: 24+48=72 and 72+56=128.
                    ShowSystemCheckBox.Location = new Point(72, 73);
                    ShowSystemCheckBox.Size = new Size(56, 20);
                    ReadOnlyCheckBox.Location = new Point(128, 73);
                    ReadOnlyCheckBox.Size = new Size(48, 20);
                    BackupCheckBox.Location = new Point(54, 96);
                    BackupCheckBox.Size = new Size(96, 20);
                    CompressCheckBox.Location = new Point(54, 117);
                    CompressCheckBox.Size = new Size(96, 20);

                    EncryptCheckBox.Location = new Point(54, 138);
                    EncryptCheckBox.Size = new Size(128, 20);

                    ExpandAllCheckBox.Location = new Point(54, 159);
                    ExpandAllCheckBox.Size = new Size(100, 20);

                    ErrorLabel.Location = new Point(0, 97);
                    ErrorLabel.Size = new Size(60, 24);

                    VersionLabel.Location = new Point(0, 74);
                    VersionLabel.Size = new Size(24, 22);

                    AuthorLabel.Size = new Size(56, 22);

                    PathLabel.Location = new Point(0, 46);
                    PathLabel.Size = new Size(32, 24);

                    return;

                }
                
            }

			// Only reached when the filtered branches did not return, or when the mode is
			// unfiltered. IsFiltered is read again here, so this block runs only in unfiltered
			// mode.
			if (!IsFiltered)
			{
                
                // At 176 pixels the filter box gets a fixed width of 138, while the combo boxes
                // size themselves from the panel width.
                if (Screen.PrimaryScreen.Bounds.Width == 176)
                {
                    AuthorLabel.Location = new Point(0, 5);
                    AuthorLabel.Size = new Size(56, 22);

                    SortComboBox.Location = new Point(46, 0);
                    SortComboBox.Size = new Size(DetailPanel.Width - SortComboBox.Left - 5, 26);

                    PathLabel.Location = new Point(0, 30);
                    PathLabel.Size = new Size(32, 24);

                    FilterTextBox.Location = new Point(32, 30);
                    FilterTextBox.Size = new Size(138, 24);

                    VersionLabel.Location = new Point(0, 60);
                    VersionLabel.Size = new Size(24, 22);

                    ShowHiddenCheckBox.Location = new Point(32, 60);
                    ShowHiddenCheckBox.Size = new Size(48, 20);
                    ShowSystemCheckBox.Location = new Point(32, 85);
                    ShowSystemCheckBox.Size = new Size(56, 20);
                    ReadOnlyCheckBox.Location = new Point(32, 110);
                    ReadOnlyCheckBox.Size = new Size(48, 20);

                    ErrorLabel.Location = new Point(0, 135);
                    ErrorLabel.Size = new Size(60, 24);

                    ZoomComboBox.Location = new Point(48, 130);
                    // The combo box ends 4 pixels short of the panel edge. For example, with a 170
                    // pixel panel the width is 170 - 48 - 4 = 118.
                    ZoomComboBox.Size = new Size(DetailPanel.Width - ZoomComboBox.Left - 4, 26);

                    ExpandAllCheckBox.Location = new Point(48, 160);
                    ExpandAllCheckBox.Size = new Size(100, 20);
                    return;
                }
                // At 240 pixels, the text box and check boxes take their widths from
                // DetailPanel.Width, so they follow any change to the panel size made before this
                // call.
                if (Screen.PrimaryScreen.Bounds.Width == 240)
                {
                    AuthorLabel.Location = new Point(0, 5);
                    AuthorLabel.Size = new Size(56, 22);

                    SortComboBox.Location = new Point(60, 4);
                    SortComboBox.Size = new Size(DetailPanel.Width - SortComboBox.Left - 5, 26);

                    PathLabel.Location = new Point(0, 40);
                    PathLabel.Size = new Size(32, 24);

                    FilterTextBox.Location = new Point(40, 40);
                    FilterTextBox.Size = new Size(DetailPanel.Width - FilterTextBox.Left - 5, 24);

                    VersionLabel.Location = new Point(0, 80);
                    VersionLabel.Size = new Size(24, 22);

                    ShowHiddenCheckBox.Location = new Point(40, 80);
                    // The check boxes are stacked 35 pixels apart at 80, 115 and 150, not placed
                    // side by side.
                    ShowHiddenCheckBox.Size = new Size(DetailPanel.Width - ShowHiddenCheckBox.Left - 10, 20);
                    ShowSystemCheckBox.Location = new Point(40, 115);
                    ShowSystemCheckBox.Size = new Size(DetailPanel.Width - ShowSystemCheckBox.Left - 10, 20);
                    ReadOnlyCheckBox.Location = new Point(40, 150);
                    ReadOnlyCheckBox.Size = new Size(DetailPanel.Width - ReadOnlyCheckBox.Left - 10, 20);

                    ErrorLabel.Location = new Point(0, 182);
                    ErrorLabel.Size = new Size(70, 24);

                    ZoomComboBox.Location = new Point(70, 180);
                    ZoomComboBox.Size = new Size(DetailPanel.Width - ZoomComboBox.Left - 4, 26);

                    ExpandAllCheckBox.Location = new Point(70, 215);
                    ExpandAllCheckBox.Size = new Size(DetailPanel.Width - ExpandAllCheckBox.Left - 10, 20);

                    return;
                    
                }

                // The 320 unfiltered positions match the 176 unfiltered layout exactly.
                if (Screen.PrimaryScreen.Bounds.Width == 320)
                {
                    AuthorLabel.Location = new Point(0, 5);
                    AuthorLabel.Size = new Size(56, 22);

                    SortComboBox.Location = new Point(46, 0);
                    SortComboBox.Size = new Size(DetailPanel.Width - SortComboBox.Left - 5, 26);

                    PathLabel.Location = new Point(0, 30);
                    PathLabel.Size = new Size(32, 24);

                    FilterTextBox.Location = new Point(32, 30);
                    FilterTextBox.Size = new Size(138, 24);

                    VersionLabel.Location = new Point(0, 60);
                    VersionLabel.Size = new Size(24, 22);

                    ShowHiddenCheckBox.Location = new Point(32, 60);
                    ShowHiddenCheckBox.Size = new Size(48, 20);
                    ShowSystemCheckBox.Location = new Point(32, 85);
                    ShowSystemCheckBox.Size = new Size(56, 20);
                    ReadOnlyCheckBox.Location = new Point(32, 110);
                    ReadOnlyCheckBox.Size = new Size(48, 20);

                    ErrorLabel.Location = new Point(0, 135);
                    ErrorLabel.Size = new Size(60, 24);

                    ZoomComboBox.Location = new Point(48, 130);
                    ZoomComboBox.Size = new Size(DetailPanel.Width - ZoomComboBox.Left - 4, 26);

                    ExpandAllCheckBox.Location = new Point(48, 160);
                    ExpandAllCheckBox.Size = new Size(100, 20);
                    return;
                }
            }
		}
	}
}
