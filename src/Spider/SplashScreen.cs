/*
 * Shows a borderless topmost window with the product's name; a one-shot timer, run on the window's
 * thread through SynchronizingObject, fires after two seconds, disposes the window and hands on to
 * the AppStarter given at construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// Shows the product's name while the program starts, then brings up the main window.
	/// </summary>
	public class SplashScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblLoading;
		/// <summary>
		/// Fires once, as AutoReset is false; InitializeComponent enables it, so the two seconds
		/// count from when the window is built, not from when it shows.
		/// </summary>
		private System.Timers.Timer timerClose;
		private System.ComponentModel.IContainer components;
		private AppStarter m_AppStarter;

		public SplashScreen(AppStarter pAppStarter)
		{
			InitializeComponent();
			m_AppStarter = pAppStarter;
		}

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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblLoading = new System.Windows.Forms.Label();
			this.timerClose = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.timerClose)).BeginInit();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
			this.lblProduct.Location = new System.Drawing.Point(16, 32);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(328, 40);
			this.lblProduct.TabIndex = 0;
			this.lblProduct.Text = "All Media Extractor";
			this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblLoading
			// 
			this.lblLoading.Location = new System.Drawing.Point(16, 96);
			this.lblLoading.Name = "lblLoading";
			this.lblLoading.Size = new System.Drawing.Size(328, 24);
			this.lblLoading.TabIndex = 1;
			this.lblLoading.Text = "Loading...";
			this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timerClose
			// 
			this.timerClose.AutoReset = false;
			this.timerClose.Enabled = true;
			this.timerClose.Interval = 2000;
			this.timerClose.SynchronizingObject = this;
			this.timerClose.Elapsed += new System.Timers.ElapsedEventHandler(this.timerClose_Elapsed);
			// 
			// SplashScreen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Goldenrod;
			this.ClientSize = new System.Drawing.Size(360, 152);
			this.Controls.Add(this.lblLoading);
			this.Controls.Add(this.lblProduct);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "All Media Extractor";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.timerClose)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// a timer of its own, not the window's, and Dispose rather than Close: the start may have a dialog open
		private void timerClose_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			Dispose();
			m_AppStarter.StartMainForm();
		}
	}
}
