/*
 * Tests the URL database's Web Update dialog, product registration and proxy settings against a
 * web service process started anew for each test. The constructor saves the registry values and
 * database file that the program writes, picks a free loopback port, launches
 * MediaExtractorService.exe under mono on it and gathers its output lines into a log that tests
 * search with Log; it waits for a "listening" line. The program reaches the service through
 * WebRequest.DefaultWebProxy pointed at that port, so calls to the service's own URL go to the
 * local process. Dispose kills the process and restores the proxy, the registry values and the
 * database file. UseDialog runs test code inside a dialog's own message loop once it shows.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using Spider;
using Xunit;
using WebService = Spider.MediaExtractorService.SetGetURL;

namespace MediaExtractor.Tests
{
	/// <summary>
	/// URL Database > Web Update, Help > Register Product and Tools > Proxy Settings, against the
	/// stand-in for the maker's web service (stubs/MediaExtractorService), started for each test
	/// and reached, as the program reaches it, through the program's proxy setting.
	/// </summary>
	public class WebUpdateTests : IDisposable
	{
		/// <summary>
		/// The key under which the program keeps its proxy and user key; only the three values
		/// listed are saved and restored.
		/// </summary>
		const string STR_REGKEY = "Software\\PriraDor\\MediaExtractor";
		static readonly string[] STR_REGVALUES = {"ProxyServer", "ProxyPort", "UserKey"};
		/// <summary>
		/// The URL the generated client calls by default; requests to it are sent through the proxy
		/// to the local process, and the proxy test checks against it.
		/// </summary>
		static readonly Uri SERVICE = new Uri(new WebService().Url);

		Process m_Service;
		ArrayList m_ServiceLog = new ArrayList();
		int m_iPort;
		/// <summary>
		/// Captured at construction so that Dispose can undo the proxies the tests set.
		/// </summary>
		IWebProxy m_OldProxy = WebRequest.DefaultWebProxy;
		/// <summary>
		/// A null entry means the value did not exist, so Dispose deletes it instead of writing it.
		/// </summary>
		Hashtable m_OldReg = new Hashtable();
		string m_sDBFile = Path.Combine(Application.StartupPath, "URLDB.xml");
		byte[] m_OldDB;
		MainForm m_Form;

		public WebUpdateTests()
		{
			// OpenSubKey returns null when the key does not exist, and then every saved value is
			// null.
			RegistryKey key = Registry.CurrentUser.OpenSubKey(STR_REGKEY);
			foreach (string sName in STR_REGVALUES)
				m_OldReg[sName] = key == null ? null : key.GetValue(sName);
			m_OldDB = File.Exists(m_sDBFile) ? File.ReadAllBytes(m_sDBFile) : null;

			// Port 0 lets the system choose a free port; the listener is stopped so that the
			// service process can bind it.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			m_iPort = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			string sExe = Path.Combine(Path.GetDirectoryName(typeof(WebUpdateTests).Assembly.Location), "MediaExtractorService.exe");
			// The port is passed as the process's argument, and the path is quoted in case it
			// holds spaces.
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + sExe + "\" " + m_iPort);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			m_Service = Process.Start(psi);
			// The handler runs on another thread, hence the lock shared with Log; the null Data
			// sent at the end of the stream is skipped.
			m_Service.OutputDataReceived += delegate(object o, DataReceivedEventArgs e) {
				lock (m_ServiceLog)
					if (e.Data != null)
						m_ServiceLog.Add(e.Data.Trim());
			};
			m_Service.BeginOutputReadLine();
			// Waits up to 15 seconds, so that no test calls the service before it is listening.
			Assert.True(TestSupport.Pump(() => Log("listening").Length > 0, 15000), "the stand-in did not start");
		}

		public void Dispose()
		{
			// WaitForExit after Kill lets the process end, freeing its port, before the next test
			// starts one.
			m_Service.Kill();
			m_Service.WaitForExit();
			WebRequest.DefaultWebProxy = m_OldProxy;
			// CreateSubKey opens the key or creates it; DeleteValue with false does not throw when
			// the value is absent.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(STR_REGKEY);
			foreach (string sName in STR_REGVALUES)
				if (m_OldReg[sName] == null)
					key.DeleteValue(sName, false);
				else
					key.SetValue(sName, m_OldReg[sName]);
			if (m_OldDB == null)
				File.Delete(m_sDBFile);
			else
				File.WriteAllBytes(m_sDBFile, m_OldDB);
		}

		/// <summary>Runs a test on a thread of its own, then closes its main window there.</summary>
		void Run(Action body)
		{
			TestSupport.OnOwnThread(delegate {
				try
				{
					body();
				}
				finally
				{
					// m_Form is set by the test body; the window is closed on the same thread that
					// created it.
					if (m_Form != null)
						m_Form.Close();
				}
			});
		}

		/// <summary>The stand-in's log lines holding sText.</summary>
		string[] Log(string sText)
		{
			ArrayList arrLines = new ArrayList();
			// The lines are copied under the lock while the output handler may still be adding
			// lines.
			lock (m_ServiceLog)
				foreach (string sLine in m_ServiceLog)
					if (sLine.IndexOf(sText) >= 0)
						arrLines.Add(sLine);
			return (string[])arrLines.ToArray(typeof(string));
		}

		SpiderSettings Settings
		{
			// Looked up on the current m_Form each time, so it is only valid once a test has set
			// the form.
			get {return TestSupport.Get<SpiderSettings>(m_Form, "m_SpSettings");}
		}

		URLDB DB
		{
			get {return TestSupport.Get<URLDB>(m_Form, "m_URLDB");}
		}

		/// <summary>The main window, registered with the stand-in and using it as proxy, in Web Search on a new URL database.</summary>
		void StartRegistered()
		{
			m_Form = TestSupport.StartMainForm();
			// The proxy is set before the registration call, so that the call reaches the local
			// service; the key it returns becomes the program's user key.
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", m_iPort);
			Settings.RegUserKey = new WebService().SetUserRegistration("Ada", "Lovelace", "ada@example.org", "All Media Extractor", "1.0");
			// Deleting the database before switching to Web Search makes the program open a new
			// one, and its notice is answered by Dialogs.
			File.Delete(m_sDBFile);
			using (Dialogs d = new Dialogs())
				TestSupport.Call(m_Form, "Function_Web_Search");
		}

		/// <summary>Adds a site to the URL database, as Add New URL and the search's saving do.</summary>
		void Add(string sURL, string sCat, string sKW1, string sKW2 = "", string sUsrName = null, string sPWD = null)
		{
			UrlDataRow row = new UrlDataRow();
			row.sURL = sURL;
			row.sCat = sCat;
			row.sKW1 = sKW1;
			row.sKW2 = sKW2;
			row.sKW3 = "";
			// Credentials default to null and the second keyword to empty.
			row.sUsrName = sUsrName;
			row.sPWD = sPWD;
			DB.AddDB(row);
		}

		/// <summary>"URL=ID" for each local row, in order.</summary>
		string[] Rows()
		{
			ArrayList arrRows = new ArrayList();
			foreach (DataRow dr in DB.DataSet.Tables["URLTable"].Rows)
				arrRows.Add(dr["URL"] + "=" + dr["ID"]);
			return (string[])arrRows.ToArray(typeof(string));
		}

		/// <summary>
		/// Runs Web Update as the menu does; use gets the dialog once it shows, from its own message
		/// loop (so that its message boxes are answered), then the dialog is closed. Answers the messages.
		/// </summary>
		ArrayList WebUpdate(Action<Form> use)
		{
			return UseDialog(typeof(Frm_WebDB), delegate(Form dlg) {
				use(dlg);
				// Closing the dialog ends its modal loop, so the menu call in UseDialog returns.
				dlg.Close();
			}, "WebUpdate");
		}

		ArrayList UseDialog(Type tDialog, Action<Form> use, string sMenu, params object[] args)
		{
			Exception exInDialog = null;
			// Only a form of tDialog is accepted, and only while no message box is open, so a box
			// shown by the dialog's Load is answered first. BeginInvoke queues use on the dialog's
			// own loop, after the dialog has finished showing.
			Dialogs d = new Dialogs(delegate(Form dlg) {
				if (dlg.GetType() != tDialog)
					return false;
				foreach (Form f in Application.OpenForms)
					if (f.GetType().Name == "MessageBoxForm")
						return false;	// one the dialog's Load shows: the dialog is used once it is loaded
				dlg.BeginInvoke((MethodInvoker)delegate {
					try
					{
						use(dlg);
					}
					catch (Exception ex)
					{
						// An exception cannot pass back through the modal loop, so it is stored,
						// the dialog is closed, and it is thrown again once the menu call has
						// returned.
						exInDialog = ex;
						dlg.Close();
					}
				});
				return true;
			});
			using (d)
				TestSupport.Call(m_Form, sMenu, args);
			if (exInDialog != null)
				throw exInDialog;
			return d.Messages;
		}

		static void Upload(Form dlg, bool bPasswords)
		{
			// The check box decides whether the rows' passwords are sent with them.
			TestSupport.Get<CheckBox>(dlg, "chkPassword").Checked = bPasswords;
			TestSupport.Call(dlg, "btnUpload_Click", dlg, EventArgs.Empty);
		}

		[Fact]
		public void WebUpdateUploadsTheDatabaseAndANewDatabaseDownloadsTheURLsOfACategoryAndKeyword()
		{
			Run(delegate {
				StartRegistered();
				Add("http://www.cars.example/", "Cars", "vintage", "classic");
				Add("http://www.trucks.example/", "Cars", "modern");
				Add("http://www.paint.example/", "Art", "classic");
				ArrayList messages = WebUpdate(delegate(Form dlg) {Upload(dlg, false);});
				// Three rows over two categories, with "classic" in both.
				Assert.Equal(new object[] {"The URL Database has been sent to the Web."}, messages.ToArray());

				// a new database: the program started again without URLDB.xml
				DB.Close();
				File.Delete(m_sDBFile);
				using (Dialogs d = new Dialogs())
					DB.OpenDB();
				DB.Refresh();
				Assert.Empty(Rows());

				string[] sCats = null, sKWs = null;
				messages = WebUpdate(delegate(Form dlg) {
					ComboBox cboCat = TestSupport.Get<ComboBox>(dlg, "cboCat");
					ComboBox cboKW = TestSupport.Get<ComboBox>(dlg, "cboKW");
					sCats = new string[cboCat.Items.Count];
					cboCat.Items.CopyTo(sCats, 0);
					// Cars with classic matches only cars.example: trucks is Cars but modern, and
					// paint is classic but Art.
					cboCat.SelectedItem = "Cars";
					sKWs = new string[cboKW.Items.Count];
					cboKW.Items.CopyTo(sKWs, 0);
					cboKW.SelectedItem = "classic";
					TestSupport.Call(dlg, "btnDownload_Click", dlg, EventArgs.Empty);
				});
				Assert.Empty(messages);
				Array.Sort(sCats, StringComparer.Ordinal);
				Array.Sort(sKWs, StringComparer.Ordinal);
				Assert.Equal(new string[] {"(All)", "Art", "Cars"}, sCats);
				// "(All)" leads both lists, and "****" is listed beside the three keywords given.
				Assert.Equal(new string[] {"(All)", "****", "classic", "modern", "vintage"}, sKWs);
				// The downloaded row takes ID 1, having been the first uploaded.
				Assert.Equal(new string[] {"http://www.cars.example/=1"}, Rows());
				DataRow dr = DB.DataSet.Tables["URLTable"].Rows[0];
				// The password reads "None" because the upload was made without passwords.
				Assert.Equal("Cars|vintage|classic|None", dr["Category"] + "|" + dr["KW1"] + "|" + dr["KW2"] + "|" + dr["PWD"]);
				// and kept on disk
				DataSet ds = new DataSet();
				// Reading the file back shows that the download was written to disk.
				ds.ReadXml(m_sDBFile);
				Assert.Equal(1, ds.Tables["URLTable"].Rows.Count);
			});
		}

		[Fact]
		public void UploadWritesTheServicesIDsBackSendsOnlyNewRowsAndPasswordsOnlyWhenAgreed()
		{
			Run(delegate {
				StartRegistered();
				Add("http://www.a.example/", "Cars", "Ford", sUsrName: "bob", sPWD: "secret");
				Add("http://www.b.example/", "Cars", "Ford", sUsrName: "eve", sPWD: "hidden");
				WebUpdate(delegate(Form dlg) {Upload(dlg, false);});
				// The upload writes the service's IDs 1 and 2 back into the local rows.
				Assert.Equal(new string[] {"http://www.a.example/=1", "http://www.b.example/=2"}, Rows());

				Add("http://www.c.example/", "Cars", "Ford", sUsrName: "sam", sPWD: "open");
				WebUpdate(delegate(Form dlg) {Upload(dlg, true);});
				Assert.Equal(new string[] {"http://www.a.example/=1", "http://www.b.example/=2", "http://www.c.example/=3"}, Rows());
				// The second upload sends one item: only c, the row without an ID.
				Assert.Equal(new string[] {"SetUrl -> 2 item(s)", "SetUrl -> 1 item(s)"}, Log("SetUrl"));
				// the IDs are saved with the database
				DataSet ds = new DataSet();
				ds.ReadXml(m_sDBFile);
				Assert.Equal("3", ds.Tables["URLTable"].Rows[2]["ID"]);
				// Row 1, uploaded without passwords, reads None|None, and row 3, uploaded with
				// them, keeps sam|open; the fields come back in another order than SetUrl takes
				// them.
				Assert.Equal(new string[] {
					"1|http://www.a.example/|Ford|****|****|0|0|0|Cars|None|None",
					"3|http://www.c.example/|Ford|****|****|0|0|0|Cars|sam|open"},
					new WebService().GetUrlFromID(new string[] {"1", "3"}));
			});
		}

		[Fact]
		public void DownloadSkipsTheRowsAlreadyHeldAndAnUnregisteredKeyIsToldSo()
		{
			Run(delegate {
				StartRegistered();
				// Three rows put straight on the service, which gives them IDs 1 to 3, as Rows
				// below expects.
				new WebService().SetUrl(new string[] {
					"0|http://www.a.example/|1|0|0|Cars|Ford|****|****|None|None|0",
					"0|http://www.b.example/|2|0|0|Cars|Ford|****|****|None|None|0",
					"0|http://www.c.example/|3|0|0|Cars|Ford|****|****|None|None|0"}, Settings.RegUserKey);
				Add("http://www.b.example/", "Cars", "Ford");
				// Giving the local b row ID 2 marks it as held, so the download asks for two items
				// only.
				DB.DataSet.Tables["URLTable"].Rows[0]["ID"] = "2";	// b, downloaded before

				Action<Form> download = delegate(Form dlg) {TestSupport.Call(dlg, "btnDownload_Click", dlg, EventArgs.Empty);};
				WebUpdate(download);
				// The downloaded rows are added after the row already held.
				Assert.Equal(new string[] {"http://www.b.example/=2", "http://www.a.example/=1", "http://www.c.example/=3"}, Rows());
				Assert.Equal(new string[] {"GetUrlFromID -> 2 item(s)"}, Log("GetUrlFromID"));
				// all held: nothing more is asked for
				WebUpdate(download);
				Assert.Equal(3, Rows().Length);
				// The second download asks for nothing, so GetUrlFromID is still logged once.
				Assert.Single(Log("GetUrlFromID"));

				// "None" is the key of an unregistered user, as at the start of the registration
				// test.
				Settings.RegUserKey = "None";
				bool bCanUpdate = true;
				ArrayList messages = WebUpdate(delegate(Form dlg) {
					// Read inside the dialog, where both groups are expected to be disabled.
					bCanUpdate = TestSupport.Get<GroupBox>(dlg, "grpDownload").Enabled || TestSupport.Get<GroupBox>(dlg, "grpUpload").Enabled;
				});
				Assert.Equal(new object[] {"You are not registered!"}, messages.ToArray());
				Assert.False(bCanUpdate);
			});
		}

		[Fact]
		public void RegisterProductKeepsTheServicesKeyAndRefusesAnEmptyField()
		{
			Run(delegate {
				m_Form = TestSupport.StartMainForm();
				WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", m_iPort);
				Settings.RegUserKey = "None";
				string sKeyAfterRefusal = null, sError = null;
				ArrayList messages = UseDialog(typeof(Frm_Register), delegate(Form dlg) {
					// The last name is left empty, so the first click is refused.
					TestSupport.Get<TextBox>(dlg, "txtFirstName").Text = "Ada";
					TestSupport.Get<TextBox>(dlg, "txtMail").Text = "ada@example.org";
					TestSupport.Call(dlg, "btnRegister_Click", dlg, EventArgs.Empty);
					sKeyAfterRefusal = Settings.RegUserKey;
					sError = TestSupport.Get<ErrorProvider>(dlg, "errorProvider1").GetError(TestSupport.Get<TextBox>(dlg, "txtLastName"));
					TestSupport.Get<TextBox>(dlg, "txtLastName").Text = "Lovelace";
					TestSupport.Call(dlg, "btnRegister_Click", dlg, EventArgs.Empty);
				}, "menuRegister_Click", null, EventArgs.Empty);
				// The refused click left the key unchanged, marked the empty field, and reached
				// the service not at all: the one registration logged is the second click's.
				Assert.Equal("None", sKeyAfterRefusal);
				Assert.Equal("Required field.", sError);
				Assert.Single(Log("SetUserRegistration"));
				Assert.Equal(new object[] {"Thank you for registering All Media Extractor!"}, messages.ToArray());

				string sKey = Settings.RegUserKey;
				// The new key is also written to the registry as UserKey.
				Assert.Equal(sKey, Registry.CurrentUser.OpenSubKey(STR_REGKEY).GetValue("UserKey"));
				// the service knows the key: it opens the Web Update
				Assert.NotNull(new WebService().GetKeyWords(sKey));
			});
		}

		[Fact]
		public void ProxySettingsApplyAtOnceAndAnEmptyServerRestoresDirectRequests()
		{
			Run(delegate {
				m_Form = TestSupport.StartMainForm();
				// Starting without any proxy shows that OK puts the new proxy in place at once.
				WebRequest.DefaultWebProxy = GlobalProxySelection.GetEmptyWebProxy();
				UseDialog(typeof(Frm_Proxy), delegate(Form dlg) {
					TestSupport.Get<TextBox>(dlg, "txtProxyServer").Text = "127.0.0.1";
					TestSupport.Get<NumericUpDown>(dlg, "numProxyPort").Value = m_iPort;
					TestSupport.Call(dlg, "btnOK_Click", dlg, EventArgs.Empty);
				}, "mnu_Proxy_Click", null, EventArgs.Empty);
				Assert.Equal(new Uri("http://127.0.0.1:" + m_iPort + "/"), WebRequest.DefaultWebProxy.GetProxy(SERVICE));
				RegistryKey key = Registry.CurrentUser.OpenSubKey(STR_REGKEY);
				Assert.Equal("127.0.0.1:" + m_iPort, key.GetValue("ProxyServer") + ":" + key.GetValue("ProxyPort"));
				// A call through the new proxy reaches the service; it is the one registration
				// logged.
				Assert.NotEmpty(new WebService().SetUserRegistration("Ada", "Lovelace", "ada@example.org", "All Media Extractor", "1.0"));

				UseDialog(typeof(Frm_Proxy), delegate(Form dlg) {
					// The dialog shows the server saved by the first OK.
					Assert.Equal("127.0.0.1", TestSupport.Get<TextBox>(dlg, "txtProxyServer").Text);
					TestSupport.Get<TextBox>(dlg, "txtProxyServer").Text = "";
					TestSupport.Call(dlg, "btnOK_Click", dlg, EventArgs.Empty);
				}, "mnu_Proxy_Click", null, EventArgs.Empty);
				// An empty server makes the service's URL bypass any proxy, so requests go direct
				// again.
				Assert.True(WebRequest.DefaultWebProxy.IsBypassed(SERVICE));
				// The server value is kept as an empty string rather than deleted.
				Assert.Equal("", Registry.CurrentUser.OpenSubKey(STR_REGKEY).GetValue("ProxyServer"));
				// After the proxy is removed, the service sees no further registration.
				Assert.Single(Log("SetUserRegistration"));
			});
		}
	}
}
