using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Spider;
using Utilities;
using Xunit;

namespace MediaExtractor.Tests
{
	public class ComputerSearchTests
	{
		const int BIG = 30000;	// over the default minimum size (20000 bytes)

		// Utils' delegates are static: an earlier test's window may still be named in them
		public ComputerSearchTests()
		{
			Utils.m_ItemExploredDelegate = null;
			Utils.m_Closing = null;
			Utils.m_ProgInit = null;
			Utils.m_ProgStep = null;
			Utils.m_ProgFinish = null;
		}

		// a zip of sFolder's files, with their folders, written at sZip
		static string Zip(string sFolder, string sZip)
		{
			ZipFile.CreateFromDirectory(sFolder, sZip);
			return sZip;
		}

		static Hashtable ListedCounts(ListView listViewUrl)
		{
			Hashtable ht = new Hashtable();
			foreach (ListViewItem item in listViewUrl.Items)
				ht[item.Text] = item.SubItems[1].Text + "/" + item.SubItems[2].Text + "/" + item.SubItems[3].Text;
			return ht;
		}

		// the main window on a thread of its own, its media in a folder of its own
		static void OnOwnThread(Action<MainForm> body)
		{
			TestSupport.OnOwnThread(delegate {
				MainForm form = TestSupport.StartMainForm();
				try
				{
					// Each window gets a new media folder, so files from another test are not
					// counted.
					TestSupport.Get<SpiderSettings>(form, "m_SpSettings").TempOutputPath = TestSupport.NewFolder();
					body(form);
				}
				finally
				{
					form.Close();
				}
			});
		}

		[Fact]
		public void SearchOfAFolderListsEachFolderAndArchiveWithItsCountsAndEndsByItself()
		{
			string sRoot = TestSupport.NewFolder();
			TestSupport.WriteFile(sRoot + "/a.jpg", BIG);
			TestSupport.WriteFile(sRoot + "/tiny.jpg", 300);
			TestSupport.WriteFile(sRoot + "/notes.txt", BIG);
			TestSupport.WriteFile(sRoot + "/l1/b.jpg", BIG);
			TestSupport.WriteFile(sRoot + "/l1/sound.wav", BIG);
			TestSupport.WriteFile(sRoot + "/l1/l2/c.bmp", BIG);
			string sAlbum = TestSupport.NewFolder();
			TestSupport.WriteFile(sAlbum + "/alpha.jpg", BIG);
			TestSupport.WriteFile(sAlbum + "/inner/song.wav", BIG);
			TestSupport.WriteFile(sAlbum + "/inner/deep/clip.mpg", BIG);
			string sZip = Zip(sAlbum, sRoot + "/l1/pics.zip");

			Hashtable counts = null;
			List<string> nodes = new List<string>();
			string sWarning = null, sTotal = null, sConfigured = null;
			bool bZipChosen = false;
			OnOwnThread(delegate(MainForm form) {
				Button btnGo = TestSupport.Get<Button>(form, "btnGo");
				using (Dialogs d = new Dialogs())
				{
					// Go with an empty Address only warns and does not start a search.
					btnGo.PerformClick();
					TestSupport.Pump(() => d.Messages.Count > 0, 5000);
					sWarning = d.LastMessage;
				}
				// the search configuration ("...") takes an archive in the Address as the zip to search
				using (new Dialogs(delegate(Form dlg) {
					bZipChosen = TestSupport.Get<RadioButton>(dlg, "radZip").Checked;
					TestSupport.Call(dlg, "btn_Cancel_Click", null, EventArgs.Empty);
					return true;
				}))
				{
					form.textUrl.Text = sZip;
					TestSupport.Call(form, "btn_ImagePath_Click", null, EventArgs.Empty);
					sConfigured = form.textUrl.Text;
				}
				using (new Dialogs())
				{
					form.textUrl.Text = sRoot;
					btnGo.PerformClick();
					// The click turns the button to Stop before it returns.
					Assert.Equal("&Stop", btnGo.Text);
					// the search ends by itself, through StopStart and Frm_Finishing
					Assert.True(TestSupport.Pump(() => btnGo.Text == "&Start", 60000));
				}
				counts = ListedCounts(TestSupport.Get<ListView>(form, "listViewUrl"));
				sTotal = TestSupport.Get<StatusBarPanel>(form, "pnlFound").Text;
				foreach (TreeNode tn in TestSupport.Get<TreeView>(form, "treeView1").Nodes)
					nodes.Add(tn.FullPath);
			});
			Assert.Equal("Enter a File or Folder in the Address field!", sWarning);
			Assert.True(bZipChosen);
			Assert.Equal(sZip, sConfigured);
			// pictures/video/audio: tiny.jpg is under the minimum size, notes.txt no media
			Assert.Equal("1/0/0", counts[sRoot]);
			Assert.Equal("1/0/1", counts[sRoot + "/l1"]);
			Assert.Equal("1/0/0", counts[sRoot + "/l1/l2"]);
			// the archive's folders are listed under the archive's own path, counted once all are in
			Assert.Equal("1/1/1", counts[sZip]);
			// Root, l1, l1/l2 and the archive; the archive's inner folders get no rows of their
			// own.
			Assert.Equal(4, counts.Count);
			// a.jpg, b.jpg, sound.wav and c.bmp, plus the archive's three files: 4 + 3 = 7.
			Assert.Equal("7", sTotal);
			Assert.Contains(sZip, nodes);
		}

		[Fact]
		public void WhenASearchEndsEachRowShowsItsEntrysFinalCounts()
		{
			string sEntry = TestSupport.NewFolder();
			ArrayList rows = new ArrayList();
			OnOwnThread(delegate(MainForm form) {
				SpiderSettings settings = TestSupport.Get<SpiderSettings>(form, "m_SpSettings");
				ImageManager im = TestSupport.Get<ImageManager>(form, "m_pImageManager");
				ListView list = TestSupport.Get<ListView>(form, "listViewUrl");
				// the row made as the entry came in, before its media (an archive's later folders, a page's files)
				im.updateUrlStatus(sEntry);
				im.UpdateStatusList(list);
				rows.Add(ListedCounts(list)[sEntry]);
				list.Items[0].Checked = true;
				string sDir = settings.TempOutputPath + "/" + im.GetDirforUrl(sEntry);
				// Media are written after the row was made, one of them a folder deeper, which
				// Frm_Finishing still counts: 1/0/1.
				TestSupport.WriteFile(sDir + "/a.jpg", BIG);
				TestSupport.WriteFile(sDir + "/deep/b.wav", BIG);
				using (Frm_Finishing finishing = new Frm_Finishing(im, list))
					finishing.ShowDialog();
				rows.Add(ListedCounts(list)[sEntry]);
				rows.Add(list.Items[0].Checked);
			});
			// and the row checked meanwhile is still checked
			Assert.Equal(new object[] {"0/0/0", "1/0/1", true}, rows.ToArray());
		}

		// Each folder that BuildMediaList reports, as LocalAutomator hears of it.
		static List<string> Search(string sPath, int iMaxDepth)
		{
			List<string> found = new List<string>();
			// BuildMediaList reads the path as a folder only when IsFolder says so.
			Utils.IsFolder = Directory.Exists(sPath);
			Utils.m_ProcessDelegate = delegate(string sDir) {
				string sName = Utils.GetMappedFileName(sDir);
				// Folders extracted from an archive are reported by the archive's path. Where
				// GetMappedFileName gives "", the folder's own path is kept, and each is listed
				// once.
				if (!found.Contains(sName == "" ? sDir : sName))
					found.Add(sName == "" ? sDir : sName);
			};
			// Returning true stops the descent; here that happens past iMaxDepth.
			Utils.m_Depth = delegate(int iDepth) { return iDepth > iMaxDepth; };
			try
			{
				Utils.BuildMediaList(sPath);
			}
			finally
			{
				Utils.m_ProcessDelegate = null;
				Utils.m_Depth = null;
			}
			return found;
		}

		[Fact]
		public void DepthCountsTheFoldersBelowTheSearchedOneInEveryBranch()
		{
			// Built only for what its constructor sets up; the instance is not kept.
			new SpiderSettings(false);
			Utils.SetFileSize(20000);
			string sRoot = TestSupport.NewFolder();
			foreach (string sBranch in new string[] {"x", "y", "z"})
			{
				TestSupport.WriteFile(sRoot + "/" + sBranch + "/1/in.jpg", BIG);
				TestSupport.WriteFile(sRoot + "/" + sBranch + "/1/2/out.jpg", BIG);
			}
			// With depth 2, x/1 is reached and found, while x/1/2 is one level too deep. Folders
			// holding no media, such as x itself, are not reported.
			List<string> found = Search(sRoot, 2);
			Assert.Equal(3, found.Count);
			foreach (string sBranch in new string[] {"x", "y", "z"})
				Assert.Contains(sRoot + "/" + sBranch + "/1", found);
		}

		[Fact]
		public void OnlyActiveTypesOverTheMinimumSizeAreFound()
		{
			SpiderSettings settings = new SpiderSettings(false);
			settings.updateFormatUsage("gif", false);
			Utils.SetFileSize(20000);
			string sRoot = TestSupport.NewFolder();
			TestSupport.WriteFile(sRoot + "/big.jpg", BIG);
			// A file of exactly the minimum size is left out; a file must be over it.
			TestSupport.WriteFile(sRoot + "/small.jpg", 20000);
			TestSupport.WriteFile(sRoot + "/off.gif", BIG);
			TestSupport.WriteFile(sRoot + "/big.txt", BIG);
			// An upper case extension still counts as audio.
			TestSupport.WriteFile(sRoot + "/Loud.WAV", BIG);
			try
			{
				Utils.IsFolder = true;
				string[] sList = Utils.BuildMediaList(sRoot);
				Assert.Equal(new string[] {sRoot + "/big.jpg", sRoot + "/Loud.WAV"}, sList);
				// a single file is searched as a file
				Utils.IsFolder = false;
				Assert.Equal(new string[] {sRoot + "/big.jpg"}, Utils.BuildMediaList(sRoot + "/big.jpg"));
			}
			finally
			{
				// gif is turned back on for the tests that follow.
				settings.updateFormatUsage("gif", true);
			}
		}

		[Fact]
		public void ArchivesAreSearchedWhenZipIsOnAndMappedToTheirOwnPath()
		{
			new SpiderSettings(false);
			Utils.SetFileSize(20000);
			string sRoot = TestSupport.NewFolder();
			// files at the archive's top: the archive's own path; only folders at its top: one entry each
			string sTop = TestSupport.NewFolder();
			TestSupport.WriteFile(sTop + "/top.jpg", BIG);
			TestSupport.WriteFile(sTop + "/inner/deep.jpg", BIG);
			string sTopZip = Zip(sTop, sRoot + "/top.zip");
			string sTwo = TestSupport.NewFolder();
			TestSupport.WriteFile(sTwo + "/one/a.jpg", BIG);
			TestSupport.WriteFile(sTwo + "/two/b.jpg", BIG);
			string sTwoZip = Zip(sTwo, sRoot + "/two.zip");

			Utils.m_bZip = true;
			List<string> found = Search(sRoot, 3);
			Assert.Equal(3, found.Count);
			Assert.Contains(sTopZip, found);
			// An archive with only folders at its top gives one entry per folder, joined with a
			// backslash.
			Assert.Contains(sTwoZip + "\\one", found);
			Assert.Contains(sTwoZip + "\\two", found);

			// an archive searched by itself
			Assert.Equal(new string[] {sTopZip}, Search(sTopZip, 3).ToArray());
			// with folders that an earlier run left where archives are extracted, one for each name it may draw first
			string sExtracted = Path.Combine(Path.GetTempPath(), Utils.TEMPDIR);
			for (int iSeed = 0; iSeed < 1000; iSeed++)
				TestSupport.WriteFile(sExtracted + "/" + new Random(iSeed).Next(1000000, 9999999) + "/left.jpg", BIG);
			try
			{
				Utils.IsFolder = false;
				// Only top.jpg and inner/deep.jpg count; a stale left.jpg in the extraction folder
				// must not be counted.
				Assert.Equal(2, Utils.BuildMediaList(sTopZip).Length);
			}
			finally
			{
				Directory.Delete(sExtracted, true);
			}

			Utils.m_bZip = false;
			try
			{
				Assert.Empty(Search(sRoot, 3));
				Assert.False(Utils.IsOfficeExtension("zip"));
			}
			finally
			{
				// Archives are searched again for later tests.
				Utils.m_bZip = true;
			}
		}

		[Fact]
		public void ASearchThatCannotReadAFolderEndsAndTellsWhyInTheOutput()
		{
			string sRoot = TestSupport.NewFolder();
			TestSupport.WriteFile(sRoot + "/a.jpg", BIG);
			// a folder's name holding a backslash: MONO_IOMAP reads it as a path to a folder that is not there
			System.Diagnostics.Process.Start("mkdir", "\"" + sRoot + "/x\\y\"").WaitForExit();
			string sOutput = null;
			OnOwnThread(delegate(MainForm form) {
				Button btnGo = TestSupport.Get<Button>(form, "btnGo");
				form.textUrl.Text = sRoot;
				using (new Dialogs())
				{
					btnGo.PerformClick();
					Assert.True(TestSupport.Pump(() => btnGo.Text == "&Start", 60000));
				}
				sOutput = TestSupport.Get<TextBox>(form, "textOutput").Text;
			});
			Assert.StartsWith("Error: Could not find a part of the path", sOutput);
		}

		[Fact]
		public void OfficeDocumentsAreTakenOnlyWhenTheirOfficeIsThere()
		{
			// These Office flags are static and shared with other tests, so they are put back.
			bool bWrd = Utils.m_bWrd, bXL = Utils.m_bXL, bPpt = Utils.m_bPpt;
			try
			{
				// no Office in this registry: Init leaves them off, and no instance is asked for
				Utils.Init(new SpiderSettings(false));
				foreach (string sExt in new string[] {"doc", "dot", "xls", "xlt", "ppt", "pps", "pot"})
				{
					Assert.False(Utils.IsOfficeExtension(sExt));
					Assert.Null(OfficeUtils.Office.GetOffice(sExt));
				}
				Utils.m_bWrd = true;
				// The extension is compared without case, and only Word's flag is on.
				Assert.True(Utils.IsOfficeExtension("DOC"));
				Assert.False(Utils.IsOfficeExtension("xls"));
			}
			finally
			{
				Utils.m_bWrd = bWrd;
				Utils.m_bXL = bXL;
				Utils.m_bPpt = bPpt;
			}
		}
	}
}
