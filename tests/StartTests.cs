using System;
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
			bool bSplashSeen = false;
			TestSupport.OnOwnThread(delegate {
				Timer timer = new Timer();
				timer.Interval = 100;
				timer.Tick += delegate {
					// this thread's main window (other tests' splash screens may linger on threads that ended)
					MainForm main = null;
					foreach (Form form in Application.OpenForms)
						if (form is MainForm && !form.InvokeRequired)
							main = (MainForm)form;
					if (main == null)
						return;
					SplashScreen splash = TestSupport.Get<SplashScreen>(TestSupport.Get<AppStarter>(main, "m_AppStart"), "m_SpScreen");
					bool bSplash = !splash.IsDisposed;
					bSplashSeen |= bSplash;
					if (bSplashSeen && !bSplash)
					{
						timer.Stop();
						sTitle = main.Text;
						main.Close();
					}
				};
				timer.Start();
				TestSupport.Call(typeof(MainForm), "Main", new object[] {new string[0]});
			});
			Assert.True(bSplashSeen);
			Assert.Equal("All Media Extractor - Trial Version (" + APPCONSTANTS.iTrialDayLeft + " day(s) remaining)", sTitle);
			Assert.InRange(APPCONSTANTS.iTrialDayLeft, 1, 30);
		}

		[Fact]
		public void TheTrialCountsTheDaysFromFirstUseAndAClockSetBackEndsIt()
		{
			string sFile = Path.Combine(TestSupport.NewFolder(), APPCONSTANTS.STR_TRIALFILE);
			int iToday = DateTime.Now.DayOfYear + DateTime.Now.Year * 365;
			// first use: nothing used yet
			Assert.Equal(0, Utilities.Utils.UpdateFileKey(APPCONSTANTS.STR_TRIALKEY, sFile));
			Assert.Equal(0, Utilities.Utils.UpdateFileKey(APPCONSTANTS.STR_TRIALKEY, sFile));
			File.WriteAllText(sFile, (iToday - 40) + "|" + (iToday - 1));
			Assert.Equal(40, Utilities.Utils.UpdateFileKey(APPCONSTANTS.STR_TRIALKEY, sFile));
			// last seen tomorrow: the clock was set back
			File.WriteAllText(sFile, (iToday - 2) + "|" + (iToday + 1));
			Assert.Equal(31, Utilities.Utils.UpdateFileKey(APPCONSTANTS.STR_TRIALKEY, sFile));
		}
	}
}
