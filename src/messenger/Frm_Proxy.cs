/*
 * Edits the proxy host and port kept in a SpiderSettings object. The constructor copies the stored
 * values into the controls. On OK the host is trimmed and applied process-wide through
 * GlobalProxySelection; an empty host selects the empty proxy and ignores the port. The settings
 * are written back and saved only after that step succeeds. A host that WebProxy rejects with
 * UriFormatException gets an error mark, and the form stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// Dialog for the proxy server used to reach the Web: saved with the settings and applied at once.
	/// An empty server means no proxy.
	/// </summary>
	public class Frm_Proxy : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblProxyServer;
		private System.Windows.Forms.TextBox txtProxyServer;
		private System.Windows.Forms.Label lblProxyPort;
		private System.Windows.Forms.NumericUpDown numProxyPort;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ToolTip toolTip1;

		private SpiderSettings m_SpSettings;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Frm_Proxy(SpiderSettings pSpiderSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_SpSettings = pSpiderSettings;
			this.txtProxyServer.Text = m_SpSettings.ProxyServer;
			// NumericUpDown keeps Value within 0 to 65535 here, so a stored port outside that
			// range makes this assignment throw ArgumentOutOfRangeException.
			this.numProxyPort.Value = m_SpSettings.ProxyPort;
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
			this.lblProxyServer = new System.Windows.Forms.Label();
			this.txtProxyServer = new System.Windows.Forms.TextBox();
			this.lblProxyPort = new System.Windows.Forms.Label();
			this.numProxyPort = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numProxyPort)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblProxyServer);
			this.groupBox1.Controls.Add(this.txtProxyServer);
			this.groupBox1.Controls.Add(this.lblProxyPort);
			this.groupBox1.Controls.Add(this.numProxyPort);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox1.Location = new System.Drawing.Point(16, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(296, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Proxy";
			// 
			// lblProxyServer
			// 
			this.lblProxyServer.Location = new System.Drawing.Point(8, 24);
			this.lblProxyServer.Name = "lblProxyServer";
			this.lblProxyServer.Size = new System.Drawing.Size(184, 16);
			this.lblProxyServer.TabIndex = 0;
			this.lblProxyServer.Text = "Proxy &Server:";
			// 
			// txtProxyServer
			// 
			this.txtProxyServer.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.txtProxyServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtProxyServer.Location = new System.Drawing.Point(8, 40);
			this.txtProxyServer.Name = "txtProxyServer";
			this.txtProxyServer.Size = new System.Drawing.Size(184, 20);
			this.txtProxyServer.TabIndex = 1;
			this.txtProxyServer.Text = "";
			this.toolTip1.SetToolTip(this.txtProxyServer, "Enter the proxy server's name or address; leave empty for no proxy");
			// 
			// lblProxyPort
			// 
			this.lblProxyPort.Location = new System.Drawing.Point(208, 24);
			this.lblProxyPort.Name = "lblProxyPort";
			this.lblProxyPort.Size = new System.Drawing.Size(72, 16);
			this.lblProxyPort.TabIndex = 2;
			this.lblProxyPort.Text = "&Port:";
			// 
			// numProxyPort
			// 
			this.numProxyPort.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.numProxyPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.numProxyPort.Location = new System.Drawing.Point(208, 40);
			this.numProxyPort.Maximum = new System.Decimal(new int[] {
																		 65535,
																		 0,
																		 0,
																		 0});
			this.numProxyPort.Name = "numProxyPort";
			this.numProxyPort.Size = new System.Drawing.Size(72, 20);
			this.numProxyPort.TabIndex = 3;
			this.toolTip1.SetToolTip(this.numProxyPort, "Enter the proxy server's port");
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.Khaki;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(81, 100);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(70, 25);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Khaki;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(177, 100);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "&Cancel";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// Frm_Proxy
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(328, 136);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Frm_Proxy";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Proxy Settings";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numProxyPort)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string sProxyServer = this.txtProxyServer.Text.Trim();
			int iProxyPort = (int)this.numProxyPort.Value;

			//Apply at once, as the main window does at the start
			try
			{
				if(sProxyServer != "")
					System.Net.GlobalProxySelection.Select = new System.Net.WebProxy(sProxyServer, iProxyPort);
				else
					System.Net.GlobalProxySelection.Select = System.Net.GlobalProxySelection.GetEmptyWebProxy();
			}
			catch(UriFormatException)
			{
				this.errorProvider1.SetError(this.txtProxyServer, "Invalid proxy server.");
				// Returning here skips the save, so the stored settings keep their previous
				// values.
				return;
			}

			m_SpSettings.ProxyServer = sProxyServer;
			m_SpSettings.ProxyPort = iProxyPort;
			m_SpSettings.SaveGetSettings(true);

			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
