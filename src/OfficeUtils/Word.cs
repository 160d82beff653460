/*
 * Drives Word through late binding by ProgID to save a document as HTML, with its extracted files,
 * in a folder whose path it returns. A static field holds one shared Word: GetWord creates it on
 * first use, and ProcessDocument opens, saves, closes and releases one document on it.
 * ReleaseInstance quits Word and clears the field, so the next GetWord starts afresh. Word2003
 * repeats the pattern with its own static field.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.Reflection;

namespace OfficeUtils
{
	#region /// <!-------------------------- Office 2003 -------------------------------->

	public class Word : Office
	{
		private static Office m_Office = null;
		private object WordDoc = null;
		/// <summary>
		/// Construct runs only while the shared field is null, so a Word built after GetWord has
		/// filled it does not start Word again.
		/// </summary>
		public Word() : base()
		{
			if(m_Office == null)
			{
				m_InstanceName = Utilities.Utils.WRDAPP;
				Construct();
			}
		}
		public static Office GetWord()
		{
			if(m_Office == null)
				m_Office = new Word();			
			return m_Office;
		}

		override protected void CreateInstance()
		{
			m_OfficeType = Type.GetTypeFromProgID(m_InstanceName);
			m_Instance = Activator.CreateInstance(m_OfficeType);
			m_OfficeType.InvokeMember("Visible",BindingFlags.SetProperty, null, m_Instance, objFalse);
		}
		/// <summary>
		/// Declared with new rather than override, so this Quit step runs only through a Word-typed
		/// reference; the field is cleared in finally even if Quit fails.
		/// </summary>
		new public void ReleaseInstance()
		{
			try
			{
				// shutdown application
				try{m_OfficeType.InvokeMember("Quit", BindingFlags.InvokeMethod, null, m_Instance, objTrue);}
				catch(System.Exception ex){System.Console.WriteLine(ex.Message);}
			}
			finally
			{
				base.ReleaseInstance();
				m_Office = null;
			}
		}

		// render word doc to an htm document and extract files to directory
		// Specify: Current directory or not
		public override string ProcessDocument(string DocPath, bool bCurrentDir)
		{
			m_DocumentReturnPath = "";
			try
			{
				WordDoc = m_Instance.GetType().InvokeMember("Documents", BindingFlags.GetProperty, null, m_Instance, null);
				WordDoc = WordDoc.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, WordDoc, new Object[1]{DocPath});
				object missing = System.Reflection.Missing.Value;
				object[] oSaveArgs = new object[11];
				if(bCurrentDir)
				{
					// The folder sits beside the source and takes its name, so C:\docs\report.doc
					// renders into C:\docs\report.
					m_DocumentReturnPath = System.IO.Path.GetDirectoryName(DocPath) + "\\" + System.IO.Path.GetFileNameWithoutExtension(DocPath);
				}
				else
					m_DocumentReturnPath = CreateTargetDirectory();
				// Word writes temp.htm and its supporting files into the chosen folder; arguments
				// passed as Missing take Word's defaults.
				oSaveArgs[0] = m_DocumentReturnPath + "\\temp.htm"; //fullpath and filename
				oSaveArgs[1] = (int)WdSaveFormat.wdFormatHTML;
				oSaveArgs[2] = missing;
				oSaveArgs[3] = missing;
				oSaveArgs[4] = missing;
				oSaveArgs[5] = missing;
				oSaveArgs[6] = missing;
				oSaveArgs[7] = missing;
				oSaveArgs[8] = missing;
				oSaveArgs[9] = missing;
				oSaveArgs[10] = missing;
				// 0 -- fileName
				// 1 -- filter
				// 2 -- lock comments
				// 3 -- pwd
				// 4 -- add to recent files
				// 5 -- write passwd
				// 6 -- read only 
				// 7 -- embed true type font
				// 8 -- save native picture format
				// 9 -- save forms data
				// 10 -- save aoce

				m_OfficeType.InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, WordDoc, oSaveArgs);
			}
			catch(System.Exception ex)
			{
				// Errors are only logged, and the chosen path is still returned; it stays empty if
				// the failure came before a folder was chosen.
				System.Console.WriteLine(ex.Message);
			}
			finally
			{
				if(WordDoc != null)
				{
					try
					{
						m_OfficeType.InvokeMember("Close", BindingFlags.InvokeMethod, null, WordDoc, null);
					}
					catch(System.Exception ex)
					{
						System.Console.WriteLine(ex.Message);
					}
					finally
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(WordDoc);
						WordDoc = null;
					}
				}
			}
			return m_DocumentReturnPath;
		}

	}
	// create application/word as type
	public class Word2003 : Word
	{
		/// <summary>
		/// This field is separate from Word's private one, so each class's GetWord yields its own
		/// object.
		/// </summary>
		private static Office m_Office = null;
		public Word2003() : base()
		{
		}
		new public static Office GetWord()
		{
			if (m_Office == null)
				m_Office = new Word2003();
			return m_Office;
		}
		new public void ReleaseInstance()
		{
			base.ReleaseInstance();
			m_Office = null;
		}
	}
	#endregion
}
