using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// Shows its caption while it runs the work it was handed (m_Custom, or m_SaveMedia
	/// with the arguments that SaveMedia stored), then closes with OK.
	/// </summary>
	public class Frm_Wait : System.Windows.Forms.Form
	{
		public static fCustom m_Custom = null;
		public static fSaveMedia m_SaveMedia = null;

		private System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.Timer timerStart;
		private System.ComponentModel.IContainer components;

		private bool m_bSaveMedia;
		private SaveMediaType m_smType;
		private bool m_bChecked;
		private bool m_bFolder;
		private string m_sZipFileName;

		public Frm_Wait(string sCaption)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			lblCaption.Text = sCaption;
			m_bSaveMedia = false;
		}

		/// <summary>
		/// Keeps the arguments for m_SaveMedia, which runs once the window shows.
		/// </summary>
		public void SaveMedia(SaveMediaType smType, bool bChecked, bool bFolder, string sZipFileName)
		{
			m_bSaveMedia = true;
			m_smType = smType;
			m_bChecked = bChecked;
			m_bFolder = bFolder;
			m_sZipFileName = sZipFileName;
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
			this.lblCaption = new System.Windows.Forms.Label();
			this.timerStart = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblCaption.Location = new System.Drawing.Point(16, 24);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(264, 32);
			this.lblCaption.TabIndex = 0;
			this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timerStart
			// 
			this.timerStart.Interval = 100;
			this.timerStart.Tick += new System.EventHandler(this.timerStart_Tick);
			// 
			// Frm_Wait
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.ClientSize = new System.Drawing.Size(296, 80);
			this.ControlBox = false;
			this.Controls.Add(this.lblCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Frm_Wait";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Please wait";
			this.Load += new System.EventHandler(this.Frm_Wait_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void Frm_Wait_Load(object sender, System.EventArgs e)
		{
			timerStart.Start();
		}

		// the window shows first, then the work runs
		private void timerStart_Tick(object sender, System.EventArgs e)
		{
			timerStart.Stop();
			Cursor = Cursors.WaitCursor;
			Refresh();
			if(m_bSaveMedia && m_SaveMedia != null)
				m_SaveMedia(m_smType, m_bChecked, m_bFolder, m_sZipFileName);
			else if(m_Custom != null)
				m_Custom();
			Cursor = Cursors.Arrow;
			DialogResult = DialogResult.OK;
		}
	}
}
