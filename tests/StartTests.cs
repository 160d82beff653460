using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Spider;
using Xunit;

namespace MediaExtractor.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainShowsTheSplashThenTheMainWindowWithTheTrialsDaysLeft()
		{
			string sTitle = null;
			SplashScreen splash = null;
			TestSupport.OnOwnThread(delegate {
				Timer timer = new Timer();
				timer.Interval = 100;
				timer.Tick += delegate {
					// this thread's main window (other tests' splash screens may linger on threads that ended)
					foreach (Form form in Application.OpenForms)
					{
						// A form made on another thread answers InvokeRequired true, so only the
						// window this thread's Main made is read and closed here.
						if (!(form is MainForm) || form.InvokeRequired)
							continue;
						splash = TestSupport.Get<SplashScreen>(TestSupport.Get<AppStarter>(form, "m_AppStart"), "m_SpScreen");
						if (splash.IsDisposed)
						{
							timer.Stop();
							sTitle = form.Text;
							form.Close();
							return;
						}
					}
				};
				timer.Start();
				// Main blocks in its message loop until the window closes, so the timer started
				// first on this thread is what reads the title and closes the window.
				TestSupport.Call(typeof(MainForm), "Main", new object[] {new string[0]});
			});
			// the splash screen closed by itself, and the main window ran on
			Assert.NotNull(splash);
			Assert.Equal("All Media Extractor - Trial Version (" + APPCONSTANTS.iTrialDayLeft + " day(s) remaining)", sTitle);
			Assert.InRange(APPCONSTANTS.iTrialDayLeft, 1, 30);
			// Explorer's command for a folder and a zip: the program and the clicked path quoted, as either may hold spaces
			foreach (string sType in new string[] {"Folder", ".zip"})
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sType + "\\Shell\\All Media Extractor\\command"))
					Assert.Equal("\"" + Application.ExecutablePath + "\" Local \"%1\"", key.GetValue(null));
		}

		[Fact]
		public void AnExpiredTrialEndsTheStartAndTheCommandLineAtItsMessage()
		{
			int iDaysLeft = APPCONSTANTS.iTrialDayLeft;
			ArrayList messages = new ArrayList();
			// APPCONSTANTS is static and shared by the later tests, so the finally puts the days
			// back even when an assertion fails.
			APPCONSTANTS.iTrialDayLeft = 0;
			try
			{
				TestSupport.OnOwnThread(delegate {
					using (Dialogs d = new Dialogs())
					{
						// Main runs no window that the trial refused (this would wait for it), nor does a test
						TestSupport.Call(typeof(MainForm), "Main", new object[] {new string[] {"Local", TestSupport.NewFolder()}});
						Assert.ThrowsAny<ObjectDisposedException>(delegate {TestSupport.StartMainForm();});
						messages.AddRange(d.Messages);
					}
				});
			}
			finally
			{
				APPCONSTANTS.iTrialDayLeft = iDaysLeft;
			}
			const string OVER = "The trial period of All Media Extractor is over.";
			// One message comes from Main's start and one from StartMainForm's.
			Assert.Equal(new object[] {OVER, OVER}, messages.ToArray());
		}

		[Fact]
		public void TheTrialCountsTheDaysFromFirstUseAndAClockSetBackEndsIt()
		{
			string sFile = Path.Combine(TestSupport.NewFolder(), APPCONSTANTS.STR_TRIALFILE);
			int iToday = DateTime.Now.DayOfYear + DateTime.Now.Year * 365;
			// first use: nothing used yet
			Assert.Equal(0, Utilities.Utils.UpdateFileKey(APPCONSTANTS.STR_TRIALKEY, sFile));
			// A second call on the same day still answers 0 days used.
			Assert.Equal(0, Utilities.Utils.UpdateFileKey(APPCONSTANTS.STR_TRIALKEY, sFile));
			File.WriteAllText(sFile, (iToday - 40) + "|" + (iToday - 1));
			// The first use 40 days ago answers 40.
			Assert.Equal(40, Utilities.Utils.UpdateFileKey(APPCONSTANTS.STR_TRIALKEY, sFile));
			// last seen tomorrow: the clock was set back
			File.WriteAllText(sFile, (iToday - 2) + "|" + (iToday + 1));
			// A last use dated tomorrow answers 31, not the 2 days counted from the first use.
			Assert.Equal(31, Utilities.Utils.UpdateFileKey(APPCONSTANTS.STR_TRIALKEY, sFile));
		}
	}
}
