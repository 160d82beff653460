/*
 * Holds crawler settings and a table of recognized media extensions, and keeps both under the
 * current user's Software registry key. The constructor sets defaults and can overwrite them from
 * the registry through SaveGetSettings. It then builds the built-in extension table and calls
 * SaveGetMediaSettings(false), which replaces the table with stored entries if any exist, or else
 * writes the table out. The table is a static Hashtable replaced by every constructor, so static
 * lookups such as ExtensionExist and GetTypeOfMedia read the one built by the last instance. Other
 * helpers fill a CheckedListBox from the table and read it back, and static methods register shell
 * context-menu commands and a browser toolbar button.
 */
using System;
using System.Collections;
using System.IO;
using Registry=Microsoft.Win32.Registry;
using RegistryKey=Microsoft.Win32.RegistryKey;

namespace Spider
{
	public class SpiderSettings:IDisposable
	{
		/// <summary>
		/// Subkey name created or opened under the current user's Software key; both the
		/// application key and the Media key sit beneath it.
		/// </summary>
		public const string STR_COMPANYNAME="PriraDor";
		public const string STR_APPNAME="MediaExtractor";
		/// <summary>
		/// Folder name appended to the system temp path to form the default temporary output path.
		/// </summary>
		public const string STR_OUTPUTPATH="~MediaExDown";
		/// <summary>
		/// Fallback destination, used when the Pictures folder lookup returns null or an empty
		/// string.
		/// </summary>
		public const string STR_IMAGEPATH="c:\\image";

		/// <summary>
		/// Registry value names under the application key; SaveGetSettings passes each to one
		/// SetGetRegValue call.
		/// </summary>
		public const string STR_REGIMAGEPATH="ImagePath";
		public const string STR_REGUSERKEY="UserKey";
		public const string STR_REGOUTPUTPATH="OutputPath";
		public const string STR_REGTHREADCOUNT="ThreadCount";
		public const string STR_REGINTERVAL="Interval";
		public const string STR_REGFILESIZE="FileSize";
		public const string STR_REGMAXURLNUMBER="MaxUrlNumber";
		public const string STR_REGMAXSITENUMBER="MaxSiteNumber";
		public const string STR_REGMAXURLDEPTH="MaxUrlDepth";
		public const string STR_REGPROXYPORT="ProxyPort";
		public const string STR_REGAUTOCLOSE="AutoClose";
		public const string STR_REGAUTOSTART="AutoStart";
		public const string STR_REGAUTOSAVE="AutoSave";
		public const string STR_REGWAITTIMEOUT="WaitTimeOut";
		public const string STR_REGTRANSFER="Transfer";
		/// <summary>
		/// Default proxy port kept as text; the constructor converts it with Convert.ToInt32.
		/// </summary>
		public const string STR_PROXYPORT="80";
		public const string STR_PROXYSERVER="";
		public const string STR_REGPROXYSERVER="ProxyServer";

		/// <summary>
		/// Built-in extensions are lowercase, which matches the lowercased input in ExtensionExist
		/// and GetTypeOfMedia.
		/// </summary>
		public const string STR_EXTMPG="mpg";
		public const string STR_EXTMPG2="mpeg";
		public const string STR_EXTMPGDESC="MPEG Video";

		public const string STR_EXTAVI="avi";
		public const string STR_EXTAVIDESC="AVI Video";

		public const string STR_EXTGIF="gif";
		public const string STR_EXTGIFDESC="GIF Picture";

		public const string STR_EXTJPG="jpg";
		public const string STR_EXTJPG2="jpeg";
		public const string STR_EXTJPGDESC="JPEG Picture";

		public const string STR_EXTBMP="bmp";
		public const string STR_EXTBMPDESC="Bitmap Picture";
		
		public const string STR_EXTWMF="wmf";
		public const string STR_EXTWMFDESC="Windows Metafile";

		public const string STR_EXTMP3="mp3";
		public const string STR_EXTMP3DESC="Compressed Audio";

		public const string STR_EXTWAV="wav";
		public const string STR_EXTWAVDESC="Wave Audio";

		public const string STR_EXTWMA="wma";
		public const string STR_EXTWMADESC="Windows Media Audio";

		public const string STR_EXTWMV="wmv";
		public const string STR_EXTWMVDESC="Windows Media Video";

		/// <summary>
		/// Subkey under the company key that stores the extension table, with one value per
		/// extension.
		/// </summary>
		public const string STR_MEDIAKEY="Media";
		public const string STR_VIDEOPREFIX="Video";
		public const string STR_AUDIOPREFIX="Audio";
		public const string STR_PICTUREPREFIX="Picture";
		public const string STR_OTHERPREFIX="Other";
		/// <summary>
		/// Delimiters of the stored media format: the value name is Type/ext and the data is
		/// Description|status. For example Video/avi holds "AVI Video|" followed by the integer
		/// value of its MediaStatus.
		/// </summary>
		public const string STR_DELIMSLASH="/";
		public const string STR_DELIMPIPE="|";
		/// <summary>
		/// The four type prefixes that GetMediaTypeString and GetMediaType map to and from
		/// MediaType.
		/// </summary>
		public static string[] STRARRAY_PREFIX = new string[]{STR_AUDIOPREFIX,STR_PICTUREPREFIX,STR_OTHERPREFIX,STR_VIDEOPREFIX};

		/// <summary>
		/// Limits kept as ints but persisted as strings through the int overload of SetGetRegValue;
		/// m_iDownLoads is stored under the Transfer value name.
		/// </summary>
		int m_iDownLoads;
		int m_iThreadCount;
		int m_iInterval;
		int m_iFileSize;
		int m_iMaxUrlNumber;
		int m_iMaxSiteNumber;
		int m_iMaxUrlDepth;
		int m_iProxyPort;
		string m_sProxyServer;
		string m_strOutputPath;
		string m_strImagePath;
		string m_strRegUserKey;
		/// <summary>
		/// Static extension table keyed by extension text, with MediaData values whose MediaExt
		/// equals the key in every Add shown here.
		/// </summary>
		static Hashtable m_FotmatHT;

		/// <summary>
		/// Flags kept as 0 or 1 so they persist as numbers; the bool properties return true only
		/// for 1.
		/// </summary>
		int m_AutoClose;
		int m_AutoStart;
		int m_AutoSave;
		int m_WaitTimeOut;
		string m_StartupPath;
		public static bool bWaitUntilTimeOut=false;
		/// <summary>
		/// Read by the constructor to choose smaller thread, depth and URL limits.
		/// </summary>
		public static bool bDemoVersion=false;
 
		/// <summary>
		/// Empties and drops the shared static table, so members that use it need a newly
		/// constructed instance afterwards.
		/// </summary>
		public void Dispose()
		{
			m_FotmatHT.Clear();
			m_FotmatHT=null;
		}

		/// <summary>
		/// Collects the extensions of entries that match MType and are Active. The result is empty
		/// when nothing matches, and its order follows Hashtable enumeration, not insertion.
		/// </summary>
		public string[] GetMediaExtList(MediaType MType)
		{
			string[]extensionList=null;
			Hashtable temp=new Hashtable();
			IDictionaryEnumerator enumerator=m_FotmatHT.GetEnumerator();

			while(enumerator.MoveNext())
			{
				if(((MediaData) enumerator.Value).MType==MType)
					if(((MediaData)enumerator.Value).MStatus==MediaStatus.Active)
						temp.Add(((MediaData)enumerator.Value).MediaExt,null);
			}

			extensionList=new string[temp.Keys.Count];
			temp.Keys.CopyTo(extensionList,0);
			return extensionList;
		}

		/// <summary>
		/// Same as GetMediaExtList but across every type, keeping only Active entries.
		/// </summary>
		public string[] GetActiveMediaExtList()
		{
			string[]extensionList=null;
			Hashtable temp=new Hashtable();
			IDictionaryEnumerator enumerator=m_FotmatHT.GetEnumerator();

			while(enumerator.MoveNext())
			{
				if(((MediaData)enumerator.Value).MStatus==MediaStatus.Active)
					temp.Add(((MediaData)enumerator.Value).MediaExt,null);
			}

			extensionList=new string[temp.Keys.Count];
			temp.Keys.CopyTo(extensionList,0);
			return extensionList;
		}

		/// <summary>
		/// bMediaExtractor decides whether saved general settings replace the defaults; the
		/// extension table is built and synced with the registry in both cases.
		/// </summary>
		public SpiderSettings(bool bMediaExtractor)
		{
			//init settings. . .
			string sTempPath=Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

			if(sTempPath!=null && sTempPath!="")
				m_strImagePath=sTempPath;
			else
				m_strImagePath=STR_IMAGEPATH;

			// GetTempPath ends with a directory separator, so the folder name is appended
			// directly.
			m_strOutputPath=System.IO.Path.GetTempPath()+STR_OUTPUTPATH;
			m_iInterval=50000;
			m_iFileSize=20000;
			m_iProxyPort=Convert.ToInt32(STR_PROXYPORT);
			m_sProxyServer=STR_PROXYSERVER;
			m_strRegUserKey="None";
			m_AutoClose=0;
			m_AutoStart=0;
			m_AutoSave=0;
			m_WaitTimeOut=0;
			m_iDownLoads=20;

			// The static flag must be set before construction to take effect, since limits are
			// fixed here.
			if(!bDemoVersion)
			{
				m_iThreadCount=20;
				m_iMaxUrlDepth=3;
				m_iMaxUrlNumber=100;
				m_iMaxSiteNumber=200;
			}
			else
			{
				m_iThreadCount=5;
				m_iMaxUrlDepth=1;
				m_iMaxUrlNumber=50;
				m_iMaxSiteNumber=10;
			}

			//init file formats supported

			m_FotmatHT=new Hashtable();

			// Runs after the defaults are set, so any value missing from the registry is written
			// with its default and any stored value overwrites its field.
			if(bMediaExtractor)
			{
				SaveGetSettings(false);
			}

			// Built-in entries, each keyed by its own extension; Hashtable.Add throws on a
			// duplicate key, so each extension may appear only once.
			MediaData mpg=new MediaData();

			mpg.MType=MediaType.Video;
			mpg.MStatus=MediaStatus.Active;
			mpg.MediaDesc=STR_EXTMPGDESC;
			mpg.MediaExt=STR_EXTMPG;
			m_FotmatHT.Add(STR_EXTMPG,mpg);

			MediaData avi=new MediaData();
			avi.MType=MediaType.Video;
			avi.MStatus=MediaStatus.Active;
			avi.MediaDesc=STR_EXTAVIDESC;
			avi.MediaExt=STR_EXTAVI;
			m_FotmatHT.Add(STR_EXTAVI,avi);
		
			MediaData gif=new MediaData();
			gif.MType=MediaType.Picture;
			gif.MStatus=MediaStatus.Active;
			gif.MediaDesc=STR_EXTGIFDESC;
			gif.MediaExt=STR_EXTGIF;
			m_FotmatHT.Add(STR_EXTGIF,gif);
	
			MediaData jpg=new MediaData();
			jpg.MType=MediaType.Picture;
			jpg.MStatus=MediaStatus.Active;
			jpg.MediaDesc=STR_EXTJPGDESC;
			jpg.MediaExt=STR_EXTJPG;
			m_FotmatHT.Add(STR_EXTJPG,jpg);

			// mpeg and jpeg reuse the mpg and jpg descriptions but are separate keys, so their
			// status can differ.
			MediaData mpg2=new MediaData();
			mpg2.MType=MediaType.Video;
			mpg2.MStatus=MediaStatus.Active;
			mpg2.MediaDesc=STR_EXTMPGDESC;
			mpg2.MediaExt=STR_EXTMPG2;
			m_FotmatHT.Add(STR_EXTMPG2,mpg2);

			MediaData jpg2=new MediaData();
			jpg2.MType=MediaType.Picture;
			jpg2.MStatus=MediaStatus.Active;
			jpg2.MediaDesc=STR_EXTJPGDESC;
			jpg2.MediaExt=STR_EXTJPG2;
			m_FotmatHT.Add(STR_EXTJPG2,jpg2);

			MediaData bmp=new MediaData();
			bmp.MType=MediaType.Picture;
			bmp.MStatus=MediaStatus.Active;
			bmp.MediaDesc=STR_EXTBMPDESC;
			bmp.MediaExt=STR_EXTBMP;
			m_FotmatHT.Add(STR_EXTBMP,bmp);

			MediaData wmf=new MediaData();
			wmf.MType=MediaType.Picture;
			wmf.MStatus=MediaStatus.Active;
			wmf.MediaDesc=STR_EXTWMFDESC;
			wmf.MediaExt=STR_EXTWMF;
			m_FotmatHT.Add(STR_EXTWMF,wmf);

			MediaData mp3=new MediaData();
			mp3.MType=MediaType.Audio;
			mp3.MStatus=MediaStatus.Active;
			mp3.MediaDesc=STR_EXTMP3DESC;
			mp3.MediaExt=STR_EXTMP3;
			m_FotmatHT.Add(STR_EXTMP3,mp3);

			MediaData wav=new MediaData();
			wav.MType=MediaType.Audio;
			wav.MStatus=MediaStatus.Active;
			wav.MediaDesc=STR_EXTWAVDESC;
			wav.MediaExt=STR_EXTWAV;
			m_FotmatHT.Add(STR_EXTWAV,wav);
			
			MediaData wma=new MediaData();
			wma.MType=MediaType.Audio;
			wma.MStatus=MediaStatus.Active;
			wma.MediaDesc=STR_EXTWMADESC;
			wma.MediaExt=STR_EXTWMA;
			m_FotmatHT.Add(STR_EXTWMA,wma);

			MediaData wmv=new MediaData();
			wmv.MType=MediaType.Video;
			wmv.MStatus=MediaStatus.Active;
			wmv.MediaDesc=STR_EXTWMVDESC;
			wmv.MediaExt=STR_EXTWMV;
			m_FotmatHT.Add(STR_EXTWMV,wmv);

			

			// Must come after the built-ins are added: when nothing is stored yet, these entries
			// are what gets written to the Media key.
			SaveGetMediaSettings(false);
		}

		/// <summary>
		/// Adds an Active entry keyed by the extension exactly as given, not lowercased. Unknown
		/// type text maps to Other. The registry changes only when SaveGetMediaSettings(true) runs.
		/// </summary>
		public void AddMedia(string srtExtension,string srtDescription,string strType)
		{
			MediaData newMedia=new MediaData();

			newMedia.MediaDesc=srtDescription;
			newMedia.MStatus=MediaStatus.Active;
			newMedia.MType=GetMediaType(strType);
			newMedia.MediaExt=srtExtension;	

			// Throws ArgumentException if the extension is already in the table.
			m_FotmatHT.Add(srtExtension,newMedia);
		}

		/// <summary>
		/// Returns the live shared table, so callers editing it change the state that every lookup
		/// reads.
		/// </summary>
		public Hashtable GetFomat()
		{
			return m_FotmatHT;
		}

		/// <summary>
		/// Walks to Software, then the company key, then the application key, creating the missing
		/// ones. It then writes every field when bSave is true, or otherwise reads each one,
		/// seeding absent values with the current field.
		/// </summary>
		public void SaveGetSettings(bool bSave)
		{
			RegistryKey rkey1;
			RegistryKey rkey2;
			RegistryKey rkey3=Registry.CurrentUser.OpenSubKey("Software",true);			
			string[] sKeys;
			//open key
			sKeys=rkey3.GetSubKeyNames();

			int i=0;
			// The scan stops at a match or at the last name, and the comparison after it chooses
			// between creating and opening the subkey.
			while(i<(sKeys.Length-1) && sKeys[i]!=STR_COMPANYNAME)
				i++;

			if(sKeys[i]!=STR_COMPANYNAME)
				rkey2=rkey3.CreateSubKey(STR_COMPANYNAME);
			else
				rkey2=rkey3.OpenSubKey(STR_COMPANYNAME,true);

			sKeys=rkey2.GetSubKeyNames();
			// The scan reads sKeys[i], so an empty list goes straight to CreateSubKey instead.
			if(sKeys.Length!=0)
			{
				i=0;
				while(i<(sKeys.Length-1) && sKeys[i]!=STR_APPNAME)i++;
				if(sKeys[i]!=STR_APPNAME)
					rkey1=rkey2.CreateSubKey(STR_APPNAME);
				else
					rkey1=rkey2.OpenSubKey(STR_APPNAME,true);
			}
			else
				rkey1=rkey2.CreateSubKey(STR_APPNAME);

			// The order of these calls does not matter, since each value name maps to its own
			// field.
			SetGetRegValue(rkey1,bSave,STR_REGIMAGEPATH,ref m_strImagePath);
			SetGetRegValue(rkey1,bSave,STR_REGOUTPUTPATH,ref m_strOutputPath);
			SetGetRegValue(rkey1,bSave,STR_REGTHREADCOUNT,ref m_iThreadCount);
			SetGetRegValue(rkey1,bSave,STR_REGINTERVAL,ref m_iInterval);
			SetGetRegValue(rkey1,bSave,STR_REGFILESIZE,ref m_iFileSize);
			SetGetRegValue(rkey1,bSave,STR_REGMAXURLNUMBER,ref m_iMaxUrlNumber);
			SetGetRegValue(rkey1,bSave,STR_REGMAXSITENUMBER,ref m_iMaxSiteNumber);
			SetGetRegValue(rkey1,bSave,STR_REGMAXURLDEPTH,ref m_iMaxUrlDepth);
			SetGetRegValue(rkey1,bSave,STR_REGPROXYPORT,ref m_iProxyPort);
			SetGetRegValue(rkey1,bSave,STR_REGPROXYSERVER,ref m_sProxyServer);
			SetGetRegValue(rkey1,bSave,STR_REGPROXYSERVER,ref m_sProxyServer);
			SetGetRegValue(rkey1,bSave,STR_REGUSERKEY,ref m_strRegUserKey);
			SetGetRegValue(rkey1,bSave,STR_REGAUTOCLOSE,ref m_AutoClose);
			SetGetRegValue(rkey1,bSave,STR_REGAUTOSAVE,ref m_AutoStart);
			SetGetRegValue(rkey1,bSave,STR_REGAUTOSTART,ref m_AutoSave);
			SetGetRegValue(rkey1,bSave,STR_REGWAITTIMEOUT,ref m_WaitTimeOut);
			SetGetRegValue(rkey1,bSave,STR_REGTRANSFER,ref m_iDownLoads);
			// Closes the handles from the innermost key outward.
			rkey1.Close();
			rkey2.Close();
			rkey3.Close();
		}

		/// <summary>
		/// When loading and values exist, the whole table is replaced by the stored entries. When
		/// saving, every stored value is deleted and the table is rewritten, so formats removed
		/// from the table disappear from the registry. With no stored values, either direction
		/// writes the table.
		/// </summary>
		private void SetGetMediaFormat(RegistryKey skey,bool bSave)
		{
			string []values=skey.GetValueNames();
			if(values.Length>0)
			{
				if(!bSave)
				{
					m_FotmatHT.Clear();
					LoadMediaKey(skey);
				}
				else
				{
					ClearMediaKey(skey);
					AddMediaKey(skey);	
				}
			}
			else
				AddMediaKey(skey);		
		}

		/// <summary>
		/// DeleteValue with false does nothing for a name that is already gone.
		/// </summary>
		private void ClearMediaKey(RegistryKey skey)
		{
			string []sValueNames=skey.GetValueNames();
			int i=0;
			if(sValueNames.Length>0)
			{
				for(i=0;i<sValueNames.Length;i++)
				{
					skey.DeleteValue(sValueNames[i],false);	
				}
			}

		}
		
		/// <summary>
		/// Uses the same key walk as SaveGetSettings but ends at the Media key, then hands the key
		/// to SetGetMediaFormat.
		/// </summary>
		public void SaveGetMediaSettings(bool bSave)
		{			
			RegistryKey rkey1;
			RegistryKey rkey2;
			RegistryKey rkey3=Registry.CurrentUser.OpenSubKey("Software",true);			
			string[] sKeys;

			//open key
			sKeys=rkey3.GetSubKeyNames();

			int i=0;
			while(i<(sKeys.Length-1) && sKeys[i]!=STR_COMPANYNAME)
				i++;

			if(sKeys[i]!=STR_COMPANYNAME)
				rkey2=rkey3.CreateSubKey(STR_COMPANYNAME);
			else
				rkey2=rkey3.OpenSubKey(STR_COMPANYNAME,true);

			sKeys=rkey2.GetSubKeyNames();
			if(sKeys.Length!=0)
			{
				i=0;
				while(i<(sKeys.Length-1) && sKeys[i]!=STR_MEDIAKEY)i++;
				if(sKeys[i]!=STR_MEDIAKEY)
					rkey1=rkey2.CreateSubKey(STR_MEDIAKEY);
				else
					rkey1=rkey2.OpenSubKey(STR_MEDIAKEY,true);
			}
			else
				rkey1=rkey2.CreateSubKey(STR_MEDIAKEY);

			SetGetMediaFormat(rkey1,bSave);
			rkey1.Close();
			rkey2.Close();
			rkey3.Close();
		}

		private void AddMediaKey(RegistryKey skey)
		{
			IDictionaryEnumerator enumerator=m_FotmatHT.GetEnumerator();
			while(enumerator.MoveNext())
			{
				// For an avi entry of type Video this yields the name Video/avi.
				string strKey=GetMediaTypeString(((MediaData) enumerator.Value).MType)+STR_DELIMSLASH+enumerator.Key.ToString();
				// The status is stored as its integer value, which LoadMediaKey parses back with
				// int.Parse.
				string strValue=((MediaData) enumerator.Value).MediaDesc+STR_DELIMPIPE+((int) ((MediaData) enumerator.Value).MStatus).ToString();
				skey.SetValue(strKey,strValue);
			}
		}

		
		/// <summary>
		/// Any MediaType value outside the four cases yields an empty string.
		/// </summary>
		public string GetMediaTypeString(MediaType MType)
		{
			switch(MType)
			{
				case(MediaType.Audio):
					return STR_AUDIOPREFIX;
					
				case(MediaType.Other):
					return STR_OTHERPREFIX;
	
				case(MediaType.Picture):
					return STR_PICTUREPREFIX;					
					
				case(MediaType.Video):
					return STR_VIDEOPREFIX;
	
			}
			return "";
		}

		/// <summary>
		/// Any other text, including an empty string, maps to Other.
		/// </summary>
		public MediaType GetMediaType(string sType)
		{
			switch(sType)
			{
				case(STR_AUDIOPREFIX):
					return MediaType.Audio;
						
				case(STR_OTHERPREFIX):
					return MediaType.Other;
					
				case(STR_PICTUREPREFIX):
					return MediaType.Picture;

				case(STR_VIDEOPREFIX):
					return MediaType.Video;
			}
			return MediaType.Other;
		}

		/// <summary>
		/// Reverses AddMediaKey and keys each entry by the stored extension.
		/// </summary>
		private void LoadMediaKey(RegistryKey skey)
		{
			string[] sKeyNames=skey.GetValueNames();

			for(int i=0;i<sKeyNames.Length;i++)
			{
				MediaData newMedia=new MediaData();

				// Split with a count of 2 keeps any later slash in the extension; a name without a
				// slash leaves no second element, and reading it throws.
				string[] strExtGrp=sKeyNames[i].Split(STR_DELIMSLASH.ToCharArray(),2);
				string[] strDescGrp=((string) skey.GetValue(sKeyNames[i])).Split(STR_DELIMPIPE.ToCharArray(),2);
				
				newMedia.MType=GetMediaType(strExtGrp[0]);
				newMedia.MediaExt=strExtGrp[1];
				newMedia.MediaDesc=strDescGrp[0];
				// Data without a pipe, or a non-numeric status, throws here.
				newMedia.MStatus=(MediaStatus) int.Parse(strDescGrp[1]);

				m_FotmatHT.Add(newMedia.MediaExt,newMedia);			
			}
		}

		
		/// <summary>
		/// On load, an absent name is seeded with the current field value, so a first run stores
		/// the defaults; otherwise the stored string replaces the field.
		/// </summary>
		private void SetGetRegValue(RegistryKey skey,bool bSave,string keyname,ref string keyval)
		{
			if(!bSave)
			{
				if(skey.GetValue(keyname)==null)
				{
					skey.SetValue(keyname,keyval);
				}
	
				else
					keyval=((string)skey.GetValue(keyname));

			}
			else
			{
				skey.SetValue(keyname,keyval);
			}
		}
		/// <summary>
		/// Ints are written as strings; on load, a stored value that is not numeric makes int.Parse
		/// throw.
		/// </summary>
		private void SetGetRegValue(RegistryKey skey,bool bSave,string keyname,ref int keyval)
		{
			if(!bSave)
			{
				if(skey.GetValue(keyname)==null)
				{
					skey.SetValue(keyname,keyval.ToString());
				}
				else
					keyval=int.Parse((string)skey.GetValue(keyname));
			}
			else
			{
				skey.SetValue(keyname,keyval.ToString());
			}
		}

		/// <summary>
		/// The key must already be in the table, since the Hashtable indexer returns null for a
		/// missing key. The entry is written back under the same key after its status changes.
		/// </summary>
		public void updateFormatUsage(string skey,bool bActive)
		{
			MediaStatus status=MediaStatus.Inactive;
			if(bActive)
				status=MediaStatus.Active;

			MediaData newData=(MediaData) m_FotmatHT[skey];
			newData.MStatus=status;
			m_FotmatHT[skey]=newData;
		}

		public void DeleteFormat(string skey)
		{
			// Hashtable.Remove ignores a key that is not present.
			if(m_FotmatHT.Count>0)
				m_FotmatHT.Remove(skey);
		}


		/// <summary>
		/// Returns true only when the lowercased extension is in the table and marked Active; null
		/// or unknown input returns false.
		/// </summary>
		public static bool ExtensionExist(string strext)
		{
			if(strext!=null)
			{
				strext=strext.ToLower();
				if(m_FotmatHT.ContainsKey(strext))
				{
					IDictionaryEnumerator enumerator=m_FotmatHT.GetEnumerator();
					while (enumerator.MoveNext())
					{
						if(enumerator.Key.Equals(strext))
						{
							if(((MediaData) enumerator.Value).MStatus==MediaStatus.Active)
								return true;
							else
								return false;

						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True when the file's extension is one of the listed page or script types. A name without
		/// a dot, or an unlisted extension, yields null or an unmatched lookup and returns false.
		/// </summary>
		public bool HtmlExtensionExist(string strFile)
		{
			// The lookup table is rebuilt on every call.
			Hashtable ht=new Hashtable(20,.5f);
			ht.Add("htm",0);
			ht.Add("html",1);
			ht.Add("php",2);
			ht.Add("asp",3);
			ht.Add("aspx",4);
			ht.Add("cgi",5);
			ht.Add("js",6);
			ht.Add("vbs",7);
			ht.Add("vb",8);
			string currentExt=GetExtension(strFile);
			if(currentExt==null)
				return false;

			switch(ht[currentExt.ToLower()])
			{
				case 0:
					return true;
				case 1:
					return true;
				case 2:
					return true;
				case 3:
					return true;
				case 4:
					return true;
				case 5:
					return true;
				case 6:
					return true;
				case 7:
					return true;
				case 8:
					return true;

			}
			return false;
		}
		/// <summary>
		/// Defaults to the temp-folder path built in the constructor and is stored under
		/// OutputPath.
		/// </summary>
		public string TempOutputPath
		{
			get{return m_strOutputPath;}
			set{m_strOutputPath=value;}
		}

		/// <summary>
		/// Backed by the image path, which defaults to the Pictures folder and is stored under
		/// ImagePath.
		/// </summary>
		public string DestOutputPath
		{
			get{return m_strImagePath;}
			set{m_strImagePath=value;}
		}

		public int ThreadCount
		{
			get{return m_iThreadCount;}
			set{m_iThreadCount=value;}
		}

		/// <summary>
		/// Backed by the Interval value.
		/// </summary>
		public int MaxUrlTime
		{
			get{return m_iInterval;}
			set{m_iInterval=value;}
		}
	
		public int MinFileSize
		{
			get{return m_iFileSize;}
			set{m_iFileSize=value;}
		}

		/// <summary>
		/// Backed by m_iMaxUrlNumber, stored under MaxUrlNumber.
		/// </summary>
		public int MaxItemProcessedPerSite
		{
			get{return m_iMaxUrlNumber;}
			set{m_iMaxUrlNumber=value;}
		}

		/// <summary>
		/// Backed by m_iMaxSiteNumber, stored under MaxSiteNumber.
		/// </summary>
		public int MaxNumUrltoProcess
		{
			get{return m_iMaxSiteNumber;}
			set{m_iMaxSiteNumber=value;}
		}

		public int MaxUrlDepth
		{
			get{return m_iMaxUrlDepth;}
			set{m_iMaxUrlDepth=value;}
		}
		
		public int ProxyPort
		{
			get{return m_iProxyPort;}
			set{m_iProxyPort=value;}
		}

		/// <summary>
		/// Stored under the Transfer value name.
		/// </summary>
		public int MaxDownLoads
		{
			get{return m_iDownLoads;}
			set{m_iDownLoads=value;}
		}
		public bool AutoSave
		{
			get{return m_AutoSave==1?true:false;}
			set{m_AutoSave=value==true?1:0;}
		}
		public bool WaitTimeOut
		{
			get{return m_WaitTimeOut==1?true:false;}
			set{m_WaitTimeOut=value==true?1:0;}
		}

		public bool AutoStart
		{
			get{return m_AutoStart==1?true:false;}
			set{m_AutoStart=value==true?1:0;}
		}
		public bool AutoClose
		{
			get{return m_AutoClose==1?true:false;}
			set{m_AutoClose=value==true?1:0;}
		}
		public string ProxyServer
		{
			get{return m_sProxyServer;}
			set{m_sProxyServer=value;}
		}
		public string RegUserKey
		{
			get{return m_strRegUserKey;}
			set{m_strRegUserKey=value;}
		}

		/// <summary>
		/// Uses the same lowercased lookup as ExtensionExist but returns the entry's type whatever
		/// its status. Input with no extension or an unknown extension returns Other.
		/// </summary>
		static public MediaType GetTypeOfMedia(string strFile)
		{
			string strExt= GetExtension(strFile);	
			if(strExt==null)
				return MediaType.Other;
			strExt=strExt.ToLower();
			if(m_FotmatHT.ContainsKey(strExt))
			{
				IDictionaryEnumerator enumerator=m_FotmatHT.GetEnumerator();
				while (enumerator.MoveNext())
				{
					if(enumerator.Key.Equals(strExt))
					{	
						return ((MediaData) enumerator.Value).MType;
					}
				}
			}
			return MediaType.Other;
		}

		/// <summary>
		/// Returns the text after the last dot. "a.jpg" gives "jpg", "x.tar.gz" gives "gz" and "a."
		/// gives an empty string. The first character is never examined, so ".jpg" gives null.
		/// </summary>
		static public string GetExtension(string strFile)
		{
			int i=1;
			
            while(i<strFile.Length && strFile.Substring(strFile.Length-i++,1)!=".");
			
			i--;//i points one past the "." so subtract 1

			if(strFile.Substring(strFile.Length-i,1)!=".")	
				return null;
			else
				return strFile.Substring(strFile.Length-i+1,i-1);
		}

		public string StartupPath
		{
			get{return m_StartupPath;}
			set{m_StartupPath=value;}
		}

		//Helpers
		public String GetFormatKey(string strFormat)
		{
			// Undoes the caption built by PopulateMedia. It takes the text after the first '(',
			// then after the first '.', and stops before ')'. For example "Video-AVI Video (.avi)"
			// gives "avi"; a caption lacking these characters throws.
			string[] strFormatGroup=strFormat.Split("(".ToCharArray(),2);
			string[] strLstGroup=strFormatGroup[1].Split(".".ToCharArray(),2);
			string[] strLstGroup2=strLstGroup[1].Split(")".ToCharArray(),2);

			return strLstGroup2[0];

		}

		/// <summary>
		/// Item text must keep the PopulateMedia caption format so that each checked state maps
		/// back to its table key.
		/// </summary>
		public void UpdateFormatUsage(System.Windows.Forms.CheckedListBox checkedListBox1)
		{
			for(int i=0;i<checkedListBox1.Items.Count;i++)
			{
				bool bActive=checkedListBox1.GetItemChecked(i);
				string strKey=GetFormatKey(checkedListBox1.Items[i].ToString());
				updateFormatUsage(strKey,bActive);
			}
		}

		/// <summary>
		/// Lists each table entry as Type-Description (.ext) and checks the Active ones, in
		/// Hashtable enumeration order.
		/// </summary>
		public void PopulateMedia(System.Windows.Forms.CheckedListBox checkedListBox1)
		{
			int iIndex;
			Hashtable formatTable=GetFomat();

			checkedListBox1.Items.Clear();

			IDictionaryEnumerator enumerator=formatTable.GetEnumerator();
			while (enumerator.MoveNext())
			{ 
				MediaData currData=(MediaData)(enumerator.Value);
				iIndex=checkedListBox1.Items.Add(GetMediaTypeString(currData.MType)+"-"+currData.MediaDesc+" (."+currData.MediaExt+")");
				
				if(currData.MStatus==MediaStatus.Active)		
					checkedListBox1.SetItemChecked(iIndex,true);
				else
					checkedListBox1.SetItemChecked(iIndex,false);
			}
		}

		/// <summary>
		/// Under HKEY_CLASSES_ROOT, sFileType\Shell\sAppName gets a menu caption, and its command
		/// subkey gets the command line. The file type key must already exist, because OpenSubKey
		/// returns null for a missing key.
		/// </summary>
		public static void CreateExplorerCommand(string sCurPath,string sFileType,string sAppName)
		{
			RegistryKey rkey1;
			RegistryKey rkey2;
			RegistryKey rkey3=Registry.ClassesRoot.OpenSubKey(sFileType,true);			
			string[] sKeys;
			//open key
			sKeys=rkey3.GetSubKeyNames();

			int i=0;
			while(i<(sKeys.Length-1) && sKeys[i]!="Shell")
				i++;

			if(sKeys[i]!="Shell")
				rkey2=rkey3.CreateSubKey("Shell");
			else
				rkey2=rkey3.OpenSubKey("Shell",true);

			sKeys=rkey2.GetSubKeyNames();
			
			if(sKeys.Length!=0)
			{
				i=0;
				while(i<(sKeys.Length-1) && sKeys[i]!=sAppName)i++;
				if(sKeys[i]!=sAppName)
					rkey1=rkey2.CreateSubKey(sAppName);
				else
					rkey1=rkey2.OpenSubKey(sAppName,true);
			}
			else
				rkey1=rkey2.CreateSubKey(sAppName);

			// The & marks the access key, here placed on the M of Media.
			if(sAppName=="All Media Extractor")
				rkey1.SetValue(null,"All &Media Extractor");
			else
				rkey1.SetValue(null,"&"+sAppName);

			sKeys=rkey1.GetSubKeyNames();
			
			// Creates command when the app key has no subkeys; otherwise it opens it.
			if(sKeys.Length==0)
				rkey2=rkey1.CreateSubKey("command");
			else
				rkey2=rkey1.OpenSubKey("command",true);

			// The shell replaces %1 with the selected item's path, quoted so that paths with
			// spaces stay one argument.
			rkey2.SetValue(null,sCurPath+" \"%1\"");
		}

		/// <summary>
		/// Walks or creates Software, Microsoft, the browser key, Extensions and then the button
		/// subkey under the local machine hive, and writes the toolbar button values. The hive must
		/// be openable for writing.
		/// </summary>
		public static void SetIERegCommand(string sCurPath)
		{
			//"Software\Microsoft\Internet Explorer\Extensions\{262A4540-A02E-48dc-BA9B-3BDD76A90219}"
			string STR_MICROSOFT="Microsoft";
			string STR_IEXPLORER="Internet Explorer";
			string STR_IEBUTTON="{262A4540-A02E-48dc-BA9B-3BDD76A90219}";
			string STR_EXTENSIONS="Extensions";

			RegistryKey rkey2;
			RegistryKey rkey3;
			RegistryKey rkey4;
			string[] sKeys;
			//open key
			rkey4=Registry.LocalMachine.OpenSubKey("Software",true);			

			sKeys=rkey4.GetSubKeyNames();

			int i=0;
			while(i<(sKeys.Length-1) && sKeys[i]!=STR_MICROSOFT)
				i++;

			if(sKeys[i]!=STR_MICROSOFT)
				rkey3=rkey4.CreateSubKey(STR_MICROSOFT);
			else
				rkey3=rkey4.OpenSubKey(STR_MICROSOFT,true);

 			sKeys=rkey3.GetSubKeyNames();
			
			if(sKeys.Length!=0)
			{
				i=0;
				while(i<(sKeys.Length-1) && sKeys[i]!=STR_IEXPLORER)i++;
				if(sKeys[i]!=STR_IEXPLORER)
					rkey2=rkey3.CreateSubKey(STR_IEXPLORER);
				else
					rkey2=rkey3.OpenSubKey(STR_IEXPLORER,true);
			}
			else
				rkey2=rkey3.CreateSubKey(STR_IEXPLORER);

			sKeys=rkey2.GetSubKeyNames();
			if(sKeys.Length!=0)
			{
				i=0;
				while(i<(sKeys.Length-1) && sKeys[i]!=STR_EXTENSIONS) i++;
				if(sKeys[i]!=STR_EXTENSIONS)
					rkey3=rkey2.CreateSubKey(STR_EXTENSIONS);
				else
					rkey3=rkey2.OpenSubKey(STR_EXTENSIONS,true);
			}
			else
				rkey3=rkey2.CreateSubKey(STR_EXTENSIONS);

			sKeys=rkey3.GetSubKeyNames();
			if(sKeys.Length!=0)
			{
				i=0;
				while(i<(sKeys.Length-1) && sKeys[i]!=STR_IEBUTTON) i++;
				// rkey3 now moves from the Extensions key down to the button subkey.
				if(sKeys[i]!=STR_IEBUTTON)
					rkey3=rkey3.CreateSubKey(STR_IEBUTTON);
				else
					rkey3=rkey3.OpenSubKey(STR_IEBUTTON,true);
			}
			else
				rkey3=rkey3.CreateSubKey(STR_IEBUTTON);

			//add keyvalues
			rkey3.SetValue("ButtonText","All Media Extractor");
			rkey3.SetValue("CLSID","{1FBA04EE-3024-11D2-8F1F-0000F87ABD16}");
			rkey3.SetValue("Default Visible","Yes");
			// Exec and both icon paths sit in the directory of sCurPath, so that argument must be
			// a file path rather than a folder.
			rkey3.SetValue("Exec",Path.GetDirectoryName(sCurPath)+ @"\MediaExtractIE.exe");
			rkey3.SetValue("HotIcon",Path.GetDirectoryName(sCurPath)+ @"\HotIcon.ico");
			rkey3.SetValue("Icon",Path.GetDirectoryName(sCurPath)+ @"\Icon.ico");
			rkey3.SetValue("MenuStatusBar","Opens the All Media Extractor application");
			rkey3.SetValue("MenuText","All Media Extractor...");
		}

		public static void CreateMediaExtratorRegCommands(string sPath,string sAppName)
		{
			// The path is quoted and followed by Local, which the command line passes before the
			// quoted item path.
			CreateExplorerCommand("\""+sPath+"\" Local","Folder","All Media Extractor");
			CreateExplorerCommand("\""+sPath+"\" Local",".zip","All Media Extractor");
			// Receives the unquoted path so that Path.GetDirectoryName can take its directory.
			SetIERegCommand(sPath);
		}
		
	}
}
