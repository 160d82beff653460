/*
 * Keeps the crawl's bookkeeping and the files it downloads. Each URL gets a random seven-digit
 * folder under the temp output path, and a static status table, shared by every instance, records
 * when each URL last did work and whether it was told to quit, has finished or is closed. The URL
 * folders are walked recursively to collect media or HTML files, which are validated, counted by
 * media type, mined for keywords and shown in a status ListView or an ImagePanel. The copy methods
 * flatten a URL's folder tree into one target folder. Reset clears every table and removes the
 * temp output folder, and GetDirforUrl later creates new folders under it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;
using Utilities;

namespace Spider
{
	public class ImageManager
	{
		#region Public `structors
		
		/// <summary>
		/// The tables start empty and Abort starts false, and the keywords object is constructed
		/// with the settings' startup path.
		/// </summary>
		public ImageManager(SpiderSettings pSettings)
		{
			m_UrlDirHT = new Hashtable();
			// m_UrlStatusHT is static, so building a second ImageManager replaces the status table
			// that every existing instance reads.
			m_UrlStatusHT = new Hashtable();
			m_MediaFileListHT = new Hashtable();

			m_pSettings = pSettings;
			m_Keywords = new keywords(m_pSettings.StartupPath);
			m_Abort = false;
		}
		#endregion
		#region Public Functions


	
		

		public bool setUrlStatus(String strUrl)
		{
			strUrl = strUrl.TrimEnd(" ".ToCharArray());
		    try
			{
				if (m_UrlStatusHT.ContainsKey(strUrl))
				{
					// ContainsKey has just confirmed the key, so this walk stops on the entry
					// whose key equals the URL, and Value below is that entry's item.
					IDictionaryEnumerator myEnumerator = m_UrlStatusHT.GetEnumerator();
					while (myEnumerator.MoveNext())
						if (((string)myEnumerator.Key).Equals(strUrl))
							break;
					UrlStatusListItem statusItem = (UrlStatusListItem)myEnumerator.Value;
					statusItem.bHasToQuit = true;
					// Writing the item back under its key stores the changed flag in the table.
					m_UrlStatusHT[strUrl] = statusItem;
					return true;
				}
				return false;
			}
			catch
			{
				return false;			
			}
		}

		/// <summary>
		/// Uses the same lookup as setUrlStatus, but sets the finished flag that
		/// IsUrlStatusFinished and GetUrlFinishedAndOpen read.
		/// </summary>
		public bool SetUrlStatusFinished(String strUrl)
		{
			strUrl = strUrl.TrimEnd(" ".ToCharArray());
			try
			{
				if (strUrl == null)
					return false;
				if (m_UrlStatusHT.ContainsKey(strUrl))
				{
					IDictionaryEnumerator myEnumerator = m_UrlStatusHT.GetEnumerator();
					while (myEnumerator.MoveNext())
						if (((string)myEnumerator.Key).Equals(strUrl))
							break;
					UrlStatusListItem statusItem = (UrlStatusListItem)myEnumerator.Value;
					statusItem.bHasFinished = true;
					m_UrlStatusHT[strUrl] = statusItem;
					return true;
				}
				return false;
			}
			catch
			{
				return false;			
			}
		}
		/// <summary>
		/// Returns the finished flag, or false when the URL is untracked or the lookup throws.
		/// </summary>
		public bool IsUrlStatusFinished(String strUrl)
		{
			strUrl = strUrl.TrimEnd(" ".ToCharArray());
			try
			{
				if (m_UrlStatusHT.ContainsKey(strUrl))
				{
					IDictionaryEnumerator myEnumerator = m_UrlStatusHT.GetEnumerator();
					while (myEnumerator.MoveNext())
						if (((string)myEnumerator.Key).Equals(strUrl))
							break;
					UrlStatusListItem statusItem = (UrlStatusListItem)myEnumerator.Value;
					return statusItem.bHasFinished;
				}
				return false;
			}
			catch
			{
				return false;			
			}
		}

		/// <summary>
		/// Sets the closed flag, and GetUrlFinishedAndOpen and GetUrlBeingProcessed then skip the
		/// URL.
		/// </summary>
		public bool SetUrlStatusClosed(String strUrl)
		{
			strUrl = strUrl.TrimEnd(" ".ToCharArray());
			try
			{
				if (m_UrlStatusHT.ContainsKey(strUrl))
				{
					IDictionaryEnumerator myEnumerator = m_UrlStatusHT.GetEnumerator();
					while (myEnumerator.MoveNext())
						if (((string)myEnumerator.Key).Equals(strUrl))
							break;
					UrlStatusListItem statusItem = (UrlStatusListItem)myEnumerator.Value;
					statusItem.bIsClosed = true;
					m_UrlStatusHT[strUrl] = statusItem;
					return true;
				}
				return false;
			}
			catch
			{
				return false;			
			}
		}
		/// <summary>
		/// Returns the closed flag, or false when the URL is untracked or the lookup throws.
		/// </summary>
		public bool IsUrlStatusClosed(String strUrl)
		{
			strUrl = strUrl.TrimEnd(" ".ToCharArray());
			try
			{
				if (m_UrlStatusHT.ContainsKey(strUrl))
				{
					IDictionaryEnumerator myEnumerator = m_UrlStatusHT.GetEnumerator();
					while (myEnumerator.MoveNext())
						if (((string)myEnumerator.Key).Equals(strUrl))
							break;
					UrlStatusListItem statusItem = (UrlStatusListItem)myEnumerator.Value;
					return statusItem.bIsClosed;
				}
				return false;
			}
			catch
			{
				return false;			
			}
		}


		/// <summary>
		/// Scans every entry and keeps the last finished, not-closed URL in the Hashtable's
		/// enumeration order, which is not insertion order. It returns "" when no entry matches.
		/// </summary>
		public String GetUrlFinishedAndOpen()
		{
			String strURL = "";
		    IDictionaryEnumerator myEnumerator = m_UrlStatusHT.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				UrlStatusListItem statusItem = (UrlStatusListItem)myEnumerator.Value;
				if (!statusItem.bIsClosed && statusItem.bHasFinished )
					strURL = statusItem.strUrl;			
			}
			return strURL;


		}
		/// <summary>
		/// Runs the same scan for URLs that are neither finished nor closed, with the same ordering
		/// and the same "" result.
		/// </summary>
		public String GetUrlBeingProcessed()
		{
			String strURL = "";
		    IDictionaryEnumerator myEnumerator = m_UrlStatusHT.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				UrlStatusListItem statusItem = (UrlStatusListItem)myEnumerator.Value;
				if (!statusItem.bIsClosed && !statusItem.bHasFinished )
					strURL = statusItem.strUrl;			
			}
			return strURL;


		}
		/// <summary>
		/// Acts as a heartbeat. It returns true only when the URL is tracked and flagged to quit;
		/// otherwise it refreshes the last-work time in whole seconds (ticks divided by ticks per
		/// second) and returns false. An unknown URL is added with its quit flag cleared, so the
		/// first call registers it.
		/// </summary>
		public bool updateUrlStatus(String strUrl)
		{
			strUrl = strUrl.TrimEnd(" ".ToCharArray());
			UrlStatusListItem statusItem = new UrlStatusListItem();
			try
			{
				if (m_UrlStatusHT.ContainsKey(strUrl))
				{
					
					 statusItem = (UrlStatusListItem)m_UrlStatusHT[strUrl];
					if (!statusItem.bHasToQuit)
					{
						statusItem.lTimeSinceLastWork = DateTime.Now.Ticks /TimeSpan.TicksPerSecond;
						m_UrlStatusHT[strUrl] = statusItem;
						return false;
					}
					return true;
				}
				else
				{	
					statusItem.lTimeSinceLastWork = DateTime.Now.Ticks/ TimeSpan.TicksPerSecond;
					statusItem.bHasToQuit = false;
					statusItem.strUrl = strUrl;
					m_UrlStatusHT.Add(strUrl, statusItem);
					return false;
				}
			}
				catch(Exception e)
			{
				Console.WriteLine(e.Message);
				return false;
			}
		}
		public bool IsInStatusList(String strUrl)
		{
			strUrl = strUrl.TrimEnd(" ".ToCharArray());
			if (strUrl != null)
				try
				{
					if (m_UrlStatusHT.ContainsKey(strUrl))
						return true;
				}
				catch
				{
				}
			return false;
		}

		/// <summary>
		/// A tracked URL counts as processed once at least LNG_DELAYAFTERPROCESSING seconds have
		/// passed since its last updateUrlStatus. Example: last work at second 1000, so second 1049
		/// gives 49 and false, and second 1050 gives true. An untracked URL gives false.
		/// </summary>
		public bool HasBeenProcessed(String strUrl)
		{
			strUrl = strUrl.TrimEnd(" ".ToCharArray());
		    if (IsInStatusList(strUrl))
			{
				IDictionaryEnumerator myEnumerator = m_UrlStatusHT.GetEnumerator();
				while (myEnumerator.MoveNext())
					if (((string)myEnumerator.Key).Equals(strUrl))
						break;
				UrlStatusListItem statusItem = (UrlStatusListItem)myEnumerator.Value;
				long lTimeSinceLastWork =  DateTime.Now.Ticks/TimeSpan.TicksPerSecond - statusItem.lTimeSinceLastWork;
				if (lTimeSinceLastWork >= LNG_DELAYAFTERPROCESSING)
					return true;
				else
					return false;
			}
			return false;
		}

		/// <summary>
		/// Returns the folder name for a URL and creates one on first use. The lock stops two
		/// callers on this instance from giving the same new URL two different folders.
		/// </summary>
		public String GetDirforUrl(String strUrl)
		{
			strUrl = strUrl.TrimEnd(" ".ToCharArray());
			lock (this)
			{
				String strOut = "";
				try
				{
		    			
					if (m_UrlDirHT.ContainsKey(strUrl)||m_UrlDirHT.ContainsKey(strUrl.Substring(0,strUrl.Length-1)))
					{
						try
						{
							// The exact key is tried first; when it is absent the indexer yields
							// null and the shortened key is used instead.
							strOut = (String)m_UrlDirHT[strUrl];		
							
							if (strOut == "" || strOut == null)
								strOut = (String)m_UrlDirHT[strUrl.Substring(0,strUrl.Length-1)];
						}
						catch
						{
							if (strOut == "" || strOut == null)
								strOut = (String)m_UrlDirHT[strUrl.Substring(0,strUrl.Length-1)];
						}

					}
					else
					{

						// New names are random numbers from 1000000 to 9999998, so always seven
						// digits. The loop redraws until the number is not yet assigned to a URL,
						// and the folder is then created under the temp output path.
						int iRand = 0;
						Random randNum = new Random(DateTime.Now.Millisecond);
						do {iRand  = randNum.Next(1000000,9999999);}while (m_UrlDirHT.ContainsValue(iRand.ToString()));
						m_UrlDirHT.Add(strUrl,iRand.ToString());
						CreateDir(m_pSettings.TempOutputPath+"\\"+iRand.ToString(),false);
						strOut = iRand.ToString();

					}
				}
				catch{}
				return strOut;

			}
		}
		/// <summary>
		/// Clears all three tables, including the static status table that other instances share,
		/// and deletes the temp output folder with its contents. It is recreated later because
		/// CreateDirectory also builds missing parent folders.
		/// </summary>
		public void Reset()
		{
			m_UrlDirHT.Clear();
			m_UrlStatusHT.Clear();
			m_MediaFileListHT.Clear();
			m_Abort = false;
			CreateDir(m_pSettings.TempOutputPath,true);
		}
		/// <summary>
		/// With bDelete true an existing folder is removed recursively and nothing is created;
		/// otherwise the folder and any missing parents are created. Errors are only written to the
		/// console.
		/// </summary>
		private void CreateDir(String strDir, bool bDelete)
		{
		    try
			{
				if (Directory.Exists(strDir) && bDelete!=false)
					Directory.Delete(strDir, true);
				else
					Directory.CreateDirectory(strDir);
				
			}
			catch (Exception e)
			{
				Console.WriteLine("\t{0}:\t{1}", e.Message, e.Source);
			}
		}
		
		/// <summary>
		/// Copies a URL's media into TempZipFolder under the temp output path. With ManyDir each
		/// URL gets a subfolder named after its folder number; otherwise all URLs share one flat
		/// folder.
		/// </summary>
		public void CopyBinaryFilesToTemp( String strUrl, SaveMediaType smType)
		{
			
			String strSourceDir = GetDirforUrl(strUrl);
			String sourceDirectory = m_pSettings.TempOutputPath + "\\" + strSourceDir;

			String strTargetDir =  m_pSettings.TempOutputPath + "\\TempZipFolder";

			if (smType == SaveMediaType.ManyDir)
				strTargetDir += "\\" + strSourceDir;
			CreateDir(strTargetDir, false);
			ProcessDirectory(sourceDirectory, strTargetDir);
		}

		/// <summary>
		/// Works like CopyBinaryFilesToTemp but copies into a folder the caller chooses.
		/// </summary>
		public void CopyBinaryFiles( String strUrl, SaveMediaType smType, String strTrgDir)
		{
			String strSourceDir = GetDirforUrl(strUrl);
			String sourceDirectory = m_pSettings.TempOutputPath + "\\" + strSourceDir;
			if (smType == SaveMediaType.ManyDir)
				strTrgDir = strTrgDir + "\\" + strSourceDir;
			CreateDir(strTrgDir, false);
			ProcessDirectory(sourceDirectory, strTrgDir);
		}
	
		/// <summary>
		/// When Abort is set, this aborts the calling thread, but a thread named "Principal" is
		/// never aborted by this call.
		/// </summary>
		public void AbortThread()
		{
			if (m_Abort)
			{
				Thread myThread = Thread.CurrentThread;
				if (!myThread.Name.Equals("Principal"))
					myThread.Abort();
			}
		}
		/// <summary>
		/// Flattens the tree: files from every subfolder go straight into the same target folder,
		/// not into matching subfolders.
		/// </summary>
		private void ProcessDirectory(string sourceDirectory, string targetDirectory )
		{
			
			string[] fileEntries = Directory.GetFiles(sourceDirectory);
			foreach(string fileName in fileEntries)
				ProcessFile(fileName, targetDirectory);
			string[] subdirectoryEntries = Directory.GetDirectories(sourceDirectory);
			foreach(string subdirectory in subdirectoryEntries)
				ProcessDirectory(subdirectory, targetDirectory);
		}

		/// <summary>
		/// Copies a file only when SpiderSettings knows its extension and it is strictly larger
		/// than MinFileSize. When the name is already taken in the target, the containing folder's
		/// name is put in front: "x/img/a.jpg" becomes "imga.jpg". If that name exists too, the
		/// file is skipped.
		/// </summary>
		public void ProcessFile(string path, string targetDirectory)
		{
			FileInfo fiSource = new FileInfo(path);
			FileInfo fiDestination = null;
		    try
			{
				if (SpiderSettings.ExtensionExist(SpiderSettings.GetExtension( path )))
				{
					if (fiSource.Length > m_pSettings.MinFileSize)
					{

						string strTarget = targetDirectory + "\\" + fiSource.Name;
						fiDestination = new FileInfo(strTarget);
						if (!fiDestination.Exists)
						{
							fiSource.CopyTo(strTarget, true);
						}
						else
						{
							String strSourceDir = Path.GetDirectoryName(path);
							String strParentDir = Directory.GetParent(strSourceDir).ToString();
							// Removes the parent path and its separator, leaving the last folder
							// name: "C:\t\img" minus "C:\t" and "\" gives "img".
							strSourceDir = strSourceDir.Substring(strParentDir.Length + 1 , strSourceDir.Length - strParentDir.Length - 1);
							if (!File.Exists(targetDirectory + "\\" + strSourceDir + fiSource.Name))
								fiSource.CopyTo(targetDirectory + "\\" + strSourceDir + fiSource.Name, true); 
						}
					}
				}
			}
				catch (Exception e)
			{
				Console.WriteLine("\t{0}:\t{1}", e.Message, e.Source);
				fiSource = null;
				fiDestination = null;
			}
			finally
			{
				fiSource = null;
				fiDestination = null;
			}
		}
		
		#endregion
		#region Public Properties
		/// <summary>
		/// AbortThread reads this flag, and Reset clears it.
		/// </summary>
		public bool Abort
		{
			get{return m_Abort;}
			set
			{
				m_Abort = value;
			}
		}

		public keywords KeyWords
		{
			get 
			{ 
				return m_Keywords;
				 
			}
		}
		#endregion
		#region External references
		/// <summary>
		/// These callbacks are static and shared by all instances, and ValidateFiles calls each one
		/// only when it is set.
		/// </summary>
		public static fProgInit m_ProgInit;
		public static fProgStep m_ProgStep;
		public static fProgFinish m_ProgFinish;
		#endregion
		#region Private Members
		/// <summary>
		/// When true, ValidateFiles skips both the HTML scan and the progress start.
		/// </summary>
		private bool m_bLocalSearch = true;
		public bool LocalSearch
		{
			get {return m_bLocalSearch;}
			set {m_bLocalSearch = value;}
		}
		/// <summary>
		/// This is a number of seconds, compared in HasBeenProcessed.
		/// </summary>
		public const long LNG_DELAYAFTERPROCESSING = 50;
		/// <summary>
		/// Maps each URL to its seven-digit folder name.
		/// </summary>
		private Hashtable m_UrlDirHT;
		private static Hashtable m_UrlStatusHT;
		/// <summary>
		/// Holds the absolute URIs seen by ExistInMediaFileList as keys with null values.
		/// </summary>
		private Hashtable m_MediaFileListHT;
		private SpiderSettings m_pSettings;
		private keywords m_Keywords;
		private bool m_Abort;
		/// <summary>
		/// Holds the sorted paths last shown by DisplayImages; GetViewedFolder returns it and
		/// DeleteFromViewedFolder shrinks it.
		/// </summary>
		private String[] m_CurrentKeys;
		#endregion

		/// <summary>
		/// Adds a row for the first tracked URL that is not yet listed (matched on item text) and
		/// returns that URL's count of valid files. It adds at most one row per call and returns 0
		/// when every URL is already listed or an error is caught.
		/// </summary>
		public int UpdateStatusList(ListView chkLBStatus)
		{
			lock (this)
			{
				int iValidFiles = 0;
				try
				{
					String[] strUrls = new String[m_UrlStatusHT.Count];
					m_UrlStatusHT.Keys.CopyTo(strUrls, 0);
					for (int iUrl = 0; iUrl < strUrls.Length; iUrl++)
					{
						String strUrl = strUrls[iUrl];
						bool bFound = false;
						for (int iItem = 0; iItem < chkLBStatus.Items.Count; iItem++)
							if (chkLBStatus.Items[iItem].Text.Equals(strUrl))
								bFound = true;
						if (!bFound)
						{
							// Validation runs before the counts, so files it deletes are not
							// counted.
							iValidFiles = ValidateFiles(strUrl);
							ListViewItem item = new ListViewItem(strUrl, 0);
							item.SubItems.Add(FindMediaTypeCount(strUrl, MediaType.Picture).ToString());
							item.SubItems.Add(FindMediaTypeCount(strUrl, MediaType.Video).ToString());
							item.SubItems.Add(FindMediaTypeCount(strUrl, MediaType.Audio).ToString());
							String[] strKeyWords = FindKeyWords(strUrl);
							for (int iKey = 0; iKey < 3; iKey++)
								item.SubItems.Add(strKeyWords[iKey]);
							chkLBStatus.BeginUpdate();
							chkLBStatus.Items.Add(item);
							chkLBStatus.EndUpdate();
							return iValidFiles;
						}
					}
				}
				catch
				{
				}
				return iValidFiles;
			}
		}

		/// <summary>
		/// Joins the text of the HTML files in the URL's folder and passes it to GetKeyWords. The
		/// 100000-character limit is checked before each file, so the last file read can push the
		/// text past it. Unreadable files are skipped, and with no text three empty strings are
		/// returned.
		/// </summary>
		private String[] FindKeyWords(String strUrl)
		{
			int iFile = 0;
			String strText = "";
			String[] strKeyWords = new String[] {"", "", ""};
			Hashtable Html_HT = new Hashtable();
			try
			{
				String strDir = m_pSettings.TempOutputPath + "\\" + GetDirforUrl(strUrl);
				ProcessImageDirectory(strDir, ref Html_HT, true);
				IDictionaryEnumerator myEnumerator = Html_HT.GetEnumerator();
				while (myEnumerator.MoveNext() && iFile < Html_HT.Count && strText.Length < 100000)
				{
					try
					{
						iFile++;
						FileStream fs = File.OpenRead(myEnumerator.Value.ToString());
						StreamReader sr = new StreamReader(fs);
						String strContent;
						if ((strContent = sr.ReadToEnd()) != null)
							strText += strContent;
						sr.Close();
						fs.Close();
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
			if (strText != "")
				strKeyWords = m_Keywords.GetKeyWords(strText);
			return strKeyWords;
		}

		/// <summary>
		/// Counts, recursively, the files of every extension listed for the media type that are at
		/// least MinFileSize bytes.
		/// </summary>
		private int FindMediaTypeCount(String strUrl, MediaType MType)
		{
			int iFileCount = 0;
			String strDir = m_pSettings.TempOutputPath + "\\" + GetDirforUrl(strUrl);
			String[] strExtensions = m_pSettings.GetMediaExtList(MType);
			for (int i = 0; i < strExtensions.Length; i++)
				GetFileCount(strDir, strExtensions[i], ref iFileCount);
			return iFileCount;
		}

		private void GetFileCount(String sDir, String sExt, ref int iFileCount)
		{
			foreach (string fileName in Directory.GetFiles(sDir, "*." + sExt))
			{
				FileInfo fi = new FileInfo(fileName);
				if (fi.Length >= m_pSettings.MinFileSize)
					iFileCount++;
			}
			string[] subdirectoryEntries = Directory.GetDirectories(sDir);
			for (int i = 0; i < subdirectoryEntries.Length; i++)
				GetFileCount(subdirectoryEntries[i], sExt, ref iFileCount);
		}

		/// <summary>
		/// Starts from the number of collected files and, unless LocalSearch is true, reads each
		/// one line by line. A file containing "HTML" in any case, or one that cannot be read, is
		/// deleted and subtracted: 10 files with 2 containing "&lt;html&gt;" give 8. Collecting
		/// also converts and deletes office files through ProcessImageDirectory.
		/// </summary>
		private int ValidateFiles(String strUrl)
		{
			int iValidFiles = 0;
			Hashtable File_HT = new Hashtable();
			int iFile = 0;
			try
			{
				try
				{
					String strDir = m_pSettings.TempOutputPath + "\\" + GetDirforUrl(strUrl);
					ProcessImageDirectory(strDir, ref File_HT, false);
					IDictionaryEnumerator myEnumerator = File_HT.GetEnumerator();
					iValidFiles = File_HT.Count;
					if (m_ProgInit != null && !m_bLocalSearch)
						m_ProgInit(File_HT.Count, "Validating Files...");
					while (myEnumerator.MoveNext() && iFile < File_HT.Count && !m_bLocalSearch)
					{
						iFile++;
						FileStream fs = null;
						StreamReader sr = null;
						bool bInvalid = false;
						try
						{
							try
							{
								fs = File.OpenRead(myEnumerator.Value.ToString());
								sr = new StreamReader(fs);
								Regex regHtml = new Regex("HTML", RegexOptions.IgnoreCase);
								String strLine;
								while ((strLine = sr.ReadLine()) != null)
								{
									if (regHtml.IsMatch(strLine))
									{
										bInvalid = true;
										break;
									}
								}
							}
							catch
							{
								bInvalid = true;
							}
							finally
							{
								if (fs != null)
									fs.Close();
								if (sr != null)
									sr.Close();
							}
							if (bInvalid)
							{
								File.Delete(myEnumerator.Value.ToString());
								iValidFiles--;
							}
						}
						finally
						{
							// ProgStep fires once per file even when the delete throws, and
							// ProgFinish below fires even when ProgInit was not called.
							if (m_ProgStep != null)
								m_ProgStep();
						}
					}
				}
				catch
				{
				}
			}
			finally
			{
				if (m_ProgFinish != null)
					m_ProgFinish();
			}
			return iValidFiles;
		}

		/// <summary>
		/// Collects media files from every listed URL's folder, sorts their full paths, keeps them
		/// as the viewed list and hands them to the panel.
		/// </summary>
		public void DisplayImages(String[] strlistUrl, ImagePanel imgpanel)
		{
			Hashtable Image_HT = new Hashtable();
			ArrayList aFileNames = new ArrayList();
			int i = 0;

			foreach (String strQuery in strlistUrl)
			{
				String strDir = m_pSettings.TempOutputPath + "\\" + GetDirforUrl(strQuery);
				ProcessImageDirectory(strDir,ref Image_HT,false);
			}
			m_CurrentKeys = new String[Image_HT.Count];
			foreach (DictionaryEntry de in Image_HT)
				aFileNames.Add(de.Value.ToString());
			aFileNames.Sort(0, aFileNames.Count, null);
			foreach (String sFilename in aFileNames)
				if (i < aFileNames.Count)
					m_CurrentKeys[i++] = sFilename;

			imgpanel.ShowImages(m_CurrentKeys);
		}
		public String[] GetViewedFolder()
		{
			return m_CurrentKeys;

		}
		/// <summary>
		/// Deletes the file from disk and drops it from the viewed list. If the name is absent,
		/// copying all entries into the shorter array throws; the exception is logged and the list
		/// stays as it was.
		/// </summary>
		public void DeleteFromViewedFolder(String sFilename)
		{
			try
			{
				String[] sNewViewInMemory = new String[m_CurrentKeys.Length-1];
				int j = 0;
				for (int i = 0; i < m_CurrentKeys.Length; i++)
				{
					if(m_CurrentKeys[i].Equals(sFilename))
						File.Delete(sFilename);
					else
					{
						sNewViewInMemory[j] = m_CurrentKeys[i];
						j++;
					}
				}
				m_CurrentKeys = sNewViewInMemory;
			}
				catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
		/// <summary>
		/// Passes an office file to Utils.ProcessOfficeFromWeb and then deletes it; if processing
		/// throws, the file is kept and only the message is logged.
		/// </summary>
		private void ProcessWebDirectory(string sourceDirectory)
		{
			try
			{
				// sourceDirectory = file with_out_office_extension
				Utils.ProcessOfficeFromWeb(sourceDirectory);
				
				File.Delete(sourceDirectory);

			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		/// <summary>
		/// Walks the folder tree. With bText true every file goes to ProcessHtmlFile; otherwise
		/// office files are processed and deleted, and the rest go to ProcessImageFile.
		/// </summary>
		private void ProcessImageDirectory(string sourceDirectory, ref Hashtable Image_HT, bool bText)
		{
			string[] fileEntries = Directory.GetFiles(sourceDirectory);
			foreach(string fileName in fileEntries)
			{
				if (bText)
					ProcessHtmlFile(fileName,ref Image_HT);
				else if (Utils.IsOfficeExtension(SpiderSettings.GetExtension( fileName )))
					ProcessWebDirectory(fileName);
				else 
					ProcessImageFile(fileName, ref Image_HT);
			}

			string[] subdirectoryEntries = Directory.GetDirectories(sourceDirectory);
			foreach(string subdirectory in subdirectoryEntries)
				ProcessImageDirectory(subdirectory, ref Image_HT, bText);
		}
		/// <summary>
		/// Adds files with a known extension that are larger than MinFileSize, keyed by file name
		/// with the full path as the value. A repeated name gets a random seven-digit prefix, such
		/// as "a.jpg" followed by "1234567a.jpg", so same-named files from different folders are
		/// all kept.
		/// </summary>
		public void ProcessImageFile(string path, ref Hashtable Image_HT)
		{
			FileInfo fiSource = new FileInfo(path);
		    try
			{
				if (SpiderSettings.ExtensionExist(SpiderSettings.GetExtension( path )))
				{
					if (fiSource.Length > m_pSettings.MinFileSize)
					{
						if (Image_HT.ContainsKey(fiSource.Name))
						{
							Int32 iRand;
							Random randNum = new Random(DateTime.Now.Millisecond);
							do {iRand  = randNum.Next(1000000,9999999);}while (Image_HT.ContainsKey(iRand.ToString() + fiSource.Name));
							Image_HT.Add(iRand.ToString() + fiSource.Name, fiSource.FullName);
						}
						else
							Image_HT.Add(fiSource.Name, fiSource.FullName);
					}
				}
			}
				catch (Exception e)
			{
				Console.WriteLine("\t{0}:\t{1}", e.Message, e.Source);
				fiSource = null;
			}
			finally
			{
				fiSource = null;
			}
		}
		/// <summary>
		/// Uses the same keying for files the settings accept as HTML, with no size check.
		/// </summary>
		public void ProcessHtmlFile(string path, ref Hashtable Image_HT)
		{
			FileInfo fiSource = new FileInfo(path);
		    try
			{
				if (m_pSettings.HtmlExtensionExist(path))
				{
					if (Image_HT.ContainsKey(fiSource.Name))
					{
						Int32 iRand;
						Random randNum = new Random(DateTime.Now.Millisecond);
						do {iRand  = randNum.Next(1000000,9999999);}while (Image_HT.ContainsKey(iRand.ToString() + fiSource.Name));
						Image_HT.Add(iRand.ToString() + fiSource.Name, fiSource.FullName);
					}
					else
						Image_HT.Add(fiSource.Name, fiSource.FullName);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("\t{0}:\t{1}", e.Message, e.Source);
				fiSource = null;
			}
			finally
			{
				fiSource = null;
			}
		}
		/// <summary>
		/// Returns true only for a URI with a known extension that was already recorded; the first
		/// sighting records it and returns false. Once 10000 URIs are stored, new ones are not
		/// added and keep returning false.
		/// </summary>
		public bool ExistInMediaFileList(Uri uri)
		{
			if (SpiderSettings.ExtensionExist(SpiderSettings.GetExtension(uri.AbsoluteUri)))
			{
				if (!m_MediaFileListHT.Contains(uri.AbsoluteUri))
				{
					if (m_MediaFileListHT.Count < 10000)
						m_MediaFileListHT.Add(uri.AbsoluteUri,null);
					return false;
				}
				return true;
			}
			return false;
		}

		public int GetStatusListCount()
		{
			return m_UrlStatusHT.Keys.Count;
		}

		/// <summary>
		/// Uses the key as given, without the trailing-space trim that the other status methods
		/// apply.
		/// </summary>
		public bool RemoveFromStatus(String strURL)
		{
			if (m_UrlStatusHT.ContainsKey(strURL))
			{
				m_UrlStatusHT.Remove(strURL);
				return true;
			}
			return false;
		}
	}
}
