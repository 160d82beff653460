using System.Windows.Forms;

namespace Utilities
{
	/// <summary>
	/// Summary description for DirData.
	/// </summary>
	public class DirData
	{
	}
}
