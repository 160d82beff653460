using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// The product's name, version and maker.
	/// </summary>
	public class Frm_About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.Button btn_OK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Frm_About()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			lblVersion.Text = "Version " + typeof(Frm_About).Assembly.GetName().Version.ToString();
			lblCompany.Text = "by " + SpiderSettings.STR_COMPANYNAME;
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
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.btn_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.lblProduct.Location = new System.Drawing.Point(8, 16);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(296, 32);
			this.lblProduct.TabIndex = 0;
			this.lblProduct.Text = "All Media Extractor";
			this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(8, 56);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(296, 16);
			this.lblVersion.TabIndex = 1;
			this.lblVersion.Text = "Version";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCompany
			// 
			this.lblCompany.Location = new System.Drawing.Point(8, 80);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(296, 16);
			this.lblCompany.TabIndex = 2;
			this.lblCompany.Text = "by";
			this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btn_OK
			// 
			this.btn_OK.BackColor = System.Drawing.Color.Khaki;
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_OK.Location = new System.Drawing.Point(121, 112);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(70, 25);
			this.btn_OK.TabIndex = 3;
			this.btn_OK.Text = "&OK";
			// 
			// Frm_About
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Goldenrod;
			this.CancelButton = this.btn_OK;
			this.ClientSize = new System.Drawing.Size(312, 148);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.lblCompany);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblProduct);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Frm_About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About All Media Extractor";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
