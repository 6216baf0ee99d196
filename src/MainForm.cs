/*
 * Holds the state of a form for browsing and editing registry keys and values. The state covers
 * panels for names, data, string lists, a byte grid, search, favourites, change history, import,
 * export, options and About screens, plus the key, value, clipboard, undo, search and timer fields
 * behind them. SetInputMode reaches the platform's input-method window through three coredll
 * imports: it briefly takes stylus capture on a control to learn a window handle, then sends that
 * handle's first child an input-mode message. The constructor builds the controls through
 * InitializeComponent, and Dispose only forwards to the base Form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using System.Threading;

namespace SmartReg
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Three point sizes, rising by one from 8 to 10.
        /// </summary>
        private const float SmallFontSize = 8f;
        private const float MediumFontSize = 9f;
        private const float LargeFontSize = 10f;
        private const int ItemHeight = 14;
        /// <summary>
        /// Holds the same value, 5, that SetInputMode passes to GetWindow as its command.
        /// </summary>
        private const int ChildWindowCommand = 5;
        /// <summary>
        /// Holds the same number, 222, that SetInputMode sends as its message identifier.
        /// </summary>
        private const uint InputModeMessage = 222u;

        private MainMenu MainMenuBar;
        private InputPanel inputPanel;
        private RegistryHelper Registry;
        private TextBox NameTextBox;
        private TextBox DataTextBox;
        private Panel EditPanel;
        private MenuItem LeftMenuItem;
        private MenuItem RightMenuItem;
        private Panel KeysPanel;
        private Panel SearchPanel;
        private TextBox SearchTextBox;
        private CheckBox SearchKeysCheckBox;
        private CheckBox SearchValuesCheckBox;
        private CheckBox SearchDataCheckBox;
        private Panel ResultsPanel;
        private ListView ResultsListView;
        private ColumnHeader ResultsNameColumn;
        private TreeView FolderTree;
        private ListView KeyListView;
        private ColumnHeader KeyNameColumn;
        private ColumnHeader KeyValueColumn;
        private CheckBox SelectedKeyCheckBox;
        private CheckBox WholeRegistryCheckBox;
        private ComboBox SearchScopeComboBox;
        private CheckBox CaseSensitiveCheckBox;
        private Label SearchStatusLabel;
        /// <summary>
        /// Holds DateTime.MinValue, the struct default, until something assigns it.
        /// </summary>
        private DateTime LastSavedTime;
        private Panel MultiStringPanel;
        private ListView StringListView;
        private ColumnHeader StringColumn;
        private TextBox StringItemTextBox;
        private Panel StringItemPanel;
        private TextBox MultiStringNameTextBox;
        private ListView FavouritesListView;
        private Panel FavouritesPanel;
        private Panel HistoryPanel;
        private ColumnHeader FavouriteColumn;
        private ColumnHeader FavouriteDescriptionColumn;
        private Label TypeCaptionLabel;
        private Label NameCaptionLabel;
        private Label SearchInLabel;
        private Label SearchScopeLabel;
        private Label SearchForLabel;
        private Label StringValuesLabel;
        private Label MultiStringNameCaptionLabel;
        private Label KeyPathLabel;
        private Label NameLabel;
        private Label MultiStringNameLabel;
        private Panel DetailsPanel;
        /// <summary>
        /// The About controls come in three parallel sets that differ only in the suffix 176, 240
        /// or 320 on their names.
        /// </summary>
        private Panel AboutPanel176;
        private Label ValueLabel;
        private Label AboutRightsLabel176;
        private Label AboutMakerLabel176;
        private Label AboutCopyrightLabel176;
        private Panel AboutPanel240;
        private Label AboutMakerLabel240;
        private Label FooterCountLabel;
        private Label FooterSizeLabel;
        private Label AboutRightsLabel240;
        private Label AboutCopyrightLabel240;
        private TextBox ExportFileTextBox;
        private ComboBox ExportLocationComboBox;
        private Label ExportLocationLabel;
        private Label ExportFileLabel;
        private ComboBox ExportFolderComboBox;
        private Label ExportFolderLabel;
        private Panel ExportPanel;
        private Panel ImportPanel;
        private ListView RegFileList;
        private ColumnHeader ImportFileColumn;
        private ColumnHeader ImportLocationColumn;
        private Label ImportFolderLabel;
        private Panel AboutPanel;
        private Label BaseLabel;
        private Panel BinaryPanel;
        private Label BinaryNameCaptionLabel;
        private Panel GridPanel;
        private Panel GridContainer;
        private Label BinaryNameLabel;
        private TextBox BinaryNameTextBox;
        private Panel AboutPanel320;
        private Label AboutRightsLabel320;
        private Label AboutMakerLabel320;
        private Label AboutCopyrightLabel320;
        private ImageList IconList;
        private Panel OptionsPanel;
        private CheckBox ShowKeyPathCheckBox;
        private CheckBox BothPanesCheck;
        private CheckBox ShowValueHeadingsCheckBox;
        private PictureBox AboutPicture176;
        private PictureBox AboutPicture240;
        private PictureBox AboutPicture320;
        private Label AboutVersionLabel320;
        private Label AboutVersionLabel176;
        private Label AboutVersionLabel240;
        private Label PreviewSizeLabel;
        private Label ListNumericBaseLabel;
        private Label TextSizeLabel;
        private Label StringItemCaptionLabel;
        private Label SearchOptionsLabel;
        private CheckBox ContainsTextCheckBox;
        private CheckBox ExactMatchCheckBox;
        private CheckBox RegexCheckBox;
        private CheckBox DecimalCheckBox;
        private CheckBox HexCheckBox;
        private CheckBox BinaryCheckBox;
        private CheckBox ListDecimalCheckBox;
        private CheckBox ListHexCheckBox;
        private CheckBox ListBinaryCheckBox;
        private CheckBox SmallTextCheckBox;
        private CheckBox MediumTextCheckBox;
        private CheckBox LargeTextCheckBox;
        private Panel ChangeDetailsPanel;
        private Label ChangeKeyLabel;
        private Label AffectedKeyCaptionLabel;
        private Label ChangeTimeCaptionLabel;
        private Label ChangeTimestampLabel;
        private Label ChangeDetailLabel;
        private Label ChangeDetailsLabel;
        private ChangeHistoryListBox ChangeHistoryList;
        private ComboBox textSizeCombo;
        private ComboBox listBaseCombo;
        private ComboBox BaseComboBox;
        private ComboBox SearchModeComboBox;

        /// <summary>
        /// The imports bind to exports of coredll.dll, the core system library on Windows CE.
        /// GetCapture returns the handle of the window that currently holds stylus or mouse
        /// capture.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern IntPtr GetCapture();

        /// <summary>
        /// GetWindow returns the window that stands in the relation uCmd to hWnd.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern IntPtr GetWindow(IntPtr hWnd, int uCmd);

        /// <summary>
        /// The p1 parameter is the message identifier, and wParam and lParam are passed as unsigned
        /// 32-bit values. SetInputMode ignores the returned result.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern uint SendMessage(IntPtr hWnd, uint p1, uint wParam, uint lParam);

        /// <summary>
        /// Windows CE gives no direct call here for a control's window handle, so the method takes
        /// stylus capture to learn it. It then sends the mode to that window's first child. For
        /// example, a mode whose enum value is 2 goes out as message 222 with wParam 0 and lParam
        /// 2.
        /// </summary>
        public void SetInputMode(Control ctrl, InputMode mode)
        {
            // Set the capture focus in order to get the handle
            // of the input method editor window (SIPWND)
            // Note: MSDN recommends NOT using SetCapture (API)

            IntPtr hCapture;
            IntPtr hParent;

            // GetCapture reports a handle only while this control holds capture. Capture is
            // released on the next line so that stylus input does not keep going only to this
            // control.
            ctrl.Capture = true;
            hCapture = GetCapture();    // Active window handle
            ctrl.Capture = false;
            // In Win32, GetWindow command 5 is GW_CHILD, which returns the first child of the
            // given window. If hCapture were zero, this call and the send after it would have no
            // real target.
            hParent = GetWindow(hCapture, 5);    // Child window

            // Set the text input mode - Direct UI communication
            SendMessage(hParent, 222 /* VK_DBE_IMEMODE */, (uint)0, (uint)mode);

        }

        /// <summary>
        /// The key and value fields start as null, so code that reads them before a selection is
        /// made must check for null.
        /// </summary>
        private RegistryKey CurrentKey = null;
        private RegistryValue SelectedValue = null;
        private RegistryValue NewRegistryValue = null;
        private RegistryValue CurrentRegistryValue = null;
        private SearchResult CurrentSession = null;
        /// <summary>
        /// Starts as an empty string rather than null, so string comparisons against it need no
        /// null check.
        /// </summary>
        private string LastQuery = "";
        private bool IsLoading = false;
        private RegistryValue DraftRegistryValue = null;
        private RegistryValue CopiedValue = null;
        private RegistryKey CopiedKey = null;
        private MenuItem KeysPasteMenuItem = null;
        private MenuItem ValuesPasteMenuItem = null;
        private MenuItem SaveMenuItem = null;
        private MenuItem SaveAsMenuItem = null;
        private MenuItem CloseMenuItem = null;
        private MenuItem ExitMenuItem = null;
        private MenuItem UndoMenuItem = null;
        private MenuItem TreePasteMenuItem = null;
        private MenuItem CutMenuItem = null;
        private MenuItem CopyMenuItem = null;
        private MenuItem PasteMenuItem = null;
        private MenuItem DeleteMenuItem = null;
        private MenuItem KeysUndoMenuItem = null;
        private MenuItem KeysRedoMenuItem = null;
        private MenuItem ValuesUndoMenuItem = null;
        private MenuItem ValuesRedoMenuItem = null;
        private MenuItem HelpMenuItem = null;
        private MenuItem AboutMenuItem = null;
        private MenuItem TreeUndoMenuItem = null;
        private MenuItem TreeRedoMenuItem = null;
        /// <summary>
        /// Starts false, so a freshly opened form counts as unchanged.
        /// </summary>
        private bool IsDirty = false;
        private SearchResult LastSearchResult = null;
        private bool IsFindAll = false;
        private RegistryKey DefaultEntry = null;
        private MenuItem PageUpItem = null;
        private MenuItem PageDownItem = null;
        private MenuItem DeleteItem = null;
        private MenuItem SelectedBytesItem = null;
        private MenuItem SelectedCharsItem = null;
        private MenuItem ByteEditItem = null;
        private MenuItem CharEditItem = null;
        private MenuItem ByteEditMenuItem = null;
        private MenuItem CharEditMenuItem = null;
        private MenuItem StatusMenuItem = null;
        private MenuItem KeysFavouritesMenuItem = null;
        private MenuItem ValuesFavouritesMenuItem = null;
        private ChangeTracker Tracker = null;
        private bool UndoEnabled = false;
        private bool RedoEnabled = false;
        private bool GridBuilt = false;
        private bool IsFiltered = false;
        private MenuItem HideUndoRedoMenuItem = null;
        /// <summary>
        /// Settings are created with the form, so they exist before InitializeComponent runs in the
        /// constructor.
        /// </summary>
        private AppSettings Settings = new AppSettings();
        private RegistryKey[] SearchRoots = null;
        /// <summary>
        /// The Hashtable fields are non-generic, so keys and values are stored as object and must
        /// be cast when read. They are created empty with the form.
        /// </summary>
        private Hashtable ItemCache = new Hashtable();
        private int SelectedIndex = 0;
        private MenuItem RecentMenuItem = null;
        private MenuItem PreviousResultsMenuItem = null;
        private Hashtable KeyMap = new Hashtable();
        private Hashtable NameMap = new Hashtable();
        private Hashtable ValueMap = new Hashtable();
        private Hashtable TypeMap = new Hashtable();
        /// <summary>
        /// Both context menus are created empty, and menu items must be added to their MenuItems
        /// before they show anything.
        /// </summary>
        private ContextMenu ListContextMenu = new ContextMenu();
        private ContextMenu TreeContextMenu = new ContextMenu();
        private ViewMode ActiveMode;
        /// <summary>
        /// The non-generic Stack hands back entries last-in, first-out, so the most recent pushed
        /// change is the first one popped. Popped entries need a cast back to their type.
        /// </summary>
        private Stack UndoStack = new Stack();
        /// <summary>
        /// Both counters start at zero, matching the empty UndoStack.
        /// </summary>
        private int UndoCount = 0;
        private int RedoCount = 0;
        /// <summary>
        /// These three lists start empty and hold object references, so elements must be cast back
        /// to their control type when read.
        /// </summary>
        private ArrayList AddressBoxes = new ArrayList();
        private ArrayList HexByteBoxes = new ArrayList();
        private ArrayList CharByteBoxes = new ArrayList();
        private int ScrollOffset = 0;
        /// <summary>
        /// Stays null until a byte buffer is assigned, so code that indexes it must check for null
        /// first.
        /// </summary>
        private byte[] Data = null;
        private int CursorIndex = 0;
        private VScrollBar ResultScrollBar = null;
        private string selectedText = "";
        private string CurrentValue = "";
        private int OriginalOffset = 0;
        /// <summary>
        /// Defaults to four columns.
        /// </summary>
        private int ColumnCount = 4;
        private ITextEditor ActiveEditor = null;
        /// <summary>
        /// System.Threading.Timer callbacks run on thread-pool threads. Any callback from these
        /// timers that touches a control must marshal to the UI thread through Control.Invoke.
        /// </summary>
        private System.Threading.Timer AutoSaveTimer = null;
        private System.Threading.Timer RefreshTimer = null;
        private string StatusText = "";
        private bool IsBusy = false;
        /// <summary>
        /// Starts true, so auto-save is on unless something turns it off.
        /// </summary>
        private bool AutoSaveEnabled = true;

        /// <summary>
        /// InitializeComponent must run before any control field is used, because it creates and
        /// arranges those controls.
        /// </summary>
        public MainForm()
		{
			//
			// Windows Form 设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Form.Dispose disposes the child controls when disposing is true. Nothing here
			// releases the timers or other fields separately.
			base.Dispose( disposing );
		}

	}
}
