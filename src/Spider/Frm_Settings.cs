/*
 * A modal settings dialog that copies values from a shared SpiderSettings object into trackbars,
 * read-only text boxes and a media list, then on OK validates them, writes them back and saves
 * settings and media. Each trackbar's Scroll handler mirrors its position into a disabled text
 * box, and Valid and btn_OK_Click later read those boxes. In the constructor, the demo flag
 * narrows several trackbar ranges before Load clamps the stored values to them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.Remoting;
using Utilities;

namespace Spider
{
	/// <summary>
	/// Summary description for Frm_Settings.
	/// </summary>
	public class Frm_Settings : System.Windows.Forms.Form, IDirFolder
	{
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		/// <summary>
		/// Received in the constructor and changed in place. Load can clamp its values even if the
		/// dialog is later cancelled.
		/// </summary>
		SpiderSettings m_SpSettings=null;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabGene;
		private System.Windows.Forms.TabPage tabFormat;
		private System.Windows.Forms.Button btn_ImagePath;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtMaxItemProcessedPerSite;
		private System.Windows.Forms.TextBox txtMinFileSize;
		private System.Windows.Forms.TextBox txtMaxUrlTime;
		private System.Windows.Forms.TextBox txtMaxNumUrltoProcess;
		private System.Windows.Forms.TextBox txtOutputPath;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.Button btn_AddFormat;
		private System.Windows.Forms.Button btn_DelFormat;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtMaxUrlDepth;
		private System.Windows.Forms.TrackBar tkBTotUrl;
		private System.Windows.Forms.TrackBar tkBIdleTime;
		private System.Windows.Forms.TrackBar tkBFileSize;
		private System.Windows.Forms.TrackBar tkBMaxUrl;
		private System.Windows.Forms.TrackBar tkBDepth;
		private System.Windows.Forms.FolderBrowserDialog folderBrowser;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		public Frm_Settings(SpiderSettings pSpiderSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_SpSettings=pSpiderSettings;
			// These ranges must be set before Load runs, because Load clamps the stored values to
			// each trackbar's Minimum and Maximum.
			if (SpiderSettings.bDemoVersion)
			{
				tkBMaxUrl.Maximum=50;
				tkBMaxUrl.TickFrequency=1;
				tkBMaxUrl.Minimum=1;
				tkBDepth.Maximum=1;
				tkBTotUrl.Maximum=10;
				tkBTotUrl.Minimum=1;
				tkBTotUrl.TickFrequency=1;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Frm_Settings));
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabGene = new System.Windows.Forms.TabPage();
			this.tkBDepth = new System.Windows.Forms.TrackBar();
			this.tkBMaxUrl = new System.Windows.Forms.TrackBar();
			this.tkBFileSize = new System.Windows.Forms.TrackBar();
			this.tkBIdleTime = new System.Windows.Forms.TrackBar();
			this.tkBTotUrl = new System.Windows.Forms.TrackBar();
			this.label7 = new System.Windows.Forms.Label();
			this.txtMaxUrlDepth = new System.Windows.Forms.TextBox();
			this.btn_ImagePath = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtMaxItemProcessedPerSite = new System.Windows.Forms.TextBox();
			this.txtMinFileSize = new System.Windows.Forms.TextBox();
			this.txtMaxUrlTime = new System.Windows.Forms.TextBox();
			this.txtMaxNumUrltoProcess = new System.Windows.Forms.TextBox();
			this.txtOutputPath = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tabFormat = new System.Windows.Forms.TabPage();
			this.btn_DelFormat = new System.Windows.Forms.Button();
			this.btn_AddFormat = new System.Windows.Forms.Button();
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl1.SuspendLayout();
			this.tabGene.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tkBDepth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tkBMaxUrl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tkBFileSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tkBIdleTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tkBTotUrl)).BeginInit();
			this.tabFormat.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_OK
			// 
			this.btn_OK.BackColor = System.Drawing.Color.Khaki;
			this.btn_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_OK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btn_OK.Location = new System.Drawing.Point(143, 280);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(70, 25);
			this.btn_OK.TabIndex = 16;
			this.btn_OK.Text = "&OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.BackColor = System.Drawing.Color.Khaki;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_Cancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btn_Cancel.Location = new System.Drawing.Point(236, 280);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(70, 25);
			this.btn_Cancel.TabIndex = 17;
			this.btn_Cancel.Text = "&Cancel";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabGene);
			this.tabControl1.Controls.Add(this.tabFormat);
			this.tabControl1.ItemSize = new System.Drawing.Size(96, 18);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(448, 272);
			this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabControl1.TabIndex = 18;
			// 
			// tabGene
			// 
			this.tabGene.BackColor = System.Drawing.SystemColors.ControlLight;
			this.tabGene.Controls.Add(this.tkBDepth);
			this.tabGene.Controls.Add(this.tkBMaxUrl);
			this.tabGene.Controls.Add(this.tkBFileSize);
			this.tabGene.Controls.Add(this.tkBIdleTime);
			this.tabGene.Controls.Add(this.tkBTotUrl);
			this.tabGene.Controls.Add(this.label7);
			this.tabGene.Controls.Add(this.txtMaxUrlDepth);
			this.tabGene.Controls.Add(this.btn_ImagePath);
			this.tabGene.Controls.Add(this.label6);
			this.tabGene.Controls.Add(this.label4);
			this.tabGene.Controls.Add(this.txtMaxItemProcessedPerSite);
			this.tabGene.Controls.Add(this.txtMinFileSize);
			this.tabGene.Controls.Add(this.txtMaxUrlTime);
			this.tabGene.Controls.Add(this.txtMaxNumUrltoProcess);
			this.tabGene.Controls.Add(this.txtOutputPath);
			this.tabGene.Controls.Add(this.label3);
			this.tabGene.Controls.Add(this.label2);
			this.tabGene.Controls.Add(this.label1);
			this.tabGene.Location = new System.Drawing.Point(4, 22);
			this.tabGene.Name = "tabGene";
			this.tabGene.Size = new System.Drawing.Size(440, 246);
			this.tabGene.TabIndex = 0;
			this.tabGene.Text = "General";
			// 
			// tkBDepth
			// 
			this.tkBDepth.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tkBDepth.Location = new System.Drawing.Point(216, 200);
			this.tkBDepth.Maximum = 5;
			this.tkBDepth.Name = "tkBDepth";
			this.tkBDepth.Size = new System.Drawing.Size(152, 42);
			this.tkBDepth.TabIndex = 15;
			this.tkBDepth.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.toolTip1.SetToolTip(this.tkBDepth, "Number of nested search");
			this.tkBDepth.Scroll += new System.EventHandler(this.tkBDepth_Scroll);
			// 
			// tkBMaxUrl
			// 
			this.tkBMaxUrl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tkBMaxUrl.Location = new System.Drawing.Point(216, 160);
			this.tkBMaxUrl.Maximum = 1000;
			this.tkBMaxUrl.Minimum = 10;
			this.tkBMaxUrl.Name = "tkBMaxUrl";
			this.tkBMaxUrl.Size = new System.Drawing.Size(152, 42);
			this.tkBMaxUrl.TabIndex = 13;
			this.tkBMaxUrl.TickFrequency = 50;
			this.tkBMaxUrl.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.toolTip1.SetToolTip(this.tkBMaxUrl, "Number of links explored before stopping the seach on the site");
			this.tkBMaxUrl.Value = 10;
			this.tkBMaxUrl.Scroll += new System.EventHandler(this.tkBMaxUrl_Scroll);
			// 
			// tkBFileSize
			// 
			this.tkBFileSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tkBFileSize.Location = new System.Drawing.Point(216, 120);
			this.tkBFileSize.Maximum = 20;
			this.tkBFileSize.Name = "tkBFileSize";
			this.tkBFileSize.Size = new System.Drawing.Size(152, 42);
			this.tkBFileSize.TabIndex = 9;
			this.tkBFileSize.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.toolTip1.SetToolTip(this.tkBFileSize, "Minimum media file size");
			this.tkBFileSize.Scroll += new System.EventHandler(this.tkBFileSize_Scroll);
			// 
			// tkBIdleTime
			// 
			this.tkBIdleTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tkBIdleTime.Location = new System.Drawing.Point(216, 80);
			this.tkBIdleTime.Maximum = 120;
			this.tkBIdleTime.Minimum = 5;
			this.tkBIdleTime.Name = "tkBIdleTime";
			this.tkBIdleTime.Size = new System.Drawing.Size(152, 42);
			this.tkBIdleTime.TabIndex = 7;
			this.tkBIdleTime.TickFrequency = 5;
			this.tkBIdleTime.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.toolTip1.SetToolTip(this.tkBIdleTime, "Max time with no response from site before starting another search");
			this.tkBIdleTime.Value = 5;
			this.tkBIdleTime.Scroll += new System.EventHandler(this.tkBIdleTime_Scroll);
			// 
			// tkBTotUrl
			// 
			this.tkBTotUrl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tkBTotUrl.Location = new System.Drawing.Point(216, 40);
			this.tkBTotUrl.Maximum = 200;
			this.tkBTotUrl.Minimum = 10;
			this.tkBTotUrl.Name = "tkBTotUrl";
			this.tkBTotUrl.Size = new System.Drawing.Size(152, 42);
			this.tkBTotUrl.TabIndex = 5;
			this.tkBTotUrl.TickFrequency = 10;
			this.tkBTotUrl.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.toolTip1.SetToolTip(this.tkBTotUrl, "Search will stop when reaching this number");
			this.tkBTotUrl.Value = 10;
			this.tkBTotUrl.Scroll += new System.EventHandler(this.tkBTotUrl_Scroll);
			// 
			// label7
			// 
			this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label7.Location = new System.Drawing.Point(8, 216);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(208, 16);
			this.label7.TabIndex = 14;
			this.label7.Text = "Max. sites &depth:";
			// 
			// txtMaxUrlDepth
			// 
			this.txtMaxUrlDepth.BackColor = System.Drawing.SystemColors.Control;
			this.txtMaxUrlDepth.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMaxUrlDepth.Enabled = false;
			this.txtMaxUrlDepth.Location = new System.Drawing.Point(376, 208);
			this.txtMaxUrlDepth.Name = "txtMaxUrlDepth";
			this.txtMaxUrlDepth.Size = new System.Drawing.Size(56, 13);
			this.txtMaxUrlDepth.TabIndex = 27;
			this.txtMaxUrlDepth.Text = "";
			this.txtMaxUrlDepth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btn_ImagePath
			// 
			this.btn_ImagePath.BackColor = System.Drawing.Color.Khaki;
			this.btn_ImagePath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_ImagePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.btn_ImagePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btn_ImagePath.Location = new System.Drawing.Point(408, 8);
			this.btn_ImagePath.Name = "btn_ImagePath";
			this.btn_ImagePath.Size = new System.Drawing.Size(24, 20);
			this.btn_ImagePath.TabIndex = 3;
			this.btn_ImagePath.Text = "...";
			this.btn_ImagePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.btn_ImagePath, "Browse");
			this.btn_ImagePath.Click += new System.EventHandler(this.btn_ImagePath_Click_1);
			// 
			// label6
			// 
			this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label6.Location = new System.Drawing.Point(8, 176);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(208, 16);
			this.label6.TabIndex = 12;
			this.label6.Text = "Max. number of &Url processed per site:";
			// 
			// label4
			// 
			this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label4.Location = new System.Drawing.Point(8, 136);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(152, 16);
			this.label4.TabIndex = 8;
			this.label4.Text = "Min. Image file &size (kb):";
			// 
			// txtMaxItemProcessedPerSite
			// 
			this.txtMaxItemProcessedPerSite.BackColor = System.Drawing.SystemColors.Control;
			this.txtMaxItemProcessedPerSite.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMaxItemProcessedPerSite.Enabled = false;
			this.txtMaxItemProcessedPerSite.Location = new System.Drawing.Point(376, 168);
			this.txtMaxItemProcessedPerSite.Name = "txtMaxItemProcessedPerSite";
			this.txtMaxItemProcessedPerSite.Size = new System.Drawing.Size(56, 13);
			this.txtMaxItemProcessedPerSite.TabIndex = 6;
			this.txtMaxItemProcessedPerSite.Text = "";
			this.txtMaxItemProcessedPerSite.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// txtMinFileSize
			// 
			this.txtMinFileSize.BackColor = System.Drawing.SystemColors.Control;
			this.txtMinFileSize.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMinFileSize.Enabled = false;
			this.txtMinFileSize.Location = new System.Drawing.Point(376, 128);
			this.txtMinFileSize.Name = "txtMinFileSize";
			this.txtMinFileSize.Size = new System.Drawing.Size(56, 13);
			this.txtMinFileSize.TabIndex = 4;
			this.txtMinFileSize.Text = "";
			this.txtMinFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// txtMaxUrlTime
			// 
			this.txtMaxUrlTime.BackColor = System.Drawing.SystemColors.Control;
			this.txtMaxUrlTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMaxUrlTime.Enabled = false;
			this.txtMaxUrlTime.Location = new System.Drawing.Point(376, 88);
			this.txtMaxUrlTime.Name = "txtMaxUrlTime";
			this.txtMaxUrlTime.Size = new System.Drawing.Size(56, 13);
			this.txtMaxUrlTime.TabIndex = 3;
			this.txtMaxUrlTime.Text = "";
			this.txtMaxUrlTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// txtMaxNumUrltoProcess
			// 
			this.txtMaxNumUrltoProcess.BackColor = System.Drawing.SystemColors.Control;
			this.txtMaxNumUrltoProcess.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMaxNumUrltoProcess.Enabled = false;
			this.txtMaxNumUrltoProcess.Location = new System.Drawing.Point(376, 48);
			this.txtMaxNumUrltoProcess.Name = "txtMaxNumUrltoProcess";
			this.txtMaxNumUrltoProcess.Size = new System.Drawing.Size(56, 13);
			this.txtMaxNumUrltoProcess.TabIndex = 0;
			this.txtMaxNumUrltoProcess.Text = "";
			this.txtMaxNumUrltoProcess.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// txtOutputPath
			// 
			this.txtOutputPath.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.txtOutputPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOutputPath.Location = new System.Drawing.Point(152, 8);
			this.txtOutputPath.Name = "txtOutputPath";
			this.txtOutputPath.Size = new System.Drawing.Size(256, 20);
			this.txtOutputPath.TabIndex = 2;
			this.txtOutputPath.Text = "";
			this.toolTip1.SetToolTip(this.txtOutputPath, "Enter default media saving path");
			// 
			// label3
			// 
			this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label3.Location = new System.Drawing.Point(8, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(200, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "Max. URL &idle time (seconds):";
			// 
			// label2
			// 
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "&Files destination folder:";
			// 
			// label1
			// 
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "&Max. total number of URLs to Process:";
			// 
			// tabFormat
			// 
			this.tabFormat.BackColor = System.Drawing.SystemColors.Control;
			this.tabFormat.Controls.Add(this.btn_DelFormat);
			this.tabFormat.Controls.Add(this.btn_AddFormat);
			this.tabFormat.Controls.Add(this.checkedListBox1);
			this.tabFormat.Location = new System.Drawing.Point(4, 22);
			this.tabFormat.Name = "tabFormat";
			this.tabFormat.Size = new System.Drawing.Size(440, 246);
			this.tabFormat.TabIndex = 1;
			this.tabFormat.Text = "Media";
			// 
			// btn_DelFormat
			// 
			this.btn_DelFormat.BackColor = System.Drawing.Color.Khaki;
			this.btn_DelFormat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_DelFormat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btn_DelFormat.Location = new System.Drawing.Point(272, 56);
			this.btn_DelFormat.Name = "btn_DelFormat";
			this.btn_DelFormat.Size = new System.Drawing.Size(144, 24);
			this.btn_DelFormat.TabIndex = 21;
			this.btn_DelFormat.Text = "&Remove Media type";
			this.toolTip1.SetToolTip(this.btn_DelFormat, "Remove Media from list");
			this.btn_DelFormat.Click += new System.EventHandler(this.btn_DelFormat_Click);
			// 
			// btn_AddFormat
			// 
			this.btn_AddFormat.BackColor = System.Drawing.Color.Khaki;
			this.btn_AddFormat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_AddFormat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btn_AddFormat.Location = new System.Drawing.Point(272, 24);
			this.btn_AddFormat.Name = "btn_AddFormat";
			this.btn_AddFormat.Size = new System.Drawing.Size(144, 24);
			this.btn_AddFormat.TabIndex = 20;
			this.btn_AddFormat.Text = "&Add Media type";
			this.toolTip1.SetToolTip(this.btn_AddFormat, "Add new media in list");
			this.btn_AddFormat.Click += new System.EventHandler(this.btn_AddFormat_Click);
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.checkedListBox1.Location = new System.Drawing.Point(24, 24);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(224, 199);
			this.checkedListBox1.Sorted = true;
			this.checkedListBox1.TabIndex = 19;
			this.toolTip1.SetToolTip(this.checkedListBox1, "Check or exclude Media to serach");
			// 
			// Frm_Settings
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(448, 314);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Name = "Frm_Settings";
			this.ShowInTaskbar = false;
			this.Text = "Search Settings";
			this.Load += new System.EventHandler(this.Frm_Settings_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabGene.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tkBDepth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tkBMaxUrl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tkBFileSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tkBIdleTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tkBTotUrl)).EndInit();
			this.tabFormat.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Setting DialogResult on a modal form closes it.
		/// </summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
		}

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			// If validation fails, nothing is written and the dialog stays open with the error
			// icon showing.
			if (Valid())
			{
				m_SpSettings.DestOutputPath=txtOutputPath.Text;
				m_SpSettings.MaxNumUrltoProcess=int.Parse(txtMaxNumUrltoProcess.Text);
				// The box holds seconds and the setting stores milliseconds, so 30 becomes 30000.
				m_SpSettings.MaxUrlTime=1000 * int.Parse(txtMaxUrlTime.Text);
				// The size is taken from the trackbar, not the text box. Position 0 means 1 KB and
				// other positions step by 5 KB, so position 4 gives 20 KB, which is 20480 bytes.
				m_SpSettings.MinFileSize= (tkBFileSize.Value==0?1:tkBFileSize.Value*5) * 1024;
				m_SpSettings.MaxItemProcessedPerSite=int.Parse(this.txtMaxItemProcessedPerSite.Text);
				m_SpSettings.MaxUrlDepth=int.Parse(this.txtMaxUrlDepth.Text);

				// update media settings
				m_SpSettings.UpdateFormatUsage(checkedListBox1);

				// save settings
				m_SpSettings.SaveGetSettings(true);
				// update object with new settings
				Utils.SetFileSize(m_SpSettings.MinFileSize);
				// save media
				m_SpSettings.SaveGetMediaSettings(true);

				DialogResult=DialogResult.OK;
			}
		}

		/// <summary>
		/// Walks the General tab's controls and stops at the first failure, which throws. The catch
		/// then marks that control with whatever message strErrorText holds at that moment.
		/// </summary>
		private bool Valid()
		{
			Control cntr=null;
			string strErrorText="";
			try
			{
				foreach (Control cnt in this.tabGene.Controls)
				{
					cntr=cnt;
					if (cntr is TextBox)
					{
						// The path box is checked for an existing folder instead of being parsed
						// as an integer.
						if (cntr.Name!="txtOutputPath")
						{
							int.Parse(cnt.Text);
							// Clears any error left on this box by an earlier failed attempt.
							errorProvider1.SetError(cnt,"");
							strErrorText="Not an integer value.";
						}
						switch (cntr.Name) 
						{
							case "txtOutputPath":
								if (!System.IO.Directory.Exists(txtOutputPath.Text)) 
								{
									strErrorText="Invalid path.";
									throw new Exception();
								}
								break;
						}
					}
				}
			}
			catch
			{
				// cntr still refers to the control being checked when the exception was thrown.
				errorProvider1.SetError(cntr, strErrorText);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only fills the box. The path is checked for existence when OK runs Valid.
		/// </summary>
		public void UpdateImagePath(string strPath)
		{
			txtOutputPath.Text=strPath;
		}

		/// <summary>
		/// Values are clamped before being assigned because setting TrackBar.Value outside
		/// Minimum..Maximum throws. For example, a stored total of 500 with a maximum of 200
		/// becomes 200, both in the settings and on the bar. Idle time and file size are assigned
		/// without clamping.
		/// </summary>
		private void Frm_Settings_Load(object sender, System.EventArgs e)
		{
			txtOutputPath.Text=m_SpSettings.DestOutputPath;
			if (m_SpSettings.MaxNumUrltoProcess>tkBTotUrl.Maximum)
			{
				m_SpSettings.MaxNumUrltoProcess=tkBTotUrl.Maximum;
			}
			if (m_SpSettings.MaxNumUrltoProcess<tkBTotUrl.Minimum)
			{
				m_SpSettings.MaxNumUrltoProcess=tkBTotUrl.Minimum;
			}
			tkBTotUrl.Value=m_SpSettings.MaxNumUrltoProcess;
			txtMaxNumUrltoProcess.Text=m_SpSettings.MaxNumUrltoProcess.ToString();
			txtMaxUrlTime.Text=Convert.ToString(m_SpSettings.MaxUrlTime/1000,10);
			tkBIdleTime.Value=m_SpSettings.MaxUrlTime/1000;
			txtMinFileSize.Text=(m_SpSettings.MinFileSize/1024).ToString();
			// Integer division reverses the save formula: 20480 bytes gives text 20 and position
			// 4, while 1024 bytes gives text 1 and position 0.
			tkBFileSize.Value=m_SpSettings.MinFileSize/1024/5;
			if (m_SpSettings.MaxItemProcessedPerSite>tkBMaxUrl.Maximum)
			{
				m_SpSettings.MaxItemProcessedPerSite=tkBMaxUrl.Maximum;
			}
			if (m_SpSettings.MaxItemProcessedPerSite<tkBMaxUrl.Minimum)
			{
				m_SpSettings.MaxItemProcessedPerSite=tkBMaxUrl.Minimum;
			}
			tkBMaxUrl.Value=m_SpSettings.MaxItemProcessedPerSite;
			txtMaxItemProcessedPerSite.Text=m_SpSettings.MaxItemProcessedPerSite.ToString();
			// Only the upper bound is checked here. The depth bar keeps its default minimum of
			// zero.
			if (m_SpSettings.MaxUrlDepth>tkBDepth.Maximum)
			{
				m_SpSettings.MaxUrlDepth=tkBDepth.Maximum;
			}
			tkBDepth.Value=m_SpSettings.MaxUrlDepth;
			txtMaxUrlDepth.Text=m_SpSettings.MaxUrlDepth.ToString();
			m_SpSettings.PopulateMedia(this.checkedListBox1);
			
			// Shown every time the dialog loads while the demo flag is set.
			if (SpiderSettings.bDemoVersion)
			{
                MessageBox.Show("The current trial version of All Media Extractor has limited settings compare to the retail version!" +
                               "\r\nIn the shareware version you can explore 200 URLs in one search, process up to a 1000 binary items per URL and perform up to 5 levels of sub-searches." +
                               "\r\nPlease purchase the shareware version at: http://www.vendor-site.example",
					"Trial Version Information",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// Refreshing the list after the add makes the new media entry visible straight away.
		/// </summary>
		public void AddMedia(string srtExtension, string srtDescription, string strType)
		{
			m_SpSettings.AddMedia(srtExtension,srtDescription, strType);
			m_SpSettings.PopulateMedia(this.checkedListBox1);
		}

		/// <summary>
		/// Starts the browser at the current folder only when that folder exists. A cancelled
		/// browse leaves the path unchanged.
		/// </summary>
		private void btn_ImagePath_Click_1(object sender, System.EventArgs e)
		{
			if (this.txtOutputPath.Text!="" && System.IO.Directory.Exists(this.txtOutputPath.Text))
				folderBrowser.SelectedPath=this.txtOutputPath.Text;
			folderBrowser.Description="Select the destination folder for extracted Media Files.";
			folderBrowser.ShowNewFolderButton=true;

			if (folderBrowser.ShowDialog()==DialogResult.OK)
				this.txtOutputPath.Text=folderBrowser.SelectedPath;
			folderBrowser.Dispose();
		}

		private void btn_AddFormat_Click(object sender, System.EventArgs e)
		{
			// The add-media dialog receives this form as its IDirFolder and is shown modally,
			// owned by this form.
			Frm_AddMedia frm = new Frm_AddMedia(this);
			frm.ShowDialog(this);
			frm.Close();
			frm.Dispose();
		}

		private void btn_DelFormat_Click(object sender, System.EventArgs e)
		{
			// Tests highlighted items, not checked ones. The list's items are not rebuilt until
			// PopulateMedia runs after the loop, so indices stay stable while formats are deleted.
			for (int cnt=0;cnt<checkedListBox1.Items.Count;cnt++)
			{
				if (checkedListBox1.GetSelected(cnt))
				{
					string strKey=m_SpSettings.GetFormatKey(checkedListBox1.Items[cnt].ToString());
					m_SpSettings.DeleteFormat(strKey);
				}
			}
			m_SpSettings.PopulateMedia(this.checkedListBox1);
		}

		/// <summary>
		/// Each Scroll handler keeps its read-only box in step with the bar so that Valid and OK
		/// see the current value.
		/// </summary>
		private void tkBTotUrl_Scroll(object sender, System.EventArgs e)
		{
			this.txtMaxNumUrltoProcess.Text=this.tkBTotUrl.Value.ToString();
		}

		private void tkBIdleTime_Scroll(object sender, System.EventArgs e)
		{
			this.txtMaxUrlTime.Text=this.tkBIdleTime.Value.ToString();
		}

		private void tkBFileSize_Scroll(object sender, System.EventArgs e)
		{
			// Shows kilobytes using the same mapping as OK: position 0 gives 1, and position 3
			// gives 15.
			this.txtMinFileSize.Text=Convert.ToString(this.tkBFileSize.Value==0?1:this.tkBFileSize.Value*5);
		}

		private void tkBMaxUrl_Scroll(object sender, System.EventArgs e)
		{
			this.txtMaxItemProcessedPerSite.Text=this.tkBMaxUrl.Value.ToString();
		}

		private void tkBDepth_Scroll(object sender, System.EventArgs e)
		{
			this.txtMaxUrlDepth.Text=this.tkBDepth.Value.ToString();
		}
	}
}
