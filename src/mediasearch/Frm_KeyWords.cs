/*
 * Lets the user edit categories and the keywords under each category, working through the keywords
 * object taken from the ImageManager passed to the constructor. Selecting a category in listCat
 * refills listKey through FillKeyWordListBox, and m_CurrentCategory records which category listKey
 * is showing. Each add or delete updates both the keywords object and the matching list box, and
 * new names are stored lowercased. OK calls SaveKeyWords and then closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Data.OleDb;

namespace Spider
{
	/// <summary>
	/// Dialog for managing keywords and their categories.
	/// </summary>
	public class Frm_KeyWords : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listKey;
		private System.Windows.Forms.TextBox textAddKW;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// Keyword store from the ImageManager; every add, remove and list fill in this dialog goes
		/// through it.
		/// </summary>
		private keywords m_keywords;
		private System.Windows.Forms.Button btnAddKWKW;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textAddCat;
		private System.Windows.Forms.Button btnAddCat;
		private System.Windows.Forms.ListBox listCat;

		private System.Windows.Forms.ContextMenu CatMenu;
		private System.Windows.Forms.MenuItem menuCatDel;
		private System.Windows.Forms.ContextMenu KWMenu;
		private System.Windows.Forms.MenuItem menuKWDel;
		/// <summary>
		/// Set on category selection or add, emptied after a category delete, and passed to
		/// RemoveKW and FillKeyWordListBox.
		/// </summary>
		private string m_CurrentCategory;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Frm_KeyWords(ImageManager pImageM)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_keywords = pImageM.KeyWords;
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
			this.listKey = new System.Windows.Forms.ListBox();
			this.KWMenu = new System.Windows.Forms.ContextMenu();
			this.menuKWDel = new System.Windows.Forms.MenuItem();
			this.btnAddKWKW = new System.Windows.Forms.Button();
			this.textAddKW = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textAddCat = new System.Windows.Forms.TextBox();
			this.btnAddCat = new System.Windows.Forms.Button();
			this.listCat = new System.Windows.Forms.ListBox();
			this.CatMenu = new System.Windows.Forms.ContextMenu();
			this.menuCatDel = new System.Windows.Forms.MenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// listKey
			// 
			this.listKey.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.listKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listKey.ContextMenu = this.KWMenu;
			this.listKey.Location = new System.Drawing.Point(256, 32);
			this.listKey.Name = "listKey";
			this.listKey.Size = new System.Drawing.Size(240, 171);
			this.listKey.Sorted = true;
			this.listKey.TabIndex = 6;
			this.toolTip1.SetToolTip(this.listKey, "Select or delete a categoy");
			// 
			// KWMenu
			// 
			this.KWMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.menuKWDel});
			// 
			// menuKWDel
			// 
			this.menuKWDel.Index = 0;
			this.menuKWDel.Text = "&Delete";
			this.menuKWDel.Click += new System.EventHandler(this.menuKWDel_Click);
			// 
			// btnAddKWKW
			// 
			this.btnAddKWKW.BackColor = System.Drawing.Color.Khaki;
			this.btnAddKWKW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddKWKW.Location = new System.Drawing.Point(456, 224);
			this.btnAddKWKW.Name = "btnAddKWKW";
			this.btnAddKWKW.Size = new System.Drawing.Size(40, 20);
			this.btnAddKWKW.TabIndex = 9;
			this.btnAddKWKW.Text = "&Add ";
			this.toolTip1.SetToolTip(this.btnAddKWKW, "Click to Add new entered keyword to list");
			this.btnAddKWKW.Click += new System.EventHandler(this.btnAddKW_Click);
			// 
			// textAddKW
			// 
			this.textAddKW.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.textAddKW.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textAddKW.Location = new System.Drawing.Point(256, 224);
			this.textAddKW.Name = "textAddKW";
			this.textAddKW.Size = new System.Drawing.Size(200, 20);
			this.textAddKW.TabIndex = 8;
			this.textAddKW.Text = "";
			this.toolTip1.SetToolTip(this.textAddKW, "Enter new keyword");
			this.textAddKW.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textAddKW_KeyPress);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(256, 208);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "New key&word:";
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.Khaki;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(216, 256);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(70, 25);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(256, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "&Keywords list:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "&Category list:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 208);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "&New category:";
			// 
			// textAddCat
			// 
			this.textAddCat.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.textAddCat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textAddCat.Location = new System.Drawing.Point(8, 224);
			this.textAddCat.Name = "textAddCat";
			this.textAddCat.Size = new System.Drawing.Size(200, 20);
			this.textAddCat.TabIndex = 3;
			this.textAddCat.Text = "";
			this.toolTip1.SetToolTip(this.textAddCat, "Enter new category");
			// 
			// btnAddCat
			// 
			this.btnAddCat.BackColor = System.Drawing.Color.Khaki;
			this.btnAddCat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddCat.Location = new System.Drawing.Point(208, 224);
			this.btnAddCat.Name = "btnAddCat";
			this.btnAddCat.Size = new System.Drawing.Size(40, 20);
			this.btnAddCat.TabIndex = 4;
			this.btnAddCat.Text = "&Add ";
			this.toolTip1.SetToolTip(this.btnAddCat, "Click to Add new entered category to list");
			this.btnAddCat.Click += new System.EventHandler(this.btnAddCat_Click);
			// 
			// listCat
			// 
			this.listCat.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.listCat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listCat.ContextMenu = this.CatMenu;
			this.listCat.Location = new System.Drawing.Point(8, 32);
			this.listCat.Name = "listCat";
			this.listCat.Size = new System.Drawing.Size(240, 171);
			this.listCat.Sorted = true;
			this.listCat.TabIndex = 1;
			this.toolTip1.SetToolTip(this.listCat, "Select or delete a categoy");
			this.listCat.SelectedIndexChanged += new System.EventHandler(this.listCat_SelectedIndexChanged);
			// 
			// CatMenu
			// 
			this.CatMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.menuCatDel});
			// 
			// menuCatDel
			// 
			this.menuCatDel.Index = 0;
			this.menuCatDel.Text = "&Delete";
			this.menuCatDel.Click += new System.EventHandler(this.menuCatDel_Click);
			// 
			// Frm_KeyWords
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(506, 290);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textAddCat);
			this.Controls.Add(this.textAddKW);
			this.Controls.Add(this.btnAddCat);
			this.Controls.Add(this.listCat);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnAddKWKW);
			this.Controls.Add(this.listKey);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Frm_KeyWords";
			this.ShowInTaskbar = false;
			this.Text = "Manage Keywords and Categories";
			this.Load += new System.EventHandler(this.Frm_KeyWords_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			m_keywords.SaveKeyWords();
			DialogResult = DialogResult.OK;
		}

		private void btnAddKW_Click(object sender, System.EventArgs e)
		{
			// Whitespace-only input is ignored without a message. A category must be selected
			// because the new row's sCat comes from listCat.SelectedItem.
			if (textAddKW.Text.Trim() != "")
			{
				if (listCat.SelectedItem == null)
				{
					MessageBox.Show("Select a Category first!","Keyword error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				
				for (int i = 0;i < listKey.Items.Count;i++)
				{
					// Compares with the lowercased input, so typing "Sunset" is rejected when
					// "sunset" is already listed.
					if (listKey.Items[i].ToString().Equals(textAddKW.Text.ToLower()))
					{
						MessageBox.Show("Keyword already exists in list!","Keyword error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
				}

				KWDataRow kwrow = new KWDataRow();
				kwrow.iID = 0;
				kwrow.sKW1 = textAddKW.Text.ToLower();
				kwrow.sCat = listCat.SelectedItem.ToString();
				kwrow.iWeight = 0;

				m_keywords.AddKeyWord(kwrow);
				listKey.Items.Add(textAddKW.Text);
				textAddKW.Clear();

				// Rebuilds listKey from the store for m_CurrentCategory, so the list shows what
				// the store holds rather than the item added just above.
				listKey.Items.Clear();
				m_keywords.FillKeyWordListBox(listKey,m_CurrentCategory);
			}
		}

		private void Frm_KeyWords_Load(object sender, System.EventArgs e)
		{
			m_keywords.FillCategoryListBox(listCat);
		}

		private void textAddKW_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Marking the comma as handled stops it from reaching the text box, so a typed keyword
			// cannot contain one.
			if (e.KeyChar == ',')
			{
				e.Handled = true;
			}
		}

		private void menuCatDel_Click(object sender, System.EventArgs e)
		{
			if (listCat.SelectedIndex > -1)
			{
				m_CurrentCategory = listCat.SelectedItems[0].ToString();

				m_keywords.RemoveCat(m_CurrentCategory);
				// Clearing m_CurrentCategory afterwards means the removed name is not used for
				// later keyword deletes.
				listCat.Items.Remove(m_CurrentCategory);
				listKey.Items.Clear();

				m_CurrentCategory = "";
			}
		}

		private void menuKWDel_Click(object sender, System.EventArgs e)
		{
			if (listKey.SelectedIndex > -1)
			{
				// Each selected keyword is removed from the store under the current category. Only
				// SelectedItem is taken out of the list box.
				for (int i = 0;i <listKey.SelectedItems.Count;i++)
				{
					m_keywords.RemoveKW(listKey.SelectedItems[i].ToString(),m_CurrentCategory);
				}
				listKey.Items.Remove(listKey.SelectedItem);
			}
		}

		private void listCat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A change that leaves nothing selected returns early, keeping listKey and
			// m_CurrentCategory unchanged.
			if (listCat.SelectedItems.Count == 0)
				return;
			m_CurrentCategory = listCat.SelectedItems[0].ToString();
			listKey.Items.Clear();
			m_keywords.FillKeyWordListBox(listKey,m_CurrentCategory);
		}

		private void btnAddCat_Click(object sender, System.EventArgs e)
		{
			if (textAddCat.Text.Trim() != "")
			{
				for (int i = 0;i < listCat.Items.Count;i++)
				{
					if (listCat.Items[i].ToString().Equals(textAddCat.Text.ToLower()))
					{
						MessageBox.Show("Category already exists in list!","Category error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
				}

				CatDataRow catrow = new CatDataRow();
				catrow.iID = 0;
				catrow.sCat = textAddCat.Text.ToLower();
				m_keywords.AddCategory(catrow);
				// Add returns the new item's position in the sorted list. Selecting it raises
				// SelectedIndexChanged, which sets m_CurrentCategory and refills listKey; the next
				// lines set the same category again and then empty listKey.
				int idx = listCat.Items.Add(textAddCat.Text.ToLower());
				listCat.SetSelected(idx,true);
				m_CurrentCategory = textAddCat.Text.ToLower();
				textAddCat.Clear();
				listKey.Items.Clear();
			}
		}
	}
}
