/*
 * Bundles a list of Order objects with a Singly flag. Both constructors start with an empty list,
 * and the parameterless one sets Singly to false.
 */
using System.Collections.Generic;
using AmazonFileSystem;
using ThreadMessagesSpace;
using S3Transfer.Forms;
using com.amazon.s3;
using ThreadCentralSpace;
using Util;

namespace ExecuteWorkScheduleSpace
{
    public class WorkOrderContainer
    {
        public List<Order> Woc;
        public bool Singly;
        public WorkOrderContainer():
            this(false)
        {
        }

        public WorkOrderContainer(bool _Singly)
        {
            Woc = new List<Order>();
            Singly = _Singly;
        }
    }



}
