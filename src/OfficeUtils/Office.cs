/*
 * Turns Office documents into HTML by driving Excel or PowerPoint through late-bound COM calls.
 * GetOffice maps a file extension to a cached application wrapper, choosing the 2003 subclass when
 * the registry reports version 11 or later, and stores that wrapper in a static slot per
 * application. Callers then pass each file to ProcessDocument, which opens it, saves it as
 * temp.htm in a target directory and returns that directory. CloseAllInstances is meant to run
 * once all files are done, so that each cached wrapper's ReleaseInstance runs and its slot is
 * cleared.
 */
namespace OfficeUtils
{
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using System.IO;
    using Utilities;

    /// <summary>
    /// Base for the application wrappers: a subclass sets m_InstanceName and calls Construct, after
    /// which m_Instance and m_OfficeType hold the running application until ReleaseInstance.
    /// </summary>
    public abstract class Office
    {
        // for Excel/PowerPoint Opens and Prints
        protected object m_Instance = null;
        /// <summary>
        /// ProgID read by Type.GetTypeFromProgID in the subclasses' CreateInstance; subclasses set
        /// it from Utils before calling Construct.
        /// </summary>
        protected string m_InstanceName = null;

        // let individual classes put in temp dir
        // could be directory or filename
        protected string m_DocumentReturnPath = null;
        /// <summary>
        /// Late-bound type of the application; the ProcessDocument overrides also use it to invoke
        /// SaveAs and Close on document objects.
        /// </summary>
        protected System.Type m_OfficeType = null;
        /// <summary>
        /// Single-element argument arrays for InvokeMember, filled by InitVal, so a one-value
        /// property set can be passed without building a new array; the Mso pair holds the Office
        /// tri-state enum, the obj pair plain booleans.
        /// </summary>
        protected object[] MsoFalse = new object[1];
        protected object[] MsoTrue= new object[1];
        protected object[] objFalse = new object[1];
        protected object[] objTrue = new object[1];
        protected object[] objMissing = new object[1];
        /// <summary>
        /// Type.Missing, passed for optional COM parameters that should keep their defaults.
        /// </summary>
        protected object o = System.Type.Missing;

        public Office()
        {
        }

        /// <summary>
        /// Called from subclass constructors once m_InstanceName holds the ProgID, since
        /// CreateInstance reads it.
        /// </summary>
        protected void Construct()
        {
            CreateInstance();

            InitVal();
        }

        public static bool IsOfficeFile(string sExtension)
        {
            // Exact, case-sensitive match without a leading dot against the seven entries of
            // STRARRAY_OFFICEEXT: "xls" gives true, while "XLS", ".xls" and "zip" give false.
            for (int i=0; i<STRARRAY_OFFICEEXT.Length; i++)
                if (STRARRAY_OFFICEEXT[i].Equals(sExtension))
                    return true;
            return false;
        }

        public const string STRXLT = "xlt";
        public const string STRXLS = "xls";
        public const string STRDOT = "dot";
        public const string STRDOC = "doc";
        public const string STRPPT = "ppt";
        public const string STRPPS = "pps";
        public const string STRPOT = "pot";
        public const string STRZIP = "zip";

        /// <summary>
        /// Wrappers handed out by GetOffice, kept so CloseAllInstances can release them; each flag
        /// records whether its slot holds the 2003 subclass, which decides the cast used when
        /// closing.
        /// </summary>
        private static Office m_PPT = null;
        private static Office m_XL = null;
        private static Office m_WRD = null;
        private static bool b_PPT2003 = false;
        private static bool b_XL2003 = false;
        private static bool b_WRD2003 = false;
        private static string [] STRARRAY_OFFICEEXT = { STRXLT, STRXLS, STRDOT, STRDOC, STRPPT, STRPPS, STRPOT };

        public static Office GetOffice(string sExtension)
        {
            // Returns null for an unlisted extension or when the Utils flag for that application
            // is false. Otherwise a registry version of 11 or more picks the 2003 class, e.g. 11
            // gives Excel2003 and 10 gives Excel. The extensions of one application share
            // identical handling.
            Office o = null;

            switch (sExtension)
            {
                case STRXLS:
                    if (!Utils.m_bXL)
                        break;
                    if (Utils.GetVersionFromReg(Utils.XLAPP) >= 11)
                    {
                        o = Excel2003.GetExcel();
                        b_XL2003 = true;
                    }
                    else
                        o = Excel.GetExcel();
                    m_XL = o;
                    break;
                case STRXLT:
                    if (!Utils.m_bXL)
                        break;
                    if (Utils.GetVersionFromReg(Utils.XLAPP) >= 11)
                    {
                        o = Excel2003.GetExcel();
                        b_XL2003 = true;
                    }
                    else
                        o = Excel.GetExcel();
                    m_XL = o;
                    break;
                case STRDOC:
                    if (!Utils.m_bWrd)
                        break;
                    if (Utils.GetVersionFromReg(Utils.WRDAPP) >= 11)
                    {
                        o = Word2003.GetWord();
                        b_WRD2003 = true;
                    }
                    else
                        o = Word.GetWord();
                    m_WRD = o;
                    break;
                case STRDOT:
                    if (!Utils.m_bWrd)
                        break;
                    if (Utils.GetVersionFromReg(Utils.WRDAPP) >= 11)
                    {
                        o = Word2003.GetWord();
                        b_WRD2003 = true;
                    }
                    else
                        o = Word.GetWord();
                    m_WRD = o;
                    break;
                case STRPPT:
                    if (!Utils.m_bPpt)
                        break;
                    if (Utils.GetVersionFromReg(Utils.PPTAPP) >= 11)
                    {
                        o = PowerPoint2003.GetPPT();
                        b_PPT2003 = true;
                    }
                    else
                        o = PowerPoint.GetPPT();
                    m_PPT = o;
                    break;
                case STRPPS:
                    if (!Utils.m_bPpt)
                        break;
                    if (Utils.GetVersionFromReg(Utils.PPTAPP) >= 11)
                    {
                        o = PowerPoint2003.GetPPT();
                        b_PPT2003 = true;
                    }
                    else
                        o = PowerPoint.GetPPT();
                    m_PPT = o;
                    break;
                case STRPOT:
                    if (!Utils.m_bPpt)
                        break;
                    if (Utils.GetVersionFromReg(Utils.PPTAPP) >= 11)
                    {
                        o = PowerPoint2003.GetPPT();
                        b_PPT2003 = true;
                    }
                    else
                        o = PowerPoint.GetPPT();
                    m_PPT = o;
                    break;
                default:
                    break;
            }
            return o;
        }

        protected void InitVal()
        {
            // Fills the argument arrays; Construct runs this right after CreateInstance.
            MsoFalse[0] = Microsoft.Office.Core.MsoTriState.msoFalse;
            MsoTrue[0] = Microsoft.Office.Core.MsoTriState.msoTrue;
            objFalse[0] = false;
            objTrue[0] = true;
            objMissing[0] = o;
        }

        public static void CloseAllInstances()
        {
            // quit when no more files to be processed
            if (m_PPT != null)
            {
                if (b_PPT2003)
                    ((PowerPoint2003)m_PPT).ReleaseInstance();
                else
                    ((PowerPoint)m_PPT).ReleaseInstance();
                m_PPT = null;
            }

            // quit when no more files to be processed
            if (m_XL != null)
            {
                if (b_XL2003)
                    ((Excel2003) m_XL).ReleaseInstance();
                else
                    ((Excel)m_XL).ReleaseInstance();
                m_XL = null;
            }

            // quit when no more files to be processed
            if (m_WRD != null)
            {
                if (b_WRD2003)
                    ((Word2003)m_WRD).ReleaseInstance();
                else
                    ((Word)m_WRD).ReleaseInstance();
                m_WRD = null;
            }
        }
        #region ABSTRACT METHODS
        // virtual methods to be overriden by child classes
        protected virtual void CreateInstance()
        {
        }

        public virtual void ReleaseInstance()
        {
            // Releases the COM application object and forgets its type; any exception, such as
            // from a null m_Instance, is only written to the console.
            try 
            {
                // marshall would be clean up by CLR
                // better get out earlier than is later deleted
                Marshal.ReleaseComObject(m_Instance);
                m_Instance = null;
                m_OfficeType = null;
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public string GetInstanceName()
        {
            return m_InstanceName;
        }

        public object GetInstance()
        {
            return m_Instance;
        }

        public virtual string ProcessDocument(string DocPath, bool bCurrentDir)
        {
            // Base behaviour converts nothing and just returns the last stored path.
            return m_DocumentReturnPath;
        }

        protected string CreateTargetDirectory()
        {
            // Picks a random seven-digit name under the temp path and Utils.TEMPDIR, retrying
            // until the name is unused, then creates it. The Random is seeded from the current
            // millisecond, 0 to 999; a draw of 4821937 yields the folder 4821937 inside TEMPDIR.
            Random rand = new Random(DateTime.Now.Millisecond);
            int seed = rand.Next(1000000, 9999999);            
            string sDir = System.IO.Path.GetTempPath() + Utils.TEMPDIR + @"\" + seed.ToString();
            while (Directory.Exists(sDir))
                sDir = System.IO.Path.GetTempPath() + Utils.TEMPDIR + @"\" + rand.Next(1000000, 9999999).ToString();
            Directory.CreateDirectory(sDir);
            return sDir;
        }
        #endregion
    }

    /// <summary>
    /// Excel wrapper with one cached instance in m_Office; ExcelBooks and ExcelDoc hold the COM
    /// objects for the file being converted and are released at the end of each ProcessDocument
    /// call.
    /// </summary>
    public class Excel : Office
    {
        private static Office m_Office = null;
        private Object ExcelBooks = null;
        private Object ExcelDoc = null;
        
        public static Office GetExcel()
        {
            // Creates the wrapper, and with it an Excel process, only on first use or after
            // ReleaseInstance has cleared the cache.
            if (m_Office == null)
                m_Office = new Excel();
            return m_Office;
        }

        public Excel()
        {
            // Inside this class m_Office names Excel's own field, so an Excel2003 being built also
            // starts Excel only while this cache is empty.
            if (m_Office == null)
            {
                m_InstanceName = Utils.XLAPP;
                Construct();
            }
        }

        protected override void CreateInstance()
        {
		    m_OfficeType = System.Type.GetTypeFromProgID(m_InstanceName);
		    m_Instance = Activator.CreateInstance(m_OfficeType);
		    m_OfficeType.InvokeMember("Visible", BindingFlags.SetProperty, null, m_Instance, objFalse);
        }

        /// <summary>
        /// Asks Excel to quit, then, even if that fails, releases the COM object and empties the
        /// cache so the next GetExcel starts a fresh instance.
        /// </summary>
        public void ReleaseInstance()
        {
            try
            {
                m_OfficeType.InvokeMember("Quit", BindingFlags.InvokeMethod, null, m_Instance , null );
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                base.ReleaseInstance();
                m_Office = null;
            }
        }

        public override string ProcessDocument(string DocPath, bool bCurrentDir)
        {
            // Reset first so a failure before the target path is chosen returns an empty string.
            m_DocumentReturnPath = "";
            try
            {
                ExcelBooks = m_Instance.GetType().InvokeMember("Workbooks",BindingFlags.GetProperty, null, m_Instance, null);
                // Only the file name is passed; Workbooks.Open takes defaults for its other
                // optional parameters.
                object [] objOpenArgs = { DocPath };
                ExcelDoc = ExcelBooks.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, ExcelBooks, objOpenArgs);

                // Saving files in alternate format i.e. web page
                object [] SaveAsArgs = new object[12];                

                // need to main seperate dir
                if (bCurrentDir)
                    m_DocumentReturnPath = Path.GetDirectoryName(DocPath) + @"\" 
                        + Path.GetFileNameWithoutExtension(DocPath);
                else
                    // need to put to a temp dir
                    m_DocumentReturnPath = CreateTargetDirectory();

                // With bCurrentDir the target is a folder named after the file beside it, e.g.
                // C:\docs\report.xls gives C:\docs\report and output C:\docs\report\temp.htm;
                // otherwise it is a fresh temp directory from CreateTargetDirectory.
                SaveAsArgs[0] = m_DocumentReturnPath + @"\temp.htm";				
                // Workbook.SaveAs gets twelve positional arguments: the file name, the HTML
                // format, and at index 6 an access mode left unchanged; every other position is
                // Type.Missing.
                SaveAsArgs[1] = Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml;
                SaveAsArgs[2] = o;
                SaveAsArgs[3] = o;
                SaveAsArgs[4] = o;
                SaveAsArgs[5] = o;
                SaveAsArgs[6] = Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange;
                SaveAsArgs[7] = o;
                SaveAsArgs[8] = o;
                SaveAsArgs[9] = o;
                SaveAsArgs[10]= o;
                SaveAsArgs[11]= o;

                m_OfficeType.InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, ExcelDoc, SaveAsArgs);
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
			    // Runs even after a failure: the workbook is closed and both COM objects are
			    // released and nulled, so no workbook stays open inside the shared Excel instance
			    // between calls.
			    if (ExcelDoc != null)
			    {
				    // Close(SaveChanges, Filename, RouteWorkbook): false discards edits, the other
				    // two take defaults.
				    object [] objCloseArgs = { false, o, o };

				    try
				    {
					    m_OfficeType.InvokeMember("Close", BindingFlags.InvokeMethod, null, ExcelDoc , objCloseArgs);
				    }
				    catch(Exception e)
				    {
					    Console.WriteLine(e.Message);
				    }
				    finally
				    {
					    Marshal.ReleaseComObject(ExcelDoc);
					    ExcelDoc = null;
				    }
			    }
			    if (ExcelBooks != null)
			    {
        		    Marshal.ReleaseComObject(ExcelBooks);
        		    ExcelBooks = null;
			    }
            }

            // This is the directory, not the HTML file path; it is returned even when SaveAs
            // failed after it was chosen.
            return m_DocumentReturnPath;
        }
    }

    /// <summary>
    /// Keeps a separate cache but reuses all Excel behaviour; the empty constructor relies on the
    /// Excel constructor to start the application.
    /// </summary>
    public class Excel2003 : Excel 
    {
        private static Office m_Office = null;
        
        new public static Office GetExcel()
        {
            if (m_Office == null)
                m_Office = new Excel2003();
            return m_Office;
        }
        public Excel2003()
        {
        }
        /// <summary>
        /// Runs the Excel release, which quits Excel and clears Excel's cache, then clears this
        /// class's own cache too, so both GetExcel variants build a new instance next time.
        /// </summary>
        new public void ReleaseInstance()
        {
            base.ReleaseInstance();
            m_Office = null;
        }
    }

    /// <summary>
    /// PowerPoint wrapper following the same cached-instance pattern as Excel; PPTPresentations and
    /// PPTPres hold the COM objects of the file being converted.
    /// </summary>
    public class PowerPoint : Office
    {
        private static Office m_Office = null;
        private Object PPTPresentations = null;
        private Object PPTPres = null;

        public static Office GetPPT()
        {
            if (m_Office == null)
                m_Office = new PowerPoint();
            return m_Office;
        }

        /// <summary>
        /// As in Excel, the m_Office checked here is PowerPoint's own, so a PowerPoint2003 starts
        /// the application only while this cache is empty.
        /// </summary>
        public PowerPoint()
        {
            if (m_Office == null)
            {
                m_InstanceName = Utils.PPTAPP;
                Construct();
            }
        }
        protected override void CreateInstance()
        {
            m_OfficeType = System.Type.GetTypeFromProgID(m_InstanceName);
            m_Instance = Activator.CreateInstance(m_OfficeType);
            // Starts the application with its window minimized.
            object [] objPPTArgs2 = {Microsoft.Office.Interop.PowerPoint.PpWindowState.ppWindowMinimized};
            m_OfficeType.InvokeMember("WindowState", BindingFlags.SetProperty, null, m_Instance, objPPTArgs2);
        }

        /// <summary>
        /// Quits PowerPoint, then releases the COM object and empties the cache even if Quit threw.
        /// </summary>
        public void ReleaseInstance()
        {
            try 
            {
                m_OfficeType.InvokeMember("Quit", BindingFlags.InvokeMethod, null, m_Instance , null );
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                base.ReleaseInstance();
                m_Office = null;
            }
        }

        public override string ProcessDocument(string DocPath, bool bCurrentDir)
        {
            // Reset first so a failure before the target path is chosen returns an empty string.
            m_DocumentReturnPath = "";
            try
            {
                PPTPresentations = m_Instance.GetType().InvokeMember("Presentations",BindingFlags.GetProperty, null, m_Instance, null);
                m_OfficeType.InvokeMember("Visible", BindingFlags.SetProperty, null, m_Instance, MsoTrue);
                // Presentations.Open(FileName, ReadOnly, Untitled, WithWindow): opened writable,
                // keeping its title and with a window, the tri-states passed as ints.
                Object [] objOpenArgs = { DocPath, (int) Microsoft.Office.Core.MsoTriState.msoFalse, (int) Microsoft.Office.Core.MsoTriState.msoFalse, (int) Microsoft.Office.Core.MsoTriState.msoTrue};
                PPTPres = PPTPresentations.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, PPTPresentations, objOpenArgs);

                object [] SaveAsArgs = new object[3];

                // Same target choice as Excel: a folder beside the file named after it, or a new
                // temp directory.
                if (bCurrentDir)
                    m_DocumentReturnPath = Path.GetDirectoryName(DocPath) + @"\" + Path.GetFileNameWithoutExtension(DocPath);
                else
					m_DocumentReturnPath = CreateTargetDirectory();

                SaveAsArgs[0] = m_DocumentReturnPath + @"\temp.htm";				
                // SaveAs(FileName, FileFormat, EmbedTrueTypeFonts): HTML output without embedded
                // fonts, into the same temp.htm target name as Excel.
                SaveAsArgs[1] = (int) Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsHTML;
                SaveAsArgs[2] = (int) Microsoft.Office.Core.MsoTriState.msoFalse;

                m_OfficeType.InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, PPTPres, SaveAsArgs);
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
			    // Close takes no arguments and any error from it is swallowed without logging,
			    // unlike the Excel path; the presentation and collection objects are released and
			    // nulled regardless.
			    if (PPTPres != null)
			    {
                    try
                    {
                        m_OfficeType.InvokeMember("Close", BindingFlags.InvokeMethod, null, PPTPres , null);
                    }
                    catch{}
				    finally
				    {
					    Marshal.ReleaseComObject(PPTPres);
					    PPTPres = null;
				    }
			    }
			    if (PPTPresentations != null)
			    {
					Marshal.ReleaseComObject(PPTPresentations);
					PPTPresentations = null;
				}
            }

            return m_DocumentReturnPath;
        }
    }

    /// <summary>
    /// Separate cache over the inherited PowerPoint behaviour; the empty constructor relies on the
    /// PowerPoint constructor to start the application.
    /// </summary>
    public class PowerPoint2003 : PowerPoint
    {
        private static Office m_Office = null;

        new public static Office GetPPT()
        {
            if (m_Office == null)
                m_Office = new PowerPoint2003();
            return m_Office;
        }

        public PowerPoint2003()
        {
        }
        /// <summary>
        /// Runs the PowerPoint release, which quits and clears PowerPoint's cache, then clears this
        /// class's cache as well.
        /// </summary>
        new public void ReleaseInstance()
        {
            base.ReleaseInstance();
            m_Office = null;
        }
    }
}
