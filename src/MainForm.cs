/*
 * Drives the main window of a media search tool: a URL database grid, a search tree, a list of
 * processed URLs and a preview pane, in either a local file-system mode or a web mode. A search is
 * run by an Automator from Automator.GetAutomator. StopStart creates and starts it; the next call
 * stops it, shows a finishing dialog, disposes it and clears the static Utils callbacks. Worker
 * threads report back through public methods such as SetProcessedCount, SetLastURL,
 * AddUrlToTreeView and the Progess callbacks, most of which marshal themselves onto the UI thread.
 * An ImageManager holds the found media and per-URL status and fills the list view and image
 * panel. Command-line arguments can pick the mode and a save target, start the search, and save
 * and close when it ends.
 */
namespace Spider {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Drawing.Imaging;
	using System.Threading ;
	using System.Collections ;
	using System.Windows.Forms ;
	using System.IO ;
	using System.Reflection ;

	public partial class MainForm: Form {
		private Container components;
		/// <summary>
		/// Watchdog for web searches; StopStart sets its interval to MaxUrlTime ms, and its tick
		/// handler counts stalled intervals in the TimeOutTicks panel.
		/// </summary>
		public System.Windows.Forms.Timer timerInterval;
		/// <summary>
		/// Raises Elapsed on this form's thread because SynchronizingObject is the form; its
		/// handler refreshes the processed-URL list and re-registers the static progress callbacks.
		/// </summary>
		public System.Timers.Timer timerUrl;
		private MainMenu mainMenu1;
		public StatusBar statusBar1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private MenuItem mnu_Search;
		private MenuItem menuItem5;
		private MenuItem mnu_Quit;
		private MenuItem mnu_Settings;
		/// <summary>
		/// The active search engine, or null when none is set up; created lazily by StopStart or
		/// AddToTree, and disposed and nulled when a search stops or the app quits.
		/// </summary>
		private Automator m_Auto;
		/// <summary>
		/// Its text doubles as the timeout counter: timer1_Tick parses it, adds one per stalled
		/// interval and ends the current URL when it reads 2; ClearOutput resets it to 0.
		/// </summary>
		public StatusBarPanel TimeOutTicks;
		private ToolBar toolbarMain;
		private ToolBarButton toolBarbtnViewAll;
		private MenuItem mnu_Content;
		private MenuItem mnu_About;
		/// <summary>
		/// Supplies the SpiderSettings instance shared by the image manager and every settings
		/// dialog for the whole session.
		/// </summary>
		private AppStarter m_AppStart;
		public StatusBarPanel processedURLs;
		private StatusBarPanel statusBarPanel1;
		private StatusBarPanel statusBarPanel2;
		private StatusBarPanel statusBarPanel3;
		private StatusBarPanel elapsed;
		private Label lblURL;
		private SpiderSettings m_SpSettings;
		private Hashtable m_TreeTable;
		private ImageList imageList1;
		/// <summary>
		/// Node highlighted as the URL in progress; SelectProcessedNode restores its colour and
		/// icon before highlighting the next one.
		/// </summary>
		private TreeNode m_PreviousNode;
		private Thread m_PrimaryThread;
		/// <summary>
		/// DateTime ticks of the last progress report; timer1_Tick measures silence from it, and
		/// SetProcessedCount and ProgessStepDown reset it.
		/// </summary>
		private long m_lLastUrlTicks;
		private ContextMenu TreeViewMenu;
		private MenuItem mnuRemove;
		private MenuItem mnuStop;
		private MenuItem mnuInfo;
		private StatusBarPanel pnlURL;
		/// <summary>
		/// Holds found media and per-URL status; it fills listViewUrl and imgpanel and reports
		/// progress through the static callbacks set in the constructor.
		/// </summary>
		private ImageManager m_pImageManager;
		private ListView listViewUrl;
		private ColumnHeader columnUrl;
		private ColumnHeader columnImageFound;
		private ColumnHeader columnKeyWord1;
		private ColumnHeader columnKeyWord2;
		private ColumnHeader columnKeyWord3;
		public TextBox textOutput;
		private TreeView treeView1 ;
		private PictureBoxPlus picbox;
		public ImagePanel imgpanel;
		/// <summary>
		/// Image panel scroll offset saved when a picture is enlarged, stored with its sign flipped
		/// so RestoreControls can set it back directly.
		/// </summary>
		private Point ptPanelAutoScroll;
		private Panel TopPanel;
		private Panel panel1;
		private Splitter splitter4;
		private Panel pnlImageContainer;
		private Label lblImagePanel;
		private Label lblLoading;
		private Panel pnlImageButtons;
		private ToolBar PictureToolBar;
		private ImageList imageListShow;
		private ToolBarButton btnPicSlidesHow;
		private ToolBarButton btnPicPrevious;
		private ToolBarButton btnPicNext;
		private ToolBarButton btnPicPreview;
		private ToolBarButton btnPicDelete;
		private ToolBarButton btnPicViewAll;
		public Button btnGo;
		public TextBox textUrl;
		/// <summary>
		/// Thumbnail control last clicked in the image panel; its Tag holds the media file path.
		/// </summary>
		private System.Windows.Forms.Control cntlClicked;
		private CustMediaPlayer MediaPlayer;
		private MenuItem mnuKeyWord;
		/// <summary>
		/// Scroll offset saved by ChangeVideoControl and restored by RestoreControlsFromVideo.
		/// </summary>
		private Point m_AutoScrollPosition;
		private Splitter splitter5;
		private Panel panelmiddle;
		private DnDDataGrid GridURL;
		/// <summary>
		/// Created lazily by Function_Web_Search the first time web mode is chosen; null until
		/// then.
		/// </summary>
		private URLDB m_URLDB;
		private GroupBox groupBox1;
		private Panel panelDB;
		private ContextMenu DBGridMenu;
		private MenuItem menuDBDelete;
		private MenuItem menuWebUpdate;
		private MenuItem menuDBFilter;
		private MenuItem menuAddDB;
		private Label lbURLDB;
		private CheckBox chckURLFound;
		private Label lblUrlProcessed;
		private Label lblSaveMedia;
		private Panel panelTree;
		private Splitter splitter1;
		private Splitter splitter2;
		private Label lblTree;
		private Button btnStop;
		private ImageList imageListMain;
		private MenuItem mnuSave;
		private MenuItem menuItem4;
		private MenuItem mnuDBFilter;
		private MenuItem mnuDBAdd;
		private MenuItem mnuDBDelete;
		private MenuItem mnuDBUpdate;
		private ToolBarButton toolBarBtnDel;
		private ToolBarButton toolBarBtnProp;
		private ToolBarButton toolBarBtnSave;
		private ToolBarButton toolBarBtnFilter;
		private ToolBarButton toolBarButton1;
		private ToolBarButton toolBarBtnWebUpdate;
		private ToolBarButton toolBarBtnKeyWord;
		private ToolBarButton toolBarButton2;
		/// <summary>
		/// Set on mouse-down when list rows are already selected, so the next mouse move starts a
		/// drag; cleared after that move and on mouse-up.
		/// </summary>
		private bool m_blistViewHasSelectedURL = false;
		/// <summary>
		/// Set after the first activation has laid out the panels; afterwards panelmiddleSize
		/// repositions the middle panel only when a splitter moved.
		/// </summary>
		private bool m_bFirstTimeActivated = false;
		/// <summary>
		/// Reused key-to-URL table handed to the automator by AddToTree; keys are 0, 1, 2 in
		/// selection order.
		/// </summary>
		private Hashtable m_TempHT;
		private StatusBarPanel pnllblFound;
		private StatusBarPanel pnlFound;
		private Button btn_AddToTree;
		private Button btn_AddToView;
		private PictureBox pictureBox1;
		private Button btnViewAll;
		/// <summary>
		/// True after a search has been stopped; the next AddToTree then clears the old tree before
		/// queuing URLs.
		/// </summary>
		private bool m_bHasBeenProcessed;
		private Button btn_ViewRemove;
		/// <summary>
		/// False until a save succeeds; while false and the list has rows, StopStart offers to save
		/// before a new search.
		/// </summary>
		private bool m_bSaved;
		private Button btn_ImagePath;
		private ImageList imageListFolder;
		private ProgressBar progressBar1;
		private StatusBarPanel pnlProgess;
		private MenuItem menuDBPreview;
		private System.Windows.Forms.ComboBox cboSearchType;
		private MenuItem mnu_Proxy;
		private Label lblSearch;
		private ColumnHeader columnVideoFound;
		private ColumnHeader columnAudioFound;
		private MenuItem menuRegister;
		private MenuItem menuAutoSet;
		private AutomatorType m_AutoType;
		private ToolTip toolTip1;
		/// <summary>
		/// Save target taken from the command line, a zip path or an existing folder; empty means
		/// auto-save uses DestOutputPath.
		/// </summary>
		private string m_sAutoSavePath = "";
		/// <summary>
		/// Guards cboSearchType_SelectedIndexChanged, so setting the combo text inside Local_Search
		/// or Web_Search does not call them again.
		/// </summary>
		private bool bChangingAutomatorType = false;
		/// <summary>
		/// True when command-line arguments set up a search; StopStart then applies the auto-save
		/// and auto-close settings once and resets it.
		/// </summary>
		private bool m_bAutomation;
		/* The constructor only takes the necessary arguments for full automation, check the doc for that */
		public MainForm(string[] args) {
			m_bAutomation = false;
			Cursor = Cursors.AppStarting;
			// AppStarter is built with this form and yields the settings object used for the rest
			// of the session.
			m_AppStart = new AppStarter(this);
			m_SpSettings = m_AppStart.SpiderSettings;
			m_SpSettings.StartupPath = Application.StartupPath;
			InitializeComponent();

			ResumeLayout( /*performLayout:*/ true);
			// The URL grid is built in code; it needs panelDB and DBGridMenu, so it must run after
			// InitializeComponent.
			AddGrid();
			ResumeLayout(false);
			
			m_Auto = null;
			// In a trial build the title shows the days left; at zero or below, the form disposes
			// itself and the constructor returns before any further setup.
			if(APPCONSTANTS.bTrialVersion) {
				this.Text = this.Text + " - Trial Version (" + APPCONSTANTS.iTrialDayLeft.ToString() + " day(s) remaining)";
				if(APPCONSTANTS.iTrialDayLeft <= 0) {
					MessageBox.Show("The trial period of All Media Extractor is over.", "Trial Version", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					Dispose();
					return;
				}
			}

			m_TreeTable = new Hashtable();
			m_PreviousNode = null;
			// Names the constructing thread, the UI thread that the InvokeRequired checks in the
			// callback methods marshal back to.
			m_PrimaryThread = Thread.CurrentThread;
			m_PrimaryThread.Name = "Principal";
			m_pImageManager = new ImageManager(m_SpSettings);
			// Static callbacks, so progress reported by the image manager drives this form's
			// progress bar.
			ImageManager.m_ProgInit = new Utilities.fProgInit(ProgessInit);
			ImageManager.m_ProgStep = new Utilities.fProgStep(ProgessStep);
			ImageManager.m_ProgFinish = new Utilities.fProgFinish(ProgessFinish);
			// Picture box, image panel and media player all dock Fill in pnlImageContainer; only
			// one is shown at a time, switched by ChangeControls, ChangeVideoControl and the two
			// Restore methods.
			picbox = new PictureBoxPlus();
			picbox.Parent = pnlImageContainer;
			picbox.Visible = false;
			picbox.Dock = DockStyle.Fill;
			picbox.SizeMode = PictureBoxSizeMode.Zoom ;
			picbox.NoDistort = true;
			picbox.Click += new EventHandler(PictureBoxClick);
			imgpanel = new ImagePanel();
			imgpanel.Parent = pnlImageContainer;
			imgpanel.Dock = DockStyle.Fill;
			imgpanel.ImageClicked += new EventHandler(ImagePanelOnImageClicked);
			// The image panel, player, panel1 and the container all accept the same drag, a text
			// payload of FromUrlView started from the list view.
			imgpanel.DragEnter +=new DragEventHandler(View_DragEnter);
			imgpanel.DragDrop +=new DragEventHandler(View_DragDrop);
			imgpanel.DragOver +=new DragEventHandler(View_DragOver);
			MediaPlayer = new CustMediaPlayer();
			MediaPlayer.Parent = pnlImageContainer;
			MediaPlayer.Visible = false;
			MediaPlayer.Dock = DockStyle.Fill;
			MediaPlayer.MouseDown += new MouseEventHandler(MediaPlayer_MouseDown);
			MediaPlayer.DragEnter +=new DragEventHandler(View_DragEnter);
			MediaPlayer.DragDrop +=new DragEventHandler(View_DragDrop);
			MediaPlayer.DragOver +=new DragEventHandler(View_DragOver);
			panel1.DragEnter+=new DragEventHandler(View_DragEnter);
			panel1.DragDrop+=new DragEventHandler(View_DragDrop);
			panel1.DragOver+=new DragEventHandler(View_DragOver);
			pnlImageContainer.DragDrop+=new DragEventHandler(View_DragDrop);
			pnlImageContainer.DragOver+=new DragEventHandler(View_DragOver);
			pnlImageContainer.DragEnter+=new DragEventHandler(View_DragEnter);
			m_TempHT = new Hashtable();
			m_bHasBeenProcessed = false;
			m_bSaved = false;
			// Saving and the preview, slideshow and delete buttons stay disabled until a search
			// has been stopped.
			mnuSave.Enabled = false;
			toolBarBtnSave.Enabled = false;
			DisplayDelSlideButtons(false);
			Cursor = Cursors.Arrow;
			
			// Sets the process-wide default web proxy when a proxy server is configured; any
			// exception is swallowed and the default proxy stays.
			try {
				if(m_SpSettings.ProxyServer != "") {
					System.Net.GlobalProxySelection.Select = new System.Net.WebProxy(m_SpSettings.ProxyServer, m_SpSettings.ProxyPort);
				}
			}
			catch {
			}

			//  Creating the registry commands for explorer and importing those
			SpiderSettings.CreateMediaExtratorRegCommands(Application.ExecutablePath, "All Media Extractor");
			
			// Without usable arguments the form opens in local mode; otherwise SetUpArgs has
			// already chosen the mode and filled the address, and the search starts at once only
			// if AutoStart is set.
			if(SetUpArgs(args) == false)
				Local_Search();
			else {				
				m_bAutomation = true;
				if(args.Length > 0 && m_SpSettings.AutoStart)
					StopStart();				
			}	
		}	

		//parses the argument list to start the appropriate service		
		private bool SetUpArgs(string[] args) {
			// Accepts "Local <path> [saveTarget]" or "Web <url> [saveTarget]". Returns true only
			// when the mode was switched and the address filled, e.g. Web with a URL and a zip
			// path fills the address, enters web mode and records the zip path as the save target.
			if(args.Length > 0) {
				if( args[0] == "Local" && args.Length > 1) {
					// A local path that does not exist quits the app when AutoClose is set,
					// otherwise falls through to return false.
					if(Directory.Exists(args[1]) || File.Exists(args[1])) {
						textUrl.Text = args[1];
						Local_Search();

						if(args.Length > 2)
							SetSavePath(args[2]);

						return true;
					}
					else {
						if(m_SpSettings.AutoClose)
							mnuQuit_Click(null, null);
					}
				}
				else {
					if( args[0] == "Web" && args.Length > 1) {
						try {						
							// The Uri is built only to validate the fixed-up address, so a
							// malformed one lands in the catch; the text box keeps the raw
							// argument.
							new System.Uri(Utilities.Utils.FixUrl(args[1]));
							
							textUrl.Text = args[1];
							Web_Search();

							if(args.Length > 2)
								SetSavePath(args[2]);

							return true;
						}
						catch (System.UriFormatException) {
							MessageBox.Show("Invalid URI:" + args[1], "Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							textUrl.Text = "";

							if(m_SpSettings.AutoClose)
								mnuQuit_Click(null, null);

							return false;
						}
					}
				}
			}

			return false;
		}		

		private void SetSavePath(string sPath) {

			string ext;

			// Accepts a path whose extension, as GetExtension returns it, is zip in any case, or
			// an existing directory; anything else leaves m_sAutoSavePath as it was.
			ext = SpiderSettings.GetExtension(sPath);
			if(ext != null && ext.ToLower() == "zip") {
				m_sAutoSavePath = sPath;
			}
			else {
				if(Directory.Exists(sPath))
					m_sAutoSavePath = sPath;
			}
		}
		/* Event for Image Panel on Image clicked*/
		private void ImagePanelOnImageClicked(Object obj, EventArgs ea) {
			// Shows the clicked item full size, then flips the picture toolbar: previous, next and
			// view all on, preview off.
			ChangeControls();
			//Activate button preview
			toogleImageToolbar(PictureToolBar.Buttons.IndexOf(btnPicPreview), true);
		}
		/* Event for picture box on image clicked*/
		private void PictureBoxClick(Object obj, EventArgs ea) {
			// Returns to the thumbnails and flips the toolbar back: preview on, previous, next and
			// view all off.
			toogleImageToolbar(PictureToolBar.Buttons.IndexOf(btnPicPreview), false);
			RestoreControls();			
		}
		/* Key Pressed event handler for the MainForm containing the PictureBox and the ImagePanel*/		
		protected override void OnKeyDown(KeyEventArgs kea) {

			// These keys have no effect on the PictureBox class, so we need to override them here and pass it on.
			if(kea.KeyCode == Keys.Escape)
				RestoreControls();
		}
		/*Change controls visible when back clicked*/
		private void ChangeControls() {	
			// Branches on the media type of the clicked thumbnail's Tag path: pictures go to the
			// picture box, anything else to the media player.
			cntlClicked = imgpanel.ClickedControl;	
			if(SpiderSettings.GetTypeOfMedia(cntlClicked.Tag.ToString()) == MediaType.Picture){

				// Stops and hides a player still showing an earlier video, so only the picture box
				// is visible.
				if(MediaPlayer.Visible) {
					MediaPlayer.Stop();

					MediaPlayer.Visible = false;
					MediaPlayer.Enabled = false;
				}
				
				picbox.Image = imgpanel.ClickedImage;

				// picbox.Tag keeps the file path; GetNextImage and DeleteFile read it to know
				// which picture is shown.
				picbox.Tag = cntlClicked.Tag; 
							
				// AutoScrollPosition reads back as negative offsets but is set with positive ones,
				// so negating lets RestoreControls return to the same place, e.g. a read of
				// (0,-240) is stored as (0,240).
				ptPanelAutoScroll = imgpanel.AutoScrollPosition;

				//Translate Point
				ptPanelAutoScroll.X *= -1;
				ptPanelAutoScroll.Y *= -1;

				//Hide image panel wiht pictureboxand hide
				imgpanel.Visible = false;
				imgpanel.Enabled = false;
				imgpanel.AutoScrollPosition = new Point(); //set to 0,0

				picbox.Visible = true;
				picbox.BringToFront();
			}
			else {
				ChangeVideoControl(cntlClicked.Tag.ToString());
			}

		}
		/// <summary>
		/// Saves the panel's scroll offset, hides the thumbnails and picture box, and opens
		/// FileName in the media player.
		/// </summary>
		private void ChangeVideoControl(string FileName) {
			picbox.Visible = false;
			picbox.Enabled = false;
			
			m_AutoScrollPosition = imgpanel.AutoScrollPosition;
			imgpanel.Visible = false;
			imgpanel.Enabled = false;
			imgpanel.AutoScrollPosition = new Point(); //set to 0,0

			MediaPlayer.Visible = true;
			MediaPlayer.BringToFront();
			MediaPlayer.Open(FileName);			
		}
		/// <summary>
		/// Returns from a full-size picture or video to the thumbnails, scrolled to the offset
		/// saved by ChangeControls; refocusing the last clicked thumbnail is best effort and any
		/// error is ignored.
		/// </summary>
		private void RestoreControls() {
			//unvisible media player components
			MediaPlayer.Stop();
			MediaPlayer.Visible = false;
			MediaPlayer.Enabled = false;

			//render picture box invisible
			picbox.Visible = false;
			picbox.Enabled = false;

			//Scroll back panel
			imgpanel.AutoScrollPosition = ptPanelAutoScroll;
			imgpanel.Visible = true;
			imgpanel.BringToFront();
			imgpanel.Enabled = true;
			try{
				if(cntlClicked != null)
					cntlClicked.Focus();
			}
			catch {}
		}

		/// <summary>
		/// Same return to the thumbnails as RestoreControls, but scrolled to the offset saved by
		/// ChangeVideoControl.
		/// </summary>
		private void RestoreControlsFromVideo() {
			picbox.Visible = false;
			picbox.Enabled = false;

			MediaPlayer.Stop();
			MediaPlayer.Visible = false;

			imgpanel.BringToFront();
			MediaPlayer.Enabled = false;
			imgpanel.AutoScrollPosition = m_AutoScrollPosition;
			imgpanel.Visible = true;
			imgpanel.Enabled = true;
			Refresh();
			try{
				cntlClicked.Focus();
			}
			catch {}
		}

		/// <summary>
		/// Disposes the designer components only when called through Dispose, not from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Create the Grid for the URL database
		private void AddGrid() {
			// Grid anchored on all four sides inside panelDB, with AllowDrop set and the database
			// context menu attached; BeginInit and EndInit bracket the property changes.
			GridURL = new DnDDataGrid();
			((System.ComponentModel.ISupportInitialize)(this.GridURL)).BeginInit();
			this.panelDB.Controls.Add(GridURL);
			this.GridURL.AllowDrop = true;
			this.GridURL.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.GridURL.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.GridURL.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.GridURL.CaptionBackColor = System.Drawing.Color.Goldenrod;
			this.GridURL.CaptionText = "URL Database";
			this.GridURL.ContextMenu = this.DBGridMenu;
			this.GridURL.DataMember = "";
			this.GridURL.GridLineColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.GridURL.HeaderBackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.GridURL.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.GridURL.Location = new System.Drawing.Point(32, 16);
			this.GridURL.Name = "GridURL";
			this.GridURL.Size = new System.Drawing.Size(430, 130);
			this.GridURL.TabIndex = 11;
			((System.ComponentModel.ISupportInitialize)(this.GridURL)).EndInit();
		}

		/// <summary>
		/// Designer-style layout that creates every control, wires the event handlers and docks the
		/// main toolbar, top address bar, left tree panel, middle panel and right preview panel.
		/// Both timers default to 10000 ms. Toolbar buttons have no handlers of their own:
		/// toolbarMain_ButtonClick and PictureToolBar_ButtonClick switch on each button's position
		/// in its Buttons collection, so reordering an AddRange changes what a button does.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.timerInterval = new System.Windows.Forms.Timer(this.components);
			this.timerUrl = new System.Timers.Timer();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnu_Search = new System.Windows.Forms.MenuItem();
			this.mnuSave = new System.Windows.Forms.MenuItem();
			this.mnu_Quit = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnu_Settings = new System.Windows.Forms.MenuItem();
			this.mnuKeyWord = new System.Windows.Forms.MenuItem();
			this.mnu_Proxy = new System.Windows.Forms.MenuItem();
			this.menuAutoSet = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuDBFilter = new System.Windows.Forms.MenuItem();
			this.mnuDBAdd = new System.Windows.Forms.MenuItem();
			this.mnuDBDelete = new System.Windows.Forms.MenuItem();
			this.mnuDBUpdate = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnu_Content = new System.Windows.Forms.MenuItem();
			this.mnu_About = new System.Windows.Forms.MenuItem();
			this.menuRegister = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.pnlProgess = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.TimeOutTicks = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.processedURLs = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
			this.elapsed = new System.Windows.Forms.StatusBarPanel();
			this.pnllblFound = new System.Windows.Forms.StatusBarPanel();
			this.pnlFound = new System.Windows.Forms.StatusBarPanel();
			this.pnlURL = new System.Windows.Forms.StatusBarPanel();
			this.toolbarMain = new System.Windows.Forms.ToolBar();
			this.toolBarBtnSave = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarBtnKeyWord = new System.Windows.Forms.ToolBarButton();
			this.toolBarBtnProp = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarbtnViewAll = new System.Windows.Forms.ToolBarButton();
			this.toolBarBtnDel = new System.Windows.Forms.ToolBarButton();
			this.toolBarBtnFilter = new System.Windows.Forms.ToolBarButton();
			this.toolBarBtnWebUpdate = new System.Windows.Forms.ToolBarButton();
			this.imageListMain = new System.Windows.Forms.ImageList(this.components);
			this.TopPanel = new System.Windows.Forms.Panel();
			this.lblSearch = new System.Windows.Forms.Label();
			this.cboSearchType = new System.Windows.Forms.ComboBox();
			this.btn_ImagePath = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.textUrl = new System.Windows.Forms.TextBox();
			this.lblURL = new System.Windows.Forms.Label();
			this.btnGo = new System.Windows.Forms.Button();
			this.btnViewAll = new System.Windows.Forms.Button();
			this.TreeViewMenu = new System.Windows.Forms.ContextMenu();
			this.mnuRemove = new System.Windows.Forms.MenuItem();
			this.mnuStop = new System.Windows.Forms.MenuItem();
			this.mnuInfo = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.listViewUrl = new System.Windows.Forms.ListView();
			this.columnUrl = new System.Windows.Forms.ColumnHeader();
			this.columnImageFound = new System.Windows.Forms.ColumnHeader();
			this.columnVideoFound = new System.Windows.Forms.ColumnHeader();
			this.columnAudioFound = new System.Windows.Forms.ColumnHeader();
			this.columnKeyWord1 = new System.Windows.Forms.ColumnHeader();
			this.columnKeyWord2 = new System.Windows.Forms.ColumnHeader();
			this.columnKeyWord3 = new System.Windows.Forms.ColumnHeader();
			this.textOutput = new System.Windows.Forms.TextBox();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblImagePanel = new System.Windows.Forms.Label();
			this.lblLoading = new System.Windows.Forms.Label();
			this.pnlImageButtons = new System.Windows.Forms.Panel();
			this.PictureToolBar = new System.Windows.Forms.ToolBar();
			this.btnPicSlidesHow = new System.Windows.Forms.ToolBarButton();
			this.btnPicPrevious = new System.Windows.Forms.ToolBarButton();
			this.btnPicNext = new System.Windows.Forms.ToolBarButton();
			this.btnPicPreview = new System.Windows.Forms.ToolBarButton();
			this.btnPicViewAll = new System.Windows.Forms.ToolBarButton();
			this.btnPicDelete = new System.Windows.Forms.ToolBarButton();
			this.imageListShow = new System.Windows.Forms.ImageList(this.components);
			this.pnlImageContainer = new System.Windows.Forms.Panel();
			this.splitter4 = new System.Windows.Forms.Splitter();
			this.panelmiddle = new System.Windows.Forms.Panel();
			this.btn_AddToView = new System.Windows.Forms.Button();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panelDB = new System.Windows.Forms.Panel();
			this.lbURLDB = new System.Windows.Forms.Label();
			this.btn_AddToTree = new System.Windows.Forms.Button();
			this.lblSaveMedia = new System.Windows.Forms.Label();
			this.lblUrlProcessed = new System.Windows.Forms.Label();
			this.splitter5 = new System.Windows.Forms.Splitter();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btn_ViewRemove = new System.Windows.Forms.Button();
			this.chckURLFound = new System.Windows.Forms.CheckBox();
			this.DBGridMenu = new System.Windows.Forms.ContextMenu();
			this.menuDBFilter = new System.Windows.Forms.MenuItem();
			this.menuAddDB = new System.Windows.Forms.MenuItem();
			this.menuDBDelete = new System.Windows.Forms.MenuItem();
			this.menuWebUpdate = new System.Windows.Forms.MenuItem();
			this.menuDBPreview = new System.Windows.Forms.MenuItem();
			this.panelTree = new System.Windows.Forms.Panel();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblTree = new System.Windows.Forms.Label();
			this.btnStop = new System.Windows.Forms.Button();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.imageListFolder = new System.Windows.Forms.ImageList(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.timerUrl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlProgess)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TimeOutTicks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.processedURLs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.elapsed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnllblFound)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlFound)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlURL)).BeginInit();
			this.TopPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlImageButtons.SuspendLayout();
			this.panelmiddle.SuspendLayout();
			this.panelDB.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panelTree.SuspendLayout();
			this.SuspendLayout();
			// 
			// timerInterval
			// 
			this.timerInterval.Interval = 10000;
			this.timerInterval.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timerUrl
			// 
			this.timerUrl.Interval = 10000;
			this.timerUrl.SynchronizingObject = this;
			this.timerUrl.Elapsed += new System.Timers.ElapsedEventHandler(this.timerUrl_Elapsed);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem2,
																					  this.menuItem4,
																					  this.menuItem5});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnu_Search,
																					  this.mnuSave,
																					  this.mnu_Quit});
			this.menuItem1.Text = "&File";
			// 
			// mnu_Search
			// 
			this.mnu_Search.Index = 0;
			this.mnu_Search.Text = "&Start Search";
			this.mnu_Search.Click += new System.EventHandler(this.mnu_Search_Click);
			// 
			// mnuSave
			// 
			this.mnuSave.Index = 1;
			this.mnuSave.Text = "&Save";
			this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// mnu_Quit
			// 
			this.mnu_Quit.Index = 2;
			this.mnu_Quit.Text = "&Quit";
			this.mnu_Quit.Click += new System.EventHandler(this.mnuQuit_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnu_Settings,
																					  this.mnuKeyWord,
																					  this.mnu_Proxy,
																					  this.menuAutoSet});
			this.menuItem2.Text = "&Tools";
			// 
			// mnu_Settings
			// 
			this.mnu_Settings.Index = 0;
			this.mnu_Settings.Text = "&Settings";
			this.mnu_Settings.Click += new System.EventHandler(this.mnu_Settings_Click);
			// 
			// mnuKeyWord
			// 
			this.mnuKeyWord.Index = 1;
			this.mnuKeyWord.Text = "&Key-words";
			this.mnuKeyWord.Click += new System.EventHandler(this.mnuKeyWord_Click);
			// 
			// mnu_Proxy
			// 
			this.mnu_Proxy.Index = 2;
			this.mnu_Proxy.Text = "&Proxy Settings";
			this.mnu_Proxy.Click += new System.EventHandler(this.mnu_Proxy_Click);
			// 
			// menuAutoSet
			// 
			this.menuAutoSet.Index = 3;
			this.menuAutoSet.Text = "&Automation Settings";
			this.menuAutoSet.Click += new System.EventHandler(this.menuAutoSet_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuDBFilter,
																					  this.mnuDBAdd,
																					  this.mnuDBDelete,
																					  this.mnuDBUpdate});
			this.menuItem4.Text = "&URL Database";
			// 
			// mnuDBFilter
			// 
			this.mnuDBFilter.Index = 0;
			this.mnuDBFilter.Text = "&Filter";
			this.mnuDBFilter.Click += new System.EventHandler(this.mnuDBFilter_Click);
			// 
			// mnuDBAdd
			// 
			this.mnuDBAdd.Index = 1;
			this.mnuDBAdd.Text = "&Add New URL";
			this.mnuDBAdd.Click += new System.EventHandler(this.mnuDBAdd_Click);
			// 
			// mnuDBDelete
			// 
			this.mnuDBDelete.Index = 2;
			this.mnuDBDelete.Text = "&Delete";
			this.mnuDBDelete.Click += new System.EventHandler(this.mnuDBDelete_Click);
			// 
			// mnuDBUpdate
			// 
			this.mnuDBUpdate.Index = 3;
			this.mnuDBUpdate.Text = "&Web Update";
			this.mnuDBUpdate.Click += new System.EventHandler(this.mnuDBUpdate_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnu_Content,
																					  this.mnu_About,
																					  this.menuRegister});
			this.menuItem5.Text = "&Help";
			// 
			// mnu_Content
			// 
			this.mnu_Content.Index = 0;
			this.mnu_Content.Text = "&Content";
			this.mnu_Content.Click += new System.EventHandler(this.mnu_Content_Click);
			// 
			// mnu_About
			// 
			this.mnu_About.Index = 1;
			this.mnu_About.Text = "&About NetSpider";
			this.mnu_About.Click += new System.EventHandler(this.mnu_About_Click);
			// 
			// menuRegister
			// 
			this.menuRegister.Index = 2;
			this.menuRegister.Text = "&Register Product";
			this.menuRegister.Click += new System.EventHandler(this.menuRegister_Click);
			// 
			// statusBar1
			// 
			this.statusBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.statusBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.statusBar1.Location = new System.Drawing.Point(0, 461);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.pnlProgess,
																						  this.statusBarPanel1,
																						  this.TimeOutTicks,
																						  this.statusBarPanel2,
																						  this.processedURLs,
																						  this.statusBarPanel3,
																						  this.elapsed,
																						  this.pnllblFound,
																						  this.pnlFound,
																						  this.pnlURL});
			this.statusBar1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(848, 16);
			this.statusBar1.TabIndex = 3;
			this.statusBar1.TabStop = true;
			this.statusBar1.Text = "Spider status";
			this.toolTip1.SetToolTip(this.statusBar1, "Status");
			// 
			// pnlProgess
			// 
			this.pnlProgess.MinWidth = 0;
			this.pnlProgess.Text = "statusBarPanel4";
			this.pnlProgess.Width = 0;
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanel1.Text = "Timeout Ticks:";
			// 
			// TimeOutTicks
			// 
			this.TimeOutTicks.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.TimeOutTicks.Text = "0";
			this.TimeOutTicks.Width = 20;
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanel2.Text = "Processed Urls:";
			// 
			// processedURLs
			// 
			this.processedURLs.Text = "0";
			this.processedURLs.Width = 30;
			// 
			// statusBarPanel3
			// 
			this.statusBarPanel3.Text = "Elapsed Time:";
			// 
			// elapsed
			// 
			this.elapsed.Text = "0";
			this.elapsed.Width = 60;
			// 
			// pnllblFound
			// 
			this.pnllblFound.Text = "Total Media Found:";
			// 
			// pnlFound
			// 
			this.pnlFound.Text = "0";
			this.pnlFound.Width = 30;
			// 
			// pnlURL
			// 
			this.pnlURL.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.pnlURL.MinWidth = 150;
			this.pnlURL.Width = 292;
			// 
			// toolbarMain
			// 
			this.toolbarMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolbarMain.AutoSize = false;
			this.toolbarMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.toolbarMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.toolBarBtnSave,
																						   this.toolBarButton2,
																						   this.toolBarBtnKeyWord,
																						   this.toolBarBtnProp,
																						   this.toolBarButton1,
																						   this.toolBarbtnViewAll,
																						   this.toolBarBtnDel,
																						   this.toolBarBtnFilter,
																						   this.toolBarBtnWebUpdate});
			this.toolbarMain.ButtonSize = new System.Drawing.Size(24, 24);
			this.toolbarMain.Divider = false;
			this.toolbarMain.DropDownArrows = true;
			this.toolbarMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.toolbarMain.ImageList = this.imageListMain;
			this.toolbarMain.Location = new System.Drawing.Point(0, 0);
			this.toolbarMain.Name = "toolbarMain";
			this.toolbarMain.ShowToolTips = true;
			this.toolbarMain.Size = new System.Drawing.Size(848, 48);
			this.toolbarMain.TabIndex = 1;
			this.toolbarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbarMain_ButtonClick);
			// 
			// toolBarBtnSave
			// 
			this.toolBarBtnSave.ImageIndex = 8;
			this.toolBarBtnSave.ToolTipText = "Save Medias and URL Infos";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarBtnKeyWord
			// 
			this.toolBarBtnKeyWord.ImageIndex = 4;
			this.toolBarBtnKeyWord.ToolTipText = "Manage Key-Words";
			// 
			// toolBarBtnProp
			// 
			this.toolBarBtnProp.ImageIndex = 6;
			this.toolBarBtnProp.ToolTipText = "Search Properties";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarbtnViewAll
			// 
			this.toolBarbtnViewAll.ImageIndex = 0;
			this.toolBarbtnViewAll.ToolTipText = "Add URL to Database";
			// 
			// toolBarBtnDel
			// 
			this.toolBarBtnDel.ImageIndex = 1;
			this.toolBarBtnDel.ToolTipText = "Delete Database entry";
			// 
			// toolBarBtnFilter
			// 
			this.toolBarBtnFilter.ImageIndex = 3;
			this.toolBarBtnFilter.ToolTipText = "Filter Database Infos";
			// 
			// toolBarBtnWebUpdate
			// 
			this.toolBarBtnWebUpdate.ImageIndex = 2;
			this.toolBarBtnWebUpdate.ToolTipText = "Update database from Web";
			// 
			// imageListMain
			// 
			this.imageListMain.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListMain.ImageSize = new System.Drawing.Size(40, 40);
			this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
			this.imageListMain.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// TopPanel
			// 
			this.TopPanel.BackColor = System.Drawing.Color.Khaki;
			this.TopPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TopPanel.BackgroundImage")));
			this.TopPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TopPanel.Controls.Add(this.lblSearch);
			this.TopPanel.Controls.Add(this.cboSearchType);
			this.TopPanel.Controls.Add(this.btn_ImagePath);
			this.TopPanel.Controls.Add(this.pictureBox1);
			this.TopPanel.Controls.Add(this.textUrl);
			this.TopPanel.Controls.Add(this.lblURL);
			this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopPanel.Location = new System.Drawing.Point(0, 48);
			this.TopPanel.Name = "TopPanel";
			this.TopPanel.Size = new System.Drawing.Size(848, 25);
			this.TopPanel.TabIndex = 0;
			// 
			// lblSearch
			// 
			this.lblSearch.BackColor = System.Drawing.Color.Transparent;
			this.lblSearch.Location = new System.Drawing.Point(0, 5);
			this.lblSearch.Name = "lblSearch";
			this.lblSearch.Size = new System.Drawing.Size(72, 26);
			this.lblSearch.TabIndex = 2;
			this.lblSearch.Text = "Search &Type:";
			// 
			// cboSearchType
			// 
			this.cboSearchType.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.cboSearchType.DisplayMember = "Computer Search";
			this.cboSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSearchType.Items.AddRange(new object[] {
															   "Computer Search",
															   "Web Search"});
			this.cboSearchType.Location = new System.Drawing.Point(72, 1);
			this.cboSearchType.MaxDropDownItems = 2;
			this.cboSearchType.Name = "cboSearchType";
			this.cboSearchType.Size = new System.Drawing.Size(120, 21);
			this.cboSearchType.TabIndex = 3;
			this.toolTip1.SetToolTip(this.cboSearchType, "Select the type of search");
			this.cboSearchType.SelectedIndexChanged += new System.EventHandler(this.cboSearchType_SelectedIndexChanged);
			// 
			// btn_ImagePath
			// 
			this.btn_ImagePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_ImagePath.BackColor = System.Drawing.Color.Gainsboro;
			this.btn_ImagePath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_ImagePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.btn_ImagePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btn_ImagePath.Location = new System.Drawing.Point(700, 1);
			this.btn_ImagePath.Name = "btn_ImagePath";
			this.btn_ImagePath.Size = new System.Drawing.Size(24, 20);
			this.btn_ImagePath.TabIndex = 6;
			this.btn_ImagePath.Text = "...";
			this.btn_ImagePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.btn_ImagePath, "Browse and settings");
			this.btn_ImagePath.Click += new System.EventHandler(this.btn_ImagePath_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(734, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(112, 25);
			this.pictureBox1.TabIndex = 15;
			this.pictureBox1.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox1, "http://www.prirador.com");
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// textUrl
			// 
			this.textUrl.Anchor = (((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top));
			this.textUrl.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.textUrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textUrl.Location = new System.Drawing.Point(248, 1);
			this.textUrl.Name = "textUrl";
			this.textUrl.Size = new System.Drawing.Size(450, 20);
			this.textUrl.TabIndex = 5;
			this.textUrl.Text = "";
			this.toolTip1.SetToolTip(this.textUrl, "Enter Path for Computer Search or URL for Web Search");
			// 
			// lblURL
			// 
			this.lblURL.BackColor = System.Drawing.Color.Transparent;
			this.lblURL.Location = new System.Drawing.Point(200, 5);
			this.lblURL.Name = "lblURL";
			this.lblURL.Size = new System.Drawing.Size(56, 26);
			this.lblURL.TabIndex = 4;
			this.lblURL.Text = "&Address:";
			// 
			// btnGo
			// 
			this.btnGo.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.btnGo.BackColor = System.Drawing.Color.Khaki;
			this.btnGo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnGo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnGo.ForeColor = System.Drawing.Color.Green;
			this.btnGo.Location = new System.Drawing.Point(80, 24);
			this.btnGo.Name = "btnGo";
			this.btnGo.Size = new System.Drawing.Size(48, 24);
			this.btnGo.TabIndex = 7;
			this.btnGo.Text = "&Start";
			this.toolTip1.SetToolTip(this.btnGo, "Start Search");
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// btnViewAll
			// 
			this.btnViewAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnViewAll.BackColor = System.Drawing.Color.Khaki;
			this.btnViewAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnViewAll.Location = new System.Drawing.Point(384, 10);
			this.btnViewAll.Name = "btnViewAll";
			this.btnViewAll.Size = new System.Drawing.Size(64, 24);
			this.btnViewAll.TabIndex = 14;
			this.btnViewAll.Text = "&View All";
			this.toolTip1.SetToolTip(this.btnViewAll, "View all media found");
			this.btnViewAll.Click += new System.EventHandler(this.btnViewAll_Click);
			// 
			// TreeViewMenu
			// 
			this.TreeViewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuRemove,
																						 this.mnuStop,
																						 this.mnuInfo});
			this.TreeViewMenu.Popup += new System.EventHandler(this.TreeViewMenu_Popup);
			// 
			// mnuRemove
			// 
			this.mnuRemove.Index = 0;
			this.mnuRemove.Text = "&Remove";
			this.mnuRemove.Click += new System.EventHandler(this.mnuRemove_Click);
			// 
			// mnuStop
			// 
			this.mnuStop.Index = 1;
			this.mnuStop.Text = "&Stop";
			this.mnuStop.Click += new System.EventHandler(this.mnuStop_Click);
			// 
			// mnuInfo
			// 
			this.mnuInfo.Index = 2;
			this.mnuInfo.Text = "&Preview in Web Browser";
			this.mnuInfo.Click += new System.EventHandler(this.mnuInfo_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// listViewUrl
			// 
			this.listViewUrl.AllowColumnReorder = true;
			this.listViewUrl.AllowDrop = true;
			this.listViewUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewUrl.BackColor = System.Drawing.Color.Beige;
			this.listViewUrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listViewUrl.CheckBoxes = true;
			this.listViewUrl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnUrl,
																						  this.columnImageFound,
																						  this.columnVideoFound,
																						  this.columnAudioFound,
																						  this.columnKeyWord1,
																						  this.columnKeyWord2,
																						  this.columnKeyWord3});
			this.listViewUrl.Cursor = System.Windows.Forms.Cursors.Hand;
			this.listViewUrl.FullRowSelect = true;
			this.listViewUrl.HideSelection = false;
			this.listViewUrl.Location = new System.Drawing.Point(0, 168);
			this.listViewUrl.Name = "listViewUrl";
			this.listViewUrl.Size = new System.Drawing.Size(424, 104);
			this.listViewUrl.TabIndex = 10;
			this.toolTip1.SetToolTip(this.listViewUrl, "Check URL to save in database or select and drag and drop in right panel for prev" +
				"iew");
			this.listViewUrl.View = System.Windows.Forms.View.Details;
			this.listViewUrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewUrl_MouseUp);
			this.listViewUrl.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewUrl_ColumnClick);
			this.listViewUrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewUrl_MouseDown);
			this.listViewUrl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewUrl_MouseMove);
			// 
			// columnUrl
			// 
			this.columnUrl.Text = "URL Processed";
			this.columnUrl.Width = 300;
			// 
			// columnImageFound
			// 
			this.columnImageFound.Text = "Pictures";
			this.columnImageFound.Width = 50;
			// 
			// columnVideoFound
			// 
			this.columnVideoFound.Text = "Video";
			this.columnVideoFound.Width = 50;
			// 
			// columnAudioFound
			// 
			this.columnAudioFound.Text = "Audio";
			this.columnAudioFound.Width = 50;
			// 
			// columnKeyWord1
			// 
			this.columnKeyWord1.Text = "Keyword 1";
			this.columnKeyWord1.Width = 100;
			// 
			// columnKeyWord2
			// 
			this.columnKeyWord2.Text = "Keyword 2";
			this.columnKeyWord2.Width = 100;
			// 
			// columnKeyWord3
			// 
			this.columnKeyWord3.Text = "Keyword 3";
			this.columnKeyWord3.Width = 100;
			// 
			// textOutput
			// 
			this.textOutput.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.textOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textOutput.CausesValidation = false;
			this.textOutput.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textOutput.Cursor = System.Windows.Forms.Cursors.No;
			this.textOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.textOutput.Location = new System.Drawing.Point(0, 337);
			this.textOutput.MaxLength = 327670;
			this.textOutput.Multiline = true;
			this.textOutput.Name = "textOutput";
			this.textOutput.ReadOnly = true;
			this.textOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textOutput.Size = new System.Drawing.Size(462, 48);
			this.textOutput.TabIndex = 15;
			this.textOutput.TabStop = false;
			this.textOutput.Text = "";
			this.toolTip1.SetToolTip(this.textOutput, "Links processed");
			// 
			// treeView1
			// 
			this.treeView1.AllowDrop = true;
			this.treeView1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.treeView1.BackColor = System.Drawing.Color.Beige;
			this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.treeView1.ImageIndex = -1;
			this.treeView1.Location = new System.Drawing.Point(0, 56);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = -1;
			this.treeView1.Size = new System.Drawing.Size(208, 315);
			this.treeView1.TabIndex = 9;
			this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
			this.treeView1.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView1_DragOver);
			this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
			// 
			// panel1
			// 
			this.panel1.AllowDrop = true;
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.lblImagePanel);
			this.panel1.Controls.Add(this.lblLoading);
			this.panel1.Controls.Add(this.pnlImageButtons);
			this.panel1.Controls.Add(this.pnlImageContainer);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(672, 73);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(176, 404);
			this.panel1.TabIndex = 0;			
			// 
			// lblImagePanel
			// 
			this.lblImagePanel.AllowDrop = true;
			this.lblImagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblImagePanel.BackColor = System.Drawing.Color.DarkKhaki;
			this.lblImagePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblImagePanel.Location = new System.Drawing.Point(0, 0);
			this.lblImagePanel.Name = "lblImagePanel";
			this.lblImagePanel.Size = new System.Drawing.Size(174, 16);
			this.lblImagePanel.TabIndex = 1;
			this.lblImagePanel.Text = "4. Visualize found Media";
			this.lblImagePanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblImagePanel_DragDrop);
			this.lblImagePanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.View_DragEnter);
			this.lblImagePanel.DragOver += new System.Windows.Forms.DragEventHandler(this.View_DragOver);
			// 
			// lblLoading
			// 
			this.lblLoading.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblLoading.Location = new System.Drawing.Point(0, 0);
			this.lblLoading.Name = "lblLoading";
			this.lblLoading.Size = new System.Drawing.Size(174, 362);
			this.lblLoading.TabIndex = 0;
			this.lblLoading.Text = "Loading...";
			this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblLoading.Visible = false;
			// 
			// pnlImageButtons
			// 
			this.pnlImageButtons.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.pnlImageButtons.Controls.Add(this.PictureToolBar);
			this.pnlImageButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlImageButtons.Location = new System.Drawing.Point(0, 362);
			this.pnlImageButtons.Name = "pnlImageButtons";
			this.pnlImageButtons.Size = new System.Drawing.Size(174, 40);
			this.pnlImageButtons.TabIndex = 0;
			// 
			// PictureToolBar
			// 
			this.PictureToolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PictureToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.PictureToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							  this.btnPicSlidesHow,
																							  this.btnPicPrevious,
																							  this.btnPicNext,
																							  this.btnPicPreview,
																							  this.btnPicViewAll,
																							  this.btnPicDelete});
			this.PictureToolBar.Divider = false;
			this.PictureToolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.PictureToolBar.DropDownArrows = true;
			this.PictureToolBar.ImageList = this.imageListShow;
			this.PictureToolBar.Location = new System.Drawing.Point(8, 0);
			this.PictureToolBar.Name = "PictureToolBar";
			this.PictureToolBar.ShowToolTips = true;
			this.PictureToolBar.Size = new System.Drawing.Size(175, 26);
			this.PictureToolBar.TabIndex = 16;
			this.PictureToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.PictureToolBar_ButtonClick);
			// 
			// btnPicSlidesHow
			// 
			this.btnPicSlidesHow.ImageIndex = 3;
			this.btnPicSlidesHow.ToolTipText = "SlideShow";
			// 
			// btnPicPrevious
			// 
			this.btnPicPrevious.Enabled = false;
			this.btnPicPrevious.ImageIndex = 1;
			this.btnPicPrevious.ToolTipText = "Previous Picture";
			// 
			// btnPicNext
			// 
			this.btnPicNext.Enabled = false;
			this.btnPicNext.ImageIndex = 2;
			this.btnPicNext.ToolTipText = "NextPicture";
			// 
			// btnPicPreview
			// 
			this.btnPicPreview.ImageIndex = 5;
			this.btnPicPreview.ToolTipText = "Preview";
			// 
			// btnPicViewAll
			// 
			this.btnPicViewAll.Enabled = false;
			this.btnPicViewAll.ImageIndex = 6;
			this.btnPicViewAll.ToolTipText = "View all";
			// 
			// btnPicDelete
			// 
			this.btnPicDelete.Enabled = false;
			this.btnPicDelete.ImageIndex = 4;
			this.btnPicDelete.ToolTipText = "Delete";
			// 
			// imageListShow
			// 
			this.imageListShow.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListShow.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListShow.ImageStream")));
			this.imageListShow.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pnlImageContainer
			// 
			this.pnlImageContainer.AllowDrop = true;
			this.pnlImageContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlImageContainer.BackColor = System.Drawing.SystemColors.Window;
			this.pnlImageContainer.Location = new System.Drawing.Point(0, 14);
			this.pnlImageContainer.Name = "pnlImageContainer";
			this.pnlImageContainer.Size = new System.Drawing.Size(174, 347);
			this.pnlImageContainer.TabIndex = 0;
			this.pnlImageContainer.SizeChanged += new System.EventHandler(this.pnlImageContainer_SizeChanged);
			this.pnlImageContainer.Click += new System.EventHandler(this.pnlImageContainer_Click);
			// 
			// splitter4
			// 
			this.splitter4.BackColor = System.Drawing.Color.Goldenrod;
			this.splitter4.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter4.Location = new System.Drawing.Point(670, 73);
			this.splitter4.MinExtra = 0;
			this.splitter4.MinSize = 176;
			this.splitter4.Name = "splitter4";
			this.splitter4.Size = new System.Drawing.Size(2, 404);
			this.splitter4.TabIndex = 17;
			this.splitter4.TabStop = false;
			this.splitter4.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter4_SplitterMoved);
			// 
			// panelmiddle
			// 
			this.panelmiddle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelmiddle.BackColor = System.Drawing.Color.Gold;
			this.panelmiddle.Controls.Add(this.btn_AddToView);
			this.panelmiddle.Controls.Add(this.splitter2);
			this.panelmiddle.Controls.Add(this.panelDB);
			this.panelmiddle.Controls.Add(this.lblSaveMedia);
			this.panelmiddle.Controls.Add(this.lblUrlProcessed);
			this.panelmiddle.Controls.Add(this.splitter5);
			this.panelmiddle.Controls.Add(this.textOutput);
			this.panelmiddle.Controls.Add(this.listViewUrl);
			this.panelmiddle.Controls.Add(this.groupBox1);
			this.panelmiddle.Location = new System.Drawing.Point(210, 75);
			this.panelmiddle.Name = "panelmiddle";
			this.panelmiddle.Size = new System.Drawing.Size(462, 385);
			this.panelmiddle.TabIndex = 16;
			this.panelmiddle.Resize += new System.EventHandler(this.panelmiddle_Resize);
			// 
			// btn_AddToView
			// 
			this.btn_AddToView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btn_AddToView.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.btn_AddToView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_AddToView.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_AddToView.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.btn_AddToView.ImageList = this.imageList1;
			this.btn_AddToView.Location = new System.Drawing.Point(424, 168);
			this.btn_AddToView.Name = "btn_AddToView";
			this.btn_AddToView.Size = new System.Drawing.Size(40, 104);
			this.btn_AddToView.TabIndex = 11;
			this.btn_AddToView.Text = ">>";
			this.toolTip1.SetToolTip(this.btn_AddToView, "Preview media of selected URLs");
			this.btn_AddToView.Click += new System.EventHandler(this.btn_AddToView_Click);
			// 
			// splitter2
			// 
			this.splitter2.BackColor = System.Drawing.Color.DarkGoldenrod;
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 144);
			this.splitter2.MinSize = 0;
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(462, 2);
			this.splitter2.TabIndex = 18;
			this.splitter2.TabStop = false;
			this.splitter2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter2_SplitterMoved_1);
			// 
			// panelDB
			// 
			this.panelDB.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panelDB.Controls.Add(this.lbURLDB);
			this.panelDB.Controls.Add(this.btn_AddToTree);
			this.panelDB.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDB.Location = new System.Drawing.Point(0, 0);
			this.panelDB.Name = "panelDB";
			this.panelDB.Size = new System.Drawing.Size(462, 144);
			this.panelDB.TabIndex = 0;
			this.panelDB.Resize += new System.EventHandler(this.panelDB_Resize);
			// 
			// lbURLDB
			// 
			this.lbURLDB.BackColor = System.Drawing.Color.DarkKhaki;
			this.lbURLDB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbURLDB.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbURLDB.Location = new System.Drawing.Point(32, 0);
			this.lbURLDB.Name = "lbURLDB";
			this.lbURLDB.Size = new System.Drawing.Size(430, 16);
			this.lbURLDB.TabIndex = 18;
			this.lbURLDB.Text = "1. Select URLs and Add to Search View";
			// 
			// btn_AddToTree
			// 
			this.btn_AddToTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.btn_AddToTree.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_AddToTree.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_AddToTree.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.btn_AddToTree.ImageList = this.imageList1;
			this.btn_AddToTree.Location = new System.Drawing.Point(0, 0);
			this.btn_AddToTree.Name = "btn_AddToTree";
			this.btn_AddToTree.Size = new System.Drawing.Size(32, 144);
			this.btn_AddToTree.TabIndex = 9;
			this.btn_AddToTree.Text = "<<";
			this.toolTip1.SetToolTip(this.btn_AddToTree, "Add selected URL");
			this.btn_AddToTree.Click += new System.EventHandler(this.btn_AddToTree_Click);
			// 
			// lblSaveMedia
			// 
			this.lblSaveMedia.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblSaveMedia.BackColor = System.Drawing.Color.DarkKhaki;
			this.lblSaveMedia.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblSaveMedia.Location = new System.Drawing.Point(0, 272);
			this.lblSaveMedia.Name = "lblSaveMedia";
			this.lblSaveMedia.Size = new System.Drawing.Size(460, 16);
			this.lblSaveMedia.TabIndex = 20;
			this.lblSaveMedia.Text = "5. Organize URL(s) and Media before Saving";
			// 
			// lblUrlProcessed
			// 
			this.lblUrlProcessed.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lblUrlProcessed.BackColor = System.Drawing.Color.DarkKhaki;
			this.lblUrlProcessed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblUrlProcessed.Location = new System.Drawing.Point(0, 152);
			this.lblUrlProcessed.Name = "lblUrlProcessed";
			this.lblUrlProcessed.Size = new System.Drawing.Size(460, 16);
			this.lblUrlProcessed.TabIndex = 19;
			this.lblUrlProcessed.Text = "3. Select URL(s) Processed to visualize Media found";
			// 
			// splitter5
			// 
			this.splitter5.BackColor = System.Drawing.Color.Goldenrod;
			this.splitter5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter5.Location = new System.Drawing.Point(0, 335);
			this.splitter5.MinExtra = 200;
			this.splitter5.MinSize = 0;
			this.splitter5.Name = "splitter5";
			this.splitter5.Size = new System.Drawing.Size(462, 2);
			this.splitter5.TabIndex = 19;
			this.splitter5.TabStop = false;
			this.splitter5.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter5_SplitterMoved);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.BackColor = System.Drawing.Color.Gold;
			this.groupBox1.Controls.Add(this.btn_ViewRemove);
			this.groupBox1.Controls.Add(this.btnViewAll);
			this.groupBox1.Controls.Add(this.chckURLFound);
			this.groupBox1.Location = new System.Drawing.Point(2, 288);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(458, 40);
			this.groupBox1.TabIndex = 18;
			this.groupBox1.TabStop = false;
			// 
			// btn_ViewRemove
			// 
			this.btn_ViewRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_ViewRemove.BackColor = System.Drawing.Color.Khaki;
			this.btn_ViewRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_ViewRemove.Location = new System.Drawing.Point(312, 10);
			this.btn_ViewRemove.Name = "btn_ViewRemove";
			this.btn_ViewRemove.Size = new System.Drawing.Size(64, 24);
			this.btn_ViewRemove.TabIndex = 13;
			this.btn_ViewRemove.Text = "&Remove";
			this.toolTip1.SetToolTip(this.btn_ViewRemove, "Remove a processed URL and all media associated");
			this.btn_ViewRemove.Click += new System.EventHandler(this.btn_ViewRemove_Click);
			// 
			// chckURLFound
			// 
			this.chckURLFound.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.chckURLFound.BackColor = System.Drawing.Color.Transparent;
			this.chckURLFound.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chckURLFound.Location = new System.Drawing.Point(8, 16);
			this.chckURLFound.Name = "chckURLFound";
			this.chckURLFound.Size = new System.Drawing.Size(304, 16);
			this.chckURLFound.TabIndex = 12;
			this.chckURLFound.Text = "Select/Deselect all URLs processed for Saving";
			this.toolTip1.SetToolTip(this.chckURLFound, "Check/uncheck all processed URLs to save");
			this.chckURLFound.CheckedChanged += new System.EventHandler(this.chckURLFound_CheckedChanged);
			// 
			// DBGridMenu
			// 
			this.DBGridMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuDBFilter,
																					   this.menuAddDB,
																					   this.menuDBDelete,
																					   this.menuWebUpdate,
																					   this.menuDBPreview});
			// 
			// menuDBFilter
			// 
			this.menuDBFilter.Index = 0;
			this.menuDBFilter.Text = "&Filter";
			this.menuDBFilter.Click += new System.EventHandler(this.menuDBFilter_Click);
			// 
			// menuAddDB
			// 
			this.menuAddDB.Index = 1;
			this.menuAddDB.Text = "&Add New URL";
			this.menuAddDB.Click += new System.EventHandler(this.menuAddDB_Click);
			// 
			// menuDBDelete
			// 
			this.menuDBDelete.Index = 2;
			this.menuDBDelete.Text = "&Delete";
			this.menuDBDelete.Click += new System.EventHandler(this.menuDBDelete_Click);
			// 
			// menuWebUpdate
			// 
			this.menuWebUpdate.Index = 3;
			this.menuWebUpdate.Text = "&Web Update";
			this.menuWebUpdate.Click += new System.EventHandler(this.menuWebUpdate_Click);
			// 
			// menuDBPreview
			// 
			this.menuDBPreview.Index = 4;
			this.menuDBPreview.Text = "&Preview in Web Browser";
			this.menuDBPreview.Click += new System.EventHandler(this.menuDBPreview_Click);
			// 
			// panelTree
			// 
			this.panelTree.BackColor = System.Drawing.Color.Goldenrod;
			this.panelTree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTree.BackgroundImage")));
			this.panelTree.Controls.Add(this.progressBar1);
			this.panelTree.Controls.Add(this.lblTree);
			this.panelTree.Controls.Add(this.treeView1);
			this.panelTree.Controls.Add(this.btnGo);
			this.panelTree.Controls.Add(this.btnStop);
			this.panelTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelTree.Location = new System.Drawing.Point(0, 73);
			this.panelTree.Name = "panelTree";
			this.panelTree.Size = new System.Drawing.Size(208, 404);
			this.panelTree.TabIndex = 0;
			this.panelTree.Resize += new System.EventHandler(this.panelTree_Resize);
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(0, 371);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(208, 16);
			this.progressBar1.TabIndex = 0;
			this.toolTip1.SetToolTip(this.progressBar1, "Progress");
			// 
			// lblTree
			// 
			this.lblTree.BackColor = System.Drawing.Color.DarkKhaki;
			this.lblTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblTree.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblTree.Location = new System.Drawing.Point(0, 0);
			this.lblTree.Name = "lblTree";
			this.lblTree.Size = new System.Drawing.Size(208, 16);
			this.lblTree.TabIndex = 0;
			this.lblTree.Text = "2. Start Media Search";
			// 
			// btnStop
			// 
			this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.btnStop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnStop.BackgroundImage")));
			this.btnStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnStop.Enabled = false;
			this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnStop.Location = new System.Drawing.Point(80, 24);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(48, 24);
			this.btnStop.TabIndex = 7;
			this.toolTip1.SetToolTip(this.btnStop, "Stop search");
			this.btnStop.Visible = false;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.Goldenrod;
			this.splitter1.Location = new System.Drawing.Point(208, 73);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(2, 404);
			this.splitter1.TabIndex = 20;
			this.splitter1.TabStop = false;
			this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved_1);
			// 
			// imageListFolder
			// 
			this.imageListFolder.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListFolder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFolder.ImageStream")));
			this.imageListFolder.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.ClientSize = new System.Drawing.Size(848, 477);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.splitter4);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelTree);
			this.Controls.Add(this.panelmiddle);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.TopPanel);
			this.Controls.Add(this.toolbarMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Text = "All Media Extractor";
			this.TransparencyKey = System.Drawing.Color.Brown;
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.Closed += new System.EventHandler(this.MainForm_Closed);
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			((System.ComponentModel.ISupportInitialize)(this.timerUrl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlProgess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TimeOutTicks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.processedURLs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.elapsed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnllblFound)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlFound)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlURL)).EndInit();
			this.TopPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.pnlImageButtons.ResumeLayout(false);
			this.panelmiddle.ResumeLayout(false);
			this.panelDB.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.panelTree.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Watchdog for web searches on the UI thread. Each tick in which no report has arrived for
		/// longer than MaxUrlTime adds one to the TimeOutTicks counter, and a tick that finds the
		/// counter at 2 marks the current URL finished and clears the progress bar. With MaxUrlTime
		/// 30000, 31 s of silence exceeds the limit of 30. Any exception, such as no selected node,
		/// is swallowed.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e) {
			if (m_Auto != null) {
				try {
					if (Convert.ToInt16(TimeOutTicks.Text, 10) == 2) {
						m_pImageManager.SetUrlStatusFinished(m_Auto.StrUrl);
						ProgessFinish();
					}
					long lSeconds = (DateTime.Now.Ticks - m_lLastUrlTicks) / TimeSpan.TicksPerSecond;
					if (lSeconds > (m_SpSettings.MaxUrlTime / 1000)) {
						TimeOutTicks.Text = Convert.ToString(Convert.ToInt16(TimeOutTicks.Text, 10) + 1, 10);
						// Acts only when the selected tree node is the URL in progress; in web
						// mode it then asks the automator to test its time interval.
						if (treeView1.SelectedNode.Text.Equals(m_Auto.StrUrl)) {
							m_pImageManager.setUrlStatus(m_Auto.StrUrl);
							if (m_AutoType == AutomatorType.WebAutomator)
								((WebAutomator)m_Auto).TestTimeInterval();
						}
					}
				}
				catch {
				}
			}
		}

		/// <summary>
		/// Refreshes the list view, then re-registers the Utils progress callbacks, which StopStart
		/// sets to null when a search stops.
		/// </summary>
		private void timerUrl_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
			UpdateStatusListStarter();

			if (Utilities.Utils.m_ProgInit == null)
				Utilities.Utils.m_ProgInit = new Utilities.fProgInit(ProgessInit);

			if (Utilities.Utils.m_ProgStep == null)
				Utilities.Utils.m_ProgStep = new Utilities.fProgStep(ProgessStep);

			if (Utilities.Utils.m_ProgFinish == null)
				Utilities.Utils.m_ProgFinish = new Utilities.fProgFinish(ProgessFinish);
		}

		/// <summary>
		/// Starts a thread whose only work is to marshal UpdateStatusListThreadStart onto the UI
		/// thread; it holds the form's monitor, the same lock AddToView takes, while starting it.
		/// </summary>
		public void UpdateStatusListStarter() {
			Monitor.Enter(this);
			ThreadStart ts = new ThreadStart(UpdateStatusListThreadStart);
			Thread t = new Thread(ts);
			t.Start();
			Monitor.Pulse(this);
			Monitor.Exit(this);
		}

		/// <summary>
		/// Re-enters itself on the UI thread through Invoke, skipping a disposed form; there it
		/// lets the image manager rewrite the list rows and recounts the media total.
		/// </summary>
		private void UpdateStatusListThreadStart() {
			if (InvokeRequired) {
				if (!IsDisposed)
					Invoke(new MethodInvoker(UpdateStatusListThreadStart));
				return;
			}
			if (m_pImageManager != null) {
				m_pImageManager.UpdateStatusList(listViewUrl);
				FoundCount();
			}
		}

		private void mnu_Search_Click(object sender, EventArgs e) {
			StopStart();
		}

		/// <summary>
		/// Toggles the search, with the menu caption "&amp;Start Search" or "&amp;Stop Search" as
		/// the state flag, so the caption must stay in step with the branch taken. Starting offers
		/// to save unsaved results, creates the automator if needed, checks that there is an
		/// address or queued URLs, resets the views and calls Start. Stopping stops the automator,
		/// shows the finishing dialog, disposes the automator, clears the static Utils callbacks
		/// and then applies the automation settings.
		/// </summary>
		public void StopStart() {
			if (InvokeRequired) {
				if (!IsDisposed)
					Invoke(new MethodInvoker(StopStart));
				return;
			}
			if (mnu_Search.Text.Equals("&Start Search")) {
				if(!m_bSaved && listViewUrl.Items.Count > 0 && DialogResult.Yes == MessageBox.Show("Do you want to save Media files and URLs?","Media files and URLs not saved",MessageBoxButtons.YesNo,MessageBoxIcon.Question))
					Save();

				// AddToTree may already have created a web automator holding queued URLs; that
				// instance is reused.
				if (m_Auto == null)
					m_Auto = Automator.GetAutomator(this, m_SpSettings, m_pImageManager, m_AutoType);

				// An empty address is accepted only in web mode, and only when the automator
				// already holds at least one queued URL.
				if (textUrl.Text == "") {
					if (m_AutoType == AutomatorType.LocalAutomator) {
						MessageBox.Show("Enter a File or Folder in the Address field!", "No File or Folder entered", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					else if (((WebAutomator)m_Auto).GetLocHTCount() < 1) {
						MessageBox.Show("Add URL from URL database or enter one in the Address field!", "No URLs entered", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
				this.Cursor = Cursors.WaitCursor;
				// Web searches arm the watchdog at MaxUrlTime ms and restart the silence clock;
				// local searches instead start with an empty tree and an empty log.
				if (m_AutoType == AutomatorType.WebAutomator) {
					timerInterval.Interval = m_SpSettings.MaxUrlTime;
					timerInterval.Start();
					m_lLastUrlTicks = DateTime.Now.Ticks;
				}
				else {
					treeView1.Nodes.Clear();
					textOutput.Clear();
				}
				this.toolBarBtnSave.ImageIndex = 8;
				cboSearchType.Enabled = false;
				m_Auto.ClosingApp = false;
				m_PreviousNode = null;
				mnu_Search.Text = "&Stop Search";
				m_pImageManager.Reset();
				listViewUrl.Items.Clear();
				RestoreControls();
				pnlImageContainer.Visible = false;
				btnGo.ForeColor = Color.Red;
				btnGo.Text = "&Stop";
				this.toolTip1.SetToolTip(this.btnGo,"Stop Search");
				btn_AddToTree.Enabled = false;
				GridURL.Enabled = false;
				ToogleDBMenu(false);
				m_bHasBeenProcessed = false;
				mnuSave.Enabled = false;
				toolBarBtnSave.Enabled = false;
				DisplayDelSlideButtons(false);
				m_bSaved = false;
				// Only under command-line automation is the static wait-until-timeout flag copied
				// from the settings.
				if(m_bAutomation)
					SpiderSettings.bWaitUntilTimeOut = m_SpSettings.WaitTimeOut;
				m_Auto.Start();
				this.Cursor = Cursors.Arrow;				
				pnlFound.Text = "0";
			}
			else {
				if (m_Auto != null) {
					// In web mode the image manager is aborted, the watchdog stopped and the
					// current URL marked finished before the automator is told to stop.
					if (m_AutoType == AutomatorType.WebAutomator) {
						m_pImageManager.Abort = true;
						timerInterval.Stop();
						((WebAutomator)m_Auto).TestTimeInterval();
						m_pImageManager.SetUrlStatusFinished(m_Auto.StrUrl);

					}
					m_Auto.ClosingApp = true;
					this.Cursor = Cursors.WaitCursor;
					m_Auto.Stop();

					// The finishing dialog works on the image manager and list view; only an OK
					// result in web mode re-enables the database grid and its commands.
					Frm_Finishing MyForm = new Frm_Finishing(m_pImageManager, listViewUrl);
					if (MyForm.ShowDialog(this) == DialogResult.OK) {
						if (m_AutoType == AutomatorType.WebAutomator) {
							btn_AddToTree.Enabled = true;
							GridURL.Enabled = true;
							ToogleDBMenu(true);
						}
					}
					MyForm.Dispose();
					FoundCount();

					btnGo.Text = "&Start";
					btnGo.ForeColor = Color.Green;
					this.toolTip1.SetToolTip(this.btnGo,"Start Search");
					mnu_Search.Text = "&Start Search";
					textUrl.Enabled = true;
					m_bHasBeenProcessed = true;
					mnuSave.Enabled = true;
					this.toolBarBtnSave.ImageIndex = 5;
					toolBarBtnSave.Enabled = true;
					DisplayDelSlideButtons(true);
					// The automator is disposed and nulled here, so the next start builds a fresh
					// one.
					if (m_Auto != null)
						m_Auto.Dispose();
					m_Auto = null;
					GC.Collect();
					cboSearchType.Enabled = true;
					this.Cursor = Cursors.Arrow;
					//Restore callbacks
					Utilities.Utils.m_ProcessDelegate = null;
					Utilities.Utils.m_ItemExploredDelegate = null;
					Utilities.Utils.m_Closing = null;
					Utilities.Utils.m_ProgInit = null;
					Utilities.Utils.m_ProgStep = null;
					Utilities.Utils.m_ProgFinish = null;
					Utilities.Utils.m_Depth = null;
					GridURL.Refresh();
					
					ProgessFinish();

					//Automate some of the features
					if(m_bAutomation) {
							// Auto-save writes all rows' media in ManyDir layout: into
							// DestOutputPath as a folder when no target came from the command
							// line, otherwise into m_sAutoSavePath, as a folder if that directory
							// exists and as a zip file otherwise.
							if(m_SpSettings.AutoSave) {
								if(m_sAutoSavePath == "")
									SaveMedia(SaveMediaType.ManyDir, false, true, m_SpSettings.DestOutputPath);
								else
									SaveMedia(SaveMediaType.ManyDir, false, Directory.Exists(m_sAutoSavePath), m_sAutoSavePath);

								m_sAutoSavePath = "";
							}

							if(m_SpSettings.AutoClose) {
								//Call the event procedure by passing sender as null, another indicator that it was called programatically also
								mnuQuit_Click(null, null);
							}

							// Automation applies once per launch; later manual searches skip these
							// steps.
							m_bAutomation = false;
						}


				}
			}
		}

		/// <summary>
		/// Enables or disables all URL database commands in the menu and toolbar together, and also
		/// switches the four toolbar buttons between two sets of image-list indices.
		/// </summary>
		private void ToogleDBMenu(bool bEnabled) {
			mnuDBAdd.Enabled = bEnabled;
			mnuDBFilter.Enabled = bEnabled;
			mnuDBUpdate.Enabled = bEnabled;
			mnuDBDelete.Enabled = bEnabled;
			toolBarBtnDel.Enabled = bEnabled;
			toolBarBtnWebUpdate.Enabled = bEnabled;
			toolBarbtnViewAll.Enabled = bEnabled;
			toolBarBtnFilter.Enabled = bEnabled;
			if (bEnabled) {
				this.toolBarbtnViewAll.ImageIndex = 0;
				this.toolBarBtnFilter.ImageIndex = 3;
				this.toolBarBtnWebUpdate.ImageIndex = 2;
				this.toolBarBtnDel.ImageIndex = 1;
			}
			else {
				this.toolBarbtnViewAll.ImageIndex = 9;
				this.toolBarBtnFilter.ImageIndex = 11;
				this.toolBarBtnWebUpdate.ImageIndex = 7;
				this.toolBarBtnDel.ImageIndex = 10;
			}
		}

		/// <summary>
		/// Preview, slideshow and delete apply only once results exist; previous, next and view all
		/// are set by toogleImageToolbar instead.
		/// </summary>
		private void DisplayDelSlideButtons(bool bDisplay) {
			btnPicPreview.Enabled = bDisplay;
			btnPicSlidesHow.Enabled = bDisplay;
			btnPicDelete.Enabled = bDisplay;
		}

		/// <summary>
		/// Also called with null arguments by the automation code. Disposes the automator, then
		/// Close raises Closed, whose handler stops any search, deletes the temporary folders and
		/// calls Application.Exit.
		/// </summary>
		private void mnuQuit_Click(object sender, EventArgs e) {			
			if (m_Auto != null) {
				m_Auto.Dispose();
				m_Auto = null;
				GC.Collect();
			}
			this.Close();
			this.Dispose();

			Application.Exit();
		}
		private void mnu_About_Click(object sender, EventArgs e) {
			Frm_About MyForm = new Frm_About();
			MyForm.ShowDialog(this);
			MyForm.Close();
			MyForm.Dispose();
		}		
		private void mnu_Settings_Click(object sender, EventArgs e) {
			Settings();
		}
		
		/// <summary>
		/// Shows the settings dialog modally, passing it the shared settings object.
		/// </summary>
		private void Settings() {
			Frm_Settings MyForm = new Frm_Settings(m_SpSettings);
			MyForm.ShowDialog(this);
			MyForm.Close();
			MyForm.Dispose();
		}

		/// <summary>
		/// Called from worker threads; BeginInvoke queues the call so the worker does not wait.
		/// Entries are prepended, so the log reads newest first.
		/// </summary>
		public void SetLastURL(string str) {
			if (InvokeRequired) {
				BeginInvoke(new MethodInvoker(delegate { SetLastURL(str); }));
				return;
			}
			textOutput.Text = str + "\r\n" + textOutput.Text;
			textOutput.Refresh();
		}

		/// <summary>
		/// Has no InvokeRequired check, so it must be called on the UI thread.
		/// </summary>
		public void SetElapsedTime(string str) {
			elapsed.Text = str;
			statusBar1.Refresh();
		}
		/// <summary>
		/// Each report also resets the watchdog clock, so a URL counts as stalled only after
		/// MaxUrlTime without any report.
		/// </summary>
		public void SetProcessedCount(string str, String strUrl) {
			if (InvokeRequired) {
				BeginInvoke(new MethodInvoker(delegate { SetProcessedCount(str, strUrl); }));
				return;
			}
			//Increment Ticks
			m_lLastUrlTicks = DateTime.Now.Ticks;
			pnlURL.Text = strUrl;
			processedURLs.Text = str;
			statusBar1.Refresh();
		}

		private void Stop_Click(object sender, EventArgs e) {}

		/// <summary>
		/// Resets the log and the status counters, including the TimeOutTicks counter read by the
		/// watchdog.
		/// </summary>
		public void ClearOutput() {
			if (InvokeRequired) {
				BeginInvoke(new MethodInvoker(delegate { ClearOutput(); }));
				return;
			}
			textOutput.Text = "";
			processedURLs.Text = "0";
			TimeOutTicks.Text = "0";
			elapsed.Text = "0";
		}

		/// <summary>
		/// Highlights the node of strUrl in yellow with icon 1 and restores the previous one. From
		/// a worker thread the call is queued and true is returned at once; on the UI thread it
		/// returns false if anything fails, e.g. when no node has that text, since GetNode then
		/// yields null.
		/// </summary>
		public bool SelectProcessedNode(string strUrl) {
			if (InvokeRequired) {
				BeginInvoke(new MethodInvoker(delegate { SelectProcessedNode(strUrl); }));
				return true;
			}
			try {
				if (m_PreviousNode != null) {
					m_PreviousNode.BackColor = treeView1.BackColor;
					m_PreviousNode.ImageIndex = 0;
				}
				m_PreviousNode = GetNode(strUrl);
				treeView1.SelectedNode = m_PreviousNode;
				treeView1.Update();
				m_PreviousNode.BackColor = Color.Yellow;
				m_PreviousNode.ImageIndex = 1;
				return true;
			}
			catch (Exception e) {
				Console.WriteLine(e.Message);
				return false;
			}
		}

		/// <summary>
		/// Searches every root depth-first and returns the first node whose text equals strUrl
		/// exactly, or null.
		/// </summary>
		public TreeNode GetNode(string strUrl) {
			for (int i = 0; i < treeView1.Nodes.Count; i++) {
				TreeNode tn = GetSubNode(treeView1.Nodes[i], strUrl);
				if (tn != null)
					return tn;
			}
			return null;
		}

		/// <summary>
		/// Checks the node itself before its children, in order.
		/// </summary>
		public TreeNode GetSubNode(TreeNode TheNode, string strUrl) {
			if (TheNode.Text.Equals(strUrl))
				return TheNode;
			if (TheNode.Nodes.Count > 0) {
				for (int i = 0; i < TheNode.Nodes.Count; i++) {
					TreeNode tn = GetSubNode(TheNode.Nodes[i], strUrl);
					if (tn != null)
						return tn;
				}
			}
			return null;
		}	
		/// <summary>
		/// Counts the backslashes in the node's FullPath, scanning from the end: a root gives 0 and
		/// its child 1; -1 means no node matched. For FullPath "a\b\c" separators are found at 3
		/// and then 1, giving 2. A backslash inside a node's own text counts as well.
		/// </summary>
		public int NodeDepth(string strUrl) {
			TreeNode tn = GetNode(strUrl);
			if (tn == null)
				return -1;

			string path = tn.FullPath;
			int pos, fnd, len, depth = 0;

			pos = path.Length - 1;
			len = 0;
			fnd = 0;
			while (pos > -1 && fnd > -1) {

				len = pos + 1;
				fnd = path.LastIndexOf("\\", pos, len);
				if (fnd > -1) {
					depth = depth + 1;
					pos = fnd - 1;
				}
			} //while
			return depth;
		}
		/// <summary>
		/// For the URL being searched, or one queued but not yet processed, only Stop is offered;
		/// for any other node only Remove.
		/// </summary>
		private void TreeViewMenu_Popup(object sender, EventArgs e) {
			if (m_Auto != null && treeView1.SelectedNode != null) {
				TreeNode tn = treeView1.SelectedNode;
				string str = tn.Text;
				if (str.Equals(m_Auto.StrUrl) || (m_pImageManager.IsInStatusList(str) && !m_pImageManager.HasBeenProcessed(str))) {
					mnuRemove.Enabled = false;
					mnuStop.Enabled = true;
				}
				else {
					mnuStop.Enabled = false;
					if (this.NodeDepth(str) < 1)
						mnuRemove.Enabled = true;
					else
						mnuRemove.Enabled = true;
				}
			}
		}
		/// <summary>
		/// Only the URL in progress can be stopped: after confirmation its status is set and the
		/// static HtmlParser.Quit flag is raised.
		/// </summary>
		private void mnuStop_Click(object sender, EventArgs e) {
			if (m_Auto != null && treeView1.SelectedNode != null && treeView1.SelectedNode.Text.Equals(m_Auto.StrUrl)) {
				if (DialogResult.Yes == MessageBox.Show("Do you want to stop search of: "+m_Auto.StrUrl+" search?","Stop URL search", MessageBoxButtons.YesNo, MessageBoxIcon.Stop)) {
					m_pImageManager.setUrlStatus(m_Auto.StrUrl);
					HtmlParser.Quit = true;
				}
			}
		}

		/// <summary>
		/// Only acts when an automator exists and the node is not the URL in progress; the node is
		/// removed from the tree and its URL from the web automator. For an already processed URL
		/// with two or more child nodes RemoveURL is first called once per child, e.g. 3 children
		/// give 3 extra calls and one child gives none.
		/// </summary>
		private void mnuRemove_Click(object sender, EventArgs e) {
			TreeNode tn = treeView1.SelectedNode;
			if (tn == null)
				return;
			string strUrl = tn.Text;
			int iCount;
			if (m_Auto != null) {
				if (!strUrl.Equals(m_Auto.StrUrl)) {
					if (m_pImageManager.IsInStatusList(strUrl) && m_pImageManager.HasBeenProcessed(strUrl)) {
						iCount = tn.Nodes.Count - 1;
						if (iCount > 0)
							do {
								((WebAutomator)m_Auto).RemoveURL(strUrl);
								iCount = iCount - 1;
							} while (iCount >= 0);
					}
					tn.Remove();
					((WebAutomator)m_Auto).RemoveURL(strUrl);
				}
			}
		}
		/// <summary>
		/// Opens the selected node's text in an external browser process started by executable
		/// name.
		/// </summary>
		private void mnuInfo_Click(object sender, EventArgs e) {
			TreeNode tn = treeView1.SelectedNode;
			if (tn == null)
				return;
			string strUrl = tn.Text;
			System.Diagnostics.Process.Start("IExplore.exe", strUrl);
		}

		/// <summary>
		/// Lays out the middle column by hand from top to bottom: processed-URL label under panelDB
		/// and splitter2, list view below it, save label and button group above splitter5. The list
		/// and its &gt;&gt; button share the width between splitter1 and splitter4; with splitter4
		/// at 670 and splitter1 at 208 and 2 wide, 460 pixels remain, giving a 420-pixel list
		/// beside a 40-pixel button.
		/// </summary>
		private void listViewUrlSize() {
			this.lblUrlProcessed.Top = this.panelDB.Top + panelDB.Height + splitter2.Height;
			this.groupBox1.Top = this.splitter5.Top - this.groupBox1.Height;			
			this.listViewUrl.Left = 0;
			this.listViewUrl.Top = this.lblUrlProcessed.Top + this.lblUrlProcessed.Height;
			this.listViewUrl.Width = (this.splitter4.Left - (this.splitter1.Left + this.splitter1.Width)) - this.btn_AddToView.Width;
			this.btn_AddToView.Left = this.listViewUrl.Width;
			this.btn_AddToView.Top = this.listViewUrl.Top;
			this.listViewUrl.Height = (this.groupBox1.Top - this.lblSaveMedia.Height) - this.listViewUrl.Top;			
			this.btn_AddToView.Height = this.listViewUrl.Height;
			this.lblSaveMedia.Top = this.groupBox1.Top - this.lblSaveMedia.Height;
			// A negative list height means the database area took too much room, so splitter2 is
			// pulled up to 100.
			if (this.listViewUrl.Height < 0) {
				this.splitter2.Top = 100;
			}		
			this.groupBox1.Width = this.panelmiddle.Width - 4;
			this.lblSaveMedia.Width = this.panelmiddle.Width - 2;
		}

		/// <summary>
		/// Stretches the middle panel between splitter1 and splitter4 before the first activation
		/// or after a splitter move, then re-lays out its contents.
		/// </summary>
		private void panelmiddleSize(bool bsplitter1) {
			if(!m_bFirstTimeActivated || bsplitter1) {
				this.panelmiddle.Width = this.splitter4.Left - (this.splitter1.Left + this.splitter1.Width);
				this.panelmiddle.Left = this.splitter1.Left + this.splitter1.Width;
			}
			
			listViewUrlSize();						
		}
		/// <summary>
		/// The right panel starts just after splitter4 and takes the rest of the form width less 6
		/// pixels; the image container fills the space between its title label and the button bar.
		/// </summary>
		private void panel1Size() {			
			this.panel1.Left = this.splitter4.Left + this.splitter4.Width;
			this.panel1.Width = this.Width - (this.splitter4.Left + this.splitter4.Width) - 6;
			
			this.pnlImageContainer.Height = (this.panel1.Height - (this.lblImagePanel.Top + this.lblImagePanel.Height)) - this.pnlImageButtons.Height;
			this.pnlImageContainer.Top = this.lblImagePanel.Top + this.lblImagePanel.Height;
		}

		private void MainForm_Paint(object sender, PaintEventArgs e) {
		}

		private void splitter4_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e) {
			panel1Size();
			panelmiddleSize(true);
			this.Refresh();
		}
				
		/// <summary>
		/// Runs the manual layout once, on the first activation; later activations only set and
		/// reset the cursor.
		/// </summary>
		private void MainForm_Activated(object sender, EventArgs e) {
			this.Cursor = Cursors.AppStarting;
			if(m_bFirstTimeActivated == false) {
				panelmiddleSize(false);
				panel1Size();
				this.Refresh();				
				m_bFirstTimeActivated = true;
			}
			this.Cursor = Cursors.Arrow;
		}

		private void MainForm_Resize(object sender, EventArgs e) {
			listViewUrlSize();
			this.Refresh();
		}
		
		/// <summary>
		/// Dispatches on the button's position in the picture toolbar: 0 slideshow, 1 previous, 2
		/// next, 3 preview, 4 view all, 5 delete, matching the AddRange order in
		/// InitializeComponent.
		/// </summary>
		private void PictureToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {

			int iButtonPressed = this.PictureToolBar.Buttons.IndexOf( e.Button );

			switch(iButtonPressed) {
				case 0:
					// This is the case for the "SlideShow" button
					Type[] argsTypes = new Type [1] {typeof (string[])};
                    // The slideshow is a separate executable beside this one, loaded by
                    // reflection; the constructor of its SlideShow.Settings type that takes a
                    // string array is invoked with the folders of the media being viewed.
                    Assembly Asm = Assembly.LoadFrom(Path.GetDirectoryName(Application.ExecutablePath) + "\\SlideShow.EXE");
					Type[] types = Asm.GetTypes();
					int i = 0;
					while(!types[i].FullName.Equals("SlideShow.Settings") && i < types.Length) {
						i++;
					}
					Console.WriteLine(types[i].FullName);
                    System.Reflection.ConstructorInfo settingsConstructor = types[i].GetConstructor(argsTypes);
					string [] paths = m_pImageManager.GetViewedFolder();
					settingsConstructor.Invoke(new object [1] {paths});
					break;
				case 1:
					//this is the case for "previous" button
					GetNextImage(false);
					break;
				case 2:
					//this is the case for "next" button
					GetNextImage(true);
					break;
				case 3:
					// This is the case for the "preview" button
					ClickPanel();
					break;
				case 4:
                    // this is the case for the "Show all" button
                    if (picbox.Visible)
                    {
                        PictureBoxClick(picbox, null);
                    }
                    else
                    {
                        MediaPlayer_MouseDown(MediaPlayer, null);
                    }
                    break;
				case 5:
					// This is the case for the "delete" button
					DeleteFile();
					break;
			}
		}

		/// <summary>
		/// Removes the thumbnail panels whose Tag equals the file path and drops that file from the
		/// image manager's viewed folders.
		/// </summary>
		private void RemoveImageCtrl(string sFileName) {
			foreach(Control ctl in imgpanel.Controls) 
				if(ctl is Panel && ctl.Tag.ToString() == sFileName)					
					imgpanel.Controls.Remove(ctl);

			m_pImageManager.DeleteFromViewedFolder(sFileName);

		}

		/// <summary>
		/// With a picture or video open, deletes that one item; otherwise deletes every thumbnail
		/// whose check box is ticked. Paths are queued before removal so the panel's control list
		/// is not changed while it is enumerated.
		/// </summary>
		private void DeleteFile() {

			if(picbox.Visible || MediaPlayer.Visible) {
				string sFullPath;

				if(picbox.Visible) 
					sFullPath = picbox.Tag.ToString();
				else {
					sFullPath = MediaPlayer.FileName;
					MediaPlayer.Stop();
				}

				// Moves to the next item before removing the current one, so the full-size view is
				// not left showing a deleted item.
				GetNextImage(true);
				RemoveImageCtrl(sFullPath);				
				imgpanel.Redraw();
				imgpanel.Refresh();
			}
			else {
				Queue dataQueue = new Queue();
				string strMediaName;

				foreach(Control ctl in imgpanel.Controls) {
					if(ctl is Panel && ((ButtonCheckPanel)ctl).chk.Checked == true) {
						strMediaName = ctl.Tag.ToString();	
						dataQueue.Enqueue(strMediaName);
					}
				}

				while(0 < dataQueue.Count) 
					RemoveImageCtrl((string)dataQueue.Dequeue());	

				
				imgpanel.Redraw();
				imgpanel.Refresh();
			}

		}

		/// <summary>
		/// Preview opens the first thumbnail in the panel by simulating a click on its button.
		/// </summary>
		private void ClickPanel() {
			if(imgpanel.Controls.Count > 0) {
				foreach(Control ctl in imgpanel.Controls) {
					if(ctl is ButtonCheckPanel) {
						imgpanel.ButtonOnClick(((ButtonCheckPanel)ctl).btn, null);
						break;
					}
				}
			}
		}

		/// <summary>
		/// The current item is picbox.Tag when a picture is shown, otherwise the player's file; the
		/// image panel finds the neighbouring button in the given direction, and a null result
		/// leaves the view as it is.
		/// </summary>
		private void GetNextImage(bool bForward) {
			string image = null;
			if(picbox.Visible) {
				image = picbox.Tag.ToString();
			}
			else {
				image = MediaPlayer.FileName;
			}
			Button b = imgpanel.GetNextImage(image, bForward);
			if(b != null) {
				imgpanel.ButtonOnClick(b, null);
			}
		}
		/// <summary>
		/// Sets each button except slideshow and delete to bstate and the button at iCtrID to the
		/// opposite. With the preview index and true, previous, next and view all are enabled and
		/// preview disabled; with false, the reverse.
		/// </summary>
		private void toogleImageToolbar(int iCtrID,  bool bstate) {
			foreach( ToolBarButton cnt in PictureToolBar.Buttons ) {
				if(PictureToolBar.Buttons.IndexOf(cnt) != PictureToolBar.Buttons.IndexOf(btnPicSlidesHow) && PictureToolBar.Buttons.IndexOf(cnt) != PictureToolBar.Buttons.IndexOf(btnPicDelete)) {
					if(PictureToolBar.Buttons.IndexOf(cnt) != iCtrID)
						cnt.Enabled = bstate;
					else
						cnt.Enabled = !bstate;
				}
			}
		}

		private void btnGo_Click(object sender, EventArgs e) {
			StopStart();
		}
		
		private void MediaPlayer_DragEnter(object sender, DragEventArgs e) {
			if(e.Data.GetDataPresent(DataFormats.Text))
				e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Keeps the media player's bounds equal to the container's whenever the container is
		/// resized.
		/// </summary>
		private void pnlImageContainer_SizeChanged(object sender, System.EventArgs e) {
			MediaPlayer.Top = pnlImageContainer.Top;
			MediaPlayer.Left = pnlImageContainer.Left;
			MediaPlayer.Width = pnlImageContainer.Width;
			MediaPlayer.Height = pnlImageContainer.Height;
		}
		private void mnuKeyWord_Click(object sender, EventArgs e) {
			KeyWords();
		}

		private void KeyWords() {
			Frm_KeyWords MyForm = new Frm_KeyWords(m_pImageManager);
			MyForm.ShowDialog(this);
			MyForm.Close();
			MyForm.Dispose();
		}
		private void btnViewAll_Click(object sender, System.EventArgs e) {
			AddToView(true);
		}
		
		/// <summary>
		/// Writes list rows to the URL database: the checked rows, the rows with at least one
		/// picture, video or audio item (OnlyMedia), or all rows (All). Cells are read by position:
		/// URL, pictures, video, audio, then three keywords, and the category is derived from the
		/// keywords. One UrlDataRow object is refilled and passed to AddDB for each row.
		/// </summary>
		private void AddDBFromFound(SaveDBType sdbType) {
			UrlDataRow dataRow = new UrlDataRow();
			
			m_URLDB.OpenDB();

			if (sdbType == SaveDBType.Checked) {
				for (int i = 0; i < this.listViewUrl.CheckedItems.Count; i++) {
					dataRow.sURL = this.listViewUrl.CheckedItems[i].SubItems[0].Text;
					// The count cells must hold plain integers, or int.Parse throws and the
					// remaining rows are not written.
					dataRow.iImageFound = int.Parse(this.listViewUrl.CheckedItems[i].SubItems[1].Text);					
					dataRow.iVideoFound = int.Parse(this.listViewUrl.CheckedItems[i].SubItems[2].Text);
					dataRow.iAudioFound = int.Parse(this.listViewUrl.CheckedItems[i].SubItems[3].Text);
					dataRow.sKW1 = this.listViewUrl.CheckedItems[i].SubItems[4].Text;
					dataRow.sKW2 = this.listViewUrl.CheckedItems[i].SubItems[5].Text;
					dataRow.sKW3 = this.listViewUrl.CheckedItems[i].SubItems[6].Text;
					dataRow.sCat = m_pImageManager.KeyWords.GetCategory(dataRow.sKW1, dataRow.sKW2, dataRow.sKW3);

					dataRow.sUsrName = "None";
					dataRow.sPWD = "None";
					dataRow.iID = 0;

					m_URLDB.AddDB(dataRow);
				}
			}
			else {
				for (int i = 0; i < this.listViewUrl.Items.Count; i++) {
					dataRow.sURL = this.listViewUrl.Items[i].SubItems[0].Text;
					dataRow.iImageFound = int.Parse(this.listViewUrl.Items[i].SubItems[1].Text);
					dataRow.iVideoFound = int.Parse(this.listViewUrl.Items[i].SubItems[2].Text);
					dataRow.iAudioFound = int.Parse(this.listViewUrl.Items[i].SubItems[3].Text);
					dataRow.sKW1 = this.listViewUrl.Items[i].SubItems[4].Text;
					dataRow.sKW2 = this.listViewUrl.Items[i].SubItems[5].Text;
					dataRow.sKW3 = this.listViewUrl.Items[i].SubItems[6].Text;
					dataRow.sCat = m_pImageManager.KeyWords.GetCategory(dataRow.sKW1, dataRow.sKW2, dataRow.sKW3);

					dataRow.sUsrName = "None";
					dataRow.sPWD = "None";
					dataRow.iID = 0;

					if ((sdbType == SaveDBType.OnlyMedia && (dataRow.iImageFound > 0 || dataRow.iAudioFound > 0 || dataRow.iVideoFound > 0)) || sdbType == SaveDBType.All)
						m_URLDB.AddDB(dataRow);
				}
			}

			m_URLDB.Refresh();
		}
		/// <summary>
		/// Sums the picture, video and audio cells of every row into the status bar; rows 3/0/1 and
		/// 2/1/0 give 7.
		/// </summary>
		private void FoundCount() {
			int iFound = 0;
			for (int i = 0; i < this.listViewUrl.Items.Count; i++) {
				iFound = iFound + int.Parse(this.listViewUrl.Items[i].SubItems[1].Text);
				iFound = iFound + int.Parse(this.listViewUrl.Items[i].SubItems[2].Text);
				iFound = iFound + int.Parse(this.listViewUrl.Items[i].SubItems[3].Text);
			}			
			pnlFound.Text = Convert.ToString(iFound);
		}
		
		private void btn_AddToTree_Click(object sender, EventArgs e) {
			AddToTree();
		}
		
		/// <summary>
		/// Queues the grid's selected URLs in a web automator, creating one if needed, with keys 0,
		/// 1, 2 in selection order; when no row is selected the grid's current URL, if any, is
		/// queued alone. After a stopped search the old tree is cleared first. The address box
		/// stays disabled until StopStart re-enables it.
		/// </summary>
		private void AddToTree() {
			int iKey = 0;
			if (m_bHasBeenProcessed) {
				treeView1.Nodes.Clear();
				m_bHasBeenProcessed = false;
			}
			m_TempHT.Clear();
			foreach (Object o in m_URLDB.GetSelectedURL(GridURL))
				m_TempHT.Add(iKey++, GridURL[(int) o, 0].ToString());
			if (iKey == 0 && GridURL.SelectedUrl != "")
				m_TempHT.Add(iKey++, GridURL.SelectedUrl);
			if (m_Auto == null)
				m_Auto = Automator.GetAutomator(this, m_SpSettings, m_pImageManager, AutomatorType.WebAutomator);
			m_Auto.AddUrls(m_TempHT, "");
			this.textUrl.Enabled = false;
		}
		private void panelmiddle_Resize(object sender, System.EventArgs e) {
		}

		private void splitter5_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e) {
			listViewUrlSize();
			this.Refresh();
		}

		private void menuDBFilter_Click(object sender, System.EventArgs e) {
			Filter();
		}

		private void Filter() {
			Frm_FilterDB MyForm = new Frm_FilterDB(m_URLDB);
			MyForm.ShowDialog(this);
			MyForm.Close();
			MyForm.Dispose();
		}

		private void menuDBDelete_Click(object sender, System.EventArgs e) {
			DBDelete();
		}

		/// <summary>
		/// Deletes each selected grid row by the URL in column 0; an exception ends the loop
		/// silently, and the grid is refreshed either way.
		/// </summary>
		private void DBDelete() {
			try {
				foreach (Object o in m_URLDB.GetSelectedURL(GridURL))
					m_URLDB.Delete(GridURL[(int) o, 0].ToString());
			}
			catch {
			}
			m_URLDB.Refresh();
		}

		private void menuAddDB_Click(object sender, System.EventArgs e) {
			DBAdd();
		}

		private void DBAdd() {
			Frm_AddDB MyForm = new Frm_AddDB(m_URLDB);
			MyForm.ShowDialog(this);
			MyForm.Close();
			MyForm.Dispose();
		}

		private void menuWebUpdate_Click(object sender, System.EventArgs e) {
			WebUpdate();
		}

		/// <summary>
		/// The web update dialog's static progress callbacks point at this form only while the
		/// dialog is open and are cleared afterwards.
		/// </summary>
		private void WebUpdate() {
			//Setup the Progress bar and operating status item for Web update parsing
			Frm_WebDB.m_ProgInit = new Utilities.fProgInit(ProgessInit);
			Frm_WebDB.m_ProgStep = new Utilities.fProgStep(ProgessStep);
			Frm_WebDB.m_ProgFinish = new Utilities.fProgFinish(ProgessFinish);
			Frm_WebDB MyForm = new Frm_WebDB(m_URLDB, m_SpSettings);
			MyForm.ShowDialog(this);
			MyForm.Close();
			MyForm.Dispose();
			//Reset after finish
			Frm_WebDB.m_ProgInit = null;
			Frm_WebDB.m_ProgStep = null;
			Frm_WebDB.m_ProgFinish = null;
		}

		private void splitter2_SplitterMoved_1(object sender, System.Windows.Forms.SplitterEventArgs e) {
			// The grid fills from under its caption label down to the splitter.
			this.GridURL.Top = this.lbURLDB.Top + this.lbURLDB.Height;
			this.GridURL.Height = this.splitter2.Top - this.GridURL.Top;
			listViewUrlSize();
			this.Refresh();
		}

		private void splitter1_SplitterMoved_1(object sender, System.Windows.Forms.SplitterEventArgs e) {
			panelmiddleSize(true);
			this.Refresh();
		}

		private void btnStop_Click(object sender, System.EventArgs e) {
			StopStart();
		}

		private void mnuDBFilter_Click(object sender, System.EventArgs e) {
			Filter();
		}

		private void mnuDBUpdate_Click(object sender, System.EventArgs e) {
			WebUpdate();
		}

		private void mnuDBAdd_Click(object sender, System.EventArgs e) {
			DBAdd();
		}

		private void mnuDBDelete_Click(object sender, System.EventArgs e) {
			DBDelete();
		}

		private void mnuSave_Click(object sender, System.EventArgs e) {
			Save();
		}

		/// <summary>
		/// Runs the save dialog, then a wait dialog that calls back into SaveMedia through the
		/// static Frm_Wait.m_SaveMedia delegate with the chosen layout, checked-only flag,
		/// folder-or-zip flag and target. The results count as saved when no media were to be saved
		/// or the wait dialog returns OK; in web mode the rows are then also written to the URL
		/// database. The static delegate is cleared afterwards.
		/// </summary>
		private void Save() {
			Frm_Save MyForm = new Frm_Save(m_SpSettings, m_AutoType);
			if (MyForm.ShowDialog(this) == DialogResult.OK) {

				//Get Results of enum and pass it to frm_save then process it by the SaveMedia returned
				Frm_Wait MyForm2 = new Frm_Wait("Saving...");
				Frm_Wait.m_SaveMedia = new fSaveMedia(SaveMedia);
				MyForm2.SaveMedia(MyForm.ResultMedia, MyForm.SaveMediaChecked, MyForm.SaveFolder, MyForm.Folder);

				if (MyForm.NoMediaSave || MyForm2.ShowDialog(this) == DialogResult.OK) {
					if (m_AutoType == AutomatorType.WebAutomator) {
						AddDBFromFound(MyForm.ResultDB);
					}
					m_bSaved = true;
				}

				Frm_Wait.m_SaveMedia = null;
				MyForm2.Close();
				MyForm2.Dispose();
			}
			MyForm.Dispose();
		}

		/// <summary>
		/// Copies the media of all rows, or only checked ones, either straight into the target
		/// folder or into TempZipFolder under TempOutputPath, which is then zipped to sZipFileName
		/// and deleted. A leftover temp folder is deleted first so its old files do not end up in
		/// the archive.
		/// </summary>
		private void SaveMedia(SaveMediaType smType, bool bChecked, bool bFolder, string sZipFileName) {
			string sUrl;
			string sTempPath = "";
			if (!bFolder)
			{
				//Setup the Progress bar and operating status item - created a delegate and register for Zip
				if (Utilities.Utils.m_ProgInit == null)
					Utilities.Utils.m_ProgInit = new Utilities.fProgInit(ProgessInit);

				if (Utilities.Utils.m_ProgStep == null)
					Utilities.Utils.m_ProgStep = new Utilities.fProgStep(ProgessStep);

				if (Utilities.Utils.m_ProgFinish == null)
					Utilities.Utils.m_ProgFinish = new Utilities.fProgFinish(ProgessFinish);

				//Setup the temp directory where the images will be zipped
				sTempPath = m_SpSettings.TempOutputPath + "\\TempZipFolder";

				if(System.IO.Directory.Exists(sTempPath))
					System.IO.Directory.Delete(sTempPath, true);
			}
				for (int i = 0; i < this.listViewUrl.Items.Count; i++) {
					sUrl = this.listViewUrl.Items[i].Text;
					if ((bChecked && this.listViewUrl.Items[i].Checked) || !bChecked)
						if (bFolder)
							m_pImageManager.CopyBinaryFiles(sUrl, smType, sZipFileName);
						else
							m_pImageManager.CopyBinaryFilesToTemp(sUrl, smType);
				}
			if (!bFolder) {
				Utilities.Utils.CreateZipFile(sTempPath, sZipFileName);
				System.IO.Directory.Delete(sTempPath, true);
			}
		}

		private void toolbarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
			// Positions follow the AddRange order: 0 save, 2 keywords, 3 search properties, 5 add
			// URL, 6 delete, 7 filter, 8 web update; 1 and 4 are separators.
			switch (toolbarMain.Buttons.IndexOf(e.Button)) {
				case 0:
					Save();
					break;
				case 1:
					break;
				case 2:
					KeyWords();
					break;
				case 4:
					break;
				case 3:
					Settings();
					break;
				case 5:
					DBAdd();
					break;
				case 6:
					DBDelete();
					break;
				case 7:
					Filter();
					break;
				case 8:
					WebUpdate();
					break;
			}
		}

		private void chckURLFound_CheckedChanged(object sender, System.EventArgs e) {
			// Copies the master check box state onto every row.
			foreach (ListViewItem item in listViewUrl.Items)
				item.Checked = chckURLFound.Checked;
		}

		private void treeView1_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			e.Effect = DragDropEffects.Copy;
		}

		private void treeView1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
			if (e.Data.GetDataPresent(DataFormats.Text))
				e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Any drop on the tree queues the grid's current selection, whatever was dragged, and
		/// DragOver always allows a copy.
		/// </summary>
		private void treeView1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			AddToTree();
		}

		private void btn_AddToView_Click(object sender, System.EventArgs e) {
			AddToView(false);
		}
		
		/// <summary>
		/// Shows thumbnails for all rows or only the selected ones, holding the form's monitor, the
		/// lock UpdateStatusListStarter also takes, for the whole refresh. The preview area is
		/// hidden behind the Loading label while the image manager fills imgpanel; with no rows to
		/// show, the panel keeps its old content.
		/// </summary>
		private void AddToView(bool bAll) {

			//Start Lock
			Monitor.Enter(this);
			// Do the button clicking thing
			this.Cursor = Cursors.WaitCursor;
			toogleImageToolbar(PictureToolBar.Buttons.IndexOf(btnPicPreview), false);  
			RestoreControls();
			pnlImageContainer.Visible = false;	
			DisplayDelSlideButtons(false);
			lblLoading.Visible = true;
			Refresh();
			if (bAll) {
				if (listViewUrl.Items.Count > 0) {
					string [] arrURLs = new string [listViewUrl.Items.Count];
					int iCount = 0;
					foreach (ListViewItem e in listViewUrl.Items) {
						arrURLs[iCount] = e.Text;
						iCount++;
					}

					m_pImageManager.DisplayImages(arrURLs, imgpanel);
				}
			}
			else {
				if (listViewUrl.SelectedItems.Count > 0) {
					string [] arrURLs = new string [listViewUrl.SelectedItems.Count];
					int iCount = 0;
					foreach (ListViewItem e in listViewUrl.SelectedItems) {
						arrURLs[iCount] = e.Text;
						iCount++;
					}

					m_pImageManager.DisplayImages(arrURLs, imgpanel);
				}
			}
			pnlImageContainer.Visible = true;
			DisplayDelSlideButtons(true);
			lblLoading.SendToBack();
			lblLoading.Visible = false;
			Refresh();
			this.Cursor = Cursors.Arrow;
			//End Lock
			Monitor.Pulse(this);
			Monitor.Exit(this);
		}
		
		private void btn_ViewRemove_Click(object sender, System.EventArgs e) {
			// A selected row is removed only when the image manager agrees to drop it from its
			// status list.
			foreach (ListViewItem m in this.listViewUrl.SelectedItems) {
				if (m_pImageManager.RemoveFromStatus(m.Text))
					m.Remove();
			}
		}

		/// <summary>
		/// Stops a running search first, using the menu caption as the running flag, then releases
		/// the player, automator, image data, database and keyword store, deletes both temporary
		/// folders and exits. Folder deletion errors, such as a file still in use, are ignored.
		/// </summary>
		private void MainForm_Closed(object sender, System.EventArgs e) {
			if (mnu_Search.Text == "&Stop Search") {
				StopStart();
			}
			MediaPlayer.Dispose();
			if (m_Auto != null)
				m_Auto.Dispose();
			if (m_pImageManager != null)
				m_pImageManager.Reset();
			if (m_URLDB != null && m_URLDB.IsOpened())
				m_URLDB.Close();
			if (m_pImageManager.KeyWords != null)
				m_pImageManager.KeyWords.Close();

			//if we had an aborted search because user closed the app clean the temporary media files
			string sTempPath = System.IO.Path.GetTempPath() + Utilities.Utils.TEMPDIR;
			if(System.IO.Directory.Exists(sTempPath)) {
				try {
					System.IO.Directory.Delete(sTempPath, true);
				}
				catch {}
			}		
			
			if(m_SpSettings != null) {
				
				sTempPath = m_SpSettings.TempOutputPath;
				if(System.IO.Directory.Exists(sTempPath)) {
					try {
						System.IO.Directory.Delete(sTempPath, true);
					}
					catch {}
				}

				m_SpSettings.Dispose();
			}
			GC.Collect();
			Application.Exit();
		}

		private void listViewUrl_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {

			// Sorts by the clicked column in the current order, then flips the order so the next
			// click on a column sorts the other way.
			SorterClass Sort = new SorterClass(e.Column, listViewUrl.Sorting);			
			listViewUrl.ListViewItemSorter = Sort;

			if (listViewUrl.Sorting == SortOrder.Ascending)
				listViewUrl.Sorting = SortOrder.Descending;
			else
				listViewUrl.Sorting = SortOrder.Ascending;
		}

		/// <summary>
		/// Any press on the player returns to the thumbnails; the view-all button also calls it
		/// with null arguments.
		/// </summary>
		private void MediaPlayer_MouseDown(Object obj, System.Windows.Forms.MouseEventArgs mea) {
			toogleImageToolbar(PictureToolBar.Buttons.IndexOf(btnPicPreview), false);
			RestoreControlsFromVideo();
		}

		private void lblImagePanel_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			// Dropping on the panel title shows the selected list rows.
			e.Effect = DragDropEffects.None;
			AddToView(false);
		}

		private void lblImagePanel_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
			if (e.Data.GetDataPresent("FromUrlView")) {
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void lblImagePanel_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			if (e.Data.GetDataPresent("FromUrlView")) {
				e.Effect = DragDropEffects.Copy;
			}		
		}

		/// <summary>
		/// Records whether rows were already selected at mouse-down; only then does the next mouse
		/// move start a drag.
		/// </summary>
		private void listViewUrl_MouseDown(object sender, MouseEventArgs e) {
			m_blistViewHasSelectedURL = false;
			if(listViewUrl.SelectedItems.Count > 0) {
				m_blistViewHasSelectedURL = true;
			}
		}

		private void listViewUrl_MouseMove(object sender, MouseEventArgs e) {
			if (m_blistViewHasSelectedURL && listViewUrl.SelectedItems.Count > 0) {	
				// The payload is the text FromUrlView, which the View_Drag handlers recognise; the
				// rows to show are read from the list's selection on drop. The flag is cleared so
				// one press starts at most one drag.
				string sData = "FromUrlView";
				listViewUrl.DoDragDrop(sData,DragDropEffects.Copy | DragDropEffects.Move);
			}
			m_blistViewHasSelectedURL = false;
		}
		private void listViewUrl_MouseUp(object sender, MouseEventArgs e) {
			m_blistViewHasSelectedURL = false;
		}
		private void View_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			// Only the FromUrlView text payload is accepted, and the drop shows the list's
			// selected rows.
			if (e.Data.GetDataPresent("Text") && e.Data.GetData(DataFormats.Text).Equals("FromUrlView")) {
				e.Effect = DragDropEffects.None;
				AddToView(false);
			}
		}

		private void View_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
			if (e.Data.GetDataPresent("Text") && e.Data.GetData(DataFormats.Text).Equals("FromUrlView")) {
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void View_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			if (e.Data.GetDataPresent("Text") && e.Data.GetData(DataFormats.Text).Equals("FromUrlView")) {
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Clicking the container's background returns to the thumbnails and flips the toolbar
		/// back.
		/// </summary>
		private void pnlImageContainer_Click(object sender, System.EventArgs e) {
			toogleImageToolbar(PictureToolBar.Buttons.IndexOf(btnPicPreview), false);
			RestoreControls();
		}
		/// <summary>
		/// Switches to web mode. The work runs in Function_Web_Search, handed to a modal wait
		/// dialog through the static Frm_Wait.m_Custom delegate, which is cleared afterwards.
		/// </summary>
		private void Web_Search() {
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			m_AutoType = AutomatorType.WebAutomator;
			Frm_Wait.m_Custom = new fCustom(Function_Web_Search);
			Frm_Wait MyForm = new Frm_Wait("Opening URL Database...");
			MyForm.ShowDialog(this);
			Frm_Wait.m_Custom = null;
			MyForm.Close();
			MyForm.Dispose();
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
		}
		/// <summary>
		/// Opens the URL database, creating it on first use, shows the database commands and grid,
		/// and gives the tree URL icons and its context menu. A local path left in the address box
		/// is cleared. The database area takes a quarter of the middle panel, e.g. 96 of 385
		/// pixels. The combo is set to Web Search under bChangingAutomatorType so its change
		/// handler does not call back in.
		/// </summary>
		private void Function_Web_Search() {
			if (m_URLDB == null) {
				m_URLDB = new URLDB(GridURL, m_pImageManager.KeyWords);
				GridURL.SetURLDB(m_URLDB);
				m_URLDB.addCustomDataTableStyle();
			}
			if (Directory.Exists(textUrl.Text) || File.Exists(textUrl.Text))
				this.textUrl.Text = "";
			toolBarBtnWebUpdate.Visible = true;
			toolBarBtnFilter.Visible = true;
			toolBarBtnDel.Visible = true;
			toolBarbtnViewAll.Visible = true;
			m_URLDB.OpenDB();
			treeView1.ImageList = imageList1;
			treeView1.ImageIndex = 3;
			treeView1.Enabled = true;
			treeView1.SelectedImageIndex = 1;
			treeView1.Nodes.Clear();
			m_pImageManager.LocalSearch = false;
			treeView1.ContextMenu = TreeViewMenu;
			splitter2.Enabled = true;
			panelDB.Height = this.panelmiddle.Height / 4;
			splitter2.Top = this.panelmiddle.Height / 4;
			lbURLDB.Text = "1. Type or select URL(s) from the list and add to the Treeview";
			this.btn_AddToTree.Text = "<<";
			this.btn_AddToTree.Enabled = true;
			this.btn_AddToTree.BackColor = btn_AddToView.BackColor;
			panelmiddleSize(false);
			this.GridURL.Enabled = true;
			ToogleDBMenu(true);
			m_URLDB.Refresh();
			bChangingAutomatorType = true;
			if(this.cboSearchType.Text != "Web Search")
				this.cboSearchType.Text = "Web Search";
			bChangingAutomatorType = false;
			this.Refresh();
			treeView1.Cursor = Cursors.Arrow;
		}

		private void panelDB_Resize(object sender, System.EventArgs e) {

		}

		private void panelTree_Resize(object sender, System.EventArgs e) {

		}

		/// <summary>
		/// On OK the search configuration dialog fills the address: a path in local mode, a
		/// fixed-up URL in web mode.
		/// </summary>
		private void btn_ImagePath_Click(object sender, System.EventArgs e) {
			Frm_SearchConfig MyForm = new Frm_SearchConfig(this, m_SpSettings, textUrl.Text, m_AutoType);
			if (MyForm.ShowDialog(this) == DialogResult.OK) {
				if (m_AutoType == AutomatorType.LocalAutomator)
					this.textUrl.Text = MyForm.txtOutputPath.Text;
				else
					this.textUrl.Text = Utilities.Utils.FixUrl(MyForm.txtUrl.Text);
			}
			MyForm.Close();
			MyForm.Dispose();
		}
	
		/// <summary>
		/// Splits a path at backslashes into at most 20 parts and merges them into the tree as
		/// nested nodes, so a path C:\a\b becomes C: &gt; a &gt; b, reusing existing nodes; from
		/// the 20th part on the remainder stays joined in the last part.
		/// </summary>
		public void AddFolderToTree(string sFolder) {
			string[] paths;
			int index;
			paths = sFolder.Split("\\".ToCharArray(), 20);
			index = 0;
			AddDir(null, ref index, ref paths);
			treeView1.ExpandAll();
		}

		/* Adds the parts of a path from index on as nested nodes under TheNode (the tree's root when null), reusing the nodes that exist. */
		private void AddDir(TreeNode TheNode, ref int index, ref string[] paths) {
			// Each recursion places one part and advances index; it stops once every part is
			// placed.
			if (index >= paths.Length)
				return;
			TreeNodeCollection Nodes = (TheNode == null) ? treeView1.Nodes : TheNode.Nodes;
			TreeNode SubNode = null;
			foreach (TreeNode tn in Nodes) {
				// Matching is exact and case-sensitive, so folders differing only in case become
				// separate nodes.
				if (tn.Text.Equals(paths[index])) {
					SubNode = tn;
					break;
				}
			}
			if (SubNode == null) {
				SubNode = new TreeNode(paths[index]);
				Nodes.Add(SubNode);
				// The icon depends on FullPath, which needs the node to be in the tree, so it is
				// set after Add.
				SetFolderIcon(SubNode);
			}
			index++;
			AddDir(SubNode, ref index, ref paths);
		}

		/* Adds strUrl under the node of strParentUrl, or as a root node when the parent is empty, the URL itself or not in the tree. */
		public void AddUrlToTreeView(int iKey, string strUrl, string strParentUrl) {
			// Uses the blocking Invoke, so the worker waits until the node exists and a later
			// child can find it by its parent URL.
			if (InvokeRequired) {
				Invoke(new MethodInvoker(delegate { AddUrlToTreeView(iKey, strUrl, strParentUrl); }));
				return;
			}
			TreeNode ParentNode = null;
			if (strParentUrl != "" && !strParentUrl.Equals(strUrl))
				ParentNode = GetNode(strParentUrl);
			TreeNode UrlNode = new TreeNode(strUrl);
			// Tag keeps the caller's key for this URL.
			UrlNode.Tag = iKey;
			if (ParentNode == null)
				treeView1.Nodes.Add(UrlNode);
			else {
				ParentNode.Nodes.Add(UrlNode);
				ParentNode.Expand();
			}
		}

		/// <summary>
		/// Icon 0 for a drive root, e.g. a node whose FullPath equals its path root, 1 for an
		/// existing directory, 2 for a file or anything else; an exception leaves the icon
		/// unchanged.
		/// </summary>
		private void SetFolderIcon(TreeNode TheNode) {
			try {
				if (Path.GetPathRoot(TheNode.FullPath) == TheNode.FullPath) {
					TheNode.ImageIndex = 0;
				}
				else if (Directory.Exists(TheNode.FullPath)) {
					TheNode.ImageIndex = 1;
				}
				else if (File.Exists(TheNode.FullPath)) {
					TheNode.ImageIndex = 2;
				}
				else {
					TheNode.ImageIndex = 2;
				}
			}
			catch {
			}
		}
  /* The following two functions are the delegate callbacks for the Utilities.fProgInit and Utilities.fpProgStep.
		This one gets called from the ImageManager class immediately after it knows how many items it has to work with. */

		public void ProgessInit(int iMax, string sComment) {
			// Sizes the status panel at 6 pixels per comment character, e.g. 20 characters give
			// 120, and resets the bar to the range 0 to iMax with step 1.
			if (InvokeRequired) {
				BeginInvoke(new MethodInvoker(delegate { ProgessInit(iMax, sComment); }));
				return;
			}
			pnlProgess.Text = sComment;
			pnlProgess.Width = sComment.Length * 6;
			statusBar1.Refresh();
			progressBar1.Minimum = 0;
			progressBar1.Maximum = iMax;
			progressBar1.Value = 0;
			progressBar1.Step = 1;
			Refresh();
		}
		/* The following two functions are the delegate callbacks for the Utilities.fProgInit and Utilities.fpProgStep.
					This one gets called from the ImageManager class immediately after it does a single ProgressBar Step. */
		public void ProgessStep() {
			// Wraps back to 0 on reaching the maximum, so more steps than announced keep cycling
			// instead of sticking at full.
			if (InvokeRequired) {
				BeginInvoke(new MethodInvoker(delegate { ProgessStep(); }));
				return;
			}
			this.progressBar1.PerformStep();

			if (progressBar1.Value >= progressBar1.Maximum)
				progressBar1.Value = 0;

			progressBar1.Refresh();
			statusBar1.Refresh();
		}

		/* The following two functions are the delegate callbacks for the Utilities.fProgInit and Utilities.fpProgStepDown.
							This one gets called from the MediaSearcher class to update status when an URL is finish processing. */
		public void ProgessStepDown(string strUrl) {
			//Increment Ticks
			m_lLastUrlTicks = DateTime.Now.Ticks;
			// Unlike the other callbacks it does not marshal to the UI thread; it resets the
			// watchdog clock and updates the URL's status.
			m_pImageManager.updateUrlStatus(strUrl);
		}
		/* The following callbacks also get called from the ImageManager Class.  It gets called when the ImageManager instance
				knows that it is done filling the ProgressBar that's sitting in the statusbar. */
		public void ProgessFinish() {
			// Empties the bar and collapses the comment panel to width 0.
			if (InvokeRequired) {
				BeginInvoke(new MethodInvoker(delegate { ProgessFinish(); }));
				return;
			}
			//This one will set the ProgessBar to 0% once again

			progressBar1.Value = 0;
			pnlProgess.Width = 0;
			progressBar1.Refresh();
			Refresh();

		}

		private void menuDBPreview_Click(object sender, System.EventArgs e) {

			// Opens each selected grid row's URL from column 0 in an external browser process; an
			// exception ends the loop silently.
			try {
				foreach (Object o in m_URLDB.GetSelectedURL(GridURL)) {
					System.Diagnostics.Process.Start("IExplore.exe", GridURL[(int) o, 0].ToString());
				}
			}
			catch {
			}
		}
		/// <summary>
		/// Switches to local mode: keeps the address only if it names an existing file or folder,
		/// collapses the database area to its caption, disables the database commands, closes the
		/// database if open, and gives the tree folder icons and no context menu. The combo is set
		/// to Computer Search under bChangingAutomatorType, as in Function_Web_Search.
		/// </summary>
		private void Local_Search() {
			//Validate if the URL contains a local filename or URL entered when the search type is toggled
			if (!(Directory.Exists(textUrl.Text) || File.Exists(textUrl.Text)))
				this.textUrl.Text = "";
			m_TempHT.Clear();
			btnGo.Visible = true;
			btnStop.Visible = false;
			toolBarBtnWebUpdate.Visible = false;
			toolBarBtnFilter.Visible = false;
			toolBarBtnDel.Visible = false;
			toolBarbtnViewAll.Visible = false;
			this.splitter2.Top = 0;
			GridURL.Enabled = false;
			if (m_URLDB != null)
				m_URLDB.Close();
			ToogleDBMenu(false);
			splitter2.Enabled = false;
			panelDB.Height = this.lbURLDB.Height;
			btn_AddToTree.Text = "▲";
			btn_AddToTree.Enabled = false;
			btn_AddToTree.BackColor = lbURLDB.BackColor;
			lbURLDB.Text = "1. Type or select Path using the '...' button";
			m_AutoType = AutomatorType.LocalAutomator;
			m_pImageManager.LocalSearch = true;
			treeView1.ContextMenu = null;
			treeView1.Cursor = Cursors.No;
			treeView1.ImageList = imageListFolder;
			treeView1.ImageIndex = 3;
			treeView1.Nodes.Clear();
			panelmiddleSize(false);
			bChangingAutomatorType = true;
			if(this.cboSearchType.Text != "Computer Search")
				this.cboSearchType.Text = "Computer Search";
			bChangingAutomatorType = false;
			this.Refresh();
		}

		private void cboSearchType_SelectedIndexChanged(object sender, System.EventArgs e) {
			// User changes of the combo switch mode; changes made by the mode methods themselves
			// are ignored through the guard flag.
			if (!bChangingAutomatorType) {
				if (this.cboSearchType.Text == "Computer Search") {
					this.Local_Search();
				}
				else {
					this.Web_Search();
				}
			}
		}
		private void mnu_Proxy_Click(object sender, System.EventArgs e) {
			Frm_Proxy MyForm = new Frm_Proxy(m_SpSettings);
			MyForm.ShowDialog(this);
			MyForm.Close();
			MyForm.Dispose();
		}

		/// <summary>
		/// Needs web mode to have been entered once, since m_URLDB is only created there.
		/// </summary>
		public SiteCredentencial GetCredentials(string strUrl) {
			return m_URLDB.GetCredentials(strUrl);
		}

		private void menuRegister_Click(object sender, System.EventArgs e) {
			Frm_Register MyForm = new Frm_Register(m_SpSettings);
			MyForm.ShowDialog(this);
			MyForm.Close();
			MyForm.Dispose();
		}

		private void menuAutoSet_Click(object sender, System.EventArgs e) {
			Frm_Automation MyForm = new Frm_Automation(m_SpSettings);
			MyForm.ShowDialog(this);
			MyForm.Close();
			MyForm.Dispose();		
		}

		private void pictureBox1_Click(object sender, System.EventArgs e) {
			System.Diagnostics.Process.Start("http://www.PriraDor.com");				
		}	

		private void MainForm_Load(object sender, System.EventArgs e) {

		}

		private void mnu_Content_Click(object sender, System.EventArgs e) {
			System.Windows.Forms.HelpNavigator navHelp = HelpNavigator.TableOfContents;
			// Opens the help file from the executable's folder at its table of contents.
			System.Windows.Forms.Help.ShowHelp(this, Path.GetDirectoryName(Application.ExecutablePath) + @"\" + APPCONSTANTS.helpfile, navHelp);
		}
	}		
}
