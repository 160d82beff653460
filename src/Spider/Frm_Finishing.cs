using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// Shown when a search stops: brings every entry of the image manager's status
	/// list into the list of processed entries, then closes with OK.
	/// </summary>
	public class Frm_Finishing : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFinishing;
		private System.Windows.Forms.ProgressBar progressFinishing;
		private System.Windows.Forms.Timer timerStart;
		private System.ComponentModel.IContainer components;

		private ImageManager m_pImageManager;
		private ListView m_listView;

		public Frm_Finishing(ImageManager pImageManager, ListView listView)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_pImageManager = pImageManager;
			m_listView = listView;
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
			this.lblFinishing = new System.Windows.Forms.Label();
			this.progressFinishing = new System.Windows.Forms.ProgressBar();
			this.timerStart = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblFinishing
			// 
			this.lblFinishing.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblFinishing.Location = new System.Drawing.Point(16, 16);
			this.lblFinishing.Name = "lblFinishing";
			this.lblFinishing.Size = new System.Drawing.Size(264, 24);
			this.lblFinishing.TabIndex = 0;
			this.lblFinishing.Text = "Finishing the search...";
			this.lblFinishing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// progressFinishing
			// 
			this.progressFinishing.Location = new System.Drawing.Point(16, 48);
			this.progressFinishing.Name = "progressFinishing";
			this.progressFinishing.Size = new System.Drawing.Size(264, 16);
			this.progressFinishing.Step = 1;
			this.progressFinishing.TabIndex = 1;
			// 
			// timerStart
			// 
			this.timerStart.Interval = 100;
			this.timerStart.Tick += new System.EventHandler(this.timerStart_Tick);
			// 
			// Frm_Finishing
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.ClientSize = new System.Drawing.Size(296, 80);
			this.ControlBox = false;
			this.Controls.Add(this.progressFinishing);
			this.Controls.Add(this.lblFinishing);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Frm_Finishing";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "All Media Extractor";
			this.Load += new System.EventHandler(this.Frm_Finishing_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void Frm_Finishing_Load(object sender, System.EventArgs e)
		{
			timerStart.Start();
		}

		// UpdateStatusList brings one missing entry a call; every row comes again, as a row made while its
		// entry still filled (an archive's later folders, a page's media) keeps the counts of that moment;
		// the rows checked meanwhile stay checked
		private void timerStart_Tick(object sender, System.EventArgs e)
		{
			timerStart.Stop();
			int iCount = m_pImageManager.GetStatusListCount();
			progressFinishing.Maximum = iCount + 1;
			System.Collections.ArrayList aChecked = new System.Collections.ArrayList();
			foreach(ListViewItem item in m_listView.CheckedItems)
				aChecked.Add(item.Text);
			m_listView.Items.Clear();
			for(int i = 0; i < iCount; i++)
			{
				m_pImageManager.UpdateStatusList(m_listView);
				progressFinishing.PerformStep();
				Application.DoEvents();
			}
			foreach(ListViewItem item in m_listView.Items)
				item.Checked = aChecked.Contains(item.Text);
			DialogResult = DialogResult.OK;
		}
	}
}
