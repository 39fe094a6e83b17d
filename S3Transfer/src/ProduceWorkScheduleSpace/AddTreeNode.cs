/*
 * Declares a callback that adds a tree node and skips the listed directories.
 */
using System.Collections.Generic;

using S3Transfer.Forms;

namespace ProduceWorkScheduleSpace
{
    internal delegate void AddTreeNode(ThreeStateTreeNode tn, List<string> dirNotRequired);
}
