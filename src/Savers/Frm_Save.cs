/*
 * A dialog that collects how crawl results are saved: a destination folder or Zip file path, how
 * media is laid out, which media to copy, and which URLs go to the database. The constructor fills
 * the path from the shared settings and disables the database choices for a local automator. Save
 * checks the path against the chosen mode, stores a folder path back into settings, turns the
 * radio choices into enum results, and closes with OK. The caller then reads the public
 * properties. The browse button opens a folder picker or a Zip save dialog, depending on the mode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


namespace  Spider
{

    /// <summary>
    /// The methods fill and read txtOutputPath and the radio buttons. Only btnSave_Click writes the
    /// two result enums.
    /// </summary>
    public class Frm_Save :System.Windows.Forms.Form,IDirFolder
    {
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_ImagePath;
        private System.Windows.Forms.TextBox txtOutputPath;        
        private System.Windows.Forms.RadioButton radAllDB;
        private System.Windows.Forms.RadioButton radCheckedDB;
        private System.Windows.Forms.RadioButton radMediaDB;
        /// <summary>
        /// Shared settings object from the caller: the start path is read from it, and it is
        /// written to when a folder save succeeds.
        /// </summary>
        private SpiderSettings m_SpSettings;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Stays at its default value unless btnSave_Click runs to completion.
        /// </summary>
        private SaveMediaType iResultMedia;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private System.Windows.Forms.GroupBox groupBoxURLDB;
        private System.Windows.Forms.Label lblDestPath;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radOneDir;
        private System.Windows.Forms.RadioButton radManyDir;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radCopyAll;
        private System.Windows.Forms.RadioButton radFolder;
        private System.Windows.Forms.RadioButton radZip;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        /// <summary>
        /// Like iResultMedia, this is set only by a successful btnSave_Click.
        /// </summary>
        private SaveDBType iResultDB;
        private System.Windows.Forms.RadioButton radMediaChecked;
        private System.Windows.Forms.RadioButton radNoMediaSave;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Fills the path from pSpiderSettings after InitializeComponent, because the text box does
        /// not exist before that call.
        /// </summary>
        public Frm_Save(SpiderSettings pSpiderSettings,AutomatorType AType)
        {
            
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            this.m_SpSettings=pSpiderSettings;
                        
            this.txtOutputPath.Text=this.m_SpSettings.DestOutputPath;

            // Only the group box is disabled. radMediaDB keeps its designer default of checked, so
            // ResultDB still comes out as OnlyMedia.
            if (AType==AutomatorType.LocalAutomator)
            {
                this.groupBoxURLDB.Enabled=false;
            }

        }        


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Frm_Save));
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radZip = new System.Windows.Forms.RadioButton();
            this.radFolder = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radNoMediaSave = new System.Windows.Forms.RadioButton();
            this.radMediaChecked = new System.Windows.Forms.RadioButton();
            this.radCopyAll = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radOneDir = new System.Windows.Forms.RadioButton();
            this.radManyDir = new System.Windows.Forms.RadioButton();
            this.btn_ImagePath = new System.Windows.Forms.Button();
            this.txtOutputPath = new System.Windows.Forms.TextBox();
            this.lblDestPath = new System.Windows.Forms.Label();
            this.groupBoxURLDB = new System.Windows.Forms.GroupBox();
            this.radMediaDB = new System.Windows.Forms.RadioButton();
            this.radCheckedDB = new System.Windows.Forms.RadioButton();
            this.radAllDB = new System.Windows.Forms.RadioButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBoxURLDB.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Khaki;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Location = new System.Drawing.Point(81, 400);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(70, 25);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "&Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Khaki;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(177, 400);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 25);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.radZip);
            this.groupBox1.Controls.Add(this.radFolder);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.btn_ImagePath);
            this.groupBox1.Controls.Add(this.txtOutputPath);
            this.groupBox1.Controls.Add(this.lblDestPath);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(16, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(296, 288);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Media";
            // 
            // radZip
            // 
            this.radZip.Location = new System.Drawing.Point(24, 216);
            this.radZip.Name = "radZip";
            this.radZip.Size = new System.Drawing.Size(136, 16);
            this.radZip.TabIndex = 6;
            this.radZip.Text = "Save in &Zip Archive";
            this.toolTip1.SetToolTip(this.radZip, "Save result in Zip file");
            this.radZip.CheckedChanged += new System.EventHandler(this.radZip_CheckedChanged);
            // 
            // radFolder
            // 
            this.radFolder.Checked = true;
            this.radFolder.Location = new System.Drawing.Point(24, 192);
            this.radFolder.Name = "radFolder";
            this.radFolder.Size = new System.Drawing.Size(136, 16);
            this.radFolder.TabIndex = 5;
            this.radFolder.TabStop = true;
            this.radFolder.Text = "Save in &Folder";
            this.toolTip1.SetToolTip(this.radFolder, "Save result in a folder");
            this.radFolder.CheckedChanged += new System.EventHandler(this.radFolder_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radNoMediaSave);
            this.groupBox3.Controls.Add(this.radMediaChecked);
            this.groupBox3.Controls.Add(this.radCopyAll);
            this.groupBox3.Location = new System.Drawing.Point(8, 88);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(280, 88);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            // 
            // radNoMediaSave
            // 
            this.radNoMediaSave.Location = new System.Drawing.Point(16, 64);
            this.radNoMediaSave.Name = "radNoMediaSave";
            this.radNoMediaSave.Size = new System.Drawing.Size(216, 16);
            this.radNoMediaSave.TabIndex = 4;
            this.radNoMediaSave.Text = "Do &Not Save Media Files";
            this.toolTip1.SetToolTip(this.radNoMediaSave, "Do not save Media");
            // 
            // radMediaChecked
            // 
            this.radMediaChecked.Location = new System.Drawing.Point(16, 40);
            this.radMediaChecked.Name = "radMediaChecked";
            this.radMediaChecked.Size = new System.Drawing.Size(216, 16);
            this.radMediaChecked.TabIndex = 3;
            this.radMediaChecked.Text = "&Copy Media Files from Checked URLs";
            this.toolTip1.SetToolTip(this.radMediaChecked, "Copy Media Files from Checked URLs");
            // 
            // radCopyAll
            // 
            this.radCopyAll.Checked = true;
            this.radCopyAll.Location = new System.Drawing.Point(16, 16);
            this.radCopyAll.Name = "radCopyAll";
            this.radCopyAll.Size = new System.Drawing.Size(136, 16);
            this.radCopyAll.TabIndex = 2;
            this.radCopyAll.TabStop = true;
            this.radCopyAll.Text = "&Copy All Media Files";
            this.toolTip1.SetToolTip(this.radCopyAll, "Copy All Media Files");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radOneDir);
            this.groupBox2.Controls.Add(this.radManyDir);
            this.groupBox2.Location = new System.Drawing.Point(8, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 72);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            // 
            // radOneDir
            // 
            this.radOneDir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radOneDir.Location = new System.Drawing.Point(16, 44);
            this.radOneDir.Name = "radOneDir";
            this.radOneDir.Size = new System.Drawing.Size(136, 16);
            this.radOneDir.TabIndex = 1;
            this.radOneDir.Text = "&Save all in one Folder";
            this.toolTip1.SetToolTip(this.radOneDir, "Save in one unique folder");
            // 
            // radManyDir
            // 
            this.radManyDir.Checked = true;
            this.radManyDir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radManyDir.Location = new System.Drawing.Point(16, 20);
            this.radManyDir.Name = "radManyDir";
            this.radManyDir.Size = new System.Drawing.Size(136, 16);
            this.radManyDir.TabIndex = 0;
            this.radManyDir.TabStop = true;
            this.radManyDir.Text = "&Keep series together";
            this.toolTip1.SetToolTip(this.radManyDir, "Save in separate folders");
            // 
            // btn_ImagePath
            // 
            this.btn_ImagePath.BackColor = System.Drawing.Color.Khaki;
            this.btn_ImagePath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_ImagePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.btn_ImagePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_ImagePath.Location = new System.Drawing.Point(264, 256);
            this.btn_ImagePath.Name = "btn_ImagePath";
            this.btn_ImagePath.Size = new System.Drawing.Size(24, 20);
            this.btn_ImagePath.TabIndex = 9;
            this.btn_ImagePath.Text = "...";
            this.btn_ImagePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.btn_ImagePath, "Browse for folder or Zip file.");
            this.btn_ImagePath.Click += new System.EventHandler(this.btn_ImagePath_Click);
            // 
            // txtOutputPath
            // 
            this.txtOutputPath.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtOutputPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOutputPath.Location = new System.Drawing.Point(8, 256);
            this.txtOutputPath.Name = "txtOutputPath";
            this.txtOutputPath.Size = new System.Drawing.Size(256, 20);
            this.txtOutputPath.TabIndex = 8;
            this.txtOutputPath.Text = "";
            this.toolTip1.SetToolTip(this.txtOutputPath, "Enter Zip or Folder path");
            // 
            // lblDestPath
            // 
            this.lblDestPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDestPath.Location = new System.Drawing.Point(8, 240);
            this.lblDestPath.Name = "lblDestPath";
            this.lblDestPath.Size = new System.Drawing.Size(232, 16);
            this.lblDestPath.TabIndex = 7;
            this.lblDestPath.Text = "Files &Destination Folder:";
            // 
            // groupBoxURLDB
            // 
            this.groupBoxURLDB.Controls.Add(this.radMediaDB);
            this.groupBoxURLDB.Controls.Add(this.radCheckedDB);
            this.groupBoxURLDB.Controls.Add(this.radAllDB);
            this.groupBoxURLDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBoxURLDB.Location = new System.Drawing.Point(16, 304);
            this.groupBoxURLDB.Name = "groupBoxURLDB";
            this.groupBoxURLDB.Size = new System.Drawing.Size(296, 88);
            this.groupBoxURLDB.TabIndex = 0;
            this.groupBoxURLDB.TabStop = false;
            this.groupBoxURLDB.Text = "URL Database";
            // 
            // radMediaDB
            // 
            this.radMediaDB.Checked = true;
            this.radMediaDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radMediaDB.Location = new System.Drawing.Point(16, 64);
            this.radMediaDB.Name = "radMediaDB";
            this.radMediaDB.Size = new System.Drawing.Size(208, 16);
            this.radMediaDB.TabIndex = 12;
            this.radMediaDB.TabStop = true;
            this.radMediaDB.Text = " Add URLs to Database with &Media";
            this.toolTip1.SetToolTip(this.radMediaDB, " Add only URLs with media to Database");
            // 
            // radCheckedDB
            // 
            this.radCheckedDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radCheckedDB.Location = new System.Drawing.Point(16, 44);
            this.radCheckedDB.Name = "radCheckedDB";
            this.radCheckedDB.Size = new System.Drawing.Size(200, 16);
            this.radCheckedDB.TabIndex = 11;
            this.radCheckedDB.Text = " Add &Checked URLs to Database";
            this.toolTip1.SetToolTip(this.radCheckedDB, " Add only checked URLs to Database");
            // 
            // radAllDB
            // 
            this.radAllDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radAllDB.Location = new System.Drawing.Point(16, 24);
            this.radAllDB.Name = "radAllDB";
            this.radAllDB.Size = new System.Drawing.Size(168, 16);
            this.radAllDB.TabIndex = 10;
            this.radAllDB.Text = " Add &All URLs to Database";
            this.toolTip1.SetToolTip(this.radAllDB, " Add All URLs to Database");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
            // 
            // Frm_Save
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(328, 434);
            this.Controls.Add(this.groupBoxURLDB);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Frm_Save";
            this.ShowInTaskbar = false;
            this.Text = "Save Media and URLs Found";
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBoxURLDB.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Checks run in order and the first failure returns early, leaving the dialog open with
        /// the error icon on the path box. Nothing is saved until all checks pass.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {            
            //Verify folder path
            if ((!Directory.Exists(this.txtOutputPath.Text)) && (radFolder.Checked ))
            {
                string strMessage="Invalid path.";
                this.errorProvider1.SetError(this.txtOutputPath,strMessage);                   
                return;
            }

            // Zip mode checks the invalid-character test before Path.GetDirectoryName, so that
            // call never sees those characters. For example, "C:\out\res.zip" needs "C:\out" to
            // exist; the file itself does not.
            if ((txtOutputPath.Text.Trim() == "" || txtOutputPath.Text.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || !Directory.Exists(Path.GetDirectoryName(txtOutputPath.Text))) && (!radFolder.Checked))
            {
                string strMessage="Invalid path.";
                this.errorProvider1.SetError(this.txtOutputPath,strMessage);                   
                return;
            }
            // The ToLower comparison makes "Res.ZIP" pass while "res.txt" fails.
            if ((Path.GetExtension(txtOutputPath.Text).ToLower()!=".zip") && (!radFolder.Checked))
            {
                string strMessage="Invalid File Name.";
                this.errorProvider1.SetError(this.txtOutputPath,strMessage);                   
                return;
            }
            // Only a folder path is saved in the settings; a Zip path is returned through Folder
            // but not saved.
            if (radFolder.Checked)
            {
                 this.m_SpSettings.DestOutputPath=this.txtOutputPath.Text;
                 this.m_SpSettings.SaveGetSettings(true);

            }


            if (this.radManyDir.Checked)
            {
                this.iResultMedia=SaveMediaType.ManyDir;
            }
            else if (this.radOneDir.Checked)
            {
                this.iResultMedia=SaveMediaType.OneDir;
            }
            // When neither radMediaDB nor radCheckedDB is checked, the result falls through to
            // All.
            if (this.radMediaDB.Checked)
            {
                this.iResultDB=SaveDBType.OnlyMedia;
            }
            else if (this.radCheckedDB.Checked)
            {
                this.iResultDB=SaveDBType.Checked;
            }            
            else
            {
                this.iResultDB=SaveDBType.All;
            }
            // DialogResult is set before Close so the caller can tell a confirmed save from a
            // cancel.
            this.DialogResult=DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Replaces the path text without checking it; the checks happen only when Save is clicked.
        /// </summary>
        public void UpdateImagePath(string strPath)
        {
            this.txtOutputPath.Text=strPath;            
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }



        /// <summary>
        /// In folder mode the picker starts at the typed folder only if it exists. In Zip mode the
        /// save dialog is prefilled only with an existing file.
        /// </summary>
        private void btn_ImagePath_Click(object sender, System.EventArgs e)
        {   
            if (this.radFolder.Checked)
            {
                if (this.txtOutputPath.Text!="")
                {
                    if (Directory.Exists(this.txtOutputPath.Text))
                    {
                        this.folderBrowser.SelectedPath = this.txtOutputPath.Text;
                    }
                }

                this.folderBrowser.Description = "Select the destination folder for extracted Media Files.";

                this.folderBrowser.ShowNewFolderButton = true;
                if(this.folderBrowser.ShowDialog()==DialogResult.OK)
                {
                    this.txtOutputPath.Text = folderBrowser.SelectedPath ;
                }
                this.folderBrowser.Dispose();
            }
            else
            {
                if (this.txtOutputPath.Text!="")
                {
                    if (File.Exists(this.txtOutputPath.Text))
                    {
                        this.saveFileDialog.FileName=this.txtOutputPath.Text;
                    }
                }
                this.saveFileDialog.Filter="Zip Files|*.zip";
                if (DialogResult.OK==this.saveFileDialog.ShowDialog())
                {
                    this.txtOutputPath.Text=this.saveFileDialog.FileName;
                }

            }
        }

        /// <summary>
        /// If the text is not an existing folder, it is cut to its parent, so "C:\out\res.zip"
        /// becomes "C:\out". Any exception from GetDirectoryName clears the box.
        /// </summary>
        private void radFolder_CheckedChanged(object sender, System.EventArgs e)
        {
            this.lblDestPath.Text="Files &Destination Folder:";

            if (!Directory.Exists(this.txtOutputPath.Text))
            {
                try
                {
                    this.txtOutputPath.Text=Path.GetDirectoryName(this.txtOutputPath.Text);
                }
                catch
                {
                    this.txtOutputPath.Text="";
                }
            }

            
        }

        /// <summary>
        /// Changes only the label; the path text is left for the user to change.
        /// </summary>
        private void radZip_CheckedChanged(object sender, System.EventArgs e)
        {
            this.lblDestPath.Text="Files &Destination Zip Archive:";

        }

        /// <summary>
        /// Returns the raw box text, which is checked only on a path through btnSave_Click.
        /// </summary>
        public string Folder
        {
            get 
            {
                return this.txtOutputPath.Text;
            }
        }

        public bool SaveFolder
        {
            get 
            {
                return this.radFolder.Checked;
            }
        }

        public bool SaveMediaChecked
        {
            get 
            {
                return this.radMediaChecked.Checked;
            }
        }

        public bool NoMediaSave
        {
            get 
            {
                return this.radNoMediaSave.Checked;
            }
        }

        /// <summary>
        /// Meaningful only after the dialog closed with OK.
        /// </summary>
        public SaveDBType  ResultDB
        {
            get 
            {
                    return this.iResultDB;
            }
        }
        public SaveMediaType ResultMedia
        {
            get 
            {
                return this.iResultMedia;
            }
        }

    }
}
