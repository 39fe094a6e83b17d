/*
 * A text box that takes digits only, as the number fields of the options dialog need: other
 * printable keys are swallowed, editing keys (backspace and control combinations such as copy and
 * paste) pass, and a space passes only when AllowSpace is set.
 */
using System;
using System.Windows.Forms;

namespace S3Transfer.Forms
{
    public class NumericTextBox : TextBox
    {
        private bool allowSpace = false;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || Char.IsControl(e.KeyChar))
                return;
            if (allowSpace && e.KeyChar == ' ')
                return;

            // Anything else is not entered
            e.Handled = true;
        }

        public bool AllowSpace
        {
            set { allowSpace = value; }
        }
    }
}
