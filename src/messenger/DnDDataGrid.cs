using System;
using System.Reflection;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// DataGrid of the URL database: keeps the keyword combos on the current row's category
	/// and lets the selected rows' URLs be dragged out as text.
	/// </summary>
	public class DnDDataGrid : DataGrid
	{
		private URLDB m_URLDB;
		private bool m_bCanDrag;

		/// <summary>
		/// The database shown in the grid
		/// </summary>
		/// <param name="urldb"></param>
		public void SetURLDB(URLDB urldb)
		{
			m_URLDB = urldb;
		}

		/// <summary>
		/// The URL of the current row, "" when there is none
		/// </summary>
		public string SelectedUrl
		{
			get
			{
				if (RowCount() == 0 || CurrentRowIndex < 0 || CurrentRowIndex >= RowCount())
					return "";
				return this[CurrentRowIndex, 0].ToString();
			}
		}

		/// <summary>
		/// Number of rows of the shown view
		/// </summary>
		/// <returns></returns>
		private int RowCount()
		{
			if (DataSource == null || TableStyles.Count == 0)
				return 0;
			return ((CurrencyManager) BindingContext[DataSource, DataMember]).Count;
		}

		/// <summary>
		/// Current cell changed (a new row, or a cell of a row whose category was just chosen):
		/// the keyword combos offer the keywords of the row's category
		/// </summary>
		/// <param name="e"></param>
		protected override void OnCurrentCellChanged(EventArgs e)
		{
			if (m_URLDB != null && CurrentRowIndex >= 0 && CurrentRowIndex < RowCount())
				m_URLDB.UpdateCombo(this[CurrentRowIndex, 1].ToString());
			base.OnCurrentCellChanged(e);
		}

		/// <summary>
		/// Mono's DataGrid: when a first row comes into an empty list, the grid moves to that row before
		/// it has made it, fails (the DataView swallows the error) and stays inside its current cell change,
		/// so that no cell can be chosen any more. A new data source makes the rows anew: end that change.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			foreach (string sField in new string[] {"setting_current_cell", "from_positionchanged_handler"})
			{
				FieldInfo fi = typeof(DataGrid).GetField(sField, BindingFlags.Instance | BindingFlags.NonPublic);
				if (fi != null)
					fi.SetValue(this, false);
			}
			base.OnDataSourceChanged(e);
		}

		/// <summary>
		/// Only the left button chooses cells and rows, as on Windows: the right one opens the grid's menu
		/// on the rows selected (Mono's DataGrid would take it as a click and unselect them)
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			base.OnMouseDown(e);
			m_bCanDrag = true;
		}

		/// <summary>
		/// The mouse leaves the grid with the button down: drag the selected rows' URLs
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!m_bCanDrag || e.Button != MouseButtons.Left || ClientRectangle.Contains(e.X, e.Y))
				return;

			m_bCanDrag = false;
			string sData = "";
			if (m_URLDB != null)
			{
				foreach (Object o in m_URLDB.GetSelectedURL(this))
					sData += this[(int) o, 0].ToString() + "\r\n";
			}
			if (sData == "")
				sData = SelectedUrl;
			if (sData != "")
				DoDragDrop(sData, DragDropEffects.Copy);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_bCanDrag = false;
			base.OnMouseUp(e);
		}
	}
}
