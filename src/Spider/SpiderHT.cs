using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.IO;

namespace Spider
{
	/// <summary>
	/// Manage Hashtable
	/// </summary>
	public class SpiderHT : IDisposable
	{

		//--- Hashtable object to keep Urls--//
		
		private static Hashtable m_HT;
		private static int       m_iCount;
		private static string    m_strUrl;
		public string CurrentUrl
		{
			get {return m_strUrl;}
			set {m_strUrl = value;}
		}
		#region DPM-Constructor and Destructor-Method-Region

		public SpiderHT()
		{

			
			//--- Initialise Hashtable Object---//
			
			m_HT = new Hashtable();
			//---to keep a count of Hash key---//
			m_iCount = 0;
			
			
		}
		#endregion
		#region DPM-Add and Remove Urls-Method-Region

		/// <summary>
		/// Add Urls to Hashtable
		/// </summary>
		/// <param name="strUrl">Url string</param>
		/// <param name="bQuit">Skip adding the Url flag</param>
		public void AddUrl(string strUrl,bool bQuit)
		{
			//--- Make Sure Only This Thread Is In Hashtable---//
			
			System.Threading.Monitor.Enter(this);
			if (!bQuit)
			{
				try
				{
					//---check if urls exist or not---//
					if (bUrslExist(strUrl)==false)
					if ( m_HT.Contains(strUrl)==false)
						//-- Add urls to Hash Table --//
						m_HT.Add(m_iCount++,strUrl);
				}
				catch (Exception e)
				{
					Console.WriteLine("\t{0}:\t{1}", e.Message, e.Source);
				}
			}
			//---release the Hashtable---//
			System.Threading.Monitor.Exit(this);
		}
		/// <summary>
		/// check if url exist or not
		/// </summary>
		/// <param name="strUrl"></param>
		/// <returns></returns>
		private bool bUrslExist(string strUrl)
		{
			//---get dectionrary enumerator---//
			IDictionaryEnumerator enume= m_HT.GetEnumerator();
			//--- pass through the hashtable and check keys---//
			while (enume.MoveNext())
			{
				if ((string)enume.Value== strUrl)
					return true;
				else if ( (enume.Value).ToString().LastIndexOf(strUrl)>0)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Get hashtable
		/// </summary>
		/// <returns></returns>
		public Hashtable GetHT()
		{
			return m_HT;
		}
		/// <summary>
		/// Remove All Hashtable Elements
		/// </summary>
		public void Reset()
		{
			m_HT.Clear();
		}
		/// <summary>
		/// Print Vital Data
		/// </summary>
		public void PrintUrls()
		{
			//-----------Debug-----------//
			
			FileInfo  fInfo=new FileInfo(@"c:\temp\Urls.txt");
			StreamWriter str=fInfo.CreateText();
            
			//--- Get Dctionary Enumerator---//
			IDictionaryEnumerator enume= m_HT.GetEnumerator();
			//---Write to File---//
			str.WriteLine("\t"+"-KEY-"+"\t"+"-VALUE-");
			while (enume.MoveNext())
				str.WriteLine("\t{0}:\t{1}", enume.Key, enume.Value);
			str.WriteLine(str.NewLine);
			str.Close();
		}
		/// <summary>
		/// remove similar urls
		/// </summary>
		/// <param name="strUrl"></param>
		public void RemoveUrls(string strUrl)
		{
			//--- Make Sure Only This Thread Is In Hashtable---//			
			System.Threading.Monitor.Enter(this);
			
			Hashtable HTEntries=new Hashtable();
			int	iIndex=0;
			int index=-1;
			//---get dectionrary enumerator---//
			IDictionaryEnumerator enume= m_HT.GetEnumerator();
			//---get key part only---//
			Regex rHttpAdress  = new Regex(@"http\:(.*)\....");
			Match mCurrentMatch=rHttpAdress.Match(strUrl);
			GroupCollection mGroups=mCurrentMatch.Groups;
			try
			{
				while (enume.MoveNext())
				{
					index=(enume.Value).ToString().LastIndexOf(mGroups[0].Value);
					if (index>=0)
						HTEntries.Add((iIndex++),enume.Key);
				}
				if (iIndex >0)
				{
					IDictionaryEnumerator HT_enume= HTEntries.GetEnumerator();
					while(HT_enume.MoveNext())
						m_HT.Remove(HT_enume.Value);							
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
			//---release the Hashtable---//
			System.Threading.Monitor.Exit(this);
	
		}
		#endregion
		#region WEB-Dispose Class-Method-Region

		/// <summary>
		/// Remove all Urls
		/// </summary>
		
		public void ClearHT()
		{
			m_HT.Clear();		
		}
		#endregion

		public void Dispose()
		{
			this.ClearHT();
		}
	}
}
