/*
 * Lets the user update the URL database through the Web Service: on load it asks for the
 * categories and keywords offered to the registered user's key and keeps them in m_strKeyCat. Each
 * change of category refills the keyword list from that array. The Download and Upload buttons
 * both go through the shared URLDB and drive the main window's progress bar through the static
 * delegates m_ProgInit, m_ProgStep and m_ProgFinish. Those delegates are called without a null
 * check, so they must be set before either button is clicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// Dialog for the Web Update of the URL database: download URLs from the All Media Extractor
	/// Web Service by category and keyword, or upload the local database to it.
	/// </summary>
	public class Frm_WebDB : System.Windows.Forms.Form
	{
		//The main window's progress bar, set by the main window while the dialog is shown
		public static Utilities.fProgInit m_ProgInit;
		public static Utilities.fProgStep m_ProgStep;
		public static Utilities.fProgFinish m_ProgFinish;

		private System.Windows.Forms.GroupBox grpDownload;
		private System.Windows.Forms.Label lblCat;
		private System.Windows.Forms.ComboBox cboCat;
		private System.Windows.Forms.Label lblKW;
		private System.Windows.Forms.ComboBox cboKW;
		private System.Windows.Forms.Button btnDownload;
		private System.Windows.Forms.GroupBox grpUpload;
		private System.Windows.Forms.CheckBox chkPassword;
		private System.Windows.Forms.Button btnUpload;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ToolTip toolTip1;

		private URLDB m_URLDB;
		private SpiderSettings m_SpSettings;
		/// <summary>
		/// Categories and keywords received on load. Null makes the form disable both groups, and
		/// cboCat_SelectedIndexChanged hands it to FillKeyWordCombo to fill the keyword list for
		/// the chosen category.
		/// </summary>
		private string[] m_strKeyCat;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Frm_WebDB(URLDB pURLDB, SpiderSettings pSpiderSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_URLDB = pURLDB;
			m_SpSettings = pSpiderSettings;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.grpDownload = new System.Windows.Forms.GroupBox();
			this.lblCat = new System.Windows.Forms.Label();
			this.cboCat = new System.Windows.Forms.ComboBox();
			this.lblKW = new System.Windows.Forms.Label();
			this.cboKW = new System.Windows.Forms.ComboBox();
			this.btnDownload = new System.Windows.Forms.Button();
			this.grpUpload = new System.Windows.Forms.GroupBox();
			this.chkPassword = new System.Windows.Forms.CheckBox();
			this.btnUpload = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.grpDownload.SuspendLayout();
			this.grpUpload.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpDownload
			// 
			this.grpDownload.Controls.Add(this.lblCat);
			this.grpDownload.Controls.Add(this.cboCat);
			this.grpDownload.Controls.Add(this.lblKW);
			this.grpDownload.Controls.Add(this.cboKW);
			this.grpDownload.Controls.Add(this.btnDownload);
			this.grpDownload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpDownload.Location = new System.Drawing.Point(16, 8);
			this.grpDownload.Name = "grpDownload";
			this.grpDownload.Size = new System.Drawing.Size(296, 104);
			this.grpDownload.TabIndex = 0;
			this.grpDownload.TabStop = false;
			this.grpDownload.Text = "Download URLs from the Web";
			// 
			// lblCat
			// 
			this.lblCat.Location = new System.Drawing.Point(8, 20);
			this.lblCat.Name = "lblCat";
			this.lblCat.Size = new System.Drawing.Size(136, 16);
			this.lblCat.TabIndex = 0;
			this.lblCat.Text = "&Category:";
			// 
			// cboCat
			// 
			this.cboCat.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.cboCat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCat.Location = new System.Drawing.Point(8, 36);
			this.cboCat.Name = "cboCat";
			this.cboCat.Size = new System.Drawing.Size(136, 21);
			this.cboCat.Sorted = true;
			this.cboCat.TabIndex = 1;
			this.toolTip1.SetToolTip(this.cboCat, "Select the category of the URLs to download");
			this.cboCat.SelectedIndexChanged += new System.EventHandler(this.cboCat_SelectedIndexChanged);
			// 
			// lblKW
			// 
			this.lblKW.Location = new System.Drawing.Point(152, 20);
			this.lblKW.Name = "lblKW";
			this.lblKW.Size = new System.Drawing.Size(136, 16);
			this.lblKW.TabIndex = 2;
			this.lblKW.Text = "&Keyword:";
			// 
			// cboKW
			// 
			this.cboKW.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.cboKW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboKW.Location = new System.Drawing.Point(152, 36);
			this.cboKW.Name = "cboKW";
			this.cboKW.Size = new System.Drawing.Size(136, 21);
			this.cboKW.Sorted = true;
			this.cboKW.TabIndex = 3;
			this.toolTip1.SetToolTip(this.cboKW, "Select the keyword of the URLs to download");
			// 
			// btnDownload
			// 
			this.btnDownload.BackColor = System.Drawing.Color.Khaki;
			this.btnDownload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDownload.Location = new System.Drawing.Point(218, 68);
			this.btnDownload.Name = "btnDownload";
			this.btnDownload.Size = new System.Drawing.Size(70, 25);
			this.btnDownload.TabIndex = 4;
			this.btnDownload.Text = "&Download";
			this.toolTip1.SetToolTip(this.btnDownload, "Add the URLs of this category and keyword to the URL Database");
			this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
			// 
			// grpUpload
			// 
			this.grpUpload.Controls.Add(this.chkPassword);
			this.grpUpload.Controls.Add(this.btnUpload);
			this.grpUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpUpload.Location = new System.Drawing.Point(16, 120);
			this.grpUpload.Name = "grpUpload";
			this.grpUpload.Size = new System.Drawing.Size(296, 80);
			this.grpUpload.TabIndex = 1;
			this.grpUpload.TabStop = false;
			this.grpUpload.Text = "Upload the URL Database to the Web";
			// 
			// chkPassword
			// 
			this.chkPassword.Location = new System.Drawing.Point(8, 20);
			this.chkPassword.Name = "chkPassword";
			this.chkPassword.Size = new System.Drawing.Size(280, 16);
			this.chkPassword.TabIndex = 5;
			this.chkPassword.Text = "Send the sites\' user names and &passwords";
			this.toolTip1.SetToolTip(this.chkPassword, "Check to share the sites\' credentials too");
			// 
			// btnUpload
			// 
			this.btnUpload.BackColor = System.Drawing.Color.Khaki;
			this.btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUpload.Location = new System.Drawing.Point(218, 44);
			this.btnUpload.Name = "btnUpload";
			this.btnUpload.Size = new System.Drawing.Size(70, 25);
			this.btnUpload.TabIndex = 6;
			this.btnUpload.Text = "&Upload";
			this.toolTip1.SetToolTip(this.btnUpload, "Send the new URLs of the URL Database to the Web");
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.Color.Khaki;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.Location = new System.Drawing.Point(129, 212);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(70, 25);
			this.btnClose.TabIndex = 7;
			this.btnClose.Text = "&Close";
			// 
			// Frm_WebDB
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(328, 248);
			this.Controls.Add(this.grpDownload);
			this.Controls.Add(this.grpUpload);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Frm_WebDB";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Web Update";
			this.Load += new System.EventHandler(this.Frm_WebDB_Load);
			this.grpDownload.ResumeLayout(false);
			this.grpUpload.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Ask the Web Service for the categories and keywords offered to the user's key:
		/// without them (not registered, no connection) nothing can be updated
		/// </summary>
		private void Frm_WebDB_Load(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			m_strKeyCat = m_URLDB.FillCatWordComboFromWeb(this.cboCat, m_SpSettings.RegUserKey);
			this.Cursor = Cursors.Default;

			// A null answer disables both group boxes, so only Close stays usable.
			if(m_strKeyCat == null)
			{
				this.grpDownload.Enabled = false;
				this.grpUpload.Enabled = false;
				return;
			}
			// Changing the selection raises cboCat_SelectedIndexChanged, which fills the keyword
			// list for the first time.
			this.cboCat.SelectedItem = "(All)";
		}

		private void cboCat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_URLDB.FillKeyWordCombo(this.cboKW, m_strKeyCat, this.cboCat.Text);
			this.cboKW.SelectedItem = "(All)";
		}

		private void btnDownload_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// The 4 is the step count given to the main window's bar; GetWebDB receives m_ProgStep
			// so that it can advance the bar itself.
			m_ProgInit(4, "Downloading URLs from the Web...");
			// The keyword is passed before the category, the reverse of the order of the combo
			// boxes.
			m_URLDB.GetWebDB(this.cboKW.Text, this.cboCat.Text, m_ProgStep);
			m_ProgFinish();
			this.Cursor = Cursors.Default;
		}

		private void btnUpload_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// Two steps are announced; UploadWebDB advances them through m_ProgStep.
			m_ProgInit(2, "Uploading the URL Database to the Web...");
			try
			{
				// The check box decides whether the sites' user names and passwords are sent along
				// with the URLs.
				m_URLDB.UploadWebDB(m_ProgStep, this.chkPassword.Checked, m_SpSettings.RegUserKey);
				MessageBox.Show("The URL Database has been sent to the Web.", "Web Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch
			{
				// Any exception from the upload is reported as a connection problem, whatever its
				// cause.
				MessageBox.Show("Connection problem with the Web Service!", "Web Service Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// Resets the bar and the cursor on success and on failure alike.
				m_ProgFinish();
				this.Cursor = Cursors.Default;
			}
		}
	}
}
