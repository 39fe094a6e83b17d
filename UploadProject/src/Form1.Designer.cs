using System;
using ComponentFactory.Krypton.Toolkit;

namespace UploadProject
{
    partial class Form1
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try {
                    if (components != null) {
                        components.Dispose();
                    }
                }
                finally {
                    base.Dispose(disposing);
                }
            }
            else
                base.Dispose(false);
        }

        
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.lFileSize = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.btHelp = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.lUploaded = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lSize = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.btExit = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btStart = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.cbShowFullPath = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.lbNote = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.tbNote = new System.Windows.Forms.TextBox();
            this.bpUpload = new System.Windows.Forms.ProgressBar();
            this.btChooseProject = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.tbProject = new System.Windows.Forms.TextBox();
            this.lProject = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.grpServer = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this.cbPassive = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.tbServer = new System.Windows.Forms.TextBox();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.tbPass = new System.Windows.Forms.TextBox();
            this.tbDirectory = new System.Windows.Forms.TextBox();
            this.btEditServer = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.lDirectory = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lServer = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lPass = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lUser = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonManager1 = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.ofdProject = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpServer.Panel)).BeginInit();
            this.grpServer.Panel.SuspendLayout();
            this.grpServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.lFileSize);
            this.kryptonPanel1.Controls.Add(this.btHelp);
            this.kryptonPanel1.Controls.Add(this.lUploaded);
            this.kryptonPanel1.Controls.Add(this.lSize);
            this.kryptonPanel1.Controls.Add(this.btExit);
            this.kryptonPanel1.Controls.Add(this.btStart);
            this.kryptonPanel1.Controls.Add(this.cbShowFullPath);
            this.kryptonPanel1.Controls.Add(this.lbNote);
            this.kryptonPanel1.Controls.Add(this.tbNote);
            this.kryptonPanel1.Controls.Add(this.bpUpload);
            this.kryptonPanel1.Controls.Add(this.btChooseProject);
            this.kryptonPanel1.Controls.Add(this.tbProject);
            this.kryptonPanel1.Controls.Add(this.lProject);
            this.kryptonPanel1.Controls.Add(this.grpServer);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // lFileSize
            // 
            resources.ApplyResources(this.lFileSize, "lFileSize");
            this.lFileSize.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            this.lFileSize.Name = "lFileSize";
            this.lFileSize.Values.ExtraText = resources.GetString("lFileSize.Values.ExtraText");
            this.lFileSize.Values.Image = null;
            this.lFileSize.Values.Text = resources.GetString("lFileSize.Values.Text");
            // 
            // btHelp
            // 
            resources.ApplyResources(this.btHelp, "btHelp");
            this.btHelp.Name = "btHelp";
            this.btHelp.Values.ExtraText = resources.GetString("btHelp.Values.ExtraText");
            this.btHelp.Values.Image = null;
            this.btHelp.Values.ImageStates.ImageCheckedNormal = null;
            this.btHelp.Values.ImageStates.ImageCheckedPressed = null;
            this.btHelp.Values.ImageStates.ImageCheckedTracking = null;
            this.btHelp.Values.Text = resources.GetString("btHelp.Values.Text");
            this.btHelp.Click += new System.EventHandler(this.btHelp_Click);
            // 
            // lUploaded
            // 
            resources.ApplyResources(this.lUploaded, "lUploaded");
            this.lUploaded.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            this.lUploaded.Name = "lUploaded";
            this.lUploaded.Values.ExtraText = resources.GetString("lUploaded.Values.ExtraText");
            this.lUploaded.Values.Image = null;
            this.lUploaded.Values.Text = resources.GetString("lUploaded.Values.Text");
            // 
            // lSize
            // 
            this.lSize.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            resources.ApplyResources(this.lSize, "lSize");
            this.lSize.Name = "lSize";
            this.lSize.Values.ExtraText = resources.GetString("lSize.Values.ExtraText");
            this.lSize.Values.Image = null;
            this.lSize.Values.Text = resources.GetString("lSize.Values.Text");
            // 
            // btExit
            // 
            resources.ApplyResources(this.btExit, "btExit");
            this.btExit.Name = "btExit";
            this.btExit.Values.ExtraText = resources.GetString("btExit.Values.ExtraText");
            this.btExit.Values.Image = null;
            this.btExit.Values.ImageStates.ImageCheckedNormal = null;
            this.btExit.Values.ImageStates.ImageCheckedPressed = null;
            this.btExit.Values.ImageStates.ImageCheckedTracking = null;
            this.btExit.Values.Text = resources.GetString("btExit.Values.Text");
            this.btExit.Click += new System.EventHandler(this.btExit_Click);
            // 
            // btStart
            // 
            resources.ApplyResources(this.btStart, "btStart");
            this.btStart.Name = "btStart";
            this.btStart.Values.ExtraText = resources.GetString("btStart.Values.ExtraText");
            this.btStart.Values.Image = null;
            this.btStart.Values.ImageStates.ImageCheckedNormal = null;
            this.btStart.Values.ImageStates.ImageCheckedPressed = null;
            this.btStart.Values.ImageStates.ImageCheckedTracking = null;
            this.btStart.Values.Text = resources.GetString("btStart.Values.Text");
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // cbShowFullPath
            // 
            this.cbShowFullPath.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            resources.ApplyResources(this.cbShowFullPath, "cbShowFullPath");
            this.cbShowFullPath.Name = "cbShowFullPath";
            this.cbShowFullPath.Values.ExtraText = resources.GetString("cbShowFullPath.Values.ExtraText");
            this.cbShowFullPath.Values.Image = null;
            this.cbShowFullPath.Values.Text = resources.GetString("cbShowFullPath.Values.Text");
            this.cbShowFullPath.CheckedChanged += new System.EventHandler(this.cbShowFullPath_CheckedChanged);
            // 
            // lbNote
            // 
            this.lbNote.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            resources.ApplyResources(this.lbNote, "lbNote");
            this.lbNote.Name = "lbNote";
            this.lbNote.Values.ExtraText = resources.GetString("lbNote.Values.ExtraText");
            this.lbNote.Values.Image = null;
            this.lbNote.Values.Text = resources.GetString("lbNote.Values.Text");
            // 
            // tbNote
            // 
            resources.ApplyResources(this.tbNote, "tbNote");
            this.tbNote.Name = "tbNote";
            this.tbNote.TextChanged += new System.EventHandler(this.tbNote_TextChanged);
            // 
            // bpUpload
            // 
            resources.ApplyResources(this.bpUpload, "bpUpload");
            this.bpUpload.Name = "bpUpload";
            this.bpUpload.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // btChooseProject
            // 
            resources.ApplyResources(this.btChooseProject, "btChooseProject");
            this.btChooseProject.Name = "btChooseProject";
            this.btChooseProject.Values.ExtraText = resources.GetString("btChooseProject.Values.ExtraText");
            this.btChooseProject.Values.Image = null;
            this.btChooseProject.Values.ImageStates.ImageCheckedNormal = null;
            this.btChooseProject.Values.ImageStates.ImageCheckedPressed = null;
            this.btChooseProject.Values.ImageStates.ImageCheckedTracking = null;
            this.btChooseProject.Values.Text = resources.GetString("btChooseProject.Values.Text");
            this.btChooseProject.Click += new System.EventHandler(this.btChooseProject_Click);
            // 
            // tbProject
            // 
            resources.ApplyResources(this.tbProject, "tbProject");
            this.tbProject.Name = "tbProject";
            // 
            // lProject
            // 
            this.lProject.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            resources.ApplyResources(this.lProject, "lProject");
            this.lProject.Name = "lProject";
            this.lProject.Values.ExtraText = resources.GetString("lProject.Values.ExtraText");
            this.lProject.Values.Image = null;
            this.lProject.Values.Text = resources.GetString("lProject.Values.Text");
            // 
            // grpServer
            // 
            resources.ApplyResources(this.grpServer, "grpServer");
            this.grpServer.Name = "grpServer";
            // 
            // grpServer.Panel
            // 
            this.grpServer.Panel.Controls.Add(this.cbPassive);
            this.grpServer.Panel.Controls.Add(this.tbServer);
            this.grpServer.Panel.Controls.Add(this.tbUser);
            this.grpServer.Panel.Controls.Add(this.tbPass);
            this.grpServer.Panel.Controls.Add(this.tbDirectory);
            this.grpServer.Panel.Controls.Add(this.btEditServer);
            this.grpServer.Panel.Controls.Add(this.lDirectory);
            this.grpServer.Panel.Controls.Add(this.lServer);
            this.grpServer.Panel.Controls.Add(this.lPass);
            this.grpServer.Panel.Controls.Add(this.lUser);
            // 
            // cbPassive
            // 
            resources.ApplyResources(this.cbPassive, "cbPassive");
            this.cbPassive.Name = "cbPassive";
            this.cbPassive.Values.ExtraText = resources.GetString("cbPassive.Values.ExtraText");
            this.cbPassive.Values.Image = null;
            this.cbPassive.Values.Text = resources.GetString("cbPassive.Values.Text");
            // 
            // tbServer
            // 
            resources.ApplyResources(this.tbServer, "tbServer");
            this.tbServer.Name = "tbServer";
            this.tbServer.ReadOnly = true;
            // 
            // tbUser
            // 
            resources.ApplyResources(this.tbUser, "tbUser");
            this.tbUser.Name = "tbUser";
            this.tbUser.ReadOnly = true;
            // 
            // tbPass
            // 
            resources.ApplyResources(this.tbPass, "tbPass");
            this.tbPass.Name = "tbPass";
            this.tbPass.ReadOnly = true;
            // 
            // tbDirectory
            // 
            resources.ApplyResources(this.tbDirectory, "tbDirectory");
            this.tbDirectory.Name = "tbDirectory";
            this.tbDirectory.TextChanged += new System.EventHandler(this.tbDirectory_TextChanged);
            // 
            // btEditServer
            // 
            resources.ApplyResources(this.btEditServer, "btEditServer");
            this.btEditServer.Name = "btEditServer";
            this.btEditServer.Values.ExtraText = resources.GetString("btEditServer.Values.ExtraText");
            this.btEditServer.Values.Image = null;
            this.btEditServer.Values.ImageStates.ImageCheckedNormal = null;
            this.btEditServer.Values.ImageStates.ImageCheckedPressed = null;
            this.btEditServer.Values.ImageStates.ImageCheckedTracking = null;
            this.btEditServer.Values.Text = resources.GetString("btEditServer.Values.Text");
            this.btEditServer.Click += new System.EventHandler(this.btEditServer_Click);
            // 
            // lDirectory
            // 
            resources.ApplyResources(this.lDirectory, "lDirectory");
            this.lDirectory.Name = "lDirectory";
            this.lDirectory.Values.ExtraText = resources.GetString("lDirectory.Values.ExtraText");
            this.lDirectory.Values.Image = null;
            this.lDirectory.Values.Text = resources.GetString("lDirectory.Values.Text");
            // 
            // lServer
            // 
            resources.ApplyResources(this.lServer, "lServer");
            this.lServer.Name = "lServer";
            this.lServer.Values.ExtraText = resources.GetString("lServer.Values.ExtraText");
            this.lServer.Values.Image = null;
            this.lServer.Values.Text = resources.GetString("lServer.Values.Text");
            // 
            // lPass
            // 
            resources.ApplyResources(this.lPass, "lPass");
            this.lPass.Name = "lPass";
            this.lPass.Values.ExtraText = resources.GetString("lPass.Values.ExtraText");
            this.lPass.Values.Image = null;
            this.lPass.Values.Text = resources.GetString("lPass.Values.Text");
            // 
            // lUser
            // 
            resources.ApplyResources(this.lUser, "lUser");
            this.lUser.Name = "lUser";
            this.lUser.Values.ExtraText = resources.GetString("lUser.Values.ExtraText");
            this.lUser.Values.Image = null;
            this.lUser.Values.Text = resources.GetString("lUser.Values.Text");
            // 
            // kryptonManager1
            // 
            this.kryptonManager1.GlobalPaletteMode = ComponentFactory.Krypton.Toolkit.PaletteModeManager.ProfessionalSystem;
            // 
            // ofdProject
            // 
            resources.ApplyResources(this.ofdProject, "ofdProject");
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpServer.Panel)).EndInit();
            this.grpServer.Panel.ResumeLayout(false);
            this.grpServer.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpServer)).EndInit();
            this.grpServer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager1;
        private ComponentFactory.Krypton.Toolkit.KryptonGroup grpServer;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lServer;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lPass;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lUser;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btEditServer;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lDirectory;
        private System.Windows.Forms.TextBox tbServer;
        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.TextBox tbPass;
        private System.Windows.Forms.TextBox tbDirectory;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lProject;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btChooseProject;
        private System.Windows.Forms.TextBox tbProject;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbShowFullPath;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lbNote;
        private System.Windows.Forms.TextBox tbNote;
        private System.Windows.Forms.ProgressBar bpUpload;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btExit;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btStart;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lSize;
        private System.Windows.Forms.OpenFileDialog ofdProject;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lUploaded;
        private string actProject;
        private double UploadFileSize;
        private EnterpriseDT.Net.Ftp.FTPConnection ftp;
        private bool uploadRunning;
        private KryptonCheckBox cbPassive;
        private KryptonButton btHelp;
        private KryptonLabel lFileSize;
        private bool uploadCanceled;
    }
}
