using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Spider;
using Xunit;

namespace MediaExtractor.Tests
{
	/// <summary>
	/// File > Save after a search: Frm_Save's answers, the wait window that copies or zips the
	/// media found (ImageManager, Utils.CreateZipFile), and the URLs put into the database.
	/// </summary>
	public class SaveTests
	{
		// pictures in two folders, the same name in both (other sizes), and one under the minimum size
		static string Pictures()
		{
			string sRoot = TestSupport.NewFolder();
			TestSupport.WriteFile(sRoot + "/alpha/a1.jpg", 30000);
			TestSupport.WriteFile(sRoot + "/alpha/a2.jpg", 30000);
			// One byte more, so the two a1.jpg can be told apart once both are saved.
			TestSupport.WriteFile(sRoot + "/beta/a1.jpg", 30001);
			TestSupport.WriteFile(sRoot + "/beta/b1.jpg", 30000);
			TestSupport.WriteFile(sRoot + "/beta/tiny.jpg", 300);
			return sRoot;
		}

		// each test's window on a thread of its own; the save folders that Frm_Save keeps in the registry put back
		static void OnOwnThread(Action<MainForm> body)
		{
			TestSupport.OnOwnThread(delegate {
				MainForm form = TestSupport.StartMainForm();
				SpiderSettings settings = TestSupport.Get<SpiderSettings>(form, "m_SpSettings");
				string sTemp = settings.TempOutputPath, sDest = settings.DestOutputPath;
				try
				{
					body(form);
				}
				finally
				{
					form.Close();	// deletes the temporary folder: the test's own
					settings.TempOutputPath = sTemp;
					settings.DestOutputPath = sDest;
					settings.SaveGetSettings(true);
				}
			});
		}

		// a Computer Search of sRoot as Start runs it, to its end
		static ListView Search(MainForm form, string sRoot)
		{
			// A fresh temporary folder, so nothing another search left behind is listed.
			TestSupport.Get<SpiderSettings>(form, "m_SpSettings").TempOutputPath = TestSupport.NewFolder();
			form.textUrl.Text = sRoot;
			form.StopStart();
			return Searched(form);
		}

		// waits for the search begun to end: its thread hands its end to the window's
		static ListView Searched(MainForm form)
		{
			Button btnGo = TestSupport.Get<Button>(form, "btnGo");
			// Pumps messages for up to 60000 ms. The end shows as the URL timer stopped and the
			// button back at "&Start".
			Assert.True(TestSupport.Pump(() => !form.timerUrl.Enabled && btnGo.Text == "&Start", 60000), "the search did not end");
			ListView list = TestSupport.Get<ListView>(form, "listViewUrl");
			// Two entries, alpha and beta, one per folder searched.
			Assert.Equal(2, list.Items.Count);
			return list;
		}

		// Runs a command of the window, answering Frm_Save with these radio buttons and this path, and
		// message boxes with their first button; adds what showed to shown (the windows' types, the
		// messages); answers the error beside the path when Frm_Save stays open (then cancelled)
		static string Answer(MainForm form, string sCommand, List<string> shown, string sPath, params string[] asRadios)
		{
			string sError = null;
			Dialogs d = new Dialogs(delegate(Form dlg) {
				if (!(dlg is Frm_Save))
					return false;
				// Posted, so Frm_Save is already showing and these steps run in its own message
				// loop.
				dlg.BeginInvoke((MethodInvoker)delegate {
					foreach (string sRadio in asRadios)
						TestSupport.Get<RadioButton>(dlg, sRadio).Checked = true;
					TextBox txtOutputPath = TestSupport.Get<TextBox>(dlg, "txtOutputPath");
					txtOutputPath.Text = sPath;
					TestSupport.Call(dlg, "btnSave_Click", null, EventArgs.Empty);
					// A refused path leaves the result not OK. Cancel then closes the window so
					// the command returns.
					if (dlg.DialogResult != DialogResult.OK)
					{
						sError = TestSupport.Get<ErrorProvider>(dlg, "errorProvider1").GetError(txtOutputPath);
						TestSupport.Call(dlg, "btnCancel_Click", null, EventArgs.Empty);
					}
				});
				return true;
			});
			using (d)
				TestSupport.Call(form, sCommand);
			if (shown != null)
			{
				foreach (Form dlg in d.Seen)
					shown.Add(dlg.GetType().Name);
				foreach (string sMessage in d.Messages)
					shown.Add(sMessage);
			}
			return sError;
		}

		static string Dir(MainForm form, string sEntry)
		{
			return TestSupport.Get<ImageManager>(form, "m_pImageManager").GetDirforUrl(sEntry);
		}

		// the files under sDir, as "folder/name:size" from sDir, sorted
		static string Files(string sDir)
		{
			ArrayList aFiles = new ArrayList();
			// Cuts off the root and its separator, so "<root>/alpha/a1.jpg" of 30000 bytes gives
			// "alpha/a1.jpg:30000".
			foreach (string sFile in Directory.GetFiles(sDir, "*", SearchOption.AllDirectories))
				aFiles.Add(sFile.Substring(sDir.Length + 1) + ":" + new FileInfo(sFile).Length);
			aFiles.Sort();
			return string.Join(" ", (string[])aFiles.ToArray(typeof(string)));
		}

		// what Pictures() gives, each folder's under the name of the entry's folder (sA, sB), as Files lists it
		static string Series(string sA, string sB)
		{
			// tiny.jpg never appears because it is under the minimum size.
			string[] asFiles = {sA + "/a1.jpg:30000", sA + "/a2.jpg:30000", sB + "/a1.jpg:30001", sB + "/b1.jpg:30000"};
			Array.Sort(asFiles);
			return string.Join(" ", asFiles);
		}

		[Fact]
		public void SaveAfterAComputerSearchCopiesAllOrTheCheckedEntriesIntoFoldersOfTheirOwnOrNoMedia()
		{
			string sRoot = Pictures(), sDest = TestSupport.NewFolder(), sChecked = TestSupport.NewFolder(), sNone = TestSupport.NewFolder();
			string sA = null, sB = null, sError = "";
			List<string> shown = new List<string>(), shownNone = new List<string>();
			OnOwnThread(delegate(MainForm form) {
				ListView list = Search(form, sRoot);
				sA = Dir(form, sRoot + "/alpha");
				sB = Dir(form, sRoot + "/beta");
				sError = Answer(form, "Save", shown, sDest, "radFolder", "radManyDir", "radCopyAll");
				// Only beta is checked, so the second save gets just beta's two pictures.
				foreach (ListViewItem item in list.Items)
					item.Checked = item.Text == sRoot + "/beta";
				Answer(form, "Save", null, sChecked, "radFolder", "radManyDir", "radMediaChecked");
				// With no media to save, no wait window opens and the folder stays empty.
				Answer(form, "Save", shownNone, sNone, "radFolder", "radManyDir", "radNoMediaSave");
			});
			Assert.Null(sError);
			Assert.Contains("Frm_Wait", shown);
			Assert.Equal(Series(sA, sB), Files(sDest));
			Assert.Equal(sB + "/a1.jpg:30001 " + sB + "/b1.jpg:30000", Files(sChecked));
			Assert.DoesNotContain("Frm_Wait", shownNone);
			Assert.Empty(Directory.GetFileSystemEntries(sNone));
		}

		[Fact]
		public void OneFolderTakesEveryEntrysMediaAndKeepsBothOfTheSameName()
		{
			string sRoot = Pictures(), sDest = TestSupport.NewFolder();
			OnOwnThread(delegate(MainForm form) {
				Search(form, sRoot);
				Answer(form, "Save", null, sDest, "radFolder", "radOneDir", "radCopyAll");
			});
			// One folder means no subfolders at all.
			Assert.Empty(Directory.GetDirectories(sDest));
			string[] asFiles = Files(sDest).Split(' ');
			Assert.Equal(4, asFiles.Length);
			Assert.Contains("a2.jpg:30000", asFiles);
			Assert.Contains("b1.jpg:30000", asFiles);
			// the second a1.jpg comes in under its folder's name before its own
			Assert.Single(asFiles, s => s.EndsWith("a1.jpg:30000"));
			Assert.Single(asFiles, s => s.EndsWith("a1.jpg:30001"));
		}

		// the archive's entries, sorted
		static string Entries(string sZip)
		{
			ArrayList aEntries = new ArrayList();
			using (ZipArchive archive = ZipFile.OpenRead(sZip))
				foreach (ZipArchiveEntry entry in archive.Entries)
					aEntries.Add(entry.FullName + ":" + entry.Length);
			aEntries.Sort();
			return string.Join(" ", (string[])aEntries.ToArray(typeof(string)));
		}

		[Fact]
		public void ZipArchiveHoldsEachEntrysMediaInItsFolderOrAllTogether()
		{
			string sRoot = Pictures(), sOut = TestSupport.NewFolder();
			string sA = null, sB = null;
			bool bTempLeft = true;
			OnOwnThread(delegate(MainForm form) {
				Search(form, sRoot);
				sA = Dir(form, sRoot + "/alpha");
				sB = Dir(form, sRoot + "/beta");
				Answer(form, "Save", null, sOut + "/series.zip", "radZip", "radManyDir", "radCopyAll");
				Answer(form, "Save", null, sOut + "/one.zip", "radZip", "radOneDir", "radCopyAll");
				// Looked at while the window is still open, after both archives were made.
				bTempLeft = Directory.Exists(TestSupport.Get<SpiderSettings>(form, "m_SpSettings").TempOutputPath + "/TempZipFolder");
			});
			Assert.Equal(Series(sA, sB), Entries(sOut + "/series.zip"));
			string sOne = Entries(sOut + "/one.zip");
			Assert.Equal(4, sOne.Split(' ').Length);
			// No "/" means every entry sits at the archive's root.
			Assert.DoesNotContain("/", sOne);
			// the media were gathered in a temporary folder, gone once zipped
			Assert.False(bTempLeft);
		}

		[Fact]
		public void AMissingFolderOrAZipNameWithoutZipIsRefusedAndNothingIsSaved()
		{
			string sRoot = Pictures(), sOut = TestSupport.NewFolder();
			List<string> shown = new List<string>();
			ArrayList errors = new ArrayList();
			OnOwnThread(delegate(MainForm form) {
				Search(form, sRoot);
				// A missing folder, a zip inside one, a name not ending in .zip, and no path at
				// all are each refused. Only the third gets "Invalid File Name."
				errors.Add(Answer(form, "Save", shown, sOut + "/missing", "radFolder", "radCopyAll"));
				errors.Add(Answer(form, "Save", shown, sOut + "/missing/media.zip", "radZip", "radCopyAll"));
				errors.Add(Answer(form, "Save", shown, sOut + "/media.rar", "radZip", "radCopyAll"));
				errors.Add(Answer(form, "Save", shown, "", "radZip", "radCopyAll"));
			});
			Assert.Equal(new string[] {"Invalid path.", "Invalid path.", "Invalid File Name.", "Invalid path."}, errors.ToArray());
			Assert.DoesNotContain("Frm_Wait", shown);
			Assert.Empty(Directory.GetFileSystemEntries(sOut));
		}

		[Fact]
		public void ANewSearchOffersToSaveOnlyWhatWasNotSaved()
		{
			string sRoot = Pictures(), sFirst = TestSupport.NewFolder(), sSecond = TestSupport.NewFolder();
			List<string> shownSaved = new List<string>(), shownUnsaved = new List<string>();
			OnOwnThread(delegate(MainForm form) {
				Search(form, sRoot);
				Answer(form, "Save", null, sFirst, "radFolder", "radManyDir", "radCopyAll");
				// Already saved, so Start asks nothing and begins the second search at once; the
				// Frm_Save answers go unused.
				Answer(form, "StopStart", shownSaved, sSecond, "radFolder", "radManyDir", "radCopyAll");
				Searched(form);
				// not saved: Yes opens Frm_Save, and what it found is saved before the next search
				Answer(form, "StopStart", shownUnsaved, sSecond, "radFolder", "radManyDir", "radCopyAll");
				Searched(form);
			});
			const string QUESTION = "Do you want to save Media files and URLs?";
			Assert.DoesNotContain(QUESTION, shownSaved);
			Assert.Contains(QUESTION, shownUnsaved);
			Assert.Equal(2, Directory.GetDirectories(sFirst).Length);
			// The second folder holds the second search's two entries.
			Assert.Equal(2, Directory.GetDirectories(sSecond).Length);
		}

		[Fact]
		public void AfterAWebSearchOnlyTheUrlsWithMediaGoIntoTheDatabaseUnlessAllAreAskedWithOrWithoutTheMedia()
		{
			string sDB = Path.Combine(Application.StartupPath, "URLDB.xml");
			// The database beside the program is kept here and put back in the finally block.
			byte[] old = File.Exists(sDB) ? File.ReadAllBytes(sDB) : null;
			File.Delete(sDB);
			const string WITH = "http://127.0.0.1:8716/index.html", WITHOUT = "http://localhost:8716/other.html";
			ArrayList urls = new ArrayList(), copied = new ArrayList();
			try
			{
				OnOwnThread(delegate(MainForm form) {
					using (new Dialogs())
						TestSupport.Call(form, "Web_Search");
					SpiderSettings settings = TestSupport.Get<SpiderSettings>(form, "m_SpSettings");
					settings.TempOutputPath = TestSupport.NewFolder();
					ImageManager im = TestSupport.Get<ImageManager>(form, "m_pImageManager");
					ListView list = TestSupport.Get<ListView>(form, "listViewUrl");
					// the pages as the crawler leaves them: a picture with the first, a page only with the second
					foreach (string sUrl in new string[] {WITH, WITHOUT})
						im.updateUrlStatus(sUrl);
					// The loop above made each URL's folder. At 30000 bytes, over the minimum
					// size, this picture counts as media, while the other page holds only HTML.
					TestSupport.WriteFile(settings.TempOutputPath + "/" + Dir(form, WITH) + "/big.jpg", 30000);
					File.WriteAllText(settings.TempOutputPath + "/" + Dir(form, WITHOUT) + "/other.html", "<html>no media</html>");
					im.UpdateStatusList(list);
					im.UpdateStatusList(list);
					Assert.Equal(2, list.Items.Count);
					// the media copied with the first, none with the second
					foreach (string[] asRadios in new string[][] {new string[] {"radMediaDB", "radCopyAll"}, new string[] {"radAllDB", "radNoMediaSave"}})
					{
						string sDest = TestSupport.NewFolder();
						// First only the URLs with media go into the database, copying everything.
						// Then every URL goes in, copying no media.
						Answer(form, "Save", null, sDest, "radFolder", asRadios[0], asRadios[1]);
						// Files copied: 1, the picture, then 0.
						copied.Add(Directory.GetFiles(sDest, "*", SearchOption.AllDirectories).Length);
						DataSet ds = new DataSet();
						ds.ReadXml(sDB);
						string sUrls = "";
						foreach (DataRow row in ds.Tables["URLTable"].Rows)
							sUrls += row["URL"] + " ";
						urls.Add(sUrls.Trim());
					}
				});
			}
			finally
			{
				if (old == null)
					File.Delete(sDB);
				else
					File.WriteAllBytes(sDB, old);
			}
			Assert.Equal(new string[] {WITH, WITH + " " + WITHOUT}, urls.ToArray());
			Assert.Equal(new object[] {1, 0}, copied.ToArray());
		}
	}
}
