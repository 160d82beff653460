using System.Collections;
using System.Net.Sockets;
using System.Windows.Forms;
using Utilities;

namespace Spider  
{
	/// <summary>
	/// I should implementathis Automator as an interface but being the only 
	/// interface one, I decided to simply make this class as a base abstract class.
	/// </summary>
	public abstract class Automator
	{
		protected bool m_bClosing;
		protected Hashtable m_LocHT;
		protected int m_iCount;//used to traverse the HT
		protected ImageManager      m_pImageManager;
		
        // -------
		public delegate void UpdateStatusList();
		public event UpdateStatusList EventUpdateStatusList;
        // -----

		private string m_CurrUrl;
		protected string m_StrUrl;

		//used for callbacks---

		protected MainForm m_objMainForm;
		protected SpiderSettings m_SpSettings;



		public Automator()
		{
			m_bClosing = false;
		}

		/// <summary>
		/// Creates the automator of the given type and hands it the form, the settings,
		/// the image manager and an empty URL table.
		/// </summary>
		public static Automator GetAutomator(MainForm objMainForm, SpiderSettings spSettings, ImageManager pImageManager, AutomatorType autoType)
		{
			Automator pAuto;
			if(autoType == AutomatorType.WebAutomator)
				pAuto = new WebAutomator();
			else
				pAuto = new LocalAutomator();
			pAuto.m_objMainForm = objMainForm;
			pAuto.m_SpSettings = spSettings;
			pAuto.m_pImageManager = pImageManager;
			pAuto.m_LocHT = new Hashtable();
			// the search hands its end back to the form's thread (StopStart), through the form's window:
			// a search started with the form (the command line) needs that window before the form shows
			System.IntPtr hWnd = objMainForm.Handle;
			return pAuto;
		}

		public bool ClosingApp {
			get {
				return m_bClosing;
			}
			set {
				m_bClosing = value;
			}
		}

		#region Functions (main)
		
		public string StrUrl {
			get {
                if (m_StrUrl != null) {
                    if (m_StrUrl.Length > 4 &&
                        m_StrUrl [0] == 'w' &&
                        m_StrUrl [1] == 'w' &&
                        m_StrUrl [2] == 'w' &&
                        m_StrUrl [3] == '.')
                        return "http://" + m_StrUrl;
                }
                return m_StrUrl;
			}
			set {
				m_CurrUrl = value;
				if(m_CurrUrl != null) {
					if(m_CurrUrl.Length > 4 
						&& m_CurrUrl[0] == 'w'
						&& m_CurrUrl[1] == 'w'
						&& m_CurrUrl[2] == 'w'
						&& m_CurrUrl[3] == '.')
						m_StrUrl = "http://" + m_CurrUrl;
					else
						m_StrUrl = m_CurrUrl;
				}
			}
		}
	
		public abstract void Start();

		public abstract void Stop();

		public abstract void Process();

		//Adds a list of urls to the Hashtable queue
		public abstract void AddUrls(Hashtable HT, string sUrl);



		public virtual void Dispose()
		{
			return;
		}


		#endregion
		public SpiderSettings GetSpSettings() 
		{
			return m_SpSettings;
		}
		public virtual void SetSpSettings(SpiderSettings spNewSettings) 
		{
			m_SpSettings = spNewSettings;
		}
		public MainForm GetMainForm()
		{
			return m_objMainForm;
		}
		public Hashtable GetLocHT() 
		{
			return m_LocHT;
		}
	
	}
}
