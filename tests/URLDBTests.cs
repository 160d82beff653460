using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Spider;
using Xunit;

namespace MediaExtractor.Tests
{
	/// <summary>
	/// The URL database of Web Search: its grid with the combo-box columns, Add New URL, Filter,
	/// Delete, Preview in Web Browser (the IExplore.exe stand-in logs to $HOME/IExplore.log) and "<<".
	/// </summary>
	public class URLDBTests : IDisposable
	{
		string m_sDBFile = Path.Combine(Application.StartupPath, "URLDB.xml");
		string m_sKWFile = Path.Combine(Application.StartupPath, "KeyWords.csv");
		string m_sIELog = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "IExplore.log");
		byte[] m_OldDB;
		byte[] m_OldKW;

		const string A = "http://127.0.0.1:8071/a.html";
		const string B = "http://127.0.0.1:8072/b.html";
		const string C = "http://localhost:8073/c.html";

		public URLDBTests()
		{
			// Null marks a file that did not exist, so Restore deletes whatever the test left in
			// its place.
			m_OldDB = File.Exists(m_sDBFile) ? File.ReadAllBytes(m_sDBFile) : null;
			m_OldKW = File.Exists(m_sKWFile) ? File.ReadAllBytes(m_sKWFile) : null;
			// a new database, as at the program's first start
			File.Delete(m_sDBFile);
		}

		public void Dispose()
		{
			Restore(m_sDBFile, m_OldDB);
			Restore(m_sKWFile, m_OldKW);
		}

		static void Restore(string sFile, byte[] content)
		{
			if (content == null)
				File.Delete(sFile);
			else
				File.WriteAllBytes(sFile, content);
		}

		/// <summary>The main window in Web Search, as the Search Type combo opens it; answers its messages.</summary>
		static MainForm StartWebSearch(ArrayList messages)
		{
			MainForm form = TestSupport.StartMainForm();
			using (Dialogs d = new Dialogs())
			{
				TestSupport.Call(form, "Web_Search");
				messages.AddRange(d.Messages);
			}
			return form;
		}

		/// <summary>Runs a MainForm command that shows dlgType, letting fill use the dialog as a user would.</summary>
		static ArrayList UseDialog(MainForm form, string sCommand, Type dlgType, Action<Form> fill)
		{
			Exception exInDialog = null;
			Dialogs d = new Dialogs(delegate(Form dlg)
			{
				if (dlg.GetType() != dlgType)
					return false;
				// The handler answers at once, and fill runs later from the dialog's own modal
				// loop, after this tick has returned.
				dlg.BeginInvoke((MethodInvoker)delegate
				{
					try
					{
						fill(dlg);
					}
					catch (Exception ex)
					{
						// An exception in the posted delegate would be raised inside the message
						// loop. It is kept for the caller, and the dialog is closed so the
						// command's dialog returns.
						exInDialog = ex;
						dlg.Close();
					}
				});
				return true;
			});
			using (d)
				TestSupport.Call(form, sCommand);
			if (exInDialog != null)
				throw exInDialog;
			return d.Messages;
		}

		static void Click(Form dlg, string sButton)
		{
			TestSupport.Get<Button>(dlg, sButton).PerformClick();
		}

		/// <summary>Add New URL with these entries, then OK; Cancel when the dialog stays open.</summary>
		static ArrayList AddUrl(MainForm form, string sUrl, string sUsrName = "", string sPWD = "")
		{
			return UseDialog(form, "DBAdd", typeof(Frm_AddDB), delegate(Form dlg)
			{
				TestSupport.Get<TextBox>(dlg, "txtUrl").Text = sUrl;
				TestSupport.Get<TextBox>(dlg, "txtUsrName").Text = sUsrName;
				TestSupport.Get<TextBox>(dlg, "txtPWD").Text = sPWD;
				Click(dlg, "btnOK");
				// A DialogResult still None after OK means the dialog refused the entries and
				// stayed open. Cancel closes it so the command returns.
				if (dlg.DialogResult == DialogResult.None)
					Click(dlg, "btnCancel");
			});
		}

		/// <summary>Filter with these choices, answering what the dialog showed at first.</summary>
		static string Filter(MainForm form, string sKW1, string sCat)
		{
			string sShown = null;
			UseDialog(form, "Filter", typeof(Frm_FilterDB), delegate(Form dlg)
			{
				ComboBox cboKW1 = TestSupport.Get<ComboBox>(dlg, "cboKW1");
				ComboBox cboCat = TestSupport.Get<ComboBox>(dlg, "cboCat");
				// The combos are read before they are changed, so the caller sees what the dialog
				// offered first.
				sShown = cboKW1.Text + "|" + TestSupport.Get<ComboBox>(dlg, "cboKW2").Text + "|" + cboCat.Text;
				cboKW1.SelectedItem = sKW1;
				cboCat.SelectedItem = sCat;
				Click(dlg, "btnOK");
			});
			return sShown;
		}

		/// <summary>Chooses sItem in the combo of a grid cell, answering the items the combo offered.</summary>
		static string Choose(DnDDataGrid grid, int iRow, int iCol, string sItem)
		{
			grid.CurrentCell = new DataGridCell(iRow, iCol);
			// The 50 ms of messages let the grid put its combo box over the new current cell.
			TestSupport.Pump(() => false, 50);
			ComboBox cbo = ((DataGridComboBoxColumn)grid.TableStyles[0].GridColumnStyles[iCol]).ColumnComboBox;
			Assert.True(cbo.Visible, "no combo box over the cell");
			string[] sItems = new string[cbo.Items.Count];
			cbo.Items.CopyTo(sItems, 0);
			cbo.SelectedItem = sItem;
			return string.Join(" ", sItems);
		}

		/// <summary>The URLs the grid shows, in order.</summary>
		static string Urls(DnDDataGrid grid)
		{
			// The binding's count covers every row the view shows, including rows scrolled out of
			// sight.
			CurrencyManager cm = (CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember];
			string[] sUrls = new string[cm.Count];
			for (int i = 0; i < cm.Count; i++)
				sUrls[i] = grid[i, 0].ToString();
			return string.Join(" ", sUrls);
		}

		static void SelectRows(DnDDataGrid grid, params int[] iRows)
		{
			for (int i = 0; i < grid.VisibleRowCount; i++)
				grid.UnSelect(i);
			foreach (int iRow in iRows)
				grid.Select(iRow);
		}

		/// <summary>"Category KW1 KW2 KW3 UsrName PWD" of each site of URLDB.xml as the next start reads it.</summary>
		string Saved(string sUrl)
		{
			DataSet ds = new DataSet();
			// The file is read from disk so the assertion checks what a later start would load,
			// not the form's memory.
			ds.ReadXml(m_sDBFile);
			foreach (DataRow dr in ds.Tables["URLTable"].Rows)
				if (dr["URL"].Equals(sUrl))
					return string.Join(" ", new string[] {(string)dr["Category"], (string)dr["KW1"], (string)dr["KW2"],
						(string)dr["KW3"], (string)dr["UsrName"], (string)dr["PWD"]});
			return null;
		}

		[Fact]
		public void TheDatabaseIsEditedInItsGridAndFormsAndFoundAsLeftAtTheNextStart()
		{
			// A row with an empty first field names a category; the others pair a keyword with its
			// category.
			File.WriteAllText(m_sKWFile, ",animals\r\n,travel\r\ncat,animals\r\ndog,animals\r\nhorse,animals\r\nbeach,travel\r\n");
			File.Delete(m_sIELog);
			TestSupport.OnOwnThread(delegate() {
				ArrayList messages = new ArrayList();
				MainForm form = StartWebSearch(messages);
				try
				{
					Assert.Equal(new object[] {"Url Database either corrupted or not available! Creating a new one."}, messages.ToArray());
					// to Computer Search and back while the database is empty: it keeps its table
					TestSupport.Call(form, "Local_Search");
					using (new Dialogs())
						TestSupport.Call(form, "Web_Search");
					DnDDataGrid grid = TestSupport.Get<DnDDataGrid>(form, "GridURL");
					Assert.Equal("", grid.SelectedUrl);

					Assert.Empty(AddUrl(form, A));
					Assert.Empty(AddUrl(form, B, "alice", "s3cret"));
					Assert.Empty(AddUrl(form, C));
					// A blank URL and an invalid URI are each refused with a message, and neither
					// is added: three URLs remain.
					Assert.Equal(new object[] {"Enter the Url of the site!"}, AddUrl(form, "  ").ToArray());
					Assert.Equal(new object[] {"Invalid URI:not a url"}, AddUrl(form, "not a url").ToArray());
					Assert.Equal(A + " " + B + " " + C, Urls(grid));
					// A new site gets the category "Undefined" and "****" keywords. Empty
					// credentials are saved as "None", given ones as typed.
					Assert.Equal("Undefined **** **** **** alice s3cret", Saved(B));

					// the keyword combos offer the keywords of the row's category, at once after it changed
					Assert.Equal("animals travel", Choose(grid, 0, 1, "animals"));
					Assert.Equal("cat dog horse", Choose(grid, 0, 2, "cat"));
					Choose(grid, 1, 1, "travel");
					Assert.Equal("beach", Choose(grid, 1, 2, "beach"));
					Choose(grid, 2, 1, "animals");
					Choose(grid, 2, 2, "horse");
					Choose(grid, 2, 3, "dog");
					Assert.Equal(C, grid.SelectedUrl);
					Assert.Equal("animals cat **** **** None None", Saved(A));
					Assert.Equal("travel beach **** **** alice s3cret", Saved(B));
					Assert.Equal("animals horse dog **** None None", Saved(C));

					// The first Filter shows "(All)" everywhere. The second shows "dog", kept from
					// the previous filter.
					Assert.Equal("(All)|(All)|(All)", Filter(form, "dog", "(All)"));
					Assert.Equal(C, Urls(grid));
					Assert.Equal("dog|(All)|(All)", Filter(form, "(All)", "animals"));
					Assert.Equal(A + " " + C, Urls(grid));
					Filter(form, "(All)", "(All)");
					Assert.Equal(A + " " + B + " " + C, Urls(grid));

					SelectRows(grid, 2);
					TestSupport.Call(form, "DBDelete");
					Assert.Equal(A + " " + B, Urls(grid));

					SelectRows(grid, 1);
					TestSupport.Call(form, "menuDBPreview_Click", form, EventArgs.Empty);
					// The browser runs in another process and writes its log in its own time, so
					// the log is polled for up to 10 s.
					Assert.True(TestSupport.Pump(() => File.Exists(m_sIELog) && File.ReadAllText(m_sIELog).Trim() == B, 10000), "Internet Explorer was not asked for " + B);

					SelectRows(grid, 0, 1);
					TestSupport.Call(form, "AddToTree");
					TreeView tree = TestSupport.Get<TreeView>(form, "treeView1");
					Assert.True(TestSupport.Pump(() => tree.Nodes.Count == 2, 5000), "the tree has " + tree.Nodes.Count + " sites");
				}
				finally
				{
					form.Close();
				}
			});

			// A second start on a new thread reads the saved file: no creation message, and the
			// deletion and edits are still there.
			TestSupport.OnOwnThread(delegate() {
				ArrayList messages = new ArrayList();
				MainForm form = StartWebSearch(messages);
				try
				{
					Assert.Empty(messages);
					Assert.Equal(A + " " + B, Urls(TestSupport.Get<DnDDataGrid>(form, "GridURL")));
					Assert.Equal("travel beach **** **** alice s3cret", Saved(B));
				}
				finally
				{
					form.Close();
				}
			});
		}

		/// <summary>A database of its own, open on a grid as MainForm opens it, with these rows: "url|cat|kw1|kw2|kw3|user|password".</summary>
		static URLDB Open(params string[] sRows)
		{
			DnDDataGrid grid = new DnDDataGrid();
			// The keywords come from an empty folder of their own.
			URLDB db = new URLDB(grid, new keywords(TestSupport.NewFolder()));
			grid.SetURLDB(db);
			db.addCustomDataTableStyle();
			// The Dialogs answers any message box that OpenDB shows.
			using (new Dialogs())
				db.OpenDB();
			foreach (string sRow in sRows)
			{
				string[] fields = sRow.Split('|');
				UrlDataRow row = new UrlDataRow();
				row.sURL = fields[0];
				row.sCat = fields[1];
				row.sKW1 = fields[2];
				row.sKW2 = fields[3];
				row.sKW3 = fields[4];
				row.sUsrName = fields[5];
				row.sPWD = fields[6];
				db.AddDB(row);
			}
			db.Refresh();
			return db;
		}

		static string Shown(URLDB db)
		{
			DataView dv = TestSupport.Get<DataView>(db, "m_DvURL");
			string[] sUrls = new string[dv.Count];
			for (int i = 0; i < dv.Count; i++)
				sUrls[i] = (string)dv[i]["URL"];
			return string.Join(" ", sUrls);
		}

		[Fact]
		public void FilterKeepsTheRowsHavingEachKeywordInAnyKeywordColumnAndTheCategoryAndRefreshKeepsIt()
		{
			URLDB db = Open("http://a/|pets|dog|cat||None|None", "http://b/|pets|cat|||None|None",
				"http://c/|music|o'neil|dog||None|None", "http://d/|pets|||dog|None|None");

			// The filter takes KW1, KW2, KW3, then the category, where "" and "(All)" set no
			// condition. Each given keyword may sit in any keyword column: d holds dog in KW3.
			db.Filter(new string[] {"dog", "", "", ""});
			Assert.Equal("http://a/ http://c/ http://d/", Shown(db));
			// Both cat and dog are required, so only a passes.
			db.Filter(new string[] {"(All)", "cat", "dog", ""});
			Assert.Equal("http://a/", Shown(db));
			db.Filter(new string[] {"", "", "dog", "pets"});
			Assert.Equal("http://a/ http://d/", Shown(db));
			// A keyword holding a quote still matches.
			db.Filter(new string[] {"o'neil", "", "", "(All)"});
			Assert.Equal("http://c/", Shown(db));
			Assert.Equal(new string[] {"o'neil", "", "", "(All)"}, db.FilterKey);

			// a site added while filtered shows only if it passes
			UrlDataRow row = new UrlDataRow();
			row.sURL = "http://e/";
			row.sKW1 = row.sKW2 = row.sKW3 = "";
			db.AddDB(row);
			row.sURL = "http://f/";
			row.sKW2 = "o'neil";
			db.AddDB(row);
			db.Refresh();
			// e has no keyword and is hidden. f holds "o'neil" in KW2 and shows.
			Assert.Equal("http://c/ http://f/", Shown(db));

			db.Filter(new string[] {"(All)", "(All)", "(All)", "(All)"});
			Assert.Equal("http://a/ http://b/ http://c/ http://d/ http://e/ http://f/", Shown(db));
		}

		static string Credentials(URLDB db, string sUrl)
		{
			SiteCredentencial cred = db.GetCredentials(sUrl);
			return cred.sUsrName + ":" + cred.sPWD;
		}

		[Fact]
		public void GetCredentialsTakesTheSitesOwnOrElseThoseOfTheFirstSiteOnTheSameHost()
		{
			URLDB db = Open("http://127.0.0.1:8072/b.html|||||alice|s3cret", "http://127.0.0.1:8072/open.html|||||None|None",
				"http://example.org/|||||None|None", "http://shop.example.net/login|||||bob|");

			// its own row first, even without credentials; spaces after the url don't count
			Assert.Equal("alice:s3cret", Credentials(db, "http://127.0.0.1:8072/b.html  "));
			// A site's own row counts even with "None" credentials, so no other row on the host is
			// used.
			Assert.Equal(":", Credentials(db, "http://127.0.0.1:8072/open.html"));
			// else the first site on the url's host
			Assert.Equal("alice:s3cret", Credentials(db, "http://127.0.0.1:8072/img/photo.jpg"));
			Assert.Equal("bob:", Credentials(db, "http://shop.example.net/cart?id=2"));
			Assert.Equal(":", Credentials(db, "http://example.org/page.html"));
			Assert.Equal(":", Credentials(db, "http://example.com/"));
			// a host that only holds a site's host name, or a url that names it elsewhere, is another site
			Assert.Equal(":", Credentials(db, "http://shop.example.net.other.test/"));
			Assert.Equal(":", Credentials(db, "http://other.test/?from=shop.example.net"));
		}
	}
}
