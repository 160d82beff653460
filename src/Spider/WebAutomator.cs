using System;
using System.Collections;
using System.Threading;

namespace Spider
{

	/// <summary>
	/// Summary description for WebAutomator.
	/// </summary>
	/// 
	public class WebAutomator : Automator
    {
		private bool m_bFirstPass;
		private static HtmlParser m_xParse;
		private bool m_bAdding;
		private int m_iRemoved;//URLs removed from LocHT: its keys go that far beyond its count
		private bool m_bStartedFromDB;
		private SpiderHT m_SpiderHT;
		public WebAutomator () {
			m_bAdding = false;
			m_bClosing = false;
			m_iCount=0;//the first time it'll be 0.
			m_bFirstPass = true;
			m_bStartedFromDB = false;
			m_SpiderHT = new SpiderHT();
		}

		#region Functions (web)
	
		/// <summary>
		/// Two ways in: a URL typed in the enabled Address box starts a new crawl at key 0;
		/// otherwise a loaded database is crawled from key 0. Either way Process runs on a new
		/// thread.
		/// </summary>
		public override void Start()
		{
			// The parser's progress delegates are static, so they are pointed at this window on
			// every start.
			HtmlParser.m_ProgStep = new Utilities.fProgStep(m_objMainForm.ProgessStep);
			HtmlParser.m_ProgStepDown = new fProgStepDown(m_objMainForm.ProgessStepDown);
			//if the user clicked start after writing a URL on the TB, then go and start
			//processing it.
			if (m_objMainForm.textUrl.Text != "" && m_objMainForm.textUrl.Enabled) {
				m_bStartedFromDB = false;
				m_bFirstPass = true;
                // Key 0 must be free here, because Hashtable.Add throws on a key already present.
                m_LocHT.Add(0, m_objMainForm.textUrl.Text);
                m_StrUrl = m_objMainForm.textUrl.Text;

                m_StrUrl = Utilities.Utils.FixUrl(m_StrUrl);
                m_objMainForm.AddUrlToTreeView (0, m_StrUrl, m_StrUrl);
                m_objMainForm.SelectProcessedNode(m_StrUrl);
				m_objMainForm.ClearOutput();
                ThreadStart del = new ThreadStart(this.Process);
			    Thread thr = new Thread(del);
			    thr.Start();
			    return;
            }
			//else, if the user clicked start after loading the databse, go there.
            if (m_LocHT.Count > 0)
            {
				m_bStartedFromDB = true;
				m_bFirstPass = false;
                m_iCount = 0;
                m_StrUrl = (string)m_LocHT[m_iCount];
                m_objMainForm.SelectProcessedNode(StrUrl);
                m_objMainForm.ClearOutput();
                ThreadStart del = new ThreadStart(this.Process);
			    Thread thr = new Thread(del);
			    thr.Start();
            }
		}

		public SpiderHT GetSpiderHT() {
			return m_SpiderHT;
		}

		public MainForm OutForm {
			get {
				return m_objMainForm;
			}
		}

		public ImageManager ImageMan {
			get {
				return m_pImageManager;
			}
		}

		public SpiderSettings Settings {
			get {
				return m_SpSettings;
			}
		}

		public int GetLocHTCount() {
			return m_LocHT.Count;
		}

		public void TestTimeInterval () {
			HtmlParser.Quit = true;
		}

		public override void Stop()
		{
            HtmlParser.Quit = true;
		}
		public void TestTimeUrl() {
			try{
				HtmlParser.Quit = true;
			}
			catch (Exception ex) {
				Console.WriteLine("TimerURL:" + ex.Message);
			}
		}
		public override void Process()
		{
			// The monitor is held for the whole crawl. AddUrls enters it again on this same
			// thread, which Monitor allows.
			Monitor.Enter(this);
			try {
				if(m_LocHT == null)
					return;

                // Removed keys leave gaps, so the keys run up to Count + m_iRemoved - 1. For
                // example, keys 0..4 with key 2 removed give Count 4 + 1 removed = 5, so key 4 is
                // still reached.
                while(m_LocHT.Count + m_iRemoved > m_iCount && m_iCount <= m_SpSettings.MaxNumUrltoProcess && !m_bClosing)
                {
					m_objMainForm.ProgessFinish();
					try
                    {
						// On the first pass StrUrl was set by Start; after that it is read from
						// key m_iCount.
						if(!m_bFirstPass) {
							// Skips the gaps left by removed keys, since a missing key reads as
							// null.
							while(!m_LocHT.ContainsKey(m_iCount) && m_LocHT.Count + m_iRemoved >= m_iCount && (m_LocHT[m_iCount] == null || (string)m_LocHT[m_iCount] == "" || (StrUrl == (string)m_LocHT[m_iCount]) || StrUrl == ((string)m_LocHT[m_iCount]).Substring(0, StrUrl.Length - 1))) {
								m_iCount++;
							}
							StrUrl = (string)m_LocHT[m_iCount];
							m_objMainForm.ClearOutput();
							m_objMainForm.SelectProcessedNode(StrUrl);
						}

						// Advanced before the download so that an entry which throws is not tried
						// again.
						m_iCount++;
						Uri myUri = new Uri(StrUrl);

                        m_SpiderHT.ClearHT();
                        m_SpiderHT.CurrentUrl = StrUrl;
                        if(m_bClosing == false) {
							m_objMainForm.ProgessInit (500, "Downloading...");
							m_xParse = new HtmlParser(this);
							// Stop and the timers set Quit to end a download, so it is cleared
							// before each Load.
							HtmlParser.Quit = false;
							m_xParse.Load();
							m_xParse.Dispose();
							m_xParse = null;
							m_SpiderHT.RemoveUrls(StrUrl);
							AddUrls (m_SpiderHT.GetHT(), StrUrl);
							m_pImageManager.SetUrlStatusFinished(StrUrl);
							m_pImageManager.SetUrlStatusClosed(StrUrl);
							FirstPass = false;

							m_objMainForm.UpdateStatusListStarter();
						}
                    }
                    catch (Exception ex)
                    {
						Console.WriteLine("\t{0}:\t{1}", ex.Message,ex.Source);
                    }
				}
			}
			catch{
				//we catch all here because at tha point we couldn't care less about
				//exception - the user just closed the program.
			}
			m_objMainForm.ProgessFinish();
			if(m_bClosing == false) {
				m_objMainForm.StopStart();
			}
			Monitor.Pulse(this);
			Monitor.Exit(this);
		}

	
		public bool FirstPass {
			get {
				return m_bFirstPass;
			}
			set {
				m_bFirstPass = value;
			}
		}

		// Add URL to queue
		public override void AddUrls(Hashtable HT, string sURL)
		{
			Monitor.Enter(this);
			try {
				int depth = m_objMainForm.NodeDepth(sURL);
				if(HT != null && depth < m_SpSettings.MaxUrlDepth)//if depth > zero, we are moving forward and not backwards.
				{
					// New keys start at Count and skip keys already taken. For example, keys 0, 1
					// and 3 give Count 3, so 3 is skipped and 4 is used; the gap at 2 stays.
					int iCount = m_LocHT.Count;
					IDictionaryEnumerator mEnum = HT.GetEnumerator();
					while(mEnum.MoveNext())
					{
						while(m_LocHT.ContainsKey(iCount)) {//there are elements from a DB
							iCount++;
						}

						//if the url/Value is already on the Hashtable don't add it.
						if(m_LocHT.ContainsValue (mEnum.Value) == false && m_LocHT.Count < m_SpSettings.MaxNumUrltoProcess){
							lock (m_LocHT.SyncRoot)
								m_LocHT.Add(iCount, mEnum.Value);
							m_objMainForm.AddUrlToTreeView (iCount, (string)mEnum.Value, sURL);
						}
					}
				}

			}
			catch(Exception ex) {
				Console.WriteLine(ex.Message);
			}
			finally{
				Monitor.Pulse(this);
				Monitor.Exit(this);
			}
		}
		public override void Dispose()
        {
            try {
				m_LocHT.Clear ();
				m_LocHT = null;
				if(m_SpiderHT != null) {
					m_SpiderHT.Dispose();
					m_SpiderHT = null;
				}
            
				base.Dispose();
            }
            catch(Exception ex) {
            
				Console.WriteLine(ex.Message);
            }
        }
		#endregion

		#region DataBase functions

		/// <summary>
		/// Removes a URl from the LocHT hastable of URLS
		/// in order to delete the item in the TreeView.
		/// </summary>
		/// <param name="strSelUrl">The URL to be removed</param>
		/// <returns>bool false if this URL is not part of the LocHT, and true if it was</returns>
		public bool RemoveURL(string strSelUrl)
		{
			try
			{
				// Wait while another remove is in process
				int waitCounter;
				// Waits at most 10 × 100 ms = 1 s for another remove, then goes on regardless.
				for (waitCounter = 0; m_bAdding && waitCounter < 10; waitCounter++) {
					Thread.Sleep(100);
				}
				m_bAdding = true;

				lock (m_LocHT.SyncRoot)
				{
					IDictionaryEnumerator mEnum = m_LocHT.GetEnumerator();
					while( mEnum.MoveNext() && ((string)mEnum.Value).Equals(strSelUrl) == false);
					// When nothing matched, the enumerator is past its end and reading Value
					// throws; the catch below returns false.
					if (((string)mEnum.Value).Equals(strSelUrl) == true)
					{
						m_LocHT.Remove(mEnum.Key);
						// Keeps the loop bound in Process reaching the highest key.
						m_iRemoved++;
						m_bAdding = false;
						return true;					
					}
				}
				m_bAdding = false;
				return false;
			}
			catch
			{
				m_bAdding = false;
				return false;
			}
		}
		#endregion
	}
}
