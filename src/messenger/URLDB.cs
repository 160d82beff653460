/*
 * Keeps a list of sites in an ADO.NET DataSet that is saved to and loaded from URLDB.xml next to
 * the executable, and shows it in a DnDDataGrid. OpenDB builds the single URLTable, which AddDB,
 * UpdateValue, Delete and GetCredentials then read and change. Filter and Refresh wrap that table
 * in a DataView that becomes the grid's data source, and the combo columns report edits back
 * through MyComboValueChanged. UploadWebDB and GetWebDB exchange pipe-delimited rows with the
 * SetGetURL web service. OpenDB must run before any other member, and addCustomDataTableStyle must
 * run before UpdateCombo or combo edits.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.IO;

using Spider.MediaExtractorService;

namespace Spider
{
	/// <summary>
	/// Most public members read m_DsURL, which exists only between OpenDB and Close.
	/// </summary>
	public class URLDB
	{
		/// <summary>
		///  DataManagement Class - Handle the sites database
		/// </summary>
        
        private	DataSet		m_DsURL; 
		/// <summary>
		/// The view currently bound to the grid. Filter and Refresh replace it, and GetSelectedURL
		/// and HasSelectedURL count its rows.
		/// </summary>
		private	DataView	m_DvURL;

        private	keywords	m_kw;
  		/// <summary>
  		/// Holds the last four criteria passed to Filter: three keywords and then a category.
  		/// FilterKey returns this array as it is.
  		/// </summary>
  		private string[]	m_strFilter = {"","","",""};
		private	DnDDataGrid	m_dg;
        /// <summary>
        /// The last row filter expression built by Filter. Refresh applies it again so that
        /// rebuilding the view keeps the current filtering.
        /// </summary>
        private String m_sFilter;
		private bool	m_bOpen;

        /// <summary>
        /// These constants are column names in URLTable and also mapping names of grid column
        /// styles, so each one must match in both places.
        /// </summary>
        private const string STR_IMAGEFOUND = "ImageFound";
        private const string STR_VIDEOFOUND = "VideoFound";
        private const string STR_AUDIOFOUND = "AudioFound";
        private const string STR_KW1 = "KW1";
        private const string STR_KW2 = "KW2";
        private const string STR_KW3 = "KW3";
        private const string STR_USRNAME = "UsrName";
        private const string STR_PWD = "PWD";
        /// <summary>
        /// Static, so it is shared by every instance. Init resets it before each open, and
        /// CreateTable sets it so the table is built only once per open.
        /// </summary>
        private static bool bTableCreated = false;

		public URLDB(DnDDataGrid dg, keywords kw)
		{
			m_kw = kw;
			m_dg = dg;
			m_sFilter = "";
		}

		public bool IsOpened()
		{
			return m_bOpen;
		}

        /// <summary>
        /// Open the DataBase and initialize the DataGrid
        /// </summary>
		public void OpenDB()
		{
			// A second call while open does nothing, so the data already loaded is kept.
			if(!m_bOpen)
				Init();
		}

        /// <summary>
        /// Close the DataBase and save current data
        /// </summary>
		public void Close()
		{
			// The data is written to disk before the table is cleared, so the saved file still
			// holds every row.
			Save();
			
			m_DsURL.Tables[0].Clear();
			
			if(m_DvURL!=null)
			{
				m_DvURL.Dispose();
				m_DvURL = null;
			}

			if(m_DsURL!=null)
			{
				m_DsURL.Dispose();
				m_DsURL = null;
			}
			
			m_bOpen = false;
		}

        /// <summary>
        /// Save the data on disk to keep it between sessions
        /// </summary>
		private void Save()
		{
			try{
				// WriteSchema stores the column definitions in the file along with the rows, so a
				// later ReadXml gets the same column types back.
				m_DsURL.WriteXml(System.IO.Path.GetDirectoryName(Application.ExecutablePath)+"\\URLDB.xml",XmlWriteMode.WriteSchema);
			}
			catch
			{
				MessageBox.Show("Cannot write to the Url Database","Database Error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		///  Fill the Database
		/// </summary>
		/// <param name="TheDTRow"></param>
		public void AddDB(UrlDataRow TheDTRow)
		{
			// Fills in defaults for missing fields, checks that the URL parses, and adds the row
			// only if the URL is not already stored.
			DataTable urlTable = m_DsURL.Tables["URLTable"];

            // An empty URL throws to the caller instead of showing a message. In GetWebDB that
            // exception reaches the outer catch, so the remaining rows and the Save are skipped.
            if ((String.Compare(TheDTRow.sURL, "") == 0))
                throw new System.Exception();

            if ((TheDTRow.sCat == null) || (String.Compare(TheDTRow.sCat, "") == 0))
                TheDTRow.sCat = "Undefined";

            // Only an empty keyword becomes "****". A null keyword does not compare equal to "",
            // so it stays null.
            if ((String.Compare(TheDTRow.sKW1, "") == 0))
                TheDTRow.sKW1 = "****";

            if ((String.Compare(TheDTRow.sKW2, "") == 0))
                TheDTRow.sKW2 = "****";

            if ((String.Compare(TheDTRow.sKW3, "") == 0))
                TheDTRow.sKW3 = "****";


           // "None" marks missing credentials. GetCredentials treats "None" and empty values as no
           // credential.
           if(TheDTRow.sUsrName == null)
				TheDTRow.sUsrName = "None";
			if(TheDTRow.sPWD == null)
				TheDTRow.sPWD = "None";


            /* Test URI*/
			try	{
					// The Uri is built only to check the format. A bad URL shows a warning, and
					// the row is dropped without an exception.
					Uri uri = new Uri(TheDTRow.sURL);
			}
			catch (UriFormatException)
			{
				MessageBox.Show("Invalid URI:"+TheDTRow.sURL,"Database Error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// A duplicate URL is ignored without a message, so adding the same site twice leaves a
			// single row.
			if(!Contains(TheDTRow.sURL))
			{
				DataRow dr = urlTable.NewRow();
				dr["URL"] = TheDTRow.sURL;
				dr[STR_IMAGEFOUND] = TheDTRow.iImageFound;
                dr[STR_VIDEOFOUND] = TheDTRow.iVideoFound;
                dr[STR_AUDIOFOUND] = TheDTRow.iAudioFound;
				dr["Category"] = TheDTRow.sCat;
                dr[STR_KW1] = TheDTRow.sKW1;
                dr[STR_KW2] = TheDTRow.sKW2;
                dr[STR_KW3] = TheDTRow.sKW3;
                dr[STR_USRNAME] = TheDTRow.sUsrName;
                dr[STR_PWD] = TheDTRow.sPWD;
                // ID is the web service's id for the site. A value of 0 marks a row that
                // UploadWebDB has not sent yet.
                dr["ID"] = TheDTRow.iID;
 
				urlTable.Rows.Add(dr);
			}
		}

        /// <summary>
        /// Return true if the URL is in the DataBase
        /// </summary>
        /// <param name="strUrl"></param>
        /// <returns></returns>
		private bool Contains(string strUrl)
		{
			DataTable urlTable = m_DsURL.Tables["URLTable"];
			
			// Linear scan with an exact, case-sensitive string match, so URLs that differ only in
			// case or a trailing slash count as different sites.
			foreach(DataRow dr in urlTable.Rows)
			{
				if(dr["URL"].Equals(strUrl)) 
					return true;
			}
			return false;
		}

        /// <summary>
        /// Init the Database
        /// </summary>
		private void Init()
		{
			m_bOpen = true;
			// A fresh DataSet is made on every open, so rows from an earlier session come only
			// from the XML file.
			m_DsURL = new DataSet("XMLURLDB");
			bTableCreated = false;
			try
			{
				// Restore File 
				if (File.Exists(System.IO.Path.GetDirectoryName(Application.ExecutablePath)+"\\URLDB.xml") )
				{
					// The table is built from CreateTable before reading, so ReadXml fills the
					// defined columns and does not infer all of them from the file.
					if( bTableCreated == false)
						CreateTable();
					m_DsURL.ReadXml(System.IO.Path.GetDirectoryName(Application.ExecutablePath)+"\\URLDB.xml", XmlReadMode.InferSchema);
                }
                else
                {
                    MessageBox.Show("Url Database either corrupted or not available! Creating a new one.", "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Throwing here sends a missing file down the same path as an unreadable one:
                    // the catch below starts an empty table.
                    throw new System.Exception();
                }

					if( m_DsURL.Tables!=null &&
						m_DsURL.Tables.Count == 0 &&
						bTableCreated == false)
						CreateTable();

							
			}
			catch 
			{	
				// Init New File
				m_DsURL.Namespace = "Spider";
				
				// If ReadXml failed after CreateTable had already run, the flag is true and the
				// table is kept with whatever rows were read before the failure.
				if(bTableCreated == false)
					CreateTable();
					
			}
		}
        /// <summary>
        /// Create the URL database table
        /// </summary>
		private void CreateTable()
		{
            // The flag is set first so no other path in Init adds a second URLTable.
            bTableCreated = true;
			DataTable urlTable = new DataTable("URLTable");
			// Auto-incrementing local row number. It is the first column, so it is also the first
			// field of every string that UploadWebDB builds.
			DataColumn idColumn = new DataColumn("id", System.Type.GetType("System.Int32"));
			idColumn.AutoIncrement = true;
			DataColumn urlColumn = new DataColumn("URL");
			DataColumn imgColumn = new DataColumn(STR_IMAGEFOUND, System.Type.GetType("System.Int32"));
            DataColumn vidColumn = new DataColumn(STR_VIDEOFOUND, System.Type.GetType("System.Int32"));
            DataColumn audColumn = new DataColumn(STR_AUDIOFOUND, System.Type.GetType("System.Int32"));
			DataColumn catColumn = new DataColumn("Category");
			DataColumn colKw1 = new DataColumn(STR_KW1);
			DataColumn colKw2 = new DataColumn(STR_KW2);
			DataColumn colKw3 = new DataColumn(STR_KW3);
            DataColumn UsrColumn = new DataColumn(STR_USRNAME);
            DataColumn PWDColumn = new DataColumn(STR_PWD);
            // Created without a type, so it is a string column. An int written by AddDB is stored
            // as text, which is why other methods compare it with the string "0".
            DataColumn webIDColumn = new DataColumn("ID");

			// The order in which columns are added fixes the field order that UploadWebDB sends to
			// the server.
			urlTable.Columns.Add(idColumn);
			urlTable.Columns.Add(urlColumn);
			urlTable.Columns.Add(imgColumn);
            urlTable.Columns.Add(vidColumn);
            urlTable.Columns.Add(audColumn);
			urlTable.Columns.Add(catColumn);
			urlTable.Columns.Add(colKw1);
			urlTable.Columns.Add(colKw2);
			urlTable.Columns.Add(colKw3);
            urlTable.Columns.Add(UsrColumn);
            urlTable.Columns.Add(PWDColumn);
            urlTable.Columns.Add(webIDColumn);

			m_DsURL.Tables.Add(urlTable);

      	}

        /// <summary>
        /// Return the Dataset
        /// </summary>
		public DataSet DataSet
		{
			get{
				return m_DsURL;
			}
		}


        /// <summary>
        /// Event Handler - Combo in the Grid have changed -> Synchro
        /// </summary>
        /// <param name="rowChanging"></param>
        /// <param name="newValue"></param>
        /// <param name="ComboName"></param>
		public void MyComboValueChanged(int rowChanging,object newValue, String ComboName)
		{
			// Column 0 of the grid is the read-only URL column added first in
			// addCustomDataTableStyle. The row's URL is used as the key, and the combo's name is
			// used as the column to update.
			UpdateValue(m_dg[rowChanging,0].ToString(),ComboName,newValue.ToString());
		}

        /// <summary>
        /// Update the KeyWord combo in the DataGrid - Different Category -> Different Keywords
        /// </summary>
        /// <param name="sCat">Category Name</param>
        public void UpdateCombo(String sCat)
        {
            // Relies on the table style added by addCustomDataTableStyle being at index 0. It
            // reloads all three keyword lists for the given category.
            DataGridTableStyle ts1 = m_dg.TableStyles[0];
            m_kw.FillCombBox(((DataGridComboBoxColumn)ts1.GridColumnStyles[STR_KW1]).ColumnComboBox, sCat);
            m_kw.FillCombBox(((DataGridComboBoxColumn)ts1.GridColumnStyles[STR_KW2]).ColumnComboBox, sCat);
            m_kw.FillCombBox(((DataGridComboBoxColumn)ts1.GridColumnStyles[STR_KW3]).ColumnComboBox, sCat);
        }

        /// <summary>
        /// DataBase Update
        /// </summary>
        /// <param name="strURL"></param>
        /// <param name="CtrlName"></param>
        /// <param name="newValue"></param>
		private void UpdateValue(String strURL,String CtrlName, String newValue)
		{
			DataTable urlTable = m_DsURL.Tables["URLTable"];
			
			foreach(DataRow dr in urlTable.Rows)
			{
				// Only the first row with this URL changes. AcceptChanges commits the edit, and
				// Save writes the whole file to disk on every combo change.
				if(dr["URL"].Equals(strURL)) 
				{
					dr.BeginEdit();
					// CtrlName must be a column name. The combos are named after their mapping
					// names, so a combo edit writes to its own column.
					dr[CtrlName] = newValue;
					dr.EndEdit();
                    dr.AcceptChanges();
                    Save();
                    return;
				}
			}
		}

         public void addCustomDataTableStyle()
        {
            // The mapping name must equal the DataTable name so the grid applies this style to
            // URLTable.
            DataGridTableStyle ts1 = new DataGridTableStyle();
            ts1.MappingName = "URLTable";

            Int32 iWidthW = 50;
            DataGridColumnStyle cs1 = new DataGridTextBoxColumn();
            cs1.MappingName = "URL";
            cs1.ReadOnly = true;
            cs1.HeaderText = "Site Url";
            cs1.Width = 300;
            ts1.GridColumnStyles.Add(cs1);
            // Each combo column gets MyComboValueChanged as its callback, so choosing a value in
            // the grid writes it back to the DataTable and saves it.
            DataGridComboBoxColumn cs2 = new DataGridComboBoxColumn(new ComboValueChanged(this.MyComboValueChanged));
            
            cs2.MappingName = "Category";
            cs2.HeaderText = "Category";
            cs2.Width = 75;
            ts1.GridColumnStyles.Add(cs2);
			// The combo's Name is passed to UpdateValue as the column to write, so it must equal
			// the column's MappingName.
			cs2.ColumnComboBox.Name = "Category";
			m_kw.FillComboCat(cs2.ColumnComboBox);
			cs2.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            DataGridComboBoxColumn cs3 = new DataGridComboBoxColumn(new ComboValueChanged(this.MyComboValueChanged));
            cs3.MappingName = STR_KW1;
            cs3.HeaderText = "KeyWord 1";
            cs3.Width = 75;
            ts1.GridColumnStyles.Add(cs3);
            // Each keyword column sets the row height again to fit its combo plus 3 pixels. The
            // last assignment is the one that stays.
            ts1.PreferredRowHeight = cs3.ColumnComboBox.Height + 3;
            cs3.ColumnComboBox.Name = STR_KW1;
            // An empty category is passed, so the keyword lists start with whatever FillCombBox
            // gives for "" until UpdateCombo reloads them for a category.
            m_kw.FillCombBox(cs3.ColumnComboBox,"");
            cs3.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            DataGridComboBoxColumn cs4 = new DataGridComboBoxColumn(new ComboValueChanged(this.MyComboValueChanged));
            cs4.MappingName = STR_KW2;
            cs4.HeaderText = "KeyWord 2";
            cs4.Width = 75;
            ts1.GridColumnStyles.Add(cs4);
            ts1.PreferredRowHeight = cs4.ColumnComboBox.Height + 3;
            cs4.ColumnComboBox.Name = STR_KW2;
            m_kw.FillCombBox(cs4.ColumnComboBox, ""); cs4.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            DataGridComboBoxColumn cs5 = new DataGridComboBoxColumn(new ComboValueChanged(this.MyComboValueChanged));
            cs5.MappingName = STR_KW3;
            cs5.HeaderText = "KeyWord 3";
            cs5.Width = 75;
            ts1.GridColumnStyles.Add(cs5);
            ts1.PreferredRowHeight = cs5.ColumnComboBox.Height + 3;
            cs5.ColumnComboBox.Name = STR_KW3;
            m_kw.FillCombBox(cs5.ColumnComboBox, ""); cs5.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            DataGridColumnStyle cs6 = new DataGridTextBoxColumn();
            cs6.MappingName = STR_IMAGEFOUND;
            cs6.ReadOnly = true;
            cs6.HeaderText = "Pictures";
            cs6.Width = iWidthW;
            ts1.GridColumnStyles.Add(cs6);

            DataGridColumnStyle cs7 = new DataGridTextBoxColumn();
            cs7.MappingName = STR_VIDEOFOUND;
            cs7.ReadOnly = true;
            cs7.HeaderText = "Video";
            cs7.Width = iWidthW;
            ts1.GridColumnStyles.Add(cs7);

            DataGridColumnStyle cs8 = new DataGridTextBoxColumn();
            cs8.MappingName = STR_AUDIOFOUND;
            cs8.ReadOnly = true;
            cs8.HeaderText = "Audio";
            cs8.Width = iWidthW;
            ts1.GridColumnStyles.Add(cs8);

            DataGridColumnStyle cs9 = new DataGridTextBoxColumn();
            cs9.MappingName = STR_USRNAME;
            cs9.HeaderText = "User Name";
            cs9.Width = 100;
            ts1.GridColumnStyles.Add(cs9);

            DataGridColumnStyle cs10 = new DataGridTextBoxColumn();
            cs10.MappingName = STR_PWD;
            cs10.HeaderText = "Password";
            cs10.Width = 100;
            ts1.GridColumnStyles.Add(cs10);

            DataGridColumnStyle cs11 = new DataGridTextBoxColumn();
            cs11.MappingName = "ID";
            cs11.HeaderText = "ID";
            // Width 0 keeps the server id bound to the grid but not visible.
            cs11.Width = 0;
            ts1.GridColumnStyles.Add(cs11);

            m_dg.TableStyles.Add(ts1);
        }
		
		public void FillFilterCombo(ComboBox cboFilter, String sCat)
		{
			m_kw.FillCombBox(cboFilter, sCat);
			// "(All)" is appended after the real entries. Filter and GetWebDB treat it as no
			// restriction.
			cboFilter.Items.Add("(All)");
		}

		public void FillCatFilterCombo(ComboBox cboFilter)
		{
			m_kw.FillComboCat(cboFilter);
			cboFilter.Items.Add("(All)");
		}

        /// <summary>
        /// Fill the Category Combo with categories coming from the society the current user is registered.
        /// </summary>
        /// <param name="cboCat"></param>
        /// <param name="sUserKey"></param>
        /// <returns></returns>
        public string[] FillCatWordComboFromWeb(ComboBox cboCat, String sUserKey)
        {
            String[] strKeyWord = {""};

            MediaExtractorService.SetGetURL window = new MediaExtractorService.SetGetURL();
            string strDelimit = "|";
            char[] splitter = strDelimit.ToCharArray();
            string[] strKeyCat = null;
            
            try
            {
                // Each returned entry is expected to be "category|keyword". A null result means
                // the user key is not registered.
                strKeyCat = window.GetKeyWords(sUserKey);
            }
            catch
            {
                MessageBox.Show("Communication problem with the All Media Extractor Web Service. Please check your Internet connection or try again later!", "Web Service Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }


             

            if (strKeyCat == null)
            {
                MessageBox.Show("You are not registered!", "Web Service Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return strKeyCat;
            }

            strKeyWord = new string[strKeyCat.Length];

            Hashtable ht = new Hashtable();
            for (int i = 0; i < strKeyCat.Length; i++)
            {
                // The split is limited to 2 parts, so only the first pipe separates category from
                // keyword. For example, "Sport|golf|pro" gives the category "Sport" and the
                // keyword "golf|pro".
                string[] fields = strKeyCat[i].Split(splitter, 2);
                strKeyWord[i] = fields[1];
                // The Hashtable keeps each category to a single combo entry, even though the list
                // holds one entry per keyword.
                if (!ht.ContainsKey(fields[0]))
                {
                    cboCat.Items.Add(fields[0]);
                    ht.Add(fields[0], null);
                }
            }

            cboCat.Items.Add("(All)");

            // The raw "category|keyword" array is returned so the caller can pass it to
            // FillKeyWordCombo when a category is chosen.
            return strKeyCat;
        }

        /// <summary>
        /// Fill the second Combo with every keywords corresponding to the selected category
        /// </summary>
        /// <param name="cboKW1"></param>
        /// <param name="strKeyCat"></param>
        /// <param name="strCat"></param>
        public void FillKeyWordCombo(ComboBox cboKW1, String[] strKeyCat, String strCat)
        {
            string strDelimit = "|";
            char[] splitter = strDelimit.ToCharArray();
            // The list is rebuilt from scratch each time, so keywords from the previously chosen
            // category do not stay.
            cboKW1.Items.Clear();
            for (int i = 0; i < strKeyCat.Length; i++)
            {
                string[] fields = strKeyCat[i].Split(splitter, 2);
                // The category match is case-sensitive and exact. Each keyword is the text after
                // the first pipe.
                if (fields[0].Equals(strCat))
                    cboKW1.Items.Add(fields[1]);
            }
            cboKW1.Items.Add("(All)");
        }

        /// <summary>
        /// Escape a value used inside a quoted row filter literal
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        private static String EscapeFilterValue(String sValue)
        {
            // Doubling single quotes keeps a value from ending the quoted literal early. For
            // example, O'Brien becomes 'O''Brien' in the row filter.
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Filter according to selected criterias
        /// </summary>
        /// <param name="strFilter"></param>
        public void Filter(String[] strFilter)
        {
            // strFilter must have at least four entries. Indexes 0 to 2 are keywords and index 3
            // is a category, and "" or "(All)" skips a criterion. For example,
            // {"news","","","Sport"} gives "(KW1='news' OR KW2='news' OR KW3='news') AND
            // Category='Sport'".
            String filter = "";
            m_strFilter = strFilter;
            // A keyword matches if it is in any of the three keyword columns, and each non-empty
            // criterion is joined with AND.
            if((strFilter[0] != "")&&(strFilter[0] != "(All)")) 
                filter +=  "(KW1='" + EscapeFilterValue(strFilter[0]) + "' OR KW2='" + EscapeFilterValue(strFilter[0]) + "' OR KW3='" + EscapeFilterValue(strFilter[0]) + "')";
            
            if((strFilter[1] != "")&&(strFilter[1] != "(All)")) 
            {
                if (filter != "") 
                    filter += (" AND ");
                filter += "(KW1='" + EscapeFilterValue(strFilter[1]) + "' OR KW2='" + EscapeFilterValue(strFilter[1]) + "' OR KW3='" + EscapeFilterValue(strFilter[1]) + "')";
            }

            if((strFilter[2] != "")&&(strFilter[2] != "(All)"))
            {
                if (filter != "") 
                    filter += (" AND ");
                filter += "(KW1='" + EscapeFilterValue(strFilter[2]) + "' OR KW2='" + EscapeFilterValue(strFilter[2]) + "' OR KW3='" + EscapeFilterValue(strFilter[2]) + "')";
            }
            
            if((strFilter[3] != "")&&(strFilter[3] != "(All)"))
            {
                if (filter != "") 
                    filter += (" AND ");
                filter += "Category='" + EscapeFilterValue(strFilter[3]) + "'";
            }

            // A new view is made on each call and bound to the grid. An empty filter string shows
            // every row.
            m_DvURL = new DataView(m_DsURL.Tables["URLTable"]);
            m_DvURL.RowFilter = filter;
            
            // Stops the grid from showing an empty row for adding new entries, so rows come in
            // only through AddDB.
            m_DvURL.AllowNew = false;

            m_sFilter = filter;

            m_dg.DataSource = m_DvURL;
        }

        /// <summary>
        /// Copy all database to the web server
        /// </summary>
        /// <param name="m_ProgStep"></param>
        /// <param name="bPassword">True if the site credentials may be sent</param>
        /// <param name="sUserKey"></param>
		public void UploadWebDB(Utilities.fProgStep m_ProgStep, bool bPassword, String sUserKey)
		{
            DataTable urlTable = m_DsURL.Tables["URLTable"];
            ArrayList arrURL = new ArrayList();


            foreach(DataRow dr in urlTable.Rows)
            {
                // Only rows whose ID is still "0" are sent, so rows already known to the server
                // are not uploaded again.
                if (dr["ID"].Equals("0"))
                {
                    String strTmp = "";
                    // Every column is joined with "|" in table order, starting with the local id.
                    // The values themselves are not escaped.
                    for (int i = 0; i < dr.ItemArray.Length; i++)
                    {
                        if (i > 0) strTmp += "|";
                        if (urlTable.Columns[i].ColumnName == STR_USRNAME || urlTable.Columns[i].ColumnName == STR_PWD)
                        {
                            // When bPassword is false, both the user name and the password are
                            // sent as "None", so the credentials stay on the client.
                            if (!bPassword) 
                            {
                                strTmp += "None";
                                continue;
                            }
                        }
                        strTmp += dr[i].ToString();
                    }
                    arrURL.Add(strTmp);
                }
            }
            if (arrURL.Count > 0)
            {
                string[] strURL = new String[arrURL.Count];
                Int32 intIndex = 0;
                foreach (Object item in arrURL)
                {
                    strURL[intIndex] = (String)item;
                    intIndex++;
                }
                // m_ProgStep is called to move the caller's progress display on between the upload
                // stages.
                m_ProgStep();
                SetGetURL window = new SetGetURL();
                m_ProgStep();
                String[] strRetour = window.SetUrl(strURL, sUserKey);
                // The returned ids are used only if there is one per row sent. They are then given
                // out in the same table order as the upload, so the first unsent row gets
                // strRetour[0], and so on.
                if (strRetour.Length > 0 && strRetour.Length == strURL.Length)
                {
                    intIndex = 0;
                    foreach (DataRow dr in urlTable.Rows)
                    {
                        if (dr["ID"].Equals("0"))
                        {
                            dr.BeginEdit();
                            dr["ID"] = Int32.Parse(strRetour[intIndex]);
                            dr.EndEdit();
                            dr.AcceptChanges();
                            intIndex++;
                        }
                    }
                    // Saving only after the ids are stored means a failed or mismatched reply
                    // leaves the rows marked "0" for the next upload.
                    Save();
                }
            }
		}

        /// <summary>
        /// Copy database from webserver to the current client
        /// </summary>
        /// <param name="sKW1"></param>
        /// <param name="sCat"></param>
        /// <param name="m_ProgStep"></param>
		public void GetWebDB(String sKW1, String sCat, Utilities.fProgStep m_ProgStep)
		{
            // "(All)" from the filter combos means no restriction, so it is sent as an empty
            // criterion. Both criteria are lowercased before being sent.
            if (sKW1 == "(All)") sKW1 = "";
            if (sCat == "(All)") sCat = "";

            try
            {
                SetGetURL window = new SetGetURL();
                m_ProgStep();
                string[] strRetour = window.GetUrlID(sKW1.ToLower(), sCat.ToLower());
                if (strRetour.Length > 0)
                {
                    ArrayList arrURL = new ArrayList();
                    string[] strToCheck;
                    string strDelimit = "|";
                    char[] splitter = strDelimit.ToCharArray();

                    UrlDataRow TheDTRow = new UrlDataRow();
                    DataTable urlTable = m_DsURL.Tables["URLTable"];
                    int iMaxURL;
                    // When SpiderSettings.bDemoVersion is set, at most 5 new ids are requested.
                    // Otherwise the limit is the number of ids returned, so it never stops the
                    // loop.
                    if (SpiderSettings.bDemoVersion) iMaxURL = 5;
                    else iMaxURL = strRetour.Length;

                    for (int i = 0; i < strRetour.Length; i++)
                    {
                        bool bFound = false;
                        foreach (DataRow dr in urlTable.Rows)
                        {
                            // An id is skipped if any local row already has it in the ID column.
                            // It is compared as a string.
                            if (dr["ID"].Equals(strRetour[i]))
                                bFound = true;
                        }
                        if (!bFound && iMaxURL > 0)
                        {
                            arrURL.Add(strRetour[i]);
                            iMaxURL--;
                        }
                    }
                    if (arrURL.Count > 0)
                    {
                        string[] ids = new string[arrURL.Count];
                        int intIndex = 0;
                        foreach (Object item in arrURL)
                        {
                            ids[intIndex] = (String)item;
                            intIndex++;
                        }
                        m_ProgStep();
                        // The second call fetches full records only for the ids that are not yet
                        // stored locally.
                        strRetour = window.GetUrlFromID(ids);
                        m_ProgStep();
                        if (strRetour.Length > 0)
                        {
                            for (int i = 0; i < strRetour.Length; i++)
                            {
                                // Each record is split into at most 12 fields: server id, URL,
                                // three keywords, image, video and audio counts, category, user
                                // name, password, and the rest. Field 11 is not read.
                                strToCheck = strRetour[i].Split(splitter, 12);
                                TheDTRow.iID = Int32.Parse(strToCheck[0]);
                                TheDTRow.sURL = strToCheck[1];
                                TheDTRow.sKW1 = strToCheck[2];
                                TheDTRow.sKW2 = strToCheck[3];
                                TheDTRow.sKW3 = strToCheck[4];
                                TheDTRow.iImageFound = Int32.Parse(strToCheck[5]);
                                TheDTRow.iVideoFound = Int32.Parse(strToCheck[6]);
                                TheDTRow.iAudioFound = Int32.Parse(strToCheck[7]);
                                TheDTRow.sCat = strToCheck[8];
                                TheDTRow.sUsrName = strToCheck[9];
                                TheDTRow.sPWD = strToCheck[10];
                                // The same UrlDataRow is reused for every record. Each field is
                                // assigned again before AddDB, so no value from the previous
                                // record remains.
                                AddDB(TheDTRow);
                            }
                            Save();
                            m_ProgStep();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("No match for this KeyWord!", "Search Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch
            {
                // Any exception in the whole exchange shows this one message. That includes a
                // failed parse or the empty-URL exception from AddDB.
                MessageBox.Show("Connection problem with the Web Service!", "Web Service Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
		}

        /// <summary>
        /// Refresh the DataView
        /// </summary>
		public void Refresh()
		{
			Save();
			// The view is rebuilt from the table after saving, so rows added or deleted since the
			// last Filter become visible with the same filter applied.
			m_DvURL = new DataView(m_DsURL.Tables["URLTable"]);
            if (m_sFilter != "")
            {
                m_DvURL.RowFilter = m_sFilter;
            }
			m_DvURL.AllowNew = false;

			m_dg.DataSource = m_DvURL;
		}

        /// <summary>
        /// Return the selected URL from the View and Send it back to the Browser
        /// </summary>
        /// <param name="dg"></param>
        /// <returns></returns>
		public ArrayList GetSelectedURL(DnDDataGrid dg)
		{
			// Collects the positions of the selected grid rows within the current view, as ints,
			// not the URL strings.
			ArrayList a = new ArrayList();

			// Only rows up to the view's count are checked, so this relies on Filter or Refresh
			// having bound m_DvURL to the grid.
			for(int i = 0; i < m_DvURL.Count;i++)
			{
				if (dg.IsSelected(i) == true)
				{
					a.Add(i);
				}
			}
			
			return a;
		}

        /// <summary>
        /// Return true if there is at least one item selected in the dataView
        /// </summary>
        /// <param name="dg"></param>
        /// <returns></returns>
		public bool HasSelectedURL(DnDDataGrid dg)
		{
			for(int i = 0; i < m_DvURL.Count;i++)
			{
				if (dg.IsSelected(i) == true)
				{
					return true;
				}
			}
			
			return false;
		}

        /// <summary>
        /// Return the current filter criterias
        /// </summary>
        public string[] FilterKey
        {
            get
            {
                return m_strFilter;
            }
        }

        /// <summary>
        /// Delete a URL fromthe database
        /// </summary>
        /// <param name="strURL"></param>
		public void Delete(string strURL)
		{
			// Trailing spaces are trimmed so that a URL copied from a padded cell still matches
			// the stored value.
			strURL = strURL.TrimEnd(" ".ToCharArray());
			DataTable urlTable = m_DsURL.Tables["URLTable"];
			
			foreach(DataRow dr in urlTable.Rows)
			{
				if(dr["URL"].Equals(strURL)) 
				{
					// Delete followed by AcceptChanges removes the row at once. The change reaches
					// disk only at the next Save, from Refresh, Close or UpdateValue.
					dr.Delete();
					dr.AcceptChanges();
                    return;
				}
			}
		}
        
        /// <summary>
        /// Return the current Site Credential in order to get authentication if needed.
        /// </summary>
        /// <param name="strURL"></param>
        /// <returns></returns>
        public SiteCredentencial GetCredentials(string strURL)
        {
            // Returns empty strings when nothing matches. Stored values of "None" or "" are also
            // treated as no credential.
            SiteCredentencial siteCred = new SiteCredentencial();
           
            try
            {
                siteCred.sPWD = "";
			    siteCred.sUsrName = "";
			    

			    strURL = strURL.TrimEnd(" ".ToCharArray());
			    DataTable urlTable = m_DsURL.Tables["URLTable"];
                // Get the right entry for the current URL
			    foreach(DataRow dr in urlTable.Rows)
			    {
					// The first pass looks for an exact match on the URL. It returns the first
					// matching row, even if that row has no credentials.
					if(dr["URL"].Equals(strURL)) 
					{
						if(!dr[STR_USRNAME].Equals("None")&& !dr[STR_USRNAME].ToString().Equals(""))
							siteCred.sUsrName = dr[STR_USRNAME].ToString();
						if(!dr[STR_PWD].Equals("None")&& !dr[STR_PWD].ToString().Equals(""))
							siteCred.sPWD = dr[STR_PWD].ToString();

                        return siteCred;
					}
			    }
                // If not found Get the host name and compare with the current url's
			    string sHost = new Uri(strURL).Host;
			    foreach(DataRow dr in urlTable.Rows)
			    {
				    try
				    {
					    Uri uri = new Uri(dr["URL"].ToString());
					    if(String.Compare(sHost, uri.Host, true) == 0)
					    {
						    if(!dr[STR_USRNAME].Equals("None")&& !dr[STR_USRNAME].ToString().Equals(""))
							    siteCred.sUsrName = dr[STR_USRNAME].ToString();
						    if(!dr[STR_PWD].Equals("None")&& !dr[STR_PWD].ToString().Equals(""))
							    siteCred.sPWD = dr[STR_PWD].ToString();

                            return siteCred;
					    }
				    }
				    catch {}
			    }
            }
            catch{}
			// If strURL itself cannot be parsed, the outer catch leads here, and the empty
			// credentials are returned.
			return siteCred;
		}
	
	}
}
