/*
 * Lets the user pick a program version, locate its executable and enter a 16-character serial with
 * a name and company. It then writes the serial into that version's machine-wide registry key and
 * can launch the program. The version text from cbVersion drives every lookup: the App Paths entry
 * that gives the default executable path, the per-user value holding previously used serials, and
 * the process name checked before saving. Name, company and the serial list are read from and
 * written back to a per-user key under Software. For versions below 2009, a setup program is also
 * run with the entered details before the registry write.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

namespace ChangeSerial
{
	public class Form1: System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbCompany;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tbPath;
		private System.Windows.Forms.Button btSearch;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.OpenFileDialog ofdARCHline;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btCancel;
		/// <summary>
		/// Text of the current cbVersion selection, set by UpdateVersion; FillSerials and GetALPath
		/// append it to registry names, so it must be refreshed before they run.
		/// </summary>
		private string version;
		private System.Windows.Forms.ComboBox tbSerial;
		/// <summary>
		/// Raw stored serial string last read by FillSerials; empty when the key or value is
		/// missing.
		/// </summary>
		private string serials;
		/// <summary>
		/// The labels from here on carry localized texts from resources, and btOK_Click reads their
		/// Text as message box captions and messages.
		/// </summary>
		private System.Windows.Forms.Label CaptionError;
		private System.Windows.Forms.Label CaptionFinished;
		private System.Windows.Forms.Label QuestionStartARCHline;
		private System.Windows.Forms.Label MessageQuitARCHline;
		private System.Windows.Forms.Label ErrorSerialLength;
		private System.Windows.Forms.Label MessageRegError;
		private System.Windows.Forms.Label lVersion;
		private System.Windows.Forms.ComboBox cbVersion;
		private System.Windows.Forms.Label lARCHline;
		private System.ComponentModel.Container components = null;	

		public Form1()
		{
			bool initialized = false;
			try
			{
				InitializeComponent();
				// Selecting an item first gives cbVersion a non-empty Text so UpdateVersion yields
				// a version before the path and serials are looked up; the assignment may also
				// raise SelectedIndexChanged.
				cbVersion.SelectedIndex = 0;
				UpdateVersion();
				tbPath.Text = GetALPath();
				FillSerials();
				LoadUserData();
				initialized = true;
			}
			finally
			{
				// If any setup step throws, the form is disposed before the exception leaves the
				// constructor.
				if (!initialized)
					base.Dispose(true);
			}
		}
		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.tbName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbCompany = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tbPath = new System.Windows.Forms.TextBox();
			this.btSearch = new System.Windows.Forms.Button();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.ofdARCHline = new System.Windows.Forms.OpenFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tbSerial = new System.Windows.Forms.ComboBox();
			this.CaptionError = new System.Windows.Forms.Label();
			this.CaptionFinished = new System.Windows.Forms.Label();
			this.QuestionStartARCHline = new System.Windows.Forms.Label();
			this.MessageQuitARCHline = new System.Windows.Forms.Label();
			this.ErrorSerialLength = new System.Windows.Forms.Label();
			this.MessageRegError = new System.Windows.Forms.Label();
			this.lVersion = new System.Windows.Forms.Label();
			this.cbVersion = new System.Windows.Forms.ComboBox();
			this.lARCHline = new System.Windows.Forms.Label();
			this.SuspendLayout();
			 //
			 //tbName
			 //
			this.tbName.AccessibleDescription = (null);
			this.tbName.AccessibleName = (null);
			resources.ApplyResources(this.tbName, "tbName");
			this.tbName.BackgroundImage = (null);
			this.tbName.Font = (null);
			this.tbName.Name = "tbName";
			 //
			 //label1
			 //
			this.label1.AccessibleDescription = (null);
			this.label1.AccessibleName = (null);
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = (null);
			this.label1.Name = "label1";
			 //
			 //label2
			 //
			this.label2.AccessibleDescription = (null);
			this.label2.AccessibleName = (null);
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = (null);
			this.label2.Name = "label2";
			 //
			 //tbCompany
			 //
			this.tbCompany.AccessibleDescription = (null);
			this.tbCompany.AccessibleName = (null);
			resources.ApplyResources(this.tbCompany, "tbCompany");
			this.tbCompany.BackgroundImage = (null);
			this.tbCompany.Font = (null);
			this.tbCompany.Name = "tbCompany";
			 //
			 //label3
			 //
			this.label3.AccessibleDescription = (null);
			this.label3.AccessibleName = (null);
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = (null);
			this.label3.Name = "label3";
			 //
			 //label4
			 //
			this.label4.AccessibleDescription = (null);
			this.label4.AccessibleName = (null);
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = (null);
			this.label4.Name = "label4";
			 //
			 //tbPath
			 //
			this.tbPath.AccessibleDescription = (null);
			this.tbPath.AccessibleName = (null);
			resources.ApplyResources(this.tbPath, "tbPath");
			this.tbPath.BackgroundImage = (null);
			this.tbPath.Font = (null);
			this.tbPath.Name = "tbPath";
			 //
			 //btSearch
			 //
			this.btSearch.AccessibleDescription = (null);
			this.btSearch.AccessibleName = (null);
			resources.ApplyResources(this.btSearch, "btSearch");
			this.btSearch.BackgroundImage = (null);
			this.btSearch.Font = (null);
			this.btSearch.Name = "btSearch";
			this.btSearch.UseVisualStyleBackColor = true;
			this.btSearch.Click += new System.EventHandler(this.btSearch_Click);
			 //
			 //btOK
			 //
			this.btOK.AccessibleDescription = (null);
			this.btOK.AccessibleName = (null);
			resources.ApplyResources(this.btOK, "btOK");
			this.btOK.Font = (null);
			this.btOK.Name = "btOK";
			this.btOK.UseVisualStyleBackColor = true;
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			 //
			 //btCancel
			 //
			this.btCancel.AccessibleDescription = (null);
			this.btCancel.AccessibleName = (null);
			resources.ApplyResources(this.btCancel, "btCancel");
			this.btCancel.Font = (null);
			this.btCancel.Name = "btCancel";
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			 //
			 //ofdARCHline
			 //
			this.ofdARCHline.FileName = "openFileDialog1";
			resources.ApplyResources(this.ofdARCHline, "ofdARCHline");
			 //
			 //panel1
			 //
			this.panel1.AccessibleDescription = (null);
			this.panel1.AccessibleName = (null);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Font = (null);
			this.panel1.Name = "panel1";
			 //
			 //tbSerial
			 //
			this.tbSerial.AccessibleDescription = (null);
			this.tbSerial.AccessibleName = (null);
			resources.ApplyResources(this.tbSerial, "tbSerial");
			this.tbSerial.BackgroundImage = (null);
			this.tbSerial.Font = (null);
			this.tbSerial.FormattingEnabled = true;
			this.tbSerial.Name = "tbSerial";
			 //
			 //CaptionError
			 //
			this.CaptionError.AccessibleDescription = (null);
			this.CaptionError.AccessibleName = (null);
			resources.ApplyResources(this.CaptionError, "CaptionError");
			this.CaptionError.Font = (null);
			this.CaptionError.Name = "CaptionError";
			 //
			 //CaptionFinished
			 //
			this.CaptionFinished.AccessibleDescription = (null);
			this.CaptionFinished.AccessibleName = (null);
			resources.ApplyResources(this.CaptionFinished, "CaptionFinished");
			this.CaptionFinished.Font = (null);
			this.CaptionFinished.Name = "CaptionFinished";
			 //
			 //QuestionStartARCHline
			 //
			this.QuestionStartARCHline.AccessibleDescription = (null);
			this.QuestionStartARCHline.AccessibleName = (null);
			resources.ApplyResources(this.QuestionStartARCHline, "QuestionStartARCHline");
			this.QuestionStartARCHline.Font = (null);
			this.QuestionStartARCHline.Name = "QuestionStartARCHline";
			 //
			 //MessageQuitARCHline
			 //
			this.MessageQuitARCHline.AccessibleDescription = (null);
			this.MessageQuitARCHline.AccessibleName = (null);
			resources.ApplyResources(this.MessageQuitARCHline, "MessageQuitARCHline");
			this.MessageQuitARCHline.Font = (null);
			this.MessageQuitARCHline.Name = "MessageQuitARCHline";
			 //
			 //ErrorSerialLength
			 //
			this.ErrorSerialLength.AccessibleDescription = (null);
			this.ErrorSerialLength.AccessibleName = (null);
			resources.ApplyResources(this.ErrorSerialLength, "ErrorSerialLength");
			this.ErrorSerialLength.Font = (null);
			this.ErrorSerialLength.Name = "ErrorSerialLength";
			 //
			 //MessageRegError
			 //
			this.MessageRegError.AccessibleDescription = (null);
			this.MessageRegError.AccessibleName = (null);
			resources.ApplyResources(this.MessageRegError, "MessageRegError");
			this.MessageRegError.Font = (null);
			this.MessageRegError.Name = "MessageRegError";
			 //
			 //lVersion
			 //
			this.lVersion.AccessibleDescription = (null);
			this.lVersion.AccessibleName = (null);
			resources.ApplyResources(this.lVersion, "lVersion");
			this.lVersion.Font = (null);
			this.lVersion.Name = "lVersion";
			 //
			 //cbVersion
			 //
			this.cbVersion.AccessibleDescription = (null);
			this.cbVersion.AccessibleName = (null);
			resources.ApplyResources(this.cbVersion, "cbVersion");
			this.cbVersion.BackgroundImage = (null);
			this.cbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVersion.Font = (null);
			this.cbVersion.FormattingEnabled = true;
			this.cbVersion.Items.AddRange(new object[] {
            resources.GetString("cbVersion.Items"),
            resources.GetString("cbVersion.Items1"),
            resources.GetString("cbVersion.Items2"),
            resources.GetString("cbVersion.Items3")});
			this.cbVersion.Name = "cbVersion";
			this.cbVersion.SelectedIndexChanged += new System.EventHandler(this.cbVersion_SelectedIndexChanged);
			 //
			 //lARCHline
			 //
			this.lARCHline.AccessibleDescription = (null);
			this.lARCHline.AccessibleName = (null);
			resources.ApplyResources(this.lARCHline, "lARCHline");
			this.lARCHline.Font = (null);
			this.lARCHline.Name = "lARCHline";
			 //
			 //Form1
			 //
			this.AccessibleDescription = (null);
			this.AccessibleName = (null);
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = (null);
			this.Controls.Add(this.lARCHline);
			this.Controls.Add(this.cbVersion);
			this.Controls.Add(this.lVersion);
			this.Controls.Add(this.MessageRegError);
			this.Controls.Add(this.ErrorSerialLength);
			this.Controls.Add(this.MessageQuitARCHline);
			this.Controls.Add(this.QuestionStartARCHline);
			this.Controls.Add(this.CaptionFinished);
			this.Controls.Add(this.CaptionError);
			this.Controls.Add(this.tbSerial);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btSearch);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.tbPath);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbCompany);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbName);
			this.Font = (null);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void btSearch_Click(object sender, System.EventArgs e)
		{
			// Pre-fills the dialog with the executable name for the selected version, starting
			// from the current path text.
			ofdARCHline.FileName = "ARCHlineXP" + version + ".exe";
			ofdARCHline.InitialDirectory = tbPath.Text;
			if (ofdARCHline.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				tbPath.Text = ofdARCHline.FileName;
			}
		}
		private void UpdateVersion()
		{
			version = cbVersion.Text;
		}
		/// <summary>
		/// Switching version reloads the serial list, clearing the typed serial, and recomputes the
		/// path for the new version.
		/// </summary>
		private void cbVersion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateVersion();
			FillSerials();
			tbPath.Text = GetALPath();
		}
		/// <summary>
		/// Walks HKLM App Paths to the version's executable name and reads its Path value, then
		/// appends exe\ and the executable name. For example, Path "C:\Prog" or "C:\Prog\" both
		/// give "C:\Prog\exe\" followed by the name. A missing key makes OpenSubKey return null,
		/// the next call throws, and the catch shows a message and returns "".
		/// </summary>
		private string GetALPath()
		{	string r;
			try
			{
				RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
				rk = rk.OpenSubKey("SOFTWARE", false);
				rk = rk.OpenSubKey("Microsoft", false);
				rk = rk.OpenSubKey("Windows", false);
				rk = rk.OpenSubKey("CurrentVersion", false);
				rk = rk.OpenSubKey("App Paths", false);
				rk = rk.OpenSubKey("ARCHlineXP" + version + ".exe", false);
				string workDir = rk.GetValue("Path", "").ToString();
				
				if (workDir.EndsWith("\\"))
				{	r= workDir+"exe\\ARCHlineXP" + version + ".exe";
				}
				else
				{	r= workDir+"\\exe\\ARCHlineXP" + version + ".exe";
				}				
			}
			catch (Exception e)
			{
				MessageBox.Show("Error while reading the registry: \n"+e.Message + "\nIs ArchLineXP installed?");
				r= "";
			}	
			
			return r;
		}
		/// <summary>
		/// Missing values give empty boxes; a missing key throws inside the try, and the catch
		/// leaves the boxes unchanged.
		/// </summary>
		private void LoadUserData()
		{
			
			try
			{
				RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
				rk = rk.OpenSubKey("SOFTWARE", false);
				rk = rk.OpenSubKey("GalvaRix", false);
				tbName.Text = rk.GetValue("UserName","").ToString();			
				tbCompany.Text = rk.GetValue("Company","").ToString();			
			}
			catch (Exception)
			{
			}	
		}
		/// <summary>
		/// Keys are opened writable but not created, so without an existing per-user key the error
		/// is ignored and nothing is stored.
		/// </summary>
		private void SaveUserData()
		{
			try
			{
				RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
				rk = rk.OpenSubKey("Software", true);
				rk = rk.OpenSubKey("GalvaRix", true);
				rk.SetValue("UserName", tbName.Text,RegistryValueKind.String);			
				rk.SetValue("Company", tbCompany.Text,RegistryValueKind.String);			
			}
			catch (Exception)
			{
			}	
		}
		/// <summary>
		/// For example, a stored value "A, B;C" splits into "A", "", "B", "C"; blanks are dropped,
		/// giving items A, B, C with A shown.
		/// </summary>
		private void FillSerials()
		{
			try
			{
				RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
				rk = rk.OpenSubKey("Software", false);
				rk = rk.OpenSubKey("GalvaRix", false);
				serials = rk.GetValue("Serials"+version,"").ToString();			
			}
			catch (Exception)
			{
serials="";
			}	
			
			tbSerial.Items.Clear();
			tbSerial.Text="";
			if (serials!="")
			{
				char[] separator={' ',',',';'};
				string[] serialList=serials.Split(separator);
				foreach (string serial in serialList)
				{if (!serial.Trim().Equals(""))
					tbSerial.Items.Add(serial.Trim());
				}
				tbSerial.Text=tbSerial.Items[0].ToString();
			}
		}
		/// <summary>
		/// Joins every list item with a trailing comma and appends the typed serial only if it is
		/// not already listed. Items A,B with text C give "A,B,C"; with text A they give "A,B,",
		/// whose empty part FillSerials later drops.
		/// </summary>
		private void SaveSerials()
		{
		
			string str="";
			bool savenext=true;
			for (int i=0; i<=tbSerial.Items.Count-1; i++)
			{
				str+=tbSerial.Items[i].ToString()+",";
				if(tbSerial.Items[i].ToString()==tbSerial.Text)
					savenext=false;
			}
			if (savenext )str+=tbSerial.Text;
			try
			{
				RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
				rk = rk.OpenSubKey("Software", true);
				rk = rk.OpenSubKey("GalvaRix", true);
				rk.SetValue("Serials"+version,str,Microsoft.Win32.RegistryValueKind.String);			
			}
			catch (Exception e)
			{
MessageBox.Show(e.Message,"none");
			}	
		}
		private void btCancel_Click(object sender, System.EventArgs e)
		{	Application.Exit();
		}
		private void btOK_Click(object sender, System.EventArgs e)
		{
			// Refuses to change the serial while any process with the selected version's name is
			// running.
			if (ARCHlineRunning())
			{
				MessageBox.Show(MessageQuitARCHline.Text,CaptionError.Text, MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			else
			{
				// Only the length is checked, not the characters.
				if (tbSerial.Text.Length!=16)
				{
					MessageBox.Show(ErrorSerialLength.Text,CaptionError.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				else
				{
					if (Convert.ToInt32(version)<2009)
					{
						string afile=tbPath.Text;
						string adir=System.IO.Path.GetDirectoryName(afile);
						afile=System.IO.Path.GetFileName(afile);
						
						// The copied file is run from the executable's folder with file name,
						// company, user and serial as arguments, waited on, then deleted.
						String InstallerFileName = System.IO.Path.GetTempFileName()+".exe";
						System.IO.File.Copy(adir+"\\setup8.dat",InstallerFileName);
						Process process = new Process();
						process.StartInfo.FileName =InstallerFileName;
						process.StartInfo.WorkingDirectory = adir;
						process.StartInfo.Arguments="#$file "+afile+" #$company "+tbCompany.Text+" #$user "+tbName.Text+" #$password "+tbSerial.Text;
						process.StartInfo.UseShellExecute = false;
						Process.Start(process.StartInfo).WaitForExit();
						System.IO.File.Delete(InstallerFileName);
					}
					try
					{	RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
						rk=rk.OpenSubKey("Software",true);						
						// Descends into Wow6432Node when SubKeyExists reports it under
						// HKLM\Software.
						if (SubKeyExists("Wow6432Node")) rk = rk.OpenSubKey("Wow6432Node");
						rk = rk.OpenSubKey("GalvaRix",true);
						rk = rk.OpenSubKey("ARCHline.XP"+version,true);
						rk.SetValue("Serial",tbSerial.Text);
					}
					catch (Exception err)
					{	MessageBox.Show(MessageRegError.Text +"\n"+err.Message,CaptionError.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						// Returning here skips saving the serial list and user data.
						return;
					}
					SaveSerials();
					SaveUserData();
					// Reloading lists serials in stored order and selects the first one.
					FillSerials();
					if(MessageBox.Show(QuestionStartARCHline.Text,CaptionFinished.Text,MessageBoxButtons.YesNo,MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
					{
						Process process = new Process();
						process.StartInfo.FileName = tbPath.Text;
						process.StartInfo.UseShellExecute = false;
						Process.Start(process.StartInfo);
						// The tool exits only when the user agrees to start the program.
						Application.Exit();
					}
				}
			}
		return;
		}
		
		/// <summary>
		/// Returns false when the key cannot be opened under HKLM\Software, because the null key
		/// then throws; it returns true when the key opens, whether or not it has subkeys.
		/// </summary>
		private bool SubKeyExists(string keyName)
		{
			try
			{
				RegistryKey rkd = Microsoft.Win32.Registry.LocalMachine;
				rkd = rkd.OpenSubKey("Software",false);
				rkd = rkd.OpenSubKey(keyName);
				if(rkd.SubKeyCount>0) return true;
			}		
			catch (Exception)
			{
				
				return false;
			}
	
			return true;		
		}
		private bool ARCHlineRunning()
		{
			System.Diagnostics.Process[] processes=System.Diagnostics.Process.GetProcessesByName("ARCHlineXP"+version);
			return processes.Length>0;
		}		

		/// <summary>
		/// The finally makes base disposal run even if disposing the components throws.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if ( disposing )
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}
	}
}
