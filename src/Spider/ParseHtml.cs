/*
 * Crawls one site from the automator's start URL. Process fetches a page, saves its visible text
 * under the site's output folder, and lets GetFiles download linked documents and images whose
 * extensions are allowed. It then gathers same-host page links to recurse into and passes other
 * links to the shared SpiderHT. A visited table and a running item count stop repeat visits and
 * cap the work at the per-site maximum, while the static Quit flag and the image manager's status
 * check can end the crawl early. convertFilename maps each URL to a local path, and
 * IsInsideOutputPath rejects any path that would resolve outside the output folder.
 */
using System;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;
using System.Threading;
using System.Web;
using Utilities;

namespace Spider
{
	public class HtmlParser : IDisposable
	{
		/// <summary>
		/// Used when a URL's last segment names a directory, so "/docs/" is saved as
		/// "docs\index.html".
		/// </summary>
		public const string IndexFile = "index.html";

		/// <summary>
		/// These static callbacks are shared by every parser and are called only from the download
		/// loops, and only when m_ProgStepDown is set.
		/// </summary>
		public static Utilities.fProgStep    m_ProgStep = null;
		public static fProgStepDown          m_ProgStepDown = null;

		#region variable declaration
		private WebAutomator m_Auto = null;
		private MainForm    m_SpiForm = null;

		private SpiderSettings m_SpiderSettings = null;
		private ImageManager m_pImageManager = null;
		private SiteCredentencial m_SiteCred;
		private string m_sOutputPath = null;
		public string URL;
		private string sTitle, sBody;
		/// <summary>
		/// Case-insensitive through letter alternation; it matches a whole img tag up to its first
		/// '&gt;', and the src is then read from that text with rSrcAttr.
		/// </summary>
		private static Regex rImg = new Regex(@"<(i|I)(m|M)(g|G)[^>]*>" );  
		private static Regex rSrcAttr = new Regex( "(s|S)(r|R)(c|C)=\"(?<imgUrl>[^\"]+)\"");
		/// <summary>
		/// Captures only double-quoted href values of anchor tags into the destUrl group.
		/// </summary>
		private static Regex rAHref = new Regex(@"<(a|A)[^>]*(h|H)(r|R)(e|E)(f|F)=""(?<destUrl>[^""]+)""[^>]*>");
		/// <summary>
		/// Static, so setting Quit stops every parser at its next check.
		/// </summary>
		private static bool m_quit = false;
		ArrayList aBinaryList, aExternalList;

		private SpiderHT m_SpiderHT = null;
		private Uri m_uri;
		/// <summary>
		/// Visited set: Process stores page URLs as strings, while GetFiles stores downloaded files
		/// as Uri objects.
		/// </summary>
		private Hashtable m_already;
		/// <summary>
		/// Hand-off values for DownloadDocumentThrd, which reads them and then clears them.
		/// </summary>
		string m_simgUrl = "";
		string m_spathToSave = "";

		/// <summary>
		/// Changed only by DownloadDocumentThrd, which adds one before a download and subtracts one
		/// when it ends.
		/// </summary>
		public static int iThreadCount = 0;
		/// <summary>
		/// Counts pages, saved texts and downloaded files, and is compared against
		/// MaxItemProcessedPerSite.
		/// </summary>
		private int m_urlCount = 0;
		#endregion

		/// <summary>
		/// Class constructor
		/// </summary>
		public HtmlParser( WebAutomator objAuto)
		{
			m_Auto     = objAuto;
			m_SpiForm = m_Auto.OutForm;
			// Credentials are looked up for the start URL; if the user name or the password is
			// empty, requests are sent without credentials.
			m_SiteCred= m_SpiForm.GetCredentials(m_Auto.StrUrl);
			URL= m_Auto.StrUrl;
			m_uri = new Uri(m_Auto.StrUrl); 
			m_pImageManager = m_Auto.ImageMan;
			// Built from the temp output path plus a directory that the image manager derives from
			// the start URL; every file saved by this parser must resolve inside it.
			m_sOutputPath = m_Auto.Settings.TempOutputPath + "\\" + m_Auto.ImageMan.GetDirforUrl(m_Auto.StrUrl);
			m_SpiderSettings = m_Auto.Settings;
			aExternalList = new ArrayList();
			aBinaryList = new ArrayList();
			m_SpiderHT = m_Auto.GetSpiderHT();
			m_already = new Hashtable();
		}

		/// <summary>
		/// Start the process
		/// </summary>
		public void Load()
		{
			// Process recurses synchronously, so by the time it returns the whole site has been
			// walked.
			Process(URL);
			WaitDone();
			m_pImageManager.SetUrlStatusFinished(m_uri.AbsoluteUri);
		}

		public static bool Quit 
		{ 
			get
			{
				return m_quit;
			}
			set
			{
				m_quit = value;
			}
		}

		#region recursive process method
		/// <summary>
		/// Recursive method to process the urls
		/// </summary>
		/// <param name="sURL"> Url to be parsed </param>
		public void Process(string sURL)
		{
			try
			{
				// Hashtable.Add throws for a URL that is already present, and the outer catch logs
				// it, so a repeat visit does nothing.
				m_already.Add(sURL, null);
				// The count rises before the limit check, so with a maximum of 10 the tenth page
				// is counted and then returns without being fetched.
				m_SpiForm.SetProcessedCount("" + ++m_urlCount, m_uri.ToString());
				// A true result from updateUrlStatus ends processing in the same way as Quit.
				if (Quit || m_pImageManager.updateUrlStatus(m_uri.ToString()) || m_urlCount >= m_SpiderSettings.MaxItemProcessedPerSite)
					return;
				ArrayList alist = new ArrayList();

				WebRequest request = WebRequest.Create(sURL);
				if (m_SiteCred.sPWD != "" && m_SiteCred.sUsrName != "")
					request.Credentials = new NetworkCredential(m_SiteCred.sUsrName, m_SiteCred.sPWD);

				// The page is downloaded here for its text and links, and again inside GetFiles
				// for the file scan.
				WebResponse response = request.GetResponse();
				StreamReader reader = new StreamReader(response.GetResponseStream());
				string sHTMLContent = reader.ReadToEnd();
				reader.Close();
				
				// save file from te web
				try  
				{ 
					// Save failures are swallowed so that file and link extraction still run.
					Uri websiteUrl = new Uri(sURL); 
					SaveTextFile (sHTMLContent, websiteUrl); 
				}
				catch {}
				GetFiles(sURL);
				if (Quit || m_pImageManager.updateUrlStatus(m_uri.ToString()) || m_urlCount >= m_SpiderSettings.MaxItemProcessedPerSite)
					return;

				// The same HTML is scanned twice: mode 0 collects same-host page links into alist
				// for recursion, and mode 1 sends every link to StoreHttpAdress.
				fetchLinks(sHTMLContent, sURL, 0, alist);
				fetchLinks(sHTMLContent, sURL, 1, aExternalList);

				if (Quit || m_pImageManager.updateUrlStatus(m_uri.ToString()) || m_urlCount >= m_SpiderSettings.MaxItemProcessedPerSite)
					return;

				// Depth-first walk: each child page is fully processed before the next sibling is
				// visited.
				IEnumerator enuURL = alist.GetEnumerator();
				while (enuURL.MoveNext() && !Quit)
				{
					string sSubURL= enuURL.Current.ToString();
					try 
					{
						// Used only as a validity test; a malformed URL throws and is skipped.
						new Uri(sSubURL);
						if ( !m_already.ContainsKey(sSubURL) )
							Process(sSubURL);
					}
					catch {}
				}
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
		#endregion

		/// <summary>
		/// Scans the page line by line, so a tag that spans a line break is not matched.
		/// </summary>
		private void GetFiles(string sURL)
		{
			HttpWebRequest request = (HttpWebRequest) WebRequest.Create(sURL);
			if (m_SiteCred.sPWD != "" && m_SiteCred.sUsrName != "")
				request.Credentials = new NetworkCredential(m_SiteCred.sUsrName, m_SiteCred.sPWD);
			HttpWebResponse response = null;
			// Any error other than a bad URI ends the scan silently, and the response is still
			// closed in finally.
			try
			{
				response = (HttpWebResponse) request.GetResponse();
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						foreach (Match lMatch in rAHref.Matches(line)) 
						{ 
							// Uses > where Process uses >=, so this scan can go one item past the
							// limit that Process enforces.
							if (Quit || m_pImageManager.updateUrlStatus(m_uri.ToString()) || m_urlCount > m_SpiderSettings.MaxItemProcessedPerSite)
								return;
							string destUrl = rAHref.Match(lMatch.Value).Result("${destUrl}");
							if (destUrl != null) 
							{ 
								// Office extensions qualify even when they are not in the
								// configured extension list; both checks use the lower-cased URL.
								if (Utils.IsOfficeExtension(SpiderSettings.GetExtension(destUrl.ToLower())) || SpiderSettings.ExtensionExist(SpiderSettings.GetExtension(destUrl.ToLower())))
								{
									try 
									{ 
										Uri uri1 = new Uri(sURL);
										Uri uri2 = new Uri(uri1, destUrl, false); 
										if (!m_already.ContainsKey(uri2))
										{
											m_already.Add(uri2, null);
											m_SpiForm.SetLastURL(uri2.ToString());
											// Passes the folder part of the mapped local path;
											// DownloadDocument appends the URL's last segment to
											// it.
											DownloadDocumentThreader(uri2.ToString(), Path.GetDirectoryName(convertFilename(uri2)));
											m_pImageManager.updateUrlStatus(m_uri.ToString());
											m_SpiForm.SetProcessedCount("" + ++m_urlCount, m_uri.ToString());
										}
									}
									catch (UriFormatException) 
									{ 
										Console.WriteLine("Invalid URI:" + destUrl); 
									} 
								} 
							} 
						}
						if (rImg.IsMatch(line))
						{
							foreach (Match lMatch in rImg.Matches(line)) 
							{ 
								if (Quit || m_pImageManager.updateUrlStatus(m_uri.ToString()) || m_urlCount > m_SpiderSettings.MaxItemProcessedPerSite)
									return;
								if (rSrcAttr.IsMatch(lMatch.Value))
								{
									string imgUrl = rSrcAttr.Match(lMatch.Value).Result("${imgUrl}");
									try 
									{ 
										Uri uri1 = new Uri(sURL);
										Uri uri2 = new Uri(uri1, imgUrl, false); 
										// Here the URI is built before the extension test, so a
										// malformed src is logged even if its extension would not
										// qualify.
										if (SpiderSettings.ExtensionExist(SpiderSettings.GetExtension(imgUrl.ToLower())) && !m_already.ContainsKey(uri2))
										{
											m_already.Add(uri2, null);
											m_SpiForm.SetLastURL(uri2.ToString());
											DownloadDocumentThreader(uri2.ToString(), Path.GetDirectoryName(convertFilename(uri2)));
											m_pImageManager.updateUrlStatus(m_uri.ToString());
											m_SpiForm.SetProcessedCount("" + ++m_urlCount, m_uri.ToString());
										}
									}
									catch (UriFormatException) 
									{ 
										Console.WriteLine("Invalid URI:" + imgUrl); 
									} 
								}
							}
						}
					}
				}
			}
			catch
			{
			}
			finally
			{ 
				if (response != null) 
					response.Close(); 
			}
		}

		private string processURL(string sInput, string sURL)
		{
			try
			{
				Uri uri1 = new Uri(sURL);
				Uri uri2 = new Uri(uri1, sInput, false);
				sURL = uri2.ToString();
				return sURL;
			}
			catch
			{
				sURL = ("http://" + (Convert.ToString(sURL.Split('/').GetValue(2))));
				if (sInput.IndexOf("http://") < 0)
				{
					if (!sInput.StartsWith("/") && !sURL.EndsWith("/"))
					{
						return (sURL + "/" + sInput);
					}
					else if (sInput.StartsWith("/") && sURL.EndsWith("/"))
					{
						return (sURL.Substring(0,(sURL.Length - 1)) + sInput);
					}
					else
					{
						return (sURL + sInput);
					}
				}
				else
				{
					return sInput;
				}
			}
}

		/// <summary>
		/// iTypeOfLink selects the mode; the pattern accepts quoted or unquoted href values in any
		/// case.
		/// </summary>
		private void fetchLinks(string sHTMLContent, string sURL, int iTypeOfLink, ArrayList aMatch)
		{
			Match lMatch = Regex.Match(sHTMLContent, @"href\s*=\s*(?:""(?<1>[^""]*)""|(?<1>\S+))", RegexOptions.IgnoreCase);
			while (lMatch.Success && !Quit)
			{
				string sNewURL = processURL(lMatch.Groups[1].ToString(), sURL);
				if (Quit || m_pImageManager.updateUrlStatus(m_uri.ToString()) || m_urlCount >= m_SpiderSettings.MaxItemProcessedPerSite)
					return;
				switch (iTypeOfLink)
				{
					case 0:
						// The host test is a substring match anywhere in the URL; checkFormat also
						// requires a page extension, and duplicates are not added to the list.
						if ((sNewURL.IndexOf(m_uri.Host) >= 0) && checkFormat(sNewURL) && !aMatch.Contains(sNewURL))
						{
							aMatch.Add(sNewURL);
							m_SpiForm.SetLastURL("Found: " + sNewURL);
						}
						break;

					case 1:
						StoreHttpAdress(sNewURL);
						break;
				}

			lMatch = lMatch.NextMatch();
			}
		}

		/// <summary>
		/// method to find an http address
		/// </summary>
		public void StoreHttpAdress ( string str_uri )
		{
			try
			{
				int index=str_uri.LastIndexOf("http");
				string sStrToBeChecked=str_uri.Substring(index,str_uri.Length-index);

				string sExt=SpiderSettings.GetExtension(sStrToBeChecked);
				
				// Only links with no allowed file extension are considered as new sites.
				if (sExt=="" || !SpiderSettings.ExtensionExist(sExt) )
				{
					Console.WriteLine("Http :"  +str_uri.Substring(index,str_uri.Length-index));
					try
					{
						// Links that mention this site's host are ignored; the rest are queued in
						// the shared SpiderHT.
						int okIndex=sStrToBeChecked.LastIndexOf(m_uri.Host);
						if (okIndex<0)
						{
							m_SpiderHT.AddUrl(sStrToBeChecked, false);
							m_SpiForm.SetLastURL("Found: " + sStrToBeChecked);
						}
					}
					catch{}
				}
			}
			catch{}
		}

		private bool checkFormat(string sURL)
		{	
			string[] sPageType  = new string[]{".html",".php",".asp",".aspx",".htm",".jsp",".shtml",".php3",".aspx",".pl",".cfm"};
			sURL=Convert.ToString(sURL.Split('?').GetValue(0));

			foreach (string sExt in sPageType)
			{
				if (sURL.Substring(sURL.Length - sExt.Length, sExt.Length).ToLower() == sExt)
					return true;
			}
			return false;
		}

		private void SaveTextFile(string buffer,Uri sUri) 
		{ 
			StreamWriter writer = null; 
			// This early return skips the count, but once the try block is entered the finally
			// block increments it even when nothing is written.
			if (Quit || m_pImageManager.updateUrlStatus(m_uri.ToString()) || m_urlCount > m_SpiderSettings.MaxItemProcessedPerSite)
				return;
		
			try 
			{ 
				// check that the output path has been set
				if (m_sOutputPath == null)
					return;
				// A path with no extension gets ".htm" added before the containment check.
				String pathToSave = convertFilename(sUri);
				// check for an acceptable filetype
				if (SpiderSettings.GetExtension(pathToSave) == null)
					pathToSave += ".htm";
				if (!IsInsideOutputPath(pathToSave))
					return;
				// Existing files are never overwritten, so the first saved copy is kept.
				if( File.Exists(pathToSave) == false) 
				{
					writer = new StreamWriter(pathToSave);
					// Only the extracted plain text is written, not the raw HTML.
					buffer=fetchText(buffer);
					writer.Write(buffer);
				}
			} 
			catch (Exception e) 
			{ 
				Console.WriteLine("\t{0}:\t{1}", e.Message, e.Source); 
			} 
			finally 
			{ 
				if (writer != null ) 
					writer.Close(); 
				m_SpiForm.SetProcessedCount("" + ++m_urlCount, m_uri.ToString());
			} 
		} 
		
		// convert the name into a host directory and page or directory
		private string convertFilename(Uri uri) 
		{ 
			// For /a/b?x=1 the query is cut to "/a/b". Since there is no dot after the last '/',
			// it becomes "/a/b/index.html", the folders a and b are created, and the result is
			// out\a\b\index.html. For "/p.html" the result is out\p.html.
			string path = m_sOutputPath; 
			try 
			{ 
				if (path[path.Length-1] != '\\') 
					path += "\\"; 
				string queryString = uri.PathAndQuery; 
				int posq = queryString.IndexOf("?"); 
				if (posq != -1) 
					queryString = queryString.Substring(0,posq); 
				int pos = queryString.LastIndexOf('/'); 
				int posdot = queryString.LastIndexOf('.'); 
				// pos > posdot means the last segment contains no dot, so it is treated as a
				// directory.
				if (queryString[queryString.Length - 1] != '/' && pos > posdot) 
					queryString += "/" + IndexFile; 
				pos = queryString.LastIndexOf('/'); 
				string afterLastDir = ""; 
				if (pos != -1) 
				{ 
					afterLastDir = queryString.Substring(1+pos); 
					queryString = queryString.Substring(0,1+pos); 
					if (afterLastDir.Equals("")) 
						afterLastDir = IndexFile; 
				} 

				int pos1 = 1; 
				int pos2;
				do 
				{ 
					pos2 = queryString.IndexOf('/', pos1); 
					if (pos2 != -1) 
					{
						string dirName = queryString.Substring(pos1, pos2-pos1);
						path += dirName; 
						path += "\\"; 
						// Each level is checked before it is created, so a ".." segment cannot
						// create folders outside the output folder.
						if (!IsInsideOutputPath(path))
							throw new ArgumentException("Invalid path: " + uri.ToString());
						Directory.CreateDirectory(path);
						pos1 = pos2+1;
					}
				} while (pos2 != -1); 
				path += afterLastDir; 
				if (!IsInsideOutputPath(path))
					throw new ArgumentException("Invalid path: " + uri.ToString());
			} 
			catch (Exception e) 
			{ 
				Console.WriteLine("\t{0}:\t{1}", e.Message, e.Source); 
				// On any error, including a path that escapes the folder, callers receive the
				// output folder itself.
				path = m_sOutputPath;
			} 
			return path; 
		}

		private bool IsInsideOutputPath(string path)
		{
			try
			{
				// The trailing separator stops a sibling such as "out2" from passing as inside
				// "out"; the comparison ignores case, as Windows paths do.
				string basePath = Path.GetFullPath(m_sOutputPath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
				return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Runs the download on the calling thread.
		/// </summary>
		private void DownloadDocumentThreader ( string imgUrl, string pathToSave )
		{
			DownloadDocument(imgUrl, pathToSave);
		}

		/// <summary>
		/// Reads and clears the hand-off fields, does nothing if either one is empty, and otherwise
		/// downloads like DownloadDocument while keeping iThreadCount up to date.
		/// </summary>
		private void DownloadDocumentThrd()
		{
			string imgUrl = m_simgUrl;
			string pathToSave = m_spathToSave;
			m_simgUrl = "";
			m_spathToSave = "";

			if (imgUrl == "" || pathToSave == "")
				return;

			// saveTo keeps its leading '/', so joining it to the folder forms a file path; a URL
			// with no '/' is used whole.
			string saveTo = imgUrl.LastIndexOf("/") < 0 ? imgUrl : imgUrl.Substring(imgUrl.LastIndexOf("/"));
			if (!IsInsideOutputPath(pathToSave + saveTo))
				return;
			iThreadCount++;
			HttpWebResponse response = null;
			HttpWebRequest request = (HttpWebRequest) WebRequest.Create(imgUrl);
			request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; DVD Owner; .NET CLR 1.0.3705)";
			request.Referer = m_uri.ToString();
			if (m_SiteCred.sPWD != "" && m_SiteCred.sUsrName != "")
				request.Credentials = new NetworkCredential(m_SiteCred.sUsrName, m_SiteCred.sPWD);
			try
			{
				response = (HttpWebResponse) request.GetResponse();
				Stream streamImage=response.GetResponseStream();
				using ( FileStream fsi = new FileStream( pathToSave + saveTo, FileMode.Create ) )
				{
					byte[] cbuffer=new byte[1024];
					int read;
					int iBuffersRead = 0;
					while ( ( read = streamImage.Read(cbuffer,0,cbuffer.Length) ) != 0)
					{
						fsi.Write(cbuffer,0,read);
						
						// Progress fires first on the 22nd 1 KB buffer and then on every 21st
						// buffer; the stop check runs only at these points.
						if (m_ProgStepDown != null && iBuffersRead > 20)
						{
							iBuffersRead = 0;
							// update the progress bar
							if (m_ProgStep != null)
								m_ProgStep();
							// update the file name and check if the stop button is pressed
							m_ProgStepDown(m_uri.ToString());
							// On cancellation the partial file is deleted so that no incomplete
							// download is left behind.
							if (Quit || m_pImageManager.updateUrlStatus(m_uri.ToString()))
							{
								response.Close(); 
								fsi.Close();
								try							
								{
									File.Delete(pathToSave + saveTo);
								}catch{}
								iThreadCount--;
								return;
							}
						}
						iBuffersRead++;
					}
				}
			}
			catch (WebException ){}
			finally 
			{ 
				if (response != null) 
					response.Close();
				iThreadCount--;
			} 
		}

		private void DownloadDocument(string imgUrl, string pathToSave)
		{
			// Same file-name rule as DownloadDocumentThrd. Writes the response to the folder plus
			// the URL's last segment, and stops and deletes the file if cancelled.
			string saveTo = imgUrl.LastIndexOf("/") < 0 ? imgUrl : imgUrl.Substring(imgUrl.LastIndexOf("/"));
			if (!IsInsideOutputPath(pathToSave + saveTo))
				return;
			HttpWebResponse response = null;
			HttpWebRequest request = (HttpWebRequest) WebRequest.Create(imgUrl);
			request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; DVD Owner; .NET CLR 1.0.3705)";
			request.Referer = m_uri.ToString();
			if (m_SiteCred.sPWD != "" && m_SiteCred.sUsrName != "")
				request.Credentials = new NetworkCredential(m_SiteCred.sUsrName, m_SiteCred.sPWD);
			try
			{
				// Only WebException is caught here; other errors reach GetFiles' catch, which ends
				// that page's scan.
				response = (HttpWebResponse) request.GetResponse();
				Stream streamImage=response.GetResponseStream();
				// FileMode.Create overwrites an existing file, unlike SaveTextFile.
				using ( FileStream fsi = new FileStream( pathToSave + saveTo, FileMode.Create ) )
				{
					byte[] cbuffer=new byte[1024];
					int read;
					int iBuffersRead = 0;
					while ( ( read = streamImage.Read(cbuffer,0,cbuffer.Length) ) != 0)
					{
						fsi.Write(cbuffer,0,read);
						
						if (m_ProgStepDown != null && iBuffersRead > 20)
						{
							iBuffersRead = 0;
							// update the progress bar
							if (m_ProgStep != null)
								m_ProgStep();
							// update the file name and check if the stop button is pressed
							m_ProgStepDown(m_uri.ToString());
							if (Quit || m_pImageManager.updateUrlStatus(m_uri.ToString()))
							{
								response.Close(); 
								fsi.Close();
								try							
								{
									File.Delete(pathToSave + saveTo);
								}catch{}
								return;
							}
						}
						iBuffersRead++;
					}
				}
			}
			catch (WebException ){}
			finally 
			{ 
				if (response != null) 
					response.Close(); 
			} 
		}

		/// <summary>
		/// Dispose method.
		/// </summary>
		public void Dispose()
		{
		}

		#region fetching text methods
		/// <summary>
		/// Take the text from the html document by using regular expressions
		/// and call the related subroutine
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private string fetchText(string s)
		{
			// Keeps only the first body element and removes its scripts and tags. Some entities
			// become spaces, and whitespace runs collapse to a single space. Input with no body
			// element yields an empty string.
			s = Convert.ToString(Regex.Match(s, "<body.+?</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase));
			s = Regex.Replace(s, "<script[^>]*?>.*?</script>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"<[^>]*>", "");
			s = Regex.Replace(s, @"&(copy|#169);|&(quot|#34);|&(amp|#38);|&(lt|#60);&(gt|#62);|&(nbsp|#160);|&(iexcl|#161);|&(cent|#162);|&(pound|#163);|&middot;", " ");
			s = s.Replace("\t", " ");
			s = Regex.Replace(s, @"([\r\n])+", " ");
			s = Regex.Replace(s, @"\s\s+", " ");
			return s.Trim();
}
		#endregion

		#region Wait_Done_Methods
		/// <summary>
		/// Wait to complete the process.
		/// </summary>
		public void WaitDone()
		{
			// Returns as soon as no other thread holds the lock on this instance.
			Monitor.Enter(this);
			Monitor.Exit(this);
}
		#endregion
}
}
