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
					MainForm main = null;
					bool bSplash = false;
					foreach (Form form in Application.OpenForms)
					{
						bSplash |= form is SplashScreen;
						if (form is MainForm)
							main = (MainForm)form;
					}
					if (main == null)
						return;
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
	}
}
