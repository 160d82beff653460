using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	///  Keywords and their categories, kept between sessions in a comma-separated text file
	///  beside the program: one line "keyword,category" a keyword, and one line ",category"
	///  a category. A keyword never holds a ',' (the keyword box refuses it), so the first
	///  ',' of a line ends the keyword and the rest of the line is the category.
	/// </summary>
	public class keywords
	{
		private const string STR_KWFILE = "KeyWords.csv";

		private string		m_sFile;
		private ArrayList	m_alCat;	// category names (string), in the order they were added
		private ArrayList	m_alKW;		// KWDataRow, in the order they were added

		public keywords(string sPath)
		{
			m_sFile = Path.Combine(sPath, STR_KWFILE);
			m_alCat = new ArrayList();
			m_alKW = new ArrayList();
			if (File.Exists(m_sFile))
				Load();
			else
				SaveKeyWords();
		}

		/// <summary>
		/// The three keywords found most often in the text, the most frequent first
		/// (on a tie, the one added first); "" where fewer are found.
		/// </summary>
		/// <param name="sText">Text of the pages saved for an url</param>
		public string[] GetKeyWords(string sText)
		{
			string[] strKeyWords = new string[] {"", "", ""};
			ArrayList alFound = new ArrayList();
			ArrayList alCount = new ArrayList();
			foreach (KWDataRow kwrow in m_alKW)
			{
				if (alFound.Contains(kwrow.sKW1))
					continue;
				Regex regKW = new Regex(@"(?<!\w)" + Regex.Escape(kwrow.sKW1) + @"(?!\w)", RegexOptions.IgnoreCase);
				int iCount = regKW.Matches(sText).Count;
				if (iCount > 0)
				{
					alFound.Add(kwrow.sKW1);
					alCount.Add(iCount);
				}
			}
			for (int iKey = 0; iKey < 3 && alFound.Count > 0; iKey++)
			{
				int iBest = 0;
				for (int i = 1; i < alFound.Count; i++)
					if ((int)alCount[i] > (int)alCount[iBest])
						iBest = i;
				strKeyWords[iKey] = (string)alFound[iBest];
				alFound.RemoveAt(iBest);
				alCount.RemoveAt(iBest);
			}
			return strKeyWords;
		}

		/// <summary>
		/// The category that most of the given keywords belong to (on a tie, the category
		/// of the first keyword given); "" when none belongs to a category.
		/// </summary>
		public string GetCategory(string sKW1, string sKW2, string sKW3)
		{
			string sCat = "";
			int iBest = 0;
			ArrayList alCat = new ArrayList();
			ArrayList alCount = new ArrayList();
			foreach (string sKW in new string[] {sKW1, sKW2, sKW3})
			{
				if (sKW == null || sKW == "")
					continue;
				foreach (KWDataRow kwrow in m_alKW)
				{
					if (!kwrow.sKW1.Equals(sKW))
						continue;
					int idx = alCat.IndexOf(kwrow.sCat);
					if (idx < 0)
					{
						idx = alCat.Add(kwrow.sCat);
						alCount.Add(0);
					}
					alCount[idx] = (int)alCount[idx] + 1;
				}
			}
			for (int i = 0; i < alCat.Count; i++)
			{
				if ((int)alCount[i] > iBest)
				{
					iBest = (int)alCount[i];
					sCat = (string)alCat[i];
				}
			}
			return sCat;
		}

		/// <summary>
		/// Fill the combo with the keywords of the category, every keyword when sCat is ""
		/// </summary>
		public void FillCombBox(ComboBox cbo, string sCat)
		{
			cbo.Items.Clear();
			foreach (KWDataRow kwrow in m_alKW)
				if ((sCat == "" || kwrow.sCat.Equals(sCat)) && !cbo.Items.Contains(kwrow.sKW1))
					cbo.Items.Add(kwrow.sKW1);
		}

		/// <summary>
		/// Fill the combo with the categories
		/// </summary>
		public void FillComboCat(ComboBox cbo)
		{
			cbo.Items.Clear();
			foreach (string sCat in m_alCat)
				cbo.Items.Add(sCat);
		}

		public void FillCategoryListBox(ListBox lb)
		{
			lb.Items.Clear();
			foreach (string sCat in m_alCat)
				lb.Items.Add(sCat);
		}

		public void FillKeyWordListBox(ListBox lb, string sCat)
		{
			lb.Items.Clear();
			foreach (KWDataRow kwrow in m_alKW)
				if (kwrow.sCat.Equals(sCat))
					lb.Items.Add(kwrow.sKW1);
		}

		public void AddCategory(CatDataRow catrow)
		{
			if (!m_alCat.Contains(catrow.sCat))
				m_alCat.Add(catrow.sCat);
		}

		public void AddKeyWord(KWDataRow kwrow)
		{
			if (IndexOfKW(kwrow.sKW1, kwrow.sCat) < 0)
				m_alKW.Add(kwrow);
		}

		/// <summary>
		/// Remove the category and its keywords
		/// </summary>
		public void RemoveCat(string sCat)
		{
			m_alCat.Remove(sCat);
			for (int i = m_alKW.Count - 1; i >= 0; i--)
				if (((KWDataRow)m_alKW[i]).sCat.Equals(sCat))
					m_alKW.RemoveAt(i);
		}

		public void RemoveKW(string sKW, string sCat)
		{
			int idx = IndexOfKW(sKW, sCat);
			if (idx > -1)
				m_alKW.RemoveAt(idx);
		}

		/// <summary>
		/// Save the keywords and categories on disk to keep them between sessions
		/// </summary>
		public void SaveKeyWords()
		{
			StreamWriter sw = null;
			try
			{
				sw = new StreamWriter(m_sFile, false);
				foreach (string sCat in m_alCat)
					sw.WriteLine("," + sCat);
				foreach (KWDataRow kwrow in m_alKW)
					sw.WriteLine(kwrow.sKW1 + "," + kwrow.sCat);
			}
			catch
			{
				MessageBox.Show("Cannot write to the keyword file","Keyword error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			finally
			{
				if (sw != null)
					sw.Close();
			}
		}

		/// <summary>
		/// Save the keywords and let them go
		/// </summary>
		public void Close()
		{
			SaveKeyWords();
			m_alCat.Clear();
			m_alKW.Clear();
		}

		private void Load()
		{
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(m_sFile);
				String strLine;
				while ((strLine = sr.ReadLine()) != null)
				{
					string[] fields = strLine.Split(",".ToCharArray(), 2);
					if (fields.Length < 2)
						continue;
					CatDataRow catrow = new CatDataRow();
					catrow.sCat = fields[1];
					AddCategory(catrow);
					if (fields[0] != "")
					{
						KWDataRow kwrow = new KWDataRow();
						kwrow.sKW1 = fields[0];
						kwrow.sCat = fields[1];
						AddKeyWord(kwrow);
					}
				}
			}
			catch
			{
				MessageBox.Show("Cannot read the keyword file","Keyword error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			finally
			{
				if (sr != null)
					sr.Close();
			}
		}

		private int IndexOfKW(string sKW, string sCat)
		{
			for (int i = 0; i < m_alKW.Count; i++)
			{
				KWDataRow kwrow = (KWDataRow)m_alKW[i];
				if (kwrow.sKW1.Equals(sKW) && kwrow.sCat.Equals(sCat))
					return i;
			}
			return -1;
		}
	}
}
