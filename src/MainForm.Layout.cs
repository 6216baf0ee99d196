/*
 * Sizes and places the main form's panels and controls to fit the primary screen and the current
 * view mode. ApplyScreenLayout hides the current panel, works out one panel height from the
 * working area and the form's screen position, then picks the About panel variant by exact screen
 * width. It stretches the listed panels and list columns to the working-area width and stacks the
 * edit controls in order. Fonts and checkbox positions for wider or taller Options and Search
 * panels are computed on the first call and cached in KeyMap and ValueMap; later calls read them
 * back, and narrow layouts restore values from NameMap and TypeMap when those hold them. In binary
 * edit modes it applies the pending byte edit before rebuilding the hex grid. It ends by calling
 * ApplyLayoutForScreen and showing the current panel again.
 */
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
        /// Reads the screen size on every call, but the derived fonts and shifted positions are
        /// cached by key, so calling it again reuses the first results instead of shrinking fonts
        /// or moving controls a second time.
        /// </summary>
        private void ApplyScreenLayout()
        {
            // The active panel is hidden for the whole resize and is only made visible again as
            // the very last step of the method.
            if (this.currentPanel != null) currentPanel.Visible = false;

            // The panels fill the client area down to the working area's bottom. On a device the
            // client area starts at the working area's top; where the menu bar is drawn inside the
            // form, it starts below the bar.
            int screenHeight = Screen.PrimaryScreen.WorkingArea.Bottom - PointToScreen(Point.Empty).Y;
            // IsFiltered takes 26 pixels off the shared panel height and, further down, 5 pixels
            // off list columns. Example: working area bottom 294 and client top 26 give 268, or
            // 242 when filtered.
            if (IsFiltered) screenHeight -= 26;

            // AboutPanel is about to be repointed at a different panel, so the old one must be
            // hidden before the reference changes or it would stay on screen.
            if (ActiveMode == ViewMode.About) AboutPanel.Hide();
            // Exactly 240 and 320 pixel widths pick dedicated panels; any other width falls
            // through to AboutPanel176. The version text goes into the label that belongs to the
            // chosen panel.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                AboutPanel = AboutPanel240;
                AboutVersionLabel240.Text = "SmartReg " + AppHelper.GetVersionText();
            }
            else if (Screen.PrimaryScreen.Bounds.Width == 320)
            {
                AboutPanel = AboutPanel320;
                AboutVersionLabel320.Text = "SmartReg " + AppHelper.GetVersionText();
            }
            else
            {
                AboutPanel = AboutPanel176;
                AboutVersionLabel176.Text = "SmartReg " + AppHelper.GetVersionText(); 
            }

            // Set from Bounds.Width here, then replaced by WorkingArea.Width together with the
            // other panel widths below.
            AboutPanel.Width = Screen.PrimaryScreen.Bounds.Width;
            // Only in About mode is the newly chosen panel shown and raised above the other
            // panels; in any other mode it stays hidden.
            if (ActiveMode == ViewMode.About)
            {
                AboutPanel.Visible = true;
                AboutPanel.BringToFront();
            }
            // The two key columns split the form width less 10 pixels, and integer division drops
            // an odd pixel. Example: width 240 gives 115 per column, and 110 when filtered.
            KeyListView.Columns[0].Width = (Width - 10) / 2;
            KeyListView.Columns[1].Width = (Width - 10) / 2;
            if (IsFiltered)
            {
                KeyListView.Columns[0].Width -= 5;
                KeyListView.Columns[1].Width -= 5;
            }

            // The multi-string list shows its items in the same font as the single-item text box.
            StringListView.Font = StringItemTextBox.Font;
            // The favourites list and the import list each have one visible column spanning the
            // form width less 10 pixels (less 15 when filtered).
            FavouritesListView.Columns[0].Width = Width - 10;
            if (IsFiltered) FavouritesListView.Columns[0].Width -= 5;
            RegFileList.Columns[0].Width = Width - 10;
            if (IsFiltered) RegFileList.Columns[0].Width -= 5;
            // A zero width keeps the second import column out of view while the column itself
            // still exists.
            RegFileList.Columns[1].Width = 0;

            // Every panel is pinned to the left edge; only some also get Top = 0 here, and the
            // rest keep whatever Top they already have.
            StringItemPanel.Left = 0;
            EditPanel.Left = 0;
            MultiStringPanel.Left = 0;
            SearchPanel.Left = 0;
            KeysPanel.Left = 0;
            ResultsPanel.Left = 0;
            FavouritesPanel.Left = 0;
            HistoryPanel.Left = 0;
            AboutPanel.Left = 0;
            AboutPanel.Top = 0;
            ExportPanel.Left = 0;
            ExportPanel.Top = 0;
            ImportPanel.Left = 0;
            ImportPanel.Top = 0;
            BinaryPanel.Left = 0;
            BinaryPanel.Top = 0;
            OptionsPanel.Left = 0;
            OptionsPanel.Top = 0;
            ChangeDetailsPanel.Top = 0;
            ChangeDetailsPanel.Left = 0;

            // Widths come from the working area, not the full screen bounds used for the About
            // panel choice above.
            StringItemPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            EditPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            MultiStringPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            SearchPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            KeysPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            ResultsPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            FavouritesPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            HistoryPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            ChangeDetailsPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            AboutPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            ExportPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            ImportPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            BinaryPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;
            // GridPanel starts at GridContainer.Left inside BinaryPanel, so its width is whatever
            // is left after that offset. BinaryPanel.Width must be assigned before this line.
            GridPanel.Width = BinaryPanel.Width - GridContainer.Left;
            OptionsPanel.Width = Screen.PrimaryScreen.WorkingArea.Width;

            // All panels share the single height worked out at the start, so a change to that
            // calculation moves every panel's bottom edge.
            StringItemPanel.Height = screenHeight;
            EditPanel.Height = screenHeight;
            MultiStringPanel.Height = screenHeight;
            SearchPanel.Height = screenHeight;
            KeysPanel.Height = screenHeight;
            ResultsPanel.Height = screenHeight;
            FavouritesPanel.Height = screenHeight;
            HistoryPanel.Height = screenHeight;
            ChangeDetailsPanel.Height = screenHeight;
            AboutPanel.Height = screenHeight;
            ExportPanel.Height = screenHeight;
            ImportPanel.Height = screenHeight;
            BinaryPanel.Height = screenHeight;
            OptionsPanel.Height = screenHeight;

            // The favourites list covers its whole panel.
            FavouritesListView.Width = FavouritesPanel.Width;
            FavouritesListView.Height = FavouritesPanel.Height;

            ResultsListView.Width = ResultsPanel.Width;
            // LayoutPanes runs after ResultsPanel and ResultsListView are sized and before the
            // status label is placed, so the layout below builds on whatever it sets.
            LayoutPanes();

            // Width/Height (and top) for the status label at bottom of ResultsPanel:
            SearchStatusLabel.Width = ResultsPanel.Width;
            // The status label sits flush with the bottom of ResultsPanel, and the results list
            // fills the space from its own top down to the label. Both depend on
            // ResultsPanel.Height, which is set above.
            SearchStatusLabel.Top = ResultsPanel.Height - SearchStatusLabel.Height;
            // Example: ResultsPanel height 268 and label height 20 put the label at 248; a list
            // whose Top is 0 then gets height 248.
            ResultsListView.Height = SearchStatusLabel.Top - ResultsListView.Top;
            // One column nearly as wide as the list, 10 pixels narrower, or 15 when filtered.
            ResultsListView.Columns[0].Width = ResultsListView.Width - 10;
            if (IsFiltered) ResultsListView.Columns[0].Width -= 5;

            // Width/top for EditPanel items:
            NameTextBox.Top = NameCaptionLabel.Top + NameCaptionLabel.Height + 4;
            NameTextBox.Width = EditPanel.Width - 16;

            // NameLabel takes NameTextBox's position further down, so both end up at the same spot
            // and width.
            NameLabel.Width = EditPanel.Width - 16;

            TypeCaptionLabel.Top = NameTextBox.Top + NameTextBox.Height + 4;

            DataTextBox.Top = TypeCaptionLabel.Top + TypeCaptionLabel.Height + 4;
            DataTextBox.Width = EditPanel.Width - 16;

            // Text boxes and the combo are 16 pixels narrower than the panel.
            BaseComboBox.Width = EditPanel.Width - 16;

            // Multi-string controls are sized from EditPanel.Width and EditPanel.Height; this
            // matches MultiStringPanel only because both panels were given the same working-area
            // width and shared height above.
            MultiStringNameTextBox.Top = MultiStringNameCaptionLabel.Top + MultiStringNameCaptionLabel.Height + 4;
            MultiStringNameTextBox.Width = EditPanel.Width - 16;

            StringValuesLabel.Top = MultiStringNameTextBox.Top + MultiStringNameTextBox.Height + 4;

            MultiStringNameLabel.Width = EditPanel.Width - 16;

            StringListView.Top = StringValuesLabel.Top + StringValuesLabel.Height + 4;
            StringListView.Width = MultiStringPanel.Width - 16;
            // The list fills the rest of EditPanel below StringValuesLabel and leaves an 8 pixel bottom
            // margin. The controls above it are stacked in order, each 4 pixels below the previous
            // one, so this must come last.
            StringListView.Height = EditPanel.Height - StringListView.Top - 8;
            StringListView.Columns[0].Width = StringListView.Width - 10;

            // The single string item box is 16 pixels narrower than its panel, like the other edit
            // fields.
            StringItemTextBox.Width = StringItemPanel.Width - 16;
            StringItemTextBox.Height = RedoCount;

            // Both export combos take the text box's width so the three fields line up.
            ExportFileTextBox.Width = ExportPanel.Width - 16;
            ExportFolderComboBox.Width = ExportFileTextBox.Width;
            ExportLocationComboBox.Width = ExportFileTextBox.Width;

            // ImportPanel
            RegFileList.Width = ImportPanel.Width;
            // The import list takes the panel height minus the folder label, and the label is
            // placed directly below it at the panel's bottom.
            RegFileList.Height = ImportPanel.Height - ImportFolderLabel.Height;
            ImportFolderLabel.Top = ImportPanel.Height - ImportFolderLabel.Height;

            // Each name label takes its text box's Left and Top, so label and text box occupy the
            // same place on their panels.
            NameLabel.Left = NameTextBox.Left;
            NameLabel.Top = NameTextBox.Top;
            MultiStringNameLabel.Left = MultiStringNameTextBox.Left;
            MultiStringNameLabel.Top = MultiStringNameTextBox.Top;
            BinaryNameLabel.Left = BinaryNameTextBox.Left;
            BinaryNameLabel.Top = BinaryNameTextBox.Top;
            // Items that fill panels to end of panel:
            BothPanesCheck.Width = OptionsPanel.Width - 16;
            ShowKeyPathCheckBox.Width = OptionsPanel.Width - 16;
            ShowValueHeadingsCheckBox.Width = OptionsPanel.Width - 16;
            listBaseCombo.Width = OptionsPanel.Width - 16;
            textSizeCombo.Width = OptionsPanel.Width - 16;

            // Options layout has three branches: wider than 250 pixels, otherwise taller than 250,
            // otherwise a restore from NameMap if it holds comboFont. If none applies, the Options
            // fonts and positions are left as they are. The wide branch expects NameMap to already
            // hold labelFont, checkboxFont and every position key it reads.
            if (OptionsPanel.Width > 250)
            {
                // Font size for 320 pixel width:
                Font comboFont = null;
                if (KeyMap.Contains("comboFont"))
                    comboFont = (Font)KeyMap["comboFont"];
                else
                {
                    // The combo font is one point smaller than the combo's current font (example:
                    // 9 becomes 8) and is cached, so later calls reuse this instance instead of
                    // shrinking again.
                    comboFont = new Font(listBaseCombo.Font.Name, listBaseCombo.Font.Size - 1, listBaseCombo.Font.Style);
                    KeyMap.Add("comboFont", comboFont);
                }
                listBaseCombo.Font = comboFont;
                textSizeCombo.Font = comboFont;
                Font labelFont = (Font)NameMap["labelFont"];
                ListNumericBaseLabel.Font = labelFont;
                TextSizeLabel.Font = labelFont;
                Font checkboxFont = (Font)NameMap["checkboxFont"];
                BothPanesCheck.Font = checkboxFont;
                ShowKeyPathCheckBox.Font = checkboxFont;
                ShowValueHeadingsCheckBox.Font = checkboxFont;
                ShowKeyPathCheckBox.Top = (int)NameMap["chkShowKeyPath.Top"];
                ShowValueHeadingsCheckBox.Top = (int)NameMap["chkShowValueHeadings.Top"];
                TextSizeLabel.Top = (int)NameMap["lblTextSize.Top"];
                textSizeCombo.Top = (int)NameMap["cboTextSize.Top"];
                
                SmallTextCheckBox.Top = (int)NameMap["chkSmall.Top"];
                MediumTextCheckBox.Top = (int)NameMap["chkMedium.Top"];
                LargeTextCheckBox.Top = (int)NameMap["chkLarge.Top"];
                SmallTextCheckBox.Left = (int)NameMap["chkSmall.Left"];
                MediumTextCheckBox.Left = (int)NameMap["chkMedium.Left"];
                LargeTextCheckBox.Left = (int)NameMap["chkLarge.Left"];

                ListNumericBaseLabel.Top = (int)NameMap["lblListNumericBase.Top"];
                listBaseCombo.Top = (int)NameMap["cboListNumericBase.Top"];
                ListDecimalCheckBox.Top = (int)NameMap["chkDecimal2.Top"];
                ListHexCheckBox.Top = (int)NameMap["chkHex2.Top"];
                ListBinaryCheckBox.Top = (int)NameMap["chkBinary2.Top"];

                ListDecimalCheckBox.Left = (int)NameMap["chkDecimal2.Left"];
                ListHexCheckBox.Left = (int)NameMap["chkHex2.Left"];
                ListBinaryCheckBox.Left = (int)NameMap["chkBinary2.Left"];
            }
            else if (OptionsPanel.Height > 250)
            {
                // Reached when the Options panel is 250 pixels wide or less but taller than 250.
                Font comboFont = null;
                Font labelFont = null;
                Font checkboxFont = null;
                // The presence of comboFont in KeyMap is the only test used before all three fonts
                // are read from it.
                if (KeyMap.Contains("comboFont"))
                {
                    comboFont = (Font)KeyMap["comboFont"];
                    labelFont = (Font)KeyMap["labelFont"];
                    checkboxFont = (Font)KeyMap["checkboxFont"];
                }
                else
                {
                    // The combo font is one point smaller, while the label and checkbox fonts are
                    // one point larger than their current fonts.
                    comboFont = new Font(listBaseCombo.Font.Name, listBaseCombo.Font.Size - 1, listBaseCombo.Font.Style);
                    KeyMap.Add("comboFont", comboFont);
                    labelFont = new Font(TextSizeLabel.Font.Name, TextSizeLabel.Font.Size + 1, TextSizeLabel.Font.Style);
                    KeyMap.Add("labelFont", labelFont);
                    checkboxFont = new Font(BothPanesCheck.Font.Name, BothPanesCheck.Font.Size + 1, BothPanesCheck.Font.Style);
                    KeyMap.Add("checkboxFont", checkboxFont);
                }

                listBaseCombo.Font = comboFont;
                textSizeCombo.Font = comboFont;
                ListNumericBaseLabel.Font = labelFont;
                TextSizeLabel.Font = labelFont;
                BothPanesCheck.Font = checkboxFont;
                ShowKeyPathCheckBox.Font = checkboxFont;
                ShowValueHeadingsCheckBox.Font = checkboxFont;

                // Once the shifted positions are cached, they are restored directly, under the
                // same keys NameMap uses in the other branches.
                if (KeyMap.Contains("chkShowKeyPath.Top"))
                {
                    ShowKeyPathCheckBox.Top = (int)KeyMap["chkShowKeyPath.Top"];
                    ShowValueHeadingsCheckBox.Top = (int)KeyMap["chkShowValueHeadings.Top"];
                    TextSizeLabel.Top = (int)KeyMap["lblTextSize.Top"];
                    textSizeCombo.Top = (int)KeyMap["cboTextSize.Top"];
                    SmallTextCheckBox.Top = (int)KeyMap["chkSmall.Top"];
                    MediumTextCheckBox.Top = (int)KeyMap["chkMedium.Top"];
                    LargeTextCheckBox.Top = (int)KeyMap["chkLarge.Top"];
                    SmallTextCheckBox.Left = (int)KeyMap["chkSmall.Left"];
                    MediumTextCheckBox.Left = (int)KeyMap["chkMedium.Left"];
                    LargeTextCheckBox.Left = (int)KeyMap["chkLarge.Left"];
                    ListNumericBaseLabel.Top = (int)KeyMap["lblListNumericBase.Top"];
                    listBaseCombo.Top = (int)KeyMap["cboListNumericBase.Top"];
                    ListDecimalCheckBox.Top = (int)KeyMap["chkDecimal2.Top"];
                    ListHexCheckBox.Top = (int)KeyMap["chkHex2.Top"];
                    ListBinaryCheckBox.Top = (int)KeyMap["chkBinary2.Top"];

                    ListDecimalCheckBox.Left = (int)KeyMap["chkDecimal2.Left"];
                    ListHexCheckBox.Left = (int)KeyMap["chkHex2.Left"];
                    ListBinaryCheckBox.Left = (int)KeyMap["chkBinary2.Left"];
                }
                else
                {
                    // Offsets grow as the controls go down (10, 20, 30, 40, then 50 and 60), so
                    // each row moves further than the one above and the gaps between rows widen by
                    // about 10 pixels each.
                    ShowKeyPathCheckBox.Top += 10;
                    ShowValueHeadingsCheckBox.Top += 20;
                    TextSizeLabel.Top += 30;
                    textSizeCombo.Top += 40;
                    SmallTextCheckBox.Top += 40;
                    MediumTextCheckBox.Top += 40;
                    LargeTextCheckBox.Top += 40;

                    // The Left shift uses SmallTextCheckBox.Left before it changes, so
                    // SmallTextCheckBox is moved last. The three choices line up under the label
                    // and are spread out by 15 pixels each.
                    MediumTextCheckBox.Left += 15 + (TextSizeLabel.Left - SmallTextCheckBox.Left);
                    // Example: TextSizeLabel.Left 8, SmallTextCheckBox.Left 20,
                    // MediumTextCheckBox.Left 80 and LargeTextCheckBox.Left 140 give Medium 80 +
                    // 15 − 12 = 83, Large 140 + 30 − 12 = 158, and Small 8.
                    LargeTextCheckBox.Left += 30 + (TextSizeLabel.Left - SmallTextCheckBox.Left);
                    SmallTextCheckBox.Left = TextSizeLabel.Left;

                    ListNumericBaseLabel.Top += 50;
                    listBaseCombo.Top += 60;
                    ListDecimalCheckBox.Top += 60;
                    ListHexCheckBox.Top += 60;
                    ListBinaryCheckBox.Top += 60;

                    // The same order applies here: ListDecimalCheckBox.Left is read for both shifts
                    // before it is reassigned.
                    ListHexCheckBox.Left += 15 + (ListNumericBaseLabel.Left - ListDecimalCheckBox.Left);
                    ListBinaryCheckBox.Left += 30 + (ListNumericBaseLabel.Left - ListDecimalCheckBox.Left);
                    ListDecimalCheckBox.Left = ListNumericBaseLabel.Left;

                    // The final shifted positions are stored, so a later call in this branch takes
                    // the restore path above instead of adding the offsets again.
                    KeyMap.Add("chkShowKeyPath.Top", ShowKeyPathCheckBox.Top);
                    KeyMap.Add("chkShowValueHeadings.Top", ShowValueHeadingsCheckBox.Top);
                    KeyMap.Add("lblTextSize.Top", TextSizeLabel.Top);
                    KeyMap.Add("cboTextSize.Top", textSizeCombo.Top);
                    KeyMap.Add("chkSmall.Top", SmallTextCheckBox.Top);
                    KeyMap.Add("chkMedium.Top", MediumTextCheckBox.Top);
                    KeyMap.Add("chkLarge.Top", LargeTextCheckBox.Top);

                    KeyMap.Add("chkSmall.Left", SmallTextCheckBox.Left);
                    KeyMap.Add("chkMedium.Left", MediumTextCheckBox.Left);
                    KeyMap.Add("chkLarge.Left", LargeTextCheckBox.Left);

                    KeyMap.Add("lblListNumericBase.Top", ListNumericBaseLabel.Top);
                    KeyMap.Add("cboListNumericBase.Top", listBaseCombo.Top);
                    KeyMap.Add("chkDecimal2.Top", ListDecimalCheckBox.Top);
                    KeyMap.Add("chkHex2.Top", ListHexCheckBox.Top);
                    KeyMap.Add("chkBinary2.Top", ListBinaryCheckBox.Top);

                    KeyMap.Add("chkDecimal2.Left", ListDecimalCheckBox.Left);
                    KeyMap.Add("chkHex2.Left", ListHexCheckBox.Left);
                    KeyMap.Add("chkBinary2.Left", ListBinaryCheckBox.Left);

                }
            }
            else if (NameMap.Contains("comboFont"))
            {
                // Reached when the Options panel is at most 250 pixels in both directions; fonts
                // and positions are all taken from NameMap, the same keys the wide branch reads.
                Font comboFont = (Font)NameMap["comboFont"];
                listBaseCombo.Font = comboFont;
                textSizeCombo.Font = comboFont;
                Font labelFont = (Font)NameMap["labelFont"];
                ListNumericBaseLabel.Font = labelFont;
                TextSizeLabel.Font = labelFont;
                Font checkboxFont = (Font)NameMap["checkboxFont"];
                BothPanesCheck.Font = checkboxFont;
                ShowKeyPathCheckBox.Font = checkboxFont;
                ShowValueHeadingsCheckBox.Font = checkboxFont;
                ShowKeyPathCheckBox.Top = (int)NameMap["chkShowKeyPath.Top"];
                ShowValueHeadingsCheckBox.Top = (int)NameMap["chkShowValueHeadings.Top"];
                TextSizeLabel.Top = (int)NameMap["lblTextSize.Top"];
                textSizeCombo.Top = (int)NameMap["cboTextSize.Top"];
                SmallTextCheckBox.Top = (int)NameMap["chkSmall.Top"];
                MediumTextCheckBox.Top = (int)NameMap["chkMedium.Top"];
                LargeTextCheckBox.Top = (int)NameMap["chkLarge.Top"];
                SmallTextCheckBox.Left = (int)NameMap["chkSmall.Left"];
                MediumTextCheckBox.Left = (int)NameMap["chkMedium.Left"];
                LargeTextCheckBox.Left = (int)NameMap["chkLarge.Left"];
                ListNumericBaseLabel.Top = (int)NameMap["lblListNumericBase.Top"];
                listBaseCombo.Top = (int)NameMap["cboListNumericBase.Top"];
                ListDecimalCheckBox.Top = (int)NameMap["chkDecimal2.Top"];
                ListHexCheckBox.Top = (int)NameMap["chkHex2.Top"];
                ListBinaryCheckBox.Top = (int)NameMap["chkBinary2.Top"];

                ListDecimalCheckBox.Left = (int)NameMap["chkDecimal2.Left"];
                ListHexCheckBox.Left = (int)NameMap["chkHex2.Left"];
                ListBinaryCheckBox.Left = (int)NameMap["chkBinary2.Left"];

            }
            // SearchPanel Width*Height
            if (SearchPanel.Width > 250)
            {
                // Font size for 320 pixel width:
                Font managerFont = null;
                // The Search font is one point smaller than the form's font, cached in ValueMap,
                // and assigned to each direct child of SearchPanel; controls nested inside those
                // children are not visited by this loop.
                if (ValueMap.Contains("Font"))
                    managerFont = (Font)ValueMap["Font"];
                else
                {
                    managerFont = new Font(this.Font.Name, this.Font.Size - 1, this.Font.Style);
                    ValueMap.Add("Font", managerFont);
                }
                foreach (Control lbl in SearchPanel.Controls)
                    lbl.Font = managerFont;
            }
            else
            {
                // On narrow screens the font is restored only when TypeMap holds one. If it does
                // not, SearchPanel keeps whatever font it has.
                if (TypeMap.Contains("Font"))
                {
                    // The font stored in TypeMap is applied to the same direct children as in the
                    // wide case.
                    Font managerFont = (Font)TypeMap["Font"];
                    foreach (Control lbl in SearchPanel.Controls)
                        lbl.Font = managerFont;
                }
            }
            // The checkboxes are spaced by 15 pixels once, and the result is cached in ValueMap.
            // DecimalCheckBox is not moved, but its position is stored so it can be restored along
            // with the other two.
            if (SearchPanel.Height > 250)
            {
                // A stored chkDecimal.Left means the spacing was already applied, so the three
                // checkboxes are set straight from the cache.
                if (ValueMap.Contains("chkDecimal.Left"))
                {
                    DecimalCheckBox.Left = (int)ValueMap["chkDecimal.Left"];
                    DecimalCheckBox.Width = (int)ValueMap["chkDecimal.Width"];

                    HexCheckBox.Left = (int)ValueMap["chkHex.Left"];
                    HexCheckBox.Width = (int)ValueMap["chkHex.Width"];

                    BinaryCheckBox.Left = (int)ValueMap["chkBinary.Left"];
                    BinaryCheckBox.Width = (int)ValueMap["chkBinary.Width"];

                }
                else
                {
                    // Hex moves right 15 and grows 15; Binary moves right 30 (its own 15 plus
                    // Hex's growth) and grows 15. Example: Hex at 70 width 60 becomes 85 width 75,
                    // and Binary at 140 becomes 170, keeping the 10 pixel gap after Hex.
                    HexCheckBox.Left += 15;
                    HexCheckBox.Width += 15;

                    BinaryCheckBox.Left += 30;
                    BinaryCheckBox.Width += 15;

                    ValueMap.Add("chkDecimal.Left", DecimalCheckBox.Left);
                    ValueMap.Add("chkDecimal.Width", DecimalCheckBox.Width);

                    ValueMap.Add("chkHex.Left", HexCheckBox.Left);
                    ValueMap.Add("chkHex.Width", HexCheckBox.Width);

                    ValueMap.Add("chkBinary.Left", BinaryCheckBox.Left);
                    ValueMap.Add("chkBinary.Width", BinaryCheckBox.Width);
                }
            }
            else
            {
                // On a shorter Search panel, positions and widths are restored only if TypeMap
                // holds them; this method only reads TypeMap and never writes to it.
                if (TypeMap.Contains("chkDecimal.Left"))
                {
                    DecimalCheckBox.Width = (int)TypeMap["chkDecimal.Width"];
                    DecimalCheckBox.Left = (int)TypeMap["chkDecimal.Left"];
                    HexCheckBox.Width = (int)TypeMap["chkHex.Width"];
                    HexCheckBox.Left = (int)TypeMap["chkHex.Left"];
                    BinaryCheckBox.Width = (int)TypeMap["chkBinary.Width"];
                    BinaryCheckBox.Left = (int)TypeMap["chkBinary.Left"];

                }
            }

            // Width of controls in SearchPanel
            // (= width of SearchPanel - left position - 8 margin right):
            SearchTextBox.Width = SearchPanel.Width - SearchTextBox.Left - 8;
            SearchModeComboBox.Width = SearchPanel.Width - SearchModeComboBox.Left - 8;

            Label label = null;
            if (Screen.PrimaryScreen.Bounds.Width == 240)
                label = AboutCopyrightLabel240;
            else if (Screen.PrimaryScreen.Bounds.Width == 320)
                label = AboutCopyrightLabel320;
            else label = AboutCopyrightLabel176;
            // The character is built from its numeric code and turned into a one-character string,
            // and then the label's text is replaced by the complete line.
            char cpSymbol = (char)(169);
            label.Text = new string(cpSymbol, 1);
            label.Text = "Copyright " + label.Text + " 2008";


            // CursorIndex minus ScrollOffset gives the index of the byte box under the cursor
            // among the visible boxes. Example: CursorIndex 37 and ScrollOffset 32 select box 5.
            // That index must fall inside HexByteBoxes or CharByteBoxes.
            int iCurr = CursorIndex;
            if (ActiveMode == ViewMode.EditBinary || ActiveMode == ViewMode.NewBinary)
            {
                // SelectedBytesItem.Checked decides whether the hex boxes or the character boxes
                // hold the pending edit; the same flag chooses the pane shown after the rebuild.
                if (SelectedBytesItem.Checked)
                    // Checked
                    ApplyHexEdit((ITextEditor)HexByteBoxes[iCurr - ScrollOffset]);
                else
                    // Unchecked
                    ApplyAsciiEdit((ITextEditor)CharByteBoxes[iCurr - ScrollOffset]);
            }
            // The edit above is applied first, then the grid is rebuilt for the new size. In every
            // other mode GridBuilt is cleared instead.
            if (ActiveMode == ViewMode.EditBinary || ActiveMode == ViewMode.NewBinary)
            {
                // The wait cursor covers the grid rebuild and refresh and is reset to the default
                // afterwards.
                Cursor.Current = Cursors.WaitCursor;
                BuildHexGrid();

                if (SelectedBytesItem.Checked)
                    // Checked
                    ShowLeftPane();
                else
                    // Unchecked
                    ShowRightPane();
                // After the rebuild the cursor goes back to the first visible byte, ScrollOffset,
                // and the value view is refreshed from there.
                CursorIndex = ScrollOffset;
                RefreshValueView();
                Cursor.Current = Cursors.Default;
            }
            else
                GridBuilt = false;

            // The history list covers its whole panel.
            ChangeHistoryList.Width = HistoryPanel.Width;
            ChangeHistoryList.Height = HistoryPanel.Height;

            // The three detail labels each span the full width of the details panel.
            ChangeDetailLabel.Width = ChangeDetailsPanel.Width;
            ChangeKeyLabel.Width = ChangeDetailsPanel.Width;
            ChangeTimestampLabel.Width = ChangeDetailsPanel.Width;

            // ApplyLayoutForScreen runs after all the sizing above, and only after it returns is
            // the panel hidden at the start shown again.
            ApplyLayoutForScreen();
            if (this.currentPanel != null) this.currentPanel.Visible = true;
        }
    }

}
