using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace UploadProject {
    /// <summary>
    /// Zeigt die Hilfe (UploadHelp.html) an; Form1 navigiert den Browser dorthin.
    /// </summary>
    public class help : KryptonForm {
        public WebBrowser helpBrowser;

        public help() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            this.helpBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // helpBrowser
            // 
            this.helpBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpBrowser.Name = "helpBrowser";
            // 
            // help
            // 
            this.ClientSize = new System.Drawing.Size(600, 500);
            this.Controls.Add(this.helpBrowser);
            this.Name = "help";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hilfe zum Projekt-Upload";
            this.ResumeLayout(false);
        }
    }
}
