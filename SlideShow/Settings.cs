using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace SlideShow
{
	/// <summary>
	/// The slide show: a window of its own showing the given pictures one after another.
	/// All Media Extractor makes it with the viewed files; files that are no pictures are passed over.
	/// </summary>
	public class Settings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox picShow;
		private System.Windows.Forms.Timer timerSlide;

		private string[] m_astrPictures;
		private int m_iCurrent;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new Settings(args));
		}

		public Settings(string[] astrPictures)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_astrPictures = astrPictures == null ? new string[0] : astrPictures;
			m_iCurrent = -1;
			ShowNextPicture();
			timerSlide.Start();
			Show();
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
				if(picShow.Image != null)
				{
					picShow.Image.Dispose();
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
			this.picShow = new System.Windows.Forms.PictureBox();
			this.timerSlide = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// picShow
			// 
			this.picShow.BackColor = System.Drawing.Color.Black;
			this.picShow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picShow.Location = new System.Drawing.Point(0, 0);
			this.picShow.Name = "picShow";
			this.picShow.Size = new System.Drawing.Size(800, 600);
			this.picShow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picShow.TabIndex = 0;
			this.picShow.TabStop = false;
			this.picShow.Click += new System.EventHandler(this.picShow_Click);
			// 
			// timerSlide
			// 
			this.timerSlide.Interval = 3000;
			this.timerSlide.Tick += new System.EventHandler(this.timerSlide_Tick);
			// 
			// Settings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.picShow);
			this.KeyPreview = true;
			this.Name = "Settings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SlideShow";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Settings_KeyDown);
			this.Closed += new System.EventHandler(this.Settings_Closed);
			this.ResumeLayout(false);
		}
		#endregion

		// Shows the next file of the list that loads as a picture, going round to the first after the last:
		private void ShowNextPicture()
		{
			for (int iTry = 0; iTry < m_astrPictures.Length; iTry++)
			{
				m_iCurrent = (m_iCurrent + 1) % m_astrPictures.Length;
				Image image = LoadPicture(m_astrPictures[m_iCurrent]);
				if (image != null)
				{
					if (picShow.Image != null)
						picShow.Image.Dispose();
					picShow.Image = image;
					Text = "SlideShow - " + Path.GetFileName(m_astrPictures[m_iCurrent]) + " (" + (m_iCurrent + 1).ToString() + "/" + m_astrPictures.Length.ToString() + ")";
					return;
				}
			}
			Text = "SlideShow - no picture to show";
		}

		// A copy of the picture, so that the file stays free; null when the file is no picture:
		private Image LoadPicture(string strPath)
		{
			try
			{
				using (Image imageFile = Image.FromFile(strPath))
					return new Bitmap(imageFile);
			}
			catch
			{
				return null;
			}
		}

		private void timerSlide_Tick(object sender, System.EventArgs e)
		{
			ShowNextPicture();
		}

		private void picShow_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void Settings_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				Close();
		}

		private void Settings_Closed(object sender, System.EventArgs e)
		{
			timerSlide.Stop();
		}
	}
}
