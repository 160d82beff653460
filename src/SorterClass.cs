using System;
using System.Collections;
using System.Windows.Forms;

namespace Spider
{
	/* Compares the items of listViewUrl by one column: the counts of pictures, video and audio as numbers, the rest as text */
	public class SorterClass : IComparer
	{
		private int m_iColumn;
		private SortOrder m_Order;

		public SorterClass(int iColumn, SortOrder Order)
		{
			m_iColumn = iColumn;
			m_Order = Order;
		}
		public int Compare(object x, object y)
		{
			string strX = GetColumnText((ListViewItem) x);
			string strY = GetColumnText((ListViewItem) y);
			int iX, iY;
			int iResult;
			if (int.TryParse(strX, out iX) && int.TryParse(strY, out iY))
				iResult = iX.CompareTo(iY);
			else
				iResult = String.Compare(strX, strY, true);
			if (m_Order == SortOrder.Ascending)
				return iResult;
			else
				return -iResult;
		}
		private string GetColumnText(ListViewItem item)
		{
			if (m_iColumn < item.SubItems.Count)
				return item.SubItems[m_iColumn].Text;
			return "";
		}
	}
}
