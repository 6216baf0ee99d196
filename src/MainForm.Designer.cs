using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SmartReg
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// Builds every panel hidden; each check-box trio is made exclusive by its Click handlers, and
    /// the DWord key filter follows the selected number base.
    /// </summary>
    private void InitializeComponent()
    {
      ResourceManager resources = new ResourceManager(typeof (MainForm));
      this.MainMenuBar = new MainMenu();
      this.LeftMenuItem = new MenuItem();
      this.RightMenuItem = new MenuItem();
      this.EditPanel = new Panel();
      this.BaseLabel = new Label();
      this.NameLabel = new Label();
      this.NameTextBox = new TextBox();
      this.DataTextBox = new TextBox();
      this.DecimalCheckBox = new CheckBox();
      this.HexCheckBox = new CheckBox();
      this.BinaryCheckBox = new CheckBox();
      this.TypeCaptionLabel = new Label();
      this.NameCaptionLabel = new Label();
      this.KeysPanel = new Panel();
      this.KeyPathLabel = new Label();
      this.FolderTree = new TreeView();
      this.IconList = new ImageList();
      this.KeyListView = new ListView();
      this.KeyNameColumn = new ColumnHeader();
      this.KeyValueColumn = new ColumnHeader();
      this.SearchPanel = new Panel();
      this.SelectedKeyCheckBox = new CheckBox();
      this.WholeRegistryCheckBox = new CheckBox();
      this.SearchScopeComboBox = new ComboBox();
      this.SearchTextBox = new TextBox();
      this.SearchKeysCheckBox = new CheckBox();
      this.SearchValuesCheckBox = new CheckBox();
      this.SearchDataCheckBox = new CheckBox();
      this.ContainsTextCheckBox = new CheckBox();
      this.ExactMatchCheckBox = new CheckBox();
      this.RegexCheckBox = new CheckBox();
      this.CaseSensitiveCheckBox = new CheckBox();
      this.SearchOptionsLabel = new Label();
      this.SearchInLabel = new Label();
      this.SearchScopeLabel = new Label();
      this.SearchForLabel = new Label();
      this.ResultsPanel = new Panel();
      this.ResultsListView = new ListView();
      this.ResultsNameColumn = new ColumnHeader();
      this.SearchStatusLabel = new Label();
      this.MultiStringPanel = new Panel();
      this.MultiStringNameLabel = new Label();
      this.MultiStringNameTextBox = new TextBox();
      this.StringListView = new ListView();
      this.StringColumn = new ColumnHeader();
      this.StringValuesLabel = new Label();
      this.MultiStringNameCaptionLabel = new Label();
      this.StringItemPanel = new Panel();
      this.StringItemTextBox = new TextBox();
      this.StringItemCaptionLabel = new Label();
      this.FavouritesPanel = new Panel();
      this.FavouritesListView = new ListView();
      this.FavouriteColumn = new ColumnHeader();
      this.HistoryPanel = new Panel();
      this.FavouriteDescriptionColumn = new ColumnHeader();
      this.DetailsPanel = new Panel();
      this.AboutPanel176 = new Panel();
      this.AboutPicture176 = new PictureBox();
      this.ValueLabel = new Label();
      this.AboutRightsLabel176 = new Label();
      this.AboutMakerLabel176 = new Label();
      this.AboutCopyrightLabel176 = new Label();
      this.AboutVersionLabel176 = new Label();
      this.AboutPanel240 = new Panel();
      this.AboutPicture240 = new PictureBox();
      this.AboutMakerLabel240 = new Label();
      this.FooterCountLabel = new Label();
      this.FooterSizeLabel = new Label();
      this.AboutRightsLabel240 = new Label();
      this.AboutCopyrightLabel240 = new Label();
      this.AboutVersionLabel240 = new Label();
      this.ExportPanel = new Panel();
      this.ExportFileTextBox = new TextBox();
      this.ExportFolderComboBox = new ComboBox();
      this.ExportLocationComboBox = new ComboBox();
      this.ExportFileLabel = new Label();
      this.ExportFolderLabel = new Label();
      this.ExportLocationLabel = new Label();
      this.ImportPanel = new Panel();
      this.ImportFolderLabel = new Label();
      this.RegFileList = new ListView();
      this.ImportFileColumn = new ColumnHeader();
      this.ImportLocationColumn = new ColumnHeader();
      this.BinaryPanel = new Panel();
      this.BinaryNameCaptionLabel = new Label();
      this.BinaryNameLabel = new Label();
      this.BinaryNameTextBox = new TextBox();
      this.GridPanel = new Panel();
      this.GridContainer = new Panel();
      this.AboutPanel320 = new Panel();
      this.AboutPicture320 = new PictureBox();
      this.PreviewSizeLabel = new Label();
      this.AboutRightsLabel320 = new Label();
      this.AboutMakerLabel320 = new Label();
      this.AboutCopyrightLabel320 = new Label();
      this.AboutVersionLabel320 = new Label();
      this.OptionsPanel = new Panel();
      this.SmallTextCheckBox = new CheckBox();
      this.MediumTextCheckBox = new CheckBox();
      this.LargeTextCheckBox = new CheckBox();
      this.ListDecimalCheckBox = new CheckBox();
      this.ListHexCheckBox = new CheckBox();
      this.ListBinaryCheckBox = new CheckBox();
      this.BothPanesCheck = new CheckBox();
      this.ShowKeyPathCheckBox = new CheckBox();
      this.ShowValueHeadingsCheckBox = new CheckBox();
      this.ListNumericBaseLabel = new Label();
      this.TextSizeLabel = new Label();
      this.ChangeDetailsPanel = new Panel();
      this.ChangeDetailsLabel = new Label();
      this.ChangeTimeCaptionLabel = new Label();
      this.ChangeTimestampLabel = new Label();
      this.AffectedKeyCaptionLabel = new Label();
      this.ChangeDetailLabel = new Label();
      this.ChangeKeyLabel = new Label();
      this.textSizeCombo = new ComboBox();
      this.listBaseCombo = new ComboBox();
      this.BaseComboBox = new ComboBox();
      this.SearchModeComboBox = new ComboBox();
      this.MainMenuBar.MenuItems.Add(this.LeftMenuItem);
      this.MainMenuBar.MenuItems.Add(this.RightMenuItem);
      this.LeftMenuItem.Text = "Left";
      this.LeftMenuItem.Click += new EventHandler(this.OnLeftMenuClick);
      this.RightMenuItem.Text = "Right";
      this.EditPanel.Controls.Add(this.BaseLabel);
      this.EditPanel.Controls.Add(this.NameLabel);
      this.EditPanel.Controls.Add(this.NameTextBox);
      this.EditPanel.Controls.Add(this.DataTextBox);
      this.EditPanel.Controls.Add(this.DecimalCheckBox);
      this.EditPanel.Controls.Add(this.HexCheckBox);
      this.EditPanel.Controls.Add(this.BinaryCheckBox);
      this.EditPanel.Controls.Add(this.BaseComboBox);
      this.EditPanel.Controls.Add(this.TypeCaptionLabel);
      this.EditPanel.Controls.Add(this.NameCaptionLabel);
      this.EditPanel.Size = new Size(176, 180);
      this.EditPanel.Visible = false;
      this.BaseLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.BaseLabel.Location = new Point(8, 120);
      this.BaseLabel.Size = new Size(152, 22);
      this.BaseLabel.Text = "Base:";
      this.NameLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.NameLabel.Location = new Point(32, 32);
      this.NameLabel.Size = new Size(168, 24);
      this.NameLabel.Text = "lblName";
      this.NameTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.NameTextBox.Location = new Point(8, 24);
      this.NameTextBox.Size = new Size(160, 24);
      this.NameTextBox.Text = "";
      this.NameTextBox.KeyDown += (KeyEventHandler) ((sender, e) =>
      {
        if (this.BinaryCheckBox.Visible)
          this.HandleArrowNavigation(this.BinaryCheckBox, this.DataTextBox, e);
        else
          this.HandleArrowNavigation(this.DataTextBox, this.DataTextBox, e);
      });
      this.NameTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.NameTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
        this.LastSavedTime = DateTime.Now;
      });
      this.DataTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.DataTextBox.Location = new Point(8, 80);
      this.DataTextBox.Size = new Size(160, 24);
      this.DataTextBox.Text = "";
      this.DataTextBox.KeyDown += (KeyEventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        Control control1 = null;
        Control control2 = null;
        if (this.NameTextBox.Visible)
        {
          control1 = this.NameTextBox;
          if (this.DecimalCheckBox.Visible)
            control2 = this.DecimalCheckBox;
          else
            control2 = this.NameTextBox;
        }
        else if (this.DecimalCheckBox.Visible)
        {
          control1 = this.BinaryCheckBox;
          control2 = this.DecimalCheckBox;
        }
        else
        {
          control1 = this.DataTextBox;
          control2 = this.DataTextBox;
        }
        this.HandleArrowNavigation(control1, control2, e);
      });
      this.DataTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.DataTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        this.DataTextBox.SelectAll();
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
        this.LastSavedTime = DateTime.Now;
      });
      this.DataTextBox.KeyPress += (KeyPressEventHandler) ((sender, e) =>
      {
        if (this.TypeCaptionLabel.Text != "DWord")
          return;
        string allowed = "";
        if (this.IsFiltered)
        {
          if (this.DecimalCheckBox.Checked)
            allowed = "0123456789";
          else if (this.HexCheckBox.Checked)
            allowed = "0123456789abcdefABCDEF";
          else
            allowed = "01";
        }
        else
        {
          switch (this.BaseComboBox.Text)
          {
            case "Decimal":
              allowed = "0123456789";
              break;
            case "Hexadecimal":
              allowed = "0123456789abcdefABCDEF";
              break;
            case "Binary":
              allowed = "01";
              break;
          }
        }
        if (e.KeyChar >= ' ' && allowed.IndexOf(e.KeyChar) == -1)
          e.Handled = true;
      });
      this.DecimalCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.DecimalCheckBox.Location = new Point(8, 144);
      this.DecimalCheckBox.Size = new Size(64, 16);
      this.DecimalCheckBox.Text = "Decimal";
      this.DecimalCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.DecimalCheckBox.Checked = true;
        this.HexCheckBox.Checked = false;
        this.BinaryCheckBox.Checked = false;
        this.ConvertDWordBase();
      });
      this.HexCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.HexCheckBox.Location = new Point(72, 144);
      this.HexCheckBox.Size = new Size(44, 16);
      this.HexCheckBox.Text = "Hex";
      this.HexCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.DecimalCheckBox.Checked = false;
        this.HexCheckBox.Checked = true;
        this.BinaryCheckBox.Checked = false;
        this.ConvertDWordBase();
      });
      this.BinaryCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.BinaryCheckBox.Location = new Point(120, 144);
      this.BinaryCheckBox.Size = new Size(56, 16);
      this.BinaryCheckBox.Text = "Binary";
      this.BinaryCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.DecimalCheckBox.Checked = false;
        this.HexCheckBox.Checked = false;
        this.BinaryCheckBox.Checked = true;
        this.ConvertDWordBase();
      });
      this.BaseComboBox.Items.Add("Decimal");
      this.BaseComboBox.Items.Add("Hexadecimal");
      this.BaseComboBox.Items.Add("Binary");
      this.BaseComboBox.Location = new Point(8, 148);
      this.BaseComboBox.Size = new Size(152, 26);
      this.BaseComboBox.SelectedValueChanged += (EventHandler) ((sender, e) => this.ConvertDWordBase());
      this.TypeCaptionLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.TypeCaptionLabel.Location = new Point(8, 60);
      this.TypeCaptionLabel.Size = new Size(152, 22);
      this.TypeCaptionLabel.Text = "Type:";
      this.NameCaptionLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.NameCaptionLabel.Location = new Point(8, 8);
      this.NameCaptionLabel.Size = new Size(160, 22);
      this.NameCaptionLabel.Text = "Name:";
      this.KeysPanel.Controls.Add(this.KeyPathLabel);
      this.KeysPanel.Controls.Add(this.FolderTree);
      this.KeysPanel.Controls.Add(this.KeyListView);
      this.KeysPanel.Size = new Size(176, 180);
      this.KeysPanel.Visible = false;
      this.KeyPathLabel.Font = new Font("Nina", 8f, FontStyle.Regular);
      this.KeyPathLabel.Location = new Point(0, 152);
      this.KeyPathLabel.Size = new Size(2000, 18);
      this.FolderTree.ImageList = this.IconList;
      this.FolderTree.SelectedImageIndex = 1;
      this.FolderTree.Size = new Size(176, 64);
      this.FolderTree.AfterSelect += new TreeViewEventHandler(this.OnFolderTreeAfterSelect);
      this.IconList.Images.Add((Image) resources.GetObject("resource"));
      this.IconList.Images.Add((Image) resources.GetObject("resource1"));
      this.IconList.Images.Add((Image) resources.GetObject("resource2"));
      this.IconList.Images.Add((Image) resources.GetObject("resource3"));
      this.IconList.Images.Add((Image) resources.GetObject("resource4"));
      this.IconList.ImageSize = new Size(16, 16);
      this.KeyListView.Columns.Add(this.KeyNameColumn);
      this.KeyListView.Columns.Add(this.KeyValueColumn);
      this.KeyListView.FullRowSelect = true;
      this.KeyListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      this.KeyListView.Location = new Point(0, 64);
      this.KeyListView.Size = new Size(176, 80);
      this.KeyListView.SmallImageList = this.IconList;
      this.KeyListView.View = View.Details;
      this.KeyListView.ItemActivate += (EventHandler) ((sender, e) =>
      {
        ValueType valueType = this.SelectedValue.Type;

        if (valueType == ValueType.Binary)
        {
          this.ShowScreen(MainForm.ViewMode.EditBinary);
        }
        else if (valueType != ValueType.MultiString)
        {
          this.ShowScreen(MainForm.ViewMode.EditValue);
        }
        else
        {
          this.ShowScreen(MainForm.ViewMode.EditMultiString);
        }
      });
      this.KeyListView.SelectedIndexChanged += (EventHandler) ((sender, e) =>
      {
        if (this.KeyListView.SelectedIndices.Count <= 0)
          return;

        int index = this.KeyListView.SelectedIndices[0];
        ListViewItem listViewItem = this.KeyListView.Items[index];
        this.SelectedValue = this.CurrentKey.Values[listViewItem.Text];
      });
      this.KeyNameColumn.Text = "Name";
      this.KeyNameColumn.Width = 81;
      this.KeyValueColumn.Text = "Data";
      this.KeyValueColumn.Width = 81;
      this.SearchPanel.Controls.Add(this.SelectedKeyCheckBox);
      this.SearchPanel.Controls.Add(this.WholeRegistryCheckBox);
      this.SearchPanel.Controls.Add(this.SearchScopeComboBox);
      this.SearchPanel.Controls.Add(this.SearchTextBox);
      this.SearchPanel.Controls.Add(this.SearchKeysCheckBox);
      this.SearchPanel.Controls.Add(this.SearchValuesCheckBox);
      this.SearchPanel.Controls.Add(this.SearchDataCheckBox);
      this.SearchPanel.Controls.Add(this.ContainsTextCheckBox);
      this.SearchPanel.Controls.Add(this.ExactMatchCheckBox);
      this.SearchPanel.Controls.Add(this.RegexCheckBox);
      this.SearchPanel.Controls.Add(this.SearchModeComboBox);
      this.SearchPanel.Controls.Add(this.CaseSensitiveCheckBox);
      this.SearchPanel.Controls.Add(this.SearchOptionsLabel);
      this.SearchPanel.Controls.Add(this.SearchInLabel);
      this.SearchPanel.Controls.Add(this.SearchScopeLabel);
      this.SearchPanel.Controls.Add(this.SearchForLabel);
      this.SearchPanel.Size = new Size(176, 180);
      this.SearchPanel.Visible = false;
      this.SelectedKeyCheckBox.Checked = true;
      this.SelectedKeyCheckBox.CheckState = CheckState.Checked;
      this.SelectedKeyCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.SelectedKeyCheckBox.Location = new Point(54, 0);
      this.SelectedKeyCheckBox.Size = new Size(112, 20);
      this.SelectedKeyCheckBox.Text = "Selected Key";
      this.SelectedKeyCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.SelectedKeyCheckBox.Checked = true;
        this.WholeRegistryCheckBox.Checked = false;
      });
      this.WholeRegistryCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.WholeRegistryCheckBox.Location = new Point(54, 21);
      this.WholeRegistryCheckBox.Size = new Size(112, 20);
      this.WholeRegistryCheckBox.Text = "Whole Registry";
      this.WholeRegistryCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.WholeRegistryCheckBox.Checked = true;
        this.SelectedKeyCheckBox.Checked = false;
      });
      this.SearchScopeComboBox.Items.Add("Selected Key");
      this.SearchScopeComboBox.Items.Add("Whole Registry");
      this.SearchScopeComboBox.SelectedIndex = 0;
      this.SearchScopeComboBox.Location = new Point(34, 0);
      this.SearchScopeComboBox.Size = new Size(128, 26);
      this.SearchTextBox.BackColor = Color.PowderBlue;
      this.SearchTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.SearchTextBox.Location = new Point(32, 43);
      this.SearchTextBox.Size = new Size(138, 24);
      this.SearchTextBox.Text = "";
      this.SearchTextBox.KeyDown += (KeyEventHandler) ((sender, e) => this.HandleArrowNavigation(this.WholeRegistryCheckBox, this.SearchKeysCheckBox, e));
      this.SearchTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;

        this.inputPanel.Enabled = false;
      });
      this.SearchTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;

        this.inputPanel.Enabled = true;
        this.LastSavedTime = DateTime.Now;
      });
      this.SearchKeysCheckBox.Checked = true;
      this.SearchKeysCheckBox.CheckState = CheckState.Checked;
      this.SearchKeysCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.SearchKeysCheckBox.Location = new Point(24, 73);
      this.SearchKeysCheckBox.Size = new Size(48, 20);
      this.SearchKeysCheckBox.Text = "Keys";
      this.SearchValuesCheckBox.Checked = true;
      this.SearchValuesCheckBox.CheckState = CheckState.Checked;
      this.SearchValuesCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.SearchValuesCheckBox.Location = new Point(72, 73);
      this.SearchValuesCheckBox.Size = new Size(56, 20);
      this.SearchValuesCheckBox.Text = "Values";
      this.SearchDataCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.SearchDataCheckBox.Location = new Point(128, 73);
      this.SearchDataCheckBox.Size = new Size(48, 20);
      this.SearchDataCheckBox.Text = "Data";
      this.ContainsTextCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ContainsTextCheckBox.Location = new Point(54, 96);
      this.ContainsTextCheckBox.Size = new Size(96, 20);
      this.ContainsTextCheckBox.Text = "Contains text";
      this.ContainsTextCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.ContainsTextCheckBox.Checked = true;
        this.ExactMatchCheckBox.Checked = false;
        this.RegexCheckBox.Checked = false;
      });
      this.ExactMatchCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ExactMatchCheckBox.Location = new Point(54, 117);
      this.ExactMatchCheckBox.Size = new Size(96, 20);
      this.ExactMatchCheckBox.Text = "Exact match";
      this.ExactMatchCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.ContainsTextCheckBox.Checked = false;
        this.ExactMatchCheckBox.Checked = true;
        this.RegexCheckBox.Checked = false;
      });
      this.RegexCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.RegexCheckBox.Location = new Point(54, 138);
      this.RegexCheckBox.Size = new Size(128, 20);
      this.RegexCheckBox.Text = "Regular expression";
      this.RegexCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.ContainsTextCheckBox.Checked = false;
        this.ExactMatchCheckBox.Checked = false;
        this.RegexCheckBox.Checked = true;
      });
      this.SearchModeComboBox.Items.Add("Contains text");
      this.SearchModeComboBox.Items.Add("Exact match");
      this.SearchModeComboBox.Items.Add("Regular Expression");
      this.SearchModeComboBox.Location = new Point(54, 109);
      this.SearchModeComboBox.Size = new Size(128, 26);
      this.CaseSensitiveCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.CaseSensitiveCheckBox.Location = new Point(54, 159);
      this.CaseSensitiveCheckBox.Size = new Size(100, 20);
      this.CaseSensitiveCheckBox.Text = "Case sensitive";
      this.SearchOptionsLabel.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.SearchOptionsLabel.Location = new Point(0, 97);
      this.SearchOptionsLabel.Size = new Size(60, 24);
      this.SearchOptionsLabel.Text = "Options:";
      this.SearchInLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.SearchInLabel.Location = new Point(0, 74);
      this.SearchInLabel.Size = new Size(24, 22);
      this.SearchInLabel.Text = "In:";
      this.SearchScopeLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.SearchScopeLabel.Location = new Point(0, 6);
      this.SearchScopeLabel.Size = new Size(56, 22);
      this.SearchScopeLabel.Text = "Search:";
      this.SearchForLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.SearchForLabel.Location = new Point(0, 46);
      this.SearchForLabel.Size = new Size(32, 24);
      this.SearchForLabel.Text = "For:";
      this.ResultsPanel.Controls.Add(this.ResultsListView);
      this.ResultsPanel.Controls.Add(this.SearchStatusLabel);
      this.ResultsPanel.Location = new Point(80, 0);
      this.ResultsPanel.Size = new Size(176, 180);
      this.ResultsPanel.Visible = false;
      this.ResultsListView.Columns.Add(this.ResultsNameColumn);
      this.ResultsListView.FullRowSelect = true;
      this.ResultsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      this.ResultsListView.Size = new Size(176, 160);
      this.ResultsListView.SmallImageList = this.IconList;
      this.ResultsListView.View = View.Details;
      this.ResultsListView.ItemActivate += (EventHandler) ((sender, e) => this.OpenSelectedSearchResult());
      this.ResultsNameColumn.Text = "Items Found";
      this.ResultsNameColumn.Width = 166;
      this.SearchStatusLabel.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.SearchStatusLabel.Location = new Point(0, 160);
      this.SearchStatusLabel.Size = new Size(2000, 22);
      this.MultiStringPanel.Controls.Add(this.MultiStringNameLabel);
      this.MultiStringPanel.Controls.Add(this.MultiStringNameTextBox);
      this.MultiStringPanel.Controls.Add(this.StringListView);
      this.MultiStringPanel.Controls.Add(this.StringValuesLabel);
      this.MultiStringPanel.Controls.Add(this.MultiStringNameCaptionLabel);
      this.MultiStringPanel.Size = new Size(176, 180);
      this.MultiStringPanel.Visible = false;
      this.MultiStringNameLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.MultiStringNameLabel.Location = new Point(24, 32);
      this.MultiStringNameLabel.Size = new Size(152, 22);
      this.MultiStringNameLabel.Text = "lblAffectedKey";
      this.MultiStringNameTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.MultiStringNameTextBox.Location = new Point(8, 24);
      this.MultiStringNameTextBox.Size = new Size(160, 24);
      this.MultiStringNameTextBox.Text = "";
      this.MultiStringNameTextBox.KeyDown += (KeyEventHandler) ((sender, e) => this.HandleArrowNavigation(this.StringListView, this.StringListView, e));
      this.MultiStringNameTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.MultiStringNameTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
        this.LastSavedTime = DateTime.Now;
      });
      this.StringListView.Columns.Add(this.StringColumn);
      this.StringListView.FullRowSelect = true;
      this.StringListView.HeaderStyle = ColumnHeaderStyle.None;
      this.StringListView.Location = new Point(8, 80);
      this.StringListView.Size = new Size(160, 96);
      this.StringListView.View = View.Details;
      this.StringListView.ItemActivate += (EventHandler) ((sender, e) => this.ShowScreen(MainForm.ViewMode.EditMultiStringItem));
      this.StringColumn.Text = "Value";
      this.StringColumn.Width = 140;
      this.StringValuesLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.StringValuesLabel.Location = new Point(8, 56);
      this.StringValuesLabel.Size = new Size(152, 22);
      this.StringValuesLabel.Text = "String Values:";
      this.MultiStringNameCaptionLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.MultiStringNameCaptionLabel.Location = new Point(8, 0);
      this.MultiStringNameCaptionLabel.Size = new Size(152, 22);
      this.MultiStringNameCaptionLabel.Text = "Name:";
      this.StringItemPanel.Controls.Add(this.StringItemTextBox);
      this.StringItemPanel.Controls.Add(this.StringItemCaptionLabel);
      this.StringItemPanel.Size = new Size(176, 180);
      this.StringItemPanel.Visible = false;
      this.StringItemTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.StringItemTextBox.Location = new Point(8, 40);
      this.StringItemTextBox.Size = new Size(160, 24);
      this.StringItemTextBox.Text = "";
      this.StringItemTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.StringItemTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
      });
      this.StringItemCaptionLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.StringItemCaptionLabel.Location = new Point(8, 16);
      this.StringItemCaptionLabel.Size = new Size(152, 22);
      this.StringItemCaptionLabel.Text = "New String Value:";
      this.FavouritesPanel.Controls.Add(this.FavouritesListView);
      this.FavouritesPanel.Location = new Point(50, 0);
      this.FavouritesPanel.Size = new Size(176, 180);
      this.FavouritesPanel.Visible = false;
      this.FavouritesListView.Columns.Add(this.FavouriteColumn);
      this.FavouritesListView.FullRowSelect = true;
      this.FavouritesListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      this.FavouritesListView.View = View.Details;
      this.FavouritesListView.ItemActivate += (EventHandler) ((sender, e) => this.OpenSelectedFavorite());
      this.FavouriteColumn.Text = "Favourites";
      this.FavouriteColumn.Width = 170;
      this.HistoryPanel.Location = new Point(50, 0);
      this.HistoryPanel.Size = new Size(176, 180);
      this.HistoryPanel.Visible = false;
      this.FavouriteDescriptionColumn.Text = "Description";
      this.FavouriteDescriptionColumn.Width = 170;
      this.DetailsPanel.Location = new Point(0, 80);
      this.DetailsPanel.Size = new Size(168, 88);
      this.AboutPanel176.Controls.Add(this.AboutPicture176);
      this.AboutPanel176.Controls.Add(this.ValueLabel);
      this.AboutPanel176.Controls.Add(this.AboutRightsLabel176);
      this.AboutPanel176.Controls.Add(this.AboutMakerLabel176);
      this.AboutPanel176.Controls.Add(this.AboutCopyrightLabel176);
      this.AboutPanel176.Controls.Add(this.AboutVersionLabel176);
      this.AboutPanel176.Location = new Point(272, 32);
      this.AboutPanel176.Size = new Size(176, 180);
      this.AboutPanel176.Visible = false;
      this.AboutPicture176.Image = (Image) resources.GetObject("pictureBox1.Image");
      this.AboutPicture176.Location = new Point(72, 52);
      this.AboutPicture176.Size = new Size(40, 32);
      this.ValueLabel.Font = new Font("Nina", 9f, FontStyle.Regular);
      this.ValueLabel.Location = new Point(0, 156);
      this.ValueLabel.Size = new Size(176, 22);
      this.ValueLabel.TextAlign = ContentAlignment.TopCenter;
      this.AboutRightsLabel176.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.AboutRightsLabel176.Location = new Point(0, 128);
      this.AboutRightsLabel176.Size = new Size(176, 22);
      this.AboutRightsLabel176.Text = "All Rights Reserved.";
      this.AboutRightsLabel176.TextAlign = ContentAlignment.TopCenter;
      this.AboutMakerLabel176.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.AboutMakerLabel176.Location = new Point(0, 111);
      this.AboutMakerLabel176.Size = new Size(176, 22);
      this.AboutMakerLabel176.Text = "Brightfield Labs";
      this.AboutMakerLabel176.TextAlign = ContentAlignment.TopCenter;
      this.AboutCopyrightLabel176.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.AboutCopyrightLabel176.Location = new Point(0, 94);
      this.AboutCopyrightLabel176.Size = new Size(176, 22);
      this.AboutCopyrightLabel176.Text = "Copyright (C) 2006";
      this.AboutCopyrightLabel176.TextAlign = ContentAlignment.TopCenter;
      this.AboutVersionLabel176.Font = new Font("Nina", 18f, FontStyle.Bold);
      this.AboutVersionLabel176.ForeColor = Color.DarkBlue;
      this.AboutVersionLabel176.Location = new Point(0, 16);
      this.AboutVersionLabel176.Size = new Size(176, 32);
      this.AboutVersionLabel176.Text = "SmartReg 2.x";
      this.AboutVersionLabel176.TextAlign = ContentAlignment.TopCenter;
      this.AboutPanel240.Controls.Add(this.AboutPicture240);
      this.AboutPanel240.Controls.Add(this.AboutMakerLabel240);
      this.AboutPanel240.Controls.Add(this.FooterCountLabel);
      this.AboutPanel240.Controls.Add(this.FooterSizeLabel);
      this.AboutPanel240.Controls.Add(this.AboutRightsLabel240);
      this.AboutPanel240.Controls.Add(this.AboutCopyrightLabel240);
      this.AboutPanel240.Controls.Add(this.AboutVersionLabel240);
      this.AboutPanel240.Location = new Point(424, 88);
      this.AboutPanel240.Size = new Size(240, 266);
      this.AboutPanel240.Visible = false;
      this.AboutPicture240.Image = (Image) resources.GetObject("pictureBox2.Image");
      this.AboutPicture240.Location = new Point(92, 88);
      this.AboutPicture240.Size = new Size(48, 48);
      this.AboutPicture240.SizeMode = PictureBoxSizeMode.StretchImage;
      this.AboutMakerLabel240.Font = new Font("Nina", 11.25f, FontStyle.Bold);
      this.AboutMakerLabel240.Location = new Point(0, 172);
      this.AboutMakerLabel240.Size = new Size(240, 22);
      this.AboutMakerLabel240.Text = "Brightfield Labs";
      this.AboutMakerLabel240.TextAlign = ContentAlignment.TopCenter;
      this.FooterCountLabel.Font = new Font("Nina", 11.25f, FontStyle.Regular);
      this.FooterCountLabel.Size = new Size(240, 22);
      this.FooterSizeLabel.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.FooterSizeLabel.Location = new Point(0, 236);
      this.FooterSizeLabel.Size = new Size(240, 22);
      this.FooterSizeLabel.TextAlign = ContentAlignment.TopCenter;
      this.AboutRightsLabel240.Font = new Font("Nina", 11.25f, FontStyle.Regular);
      this.AboutRightsLabel240.Location = new Point(0, 196);
      this.AboutRightsLabel240.Size = new Size(240, 24);
      this.AboutRightsLabel240.Text = "All Rights Reserved.";
      this.AboutRightsLabel240.TextAlign = ContentAlignment.TopCenter;
      this.AboutCopyrightLabel240.Font = new Font("Nina", 11.25f, FontStyle.Regular);
      this.AboutCopyrightLabel240.Location = new Point(0, 148);
      this.AboutCopyrightLabel240.Size = new Size(240, 24);
      this.AboutCopyrightLabel240.Text = "Copyright (C) 2006";
      this.AboutCopyrightLabel240.TextAlign = ContentAlignment.TopCenter;
      this.AboutVersionLabel240.Font = new Font("Nina", 20.25f, FontStyle.Bold);
      this.AboutVersionLabel240.ForeColor = Color.DarkBlue;
      this.AboutVersionLabel240.Location = new Point(0, 36);
      this.AboutVersionLabel240.Size = new Size(240, 48);
      this.AboutVersionLabel240.Text = "SmartReg 2.x";
      this.AboutVersionLabel240.TextAlign = ContentAlignment.TopCenter;
      this.ExportPanel.Controls.Add(this.ExportFileTextBox);
      this.ExportPanel.Controls.Add(this.ExportFolderComboBox);
      this.ExportPanel.Controls.Add(this.ExportLocationComboBox);
      this.ExportPanel.Controls.Add(this.ExportFileLabel);
      this.ExportPanel.Controls.Add(this.ExportFolderLabel);
      this.ExportPanel.Controls.Add(this.ExportLocationLabel);
      this.ExportPanel.Location = new Point(16, 160);
      this.ExportPanel.Size = new Size(176, 180);
      this.ExportPanel.Visible = false;
      this.ExportFileTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ExportFileTextBox.Location = new Point(8, 24);
      this.ExportFileTextBox.Size = new Size(152, 24);
      this.ExportFileTextBox.Text = "";
      this.ExportFileTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.ExportFileTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
      });
      this.ExportFolderComboBox.Location = new Point(8, 80);
      this.ExportFolderComboBox.Size = new Size(152, 26);
      this.ExportLocationComboBox.Location = new Point(8, 136);
      this.ExportLocationComboBox.Size = new Size(152, 26);
      this.ExportLocationComboBox.SelectedValueChanged += (EventHandler) ((sender, e) =>
      {
        string index = this.ExportLocationComboBox.Text;

        if (index == "Main Memory")
        {
          this.LoadDirectoryList("\\My Documents");
        }
        else
        {
          if (index != "Storage")
          {
            if (index != "Storage Card")
              return;
            this.LoadDirectoryList("\\Storage Card");
            return;
          }
          this.LoadDirectoryList("\\Storage\\My Documents");
        }
      });
      this.ExportFileLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.ExportFileLabel.Location = new Point(8, 4);
      this.ExportFileLabel.Size = new Size(152, 22);
      this.ExportFileLabel.Text = "Name:";
      this.ExportFolderLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.ExportFolderLabel.Location = new Point(8, 60);
      this.ExportFolderLabel.Size = new Size(152, 22);
      this.ExportFolderLabel.Text = "Folder:";
      this.ExportLocationLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.ExportLocationLabel.Location = new Point(8, 116);
      this.ExportLocationLabel.Size = new Size(152, 24);
      this.ExportLocationLabel.Text = "Location:";
      this.ImportPanel.Controls.Add(this.ImportFolderLabel);
      this.ImportPanel.Controls.Add(this.RegFileList);
      this.ImportPanel.Location = new Point(224, 160);
      this.ImportPanel.Size = new Size(176, 180);
      this.ImportPanel.Visible = false;
      this.ImportFolderLabel.Font = new Font("Nina", 8.25f, FontStyle.Regular);
      this.ImportFolderLabel.Location = new Point(0, 152);
      this.ImportFolderLabel.Size = new Size(168, 22);
      this.RegFileList.Columns.Add(this.ImportFileColumn);
      this.RegFileList.Columns.Add(this.ImportLocationColumn);
      this.RegFileList.FullRowSelect = true;
      this.RegFileList.Size = new Size(176, 148);
      this.RegFileList.View = View.Details;
      this.RegFileList.ItemActivate += (EventHandler) ((sender, e) =>
      {
        this.ImportSelectedFile();
        this.ShowScreen(MainForm.ViewMode.Keys);
      });
      this.RegFileList.SelectedIndexChanged += (EventHandler) ((sender, e) =>
      {
        if (this.RegFileList.SelectedIndices.Count <= 0)
          return;

        this.ImportFolderLabel.Text = this.RegFileList.Items[this.RegFileList.SelectedIndices[0]].SubItems[1].Text;
      });
      this.ImportFileColumn.Text = "File Name";
      this.ImportFileColumn.Width = 60;
      this.ImportLocationColumn.Text = "Location";
      this.ImportLocationColumn.Width = 60;
      this.BinaryPanel.Controls.Add(this.BinaryNameCaptionLabel);
      this.BinaryPanel.Controls.Add(this.BinaryNameLabel);
      this.BinaryPanel.Controls.Add(this.BinaryNameTextBox);
      this.BinaryPanel.Controls.Add(this.GridPanel);
      this.BinaryPanel.Location = new Point(448, 24);
      this.BinaryPanel.Size = new Size(176, 180);
      this.BinaryPanel.Visible = false;
      this.BinaryNameCaptionLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.BinaryNameCaptionLabel.Location = new Point(4, 0);
      this.BinaryNameCaptionLabel.Size = new Size(152, 22);
      this.BinaryNameCaptionLabel.Text = "Name:";
      this.BinaryNameLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.BinaryNameLabel.Location = new Point(4, 25);
      this.BinaryNameLabel.Size = new Size(152, 22);
      this.BinaryNameLabel.Text = "lblName";
      this.BinaryNameTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.BinaryNameTextBox.Location = new Point(4, 25);
      this.BinaryNameTextBox.Size = new Size(152, 24);
      this.BinaryNameTextBox.Text = "";
      this.BinaryNameTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.BinaryNameTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
      });
      this.GridPanel.BackColor = Color.Black;
      this.GridPanel.Controls.Add(this.GridContainer);
      this.GridPanel.Location = new Point(4, 20);
      this.GridPanel.Size = new Size(156, 156);
      this.GridContainer.Location = new Point(1, 1);
      this.GridContainer.Size = new Size(156, 156);
      this.AboutPanel320.Controls.Add(this.AboutPicture320);
      this.AboutPanel320.Controls.Add(this.PreviewSizeLabel);
      this.AboutPanel320.Controls.Add(this.AboutRightsLabel320);
      this.AboutPanel320.Controls.Add(this.AboutMakerLabel320);
      this.AboutPanel320.Controls.Add(this.AboutCopyrightLabel320);
      this.AboutPanel320.Controls.Add(this.AboutVersionLabel320);
      this.AboutPanel320.Location = new Point(249, 98);
      this.AboutPanel320.Size = new Size(320, 180);
      this.AboutPanel320.Visible = false;
      this.AboutPicture320.Image = (Image) resources.GetObject("pictureBox3.Image");
      this.AboutPicture320.Location = new Point(140, 48);
      this.AboutPicture320.Size = new Size(40, 40);
      this.AboutPicture320.SizeMode = PictureBoxSizeMode.StretchImage;
      this.PreviewSizeLabel.Font = new Font("Nina", 9f, FontStyle.Regular);
      this.PreviewSizeLabel.Location = new Point(0, 156);
      this.PreviewSizeLabel.Size = new Size(320, 22);
      this.PreviewSizeLabel.TextAlign = ContentAlignment.TopCenter;
      this.AboutRightsLabel320.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.AboutRightsLabel320.Location = new Point(0, 136);
      this.AboutRightsLabel320.Size = new Size(320, 22);
      this.AboutRightsLabel320.Text = "All Rights Reserved.";
      this.AboutRightsLabel320.TextAlign = ContentAlignment.TopCenter;
      this.AboutMakerLabel320.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.AboutMakerLabel320.Location = new Point(0, 116);
      this.AboutMakerLabel320.Size = new Size(320, 22);
      this.AboutMakerLabel320.Text = "Brightfield Labs";
      this.AboutMakerLabel320.TextAlign = ContentAlignment.TopCenter;
      this.AboutCopyrightLabel320.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.AboutCopyrightLabel320.Location = new Point(0, 94);
      this.AboutCopyrightLabel320.Size = new Size(320, 22);
      this.AboutCopyrightLabel320.Text = "Copyright (C) 2006";
      this.AboutCopyrightLabel320.TextAlign = ContentAlignment.TopCenter;
      this.AboutVersionLabel320.Font = new Font("Nina", 18f, FontStyle.Bold);
      this.AboutVersionLabel320.ForeColor = Color.DarkBlue;
      this.AboutVersionLabel320.Location = new Point(0, 8);
      this.AboutVersionLabel320.Size = new Size(320, 40);
      this.AboutVersionLabel320.Text = "SmartReg 2.x";
      this.AboutVersionLabel320.TextAlign = ContentAlignment.TopCenter;
      this.OptionsPanel.Controls.Add(this.SmallTextCheckBox);
      this.OptionsPanel.Controls.Add(this.MediumTextCheckBox);
      this.OptionsPanel.Controls.Add(this.LargeTextCheckBox);
      this.OptionsPanel.Controls.Add(this.ListDecimalCheckBox);
      this.OptionsPanel.Controls.Add(this.ListHexCheckBox);
      this.OptionsPanel.Controls.Add(this.ListBinaryCheckBox);
      this.OptionsPanel.Controls.Add(this.textSizeCombo);
      this.OptionsPanel.Controls.Add(this.listBaseCombo);
      this.OptionsPanel.Controls.Add(this.BothPanesCheck);
      this.OptionsPanel.Controls.Add(this.ShowKeyPathCheckBox);
      this.OptionsPanel.Controls.Add(this.ShowValueHeadingsCheckBox);
      this.OptionsPanel.Controls.Add(this.ListNumericBaseLabel);
      this.OptionsPanel.Controls.Add(this.TextSizeLabel);
      this.OptionsPanel.Location = new Point(200, 136);
      this.OptionsPanel.Size = new Size(176, 180);
      this.OptionsPanel.Visible = false;
      this.SmallTextCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.SmallTextCheckBox.Location = new Point(8, 108);
      this.SmallTextCheckBox.Size = new Size(52, 18);
      this.SmallTextCheckBox.Text = "Small";
      this.SmallTextCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.SmallTextCheckBox.Checked = true;
        this.MediumTextCheckBox.Checked = false;
        this.LargeTextCheckBox.Checked = false;
      });
      this.MediumTextCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.MediumTextCheckBox.Location = new Point(60, 108);
      this.MediumTextCheckBox.Size = new Size(64, 18);
      this.MediumTextCheckBox.Text = "Medium";
      this.MediumTextCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.SmallTextCheckBox.Checked = false;
        this.MediumTextCheckBox.Checked = true;
        this.LargeTextCheckBox.Checked = false;
      });
      this.LargeTextCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.LargeTextCheckBox.Location = new Point(124, 108);
      this.LargeTextCheckBox.Size = new Size(56, 18);
      this.LargeTextCheckBox.Text = "Large";
      this.LargeTextCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.SmallTextCheckBox.Checked = false;
        this.MediumTextCheckBox.Checked = false;
        this.LargeTextCheckBox.Checked = true;
      });
      this.ListDecimalCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.ListDecimalCheckBox.Location = new Point(8, 152);
      this.ListDecimalCheckBox.Size = new Size(64, 16);
      this.ListDecimalCheckBox.Text = "Decimal";
      this.ListDecimalCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.ListDecimalCheckBox.Checked = true;
        this.ListHexCheckBox.Checked = false;
        this.ListBinaryCheckBox.Checked = false;
      });
      this.ListHexCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.ListHexCheckBox.Location = new Point(72, 152);
      this.ListHexCheckBox.Size = new Size(44, 16);
      this.ListHexCheckBox.Text = "Hex";
      this.ListHexCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.ListDecimalCheckBox.Checked = false;
        this.ListHexCheckBox.Checked = true;
        this.ListBinaryCheckBox.Checked = false;
      });
      this.ListBinaryCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.ListBinaryCheckBox.Location = new Point(120, 152);
      this.ListBinaryCheckBox.Size = new Size(56, 16);
      this.ListBinaryCheckBox.Text = "Binary";
      this.ListBinaryCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.ListDecimalCheckBox.Checked = false;
        this.ListHexCheckBox.Checked = false;
        this.ListBinaryCheckBox.Checked = true;
      });
      this.textSizeCombo.Items.Add("Small");
      this.textSizeCombo.Items.Add("Medium");
      this.textSizeCombo.Items.Add("Large");
      this.textSizeCombo.Location = new Point(12, 104);
      this.textSizeCombo.Size = new Size(152, 26);
      this.listBaseCombo.Items.Add("Decimal");
      this.listBaseCombo.Items.Add("Hexadecimal");
      this.listBaseCombo.Items.Add("Binary");
      this.listBaseCombo.Location = new Point(12, 148);
      this.listBaseCombo.Size = new Size(152, 26);
      this.BothPanesCheck.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.BothPanesCheck.Location = new Point(12, 12);
      this.BothPanesCheck.Size = new Size(156, 20);
      this.BothPanesCheck.Text = "Show both keys && values";
      this.ShowKeyPathCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.ShowKeyPathCheckBox.Location = new Point(12, 36);
      this.ShowKeyPathCheckBox.Size = new Size(156, 20);
      this.ShowKeyPathCheckBox.Text = "Show key path";
      this.ShowValueHeadingsCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.ShowValueHeadingsCheckBox.Location = new Point(12, 60);
      this.ShowValueHeadingsCheckBox.Size = new Size(156, 20);
      this.ShowValueHeadingsCheckBox.Text = "Show value headings";
      this.ListNumericBaseLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.ListNumericBaseLabel.Location = new Point(12, 132);
      this.ListNumericBaseLabel.Size = new Size(132, 20);
      this.ListNumericBaseLabel.Text = "List numeric base:";
      this.TextSizeLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.TextSizeLabel.Location = new Point(12, 88);
      this.TextSizeLabel.Size = new Size(124, 20);
      this.TextSizeLabel.Text = "List text size:";
      this.ChangeDetailsPanel.Controls.Add(this.ChangeDetailsLabel);
      this.ChangeDetailsPanel.Controls.Add(this.ChangeTimeCaptionLabel);
      this.ChangeDetailsPanel.Controls.Add(this.ChangeTimestampLabel);
      this.ChangeDetailsPanel.Controls.Add(this.AffectedKeyCaptionLabel);
      this.ChangeDetailsPanel.Controls.Add(this.ChangeDetailLabel);
      this.ChangeDetailsPanel.Controls.Add(this.ChangeKeyLabel);
      this.ChangeDetailsPanel.Location = new Point(352, 16);
      this.ChangeDetailsPanel.Size = new Size(176, 180);
      this.ChangeDetailsLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.ChangeDetailsLabel.Location = new Point(8, 108);
      this.ChangeDetailsLabel.Size = new Size(152, 22);
      this.ChangeDetailsLabel.Text = "Change Details:";
      this.ChangeTimeCaptionLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.ChangeTimeCaptionLabel.Location = new Point(8, 4);
      this.ChangeTimeCaptionLabel.Size = new Size(152, 22);
      this.ChangeTimeCaptionLabel.Text = "Time of change:";
      this.ChangeTimestampLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ChangeTimestampLabel.Location = new Point(8, 24);
      this.ChangeTimestampLabel.Size = new Size(152, 22);
      this.ChangeTimestampLabel.Text = "lblChangeTimestamp";
      this.AffectedKeyCaptionLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.AffectedKeyCaptionLabel.Location = new Point(8, 47);
      this.AffectedKeyCaptionLabel.Size = new Size(152, 22);
      this.AffectedKeyCaptionLabel.Text = "Affected key:";
      this.ChangeDetailLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ChangeDetailLabel.Location = new Point(8, 128);
      this.ChangeDetailLabel.Size = new Size(152, 64);
      this.ChangeDetailLabel.Text = "lblChangeDetail";
      this.ChangeKeyLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ChangeKeyLabel.Location = new Point(8, 67);
      this.ChangeKeyLabel.Size = new Size(152, 40);
      this.ChangeKeyLabel.Text = "lblChangeKey";
      this.ClientSize = new Size(674, 353);
      this.Controls.Add(this.ChangeDetailsPanel);
      this.Controls.Add(this.EditPanel);
      this.Controls.Add(this.OptionsPanel);
      this.Controls.Add(this.ResultsPanel);
      this.Controls.Add(this.AboutPanel240);
      this.Controls.Add(this.AboutPanel320);
      this.Controls.Add(this.AboutPanel176);
      this.Controls.Add(this.BinaryPanel);
      this.Controls.Add(this.ImportPanel);
      this.Controls.Add(this.ExportPanel);
      this.Controls.Add(this.MultiStringPanel);
      this.Controls.Add(this.KeysPanel);
      this.Controls.Add(this.StringItemPanel);
      this.Controls.Add(this.FavouritesPanel);
      this.Controls.Add(this.HistoryPanel);
      this.Controls.Add(this.DetailsPanel);
      this.Controls.Add(this.SearchPanel);
      this.Font = new Font("Nina", 9f, FontStyle.Regular);
      this.Icon = (Icon) resources.GetObject("$this.Icon");
      this.Menu = this.MainMenuBar;
      this.Text = "SmartReg";
      this.Load += new EventHandler(this.OnMainFormLoad);
    }
  }
}
