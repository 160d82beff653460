/*
 * Tests the settings dialog, the automation settings, About and the help file. SavedRegistry
 * snapshots the program's two registry keys and restores them afterwards. A test's main window
 * runs on a thread of its own, and dialogs are answered through Dialogs callbacks. The tests rely
 * on a callback returning false to be called again, which lets one callback open a child window,
 * wait for it to close and then finish. After each dialog, new SpiderSettings(true) plays the next
 * start and reads back what was saved.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Microsoft.Win32;
using Spider;
using Xunit;

namespace MediaExtractor.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// The registry paths under HKEY_CURRENT_USER for the program's settings and its media
		/// types; SavedRegistry restores both.
		/// </summary>
		const string STR_APPKEY = "Software\\" + SpiderSettings.STR_COMPANYNAME + "\\" + SpiderSettings.STR_APPNAME;
		const string STR_MEDIAKEY = "Software\\" + SpiderSettings.STR_COMPANYNAME + "\\" + SpiderSettings.STR_MEDIAKEY;

		// Puts the program's registry keys back as they were, for the tests that come after, and
		// reloads the media types (SpiderSettings keeps them in a static table).
		class SavedRegistry : IDisposable
		{
			/// <summary>
			/// Key path mapped to a table of value name to value.
			/// </summary>
			Hashtable m_Keys = new Hashtable();

			public SavedRegistry()
			{
				foreach (string sKey in new string[] {STR_APPKEY, STR_MEDIAKEY})
				{
					Hashtable values = new Hashtable();
					// CreateSubKey opens the key or creates it, so a missing key is saved as
					// having no values.
					using (RegistryKey key = Registry.CurrentUser.CreateSubKey(sKey))
						foreach (string sName in key.GetValueNames())
							values[sName] = key.GetValue(sName);
					m_Keys[sKey] = values;
				}
			}

			public void Dispose()
			{
				foreach (DictionaryEntry entry in m_Keys)
					using (RegistryKey key = Registry.CurrentUser.CreateSubKey((string)entry.Key))
					{
						// Every current value is deleted first, so values the test added are
						// removed, not only the changed ones put back.
						foreach (string sName in key.GetValueNames())
							key.DeleteValue(sName);
						foreach (DictionaryEntry value in (Hashtable)entry.Value)
							key.SetValue((string)value.Key, value.Value);
					}
				// Reloads the settings from the restored registry and passes their minimum size
				// back to Utils.
				Utilities.Utils.SetFileSize(new SpiderSettings(true).MinFileSize);
			}
		}

		// Moves a track bar of the settings as the mouse does: its value, then its Scroll event.
		static void Slide(Form dlg, string sTrackBar, int iValue)
		{
			TestSupport.Get<TrackBar>(dlg, sTrackBar).Value = iValue;
			// Setting Value does not raise Scroll, so the handler that reads the slider is called
			// by hand.
			TestSupport.Call(dlg, sTrackBar + "_Scroll", null, EventArgs.Empty);
		}

		static int IndexOf(CheckedListBox list, string sExtension)
		{
			for (int i = 0; i < list.Items.Count; i++)
				if (list.Items[i].ToString().EndsWith("(." + sExtension + ")"))
					return i;
			return -1;
		}

		// Clicks later, from the message loop: the click may open a modal window of its own.
		static void ClickLater(Form dlg, string sHandler)
		{
			// Queued on the message loop, so the current callback returns before the handler runs.
			dlg.BeginInvoke(new MethodInvoker(delegate {
				TestSupport.Call(dlg, sHandler, null, EventArgs.Empty);
			}));
		}

		[Fact]
		public void SettingsSaveLimitsAndMediaTypesThatTheNextStartReadsAndTheSearchFollows()
		{
			using (new SavedRegistry())
			{
				string sDest = TestSupport.NewFolder();
				TestSupport.OnOwnThread(delegate {
					MainForm form = TestSupport.StartMainForm();
					bool bAddAsked = false;
					Form frmAdd = null;
					using (new Dialogs(delegate(Form dlg) {
						// The add window is filled and its OK queued; the extension is typed as
						// ".PNG" but read back as "png".
						if (dlg is Frm_AddMedia)
						{
							frmAdd = dlg;
							TestSupport.Get<TextBox>(dlg, "txtExtension").Text = ".PNG";
							TestSupport.Get<TextBox>(dlg, "txtDescription").Text = "PNG Picture";
							TestSupport.Get<ComboBox>(dlg, "cboType").SelectedItem = SpiderSettings.STR_PICTUREPREFIX;
							ClickLater(dlg, "btn_OK_Click");
							return true;
						}
						CheckedListBox list = TestSupport.Get<CheckedListBox>(dlg, "checkedListBox1");
						if (!bAddAsked)
						{
							TestSupport.Get<TextBox>(dlg, "txtOutputPath").Text = sDest;
							Slide(dlg, "tkBTotUrl", 150);
							Slide(dlg, "tkBIdleTime", 30);
							// Slider positions are not the values saved: 30 here is read back as
							// 30000, and 4 as 20 * 1024.
							Slide(dlg, "tkBFileSize", 4);
							Slide(dlg, "tkBMaxUrl", 300);
							Slide(dlg, "tkBDepth", 2);
							bAddAsked = true;
							// Returns false so the settings dialog is offered again once the add
							// window has closed.
							ClickLater(dlg, "btn_AddFormat_Click");
							return false;
						}
						// Waits until the add window has been shown and has closed.
						if (frmAdd == null || frmAdd.Visible)
							return false;
						// remove first: removing lists the types again, as the settings hold them
						list.SetSelected(IndexOf(list, "wma"), true);
						TestSupport.Call(dlg, "btn_DelFormat_Click", null, EventArgs.Empty);
						// Unchecking keeps gif in the table but marks it Inactive.
						list.SetItemChecked(IndexOf(list, "gif"), false);
						TestSupport.Call(dlg, "btn_OK_Click", null, EventArgs.Empty);
						return true;
					}))
						TestSupport.Call(form, "Settings");
					form.Close();
				});

				SpiderSettings restarted = new SpiderSettings(true);
				Assert.Equal(sDest, restarted.DestOutputPath);
				Assert.Equal(150, restarted.MaxNumUrltoProcess);
				Assert.Equal(30000, restarted.MaxUrlTime);
				Assert.Equal(20 * 1024, restarted.MinFileSize);
				Assert.Equal(300, restarted.MaxItemProcessedPerSite);
				Assert.Equal(2, restarted.MaxUrlDepth);
				Assert.True(restarted.GetFomat().ContainsKey("png"));
				MediaData png = (MediaData)restarted.GetFomat()["png"];
				Assert.Equal(MediaType.Picture, png.MType);
				Assert.Equal("PNG Picture", png.MediaDesc);
				Assert.Equal(MediaStatus.Inactive, ((MediaData)restarted.GetFomat()["gif"]).MStatus);
				Assert.False(restarted.GetFomat().ContainsKey("wma"));
				// what the search asks of each file found
				Assert.True(SpiderSettings.ExtensionExist(SpiderSettings.GetExtension("scan.PNG")));
				Assert.False(SpiderSettings.ExtensionExist(SpiderSettings.GetExtension("logo.gif")));
				Assert.Equal(MediaType.Other, SpiderSettings.GetTypeOfMedia("README"));
				// A name with no extension is typed Other.
				Assert.False(restarted.HtmlExtensionExist("README"));
			}
		}

		[Fact]
		public void SettingsRefuseAMissingDestinationAndAddMediaAnEmptyOrListedExtension()
		{
			string sError = null;
			bool bOpenAfterOK = false;
			// -1 means not yet read.
			int iCountBefore = -1, iCountAfter = -1, iTry = 0, iTotUrl = -1, iMaxUrl = -1;
			Dialogs d = null;
			Form frmAdd = null;
			TestSupport.OnOwnThread(delegate {
				MainForm form = TestSupport.StartMainForm();
				// limits saved under the sliders' least (as by hand, or by an older version): the least is shown
				SpiderSettings settings = TestSupport.Get<SpiderSettings>(form, "m_SpSettings");
				// 5 lies under the sliders' least; both sliders show 10.
				settings.MaxNumUrltoProcess = 5;
				settings.MaxItemProcessedPerSite = 5;
				using (d = new Dialogs(delegate(Form dlg) {
					if (dlg is Frm_AddMedia)
					{
						frmAdd = dlg;
						TextBox txtExtension = TestSupport.Get<TextBox>(dlg, "txtExtension");
						// Visits go in order: an empty extension gives the first message; " JPG"
						// once that message is counted gives the second; the third visit cancels;
						// any other visit returns false to be offered again.
						if (iTry == 0)
							txtExtension.Text = "";
						else if (iTry == 1 && d.Messages.Count == 1)
							txtExtension.Text = " JPG";
						else if (iTry == 2 && d.Messages.Count == 2)
						{
							// Setting DialogResult on a modal form closes it.
							dlg.DialogResult = DialogResult.Cancel;
							return true;
						}
						else
							return false;
						iTry++;
						ClickLater(dlg, "btn_OK_Click");
						return false;
					}
					CheckedListBox list = TestSupport.Get<CheckedListBox>(dlg, "checkedListBox1");
					if (iCountBefore < 0)
					{
						iTotUrl = TestSupport.Get<TrackBar>(dlg, "tkBTotUrl").Value;
						iMaxUrl = TestSupport.Get<TrackBar>(dlg, "tkBMaxUrl").Value;
						iCountBefore = list.Items.Count;
						TextBox txtOutputPath = TestSupport.Get<TextBox>(dlg, "txtOutputPath");
						// A folder inside a new folder, so it does not exist.
						txtOutputPath.Text = Path.Combine(TestSupport.NewFolder(), "missing");
						TestSupport.Call(dlg, "btn_OK_Click", null, EventArgs.Empty);
						sError = TestSupport.Get<ErrorProvider>(dlg, "errorProvider1").GetError(txtOutputPath);
						// DialogResult still None after OK means the dialog stayed open.
						bOpenAfterOK = dlg.DialogResult == DialogResult.None;
						ClickLater(dlg, "btn_AddFormat_Click");
						return false;
					}
					if (frmAdd == null || frmAdd.Visible)
						return false;
					// Neither refused extension added an item.
					iCountAfter = list.Items.Count;
					dlg.DialogResult = DialogResult.Cancel;
					return true;
				}))
					TestSupport.Call(form, "Settings");
				form.Close();
			});

			Assert.Equal("Invalid path.", sError);
			Assert.True(bOpenAfterOK);
			Assert.Equal(2, d.Messages.Count);
			Assert.Contains("Enter the extension", (string)d.Messages[0]);
			Assert.Contains(".jpg is already in the Media list", (string)d.Messages[1]);
			Assert.Equal(iCountBefore, iCountAfter);
			Assert.Equal(10, iTotUrl);
			Assert.Equal(10, iMaxUrl);
		}

		static void WritePicture(string sPath, int iSide)
		{
			// Seeded by the side, so each run draws the same pixels; random pixels compress poorly
			// as JPEG, so the 300-pixel picture is large and the 8-pixel one small, and only
			// big.jpg is saved.
			Random rnd = new Random(iSide);
			using (Bitmap bmp = new Bitmap(iSide, iSide))
			{
				for (int x = 0; x < iSide; x++)
					for (int y = 0; y < iSide; y++)
						bmp.SetPixel(x, y, Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256)));
				bmp.Save(sPath, ImageFormat.Jpeg);
			}
		}

		[Fact]
		public void AutomationSettingsMakeACommandLineSearchSaveToTheZipOrFolderAndClose()
		{
			using (new SavedRegistry())
			{
				TestSupport.OnOwnThread(delegate {
					MainForm form = TestSupport.StartMainForm();
					using (new Dialogs(delegate(Form dlg) {
						// The automation dialog is the only window answered here.
						TestSupport.Get<CheckBox>(dlg, "chkAutoStart").Checked = true;
						TestSupport.Get<CheckBox>(dlg, "chkAutoSave").Checked = true;
						TestSupport.Get<CheckBox>(dlg, "chkAutoClose").Checked = true;
						TestSupport.Get<CheckBox>(dlg, "chkWaitTimeOut").Checked = false;
						TestSupport.Call(dlg, "btn_OK_Click", null, EventArgs.Empty);
						return true;
					}))
						TestSupport.Call(form, "menuAutoSet_Click", null, EventArgs.Empty);
					form.Close();
				});

				SpiderSettings restarted = new SpiderSettings(true);
				Assert.True(restarted.AutoStart && restarted.AutoSave && restarted.AutoClose);
				Assert.False(restarted.WaitTimeOut);

				string sFolder = TestSupport.NewFolder();
				WritePicture(Path.Combine(sFolder, "big.jpg"), 300);
				WritePicture(Path.Combine(sFolder, "tiny.jpg"), 8);
				string sZip = Path.Combine(TestSupport.NewFolder(), "found.zip"), sDir = TestSupport.NewFolder();
				bool bLeftOpen = false;
				// Each target runs Main with its own command line: the path ending .zip is written
				// as an archive, the other as a folder.
				foreach (string sTarget in new string[] {sZip, sDir})
					TestSupport.OnOwnThread(delegate {
						// Main runs the window until it closes: should it stay, close it after a while
						Timer timer = new Timer();
						// This Windows Forms timer ticks on this thread's message loop while Main
						// runs; the tick copies OpenForms first because closing a form changes
						// that collection.
						timer.Interval = 60000;
						timer.Tick += delegate {
							timer.Stop();
							bLeftOpen = true;
							foreach (Form open in new ArrayList(Application.OpenForms))
								open.Close();
						};
						timer.Start();
						TestSupport.Call(typeof(MainForm), "Main", new object[] {new string[] {"Local", sFolder, sTarget}});
						timer.Stop();
					});

				Assert.False(bLeftOpen);
				ArrayList aNames = new ArrayList();
				using (ZipArchive zip = ZipFile.OpenRead(sZip))
					foreach (ZipArchiveEntry entry in zip.Entries)
						aNames.Add(entry.Name);
				// a folder is saved into, one folder per entry
				foreach (string sFile in Directory.GetFiles(sDir, "*", SearchOption.AllDirectories))
					aNames.Add(Path.GetFileName(sFile));
				// One big.jpg comes from the archive and one from the folder.
				Assert.Equal(new object[] {"big.jpg", "big.jpg"}, aNames.ToArray());
			}
		}

		[Fact]
		public void AboutShowsTheProductItsVersionAndItsMaker()
		{
			string sText = null;
			TestSupport.OnOwnThread(delegate {
				MainForm form = TestSupport.StartMainForm();
				using (new Dialogs(delegate(Form dlg) {
					sText = "";
					// Only labels placed directly on the dialog are gathered.
					foreach (Control ctl in dlg.Controls)
						if (ctl is Label)
							sText += ctl.Text + "\n";
					dlg.DialogResult = DialogResult.OK;
					return true;
				}))
					TestSupport.Call(form, "mnu_About_Click", null, EventArgs.Empty);
				form.Close();
			});

			Assert.Contains("All Media Extractor\n", sText);
			// The version is taken from the program's assembly.
			Assert.Contains("Version " + typeof(MainForm).Assembly.GetName().Version + "\n", sText);
			Assert.Contains("PriraDor\n", sText);
		}

		[Fact]
		public void ContentsHelpFileShipsBesideTheProgramAndTellsEachMenuAndStep()
		{
			TestSupport.OnOwnThread(delegate {
				MainForm form = TestSupport.StartMainForm();
				// Mono's Help.ShowHelp with a HelpNavigator is a stub that opens nothing: it must not fail
				TestSupport.Call(form, "mnu_Content_Click", null, EventArgs.Empty);
				string sPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + APPCONSTANTS.helpfile;
				// Whitespace is collapsed so that text wrapped across lines in the file still
				// matches.
				string sPage = System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(sPath), "\\s+", " ");

				ArrayList aMenus = new ArrayList(form.Menu.MenuItems);
				for (int i = 0; i < aMenus.Count; i++)
				{
					MenuItem item = (MenuItem)aMenus[i];
					// Submenus are appended to the list being walked, so the loop reaches every
					// level; each item's text without & must be the whole text of an element in
					// the page.
					aMenus.AddRange(item.MenuItems);
					Assert.Contains(">" + item.Text.Replace("&", "") + "<", sPage);
				}
				foreach (string sLabel in new string[] {"lbURLDB", "lblTree", "lblUrlProcessed", "lblImagePanel", "lblSaveMedia"})
					Assert.Contains(TestSupport.Get<Label>(form, sLabel).Text.Substring(3), sPage);
				form.Close();
			});
		}
	}
}
