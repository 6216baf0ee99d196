using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SmartReg
{
    /// <summary>
    /// This is the principal class for the SmartReg application.
    /// </summary>
    /// <remarks>
    /// Subclass <see cref="System.Windows.Forms.Form"/> and contains application
    /// specific code.
    /// </remarks>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Resizes and repositions every panel and control for the current primary screen, then
        /// rebuilds the byte editor grid if a byte view mode is active. Safe to call more than
        /// once: derived fonts and positions are cached on first use and read back afterwards, so
        /// offsets are never applied twice.
        /// </summary>
        private void ApplyScreenLayout()
        {
            // The current panel is hidden while controls move and is shown again at the very end,
            // so the user does not see the intermediate layout.
            if (this.currentPanel != null) currentPanel.Visible = false;

            // The panels fill the client area down to the working area's bottom. On a device the
            // client area starts at the working area's top; where the menu bar is drawn inside the
            // form, it starts below the bar.
            int screenHeight = Screen.PrimaryScreen.WorkingArea.Bottom - PointToScreen(Point.Empty).Y;
            // With IsFiltered set, every full-height panel is 26 pixels shorter, and list columns
            // are trimmed by 5 pixels below.
            if (IsFiltered) screenHeight -= 26;

            // LogPanel is about to be repointed at a different panel, so the old one must be
            // hidden before the reference changes or it would stay on screen.
            if (ActiveMode == ViewMode.About) LogPanel.Hide();
            // Exactly 240 and 320 pixel widths pick dedicated panels; any other width falls
            // through to ValuePanel. The version text goes into the label that belongs to the
            // chosen panel.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                LogPanel = FooterPanel;
                PreviewNoteLabel.Text = "SmartReg " + AppHelper.GetVersionText();
            }
            else if (Screen.PrimaryScreen.Bounds.Width == 320)
            {
                LogPanel = OptionsPanel;
                PreviewLabel.Text = "SmartReg " + AppHelper.GetVersionText();
            }
            else
            {
                LogPanel = ValuePanel;
                PreviewCaptionLabel.Text = "SmartReg " + AppHelper.GetVersionText(); 
            }

            // This width is overwritten by the working-area width set further down.
            LogPanel.Width = Screen.PrimaryScreen.Bounds.Width;
            if (ActiveMode == ViewMode.About)
            {
                LogPanel.Visible = true;
                LogPanel.BringToFront();
            }
            // The two key columns split the form width minus 10 pixels of padding. With a form
            // width of 240 that gives (240 - 10) / 2 = 115 each, or 110 when filtered.
            KeyListView.Columns[0].Width = (Width - 10) / 2;
            KeyListView.Columns[1].Width = (Width - 10) / 2;
            if (IsFiltered)
            {
                KeyListView.Columns[0].Width -= 5;
                KeyListView.Columns[1].Width -= 5;
            }

            ImportListView.Font = ImportPathTextBox.Font;
            HistoryListView.Columns[0].Width = Width - 10;
            if (IsFiltered) HistoryListView.Columns[0].Width -= 5;
            RegFileList.Columns[0].Width = Width - 10;
            if (IsFiltered) RegFileList.Columns[0].Width -= 5;
            // A zero-width second column stays in the list but takes up no space on screen.
            RegFileList.Columns[1].Width = 0;

            ExportPanel.Left = 0;
            EditPanel.Left = 0;
            GotoPanel.Left = 0;
            DetailPanel.Left = 0;
            KeysPanel.Left = 0;
            ButtonPanel.Left = 0;
            DeletePanel.Left = 0;
            HeaderPanel.Left = 0;
            LogPanel.Left = 0;
            LogPanel.Top = 0;
            ImportPanel.Left = 0;
            ImportPanel.Top = 0;
            ExportPanel2.Left = 0;
            ExportPanel2.Top = 0;
            EditorPanel.Left = 0;
            EditorPanel.Top = 0;
            GridPanel2.Left = 0;
            GridPanel2.Top = 0;
            ConfigPanel.Top = 0;
            ConfigPanel.Left = 0;

            ExportPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            EditPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            GotoPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            DetailPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            KeysPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            ButtonPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            DeletePanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            HeaderPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            ConfigPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            LogPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            ImportPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            ExportPanel2.Width = Screen.PrimaryScreen.WorkingArea.Width;
            EditorPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            // GridPanel starts at GridContainer.Left inside EditorPanel, so its width is whatever
            // is left after that offset. EditorPanel.Width must be assigned before this line.
            GridPanel.Width = EditorPanel.Width - GridContainer.Left;
            GridPanel2.Width = Screen.PrimaryScreen.WorkingArea.Width;

            ExportPanel.Height = screenHeight;
            EditPanel.Height = screenHeight;
            GotoPanel.Height = screenHeight;
            DetailPanel.Height = screenHeight;
            KeysPanel.Height = screenHeight;
            ButtonPanel.Height = screenHeight;
            DeletePanel.Height = screenHeight;
            HeaderPanel.Height = screenHeight;
            ConfigPanel.Height = screenHeight;
            LogPanel.Height = screenHeight;
            ImportPanel.Height = screenHeight;
            ExportPanel2.Height = screenHeight;
            EditorPanel.Height = screenHeight;
            GridPanel2.Height = screenHeight;

            HistoryListView.Width = DeletePanel.Width;
            HistoryListView.Height = DeletePanel.Height;

            ResultsListView.Width = ButtonPanel.Width;
            // LayoutPanes runs after ButtonPanel and ResultsListView are sized and before the
            // status label is placed, so the layout below builds on whatever it sets.
            LayoutPanes();

            // Width/Height (and top) for the status label at bottom of ButtonPanel:
            StatusLabel.Width = ButtonPanel.Width;
            // The status label sits flush with the bottom of ButtonPanel, and the results list
            // fills the space from its own top down to the label. Both depend on
            // ButtonPanel.Height, which is set above.
            StatusLabel.Top = ButtonPanel.Height - StatusLabel.Height;
            ResultsListView.Height = StatusLabel.Top - ResultsListView.Top;
            ResultsListView.Columns[0].Width = ResultsListView.Width - 10;
            if (IsFiltered) ResultsListView.Columns[0].Width -= 5;

            // Width/top for EditPanel items:
            SearchTextBox.Top = SubtitleLabel.Top + SubtitleLabel.Height + 4;
            SearchTextBox.Width = EditPanel.Width - 16;

            DateLabel.Width = EditPanel.Width - 16;

            TitleLabel.Top = SearchTextBox.Top + SearchTextBox.Height + 4;

            NameTextBox.Top = TitleLabel.Top + TitleLabel.Height + 4;
            NameTextBox.Width = EditPanel.Width - 16;

            EncodingComboBox.Width = EditPanel.Width - 16;

            ExportPathTextBox.Top = CountLabel.Top + CountLabel.Height + 4;
            ExportPathTextBox.Width = EditPanel.Width - 16;

            SizeLabel.Top = ExportPathTextBox.Top + ExportPathTextBox.Height + 4;

            MultiStringLabel.Width = EditPanel.Width - 16;

            ImportListView.Top = SizeLabel.Top + SizeLabel.Height + 4;
            ImportListView.Width = GotoPanel.Width - 16;
            // The list fills the rest of EditPanel below SizeLabel and leaves an 8 pixel bottom
            // margin. The controls above it are stacked in order, each 4 pixels below the previous
            // one, so this must come last.
            ImportListView.Height = EditPanel.Height - ImportListView.Top - 8;
            ImportListView.Columns[0].Width = ImportListView.Width - 10;

            ImportPathTextBox.Width = ExportPanel.Width - 16;
            // The height is taken from RedoCount as it stands.
            ImportPathTextBox.Height = RedoCount;

            StatusTextBox.Width = ImportPanel.Width - 16;
            RootComboBox.Width = StatusTextBox.Width;
            TypeComboBox.Width = StatusTextBox.Width;

            // ExportPanel2
            RegFileList.Width = ExportPanel2.Width;
            RegFileList.Height = ExportPanel2.Height - ResultCountLabel.Height;
            ResultCountLabel.Top = ExportPanel2.Height - ResultCountLabel.Height;

            // Each label is given the exact position of a text box, so the two share one spot. The
            // text boxes have to be positioned first.
            DateLabel.Left = SearchTextBox.Left;
            DateLabel.Top = SearchTextBox.Top;
            MultiStringLabel.Left = ExportPathTextBox.Left;
            MultiStringLabel.Top = ExportPathTextBox.Top;
            AddressLabel.Left = AddressTextBox.Left;
            AddressLabel.Top = AddressTextBox.Top;
            // Items that fill panels to end of panel:
            BothPanesCheck.Width = GridPanel2.Width - 16;
            GridLinesCheckBox.Width = GridPanel2.Width - 16;
            GridFilterCheckBox.Width = GridPanel2.Width - 16;
            listBaseCombo.Width = GridPanel2.Width - 16;
            textSizeCombo.Width = GridPanel2.Width - 16;

            // There are three branches for the options grid. Wide panels reuse the NameMap
            // settings together with a combo font cached in KeyMap. Tall but narrow panels build
            // their own fonts and offsets once and cache them in KeyMap. Otherwise NameMap
            // settings are restored if any exist. The width test is checked first, so a panel that
            // is both wide and tall takes the wide branch.
            if (GridPanel2.Width > 250)
            {
                // Font size for 320 pixel width:
                Font comboFont = null;
                if (KeyMap.Contains("comboFont"))
                    comboFont = (Font)KeyMap["comboFont"];
                else
                {
                    comboFont = new Font(listBaseCombo.Font.Name, listBaseCombo.Font.Size - 1, listBaseCombo.Font.Style);
                    KeyMap.Add("comboFont", comboFont);
                }
                listBaseCombo.Font = comboFont;
                textSizeCombo.Font = comboFont;
                // The wide branch expects NameMap to already hold the fonts and positions. A
                // missing key gives null, and the cast to int then throws.
                Font labelFont = (Font)NameMap["labelFont"];
                PreviewTimeLabel.Font = labelFont;
                PreviewStateLabel.Font = labelFont;
                Font checkboxFont = (Font)NameMap["checkboxFont"];
                BothPanesCheck.Font = checkboxFont;
                GridLinesCheckBox.Font = checkboxFont;
                GridFilterCheckBox.Font = checkboxFont;
                GridLinesCheckBox.Top = (int)NameMap["chkShowKeyPath.Top"];
                GridFilterCheckBox.Top = (int)NameMap["chkShowValueHeadings.Top"];
                PreviewStateLabel.Top = (int)NameMap["lblTextSize.Top"];
                textSizeCombo.Top = (int)NameMap["cboTextSize.Top"];
                
                MinimizeCheckBox.Top = (int)NameMap["chkSmall.Top"];
                MediumTextCheck.Top = (int)NameMap["chkMedium.Top"];
                LargeTextCheck.Top = (int)NameMap["chkLarge.Top"];
                MinimizeCheckBox.Left = (int)NameMap["chkSmall.Left"];
                MediumTextCheck.Left = (int)NameMap["chkMedium.Left"];
                LargeTextCheck.Left = (int)NameMap["chkLarge.Left"];

                PreviewTimeLabel.Top = (int)NameMap["lblListNumericBase.Top"];
                listBaseCombo.Top = (int)NameMap["cboListNumericBase.Top"];
                AlertCheckBox.Top = (int)NameMap["chkDecimal2.Top"];
                HexadecimalCheck.Top = (int)NameMap["chkHex2.Top"];
                BinaryCheck.Top = (int)NameMap["chkBinary2.Top"];

                AlertCheckBox.Left = (int)NameMap["chkDecimal2.Left"];
                HexadecimalCheck.Left = (int)NameMap["chkHex2.Left"];
                BinaryCheck.Left = (int)NameMap["chkBinary2.Left"];
            }
            else if (GridPanel2.Height > 250)
            {
                Font comboFont = null;
                Font labelFont = null;
                Font checkboxFont = null;
                // Presence of comboFont is taken as proof that labelFont and checkboxFont were
                // cached too. All three are added together in the else branch.
                if (KeyMap.Contains("comboFont"))
                {
                    comboFont = (Font)KeyMap["comboFont"];
                    labelFont = (Font)KeyMap["labelFont"];
                    checkboxFont = (Font)KeyMap["checkboxFont"];
                }
                else
                {
                    comboFont = new Font(listBaseCombo.Font.Name, listBaseCombo.Font.Size - 1, listBaseCombo.Font.Style);
                    KeyMap.Add("comboFont", comboFont);
                    labelFont = new Font(PreviewStateLabel.Font.Name, PreviewStateLabel.Font.Size + 1, PreviewStateLabel.Font.Style);
                    KeyMap.Add("labelFont", labelFont);
                    checkboxFont = new Font(BothPanesCheck.Font.Name, BothPanesCheck.Font.Size + 1, BothPanesCheck.Font.Style);
                    KeyMap.Add("checkboxFont", checkboxFont);
                }

                listBaseCombo.Font = comboFont;
                textSizeCombo.Font = comboFont;
                PreviewTimeLabel.Font = labelFont;
                PreviewStateLabel.Font = labelFont;
                BothPanesCheck.Font = checkboxFont;
                GridLinesCheckBox.Font = checkboxFont;
                GridFilterCheckBox.Font = checkboxFont;

                // The offsets below are relative to the current positions. They are applied only
                // once, and the results are cached, so calling this again restores the same
                // positions and does not push the controls further down.
                if (KeyMap.Contains("chkShowKeyPath.Top"))
                {
                    GridLinesCheckBox.Top = (int)KeyMap["chkShowKeyPath.Top"];
                    GridFilterCheckBox.Top = (int)KeyMap["chkShowValueHeadings.Top"];
                    PreviewStateLabel.Top = (int)KeyMap["lblTextSize.Top"];
                    textSizeCombo.Top = (int)KeyMap["cboTextSize.Top"];
                    MinimizeCheckBox.Top = (int)KeyMap["chkSmall.Top"];
                    MediumTextCheck.Top = (int)KeyMap["chkMedium.Top"];
                    LargeTextCheck.Top = (int)KeyMap["chkLarge.Top"];
                    MinimizeCheckBox.Left = (int)KeyMap["chkSmall.Left"];
                    MediumTextCheck.Left = (int)KeyMap["chkMedium.Left"];
                    LargeTextCheck.Left = (int)KeyMap["chkLarge.Left"];
                    PreviewTimeLabel.Top = (int)KeyMap["lblListNumericBase.Top"];
                    listBaseCombo.Top = (int)KeyMap["cboListNumericBase.Top"];
                    AlertCheckBox.Top = (int)KeyMap["chkDecimal2.Top"];
                    HexadecimalCheck.Top = (int)KeyMap["chkHex2.Top"];
                    BinaryCheck.Top = (int)KeyMap["chkBinary2.Top"];

                    AlertCheckBox.Left = (int)KeyMap["chkDecimal2.Left"];
                    HexadecimalCheck.Left = (int)KeyMap["chkHex2.Left"];
                    BinaryCheck.Left = (int)KeyMap["chkBinary2.Left"];
                }
                else
                {
                    GridLinesCheckBox.Top += 10;
                    GridFilterCheckBox.Top += 20;
                    PreviewStateLabel.Top += 30;
                    textSizeCombo.Top += 40;
                    MinimizeCheckBox.Top += 40;
                    MediumTextCheck.Top += 40;
                    LargeTextCheck.Top += 40;

                    // The Left shift uses MinimizeCheckBox.Left before it changes, so
                    // MinimizeCheckBox is moved last. The three choices line up under the label
                    // and are spread out by 15 pixels each.
                    MediumTextCheck.Left += 15 + (PreviewStateLabel.Left - MinimizeCheckBox.Left);
                    LargeTextCheck.Left += 30 + (PreviewStateLabel.Left - MinimizeCheckBox.Left);
                    MinimizeCheckBox.Left = PreviewStateLabel.Left;

                    PreviewTimeLabel.Top += 50;
                    listBaseCombo.Top += 60;
                    AlertCheckBox.Top += 60;
                    HexadecimalCheck.Top += 60;
                    BinaryCheck.Top += 60;

                    // The same order applies here: AlertCheckBox.Left is read for both shifts
                    // before it is reassigned.
                    HexadecimalCheck.Left += 15 + (PreviewTimeLabel.Left - AlertCheckBox.Left);
                    BinaryCheck.Left += 30 + (PreviewTimeLabel.Left - AlertCheckBox.Left);
                    AlertCheckBox.Left = PreviewTimeLabel.Left;

                    // KeyMap.Add throws on a duplicate key. The Contains check on
                    // chkShowKeyPath.Top keeps this block from running a second time.
                    KeyMap.Add("chkShowKeyPath.Top", GridLinesCheckBox.Top);
                    KeyMap.Add("chkShowValueHeadings.Top", GridFilterCheckBox.Top);
                    KeyMap.Add("lblTextSize.Top", PreviewStateLabel.Top);
                    KeyMap.Add("cboTextSize.Top", textSizeCombo.Top);
                    KeyMap.Add("chkSmall.Top", MinimizeCheckBox.Top);
                    KeyMap.Add("chkMedium.Top", MediumTextCheck.Top);
                    KeyMap.Add("chkLarge.Top", LargeTextCheck.Top);

                    KeyMap.Add("chkSmall.Left", MinimizeCheckBox.Left);
                    KeyMap.Add("chkMedium.Left", MediumTextCheck.Left);
                    KeyMap.Add("chkLarge.Left", LargeTextCheck.Left);

                    KeyMap.Add("lblListNumericBase.Top", PreviewTimeLabel.Top);
                    KeyMap.Add("cboListNumericBase.Top", listBaseCombo.Top);
                    KeyMap.Add("chkDecimal2.Top", AlertCheckBox.Top);
                    KeyMap.Add("chkHex2.Top", HexadecimalCheck.Top);
                    KeyMap.Add("chkBinary2.Top", BinaryCheck.Top);

                    KeyMap.Add("chkDecimal2.Left", AlertCheckBox.Left);
                    KeyMap.Add("chkHex2.Left", HexadecimalCheck.Left);
                    KeyMap.Add("chkBinary2.Left", BinaryCheck.Left);

                }
            }
            else if (NameMap.Contains("comboFont"))
            {
                Font comboFont = (Font)NameMap["comboFont"];
                listBaseCombo.Font = comboFont;
                textSizeCombo.Font = comboFont;
                Font labelFont = (Font)NameMap["labelFont"];
                PreviewTimeLabel.Font = labelFont;
                PreviewStateLabel.Font = labelFont;
                Font checkboxFont = (Font)NameMap["checkboxFont"];
                BothPanesCheck.Font = checkboxFont;
                GridLinesCheckBox.Font = checkboxFont;
                GridFilterCheckBox.Font = checkboxFont;
                GridLinesCheckBox.Top = (int)NameMap["chkShowKeyPath.Top"];
                GridFilterCheckBox.Top = (int)NameMap["chkShowValueHeadings.Top"];
                PreviewStateLabel.Top = (int)NameMap["lblTextSize.Top"];
                textSizeCombo.Top = (int)NameMap["cboTextSize.Top"];
                MinimizeCheckBox.Top = (int)NameMap["chkSmall.Top"];
                MediumTextCheck.Top = (int)NameMap["chkMedium.Top"];
                LargeTextCheck.Top = (int)NameMap["chkLarge.Top"];
                MinimizeCheckBox.Left = (int)NameMap["chkSmall.Left"];
                MediumTextCheck.Left = (int)NameMap["chkMedium.Left"];
                LargeTextCheck.Left = (int)NameMap["chkLarge.Left"];
                PreviewTimeLabel.Top = (int)NameMap["lblListNumericBase.Top"];
                listBaseCombo.Top = (int)NameMap["cboListNumericBase.Top"];
                AlertCheckBox.Top = (int)NameMap["chkDecimal2.Top"];
                HexadecimalCheck.Top = (int)NameMap["chkHex2.Top"];
                BinaryCheck.Top = (int)NameMap["chkBinary2.Top"];

                AlertCheckBox.Left = (int)NameMap["chkDecimal2.Left"];
                HexadecimalCheck.Left = (int)NameMap["chkHex2.Left"];
                BinaryCheck.Left = (int)NameMap["chkBinary2.Left"];

            }
            // DetailPanel Width*Height
            if (DetailPanel.Width > 250)
            {
                // Font size for 320 pixel width:
                Font managerFont = null;
                // The smaller font is built once and cached in ValueMap, so each new layout does
                // not create a fresh Font.
                if (ValueMap.Contains("Font"))
                    managerFont = (Font)ValueMap["Font"];
                else
                {
                    managerFont = new Font(this.Font.Name, this.Font.Size - 1, this.Font.Style);
                    ValueMap.Add("Font", managerFont);
                }
                foreach (Control lbl in DetailPanel.Controls)
                    lbl.Font = managerFont;
            }
            else
            {
                // On narrow screens the font is restored only when TypeMap holds one. If it does
                // not, DetailPanel keeps whatever font it has.
                if (TypeMap.Contains("Font"))
                {
                    Font managerFont = (Font)TypeMap["Font"];
                    foreach (Control lbl in DetailPanel.Controls)
                        lbl.Font = managerFont;
                }
            }
            // The checkboxes are spaced by 15 pixels once, and the result is cached in ValueMap.
            // HexValueCheck is not moved, but its position is stored so it can be restored along
            // with the other two.
            if (DetailPanel.Height > 250)
            {
                if (ValueMap.Contains("chkDecimal.Left"))
                {
                    HexValueCheck.Left = (int)ValueMap["chkDecimal.Left"];
                    HexValueCheck.Width = (int)ValueMap["chkDecimal.Width"];

                    LockCheckBox.Left = (int)ValueMap["chkHex.Left"];
                    LockCheckBox.Width = (int)ValueMap["chkHex.Width"];

                    BinaryValueCheck.Left = (int)ValueMap["chkBinary.Left"];
                    BinaryValueCheck.Width = (int)ValueMap["chkBinary.Width"];

                }
                else
                {
                    LockCheckBox.Left += 15;
                    LockCheckBox.Width += 15;

                    BinaryValueCheck.Left += 30;
                    BinaryValueCheck.Width += 15;

                    ValueMap.Add("chkDecimal.Left", HexValueCheck.Left);
                    ValueMap.Add("chkDecimal.Width", HexValueCheck.Width);

                    ValueMap.Add("chkHex.Left", LockCheckBox.Left);
                    ValueMap.Add("chkHex.Width", LockCheckBox.Width);

                    ValueMap.Add("chkBinary.Left", BinaryValueCheck.Left);
                    ValueMap.Add("chkBinary.Width", BinaryValueCheck.Width);
                }
            }
            else
            {
                // Short screens restore the stored widths and positions only when TypeMap has
                // them. If it does not, the current positions stay as they are.
                if (TypeMap.Contains("chkDecimal.Left"))
                {
                    HexValueCheck.Width = (int)TypeMap["chkDecimal.Width"];
                    HexValueCheck.Left = (int)TypeMap["chkDecimal.Left"];
                    LockCheckBox.Width = (int)TypeMap["chkHex.Width"];
                    LockCheckBox.Left = (int)TypeMap["chkHex.Left"];
                    BinaryValueCheck.Width = (int)TypeMap["chkBinary.Width"];
                    BinaryValueCheck.Left = (int)TypeMap["chkBinary.Left"];

                }
            }

            // Width of controls in DetailPanel
            // (= width of DetailPanel - left position - 8 margin right):
            FilterTextBox.Width = DetailPanel.Width - FilterTextBox.Left - 8;
            // For example, with a 240 pixel panel and Left = 60, the width is 240 - 60 - 8 = 172.
            ZoomComboBox.Width = DetailPanel.Width - ZoomComboBox.Left - 8;

            Label label = null;
            if (Screen.PrimaryScreen.Bounds.Width == 240)
                label = FooterStateLabel;
            else if (Screen.PrimaryScreen.Bounds.Width == 320)
                label = OptionNoteLabel;
            else label = HintLabel;
            char cpSymbol = (char)(169);
            label.Text = new string(cpSymbol, 1);
            label.Text = "Copyright " + label.Text + " 2008";


            // The edit at the cursor is committed before the grid is rebuilt. The box index is
            // relative to the visible window, so CursorIndex must be at least ScrollOffset and
            // within range of the box arrays.
            int iCurr = CursorIndex;
            if (ActiveMode == ViewMode.EditBinary || ActiveMode == ViewMode.NewBinary)
            {
                if (SelectedBytesItem.Checked)
                    // Checked
                    ApplyHexEdit((ITextEditor)HexByteBoxes[iCurr - ScrollOffset]);
                else
                    // Unchecked
                    ApplyAsciiEdit((ITextEditor)CharByteBoxes[iCurr - ScrollOffset]);
            }
            // The grid is rebuilt for the new size and the cursor is moved back to the first
            // visible byte. In any other mode, GridBuilt is cleared so the grid gets rebuilt later
            // when it is needed.
            if (ActiveMode == ViewMode.EditBinary || ActiveMode == ViewMode.NewBinary)
            {
                Cursor.Current = Cursors.WaitCursor;
                BuildHexGrid();

                if (SelectedBytesItem.Checked)
                    // Checked
                    ShowLeftPane();
                else
                    // Unchecked
                    ShowRightPane();
                CursorIndex = ScrollOffset;
                RefreshValueView();
                Cursor.Current = Cursors.Default;
            }
            else
                GridBuilt = false;

            EntryList.Width = HeaderPanel.Width;
            EntryList.Height = HeaderPanel.Height;

            ConfigUnitLabel.Width = ConfigPanel.Width;
            ConfigLabel.Width = ConfigPanel.Width;
            ConfigValueLabel.Width = ConfigPanel.Width;

            // ApplyLayoutForScreen runs after all the sizing in this method, and the current panel
            // is shown again only once layout is complete.
            ApplyLayoutForScreen();
            if (this.currentPanel != null) this.currentPanel.Visible = true;
        }
    }

}
