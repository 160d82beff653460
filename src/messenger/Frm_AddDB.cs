/*
 * Builds one UrlDataRow from the typed URL and optional site credentials and hands it to the URLDB
 * given to the constructor. The URL is trimmed, the media counters and ID start at zero, and the
 * keywords are empty. When AddDB throws, the form stays open with a warning. Otherwise the
 * database is refreshed and DialogResult is set to OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// Dialog adding a new URL, with the credentials of sites that ask for them, to the URL database.
	/// </summary>
	public class Frm_AddDB : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtUsrName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtPWD;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Database that btnOK_Click adds rows to and refreshes; supplied by the caller.
		/// </summary>
		private URLDB m_URLDB;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Frm_AddDB(URLDB pURLDB)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_URLDB = pURLDB;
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
			this.label1 = new System.Windows.Forms.Label();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtUsrName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtPWD = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Site &Url:";
			// 
			// txtUrl
			// 
			this.txtUrl.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.txtUrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUrl.Location = new System.Drawing.Point(8, 24);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(352, 20);
			this.txtUrl.TabIndex = 1;
			this.txtUrl.Text = "";
			this.toolTip1.SetToolTip(this.txtUrl, "Enter the Url of the site (http://...)");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtUsrName);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.txtPWD);
			this.groupBox1.Location = new System.Drawing.Point(8, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 80);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Site credentials (if the site asks for them)";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "User &Name:";
			// 
			// txtUsrName
			// 
			this.txtUsrName.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.txtUsrName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUsrName.Location = new System.Drawing.Point(88, 22);
			this.txtUsrName.Name = "txtUsrName";
			this.txtUsrName.Size = new System.Drawing.Size(200, 20);
			this.txtUsrName.TabIndex = 1;
			this.txtUsrName.Text = "";
			this.toolTip1.SetToolTip(this.txtUsrName, "User name asked by the site");
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 52);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "&Password:";
			// 
			// txtPWD
			// 
			this.txtPWD.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.txtPWD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPWD.Location = new System.Drawing.Point(88, 50);
			this.txtPWD.Name = "txtPWD";
			this.txtPWD.PasswordChar = '*';
			this.txtPWD.Size = new System.Drawing.Size(200, 20);
			this.txtPWD.TabIndex = 3;
			this.txtPWD.Text = "";
			this.toolTip1.SetToolTip(this.txtPWD, "Password asked by the site");
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.Khaki;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(104, 148);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(70, 25);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Khaki;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(194, 148);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 25);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "&Cancel";
			// 
			// Frm_AddDB
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 184);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtUrl);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Frm_AddDB";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add New URL";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Add the URL to the database; an empty or invalid one is refused
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			UrlDataRow dataRow = new UrlDataRow();
			dataRow.sURL = txtUrl.Text.Trim();
			dataRow.iImageFound = 0;
			dataRow.iVideoFound = 0;
			dataRow.iAudioFound = 0;
			dataRow.sKW1 = "";
			dataRow.sKW2 = "";
			dataRow.sKW3 = "";
			// The user name is trimmed but the password is kept exactly as typed; either one left
			// empty is stored as the text "None".
			dataRow.sUsrName = (txtUsrName.Text.Trim() != "") ? txtUsrName.Text.Trim() : "None";
			dataRow.sPWD = (txtPWD.Text != "") ? txtPWD.Text : "None";
			dataRow.iID = 0;

			try
			{
				// Any exception from AddDB lands in the bare catch below, which reports it as a
				// missing URL and returns before Refresh.
				m_URLDB.AddDB(dataRow);
			}
			catch
			{
				MessageBox.Show("Enter the Url of the site!","Database Error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				txtUrl.Focus();
				return;
			}
			// Reached only after a successful add, so the refresh always includes the new row.
			m_URLDB.Refresh();
			DialogResult = DialogResult.OK;
		}
	}
}
