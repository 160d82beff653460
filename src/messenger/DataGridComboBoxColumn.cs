using System;
using System.Drawing;
using System.Windows.Forms;

namespace Spider
{
	/// <summary>
	/// DataGrid column whose cells are edited with a ComboBox.
	/// A choice is written to the cell and reported to the owner through ComboValueChanged.
	/// </summary>
	public class DataGridComboBoxColumn : DataGridTextBoxColumn
	{
		/// <summary>
		/// The ComboBox shown over the cell being edited; its Name tells the owner which column changed.
		/// </summary>
		public ComboBox ColumnComboBox;

		private ComboValueChanged m_ComboValueChanged;
		private CurrencyManager m_Source;
		private int m_iRowNum;
		private bool m_bEditing;
		private bool m_bSetting;

		public DataGridComboBoxColumn(ComboValueChanged comboValueChanged)
		{
			m_ComboValueChanged = comboValueChanged;
			m_iRowNum = -1;

			ColumnComboBox = new ComboBox();
			ColumnComboBox.Visible = false;
			ColumnComboBox.SelectedIndexChanged += new EventHandler(ColumnComboBox_SelectedIndexChanged);
		}

		/// <summary>
		/// Show the ComboBox over the cell, on the cell's value
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			DataGrid dg = this.DataGridTableStyle.DataGrid;

			if (readOnly || this.ReadOnly || rowNum < 0 || rowNum >= source.Count)
			{
				base.Edit(source, rowNum, bounds, true, instantText, cellIsVisible);
				return;
			}

			if (ColumnComboBox.Parent != dg)
				dg.Controls.Add(ColumnComboBox);

			m_Source = source;
			m_iRowNum = rowNum;

			m_bSetting = true;
			ColumnComboBox.SelectedIndex = ColumnComboBox.FindStringExact(GetColumnValueAtRow(source, rowNum).ToString());
			m_bSetting = false;

			ColumnComboBox.Bounds = bounds;
			ColumnComboBox.Visible = cellIsVisible;
			ColumnComboBox.BringToFront();
			if (cellIsVisible)
				ColumnComboBox.Focus();
			m_bEditing = true;
		}

		/// <summary>
		/// The choice is already in the cell: just leave the cell
		/// </summary>
		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			HideComboBox();
			return base.Commit(dataSource, rowNum);
		}

		protected override void Abort(int rowNum)
		{
			HideComboBox();
			base.Abort(rowNum);
		}

		protected override void ConcedeFocus()
		{
			HideComboBox();
			base.ConcedeFocus();
		}

		private void HideComboBox()
		{
			m_bEditing = false;
			if (ColumnComboBox.Visible)
			{
				ColumnComboBox.Visible = false;
				ColumnComboBox.Bounds = Rectangle.Empty;
			}
		}

		/// <summary>
		/// A new choice in the ComboBox, by mouse or keyboard: write it to the cell and tell the owner.
		/// Taken here rather than at Commit, which Mono's DataGrid calls only when the cell is left,
		/// nor on SelectionChangeCommitted, which Mono's ComboBox raises for a mouse choice only.
		/// </summary>
		private void ColumnComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_bSetting || !m_bEditing || ColumnComboBox.SelectedIndex < 0)
				return;

			object newValue = ColumnComboBox.SelectedItem.ToString();
			if (newValue.Equals(GetColumnValueAtRow(m_Source, m_iRowNum).ToString()))
				return;

			SetColumnValueAtRow(m_Source, m_iRowNum, newValue);
			if (m_ComboValueChanged != null)
				m_ComboValueChanged(m_iRowNum, newValue, ColumnComboBox.Name);
		}
	}
}
