// Stand-in for the Microsoft Office type libraries (Office, Excel, PowerPoint and Word interop):
// only the enumerations that All Media Extractor names, with Office's own values. Office itself
// is started late-bound by ProgID, which Mono cannot activate.
namespace Microsoft.Office.Core
{
	public enum MsoTriState
	{
		msoTrue = -1,
		msoFalse = 0
	}
}

namespace Microsoft.Office.Interop.Excel
{
	public enum XlFileFormat
	{
		xlHtml = 44
	}

	public enum XlSaveAsAccessMode
	{
		xlNoChange = 1
	}
}

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpWindowState
	{
		ppWindowMinimized = 2
	}

	public enum PpSaveAsFileType
	{
		ppSaveAsHTML = 12
	}
}

// named by the usings of OfficeUtils/Word.cs and Utility.cs: a namespace is there only with a type in it
namespace Microsoft.Office.Interop.Word
{
	public enum WdSaveFormat
	{
		wdFormatHTML = 8
	}
}
