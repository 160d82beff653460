using System;
using System.Collections;
using System.IO;
using System.Threading;
using Utilities;

namespace Spider
{
	/// <summary>
	/// Searches a folder, a zip archive or an Office document on this computer
	/// (the Address, StrUrl) on a worker thread, through Utils.BuildMediaList.
	/// </summary>
	public class LocalAutomator : Automator
	{
		public LocalAutomator()
		{
			m_bClosing = false;
			m_iCount = 0;
		}

		#region Functions (local)

		public override void Start()
		{
			StrUrl = m_objMainForm.textUrl.Text;
			// A path that is not an existing folder is handed on as an archive or document.
			Utils.IsFolder = Directory.Exists(StrUrl);
			// The Utils callbacks are set before the thread starts because BuildMediaList calls
			// them from that thread.
			Utils.m_ProcessDelegate = new fProcessDir(ProcessDir);
			Utils.m_ItemExploredDelegate = new fItemExplored(m_objMainForm.SetLastURL);
			Utils.m_Closing = new fClosing(IsClosing);
			Utils.m_Depth = new fDepth(IsTooDeep);
			Utils.m_ProgInit = new fProgInit(m_objMainForm.ProgessInit);
			Utils.m_ProgStep = new fProgStep(m_objMainForm.ProgessStep);
			Utils.m_ProgFinish = new fProgFinish(m_objMainForm.ProgessFinish);
			m_objMainForm.timerUrl.Start();
			Thread thr = new Thread(new ThreadStart(this.Process));
			thr.Start();
		}

		public override void Stop()
		{
			// This only raises the flag, and the worker reads it through IsClosing.
			m_bClosing = true;
		}

		public override void Process()
		{
			try
			{
				Utils.BuildMediaList(StrUrl);
			}
			catch(Exception ex)
			{
				// Any failure ends up in the last-URL line instead of ending the thread unseen.
				m_objMainForm.SetLastURL("Error: " + ex.Message);
			}
			m_objMainForm.timerUrl.Stop();
			// Only a search that ran to its end calls StopStart, and a stopped one skips it.
			if(m_bClosing == false)
				m_objMainForm.StopStart();
		}

		// Adds a list of folders to the URL table
		public override void AddUrls(Hashtable HT, string sUrl)
		{
			IDictionaryEnumerator mEnum = HT.GetEnumerator();
			while(mEnum.MoveNext())
			{
				if(m_LocHT.ContainsValue(mEnum.Value) == false)
					m_LocHT.Add(m_LocHT.Count, mEnum.Value);
			}
		}

		#endregion

		#region Utils callbacks
		// They come from the worker thread: the tree changes on the form's thread (the form's output and progress bar see to their own).

		/// <summary>
		/// A folder where media were found: it goes into the tree and the status list
		/// under its name (the archive's or document's path for an extracted folder), and
		/// its media are copied into the temporary folder of that name.
		/// </summary>
		private void ProcessDir(string sDir)
		{
			// A folder is handled once, and later reports of it return here.
			if(m_LocHT.ContainsValue(sDir))
				return;
			Hashtable HT = new Hashtable();
			HT.Add(0, sDir);
			AddUrls(HT, StrUrl);

			string sName = Utils.GetMappedFileName(sDir);
			// An empty mapped name means sDir is not an extracted folder, so its own path is used.
			if(sName == "")
				sName = sDir;
			if(!m_pImageManager.IsInStatusList(sName))
			{
				m_objMainForm.Invoke(new fProcessDir(m_objMainForm.AddFolderToTree), new object[] {sName});
				m_pImageManager.updateUrlStatus(sName);
			}
			Utils.CopyBinaryFiles(sDir, m_pImageManager.GetDirforUrl(sName), false);
			m_objMainForm.UpdateStatusListStarter();
		}

		private bool IsClosing()
		{
			return m_bClosing;
		}

		private bool IsTooDeep(int iDepth)
		{
			// A depth equal to the limit is still allowed, so with MaxUrlDepth 3 the first depth
			// refused is 4.
			return iDepth > m_SpSettings.MaxUrlDepth;
		}

		#endregion
	}
}
