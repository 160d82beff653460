/*
 * Dialog for the spider's search settings: which container types to explore, which media formats
 * to accept, a minimum media size, and either a local file or folder source or a web URL. The
 * constructor loads current values from the SpiderSettings object and the static Utils flags. It
 * disables the source group that does not match the automator type, and shows each Office checkbox
 * only when the registered application version is above its threshold. The browse button fills
 * m_sPath and the path box. OK validates the enabled source, writes sizes, formats and flags back,
 * saves both settings groups and sets DialogResult to OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using Utilities;

namespace Spider
{
	/// <summary>
	/// Summary description for Frm_SearchConfig.
	/// </summary>
	public class Frm_SearchConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.FolderBrowserDialog folderBrowser;
		private MainForm m_pMainForm;
		private SpiderSettings m_pSettings;
		private System.Windows.Forms.GroupBox Box;
		private System.Windows.Forms.CheckBox chkZip;
		private System.Windows.Forms.OpenFileDialog openFile;
		private System.Windows.Forms.TrackBar trackBarSize;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkPPT;
		private System.Windows.Forms.CheckBox chkXL;
		private System.Windows.Forms.CheckBox chkWrd;
		private System.Windows.Forms.Label lblSize;
		private string m_sFileFilter;
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Single-element array holding the chosen source path; the constructor seeds it from sPath
		/// and the browse handler overwrites it with the picked folder or file.
		/// </summary>
		private string[] m_sPath;
		private System.Windows.Forms.GroupBox groupBoxLocal;
		private System.Windows.Forms.RadioButton radZip;
		private System.Windows.Forms.RadioButton radFolder;
		private System.Windows.Forms.Button btn_ImagePath;
		public System.Windows.Forms.TextBox txtOutputPath;
		private System.Windows.Forms.Label lblSourceDesc;
		private System.Windows.Forms.GroupBox groupBoxWeb;
		private System.Windows.Forms.Button btn_WebPrev;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set to true by the Cancel handler; because Cancel also returns DialogResult.OK, the
		/// caller can tell a cancel apart only through this field.
		/// </summary>
		public bool m_bClosing = false;

		public Frm_SearchConfig(MainForm pMainForm, SpiderSettings pSettings, string sPath, AutomatorType AuType)
		{
			m_pMainForm = pMainForm;
			m_pSettings = pSettings;
			m_sPath = new string[1];

			InitializeComponent();

			// The track bar counts in 5 kB steps, so bytes are divided by 1024 and then by 5 with
			// truncation: 51200 bytes gives 50 kB and position 10, and 7168 bytes gives position
			// 1. The result must fall within the designer's 0 to 20 range, or the TrackBar rejects
			// it.
			trackBarSize.Value = m_pSettings.MinFileSize/1024/5;
			// Position 0 is shown as 1 kB rather than 0, matching the save in the OK handler,
			// which stores 1024 bytes for position 0.
			lblSize.Text = (trackBarSize.Value == 0 ? 1 : trackBarSize.Value*5).ToString() + " kB";

			m_sPath[0] = sPath;

			if (AuType == AutomatorType.LocalAutomator)
			{
				groupBoxWeb.Enabled = false;
				// A local path that is not an existing directory clears m_sPath[0], even when it
				// names a file; an existing file switches to single-file mode, and anything else
				// empties the path box.
				if (sPath.Length > 0)
				{
					txtOutputPath.Text = sPath;
					if (!System.IO.Directory.Exists (sPath))
					{
						if (System.IO.File.Exists (sPath))
						{
							radZip.Checked = true;
							radFolder.Checked = false;
							// Checking radZip raises radZip_CheckedChanged, which empties the path
							// box, so the path is written again here.
							txtOutputPath.Text = sPath;
						}
						else
							txtOutputPath.Text = "";
						m_sPath[0] = "";
					}
				}
			}
			else
			{
				groupBoxLocal.Enabled = false;
				txtUrl.Text = sPath;	// Update Spider Url
			}

			// These static flags override the designer's default checked states.
			chkZip.Checked = Utils.m_bZip;

			m_sFileFilter = "Zip Files|*.zip";

			// Each Office type adds a description|pattern pair to the open-file filter only when
			// its checkbox is made visible.
			if (Utils.GetVersionFromReg (Utils.PPTAPP) > 8)
			{
				chkPPT.Visible = true;
				chkPPT.Checked = Utils.m_bPpt;
				m_sFileFilter +="|PowerPoint Pesentations|*.ppt;*.pot";
			}

			if (Utils.GetVersionFromReg (Utils.XLAPP) > 8)
			{
				chkXL.Visible = true;
				chkXL.Checked = Utils.m_bXL;
				m_sFileFilter +="|Excel WorkBooks|*.xls;*.xlt";
			}

			if (Utils.GetVersionFromReg (Utils.WRDAPP) > 7)
			{
				chkWrd.Visible = true;
				chkWrd.Checked = Utils.m_bWrd;
				m_sFileFilter +="|Word Documents|*.doc;*.dot";
			}

			// This will populate checkedListBox1 with media formats
			m_pSettings.PopulateMedia (checkedListBox1);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Frm_SearchConfig));
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.Box = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.chkXL = new System.Windows.Forms.CheckBox();
			this.chkWrd = new System.Windows.Forms.CheckBox();
			this.chkPPT = new System.Windows.Forms.CheckBox();
			this.chkZip = new System.Windows.Forms.CheckBox();
			this.trackBarSize = new System.Windows.Forms.TrackBar();
			this.lblSize = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.openFile = new System.Windows.Forms.OpenFileDialog();
			this.groupBoxLocal = new System.Windows.Forms.GroupBox();
			this.radZip = new System.Windows.Forms.RadioButton();
			this.radFolder = new System.Windows.Forms.RadioButton();
			this.btn_ImagePath = new System.Windows.Forms.Button();
			this.txtOutputPath = new System.Windows.Forms.TextBox();
			this.lblSourceDesc = new System.Windows.Forms.Label();
			this.groupBoxWeb = new System.Windows.Forms.GroupBox();
			this.btn_WebPrev = new System.Windows.Forms.Button();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.Box.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSize)).BeginInit();
			this.groupBoxLocal.SuspendLayout();
			this.groupBoxWeb.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_OK
			// 
			this.btn_OK.BackColor = System.Drawing.Color.Khaki;
			this.btn_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_OK.Location = new System.Drawing.Point(114, 456);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(70, 25);
			this.btn_OK.TabIndex = 19;
			this.btn_OK.Text = "&OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.BackColor = System.Drawing.Color.Khaki;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_Cancel.Location = new System.Drawing.Point(210, 456);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(70, 25);
			this.btn_Cancel.TabIndex = 20;
			this.btn_Cancel.Text = "&Cancel";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// Box
			// 
			this.Box.Controls.Add(this.label3);
			this.Box.Controls.Add(this.checkedListBox1);
			this.Box.Controls.Add(this.chkXL);
			this.Box.Controls.Add(this.chkWrd);
			this.Box.Controls.Add(this.chkPPT);
			this.Box.Controls.Add(this.chkZip);
			this.Box.Controls.Add(this.trackBarSize);
			this.Box.Controls.Add(this.lblSize);
			this.Box.Controls.Add(this.label2);
			this.Box.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Box.Location = new System.Drawing.Point(9, 0);
			this.Box.Name = "Box";
			this.Box.Size = new System.Drawing.Size(376, 241);
			this.Box.TabIndex = 0;
			this.Box.TabStop = false;
			// 
			// label3
			// 
			this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label3.Location = new System.Drawing.Point(76, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(224, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Media &types available for display:";
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.checkedListBox1.Location = new System.Drawing.Point(76, 80);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(224, 109);
			this.checkedListBox1.Sorted = true;
			this.checkedListBox1.TabIndex = 6;
			this.toolTip1.SetToolTip(this.checkedListBox1, "Check or Unchecked for desired Media search or exclusion");
			// 
			// chkXL
			// 
			this.chkXL.Checked = true;
			this.chkXL.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkXL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkXL.Location = new System.Drawing.Point(168, 40);
			this.chkXL.Name = "chkXL";
			this.chkXL.Size = new System.Drawing.Size(160, 16);
			this.chkXL.TabIndex = 4;
			this.chkXL.Text = "Explore &Excel Workbooks";
			this.toolTip1.SetToolTip(this.chkXL, "Check to search Media in Excel files");
			this.chkXL.Visible = false;
			// 
			// chkWrd
			// 
			this.chkWrd.Checked = true;
			this.chkWrd.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkWrd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkWrd.Location = new System.Drawing.Point(12, 40);
			this.chkWrd.Name = "chkWrd";
			this.chkWrd.Size = new System.Drawing.Size(152, 16);
			this.chkWrd.TabIndex = 3;
			this.chkWrd.Text = "Explore &Word Documents";
			this.toolTip1.SetToolTip(this.chkWrd, "Check to search Media in Word files");
			this.chkWrd.Visible = false;
			// 
			// chkPPT
			// 
			this.chkPPT.Checked = true;
			this.chkPPT.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkPPT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkPPT.Location = new System.Drawing.Point(168, 16);
			this.chkPPT.Name = "chkPPT";
			this.chkPPT.Size = new System.Drawing.Size(196, 16);
			this.chkPPT.TabIndex = 2;
			this.chkPPT.Text = "Explore &PowerPoint Presentations";
			this.toolTip1.SetToolTip(this.chkPPT, "Check to search Media in powerpoint files");
			this.chkPPT.Visible = false;
			// 
			// chkZip
			// 
			this.chkZip.Checked = true;
			this.chkZip.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkZip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkZip.Location = new System.Drawing.Point(12, 16);
			this.chkZip.Name = "chkZip";
			this.chkZip.Size = new System.Drawing.Size(112, 16);
			this.chkZip.TabIndex = 1;
			this.chkZip.Text = "Explore &Zip Files";
			this.toolTip1.SetToolTip(this.chkZip, "Check to search Media in zip files");
			// 
			// trackBarSize
			// 
			this.trackBarSize.Location = new System.Drawing.Point(157, 192);
			this.trackBarSize.Maximum = 20;
			this.trackBarSize.Name = "trackBarSize";
			this.trackBarSize.Size = new System.Drawing.Size(142, 42);
			this.trackBarSize.TabIndex = 8;
			this.toolTip1.SetToolTip(this.trackBarSize, "Set minimum media file size");
			this.trackBarSize.Scroll += new System.EventHandler(this.trackBarSize_Scroll);
			// 
			// lblSize
			// 
			this.lblSize.Location = new System.Drawing.Point(305, 208);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(48, 16);
			this.lblSize.TabIndex = 9;
			this.lblSize.Text = "1 kB";
			this.lblSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(28, 208);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Media Minimum &Size:";
			// 
			// groupBoxLocal
			// 
			this.groupBoxLocal.Controls.Add(this.radZip);
			this.groupBoxLocal.Controls.Add(this.radFolder);
			this.groupBoxLocal.Controls.Add(this.btn_ImagePath);
			this.groupBoxLocal.Controls.Add(this.txtOutputPath);
			this.groupBoxLocal.Controls.Add(this.lblSourceDesc);
			this.groupBoxLocal.Location = new System.Drawing.Point(8, 248);
			this.groupBoxLocal.Name = "groupBoxLocal";
			this.groupBoxLocal.Size = new System.Drawing.Size(376, 96);
			this.groupBoxLocal.TabIndex = 0;
			this.groupBoxLocal.TabStop = false;
			this.groupBoxLocal.Text = "Local Search";
			// 
			// radZip
			// 
			this.radZip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radZip.Location = new System.Drawing.Point(8, 24);
			this.radZip.Name = "radZip";
			this.radZip.Size = new System.Drawing.Size(192, 16);
			this.radZip.TabIndex = 10;
			this.radZip.Text = "Select Zip or Microsoft &Office File";
			this.radZip.CheckedChanged += new System.EventHandler(this.radZip_CheckedChanged);
			// 
			// radFolder
			// 
			this.radFolder.Checked = true;
			this.radFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radFolder.Location = new System.Drawing.Point(248, 24);
			this.radFolder.Name = "radFolder";
			this.radFolder.Size = new System.Drawing.Size(96, 16);
			this.radFolder.TabIndex = 11;
			this.radFolder.TabStop = true;
			this.radFolder.Text = "Select &Folder";
			this.radFolder.CheckedChanged += new System.EventHandler(this.radFolder_CheckedChanged);
			// 
			// btn_ImagePath
			// 
			this.btn_ImagePath.BackColor = System.Drawing.Color.Khaki;
			this.btn_ImagePath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_ImagePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.btn_ImagePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btn_ImagePath.Location = new System.Drawing.Point(344, 64);
			this.btn_ImagePath.Name = "btn_ImagePath";
			this.btn_ImagePath.Size = new System.Drawing.Size(24, 20);
			this.btn_ImagePath.TabIndex = 14;
			this.btn_ImagePath.Text = "...";
			this.btn_ImagePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.btn_ImagePath, "Browse");
			this.btn_ImagePath.Click += new System.EventHandler(this.btn_ImagePath_Click);
			// 
			// txtOutputPath
			// 
			this.txtOutputPath.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.txtOutputPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOutputPath.Location = new System.Drawing.Point(8, 64);
			this.txtOutputPath.Name = "txtOutputPath";
			this.txtOutputPath.Size = new System.Drawing.Size(336, 20);
			this.txtOutputPath.TabIndex = 13;
			this.txtOutputPath.Text = "";
			this.toolTip1.SetToolTip(this.txtOutputPath, "Enter file or folder path");
			// 
			// lblSourceDesc
			// 
			this.lblSourceDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSourceDesc.Location = new System.Drawing.Point(8, 48);
			this.lblSourceDesc.Name = "lblSourceDesc";
			this.lblSourceDesc.Size = new System.Drawing.Size(264, 16);
			this.lblSourceDesc.TabIndex = 12;
			this.lblSourceDesc.Text = "Media &Source Folder:";
			// 
			// groupBoxWeb
			// 
			this.groupBoxWeb.Controls.Add(this.btn_WebPrev);
			this.groupBoxWeb.Controls.Add(this.txtUrl);
			this.groupBoxWeb.Controls.Add(this.label1);
			this.groupBoxWeb.Location = new System.Drawing.Point(8, 352);
			this.groupBoxWeb.Name = "groupBoxWeb";
			this.groupBoxWeb.Size = new System.Drawing.Size(376, 96);
			this.groupBoxWeb.TabIndex = 0;
			this.groupBoxWeb.TabStop = false;
			this.groupBoxWeb.Text = "Web Search";
			// 
			// btn_WebPrev
			// 
			this.btn_WebPrev.BackColor = System.Drawing.Color.Khaki;
			this.btn_WebPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_WebPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn_WebPrev.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btn_WebPrev.Location = new System.Drawing.Point(312, 48);
			this.btn_WebPrev.Name = "btn_WebPrev";
			this.btn_WebPrev.Size = new System.Drawing.Size(56, 20);
			this.btn_WebPrev.TabIndex = 17;
			this.btn_WebPrev.Text = "Previe&w";
			this.btn_WebPrev.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.btn_WebPrev, "Preview in Web Browser");
			this.btn_WebPrev.Click += new System.EventHandler(this.btn_WebPrev_Click);
			// 
			// txtUrl
			// 
			this.txtUrl.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.txtUrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUrl.Location = new System.Drawing.Point(8, 48);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(304, 20);
			this.txtUrl.TabIndex = 15;
			this.txtUrl.Text = "";
			this.toolTip1.SetToolTip(this.txtUrl, "Enter URL: http://www.mediasite.example");
			// 
			// label1
			// 
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(264, 16);
			this.label1.TabIndex = 15;
			this.label1.Text = "Web Site &URL:";
			// 
			// Frm_SearchConfig
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(394, 490);
			this.Controls.Add(this.groupBoxWeb);
			this.Controls.Add(this.groupBoxLocal);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.Box);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Frm_SearchConfig";
			this.ShowInTaskbar = false;
			this.Text = "Media Search Settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Frm_SearchConfig_Closing);
			this.Box.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBarSize)).EndInit();
			this.groupBoxLocal.ResumeLayout(false);
			this.groupBoxWeb.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_ImagePath_Click(object sender, System.EventArgs e)
		{
			if (radFolder.Checked)
			{
				// The browser starts in the current folder only when the box already holds an
				// existing directory.
				if (txtOutputPath.Text != "" && System.IO.Directory.Exists (txtOutputPath.Text))
					folderBrowser.SelectedPath = txtOutputPath.Text;

					folderBrowser.Description = "Select the folder containing the Media files to Extract.";
					folderBrowser.ShowNewFolderButton = false;

					if ( folderBrowser.ShowDialog() == DialogResult.OK)
					{
						m_sPath[0] = folderBrowser.SelectedPath;
						txtOutputPath.Text = m_sPath[0];
					}
					folderBrowser.Dispose();
			}
		  else
			{
				if (txtOutputPath.Text != "" && System.IO.File.Exists (txtOutputPath.Text))
					openFile.FileName = (txtOutputPath.Text);

				openFile.Filter = m_sFileFilter;
				openFile.Multiselect = false;

				if (DialogResult.OK == openFile.ShowDialog())
				{
					m_sPath[0] = openFile.FileName;
					txtOutputPath.Text = m_sPath[0];
				}
			}
		}

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			int nsum = 0;
			foreach(Control ctrl in Controls)
			{
				if (ctrl is CheckBox)
				{
					if (((CheckBox)ctrl).Checked) nsum++;
				}
			}
			for (int i = 0; i < checkedListBox1.Items.Count; i++)
			{
				if (checkedListBox1.GetItemChecked(i)) nsum++;
			}

			// Only the enabled source group is validated; the local group is enabled only for the
			// local automator.
			if (groupBoxLocal.Enabled)
			{
				if (radZip.Checked)
				{
					if (txtOutputPath.Text == "" || !System.IO.File.Exists (txtOutputPath.Text))
					{
						MessageBox.Show ("Please enter a valid file name", "File selection error", MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						return;
					}
				}
				else
				{
					if (txtOutputPath.Text == "" || !System.IO.Directory.Exists (txtOutputPath.Text))
					{
						MessageBox.Show ("Please enter a valid folder name", "Folder selection error", MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						return;
					}
				}
			}
			else
			{
				// Restore timeout value
				m_pSettings.WaitTimeOut = SpiderSettings.bWaitUntilTimeOut;

				try
				{
					// The Uri is built only to raise UriFormatException on bad input; an empty URL
					// skips this check.
					if (txtUrl.Text != "")
                        new Uri (Utils.FixUrl (txtUrl.Text)); //just to handle http schema
				}
				catch (UriFormatException)
				{
					MessageBox.Show ("Invalid URI:" + txtUrl.Text, "Entry Error", MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}
			}

			m_pSettings.UpdateFormatUsage (checkedListBox1);
			// Converts the track position back to bytes: position 4 gives 20 kB, which is 20480
			// bytes, and position 0 gives 1024 bytes.
			m_pSettings.MinFileSize = (trackBarSize.Value == 0 ? 1 : trackBarSize.Value*5)*1024;

			// In single-file mode every container flag is forced true, so the chosen zip or Office
			// file is explored even though its checkboxes are disabled.
			Utils.SetValues (m_pSettings, radFolder.Checked, chkZip.Checked || radZip.Checked,
				chkPPT.Checked || radZip.Checked, chkWrd.Checked || radZip.Checked, chkXL.Checked || radZip.Checked,
				0, m_pSettings.MinFileSize);

			m_pSettings.SaveGetMediaSettings(true);
			m_pSettings.SaveGetSettings (true);

			DialogResult = DialogResult.OK;
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			m_bClosing = true;
			// This handler runs after the button has applied its Cancel result, so the form closes
			// with OK.
			DialogResult = DialogResult.OK;
		}

		private void radFolder_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switching modes empties the path box, because an entry made for one mode is invalid
			// in the other.
			lblSourceDesc.Text = "Select &Folder";
			chkZip.Enabled = true;
			chkWrd.Enabled = true;
			chkXL.Enabled = true;
			chkPPT.Enabled = true;
			txtOutputPath.Text = "";
		}

		private void radZip_CheckedChanged(object sender, System.EventArgs e)
		{
			lblSourceDesc.Text = "Select Zip or Microsoft &Office Files";
			// In single-file mode the container checkboxes are disabled; the OK handler treats all
			// of them as checked.
			chkZip.Enabled = false;
			chkWrd.Enabled = false;
			chkXL.Enabled = false;
			chkPPT.Enabled = false;
			txtOutputPath.Text = "";
		}

		private void Frm_SearchConfig_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void trackBarSize_Scroll(object sender, System.EventArgs e)
		{
			// Uses the same mapping as the constructor, so the label matches the size that OK will
			// save.
			lblSize.Text = (trackBarSize.Value == 0 ? 1 : trackBarSize.Value*5).ToString() + " kB";
		}

		private void btn_WebPrev_Click(object sender, System.EventArgs e)
		{
			try
			{
                // The FixUrl result is used only for validation; the browser is given the raw text
                // from the box.
                new Uri (Utils.FixUrl (txtUrl.Text)); //just to handle http schema
			}
			catch (UriFormatException)
			{
				MessageBox.Show ("Invalid URI:" + txtUrl.Text, "Entry Error", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			// Open Using Web Browser
			System.Diagnostics.Process.Start("IExplore.exe",txtUrl.Text);
		}

	}
}
