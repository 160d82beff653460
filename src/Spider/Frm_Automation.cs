using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// What the program does by itself when it is started with a command line
	/// (Local or Web, a path or URL, and where to save): start, save, wait and close.
	/// </summary>
	public class Frm_Automation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkAutoStart;
		private System.Windows.Forms.CheckBox chkAutoSave;
		private System.Windows.Forms.CheckBox chkAutoClose;
		private System.Windows.Forms.CheckBox chkWaitTimeOut;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.ToolTip toolTip1;
		private SpiderSettings m_SpSettings;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Shows the stored automation flags. The settings object is changed only when OK is
		/// pressed, so Cancel leaves it as it was.
		/// </summary>
		public Frm_Automation(SpiderSettings pSpiderSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_SpSettings = pSpiderSettings;
			chkAutoStart.Checked = m_SpSettings.AutoStart;
			chkAutoSave.Checked = m_SpSettings.AutoSave;
			chkAutoClose.Checked = m_SpSettings.AutoClose;
			chkWaitTimeOut.Checked = m_SpSettings.WaitTimeOut;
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkAutoStart = new System.Windows.Forms.CheckBox();
			this.chkAutoSave = new System.Windows.Forms.CheckBox();
			this.chkAutoClose = new System.Windows.Forms.CheckBox();
			this.chkWaitTimeOut = new System.Windows.Forms.CheckBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkAutoStart);
			this.groupBox1.Controls.Add(this.chkAutoSave);
			this.groupBox1.Controls.Add(this.chkAutoClose);
			this.groupBox1.Controls.Add(this.chkWaitTimeOut);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320, 136);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "When started from the command line";
			// 
			// chkAutoStart
			// 
			this.chkAutoStart.Location = new System.Drawing.Point(16, 24);
			this.chkAutoStart.Name = "chkAutoStart";
			this.chkAutoStart.Size = new System.Drawing.Size(296, 24);
			this.chkAutoStart.TabIndex = 1;
			this.chkAutoStart.Text = "Automatically &start the search";
			this.toolTip1.SetToolTip(this.chkAutoStart, "Start searching the folder, zip or URL given on the command line");
			// 
			// chkAutoSave
			// 
			this.chkAutoSave.Location = new System.Drawing.Point(16, 50);
			this.chkAutoSave.Name = "chkAutoSave";
			this.chkAutoSave.Size = new System.Drawing.Size(296, 24);
			this.chkAutoSave.TabIndex = 2;
			this.chkAutoSave.Text = "Automatically s&ave the media found";
			this.toolTip1.SetToolTip(this.chkAutoSave, "Save to the folder or zip given on the command line, else to the destination folder");
			// 
			// chkAutoClose
			// 
			this.chkAutoClose.Location = new System.Drawing.Point(16, 76);
			this.chkAutoClose.Name = "chkAutoClose";
			this.chkAutoClose.Size = new System.Drawing.Size(296, 24);
			this.chkAutoClose.TabIndex = 3;
			this.chkAutoClose.Text = "Automatically &close when the search ends";
			this.toolTip1.SetToolTip(this.chkAutoClose, "Quit the program once the search is over and the media saved");
			// 
			// chkWaitTimeOut
			// 
			this.chkWaitTimeOut.Location = new System.Drawing.Point(16, 102);
			this.chkWaitTimeOut.Name = "chkWaitTimeOut";
			this.chkWaitTimeOut.Size = new System.Drawing.Size(296, 24);
			this.chkWaitTimeOut.TabIndex = 4;
			this.chkWaitTimeOut.Text = "&Wait until the URL idle time-out";
			this.toolTip1.SetToolTip(this.chkWaitTimeOut, "In a Web search, wait for the URL idle time of the settings before ending");
			// 
			// btn_OK
			// 
			this.btn_OK.BackColor = System.Drawing.Color.Khaki;
			this.btn_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_OK.Location = new System.Drawing.Point(88, 156);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(70, 25);
			this.btn_OK.TabIndex = 5;
			this.btn_OK.Text = "&OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.BackColor = System.Drawing.Color.Khaki;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_Cancel.Location = new System.Drawing.Point(180, 156);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(70, 25);
			this.btn_Cancel.TabIndex = 6;
			this.btn_Cancel.Text = "&Cancel";
			// 
			// Frm_Automation
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(336, 192);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Frm_Automation";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Automation Settings";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Copies all four boxes back and saves them before closing with OK. These four fields must
		/// stay in step with the ones the constructor reads.
		/// </summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			m_SpSettings.AutoStart = chkAutoStart.Checked;
			m_SpSettings.AutoSave = chkAutoSave.Checked;
			m_SpSettings.AutoClose = chkAutoClose.Checked;
			m_SpSettings.WaitTimeOut = chkWaitTimeOut.Checked;

			// save settings
			m_SpSettings.SaveGetSettings(true);

			DialogResult = DialogResult.OK;
		}
	}
}
