/*
 * Declares the delegate, enum and struct types the Spider namespace shares; the automator code
 * uses AutomatorType to pick its concrete class and fProgStepDown to hand the form's progress
 * callback to the parser.
 */
using System.Windows.Forms;

namespace Spider
{
	public delegate void btn_AddToTreePanel (Control ctrl);
	public delegate int btn_AddToTreeView(TreeNode node);
	/// <summary>
	/// WebAutomator.Start binds this to the form's ProgessStepDown and stores it in HtmlParser's
	/// static m_ProgStepDown, so all parsers share that one callback.
	/// </summary>
	public delegate void fProgStepDown (string strUrl);
	/// <summary>
	/// Automator.GetAutomator builds a WebAutomator only for WebAutomator; any other value,
	/// LocalAutomator included, yields a LocalAutomator.
	/// </summary>
	public enum AutomatorType {WebAutomator, LocalAutomator};
	public delegate void fCustom ();
   
    /// <summary>
    /// Being a struct, it is copied on each assignment, so changing a copy leaves the original
    /// unchanged.
    /// </summary>
    public struct SiteCredentencial
    {
        public string sUsrName;
        public string sPWD;
    }
    public enum MediaType {Audio, Video, Picture, Other};
    public enum MediaStatus {Inactive, Active};
	public struct MediaData {
		public MediaType MType;
		public MediaStatus MStatus;
		public string MediaDesc;
		public string MediaExt;
	}
    public enum SaveMediaType { OneDir, ManyDir};
    public enum SaveDBType { All, Checked, OnlyMedia };
	public delegate void fSaveMedia(SaveMediaType smType, bool bChecked, bool bFolder, string sZipFileName);

	public struct UrlStatusListItem {
		public string strUrl;
		public bool bHasToQuit;
		public bool bHasFinished;
		public bool bIsClosed;
		public long lTimeSinceLastWork;
	}
	public struct CatDataRow
	{
		public string sCat;
		public int iID;
	}
	public struct KWDataRow
	{
		public string sCat;
		public string sKW1;
		public int iWeight;
		public int iID;
	}
	public struct SettingsDataRow
	{
		public string sName;
		public string sCF;
		public int iMaxUrlDepth;
		public int iMaxNUrl;
		public int iMaxItemsURL;
		public string sDate;
		public int iID;
	}

	public struct UrlDataRow
	{
		public string sURL;
		public int iImageFound;
		public int iVideoFound;
		public int iAudioFound;
		public string sCat;
		public string sKW1;
		public string sKW2;
		public string sKW3;
		public string sUsrName;
		public string sPWD;
		public int iID;//not use directly from the url, but search in the DB in order
					//to update that url with the values contained in here.
	}
	public interface IDirFolder {
		void UpdateImagePath (string strPath);
	}
    public delegate void ComboValueChanged(int changingRow, object newValue, string ComboName);
}
