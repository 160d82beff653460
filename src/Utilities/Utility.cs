/*
 * Gathers media files from a folder tree or from a single file, unpacking zip archives and
 * rendering Office documents into folders so that the files inside them are found too. Shared
 * static state carries the switches set by Init or SetValues, the minimum file size, and callback
 * delegates for progress, cancellation and depth limits. BuildMediaList resets the folder map and
 * depth counter, then ProcessImageDirectory and ProcessImageFile recurse. ExtractOfficeFiles feeds
 * each extracted folder back into the directory scan and records in m_OfficeDirMap which source
 * produced it, so GetMappedFileName can trace a folder back. The remaining methods zip folders,
 * copy matching files, tidy URLs and keep day counters in the registry or a file.
 */
using System;
using System.Data;
using System.Web;
using System.Collections;
using Chilkat;
using System.IO;
using System.Text;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Utilities
{
    #region delegates and events
	/// <summary>
	/// An fClosing that returns true stops the current scan, and an fDepth that returns true stops
	/// descent at the depth it is given.
	/// </summary>
	public delegate void fProcessDir(string sPath);
	public delegate void fItemExplored(string sPath);
	public delegate bool fClosing();
	public delegate bool fDepth(int iDepth);
	public delegate void fProgStep();
	public delegate void fProgInit(int MaxValue, string Title);
	public delegate void fProgFinish();
    #endregion
	/// <summary>
	/// Summary description for Utility.
	/// </summary>
	public class Utils
	{
		#region /// <------------------ Constants ------------------>
		/// <summary>
		/// These are the ProgIDs that GetVersionFromReg looks up under HKEY_CLASSES_ROOT to decide
		/// which Office formats to open.
		/// </summary>
		public const string PPTAPP = "PowerPoint.Application";
		public const string XLAPP = "Excel.Application";
		public const string WRDAPP = "Word.Application";
		#endregion
		#region /// <------------------ Private Data ------------------>
		private static Spider.SpiderSettings m_pSettings;
		private static bool m_bFolder;
		public static bool m_bZip;
		public static bool m_bPpt;
		public static bool m_bWrd;
		public static bool m_bXL;
		public static int m_iDur;
		/// <summary>
		/// A file must be strictly larger than this many bytes to be listed or copied.
		/// </summary>
		private static int m_iSize;
		/// <summary>
		/// This is the subfolder of the system temp path that receives archives extracted anywhere
		/// other than beside their source.
		/// </summary>
		public static string TEMPDIR = "mediaTemp";
		#endregion
		#region /// <------------------ Public Data ------------------>
		/// <summary>
		/// Every hook is checked for null before it is called, so any of them may be left
		/// unassigned.
		/// </summary>
		public static fProcessDir m_ProcessDelegate = null;
		public static fItemExplored m_ItemExploredDelegate = null;
		public static fClosing m_Closing = null;
		public static fDepth m_Depth = null;
		public static fProgInit m_ProgInit = null;
		public static fProgStep m_ProgStep = null;
		public static fProgFinish m_ProgFinish = null;
        #endregion
		#region /// <--------------- Public Function Definitions ------------->
		public Utils()
		{
		}
		// init
		public static void Init(Spider.SpiderSettings pSettings)
		{
			// Zip handling is always switched on here. Each Office flag is set true only when its
			// registry version exceeds its threshold, so a CurVer of Word.Application.11 gives 11
			// > 7, and flags that are already true are never cleared.
			m_bZip = true;
			if(GetVersionFromReg(PPTAPP) > 8)	m_bPpt = true;
			if(GetVersionFromReg(XLAPP) > 8)	m_bXL = true;
			if(GetVersionFromReg(WRDAPP) > 7)	m_bWrd = true;				

			// m_pSettings must be set, here or in SetValues, before HTML filtering or
			// CopyBinaryFiles use it.
			m_pSettings = pSettings;
			m_iSize = m_pSettings.MinFileSize;
		}
		// set file size
		public static void SetFileSize(int iSize)
		{
			m_iSize = iSize;
		}

		//*****************************************************
		// param: booleans and ints of true/false and duration
		//*****************************************************
		public static void SetValues(Spider.SpiderSettings pSettings, bool bFolder, bool bZip, bool bPpt, bool bWrd, bool bXL, int iDur, int iSize)
		{
			// Unlike Init, this replaces every switch, so it can also turn Office or zip handling
			// off.
			m_pSettings = pSettings;
			m_bFolder = bFolder;
			m_bZip = bZip;
			m_bPpt = bPpt;
			m_bWrd = bWrd;
			m_bXL = bXL;
			m_iDur = iDur;
			m_iSize = iSize;
		}
		//*****************************************************
		// Summary:	Builds a list of media pieces for a specified
		//			directory or file. The list is returned for usage
		// @param path		the string that holds the file or directory name
		//*****************************************************
		public static string[] BuildMediaList(string sPath)
		{	
			// Keys are unique file names, with a random prefix on repeats, and values are full
			// paths.
			Hashtable htSorter = new Hashtable();
            // A fresh map is made for each build. This is the only place it is created, so
            // ExtractOfficeFiles and GetMappedFileName need a build to have run first.
            m_OfficeDirMap = new Hashtable();
			ArrayList VideoPics = new ArrayList();
			int iCount = 0;
            m_DepthCount = 0;

			string sPathToUse = sPath;

			// process file or directory
			if(m_bFolder)
				ProcessImageDirectory(sPathToUse, ref htSorter, false); //call the recursive folder listing and image chooser
			else
				ProcessImageFile(sPath, ref htSorter);
				
			// build final list
			string[] sList = new string[htSorter.Count];
			// Only the full paths are kept; sorting them groups the results by folder and file
			// name rather than by scan order.
			IDictionaryEnumerator sorterEnumerator = htSorter.GetEnumerator();
			while(sorterEnumerator.MoveNext())
				VideoPics.Add(sorterEnumerator.Value.ToString());

			// sort array list
			VideoPics.Sort();

			IEnumerator myEnum = VideoPics.GetEnumerator();
			while(myEnum.MoveNext() && iCount < VideoPics.Count)
				sList[iCount++] = myEnum.Current.ToString();

            if (m_ProgStep != null)
                m_ProgStep();
            // This closes any Office instances that extraction started during the scan.
            OfficeUtils.Office.CloseAllInstances();

			return sList;
		}
		#region /// Web Methods
        // process office file
        public static void ProcessOfficeFromWeb(string sourceDirectory)
        {
            // Unlike the scan, this extracts a zip beside itself, and other Office files render
            // into the same kind of sibling folder, so C:\in\deck.ppt goes into C:\in\deck.
            if (Spider.SpiderSettings.GetExtension(sourceDirectory).ToLower().Equals("zip")
                && m_bZip)
            {
                if (m_ItemExploredDelegate != null)
                    m_ItemExploredDelegate("Extracting: " + sourceDirectory);
                ExtractZipFiles(sourceDirectory, true);
            }
            else
            {

                // GetOffice gives null for extensions it does not handle, and then nothing is
                // extracted.
                OfficeUtils.Office pOffice = OfficeUtils.Office.GetOffice(Spider.SpiderSettings.GetExtension(sourceDirectory).ToLower());
                if (pOffice != null)
                {
                    if (m_ItemExploredDelegate != null)
                        m_ItemExploredDelegate("Extracting: " + sourceDirectory);
                    string sTarget = Path.GetDirectoryName(sourceDirectory) + "\\" + Path.GetFileNameWithoutExtension(sourceDirectory);
                    // Errors from folder creation are ignored, which leaves ProcessDocument to
                    // deal with the target.
                    try
                    {
                        if (!System.IO.Directory.Exists(sTarget))
                        {
                            System.IO.Directory.CreateDirectory(sTarget);
                        }
                    }
                    catch
                    {
                    }
                    pOffice.ProcessDocument(sourceDirectory, true);                    
                }

            }
            OfficeUtils.Office.CloseAllInstances();     
        }
		#endregion
		// iterate over a path
		public static void ProcessImageDirectory(string sourceDirectory, ref Hashtable Image_HT, bool bText)
		{
			// Files are handled before subfolders, and the cancellation check comes before each
			// file; returning early leaves m_DepthCount untouched for this level.
			bool ret = false;
			string[] fileEntries = Directory.GetFiles(sourceDirectory);
			foreach(string fileName in fileEntries)
			{				
				if(m_ProgStep != null)
					m_ProgStep();

				// check for quit
				if(m_Closing != null)
					if(m_Closing())
						return;

				if(m_ItemExploredDelegate != null)
					m_ItemExploredDelegate(fileName);
				// With bText set, files are filtered by the settings' HTML extensions instead of
				// media extensions, and the size check and archive extraction are skipped.
				if(bText)
					ProcessHtmlFile(fileName, ref Image_HT);
				else
				{
					if(ProcessImageFile(fileName, ref Image_HT))
					{
						// m_ProcessDelegate receives this directory once for each matching file in
						// it.
						if(!ret)
                            if (m_ProcessDelegate != null)
							    m_ProcessDelegate(sourceDirectory);
					}
				}
			}
			// The depth counter rises once for a folder that has subfolders. If m_Depth says that
			// depth is too deep, the rise is undone and no subfolder is visited; otherwise it is
			// undone after them. For example, a root with subfolders makes the count 1, and an
			// m_Depth(1) that returns true limits the scan to the root's own files.
			string[] subdirEntries = Directory.GetDirectories(sourceDirectory);
			if(subdirEntries.Length > 0)
                m_DepthCount++;
            if (m_Depth != null && m_Depth(m_DepthCount))
            {
                m_DepthCount--;
            }
            else
            {
                foreach (string subdir in subdirEntries)
                {
                    if (m_ItemExploredDelegate != null)
                        m_ItemExploredDelegate(subdir);
                    ProcessImageDirectory(subdir, ref Image_HT, bText);
                }
                if (subdirEntries.Length > 0)
                    m_DepthCount--;
            }

		}
		// parse image files
		public static bool ProcessImageFile(string path, ref Hashtable Image_HT)
		{
			// Returns true only for a file whose extension is listed and whose size exceeds
			// m_iSize. Any other file goes to ExtractOfficeFiles while any container switch is on,
			// and that method decides by extension itself.
			bool ret = false;
			FileInfo fileInfo = new FileInfo(path);
			try
			{
				//2nd check -- there is an active possibility that they cancel spidering while working here
				if(m_Closing != null)
					if(m_Closing())
						return ret;

				if(Spider.SpiderSettings.ExtensionExist(Spider.SpiderSettings.GetExtension(path))) //extension specified in XML file found
				{
					if(fileInfo.Length > m_iSize) //file size comparison
					{
						if(m_ItemExploredDelegate != null)
							m_ItemExploredDelegate("File: " + fileInfo.Name);
						ret = true;
						//add the mapping
						if(Image_HT.ContainsKey(fileInfo.Name))
						{
							// A repeated name gets a random seven-digit prefix, drawn again until
							// unused, so a second a.jpg might be stored as 4821937a.jpg.
							Random random = new Random(DateTime.Now.Millisecond);
							int iRand;
							do {iRand = random.Next(1000000, 9999999);} while(Image_HT.ContainsKey(iRand.ToString()+fileInfo.Name));
							Image_HT.Add(iRand.ToString()+fileInfo.Name, fileInfo.FullName); //fill media list with fullpath-name pairs;
						}
						else
							Image_HT.Add(fileInfo.Name, fileInfo.FullName); //fill media list with fullpath-name pairs;
					}
				}
				else if(m_bZip || m_bPpt || m_bWrd || m_bXL)
				{
					ExtractOfficeFiles(path, ref Image_HT);
				}
			}
			catch(Exception ex)
			{
				// Errors such as a missing file or a failed extraction are only logged, so one bad
				// file does not stop the scan.
				Console.WriteLine("\t{0}:\t{1}", ex.Message, ex.Source);
				fileInfo = null;
			}
			finally
			{
				fileInfo = null;
			}
			return ret;
		}
		#region /// Office Start
		// Office extension check
		public static bool IsOfficeExtension(string sExt)
		{
			// Matches the bare extension against the enabled groups, ignoring case; a null
			// extension throws inside the try and gives false.
			try
			{
				sExt = sExt.ToLower();
				if(m_bZip && sExt.Equals("zip")) return true;
				if(m_bPpt && sExt.Equals("ppt")) return true;
				if(m_bPpt && sExt.Equals("pps")) return true;
				if(m_bPpt && sExt.Equals("pot")) return true;
				if(m_bWrd && sExt.Equals("doc")) return true;
				if(m_bWrd && sExt.Equals("dot")) return true;
				if(m_bXL && sExt.Equals("xls")) return true;
				if(m_bXL && sExt.Equals("xlt")) return true;
			}
			catch{}
			return false;
		}
		private static void OnUnzipPercentDone(Object source,
			Chilkat.UnzipPercentDoneEventArgs args)
		{
			// Each percent-done event advances the bar by one step, against the range of 50 set
			// when extraction starts.
			if(m_ProgStep != null)
				m_ProgStep();
		}
		//*****************************************
		// Summary:	Extract a zip file into the directory
		//	ARGS:	sPath -- the path to the zip file
		//			bCurrentDir -- flag indicates whether to
		//				place extracted files in current directory
		//*****************************************
		private static string[] ExtractZipFiles(string sPath, bool bCurrentDir)
		{
			string[] pDirectories = new string[]{""};
			if(m_ProgInit != null)
				m_ProgInit(50, "Extracting...");
			Chilkat.Zip zip = new Chilkat.Zip();
			zip.UnlockComponent("CHILKAT_UNLOCK_CODE");
			// request events
			zip.EnableEvents = true;
			zip.OnUnzipPercentDone += new Chilkat.Zip.UnzipPercentDoneEventHandler(OnUnzipPercentDone);
			zip.OpenZip(sPath);
            

			string sRandTemp = "";
			Random random = new Random(DateTime.Now.Millisecond);
			int iTemp = random.Next(1000000, 9999999);
			// Beside the archive, C:\in\set.zip extracts into C:\in\set. Otherwise it goes into a
			// fresh random seven-digit folder under the temp path, drawn again until no such
			// folder exists.
			if(bCurrentDir)
			{
				sRandTemp = System.IO.Path.GetDirectoryName(sPath) + "\\" + System.IO.Path.GetFileNameWithoutExtension(sPath);
			}
			else
			{
				// set target
				sRandTemp = System.IO.Path.GetTempPath() + TEMPDIR + "\\" + iTemp.ToString();
				while(Directory.Exists(sRandTemp))
					sRandTemp = System.IO.Path.GetTempPath() + TEMPDIR + "\\" + random.Next(1000000, 9999999).ToString();
			}
            
            if (!zip.Extract(sRandTemp))
            {
                // A failed extraction is recorded in errors.xml, relative to the working
                // directory, and the method carries on.
                zip.SaveLastError("errors.xml");
            }
			if(m_ProgFinish != null)
				m_ProgFinish();

			// Returns the extraction root when it holds files, and otherwise its top-level
			// folders. An archive that contains only a folder pics yields just ...\pics, and one
			// holding neither yields an empty array.
			if(Directory.GetFiles(sRandTemp).Length > 0)
				pDirectories[0] = sRandTemp;
			else
				pDirectories = Directory.GetDirectories(sRandTemp);

            return pDirectories;
		}		
		#region /// Write Zip func
		private static void OnWriteZipPercentDone(Object source,
			Chilkat.WriteZipPercentDoneEventArgs args)
		{
			if(m_ProgStep != null)
				m_ProgStep();
		}
		// create zip file
		public static void CreateZipFile(string sDirToZip, string sZipFileName)
		{
            Chilkat.Zip pChilkat = new Chilkat.Zip();
            pChilkat.UnlockComponent("CHILKAT_UNLOCK_CODE");
            pChilkat.EnableEvents = true;
            pChilkat.OnWriteZipPercentDone += new Chilkat.Zip.WriteZipPercentDoneEventHandler(OnWriteZipPercentDone);
            // Adds to an existing archive when one opens, and otherwise starts a new one.
            if (!pChilkat.OpenZip(sZipFileName))
                pChilkat.NewZip(sZipFileName);
            if (m_ProgInit != null)
                m_ProgInit(100, "Compressing...");
            // On either failure the error goes to errors.xml and the method returns before
            // m_ProgFinish, so the finish callback is not made.
            if (!pChilkat.AppendFiles(sDirToZip + "\\*", true))
            {
                pChilkat.SaveLastError("errors.xml");
                return;
            }
            if (!pChilkat.WriteZipAndClose())
            {
                pChilkat.SaveLastError("errors.xml");
                return;
            }
            pChilkat.WriteZipAndClose();
            if (m_ProgFinish != null)
                m_ProgFinish();
        }
		#endregion

		// Extract the office files for processing
        private static Hashtable m_OfficeDirMap;
        private static int m_DepthCount;
		private static void ExtractOfficeFiles(string sPath, ref Hashtable Image_HT)
		{
			// check for quit
			if(m_Closing != null)
				if(m_Closing())
					return;

            // Each source is extracted at most once per build, keyed by its path.
            if (!m_OfficeDirMap.ContainsKey(sPath))
            {
                if (Spider.SpiderSettings.GetExtension(sPath).ToLower().Equals("zip")
                    && m_bZip) //unzip file
                {
                    if (m_ItemExploredDelegate != null)
                    {
                        m_ItemExploredDelegate("Extracting: " + sPath);
                        // The wait cursor is shown only when an explored callback is set, and it
                        // is restored after each folder under the same condition.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    }
                    string[] sExtractedDirectories = ExtractZipFiles(sPath, false);
                    for (int i = 0; i < sExtractedDirectories.Length; ++i)
                    {
                        // Several top-level folders are keyed by the archive path plus the folder
                        // name, such as C:\in\set.zip\a and C:\in\set.zip\b; a single folder is
                        // keyed by the archive path alone.
                        if (sExtractedDirectories.Length > 1)
                        {
                            string sTemp = sExtractedDirectories[i];
                            string sParent = Directory.GetParent(sTemp).ToString();
                            sTemp = sTemp.Substring(sParent.Length + 1, sTemp.Length - sParent.Length - 1);
                            m_OfficeDirMap.Add(sPath + "\\" + sTemp, sExtractedDirectories[i]);
                        }
                        else
                            m_OfficeDirMap.Add(sPath, sExtractedDirectories[i]);
                        //check for inner zip
                        if (m_DepthCount > 0)
                            m_DepthCount--;
                        // The depth counter was lowered by one, if positive, before this scan, so
                        // the extracted contents are not charged the level of the folder that held
                        // the archive. Archives nested inside come back through this method.
                        ProcessImageDirectory(sExtractedDirectories[i], ref Image_HT, false);
                        if (m_ItemExploredDelegate != null)
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                    }
                }
				else
				{
					OfficeUtils.Office pOffice = OfficeUtils.Office.GetOffice(Spider.SpiderSettings.GetExtension(sPath).ToLower());
					if(pOffice != null) //office file
					{
						if(m_ItemExploredDelegate != null)
						{
							m_ItemExploredDelegate("Extracting: " + sPath);
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						}
						// Office files render to a new target folder rather than beside the
						// source, and the document path is mapped to it.
						string sDirectory = pOffice.ProcessDocument(sPath, false);
						m_OfficeDirMap.Add(sPath, sDirectory);
						if (m_DepthCount > 0)
							m_DepthCount--;
						ProcessImageDirectory(sDirectory, ref Image_HT, false);
						if(m_ItemExploredDelegate != null)
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
					}
				}
            }
		}
        /// <summary>
        /// Traces a folder back to its source. A mapped folder equal to sDir returns its key, and a
        /// mapped folder that is a string prefix of sDir returns that key, resolved recursively. If
        /// set.zip went to X and X\doc.ppt rendered to Y, then a folder under Y matches key
        /// X\doc.ppt. That key's lookup finds X under C:\in\set.zip, and that one's lookup finds
        /// nothing, so the result is C:\in\set.zip\doc.ppt. The first match in Hashtable order
        /// wins, and no match gives an empty string.
        /// </summary>
        public static string GetMappedFileName(string sDir)
        {
            string[] sOfficeFiles = new String[m_OfficeDirMap.Count];
            m_OfficeDirMap.Keys.CopyTo(sOfficeFiles, 0);
            for (int j = 0; j < sOfficeFiles.Length; ++j)
            {
                string sTemp = m_OfficeDirMap[sOfficeFiles[j]].ToString();
                if (m_OfficeDirMap[sOfficeFiles[j]].Equals(sDir))
                    return sOfficeFiles[j];
                if (sTemp.Length < sDir.Length
                            && sDir.Substring(0, sTemp.Length).Equals(sTemp))
                {
                    string RetString = GetMappedFileName(sOfficeFiles[j]);
                    if (RetString == "")
                        return sOfficeFiles[j];
                    return RetString + "\\" + Path.GetFileName(sOfficeFiles[j]);
                }
            }
            return "";
        }
		#endregion
		// iterate over an html path from web
		public static void ProcessHtmlFile(string path, ref Hashtable Image_HT)
		{
			// Adds any file whose extension the settings list as HTML. Repeated names get the same
			// random prefix as media files, but there is no size check.
			FileInfo fileInfo = new FileInfo(path);
			try
			{
				if(m_pSettings.HtmlExtensionExist(path))
				{
					if(Image_HT.ContainsKey(fileInfo.Name))
					{
						Random random = new Random(DateTime.Now.Millisecond);
						int iRand;
						do {iRand = random.Next(1000000, 9999999);} while(Image_HT.ContainsKey(iRand.ToString()+fileInfo.Name));
						Image_HT.Add(iRand.ToString()+fileInfo.Name, fileInfo.FullName); //fill media list with fullpath-name pairs;
					}
					else
						Image_HT.Add(fileInfo.Name, fileInfo.FullName); //fill media list with fullpath-name pairs;
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine("\t{0}:\t{1}", ex.Message, ex.Source);
				fileInfo = null;
			}
			finally
			{
				fileInfo = null;
			}
		}

		#region /// Extension methods
		// determine office version from the registry
		public static int GetVersionFromReg(string sAppName)
		{
			// Reads the default value of HKEY_CLASSES_ROOT\<ProgID>\CurVer and parses the text
			// after its last dot; a missing key, a missing dot or a non-number gives 0.
			RegistryKey pKey0 = null;
			RegistryKey pKey1;
			string[] aKeys = new string []{""};
			//get microsoft office from registry
			try
			{
				pKey1 = Registry.ClassesRoot.OpenSubKey(sAppName);
				aKeys = pKey1.GetSubKeyNames();
				if (aKeys.Length > 0)
				{
					int i = 0;
					// The linear search stops on the last name, so the name is checked again after
					// the loop.
					while (i < aKeys.Length-1 && aKeys[i] != "CurVer") {i++;}
					if(aKeys[i] != "CurVer")
						return 0;
					pKey0 = pKey1.OpenSubKey("CurVer");
				}
				else
					return 0;

				if(pKey0.GetValue("") == null)
					return 0;
				//compare office version to user version
				string sVer = (string)pKey0.GetValue("");
				string sTemp = sVer;
				int iIndex = sTemp.Length;
				// Walks back to the last dot: for Word.Application.11, iIndex ends at 16, is
				// raised to 17, and the substring 11 parses to 11.
				while(!sTemp.Substring(sTemp.Length-1,1).Equals(".") && iIndex > 0)
					sTemp = sVer.Substring(0,iIndex--);
				if(iIndex > 0)
				{
					iIndex += 1;
					try
					{
						sTemp = sVer.Substring(iIndex, sVer.Length - iIndex);
						return Int32.Parse(sTemp);
					}
					catch
					{
						return 0;
					}
				}
			}
			catch
			{
			}
			return 0;
		}
		#endregion

		#region /// Get/Set Attributes
		//*****************************************************
		//	Getters and Setters
		//		Folder
		//*****************************************************
		public static bool IsFolder
		{
			// Chooses between a recursive folder scan and a single-file check in BuildMediaList.
			get{return m_bFolder;}
			set{m_bFolder = value;}
		}
		#endregion

		#region /// Copy image files
		//*****************************************************
		// Summary:  Gets the allowable file extensions from image or
		//           office file and makes a copy in
		//           the temporary output directory.
		// Param: 	sTargetDir -- specifies a directory target
		//*****************************************************
		public static void CopyBinaryFiles(string sSourceDir, string sTargetDir, bool bOffice)
		{
			// Copies media files above m_iSize into TempOutputPath\sTargetDir, which must already
			// exist. On a name clash the copy takes the source's parent folder name as a prefix,
			// so ...\pics\a.jpg becomes picsa.jpg and overwrites any file of that name.
			string[] fileEntries = Directory.GetFiles(sSourceDir); //full directory of all file names
			string sTargetTemp = m_pSettings.TempOutputPath+ "\\" + sTargetDir;
			// The bar is sized by all files in the folder but steps only for those with allowed
			// extensions, even when they are too small. Each recursive call starts and finishes
			// its own run.
			if(m_ProgInit != null)
				m_ProgInit(fileEntries.Length, "Copying...");
			foreach(string fileName in fileEntries)
			{
				FileInfo fileInfo = new FileInfo(fileName);
				try
				{
					//check allowable extensions
					if(Spider.SpiderSettings.ExtensionExist(Spider.SpiderSettings.GetExtension(fileName)))
					{
						if(fileInfo.Length > m_iSize)
						{
							// check if file aready exists
							if(File.Exists(sTargetTemp + "\\" + fileInfo.Name))
							{
								string sTemp = Path.GetDirectoryName(fileName);
								string sParent = Directory.GetParent(sTemp).ToString();
								sTemp = sTemp.Substring(sParent.Length + 1, sTemp.Length - sParent.Length - 1);
                                if (!Directory.Exists(sTargetTemp + "\\" + sTemp + fileInfo.Name))
                                {
                                    fileInfo.CopyTo(sTargetTemp + "\\" + sTemp + fileInfo.Name, true);
                                }
							}
							else
								fileInfo.CopyTo(sTargetTemp + "\\" + fileInfo.Name, true);
						}
						if(m_ProgStep != null)
							m_ProgStep();
					}
				}
				catch{}
			}
			// Subfolders are copied into the same flat target only when bOffice is set.
			if(bOffice)
			{
				string[] subdirEntries = Directory.GetDirectories(sSourceDir);
				foreach(string subdir in subdirEntries)
					CopyBinaryFiles(subdir, sTargetDir, bOffice);
			}
			if(m_ProgFinish != null)
				m_ProgFinish();
		}
		#endregion

		#region /// FixUrl Method
		public static string FixUrl(string strUrl)
		{
			string str = strUrl;
			if (str.Length >= 4)
			{
				switch(str.Substring(str.Length - 4, 4).ToLower())
				{
					case ".com":
						str = str + "/";
						break;
					case ".net":
						str = str + "/";
						break;
					case ".org":
						str = str + "/";
						break;
					case ".gov":
						str = str + "/";
						break;
				}

				switch(str.Substring(0, 4).ToLower())
				{
					case "www.":
						str = "http://" + str;
						break;
				}
			}
			return str;
		}
		#endregion
		//*****************************************************
		// Summary: Determine registry key
		//			Search the registry classes for the
		//			specified key and report whether it exists
        public static bool FindKey(string sGuid)
		{
			// Opens HKEY_LOCAL_MACHINE\SOFTWARE for writing, finds Classes, then reports whether a
			// subkey named exactly sGuid exists. Any error, such as missing rights, is logged and
			// gives false.
			RegistryKey pKey0 = null;
			Microsoft.Win32.RegistryKey pKey1;
			string[] aKeys = new string []{""};
			try
			{
				pKey1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
				aKeys = pKey1.GetSubKeyNames();
				if (aKeys.Length > 0)
				{
					int i = 0;
					while (i < aKeys.Length-1 && aKeys[i] != "Classes") {i++;};
					if(aKeys[i] != "Classes")
						return false;
					pKey0 = pKey1.OpenSubKey("Classes", true);
				}
				aKeys = pKey0.GetSubKeyNames();
				if (aKeys.Length > 0)
				{
					int i = 0;
					while (i < aKeys.Length-1 && aKeys[i] != sGuid) {i++;};
					if(aKeys[i] != sGuid)
						return false;
					return true;
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			return false;
		}
		//*****************************************************
		// Summary: Determine duration
		//	NOTE: Duration counted from the first date registered.
		//			Call on component initialization.
		public static int UpdateKey(string sGuid)
		{
			// Keeps start|last day numbers in the default value of
			// HKEY_LOCAL_MACHINE\SOFTWARE\Classes\<sGuid>, creating the key if needed. A day
			// number is DayOfYear plus Year*365.
			RegistryKey pKey0 = null;
			Microsoft.Win32.RegistryKey pKey1;
			string[] aKeys = new string []{""};
			try
			{
				pKey1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE", true);
				aKeys = pKey1.GetSubKeyNames();
				if (aKeys.Length > 0)
				{
					int i = 0;
					while (i < aKeys.Length-1 && aKeys[i] != "Classes") {i++;};
					if(aKeys[i] != "Classes")
						return 0;
					else
						pKey0 = pKey1.OpenSubKey("Classes", true);
				}
				aKeys = pKey0.GetSubKeyNames();
				if (aKeys.Length > 0)
				{
					int i = 0;
					while (i < aKeys.Length-1 && aKeys[i] != sGuid) {i++;};
					if(aKeys[i] != sGuid)
						pKey0 = pKey0.CreateSubKey(sGuid);
					else
						pKey0 = pKey0.OpenSubKey(sGuid, true);
				}

				// With no value yet, ToString throws, and the catch stores today as both start and
				// last and returns 0.
				try
				{
					object pObj = pKey0.GetValue(null);
					string sVal = pObj.ToString();
				}
				catch
				{
					int iStart = DateTime.Now.DayOfYear + DateTime.Now.Year*365;
					pKey0.SetValue(null, iStart.ToString() + "|" + iStart.ToString());
					return 0;
				}
				object pObj0 = pKey0.GetValue(null);
				if(pObj0 != null)
				{
					string sDurs = pObj0.ToString();
					string[] sSplit = sDurs.Split("|".ToCharArray(), 2);
					int iStart = Int32.Parse(sSplit[0]);
					int iEnd = Int32.Parse(sSplit[1]);
					int iNow = DateTime.Now.DayOfYear + DateTime.Now.Year*365;
					// With 1000|1010 stored, a day of 1015 returns 15 and stores 1000|1015, while
					// a day of 1005 returns 31 and leaves the value unchanged.
					int iDur = iNow - iStart;
					// check current time with end date, if > end date --> alert
					if(iNow < iEnd) // hypothetically, is the system date tampered
						return 31; // trigger alarm
					else
						pKey0.SetValue(null, iStart.ToString() + "|" + iNow.ToString());
					return iDur;
				} // end if
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				return 0;
			}
			return 0;
		}
		//*****************************************************
		// Summary: Determine duration
		//	NOTE: Duration counted from the first date registered.
		//			Call on component initialization.
		public static int UpdateFileKey(string sGuid, string sFile)
		{
			// Keeps the same start|last day numbers as UpdateKey, but reads them from the first
			// line of the text file sFile. A missing file or an empty first line is reset to
			// today|today and returns 0, and any error also returns 0.
			System.IO.FileStream pFile = null;
			string sContent = "";
			try
			{
				if(!File.Exists(sFile))
				{
					pFile = File.Create(sFile);
					int iStart = DateTime.Now.DayOfYear + DateTime.Now.Year*365;
					byte[] sTest = (new UTF8Encoding(true)).GetBytes(iStart.ToString() + "|" + iStart.ToString());
					pFile.Write(sTest, 0, sTest.Length);
					pFile.Close();
					return 0;
				}
				else
				{
					pFile = File.OpenRead(sFile);
					StreamReader sr = new StreamReader(pFile);
					string text = sr.ReadLine();
					if(text != null)
					{
						sContent = text;
						sr.Close();
						pFile.Close();
						string[] sSplit = sContent.Split("|".ToCharArray(), 2);
						int iStart = Int32.Parse(sSplit[0]);
						int iEnd = Int32.Parse(sSplit[1]);
						int iNow = DateTime.Now.DayOfYear + DateTime.Now.Year*365;
						int iDur = iNow - iStart;
						// check current time with end date, if > end date --> alert
						if(iNow < iEnd) // hypothetically, is the system date tampered
							return 31; // trigger alarm
						else
						{
							// open in write mode
							pFile = File.OpenWrite(sFile); 
							byte[] sTest = (new UTF8Encoding(true)).GetBytes(iStart.ToString() + "|" + iNow.ToString());
							pFile.Write(sTest, 0, sTest.Length);
							pFile.Close();
						}
						return iDur;
					} // end if
					else
					{
						sr.Close();
						pFile.Close();
						// open in write mode
						pFile = File.OpenWrite(sFile); 
						int iStart = DateTime.Now.DayOfYear + DateTime.Now.Year*365;
						byte[] sTest = (new UTF8Encoding(true)).GetBytes(iStart.ToString() + "|" + iStart.ToString());
						pFile.Write(sTest, 0, sTest.Length);
						pFile.Close();
						return 0;
					}
				}
					
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				return 0;
			}
		}
		#endregion
	}
}
