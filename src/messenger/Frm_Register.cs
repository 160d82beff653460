/*
 * Registers the user through the SetGetURL Web Service proxy and keeps the returned key in
 * SpiderSettings. The constructor shows the stored key at once, treating the text "None" as not
 * registered. On Register, CheckFields marks each empty name or e-mail box. Only when all three
 * are filled is SetUserRegistration called, with the trimmed fields, STR_PRODNAME and the
 * application version. A failed call shows a message and leaves the settings unchanged. A
 * successful call saves the key, updates the label, thanks the user and closes the form with
 * DialogResult OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Spider.MediaExtractorService;

namespace Spider
{
	/// <summary>
	/// Dialog registering the user with the All Media Extractor Web Service: the key it gives
	/// is kept in the settings and opens the Web Update of the URL database.
	/// </summary>
	public class Frm_Register : System.Windows.Forms.Form
	{
		/// <summary>
		/// Product name sent to the Web Service and repeated in the thank-you message.
		/// </summary>
		public const string STR_PRODNAME = "All Media Extractor";

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblFirstName;
		private System.Windows.Forms.TextBox txtFirstName;
		private System.Windows.Forms.Label lblLastName;
		private System.Windows.Forms.TextBox txtLastName;
		private System.Windows.Forms.Label lblMail;
		private System.Windows.Forms.TextBox txtMail;
		private System.Windows.Forms.Label lblKey;
		private System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Settings read by ShowKey and written with the new key after a successful registration.
		/// </summary>
		private SpiderSettings m_SpSettings;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Frm_Register(SpiderSettings pSpiderSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_SpSettings = pSpiderSettings;
			ShowKey();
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
			this.lblFirstName = new System.Windows.Forms.Label();
			this.txtFirstName = new System.Windows.Forms.TextBox();
			this.lblLastName = new System.Windows.Forms.Label();
			this.txtLastName = new System.Windows.Forms.TextBox();
			this.lblMail = new System.Windows.Forms.Label();
			this.txtMail = new System.Windows.Forms.TextBox();
			this.lblKey = new System.Windows.Forms.Label();
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblFirstName);
			this.groupBox1.Controls.Add(this.txtFirstName);
			this.groupBox1.Controls.Add(this.lblLastName);
			this.groupBox1.Controls.Add(this.txtLastName);
			this.groupBox1.Controls.Add(this.lblMail);
			this.groupBox1.Controls.Add(this.txtMail);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox1.Location = new System.Drawing.Point(16, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(296, 144);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "User";
			// 
			// lblFirstName
			// 
			this.lblFirstName.Location = new System.Drawing.Point(8, 20);
			this.lblFirstName.Name = "lblFirstName";
			this.lblFirstName.Size = new System.Drawing.Size(256, 16);
			this.lblFirstName.TabIndex = 0;
			this.lblFirstName.Text = "&First Name:";
			// 
			// txtFirstName
			// 
			this.txtFirstName.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.txtFirstName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFirstName.Location = new System.Drawing.Point(8, 36);
			this.txtFirstName.Name = "txtFirstName";
			this.txtFirstName.Size = new System.Drawing.Size(256, 20);
			this.txtFirstName.TabIndex = 1;
			this.txtFirstName.Text = "";
			this.toolTip1.SetToolTip(this.txtFirstName, "Enter your first name");
			// 
			// lblLastName
			// 
			this.lblLastName.Location = new System.Drawing.Point(8, 60);
			this.lblLastName.Name = "lblLastName";
			this.lblLastName.Size = new System.Drawing.Size(256, 16);
			this.lblLastName.TabIndex = 2;
			this.lblLastName.Text = "&Last Name:";
			// 
			// txtLastName
			// 
			this.txtLastName.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.txtLastName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtLastName.Location = new System.Drawing.Point(8, 76);
			this.txtLastName.Name = "txtLastName";
			this.txtLastName.Size = new System.Drawing.Size(256, 20);
			this.txtLastName.TabIndex = 3;
			this.txtLastName.Text = "";
			this.toolTip1.SetToolTip(this.txtLastName, "Enter your last name");
			// 
			// lblMail
			// 
			this.lblMail.Location = new System.Drawing.Point(8, 100);
			this.lblMail.Name = "lblMail";
			this.lblMail.Size = new System.Drawing.Size(256, 16);
			this.lblMail.TabIndex = 4;
			this.lblMail.Text = "&E-mail:";
			// 
			// txtMail
			// 
			this.txtMail.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.txtMail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMail.Location = new System.Drawing.Point(8, 116);
			this.txtMail.Name = "txtMail";
			this.txtMail.Size = new System.Drawing.Size(256, 20);
			this.txtMail.TabIndex = 5;
			this.txtMail.Text = "";
			this.toolTip1.SetToolTip(this.txtMail, "Enter your e-mail address");
			// 
			// lblKey
			// 
			this.lblKey.Location = new System.Drawing.Point(16, 160);
			this.lblKey.Name = "lblKey";
			this.lblKey.Size = new System.Drawing.Size(296, 16);
			this.lblKey.TabIndex = 6;
			// 
			// btnRegister
			// 
			this.btnRegister.BackColor = System.Drawing.Color.Khaki;
			this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRegister.Location = new System.Drawing.Point(81, 184);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.Size = new System.Drawing.Size(70, 25);
			this.btnRegister.TabIndex = 7;
			this.btnRegister.Text = "&Register";
			this.toolTip1.SetToolTip(this.btnRegister, "Send your registration to the All Media Extractor Web Service");
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Khaki;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(177, 184);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 25);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "&Cancel";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// Frm_Register
			// 
			this.AcceptButton = this.btnRegister;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(328, 220);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblKey);
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Frm_Register";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Register All Media Extractor";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Show the key kept in the settings
		/// </summary>
		private void ShowKey()
		{
			// Only the exact text "None" counts as unregistered; any other value is shown as a
			// key.
			if(m_SpSettings.RegUserKey == "None")
				this.lblKey.Text = "Not registered yet.";
			else
				this.lblKey.Text = "Registration key: " + m_SpSettings.RegUserKey;
		}

		/// <summary>
		/// Refuse an empty field; true when all are filled
		/// </summary>
		private bool CheckFields()
		{
			bool bFilled = true;
			// Every box is checked with no early exit. All empty fields get a mark at once, and
			// filled ones have any old mark cleared. Text of only spaces counts as empty. Example:
			// first name filled, last name and e-mail blank gives two marks and false.
			foreach(TextBox txtField in new TextBox[] {this.txtFirstName, this.txtLastName, this.txtMail})
			{
				if(txtField.Text.Trim() == "")
				{
					this.errorProvider1.SetError(txtField, "Required field.");
					bFilled = false;
				}
				else
					this.errorProvider1.SetError(txtField, "");
			}
			return bFilled;
		}

		private void btnRegister_Click(object sender, System.EventArgs e)
		{
			if(!CheckFields())
				return;

			string sKey;
			// The finally block restores the default cursor on both the failure return and the
			// success path.
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// A new service proxy is created for each attempt, and the bare catch below turns
				// any exception from it into the communication message.
				SetGetURL window = new SetGetURL();
				sKey = window.SetUserRegistration(this.txtFirstName.Text.Trim(), this.txtLastName.Text.Trim(), this.txtMail.Text.Trim(), STR_PRODNAME, Application.ProductVersion);
			}
			catch
			{
				MessageBox.Show("Communication problem with the All Media Extractor Web Service. Please check your Internet connection or try again later!", "Web Service Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

			// sKey is definitely assigned here because the catch always returns. The key is saved
			// before ShowKey, so the label shows the new value.
			m_SpSettings.RegUserKey = sKey;
			m_SpSettings.SaveGetSettings(true);
			ShowKey();

			MessageBox.Show("Thank you for registering " + STR_PRODNAME + "!", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Information);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
