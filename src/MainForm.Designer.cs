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
      this.FileMenuItem = new MenuItem();
      this.EditMenuItem = new MenuItem();
      this.EditPanel = new Panel();
      this.DataTypeLabel = new Label();
      this.DateLabel = new Label();
      this.SearchTextBox = new TextBox();
      this.NameTextBox = new TextBox();
      this.HexValueCheck = new CheckBox();
      this.LockCheckBox = new CheckBox();
      this.BinaryValueCheck = new CheckBox();
      this.TitleLabel = new Label();
      this.SubtitleLabel = new Label();
      this.KeysPanel = new Panel();
      this.TypeLabel = new Label();
      this.FolderTree = new TreeView();
      this.IconList = new ImageList();
      this.KeyListView = new ListView();
      this.KeyNameColumn = new ColumnHeader();
      this.KeyValueColumn = new ColumnHeader();
      this.DetailPanel = new Panel();
      this.AutoRefreshCheckBox = new CheckBox();
      this.ConfirmDeleteCheckBox = new CheckBox();
      this.SortComboBox = new ComboBox();
      this.FilterTextBox = new TextBox();
      this.ShowHiddenCheckBox = new CheckBox();
      this.ShowSystemCheckBox = new CheckBox();
      this.ReadOnlyCheckBox = new CheckBox();
      this.BackupCheckBox = new CheckBox();
      this.CompressCheckBox = new CheckBox();
      this.EncryptCheckBox = new CheckBox();
      this.ExpandAllCheckBox = new CheckBox();
      this.ErrorLabel = new Label();
      this.VersionLabel = new Label();
      this.AuthorLabel = new Label();
      this.PathLabel = new Label();
      this.ButtonPanel = new Panel();
      this.ResultsListView = new ListView();
      this.ResultsNameColumn = new ColumnHeader();
      this.StatusLabel = new Label();
      this.GotoPanel = new Panel();
      this.MultiStringLabel = new Label();
      this.ExportPathTextBox = new TextBox();
      this.ImportListView = new ListView();
      this.ImportNameColumn = new ColumnHeader();
      this.SizeLabel = new Label();
      this.CountLabel = new Label();
      this.ExportPanel = new Panel();
      this.ImportPathTextBox = new TextBox();
      this.ProgressLabel = new Label();
      this.DeletePanel = new Panel();
      this.HistoryListView = new ListView();
      this.HistoryDateColumn = new ColumnHeader();
      this.HeaderPanel = new Panel();
      this.HistoryEventColumn = new ColumnHeader();
      this.DetailsPanel = new Panel();
      this.ValuePanel = new Panel();
      this.LogoPictureBox = new PictureBox();
      this.ValueLabel = new Label();
      this.KeyLabel = new Label();
      this.NoteLabel = new Label();
      this.HintLabel = new Label();
      this.PreviewCaptionLabel = new Label();
      this.FooterPanel = new Panel();
      this.IconPictureBox = new PictureBox();
      this.FooterLabel = new Label();
      this.FooterCountLabel = new Label();
      this.FooterSizeLabel = new Label();
      this.FooterTimeLabel = new Label();
      this.FooterStateLabel = new Label();
      this.PreviewNoteLabel = new Label();
      this.ImportPanel = new Panel();
      this.StatusTextBox = new TextBox();
      this.RootComboBox = new ComboBox();
      this.TypeComboBox = new ComboBox();
      this.RootLabel = new Label();
      this.RootHintLabel = new Label();
      this.TypeHintLabel = new Label();
      this.ExportPanel2 = new Panel();
      this.ResultCountLabel = new Label();
      this.RegFileList = new ListView();
      this.ResultKeyColumn = new ColumnHeader();
      this.ResultValueColumn = new ColumnHeader();
      this.EditorPanel = new Panel();
      this.ToolbarLabel = new Label();
      this.AddressLabel = new Label();
      this.AddressTextBox = new TextBox();
      this.GridPanel = new Panel();
      this.GridContainer = new Panel();
      this.OptionsPanel = new Panel();
      this.PreviewPictureBox = new PictureBox();
      this.PreviewSizeLabel = new Label();
      this.OptionLabel = new Label();
      this.OptionHintLabel = new Label();
      this.OptionNoteLabel = new Label();
      this.PreviewLabel = new Label();
      this.GridPanel2 = new Panel();
      this.MinimizeCheckBox = new CheckBox();
      this.MediumTextCheck = new CheckBox();
      this.LargeTextCheck = new CheckBox();
      this.AlertCheckBox = new CheckBox();
      this.HexadecimalCheck = new CheckBox();
      this.BinaryCheck = new CheckBox();
      this.BothPanesCheck = new CheckBox();
      this.GridLinesCheckBox = new CheckBox();
      this.GridFilterCheckBox = new CheckBox();
      this.PreviewTimeLabel = new Label();
      this.PreviewStateLabel = new Label();
      this.ConfigPanel = new Panel();
      this.ConfigStatusLabel = new Label();
      this.ConfigNoteLabel = new Label();
      this.ConfigValueLabel = new Label();
      this.ConfigHintLabel = new Label();
      this.ConfigUnitLabel = new Label();
      this.ConfigLabel = new Label();
      this.textSizeCombo = new ComboBox();
      this.listBaseCombo = new ComboBox();
      this.EncodingComboBox = new ComboBox();
      this.ZoomComboBox = new ComboBox();
      this.MainMenuBar.MenuItems.Add(this.FileMenuItem);
      this.MainMenuBar.MenuItems.Add(this.EditMenuItem);
      this.FileMenuItem.Text = "Left";
      this.FileMenuItem.Click += new EventHandler(this.OnLeftMenuClick);
      this.EditMenuItem.Text = "Right";
      this.EditPanel.Controls.Add((Control) this.DataTypeLabel);
      this.EditPanel.Controls.Add((Control) this.DateLabel);
      this.EditPanel.Controls.Add((Control) this.SearchTextBox);
      this.EditPanel.Controls.Add((Control) this.NameTextBox);
      this.EditPanel.Controls.Add((Control) this.HexValueCheck);
      this.EditPanel.Controls.Add((Control) this.LockCheckBox);
      this.EditPanel.Controls.Add((Control) this.BinaryValueCheck);
      this.EditPanel.Controls.Add((Control) this.EncodingComboBox);
      this.EditPanel.Controls.Add((Control) this.TitleLabel);
      this.EditPanel.Controls.Add((Control) this.SubtitleLabel);
      this.EditPanel.Size = new Size(176, 180);
      this.EditPanel.Visible = false;
      this.DataTypeLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.DataTypeLabel.Location = new Point(8, 120);
      this.DataTypeLabel.Size = new Size(152, 22);
      this.DataTypeLabel.Text = "Base:";
      this.DateLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.DateLabel.Location = new Point(32, 32);
      this.DateLabel.Size = new Size(168, 24);
      this.DateLabel.Text = "lblName";
      this.SearchTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.SearchTextBox.Location = new Point(8, 24);
      this.SearchTextBox.Size = new Size(160, 24);
      this.SearchTextBox.Text = "";
      this.SearchTextBox.KeyDown += (KeyEventHandler) ((sender, e) =>
      {
        if (this.BinaryValueCheck.Visible)
          this.HandleArrowNavigation((Control) this.BinaryValueCheck, (Control) this.NameTextBox, e);
        else
          this.HandleArrowNavigation((Control) this.NameTextBox, (Control) this.NameTextBox, e);
      });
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
      this.NameTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.NameTextBox.Location = new Point(8, 80);
      this.NameTextBox.Size = new Size(160, 24);
      this.NameTextBox.Text = "";
      this.NameTextBox.KeyDown += (KeyEventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        Control control1 = (Control) null;
        Control control2 = (Control) null;
        if (this.SearchTextBox.Visible)
        {
          control1 = (Control) this.SearchTextBox;
          if (this.HexValueCheck.Visible)
            control2 = (Control) this.HexValueCheck;
          else
            control2 = (Control) this.SearchTextBox;
        }
        else if (this.HexValueCheck.Visible)
        {
          control1 = (Control) this.BinaryValueCheck;
          control2 = (Control) this.HexValueCheck;
        }
        else
        {
          control1 = (Control) this.NameTextBox;
          control2 = (Control) this.NameTextBox;
        }
        this.HandleArrowNavigation(control1, control2, e);
      });
      this.NameTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.NameTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        this.NameTextBox.SelectAll();
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
        this.LastSavedTime = DateTime.Now;
      });
      this.NameTextBox.KeyPress += (KeyPressEventHandler) ((sender, e) =>
      {
        if (this.TitleLabel.Text != "DWord")
          return;
        string allowed = "";
        if (this.IsFiltered)
        {
          if (this.HexValueCheck.Checked)
            allowed = "0123456789";
          else if (this.LockCheckBox.Checked)
            allowed = "0123456789abcdefABCDEF";
          else
            allowed = "01";
        }
        else
        {
          switch (this.EncodingComboBox.Text)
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
      this.HexValueCheck.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.HexValueCheck.Location = new Point(8, 144);
      this.HexValueCheck.Size = new Size(64, 16);
      this.HexValueCheck.Text = "Decimal";
      this.HexValueCheck.Click += (EventHandler) ((sender, e) =>
      {
        this.HexValueCheck.Checked = true;
        this.LockCheckBox.Checked = false;
        this.BinaryValueCheck.Checked = false;
        this.ConvertDWordBase();
      });
      this.LockCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.LockCheckBox.Location = new Point(72, 144);
      this.LockCheckBox.Size = new Size(44, 16);
      this.LockCheckBox.Text = "Hex";
      this.LockCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.HexValueCheck.Checked = false;
        this.LockCheckBox.Checked = true;
        this.BinaryValueCheck.Checked = false;
        this.ConvertDWordBase();
      });
      this.BinaryValueCheck.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.BinaryValueCheck.Location = new Point(120, 144);
      this.BinaryValueCheck.Size = new Size(56, 16);
      this.BinaryValueCheck.Text = "Binary";
      this.BinaryValueCheck.Click += (EventHandler) ((sender, e) =>
      {
        this.HexValueCheck.Checked = false;
        this.LockCheckBox.Checked = false;
        this.BinaryValueCheck.Checked = true;
        this.ConvertDWordBase();
      });
      this.EncodingComboBox.Items.Add((object) "Decimal");
      this.EncodingComboBox.Items.Add((object) "Hexadecimal");
      this.EncodingComboBox.Items.Add((object) "Binary");
      this.EncodingComboBox.Location = new Point(8, 148);
      this.EncodingComboBox.Size = new Size(152, 26);
      this.EncodingComboBox.SelectedValueChanged += (EventHandler) ((sender, e) => this.ConvertDWordBase());
      this.TitleLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.TitleLabel.Location = new Point(8, 60);
      this.TitleLabel.Size = new Size(152, 22);
      this.TitleLabel.Text = "Type:";
      this.SubtitleLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.SubtitleLabel.Location = new Point(8, 8);
      this.SubtitleLabel.Size = new Size(160, 22);
      this.SubtitleLabel.Text = "Name:";
      this.KeysPanel.Controls.Add((Control) this.TypeLabel);
      this.KeysPanel.Controls.Add((Control) this.FolderTree);
      this.KeysPanel.Controls.Add((Control) this.KeyListView);
      this.KeysPanel.Size = new Size(176, 180);
      this.KeysPanel.Visible = false;
      this.TypeLabel.Font = new Font("Nina", 8f, FontStyle.Regular);
      this.TypeLabel.Location = new Point(0, 152);
      this.TypeLabel.Size = new Size(2000, 18);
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
        ValueType valueType = this.ActiveNode.Type;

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
        this.ActiveNode = this.CurrentEntry.Values[listViewItem.Text];
      });
      this.KeyNameColumn.Text = "Name";
      this.KeyNameColumn.Width = 81;
      this.KeyValueColumn.Text = "Data";
      this.KeyValueColumn.Width = 81;
      this.DetailPanel.Controls.Add((Control) this.AutoRefreshCheckBox);
      this.DetailPanel.Controls.Add((Control) this.ConfirmDeleteCheckBox);
      this.DetailPanel.Controls.Add((Control) this.SortComboBox);
      this.DetailPanel.Controls.Add((Control) this.FilterTextBox);
      this.DetailPanel.Controls.Add((Control) this.ShowHiddenCheckBox);
      this.DetailPanel.Controls.Add((Control) this.ShowSystemCheckBox);
      this.DetailPanel.Controls.Add((Control) this.ReadOnlyCheckBox);
      this.DetailPanel.Controls.Add((Control) this.BackupCheckBox);
      this.DetailPanel.Controls.Add((Control) this.CompressCheckBox);
      this.DetailPanel.Controls.Add((Control) this.EncryptCheckBox);
      this.DetailPanel.Controls.Add((Control) this.ZoomComboBox);
      this.DetailPanel.Controls.Add((Control) this.ExpandAllCheckBox);
      this.DetailPanel.Controls.Add((Control) this.ErrorLabel);
      this.DetailPanel.Controls.Add((Control) this.VersionLabel);
      this.DetailPanel.Controls.Add((Control) this.AuthorLabel);
      this.DetailPanel.Controls.Add((Control) this.PathLabel);
      this.DetailPanel.Size = new Size(176, 180);
      this.DetailPanel.Visible = false;
      this.AutoRefreshCheckBox.Checked = true;
      this.AutoRefreshCheckBox.CheckState = CheckState.Checked;
      this.AutoRefreshCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.AutoRefreshCheckBox.Location = new Point(54, 0);
      this.AutoRefreshCheckBox.Size = new Size(112, 20);
      this.AutoRefreshCheckBox.Text = "Selected Key";
      this.AutoRefreshCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.AutoRefreshCheckBox.Checked = true;
        this.ConfirmDeleteCheckBox.Checked = false;
      });
      this.ConfirmDeleteCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ConfirmDeleteCheckBox.Location = new Point(54, 21);
      this.ConfirmDeleteCheckBox.Size = new Size(112, 20);
      this.ConfirmDeleteCheckBox.Text = "Whole Registry";
      this.ConfirmDeleteCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.ConfirmDeleteCheckBox.Checked = true;
        this.AutoRefreshCheckBox.Checked = false;
      });
      this.SortComboBox.Items.Add((object) "Selected Key");
      this.SortComboBox.Items.Add((object) "Whole Registry");
      this.SortComboBox.SelectedIndex = 0;
      this.SortComboBox.Location = new Point(34, 0);
      this.SortComboBox.Size = new Size(128, 26);
      this.FilterTextBox.BackColor = Color.PowderBlue;
      this.FilterTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.FilterTextBox.Location = new Point(32, 43);
      this.FilterTextBox.Size = new Size(138, 24);
      this.FilterTextBox.Text = "";
      this.FilterTextBox.KeyDown += (KeyEventHandler) ((sender, e) => this.HandleArrowNavigation((Control) this.ConfirmDeleteCheckBox, (Control) this.ShowHiddenCheckBox, e));
      this.FilterTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;

        this.inputPanel.Enabled = false;
      });
      this.FilterTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;

        this.inputPanel.Enabled = true;
        this.LastSavedTime = DateTime.Now;
      });
      this.ShowHiddenCheckBox.Checked = true;
      this.ShowHiddenCheckBox.CheckState = CheckState.Checked;
      this.ShowHiddenCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ShowHiddenCheckBox.Location = new Point(24, 73);
      this.ShowHiddenCheckBox.Size = new Size(48, 20);
      this.ShowHiddenCheckBox.Text = "Keys";
      this.ShowSystemCheckBox.Checked = true;
      this.ShowSystemCheckBox.CheckState = CheckState.Checked;
      this.ShowSystemCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ShowSystemCheckBox.Location = new Point(72, 73);
      this.ShowSystemCheckBox.Size = new Size(56, 20);
      this.ShowSystemCheckBox.Text = "Values";
      this.ReadOnlyCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ReadOnlyCheckBox.Location = new Point(128, 73);
      this.ReadOnlyCheckBox.Size = new Size(48, 20);
      this.ReadOnlyCheckBox.Text = "Data";
      this.BackupCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.BackupCheckBox.Location = new Point(54, 96);
      this.BackupCheckBox.Size = new Size(96, 20);
      this.BackupCheckBox.Text = "Contains text";
      this.BackupCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.BackupCheckBox.Checked = true;
        this.CompressCheckBox.Checked = false;
        this.EncryptCheckBox.Checked = false;
      });
      this.CompressCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.CompressCheckBox.Location = new Point(54, 117);
      this.CompressCheckBox.Size = new Size(96, 20);
      this.CompressCheckBox.Text = "Exact match";
      this.CompressCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.BackupCheckBox.Checked = false;
        this.CompressCheckBox.Checked = true;
        this.EncryptCheckBox.Checked = false;
      });
      this.EncryptCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.EncryptCheckBox.Location = new Point(54, 138);
      this.EncryptCheckBox.Size = new Size(128, 20);
      this.EncryptCheckBox.Text = "Regular expression";
      this.EncryptCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.BackupCheckBox.Checked = false;
        this.CompressCheckBox.Checked = false;
        this.EncryptCheckBox.Checked = true;
      });
      this.ZoomComboBox.Items.Add((object) "Contains text");
      this.ZoomComboBox.Items.Add((object) "Exact match");
      this.ZoomComboBox.Items.Add((object) "Regular Expression");
      this.ZoomComboBox.Location = new Point(54, 109);
      this.ZoomComboBox.Size = new Size(128, 26);
      this.ExpandAllCheckBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ExpandAllCheckBox.Location = new Point(54, 159);
      this.ExpandAllCheckBox.Size = new Size(100, 20);
      this.ExpandAllCheckBox.Text = "Case sensitive";
      this.ErrorLabel.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.ErrorLabel.Location = new Point(0, 97);
      this.ErrorLabel.Size = new Size(60, 24);
      this.ErrorLabel.Text = "Options:";
      this.VersionLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.VersionLabel.Location = new Point(0, 74);
      this.VersionLabel.Size = new Size(24, 22);
      this.VersionLabel.Text = "In:";
      this.AuthorLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.AuthorLabel.Location = new Point(0, 6);
      this.AuthorLabel.Size = new Size(56, 22);
      this.AuthorLabel.Text = "Search:";
      this.PathLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.PathLabel.Location = new Point(0, 46);
      this.PathLabel.Size = new Size(32, 24);
      this.PathLabel.Text = "For:";
      this.ButtonPanel.Controls.Add((Control) this.ResultsListView);
      this.ButtonPanel.Controls.Add((Control) this.StatusLabel);
      this.ButtonPanel.Location = new Point(80, 0);
      this.ButtonPanel.Size = new Size(176, 180);
      this.ButtonPanel.Visible = false;
      this.ResultsListView.Columns.Add(this.ResultsNameColumn);
      this.ResultsListView.FullRowSelect = true;
      this.ResultsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      this.ResultsListView.Size = new Size(176, 160);
      this.ResultsListView.SmallImageList = this.IconList;
      this.ResultsListView.View = View.Details;
      this.ResultsListView.ItemActivate += (EventHandler) ((sender, e) => this.OpenSelectedSearchResult());
      this.ResultsNameColumn.Text = "Items Found";
      this.ResultsNameColumn.Width = 166;
      this.StatusLabel.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.StatusLabel.Location = new Point(0, 160);
      this.StatusLabel.Size = new Size(2000, 22);
      this.GotoPanel.Controls.Add((Control) this.MultiStringLabel);
      this.GotoPanel.Controls.Add((Control) this.ExportPathTextBox);
      this.GotoPanel.Controls.Add((Control) this.ImportListView);
      this.GotoPanel.Controls.Add((Control) this.SizeLabel);
      this.GotoPanel.Controls.Add((Control) this.CountLabel);
      this.GotoPanel.Size = new Size(176, 180);
      this.GotoPanel.Visible = false;
      this.MultiStringLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.MultiStringLabel.Location = new Point(24, 32);
      this.MultiStringLabel.Size = new Size(152, 22);
      this.MultiStringLabel.Text = "lblAffectedKey";
      this.ExportPathTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ExportPathTextBox.Location = new Point(8, 24);
      this.ExportPathTextBox.Size = new Size(160, 24);
      this.ExportPathTextBox.Text = "";
      this.ExportPathTextBox.KeyDown += (KeyEventHandler) ((sender, e) => this.HandleArrowNavigation((Control) this.ImportListView, (Control) this.ImportListView, e));
      this.ExportPathTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.ExportPathTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
        this.LastSavedTime = DateTime.Now;
      });
      this.ImportListView.Columns.Add(this.ImportNameColumn);
      this.ImportListView.FullRowSelect = true;
      this.ImportListView.HeaderStyle = ColumnHeaderStyle.None;
      this.ImportListView.Location = new Point(8, 80);
      this.ImportListView.Size = new Size(160, 96);
      this.ImportListView.View = View.Details;
      this.ImportListView.ItemActivate += (EventHandler) ((sender, e) => this.ShowScreen(MainForm.ViewMode.EditMultiStringItem));
      this.ImportNameColumn.Text = "Value";
      this.ImportNameColumn.Width = 140;
      this.SizeLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.SizeLabel.Location = new Point(8, 56);
      this.SizeLabel.Size = new Size(152, 22);
      this.SizeLabel.Text = "String Values:";
      this.CountLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.CountLabel.Location = new Point(8, 0);
      this.CountLabel.Size = new Size(152, 22);
      this.CountLabel.Text = "Name:";
      this.ExportPanel.Controls.Add((Control) this.ImportPathTextBox);
      this.ExportPanel.Controls.Add((Control) this.ProgressLabel);
      this.ExportPanel.Size = new Size(176, 180);
      this.ExportPanel.Visible = false;
      this.ImportPathTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ImportPathTextBox.Location = new Point(8, 40);
      this.ImportPathTextBox.Size = new Size(160, 24);
      this.ImportPathTextBox.Text = "";
      this.ImportPathTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.ImportPathTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
      });
      this.ProgressLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.ProgressLabel.Location = new Point(8, 16);
      this.ProgressLabel.Size = new Size(152, 22);
      this.ProgressLabel.Text = "New String Value:";
      this.DeletePanel.Controls.Add((Control) this.HistoryListView);
      this.DeletePanel.Location = new Point(50, 0);
      this.DeletePanel.Size = new Size(176, 180);
      this.DeletePanel.Visible = false;
      this.HistoryListView.Columns.Add(this.HistoryDateColumn);
      this.HistoryListView.FullRowSelect = true;
      this.HistoryListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      this.HistoryListView.View = View.Details;
      this.HistoryListView.ItemActivate += (EventHandler) ((sender, e) => this.OpenSelectedFavorite());
      this.HistoryDateColumn.Text = "Favourites";
      this.HistoryDateColumn.Width = 170;
      this.HeaderPanel.Location = new Point(50, 0);
      this.HeaderPanel.Size = new Size(176, 180);
      this.HeaderPanel.Visible = false;
      this.HistoryEventColumn.Text = "Description";
      this.HistoryEventColumn.Width = 170;
      this.DetailsPanel.Location = new Point(0, 80);
      this.DetailsPanel.Size = new Size(168, 88);
      this.ValuePanel.Controls.Add((Control) this.LogoPictureBox);
      this.ValuePanel.Controls.Add((Control) this.ValueLabel);
      this.ValuePanel.Controls.Add((Control) this.KeyLabel);
      this.ValuePanel.Controls.Add((Control) this.NoteLabel);
      this.ValuePanel.Controls.Add((Control) this.HintLabel);
      this.ValuePanel.Controls.Add((Control) this.PreviewCaptionLabel);
      this.ValuePanel.Location = new Point(272, 32);
      this.ValuePanel.Size = new Size(176, 180);
      this.ValuePanel.Visible = false;
      this.LogoPictureBox.Image = (Image) resources.GetObject("pictureBox1.Image");
      this.LogoPictureBox.Location = new Point(72, 52);
      this.LogoPictureBox.Size = new Size(40, 32);
      this.ValueLabel.Font = new Font("Nina", 9f, FontStyle.Regular);
      this.ValueLabel.Location = new Point(0, 156);
      this.ValueLabel.Size = new Size(176, 22);
      this.ValueLabel.TextAlign = ContentAlignment.TopCenter;
      this.KeyLabel.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.KeyLabel.Location = new Point(0, 128);
      this.KeyLabel.Size = new Size(176, 22);
      this.KeyLabel.Text = "All Rights Reserved.";
      this.KeyLabel.TextAlign = ContentAlignment.TopCenter;
      this.NoteLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.NoteLabel.Location = new Point(0, 111);
      this.NoteLabel.Size = new Size(176, 22);
      this.NoteLabel.Text = "Brightfield Labs";
      this.NoteLabel.TextAlign = ContentAlignment.TopCenter;
      this.HintLabel.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.HintLabel.Location = new Point(0, 94);
      this.HintLabel.Size = new Size(176, 22);
      this.HintLabel.Text = "Copyright (C) 2006";
      this.HintLabel.TextAlign = ContentAlignment.TopCenter;
      this.PreviewCaptionLabel.Font = new Font("Nina", 18f, FontStyle.Bold);
      this.PreviewCaptionLabel.ForeColor = Color.DarkBlue;
      this.PreviewCaptionLabel.Location = new Point(0, 16);
      this.PreviewCaptionLabel.Size = new Size(176, 32);
      this.PreviewCaptionLabel.Text = "SmartReg 2.x";
      this.PreviewCaptionLabel.TextAlign = ContentAlignment.TopCenter;
      this.FooterPanel.Controls.Add((Control) this.IconPictureBox);
      this.FooterPanel.Controls.Add((Control) this.FooterLabel);
      this.FooterPanel.Controls.Add((Control) this.FooterCountLabel);
      this.FooterPanel.Controls.Add((Control) this.FooterSizeLabel);
      this.FooterPanel.Controls.Add((Control) this.FooterTimeLabel);
      this.FooterPanel.Controls.Add((Control) this.FooterStateLabel);
      this.FooterPanel.Controls.Add((Control) this.PreviewNoteLabel);
      this.FooterPanel.Location = new Point(424, 88);
      this.FooterPanel.Size = new Size(240, 266);
      this.FooterPanel.Visible = false;
      this.IconPictureBox.Image = (Image) resources.GetObject("pictureBox2.Image");
      this.IconPictureBox.Location = new Point(92, 88);
      this.IconPictureBox.Size = new Size(48, 48);
      this.IconPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
      this.FooterLabel.Font = new Font("Nina", 11.25f, FontStyle.Bold);
      this.FooterLabel.Location = new Point(0, 172);
      this.FooterLabel.Size = new Size(240, 22);
      this.FooterLabel.Text = "Brightfield Labs";
      this.FooterLabel.TextAlign = ContentAlignment.TopCenter;
      this.FooterCountLabel.Font = new Font("Nina", 11.25f, FontStyle.Regular);
      this.FooterCountLabel.Size = new Size(240, 22);
      this.FooterSizeLabel.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.FooterSizeLabel.Location = new Point(0, 236);
      this.FooterSizeLabel.Size = new Size(240, 22);
      this.FooterSizeLabel.TextAlign = ContentAlignment.TopCenter;
      this.FooterTimeLabel.Font = new Font("Nina", 11.25f, FontStyle.Regular);
      this.FooterTimeLabel.Location = new Point(0, 196);
      this.FooterTimeLabel.Size = new Size(240, 24);
      this.FooterTimeLabel.Text = "All Rights Reserved.";
      this.FooterTimeLabel.TextAlign = ContentAlignment.TopCenter;
      this.FooterStateLabel.Font = new Font("Nina", 11.25f, FontStyle.Regular);
      this.FooterStateLabel.Location = new Point(0, 148);
      this.FooterStateLabel.Size = new Size(240, 24);
      this.FooterStateLabel.Text = "Copyright (C) 2006";
      this.FooterStateLabel.TextAlign = ContentAlignment.TopCenter;
      this.PreviewNoteLabel.Font = new Font("Nina", 20.25f, FontStyle.Bold);
      this.PreviewNoteLabel.ForeColor = Color.DarkBlue;
      this.PreviewNoteLabel.Location = new Point(0, 36);
      this.PreviewNoteLabel.Size = new Size(240, 48);
      this.PreviewNoteLabel.Text = "SmartReg 2.x";
      this.PreviewNoteLabel.TextAlign = ContentAlignment.TopCenter;
      this.ImportPanel.Controls.Add((Control) this.StatusTextBox);
      this.ImportPanel.Controls.Add((Control) this.RootComboBox);
      this.ImportPanel.Controls.Add((Control) this.TypeComboBox);
      this.ImportPanel.Controls.Add((Control) this.RootLabel);
      this.ImportPanel.Controls.Add((Control) this.RootHintLabel);
      this.ImportPanel.Controls.Add((Control) this.TypeHintLabel);
      this.ImportPanel.Location = new Point(16, 160);
      this.ImportPanel.Size = new Size(176, 180);
      this.ImportPanel.Visible = false;
      this.StatusTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.StatusTextBox.Location = new Point(8, 24);
      this.StatusTextBox.Size = new Size(152, 24);
      this.StatusTextBox.Text = "";
      this.StatusTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.StatusTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
      });
      this.RootComboBox.Location = new Point(8, 80);
      this.RootComboBox.Size = new Size(152, 26);
      this.TypeComboBox.Location = new Point(8, 136);
      this.TypeComboBox.Size = new Size(152, 26);
      this.TypeComboBox.SelectedValueChanged += (EventHandler) ((sender, e) =>
      {
        string index = this.TypeComboBox.Text;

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
      this.RootLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.RootLabel.Location = new Point(8, 4);
      this.RootLabel.Size = new Size(152, 22);
      this.RootLabel.Text = "Name:";
      this.RootHintLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.RootHintLabel.Location = new Point(8, 60);
      this.RootHintLabel.Size = new Size(152, 22);
      this.RootHintLabel.Text = "Folder:";
      this.TypeHintLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.TypeHintLabel.Location = new Point(8, 116);
      this.TypeHintLabel.Size = new Size(152, 24);
      this.TypeHintLabel.Text = "Location:";
      this.ExportPanel2.Controls.Add((Control) this.ResultCountLabel);
      this.ExportPanel2.Controls.Add((Control) this.RegFileList);
      this.ExportPanel2.Location = new Point(224, 160);
      this.ExportPanel2.Size = new Size(176, 180);
      this.ExportPanel2.Visible = false;
      this.ResultCountLabel.Font = new Font("Nina", 8.25f, FontStyle.Regular);
      this.ResultCountLabel.Location = new Point(0, 152);
      this.ResultCountLabel.Size = new Size(168, 22);
      this.RegFileList.Columns.Add(this.ResultKeyColumn);
      this.RegFileList.Columns.Add(this.ResultValueColumn);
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

        this.ResultCountLabel.Text = this.RegFileList.Items[this.RegFileList.SelectedIndices[0]].SubItems[1].Text;
      });
      this.ResultKeyColumn.Text = "File Name";
      this.ResultKeyColumn.Width = 60;
      this.ResultValueColumn.Text = "Location";
      this.ResultValueColumn.Width = 60;
      this.EditorPanel.Controls.Add((Control) this.ToolbarLabel);
      this.EditorPanel.Controls.Add((Control) this.AddressLabel);
      this.EditorPanel.Controls.Add((Control) this.AddressTextBox);
      this.EditorPanel.Controls.Add((Control) this.GridPanel);
      this.EditorPanel.Location = new Point(448, 24);
      this.EditorPanel.Size = new Size(176, 180);
      this.EditorPanel.Visible = false;
      this.ToolbarLabel.Font = new Font("Nina", 10f, FontStyle.Bold);
      this.ToolbarLabel.Location = new Point(4, 0);
      this.ToolbarLabel.Size = new Size(152, 22);
      this.ToolbarLabel.Text = "Name:";
      this.AddressLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.AddressLabel.Location = new Point(4, 25);
      this.AddressLabel.Size = new Size(152, 22);
      this.AddressLabel.Text = "lblName";
      this.AddressTextBox.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.AddressTextBox.Location = new Point(4, 25);
      this.AddressTextBox.Size = new Size(152, 24);
      this.AddressTextBox.Text = "";
      this.AddressTextBox.LostFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = false;
      });
      this.AddressTextBox.GotFocus += (EventHandler) ((sender, e) =>
      {
        if (!this.IsFiltered)
          return;
        this.inputPanel.Enabled = true;
      });
      this.GridPanel.BackColor = Color.Black;
      this.GridPanel.Controls.Add((Control) this.GridContainer);
      this.GridPanel.Location = new Point(4, 20);
      this.GridPanel.Size = new Size(156, 156);
      this.GridContainer.Location = new Point(1, 1);
      this.GridContainer.Size = new Size(156, 156);
      this.OptionsPanel.Controls.Add((Control) this.PreviewPictureBox);
      this.OptionsPanel.Controls.Add((Control) this.PreviewSizeLabel);
      this.OptionsPanel.Controls.Add((Control) this.OptionLabel);
      this.OptionsPanel.Controls.Add((Control) this.OptionHintLabel);
      this.OptionsPanel.Controls.Add((Control) this.OptionNoteLabel);
      this.OptionsPanel.Controls.Add((Control) this.PreviewLabel);
      this.OptionsPanel.Location = new Point(249, 98);
      this.OptionsPanel.Size = new Size(320, 180);
      this.OptionsPanel.Visible = false;
      this.PreviewPictureBox.Image = (Image) resources.GetObject("pictureBox3.Image");
      this.PreviewPictureBox.Location = new Point(140, 48);
      this.PreviewPictureBox.Size = new Size(40, 40);
      this.PreviewPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
      this.PreviewSizeLabel.Font = new Font("Nina", 9f, FontStyle.Regular);
      this.PreviewSizeLabel.Location = new Point(0, 156);
      this.PreviewSizeLabel.Size = new Size(320, 22);
      this.PreviewSizeLabel.TextAlign = ContentAlignment.TopCenter;
      this.OptionLabel.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.OptionLabel.Location = new Point(0, 136);
      this.OptionLabel.Size = new Size(320, 22);
      this.OptionLabel.Text = "All Rights Reserved.";
      this.OptionLabel.TextAlign = ContentAlignment.TopCenter;
      this.OptionHintLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.OptionHintLabel.Location = new Point(0, 116);
      this.OptionHintLabel.Size = new Size(320, 22);
      this.OptionHintLabel.Text = "Brightfield Labs";
      this.OptionHintLabel.TextAlign = ContentAlignment.TopCenter;
      this.OptionNoteLabel.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.OptionNoteLabel.Location = new Point(0, 94);
      this.OptionNoteLabel.Size = new Size(320, 22);
      this.OptionNoteLabel.Text = "Copyright (C) 2006";
      this.OptionNoteLabel.TextAlign = ContentAlignment.TopCenter;
      this.PreviewLabel.Font = new Font("Nina", 18f, FontStyle.Bold);
      this.PreviewLabel.ForeColor = Color.DarkBlue;
      this.PreviewLabel.Location = new Point(0, 8);
      this.PreviewLabel.Size = new Size(320, 40);
      this.PreviewLabel.Text = "SmartReg 2.x";
      this.PreviewLabel.TextAlign = ContentAlignment.TopCenter;
      this.GridPanel2.Controls.Add((Control) this.MinimizeCheckBox);
      this.GridPanel2.Controls.Add((Control) this.MediumTextCheck);
      this.GridPanel2.Controls.Add((Control) this.LargeTextCheck);
      this.GridPanel2.Controls.Add((Control) this.AlertCheckBox);
      this.GridPanel2.Controls.Add((Control) this.HexadecimalCheck);
      this.GridPanel2.Controls.Add((Control) this.BinaryCheck);
      this.GridPanel2.Controls.Add((Control) this.textSizeCombo);
      this.GridPanel2.Controls.Add((Control) this.listBaseCombo);
      this.GridPanel2.Controls.Add((Control) this.BothPanesCheck);
      this.GridPanel2.Controls.Add((Control) this.GridLinesCheckBox);
      this.GridPanel2.Controls.Add((Control) this.GridFilterCheckBox);
      this.GridPanel2.Controls.Add((Control) this.PreviewTimeLabel);
      this.GridPanel2.Controls.Add((Control) this.PreviewStateLabel);
      this.GridPanel2.Location = new Point(200, 136);
      this.GridPanel2.Size = new Size(176, 180);
      this.GridPanel2.Visible = false;
      this.MinimizeCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.MinimizeCheckBox.Location = new Point(8, 108);
      this.MinimizeCheckBox.Size = new Size(52, 18);
      this.MinimizeCheckBox.Text = "Small";
      this.MinimizeCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.MinimizeCheckBox.Checked = true;
        this.MediumTextCheck.Checked = false;
        this.LargeTextCheck.Checked = false;
      });
      this.MediumTextCheck.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.MediumTextCheck.Location = new Point(60, 108);
      this.MediumTextCheck.Size = new Size(64, 18);
      this.MediumTextCheck.Text = "Medium";
      this.MediumTextCheck.Click += (EventHandler) ((sender, e) =>
      {
        this.MinimizeCheckBox.Checked = false;
        this.MediumTextCheck.Checked = true;
        this.LargeTextCheck.Checked = false;
      });
      this.LargeTextCheck.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.LargeTextCheck.Location = new Point(124, 108);
      this.LargeTextCheck.Size = new Size(56, 18);
      this.LargeTextCheck.Text = "Large";
      this.LargeTextCheck.Click += (EventHandler) ((sender, e) =>
      {
        this.MinimizeCheckBox.Checked = false;
        this.MediumTextCheck.Checked = false;
        this.LargeTextCheck.Checked = true;
      });
      this.AlertCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.AlertCheckBox.Location = new Point(8, 152);
      this.AlertCheckBox.Size = new Size(64, 16);
      this.AlertCheckBox.Text = "Decimal";
      this.AlertCheckBox.Click += (EventHandler) ((sender, e) =>
      {
        this.AlertCheckBox.Checked = true;
        this.HexadecimalCheck.Checked = false;
        this.BinaryCheck.Checked = false;
      });
      this.HexadecimalCheck.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.HexadecimalCheck.Location = new Point(72, 152);
      this.HexadecimalCheck.Size = new Size(44, 16);
      this.HexadecimalCheck.Text = "Hex";
      this.HexadecimalCheck.Click += (EventHandler) ((sender, e) =>
      {
        this.AlertCheckBox.Checked = false;
        this.HexadecimalCheck.Checked = true;
        this.BinaryCheck.Checked = false;
      });
      this.BinaryCheck.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.BinaryCheck.Location = new Point(120, 152);
      this.BinaryCheck.Size = new Size(56, 16);
      this.BinaryCheck.Text = "Binary";
      this.BinaryCheck.Click += (EventHandler) ((sender, e) =>
      {
        this.AlertCheckBox.Checked = false;
        this.HexadecimalCheck.Checked = false;
        this.BinaryCheck.Checked = true;
      });
      this.textSizeCombo.Items.Add((object) "Small");
      this.textSizeCombo.Items.Add((object) "Medium");
      this.textSizeCombo.Items.Add((object) "Large");
      this.textSizeCombo.Location = new Point(12, 104);
      this.textSizeCombo.Size = new Size(152, 26);
      this.listBaseCombo.Items.Add((object) "Decimal");
      this.listBaseCombo.Items.Add((object) "Hexadecimal");
      this.listBaseCombo.Items.Add((object) "Binary");
      this.listBaseCombo.Location = new Point(12, 148);
      this.listBaseCombo.Size = new Size(152, 26);
      this.BothPanesCheck.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.BothPanesCheck.Location = new Point(12, 12);
      this.BothPanesCheck.Size = new Size(156, 20);
      this.BothPanesCheck.Text = "Show both keys && values";
      this.GridLinesCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.GridLinesCheckBox.Location = new Point(12, 36);
      this.GridLinesCheckBox.Size = new Size(156, 20);
      this.GridLinesCheckBox.Text = "Show key path";
      this.GridFilterCheckBox.Font = new Font("Nina", 9.75f, FontStyle.Regular);
      this.GridFilterCheckBox.Location = new Point(12, 60);
      this.GridFilterCheckBox.Size = new Size(156, 20);
      this.GridFilterCheckBox.Text = "Show value headings";
      this.PreviewTimeLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.PreviewTimeLabel.Location = new Point(12, 132);
      this.PreviewTimeLabel.Size = new Size(132, 20);
      this.PreviewTimeLabel.Text = "List numeric base:";
      this.PreviewStateLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.PreviewStateLabel.Location = new Point(12, 88);
      this.PreviewStateLabel.Size = new Size(124, 20);
      this.PreviewStateLabel.Text = "List text size:";
      this.ConfigPanel.Controls.Add((Control) this.ConfigStatusLabel);
      this.ConfigPanel.Controls.Add((Control) this.ConfigNoteLabel);
      this.ConfigPanel.Controls.Add((Control) this.ConfigValueLabel);
      this.ConfigPanel.Controls.Add((Control) this.ConfigHintLabel);
      this.ConfigPanel.Controls.Add((Control) this.ConfigUnitLabel);
      this.ConfigPanel.Controls.Add((Control) this.ConfigLabel);
      this.ConfigPanel.Location = new Point(352, 16);
      this.ConfigPanel.Size = new Size(176, 180);
      this.ConfigStatusLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.ConfigStatusLabel.Location = new Point(8, 108);
      this.ConfigStatusLabel.Size = new Size(152, 22);
      this.ConfigStatusLabel.Text = "Change Details:";
      this.ConfigNoteLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.ConfigNoteLabel.Location = new Point(8, 4);
      this.ConfigNoteLabel.Size = new Size(152, 22);
      this.ConfigNoteLabel.Text = "Time of change:";
      this.ConfigValueLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ConfigValueLabel.Location = new Point(8, 24);
      this.ConfigValueLabel.Size = new Size(152, 22);
      this.ConfigValueLabel.Text = "lblChangeTimestamp";
      this.ConfigHintLabel.Font = new Font("Nina", 9.75f, FontStyle.Bold);
      this.ConfigHintLabel.Location = new Point(8, 47);
      this.ConfigHintLabel.Size = new Size(152, 22);
      this.ConfigHintLabel.Text = "Affected key:";
      this.ConfigUnitLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ConfigUnitLabel.Location = new Point(8, 128);
      this.ConfigUnitLabel.Size = new Size(152, 64);
      this.ConfigUnitLabel.Text = "lblChangeDetail";
      this.ConfigLabel.Font = new Font("Nina", 10f, FontStyle.Regular);
      this.ConfigLabel.Location = new Point(8, 67);
      this.ConfigLabel.Size = new Size(152, 40);
      this.ConfigLabel.Text = "lblChangeKey";
      this.ClientSize = new Size(674, 353);
      this.Controls.Add((Control) this.ConfigPanel);
      this.Controls.Add((Control) this.EditPanel);
      this.Controls.Add((Control) this.GridPanel2);
      this.Controls.Add((Control) this.ButtonPanel);
      this.Controls.Add((Control) this.FooterPanel);
      this.Controls.Add((Control) this.OptionsPanel);
      this.Controls.Add((Control) this.ValuePanel);
      this.Controls.Add((Control) this.EditorPanel);
      this.Controls.Add((Control) this.ExportPanel2);
      this.Controls.Add((Control) this.ImportPanel);
      this.Controls.Add((Control) this.GotoPanel);
      this.Controls.Add((Control) this.KeysPanel);
      this.Controls.Add((Control) this.ExportPanel);
      this.Controls.Add((Control) this.DeletePanel);
      this.Controls.Add((Control) this.HeaderPanel);
      this.Controls.Add((Control) this.DetailsPanel);
      this.Controls.Add((Control) this.DetailPanel);
      this.Font = new Font("Nina", 9f, FontStyle.Regular);
      this.Icon = (Icon) resources.GetObject("$this.Icon");
      this.Menu = this.MainMenuBar;
      this.Text = "SmartReg";
      this.Load += new EventHandler(this.OnMainFormLoad);
    }
  }
}
