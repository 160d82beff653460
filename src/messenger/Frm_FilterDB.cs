/*
 * Reads and sets the four-part filter of the URLDB given to the constructor. On load it fills the
 * three keyword combos and the category combo from the database. It then selects the entries that
 * match the current FilterKey, whose slots 0 to 2 are the keywords and slot 3 is the category. On
 * OK, the four combo texts go back to Filter in that same order, and DialogResult is set to OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// Dialog filtering the URL database by up to three keywords and a category.
	/// </summary>
	public class Frm_FilterDB : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboKW1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboKW2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cboKW3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cboCat;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ToolTip toolTip1;

		private URLDB m_URLDB;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Frm_FilterDB(URLDB pURLDB)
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
			this.cboKW1 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cboKW2 = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cboKW3 = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cboCat = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "KeyWord &1:";
			// 
			// cboKW1
			// 
			this.cboKW1.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.cboKW1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboKW1.Location = new System.Drawing.Point(88, 8);
			this.cboKW1.Name = "cboKW1";
			this.cboKW1.Size = new System.Drawing.Size(160, 21);
			this.cboKW1.TabIndex = 1;
			this.toolTip1.SetToolTip(this.cboKW1, "Show the sites having this keyword");
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "KeyWord &2:";
			// 
			// cboKW2
			// 
			this.cboKW2.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.cboKW2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboKW2.Location = new System.Drawing.Point(88, 36);
			this.cboKW2.Name = "cboKW2";
			this.cboKW2.Size = new System.Drawing.Size(160, 21);
			this.cboKW2.TabIndex = 3;
			this.toolTip1.SetToolTip(this.cboKW2, "And this keyword");
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "KeyWord &3:";
			// 
			// cboKW3
			// 
			this.cboKW3.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.cboKW3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboKW3.Location = new System.Drawing.Point(88, 64);
			this.cboKW3.Name = "cboKW3";
			this.cboKW3.Size = new System.Drawing.Size(160, 21);
			this.cboKW3.TabIndex = 5;
			this.toolTip1.SetToolTip(this.cboKW3, "And this keyword");
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "&Category:";
			// 
			// cboCat
			// 
			this.cboCat.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.cboCat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCat.Location = new System.Drawing.Point(88, 92);
			this.cboCat.Name = "cboCat";
			this.cboCat.Size = new System.Drawing.Size(160, 21);
			this.cboCat.TabIndex = 7;
			this.toolTip1.SetToolTip(this.cboCat, "And this category");
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.Khaki;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(48, 128);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(70, 25);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Khaki;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(138, 128);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 25);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "&Cancel";
			// 
			// Frm_FilterDB
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(258, 164);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cboKW1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cboKW2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cboKW3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cboCat);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Frm_FilterDB";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Filter the URL Database";
			this.Load += new System.EventHandler(this.Frm_FilterDB_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fill the combos and show the current filter
		/// </summary>
		private void Frm_FilterDB_Load(object sender, System.EventArgs e)
		{
			// FilterKey must hold at least four entries, or the indexing below throws
			// IndexOutOfRangeException.
			string[] strFilter = m_URLDB.FilterKey;

			m_URLDB.FillFilterCombo(cboKW1, "");
			m_URLDB.FillFilterCombo(cboKW2, "");
			m_URLDB.FillFilterCombo(cboKW3, "");
			m_URLDB.FillCatFilterCombo(cboCat);

			// Selection has to run after the combos are filled, because FindStringExact only
			// searches the items a combo holds at that moment.
			SelectFilter(cboKW1, strFilter[0]);
			SelectFilter(cboKW2, strFilter[1]);
			SelectFilter(cboKW3, strFilter[2]);
			SelectFilter(cboCat, strFilter[3]);
		}

		/// <summary>
		/// Select the filter's value in the combo, (All) when there is none
		/// </summary>
		/// <param name="cbo"></param>
		/// <param name="sValue"></param>
		private void SelectFilter(ComboBox cbo, string sValue)
		{
			// FindStringExact ignores case and returns -1 when nothing matches. An empty or
			// unlisted value falls back to the "(All)" item. If that item is missing too, -1 is
			// assigned and the combo shows no selection. Example: "news" absent gives -1, then the
			// lookup of "(All)".
			int iIndex = cbo.FindStringExact(sValue);
			if (sValue == "" || iIndex < 0)
				iIndex = cbo.FindStringExact("(All)");
			cbo.SelectedIndex = iIndex;
		}

		/// <summary>
		/// Apply the filter: keywords 1 to 3, then the category
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The order is keywords 1 to 3, then the category, matching the slots read in
			// Frm_FilterDB_Load. Since the combos are DropDownList, each Text is a listed item, or
			// empty when nothing is selected.
			string[] strFilter = {cboKW1.Text, cboKW2.Text, cboKW3.Text, cboCat.Text};
			m_URLDB.Filter(strFilter);
			DialogResult = DialogResult.OK;
		}
	}
}
