using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Spider;
using Xunit;

namespace MediaExtractor.Tests
{
	public class ViewMediaTests
	{
		// A noisy GIF (big enough to pass the minimum file size), with its resolution (Mono writes none into JPEGs).
		static string WritePicture(string sPath, int iWidth, int iHeight)
		{
			// Seeding from the size gives the same pixels on every run.
			Random rnd = new Random(iWidth * 1000 + iHeight);
			using (Bitmap bmp = new Bitmap(iWidth, iHeight))
			{
				for (int x = 0; x < iWidth; x++)
					for (int y = 0; y < iHeight; y++)
						bmp.SetPixel(x, y, Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256)));
				bmp.SetResolution(96, 96);
				using (MemoryStream ms = new MemoryStream())
				{
					bmp.Save(ms, ImageFormat.Gif);
					File.WriteAllBytes(sPath, ms.ToArray());
				}
			}
			return sPath;
		}

		// Puts the files into the folder that the image manager keeps for a processed URL, as a search
		// leaves them, lists the URL as processed and selected, and views it as ">>" does.
		static string ViewFound(MainForm form, params string[] asNames)
		{
			ImageManager im = TestSupport.Get<ImageManager>(form, "m_pImageManager");
			SpiderSettings settings = TestSupport.Get<SpiderSettings>(form, "m_SpSettings");
			settings.TempOutputPath = TestSupport.NewFolder();	// of its own: closing the window deletes it
			string strUrl = TestSupport.NewFolder();
			// The files go where the image manager looks for this URL under the temporary output
			// path.
			string sDir = settings.TempOutputPath + "/" + im.GetDirforUrl(strUrl);
			Directory.CreateDirectory(sDir);
			foreach (string sName in asNames)
			{
				string sPath = Path.Combine(sDir, sName);
				Directory.CreateDirectory(Path.GetDirectoryName(sPath));
				// "wide" names give 300×100 pictures (3:1) and other GIFs 150×300. Any other file
				// is 30000 zero bytes.
				if (sName.StartsWith("wide"))
					WritePicture(sPath, 300, 100);
				else if (sName.EndsWith(".gif"))
					WritePicture(sPath, 150, 300);
				else
					TestSupport.WriteFile(sPath, 30000);
			}
			ListView listViewUrl = TestSupport.Get<ListView>(form, "listViewUrl");
			// AddToView views the selected URL.
			listViewUrl.Items.Add(new ListViewItem(strUrl)).Selected = true;
			TestSupport.Call(form, "AddToView", false);
			return sDir;
		}

		// what the player was asked, as its stand-in logs it ("play <file>", "stop <file>"), since the log was deleted
		static readonly string PLAYERLOG = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WMPLib.log");

		static string[] PlayerRequests()
		{
			ArrayList aRequests = new ArrayList();
			foreach (string sLine in File.ReadAllLines(PLAYERLOG))
				aRequests.Add(sLine.Substring(sLine.IndexOf(' ') + 1));
			return (string[])aRequests.ToArray(typeof(string));
		}

		static ArrayList Thumbnails(MainForm form)
		{
			ArrayList aPanels = new ArrayList();
			foreach (Control ctl in TestSupport.Get<ImagePanel>(form, "imgpanel").Controls)
				aPanels.Add((ButtonCheckPanel)ctl);
			return aPanels;
		}

		static string[] Names(IEnumerable files)
		{
			ArrayList aNames = new ArrayList();
			foreach (object o in files)
				aNames.Add(Path.GetFileName(o is Control ? (string)((Control)o).Tag : (string)o));
			return (string[])aNames.ToArray(typeof(string));
		}

		static string[] OnDisk(string sDir)
		{
			string[] asNames = Names(Directory.GetFiles(sDir));
			// Directory.GetFiles promises no order.
			Array.Sort(asNames);
			return asNames;
		}

		static void PressPictureTool(MainForm form, int iButton)
		{
			ToolBar bar = TestSupport.Get<ToolBar>(form, "PictureToolBar");
			// The toolbar handler is called directly, and 100 ms of messages let the view update.
			TestSupport.Call(form, "PictureToolBar_ButtonClick", bar, new ToolBarButtonClickEventArgs(bar.Buttons[iButton]));
			TestSupport.Pump(() => false, 100);
		}

		// The rows of the picture box that show the picture (not its background).
		static int PaintedRows(PictureBox picbox)
		{
			int iRows = 0;
			using (Bitmap bmp = new Bitmap(picbox.Width, picbox.Height))
			{
				picbox.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
				// Pixel (0,0) is taken as the background. Columns at 1/2 and 1/3 of the width are
				// sampled.
				Color back = bmp.GetPixel(0, 0);
				for (int y = 0; y < bmp.Height; y++)
					if (bmp.GetPixel(bmp.Width / 2, y).ToArgb() != back.ToArgb() || bmp.GetPixel(bmp.Width / 3, y).ToArgb() != back.ToArgb())
						iRows++;
			}
			return iRows;
		}

		// each test's window on a thread of its own
		static void OnOwnThread(Action<MainForm> body)
		{
			TestSupport.OnOwnThread(delegate {
				MainForm form = TestSupport.StartMainForm();
				try
				{
					body(form);
				}
				finally
				{
					form.Close();
				}
			});
		}

		[Fact]
		public void ViewShowsThumbnailsPreviewsPicturesPlaysMediaCyclesAndRunsTheSlideShow()
		{
			OnOwnThread(delegate(MainForm form) {
				File.Delete(PLAYERLOG);
				ViewFound(form, "wide.gif", "sound.wav", "clip.avi", "tall.gif");

				ArrayList aThumbs = Thumbnails(form);
				// Thumbnails are sorted by name, not by the order written.
				Assert.Equal(new string[] {"clip.avi", "sound.wav", "tall.gif", "wide.gif"}, Names(aThumbs));
				ButtonCheckPanel wide = (ButtonCheckPanel)aThumbs[3];
				Assert.Equal(wide.Tag, wide.btn.Tag);
				// The 300×100 picture keeps its proportions in a 130-wide thumbnail: 130 / 3 ≈
				// 43.3, shown 44 high.
				Assert.Equal(new Size(130, 44), wide.btn.Image.Size);
				foreach (ButtonCheckPanel b in aThumbs)
					Assert.NotNull(b.btn.Image);

				// a click on a picture's thumbnail previews it whole, in its proportions
				PictureBoxPlus picbox = TestSupport.Get<PictureBoxPlus>(form, "picbox");
				CustMediaPlayer player = TestSupport.Get<CustMediaPlayer>(form, "MediaPlayer");
				wide.btn.PerformClick();
				TestSupport.Pump(() => false, 200);
				Assert.True(picbox.Visible);
				Assert.Equal(wide.Tag, picbox.Tag);
				Assert.True(picbox.NoDistort);
				// A 3:1 picture fitted to the box width fills about a third of that width in rows,
				// within 3.
				Assert.InRange(PaintedRows(picbox), picbox.Width / 3 - 3, picbox.Width / 3 + 3);

				// Next goes round to the first, the video, which goes to the player; then the audio
				string sClip = (string)((Control)aThumbs[0]).Tag;
				string sSound = (string)((Control)aThumbs[1]).Tag;
				// Toolbar buttons: 0 slideshow, 1 previous, 2 next, 4 view all, 5 delete.
				PressPictureTool(form, 2);
				Assert.True(player.Visible);
				Assert.False(picbox.Visible);
				Assert.Equal(sClip, player.FileName);
				PressPictureTool(form, 2);
				Assert.Equal(sSound, player.FileName);
				// Moving from the video to the audio stops the video before the audio plays.
				Assert.Equal(new string[] {"play " + sClip, "stop " + sClip, "play " + sSound}, PlayerRequests());

				// Previous twice: back through the video to the last picture, the player stopped
				PressPictureTool(form, 1);
				PressPictureTool(form, 1);
				Assert.True(picbox.Visible);
				Assert.False(player.Visible);
				Assert.Equal(wide.Tag, picbox.Tag);
				string[] asAsked = PlayerRequests();
				Assert.Equal("stop " + sClip, asAsked[asAsked.Length - 1]);

				// View all returns to the thumbnails
				PressPictureTool(form, 4);
				Assert.True(TestSupport.Get<ImagePanel>(form, "imgpanel").Visible);
				Assert.False(picbox.Visible);

				// SlideShow.EXE opens a window of its own with the pictures, passing over the other files
				PressPictureTool(form, 0);
				Form show = null;
				foreach (Form f in Application.OpenForms)
					if (f.GetType().FullName == "SlideShow.Settings")
						show = f;
				Assert.NotNull(show);
				try
				{
					Assert.True(show.Visible);
					Assert.NotNull(TestSupport.Get<PictureBox>(show, "picShow").Image);
					// The numbering counts all four files. From tall.gif at 3 the show goes to
					// wide.gif at 4, then wraps to tall.gif, skipping the video and the audio.
					Assert.StartsWith("SlideShow - tall.gif (3/4)", show.Text);
					// A 100 ms interval lets the two changes come within the 3 s waits.
					TestSupport.Get<Timer>(show, "timerSlide").Interval = 100;
					Assert.True(TestSupport.Pump(() => show.Text.StartsWith("SlideShow - wide.gif (4/4)"), 3000));
					Assert.True(TestSupport.Pump(() => show.Text.StartsWith("SlideShow - tall.gif (3/4)"), 3000));
				}
				finally
				{
					show.Close();
				}
			});
		}

		[Fact]
		public void FilesOfTheSameNameInThreeOrMoreFoldersAllShow()
		{
			OnOwnThread(delegate(MainForm form) {
				ViewFound(form, "in.gif", "x/in.gif", "y/in.gif", "z/in.gif");
				Assert.Equal(new string[] {"in.gif", "in.gif", "in.gif", "in.gif"}, Names(Thumbnails(form)));
			});
		}

		[Fact]
		public void ColumnClickSortsCountsAsNumbersAndTextAsTextTheOrderReversingAtEachClick()
		{
			OnOwnThread(delegate(MainForm form) {
				ListView listViewUrl = TestSupport.Get<ListView>(form, "listViewUrl");
				// Column 1 holds picture counts and column 3 audio counts. Sorted as text, 9 would
				// come before 100 and 10.
				listViewUrl.Items.Add(new ListViewItem(new string[] {"b.example", "10", "0", "2", "", "", ""}));
				listViewUrl.Items.Add(new ListViewItem(new string[] {"C.example", "9", "1", "10", "", "", ""}));
				listViewUrl.Items.Add(new ListViewItem(new string[] {"a.example", "100", "2", "1", "", "", ""}));
				Func<string[]> order = delegate {
					ArrayList aUrls = new ArrayList();
					foreach (ListViewItem item in listViewUrl.Items)
						aUrls.Add(item.Text);
					return (string[])aUrls.ToArray(typeof(string));
				};
				Action<int> click = delegate(int iColumn) {
					TestSupport.Call(form, "listViewUrl_ColumnClick", listViewUrl, new ColumnClickEventArgs(iColumn));
				};

				// The first click on a column sorts it in descending order.
				click(1);	// pictures: 100, 10, 9
				Assert.Equal(new string[] {"a.example", "b.example", "C.example"}, order());
				click(1);	// 9, 10, 100
				Assert.Equal(new string[] {"C.example", "b.example", "a.example"}, order());
				click(3);	// audio: 10, 2, 1
				Assert.Equal(new string[] {"C.example", "b.example", "a.example"}, order());
				click(3);	// 1, 2, 10
				Assert.Equal(new string[] {"a.example", "b.example", "C.example"}, order());
				click(0);	// the URL, as text, whatever its case: C, b, a
				Assert.Equal(new string[] {"C.example", "b.example", "a.example"}, order());
			});
		}

		[Fact]
		public void DeleteRemovesTheCheckedOrThePreviewedFilesFromTheViewTheViewedSetAndTheDisk()
		{
			OnOwnThread(delegate(MainForm form) {
				File.Delete(PLAYERLOG);
				string sDir = ViewFound(form, "a.gif", "b.gif", "c.gif", "d.wav", "e.avi");
				ImageManager im = TestSupport.Get<ImageManager>(form, "m_pImageManager");
				ArrayList aThumbs = Thumbnails(form);

				// from the thumbnails: the checked ones
				((ButtonCheckPanel)aThumbs[0]).chk.Checked = true;
				((ButtonCheckPanel)aThumbs[4]).chk.Checked = true;
				PressPictureTool(form, 5);
				Assert.Equal(new string[] {"b.gif", "c.gif", "d.wav"}, Names(Thumbnails(form)));
				Assert.Equal(new string[] {"b.gif", "c.gif", "d.wav"}, Names(im.GetViewedFolder()));
				Assert.Equal(new string[] {"b.gif", "c.gif", "d.wav"}, OnDisk(sDir));

				// from the player: its file, stopped; the view goes on to the next (round to the first)
				CustMediaPlayer player = TestSupport.Get<CustMediaPlayer>(form, "MediaPlayer");
				PictureBoxPlus picbox = TestSupport.Get<PictureBoxPlus>(form, "picbox");
				// After the first delete, index 2 is d.wav.
				string sSound = (string)((ButtonCheckPanel)Thumbnails(form)[2]).Tag;
				((ButtonCheckPanel)Thumbnails(form)[2]).btn.PerformClick();
				Assert.Equal(sSound, player.FileName);
				PressPictureTool(form, 5);
				Assert.Equal(new string[] {"play " + sSound, "stop " + sSound}, PlayerRequests());
				Assert.Equal("b.gif", Path.GetFileName((string)picbox.Tag));
				Assert.Equal(new string[] {"b.gif", "c.gif"}, Names(im.GetViewedFolder()));
				Assert.False(File.Exists(sSound));

				// from the picture preview: the previewed picture
				PressPictureTool(form, 5);
				Assert.Equal("c.gif", Path.GetFileName((string)picbox.Tag));
				Assert.Equal(new string[] {"c.gif"}, Names(Thumbnails(form)));
				Assert.Equal(new string[] {"c.gif"}, Names(im.GetViewedFolder()));
				Assert.Equal(new string[] {"c.gif"}, OnDisk(sDir));
			});
		}
	}
}
