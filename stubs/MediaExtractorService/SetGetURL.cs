// Stand-in for the maker's web service SetGetURL.asmx (the All Media Extractor web database):
// the five methods that src/Spider/services/MediaExtractorService/SetGetURL.cs calls, keeping
// the registrations and the uploaded sites in memory.
using System;
using System.Collections;

namespace MediaExtractorService
{
	/// <summary>
	/// One site of the web database, as URLDB uploads it.
	/// </summary>
	public class WebRow
	{
		public int iID;
		public string sURL;
		public string sPictures;
		public string sVideo;
		public string sAudio;
		public string sCat;
		public string sKW1;
		public string sKW2;
		public string sKW3;
		public string sUsrName;
		public string sPWD;

		/// <summary>
		/// ID|URL|KW1|KW2|KW3|Pictures|Video|Audio|Category|User|Password, as URLDB.GetWebDB reads it
		/// </summary>
		public override string ToString()
		{
			return iID + "|" + sURL + "|" + sKW1 + "|" + sKW2 + "|" + sKW3 + "|" + sPictures + "|" + sVideo + "|" + sAudio + "|" + sCat + "|" + sUsrName + "|" + sPWD;
		}
	}

	/// <summary>
	/// The web service's methods. Not thread safe: the caller serializes the calls.
	/// </summary>
	public class SetGetURL
	{
		private Hashtable	m_htUsers = new Hashtable();	// key -> "first|last|mail|product|version"
		private ArrayList	m_arrRows = new ArrayList();	// WebRow, in the order of their IDs
		private Hashtable	m_htRowByID = new Hashtable();
		private Hashtable	m_htRowByURL = new Hashtable();
		private int			m_iLastID = 0;

		/// <summary>
		/// Registers a user of a product and gives the registration its key
		/// </summary>
		public string SetUserRegistration(string sFirstName, string sLastName, string sMail, string ProdName, string VerNumber)
		{
			string sKey = Guid.NewGuid().ToString("N").ToUpper();
			m_htUsers[sKey] = sFirstName + "|" + sLastName + "|" + sMail + "|" + ProdName + "|" + VerNumber;
			return sKey;
		}

		/// <summary>
		/// Stores the rows of a registered user, each given as the columns of URLDB's table joined
		/// by '|' (id|URL|ImageFound|VideoFound|AudioFound|Category|KW1|KW2|KW3|UsrName|PWD|ID),
		/// and returns the ID of each. A site already stored keeps its ID. An unknown key stores nothing.
		/// </summary>
		public string[] SetUrl(string[] strURLs, string sKey)
		{
			if (sKey == null || !m_htUsers.ContainsKey(sKey) || strURLs == null)
				return new string[0];

			string[] strIDs = new string[strURLs.Length];
			for (int i = 0; i < strURLs.Length; i++)
			{
				string[] fields = strURLs[i].Split('|');

				WebRow row = (WebRow)m_htRowByURL[fields[1]];
				if (row == null)
				{
					row = new WebRow();
					row.iID = ++m_iLastID;
					row.sURL = fields[1];
					row.sPictures = fields[2];
					row.sVideo = fields[3];
					row.sAudio = fields[4];
					row.sCat = fields[5];
					row.sKW1 = fields[6];
					row.sKW2 = fields[7];
					row.sKW3 = fields[8];
					row.sUsrName = fields[9];
					row.sPWD = fields[10];
					m_arrRows.Add(row);
					m_htRowByID[row.iID.ToString()] = row;
					m_htRowByURL[row.sURL] = row;
				}
				strIDs[i] = row.iID.ToString();
			}
			return strIDs;
		}

		/// <summary>
		/// The IDs of the stored rows having the keyword among their three and the category,
		/// both compared without case; "" matches all
		/// </summary>
		public string[] GetUrlID(string strKeyWord, string strCat)
		{
			if (strKeyWord == null) strKeyWord = "";
			if (strCat == null) strCat = "";

			ArrayList arrIDs = new ArrayList();
			foreach (WebRow row in m_arrRows)
			{
				if (strCat != "" && String.Compare(row.sCat, strCat, true) != 0)
					continue;
				if (strKeyWord != "" && String.Compare(row.sKW1, strKeyWord, true) != 0 && String.Compare(row.sKW2, strKeyWord, true) != 0 && String.Compare(row.sKW3, strKeyWord, true) != 0)
					continue;
				arrIDs.Add(row.iID.ToString());
			}
			return (string[])arrIDs.ToArray(typeof(string));
		}

		/// <summary>
		/// The stored rows of the given IDs; unknown IDs are left out
		/// </summary>
		public string[] GetUrlFromID(string[] strID)
		{
			ArrayList arrRows = new ArrayList();
			if (strID != null)
			{
				foreach (string sID in strID)
				{
					WebRow row = (WebRow)m_htRowByID[sID];
					if (row != null)
						arrRows.Add(row.ToString());
				}
			}
			return (string[])arrRows.ToArray(typeof(string));
		}

		/// <summary>
		/// "category|keyword" for each category and keyword of the stored rows, once each;
		/// null for a key that is not registered
		/// </summary>
		public string[] GetKeyWords(string sKey)
		{
			if (sKey == null || !m_htUsers.ContainsKey(sKey))
				return null;

			ArrayList arrKeyCat = new ArrayList();
			foreach (WebRow row in m_arrRows)
			{
				foreach (string sKW in new string[] {row.sKW1, row.sKW2, row.sKW3})
				{
					string sKeyCat = row.sCat + "|" + sKW;
					if (!arrKeyCat.Contains(sKeyCat))
						arrKeyCat.Add(sKeyCat);
				}
			}
			return (string[])arrKeyCat.ToArray(typeof(string));
		}
	}
}
