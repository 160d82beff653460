/*
 * Shows a splash screen, loads settings and passes them to the shared utilities while being
 * constructed; StartMainForm later restores the main window to normal size.
 */
using System.Windows.Forms;

namespace Spider
{
	public class AppStarter
	{
		SpiderSettings m_SpSettings;
		MainForm       m_MFrom;
		SplashScreen   m_SpScreen;

		public AppStarter(MainForm pMFrom)
		{
			m_MFrom = pMFrom;
			m_SpScreen = new SplashScreen(this);
			m_SpScreen.Show();
			m_SpSettings = new SpiderSettings(true);
			Utilities.Utils.Init(m_SpSettings);
		}
		public void StartMainForm()
		{
			m_MFrom.WindowState = FormWindowState.Normal;
		}
		public SpiderSettings SpiderSettings
		{
			get
			{
				return m_SpSettings;
			}
		}
	}
}
