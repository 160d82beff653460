using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// One thumbnail of the ImagePanel: the button showing the media file and the check box marking it for Delete.
	/// </summary>
	public class ButtonCheckPanel : System.Windows.Forms.Panel
	{
		public System.Windows.Forms.Button btn;
		public System.Windows.Forms.CheckBox chk;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ButtonCheckPanel(string sFile, Size size, Bitmap bmpThumbnail, ImagePanel owner, int iWidth, int iHeight)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Tag = sFile;
			btn.Image = bmpThumbnail;
			btn.Tag = sFile;
			btn.Click += new EventHandler(owner.ButtonOnClick);
			chk.Text = Path.GetFileName(sFile);

			string strTip = Path.GetFileName(sFile);
			if (SpiderSettings.GetTypeOfMedia(sFile) == MediaType.Picture)
				strTip += "\n" + iWidth.ToString() + " x " + iHeight.ToString();
			toolTip1.SetToolTip(btn, strTip);
			toolTip1.SetToolTip(chk, strTip);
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
			this.btn = new System.Windows.Forms.Button();
			this.chk = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// btn
			// 
			this.btn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btn.Location = new System.Drawing.Point(0, 0);
			this.btn.Name = "btn";
			this.btn.Size = new System.Drawing.Size(130, 100);
			this.btn.TabIndex = 0;
			// 
			// chk
			// 
			this.chk.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.chk.Location = new System.Drawing.Point(0, 100);
			this.chk.Name = "chk";
			this.chk.Size = new System.Drawing.Size(130, 30);
			this.chk.TabIndex = 1;
			// 
			// ButtonCheckPanel
			// 
			this.Controls.Add(this.btn);
			this.Controls.Add(this.chk);
			this.Name = "ButtonCheckPanel";
			this.Size = new System.Drawing.Size(130, 130);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
