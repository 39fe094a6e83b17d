using System;

class Module
{
	[STAThread]
	internal static int Main(string[] args){
	
		int result=0;
		System.Windows.Forms.Application.EnableVisualStyles();
		System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
		System.Windows.Forms.Application.Run((System.Windows.Forms.Form) new ChangeSerial.Form1());
		result=0;
		return result;
	}
}
