// Stand-in for Chilkat's Zip component, which no registry serves: the members that All Media
// Extractor calls, doing the real zipping with System.IO.Compression.
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;

namespace Chilkat
{
	public class UnzipPercentDoneEventArgs : EventArgs
	{
	}

	public class WriteZipPercentDoneEventArgs : EventArgs
	{
	}

	public class Zip
	{
		public delegate void UnzipPercentDoneEventHandler(object source, UnzipPercentDoneEventArgs args);
		public delegate void WriteZipPercentDoneEventHandler(object source, WriteZipPercentDoneEventArgs args);
		public event UnzipPercentDoneEventHandler OnUnzipPercentDone;
		public event WriteZipPercentDoneEventHandler OnWriteZipPercentDone;

		private string m_sZipPath = null;		// the archive opened or begun
		private bool m_bExists = false;			// the archive is on the disk already
		private ArrayList m_aAppended = new ArrayList();	// string[2]: entry name, file to add
		private string m_sLastError = "";
		private bool m_bEnableEvents = false;

		public bool EnableEvents
		{
			set {m_bEnableEvents = value;}
		}

		// No unlock code is taken: the component answers false, as an unlicensed one does.
		public bool UnlockComponent(string sCode)
		{
			m_sLastError = "UnlockComponent: no unlock code is accepted.";
			return false;
		}

		public bool OpenZip(string sZipPath)
		{
			sZipPath = LocalPath(sZipPath);
			try
			{
				using(ZipArchive archive = ZipFile.OpenRead(sZipPath))
				{
				}
			}
			catch(Exception ex)
			{
				m_sLastError = "OpenZip: " + ex.Message;
				return false;
			}
			m_sZipPath = sZipPath;
			m_bExists = true;
			m_aAppended.Clear();
			return true;
		}

		public bool NewZip(string sZipPath)
		{
			m_sZipPath = LocalPath(sZipPath);
			m_bExists = false;
			m_aAppended.Clear();
			return true;
		}

		// Extracts every entry, with its folders, under sFolder.
		public bool Extract(string sFolder)
		{
			if(m_sZipPath == null || !m_bExists)
			{
				m_sLastError = "Extract: no zip is open.";
				return false;
			}
			try
			{
				sFolder = LocalPath(sFolder);
				Directory.CreateDirectory(sFolder);
				using(ZipArchive archive = ZipFile.OpenRead(m_sZipPath))
				{
					foreach(ZipArchiveEntry entry in archive.Entries)
					{
						string sTarget = Path.Combine(sFolder, LocalPath(entry.FullName));
						if(entry.Name == "")
							Directory.CreateDirectory(sTarget);
						else
						{
							Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
							entry.ExtractToFile(sTarget, true);
						}
						if(m_bEnableEvents && OnUnzipPercentDone != null)
							OnUnzipPercentDone(this, new UnzipPercentDoneEventArgs());
					}
				}
			}
			catch(Exception ex)
			{
				m_sLastError = "Extract: " + ex.Message;
				return false;
			}
			return true;
		}

		// Adds the files that sPattern ("folder\\*") names, and with bRecurse those of its
		// subfolders, with their paths relative to the folder.
		public bool AppendFiles(string sPattern, bool bRecurse)
		{
			sPattern = LocalPath(sPattern);
			string sFolder = Path.GetDirectoryName(sPattern);
			string sFiles = Path.GetFileName(sPattern);
			if(!Directory.Exists(sFolder))
			{
				m_sLastError = "AppendFiles: folder not found: " + sFolder;
				return false;
			}
			string sRoot = Path.GetFullPath(sFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			SearchOption option = bRecurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
			foreach(string sFile in Directory.GetFiles(sFolder, sFiles, option))
			{
				string sEntry = Path.GetFullPath(sFile).Substring(sRoot.Length).Replace(Path.DirectorySeparatorChar, '/');
				m_aAppended.Add(new string[] {sEntry, sFile});
			}
			return true;
		}

		// Writes the archive with what was appended, then closes it.
		public bool WriteZipAndClose()
		{
			if(m_sZipPath == null)
			{
				m_sLastError = "WriteZipAndClose: no zip is open.";
				return false;
			}
			try
			{
				using(ZipArchive archive = ZipFile.Open(m_sZipPath, m_bExists ? ZipArchiveMode.Update : ZipArchiveMode.Create))
				{
					foreach(string[] aFile in m_aAppended)
					{
						if(m_bExists)
						{
							ZipArchiveEntry old = archive.GetEntry(aFile[0]);
							if(old != null)
								old.Delete();
						}
						archive.CreateEntryFromFile(aFile[1], aFile[0]);
						if(m_bEnableEvents && OnWriteZipPercentDone != null)
							OnWriteZipPercentDone(this, new WriteZipPercentDoneEventArgs());
					}
				}
			}
			catch(Exception ex)
			{
				m_sLastError = "WriteZipAndClose: " + ex.Message;
				return false;
			}
			finally
			{
				m_sZipPath = null;
				m_aAppended.Clear();
			}
			return true;
		}

		public bool SaveLastError(string sFile)
		{
			try
			{
				File.WriteAllText(LocalPath(sFile), m_sLastError);
			}
			catch
			{
				return false;
			}
			return true;
		}

		private static string LocalPath(string sPath)
		{
			return sPath.Replace('\\', Path.DirectorySeparatorChar);
		}
	}
}
