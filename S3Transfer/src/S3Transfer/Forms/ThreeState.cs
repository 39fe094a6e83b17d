/*
 * Defines the three check states of a tree node, with Unchecked as zero.
 */
using System.Windows.Forms;

namespace S3Transfer.Forms
{
    public enum ThreeState { Unchecked=0, Checked, Indeterminate }
}
