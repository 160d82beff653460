using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Spider;
using Xunit;

namespace MediaExtractor.Tests
{
	/// <summary>
	/// Web Search against a site that the test serves on 127.0.0.1 ("localhost" standing for another
	/// host): the job as MainForm starts it, then the rules of WebAutomator and HtmlParser it rests on.
	/// </summary>
	public class WebSearchTests
	{
		/// <summary>A small web site on a free port, 404 for what it lacks; records the paths asked.</summary>
		class Site : IDisposable
		{
			/// <summary>
			/// Set once in the constructor, before the listener starts; both prefixes and every URL
			/// built by Url use it.
			/// </summary>
			public int Port;
			/// <summary>
			/// Synchronized because Serve adds to it on the listener thread while the tests read it
			/// on their own thread; it holds every request's absolute path in arrival order,
			/// including the ones answered with 404.
			/// </summary>
			public ArrayList Asked = ArrayList.Synchronized(new ArrayList());
			/// <summary>
			/// Keyed by absolute path, such as "/sub/big3.gif"; every value is a byte array,
			/// because Add converts strings.
			/// </summary>
			Hashtable m_Files = new Hashtable();
			HttpListener m_Listener = new HttpListener();

			public Site()
			{
				// Port 0 asks the system for a free port, which is read back from the endpoint;
				// the TCP listener is stopped again so that the HttpListener can bind that port.
				TcpListener free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				Port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
				// One listener answers under both host names, so the pages that link to
				// "localhost" are served by the same site that the crawler reached as 127.0.0.1.
				m_Listener.Prefixes.Add(Url("127.0.0.1", "/"));
				m_Listener.Prefixes.Add(Url("localhost", "/"));
				m_Listener.Start();
				// A background thread does not keep the test process alive; Serve ends by itself
				// once Dispose closes the listener.
				Thread thread = new Thread(Serve);
				thread.IsBackground = true;
				thread.Start();
			}

			public string Url(string sHost, string sPath)
			{
				return "http://" + sHost + ":" + Port + sPath;
			}

			public void Add(string sPath, object content)
			{
				// Strings are stored as ASCII bytes and anything else is stored as it is, so it
				// must already be a byte array for Serve's cast; a second Add for the same path
				// replaces the first.
				m_Files[sPath] = content is string ? Encoding.ASCII.GetBytes((string)content) : content;
			}

			void Serve()
			{
				// GetContext blocks until a request arrives and throws once the listener is
				// closed, and that throw is the loop's only exit.
				while (true)
				{
					HttpListenerContext ctx;
					try
					{
						ctx = m_Listener.GetContext();
					}
					catch
					{
						return;
					}
					// The path is recorded before the lookup, so requests for paths that were
					// never added, such as "/missing.gif", also show in Asked.
					Asked.Add(ctx.Request.Url.AbsolutePath);
					byte[] content = (byte[])m_Files[ctx.Request.Url.AbsolutePath];
					// A path that was never added looks up null and is answered with a 404 and an
					// empty body.
					if (content == null)
						ctx.Response.StatusCode = 404;
					else
						ctx.Response.OutputStream.Write(content, 0, content.Length);
					// Close ends the response; without it the client would keep waiting for the
					// body.
					ctx.Response.Close();
				}
			}

			public void Dispose()
			{
				// Closing the listener makes the GetContext blocked in Serve throw, which ends the
				// thread.
				m_Listener.Close();
			}
		}

		// A noisy GIF: iSize 200 is over the minimum file size (20000 bytes), 4 under it.
		static byte[] Picture(int iSize)
		{
			// Seeding with iSize gives the same bytes for the same size every time; random colours
			// keep GIF compression from shrinking the picture, so the file size follows the pixel
			// count (40000 pixels for 200, 16 for 4).
			Random rnd = new Random(iSize);
			using (Bitmap bmp = new Bitmap(iSize, iSize))
			using (MemoryStream ms = new MemoryStream())
			{
				for (int x = 0; x < iSize; x++)
					for (int y = 0; y < iSize; y++)
						bmp.SetPixel(x, y, Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256)));
				bmp.Save(ms, ImageFormat.Gif);
				return ms.ToArray();
			}
		}

		// Pages two levels down, a link to another host, pictures big and small, a WAV, a broken link.
		static Site NewSite()
		{
			// In the link graph, index links page1, page2 (which links back to index), the WAV,
			// missing.gif and the localhost page, and page1 links sub/page3. Relative links
			// resolve against their own page, so big3.gif is asked for as /sub/big3.gif and
			// outside.gif as /ext/outside.gif.
			Site site = new Site();
			site.Add("/index.html", "<html><body><p>Home</p>\n<a href=\"page1.html\">1</a>\n<a href=\"page2.html\">2</a>\n" +
				"<img src=\"big1.gif\">\n<img src=\"small.gif\">\n<a href=\"sound.wav\">wav</a>\n<a href=\"missing.gif\">broken</a>\n" +
				"<a href=\"" + site.Url("localhost", "/ext/ext.html") + "\">outside</a>\n</body></html>");
			site.Add("/page1.html", "<html><body><a href=\"sub/page3.html\">3</a>\n<img src=\"big2.gif\"></body></html>");
			site.Add("/page2.html", "<html><body><a href=\"index.html\">home</a></body></html>");
			site.Add("/sub/page3.html", "<html><body><img src=\"big3.gif\"></body></html>");
			site.Add("/ext/ext.html", "<html><body><img src=\"outside.gif\"></body></html>");
			// One byte array is shared by all four large pictures, so they have the same content
			// and size.
			byte[] big = Picture(200);
			foreach (string sPath in new string[] {"/big1.gif", "/big2.gif", "/sub/big3.gif", "/ext/outside.gif"})
				site.Add(sPath, big);
			site.Add("/small.gif", Picture(4));
			// All zero bytes; the tests below expect it to be counted as one audio file.
			site.Add("/sound.wav", new byte[30000]);
			return site;
		}

		static SpiderSettings Settings(MainForm form)
		{
			return TestSupport.Get<SpiderSettings>(form, "m_SpSettings");
		}

		static ImageManager Images(MainForm form)
		{
			return TestSupport.Get<ImageManager>(form, "m_pImageManager");
		}

		/// <summary>
		/// The main window in Web Search, as the Search Type combo opens it, over a new URL database
		/// (its message answered and handed to body), its media in a folder of its own; and the site.
		/// </summary>
		static void InWebSearch(Action<MainForm, Site, ArrayList> body)
		{
			// The database sits beside the program. Its bytes are kept so that the finally block
			// can write back exactly what was there, or delete the file if there was none.
			string sDBFile = Path.Combine(Application.StartupPath, "URLDB.xml");
			byte[] oldDB = File.Exists(sDBFile) ? File.ReadAllBytes(sDBFile) : null;
			// With the file gone, the form opens a new database, which is why the messages handed
			// to body begin with the notice that the database is not available.
			File.Delete(sDBFile);
			try
			{
				TestSupport.OnOwnThread(delegate {
					using (Site site = NewSite())
					{
						MainForm form = TestSupport.StartMainForm();
						try
						{
							Settings(form).TempOutputPath = TestSupport.NewFolder();	// closing the window deletes it
							Dialogs d = new Dialogs();
							using (d)
								TestSupport.Call(form, "Web_Search");
							// Quit is a static shared by every parser; it is set false before body
							// so that a parse here runs even if something earlier set it.
							HtmlParser.Quit = false;
							body(form, site, d.Messages);
						}
						finally
						{
							form.Close();
						}
					}
				});
			}
			finally
			{
				if (oldDB == null)
					File.Delete(sDBFile);
				else
					File.WriteAllBytes(sDBFile, oldDB);
			}
		}

		// HtmlParser over the site's home page, as WebAutomator's Start and Process run it.
		static WebAutomator Parse(MainForm form, Site site)
		{
			// The automator is built over the form's own settings and image manager, so the files
			// it saves land in the folder that Saved reads.
			WebAutomator auto = (WebAutomator)Automator.GetAutomator(form, Settings(form), Images(form), AutomatorType.WebAutomator);
			auto.StrUrl = site.Url("127.0.0.1", "/index.html");
			// The progress delegates are static fields of HtmlParser; they are set here because
			// Load is called directly rather than through WebAutomator.
			HtmlParser.m_ProgStep = new Utilities.fProgStep(form.ProgessStep);
			HtmlParser.m_ProgStepDown = new fProgStepDown(form.ProgessStepDown);
			// Load runs on this thread, so by the time it returns the fetching is over and Asked
			// and the saved files can be checked.
			new HtmlParser(auto).Load();
			return auto;
		}

		// The files saved for strUrl, pages or the others, as paths under its folder.
		static string[] Saved(MainForm form, string strUrl, bool bPages)
		{
			// This is the same folder that ViewFound-style lookups use: TempOutputPath joined with
			// the image manager's folder name for the URL.
			string sDir = Settings(form).TempOutputPath + "/" + Images(form).GetDirforUrl(strUrl);
			ArrayList aFiles = new ArrayList();
			foreach (string sFile in Directory.GetFiles(sDir, "*", SearchOption.AllDirectories))
				if (sFile.EndsWith(".html") == bPages)
					aFiles.Add(sFile.Substring(sDir.Length + 1));
			aFiles.Sort(StringComparer.Ordinal);
			return (string[])aFiles.ToArray(typeof(string));
		}

		// "pictures video audio" in the processed URLs' list for strUrl
		static string Counts(ListView list, string strUrl)
		{
			// For a row whose text equals strUrl exactly, subitems 1 to 3 are joined, such as "3 0
			// 1" for three pictures, no video and one audio file; it is null when no row matches.
			foreach (ListViewItem item in list.Items)
				if (item.Text == strUrl)
					return item.SubItems[1].Text + " " + item.SubItems[2].Text + " " + item.SubItems[3].Text;
			return null;
		}

		[Fact]
		public void StartCrawlsTheSiteListsItsMediaToViewAndPutsTheOtherHostUnderItsPage()
		{
			InWebSearch(delegate(MainForm form, Site site, ArrayList messages) {
				// This is the only message: the notice for the database that InWebSearch deleted.
				Assert.Equal(new object[] {"Url Database either corrupted or not available! Creating a new one."}, messages.ToArray());
				string sHome = site.Url("127.0.0.1", "/index.html");
				string sOther = site.Url("localhost", "/ext/ext.html");
				form.textUrl.Text = sHome;
				// StopStart returns at once and the search goes on in the background; the menu's
				// label going back to "&Start Search" marks its end, waited for up to 60 seconds.
				TestSupport.Call(form, "StopStart");
				MenuItem mnuSearch = TestSupport.Get<MenuItem>(form, "mnu_Search");
				Assert.True(TestSupport.Pump(() => mnuSearch.Text == "&Start Search", 60000), "the search did not end");

				TreeView tree = TestSupport.Get<TreeView>(form, "treeView1");
				// The other host is not a second root; it appears once, as the child of the page
				// that linked to it.
				Assert.Equal(1, tree.Nodes.Count);
				Assert.Equal(sHome, tree.Nodes[0].Text);
				Assert.Equal(1, tree.Nodes[0].Nodes.Count);
				Assert.Equal(sOther, tree.Nodes[0].Nodes[0].Text);
				// outside.gif was fetched, so the other host's page was crawled too, under its own
				// row.
				Assert.True(site.Asked.Contains("/ext/outside.gif"));

				ListView list = TestSupport.Get<ListView>(form, "listViewUrl");
				Assert.Equal(2, list.Items.Count);
				// The home row counts big1, big2 and sub/big3 plus sound.wav. small.gif is under
				// the minimum size and missing.gif got a 404, so neither is counted; the other
				// host has only outside.gif.
				Assert.Equal("3 0 1", Counts(list, sHome));
				Assert.Equal("1 0 0", Counts(list, sOther));

				// ">>" on the home page's row: its media, from both levels, the small picture left out
				foreach (ListViewItem item in list.Items)
					item.Selected = item.Text == sHome;
				// AddToView takes the selected rows, here the home row alone, into the viewed set.
				TestSupport.Call(form, "AddToView", false);
				ArrayList aViewed = new ArrayList();
				foreach (string sFile in Images(form).GetViewedFolder())
					aViewed.Add(Path.GetFileName(sFile));
				aViewed.Sort(StringComparer.Ordinal);
				Assert.Equal(new object[] {"big1.gif", "big2.gif", "big3.gif", "sound.wav"}, aViewed.ToArray());

				// the tree's Stop once the search has ended: nothing is left to stop
				tree.SelectedNode = tree.Nodes[0];
				// The search has already ended, so this passes as long as the call does not throw.
				TestSupport.Call(form, "mnuStop_Click", null, EventArgs.Empty);
			});
		}

		[Fact]
		public void TheCommandLineRefusesAnInvalidUrl()
		{
			ArrayList messages = new ArrayList();
			TestSupport.OnOwnThread(delegate {
				using (Dialogs d = new Dialogs())
				{
					// The window is started with the arguments "Web" and "abc"; the URI check
					// fails on "abc" and its message is the only one shown.
					TestSupport.StartMainForm("Web", "abc").Close();
					messages.AddRange(d.Messages);
				}
			});
			Assert.Equal(new object[] {"Invalid URI:abc"}, messages.ToArray());
		}

		[Fact]
		public void HtmlParserFollowsItsOwnHostsPagesAndKeepsOtherHostsForTheTree()
		{
			InWebSearch(delegate(MainForm form, Site site, ArrayList messages) {
				WebAutomator auto = Parse(form, site);
				Assert.Equal(new string[] {"index.html", "page1.html", "page2.html", "sub/page3.html"}, Saved(form, auto.StrUrl, true));
				Assert.False(site.Asked.Contains("/ext/ext.html"));
				// The localhost page is not fetched by the parser; its URL is the only entry kept
				// in the spider table, for the tree.
				Assert.Equal(new object[] {site.Url("localhost", "/ext/ext.html")}, new ArrayList(auto.GetSpiderHT().GetHT().Values).ToArray());
			});
		}

		[Fact]
		public void AddUrlsPutsLinksUnderTheirPageWithinMaxUrlDepthAndMaxNumUrltoProcess()
		{
			InWebSearch(delegate(MainForm form, Site site, ArrayList messages) {
				SpiderSettings settings = Settings(form);
				// The depths are a 0, b 1 and c 2, so with MaxUrlDepth 2 the links found on c are
				// not added.
				settings.MaxUrlDepth = 2;
				WebAutomator auto = (WebAutomator)Automator.GetAutomator(form, settings, Images(form), AutomatorType.WebAutomator);
				Func<string[], Hashtable> links = delegate(string[] asUrls) {
					Hashtable ht = new Hashtable();
					foreach (string s in asUrls)
						ht.Add(ht.Count, "http://" + s + ".example/");
					return ht;
				};
				// The root is put in the tree first, so that AddUrls can find the parent node by
				// its URL.
				form.AddUrlToTreeView(0, "http://a.example/", "http://a.example/");
				auto.AddUrls(links(new string[] {"b"}), "http://a.example/");
				auto.AddUrls(links(new string[] {"c"}), "http://b.example/");
				auto.AddUrls(links(new string[] {"d"}), "http://c.example/");	// c at depth 2: its links left out
				Assert.Equal("http://a.example/\\http://b.example/\\http://c.example/", form.GetNode("http://c.example/").FullPath);
				Assert.Null(form.GetNode("http://d.example/"));
				// b and c are queued, d is not.
				Assert.Equal(2, auto.GetLocHTCount());

				// a URL already queued is not queued again, and no more than MaxNumUrltoProcess are
				settings.MaxNumUrltoProcess = 3;
				// b is already queued and is skipped. e raises the count to 3, equal to
				// MaxNumUrltoProcess, so f is refused and a gains only e as a second child.
				auto.AddUrls(links(new string[] {"b", "e", "f"}), "http://a.example/");
				Assert.Equal(3, auto.GetLocHTCount());
				Assert.Equal(2, form.GetNode("http://a.example/").Nodes.Count);
			});
		}

		[Fact]
		public void HtmlParserStopsASiteAtMaxItemProcessedPerSiteCountingPagesAndMedia()
		{
			InWebSearch(delegate(MainForm form, Site site, ArrayList messages) {
				Settings(form).MaxItemProcessedPerSite = 4;	// the home page, its text, big1.gif, small.gif
				Parse(form, site);
				// small.gif is the fourth item and is still fetched, while missing.gif and both
				// pages come after the limit.
				Assert.True(site.Asked.Contains("/small.gif"));
				Assert.False(site.Asked.Contains("/missing.gif"));
				Assert.False(site.Asked.Contains("/page1.html"));
				Assert.False(site.Asked.Contains("/page2.html"));
			});
		}

		[Fact]
		public void AnAddressThatIsNoUrlEndsTheSearchOnceAndTheTreesRemoveTakesTheSelectedSiteAlone()
		{
			InWebSearch(delegate(MainForm form, Site site, ArrayList messages) {
				MenuItem mnuSearch = TestSupport.Get<MenuItem>(form, "mnu_Search");
				TreeView tree = TestSupport.Get<TreeView>(form, "treeView1");
				using (Dialogs d = new Dialogs())
				{
					// A host name with spaces is no valid host, so the search ends without any
					// message box.
					form.textUrl.Text = "http://no such host/";
					TestSupport.Call(form, "StopStart");
					Assert.True(TestSupport.Pump(() => mnuSearch.Text == "&Start Search", 60000), "the search did not end");
					// and it does not start again by itself: each start puts the Address in the tree
					TestSupport.Pump(() => false, 2000);
					Assert.Equal(1, tree.Nodes.Count);
					Assert.Equal("&Start Search", mnuSearch.Text);
					Assert.Empty(d.Messages);
				}

				// database rows sent to the tree ("<<"), then its menu with no site selected: Remove takes nothing
				URLDB db = TestSupport.Get<URLDB>(form, "m_URLDB");
				string[] asPaths = {"/solo1.html", "/solo2.html", "/solo3.html"};
				string[] asUrls = new string[asPaths.Length];
				for (int i = 0; i < asPaths.Length; i++)
					site.Add(asPaths[i], "<html><body>solo</body></html>");
				for (int i = 0; i < asPaths.Length; i++)
					asUrls[i] = site.Url("127.0.0.1", asPaths[i]);
				foreach (string sUrl in asUrls)
				{
					UrlDataRow row = new UrlDataRow();
					row.sURL = sUrl;
					row.sKW1 = row.sKW2 = row.sKW3 = "";
					db.AddDB(row);
				}
				// Refresh loads the new rows into the grid before they are selected.
				db.Refresh();
				DnDDataGrid grid = TestSupport.Get<DnDDataGrid>(form, "GridURL");
				for (int i = 0; i < asUrls.Length; i++)
					grid.Select(i);
				// AddToTree sends the selected grid rows to the tree, one root node each.
				TestSupport.Call(form, "AddToTree");
				tree.SelectedNode = null;
				TestSupport.Call(form, "TreeViewMenu_Popup", null, EventArgs.Empty);
				TestSupport.Call(form, "mnuRemove_Click", null, EventArgs.Empty);
				// With no node selected, Remove leaves all three roots in place.
				Assert.Equal(3, tree.Nodes.Count);

				// the first queued removed: the search takes the other two, to the last
				ArrayList aLeft = new ArrayList();
				// The node whose Tag is 0 is selected for removal, and the paths of the other two
				// are kept to check against the fetches.
				foreach (TreeNode tn in tree.Nodes)
					if ((int)tn.Tag == 0)
						tree.SelectedNode = tn;
					else
						aLeft.Add(new Uri(tn.Text).AbsolutePath);
				TestSupport.Call(form, "TreeViewMenu_Popup", null, EventArgs.Empty);
				TestSupport.Call(form, "mnuRemove_Click", null, EventArgs.Empty);
				using (new Dialogs())
				{
					TestSupport.Call(form, "StopStart");
					Assert.True(TestSupport.Pump(() => mnuSearch.Text == "&Start Search", 60000), "the search did not end");
				}
				Assert.Equal(2, aLeft.Count);
				// Each page is fetched exactly when its node was left in the tree.
				foreach (string sPath in asPaths)
					Assert.Equal(aLeft.Contains(sPath), site.Asked.Contains(sPath));
			});
		}

		[Fact]
		public void OnlyActiveTypesAreFetchedAndOnlyThoseOverTheMinimumSizeCounted()
		{
			InWebSearch(delegate(MainForm form, Site site, ArrayList messages) {
				SpiderSettings settings = Settings(form);
				// Turns WAV off; the finally block turns it back on so that the format is active
				// again afterwards.
				settings.updateFormatUsage("wav", false);
				try
				{
					WebAutomator auto = Parse(form, site);
					Assert.False(site.Asked.Contains("/sound.wav"));
					// missing.gif is still asked for, so the type filter applies before fetching,
					// while the size filter applies only to what is counted.
					Assert.True(site.Asked.Contains("/missing.gif"));
					// small.gif is saved even though it is under the minimum size.
					Assert.Equal(new string[] {"big1.gif", "big2.gif", "small.gif", "sub/big3.gif"}, Saved(form, auto.StrUrl, false));
					ListView list = TestSupport.Get<ListView>(form, "listViewUrl");
					Images(form).UpdateStatusList(list);
					// Three large pictures; no audio, because the WAV was never fetched.
					Assert.Equal("3 0 0", Counts(list, auto.StrUrl));
				}
				finally
				{
					settings.updateFormatUsage("wav", true);
				}
			});
		}
	}
}
