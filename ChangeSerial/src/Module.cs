/*
 * Runs a Windows Forms message loop on the main form until it closes.
 */
using System;

class Module
{
	[STAThread]
	internal static int Main(string[] args){
	
		System.Windows.Forms.Application.EnableVisualStyles();
		// Must run before any window is created, or it throws.
		System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
		System.Windows.Forms.Application.Run(new ChangeSerial.Form1());
		return 0;
	}
}
