/*
 * Shows a standard message box, except while Ut.BatchRunning is set, when it returns OK at once
 * without showing anything.
 */
using System;
using System.Windows.Forms;

namespace Util
{
    public class MyMessageBox
    {
        public static DialogResult Show(String text, String caption, MessageBoxButtons buttons)
        {
            if (Ut.BatchRunning)
            {
                return DialogResult.OK;
            }
            else
            {
                return MessageBox.Show(text, caption, buttons);

            }
        }
    }
}
