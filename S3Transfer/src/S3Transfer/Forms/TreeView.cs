/*
 * Extends the Windows Forms tree view so each node can show an unchecked, checked or indeterminate
 * checkbox and report changes through one event. The view installs a four-image state image list
 * on its native handle and maps ordinary check clicks onto ThreeStateTreeNode.ThreeStateChecked.
 * Setting that property stores the state, writes the matching state image into the native item and
 * calls back into the view to raise AfterThreeStateCheck. The view also shows a wait cursor while
 * WaitCurse(true) is in effect.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace S3Transfer.Forms
{
    /// <summary>
    /// TreeView with three-state checkboxes.
    /// </summary>
    public class ThreeStateThreeView: TreeView
    {
        /// <summary>
        /// Kept in a field so it lives as long as the control; its handle is given to the native
        /// tree once the control's handle exists.
        /// </summary>
        private ImageList _imageList;

        public ThreeStateThreeView()
        {
            this.CheckBoxes = true;

            // Create custom image list for 1/2 checked items
            this._imageList = new ImageList();
            // Images are 16 by 16 and each is added with white as its transparent color; their
            // list positions are the indices SetInternalState selects.
            this._imageList.ImageSize = new System.Drawing.Size(16, 16);

            // Add the checkbox images to the image list
            this._imageList.Images.Add(Properties.Resources.Checked0, System.Drawing.Color.White);
            this._imageList.Images.Add(Properties.Resources.Checked1, System.Drawing.Color.White);
            this._imageList.Images.Add(Properties.Resources.Checked2, System.Drawing.Color.White);
            this._imageList.Images.Add(Properties.Resources.Checked3, System.Drawing.Color.White);
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so any cursor it sets is then replaced by the wait
            // cursor while bCurse is true.
            base.WndProc(ref m);

            // Cursor messages
            const int WM_SETCURSOR = 0x0020;


            // Track the mouse move and set in waitCursor state
            switch (m.Msg)
            {
                case WM_SETCURSOR:
                    if (this.bCurse)
                        Cursor.Current = Cursors.WaitCursor;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// True between WaitCurse(true) and WaitCurse(false); checked on every cursor message.
        /// </summary>
        private bool bCurse;
        public void WaitCurse(bool locks)
        {
            this.bCurse = locks;
        }

        /// <summary>
        /// The state image list needs a native handle to attach to, so it is sent here and again
        /// whenever the handle is recreated.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Call base class handler
            base.OnHandleCreated (e);
  
            // Setup the TreeView state image list (TVM_SETIMAGELIST, TVSIL_STATE)
            NativeMethods.SendMessage(new HandleRef(this, this.Handle),
                0x1109, 2, (int)_imageList.Handle);
         }

        /// <summary>
        /// Called by a node after its native state has been updated; the args carry the node and
        /// its new state.
        /// </summary>
        internal void TreeViewAfterThreeStateCheckUpdate(ThreeStateTreeNode node)
        {
            // Create event args
            ThreeStateCheckedEventArgs args = new ThreeStateCheckedEventArgs(node, node.ThreeStateChecked);

            // Raise event
            this.OnAfterThreeStateCheck(args);
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            // Call base class handler
            base.OnAfterCheck(e);

            // When a checkbox is checked by the user, the ItemCheck event
            // gets send. The node object is always set to
            // ThreeStateChecked = false. So we can set it back to checked if
            // its checked and back to unchecked if it is unchecked.
            // We still need to deal with the Indeterminate state.

            // Make sure the node is a ThreeStateTreeNode
            ThreeStateTreeNode node = e.Node as ThreeStateTreeNode;
            if (node == null)
                return;

            // Maps the plain Checked flag onto the three-state value; the property setter ignores
            // an unchanged value, so no event fires then.
            if (e.Node.Checked == true)
                node.ThreeStateChecked = ThreeState.Checked;
            else
                node.ThreeStateChecked = ThreeState.Unchecked;
        }

        /// <summary>
        /// Raises AfterThreeStateCheck only when a handler is attached; subclasses can override
        /// this to react without subscribing.
        /// </summary>
        protected virtual void OnAfterThreeStateCheck(ThreeStateCheckedEventArgs e)
        {
            // Raise event
            if (AfterThreeStateCheck != null)
                AfterThreeStateCheck(this, e);
        }

        public event EventHandler<ThreeStateCheckedEventArgs> AfterThreeStateCheck;
    }

    /// <summary>
    /// Event data for a three-state check change.
    /// </summary>
    public class ThreeStateCheckedEventArgs : TreeViewEventArgs
    {
        private ThreeState _threeStateChecked;
        private ThreeStateTreeNode _node;

        public ThreeState ThreeStateChecked
        {
            get{return _threeStateChecked;}
        }

        public ThreeStateTreeNode Node
        {
            get{return _node;}
        }

        /// <summary>
        /// The node also goes to the base, so the inherited Node and this Node refer to the same
        /// object.
        /// </summary>
        public ThreeStateCheckedEventArgs(ThreeStateTreeNode node, ThreeState threeStateChecked) :
            base(node)
        {
            _node = node;
            _threeStateChecked = threeStateChecked;
        }
    }

    /// <summary>
    /// Handles ThreeStateChecked and Windows api's to create a hybrid ThreeState checkbox.
    /// </summary>
    public class ThreeStateTreeNode : TreeNode
    {
        /// <summary>
        /// Changed only through SetState, so the field and the native checkbox image are set
        /// together whenever a handle exists.
        /// </summary>
        private ThreeState _threeStateChecked;

        public ThreeState ThreeStateChecked
        {
            get{return _threeStateChecked;}
            set
            {
                // Equal values are ignored, so repeating a state neither touches the native item
                // nor raises the event.
                if (this._threeStateChecked != value)
                {
                    SetState(value);
                }
            }
        }

        public ThreeStateTreeNode() : base(){}
        public ThreeStateTreeNode(string text) : base(text)
        {
        }

        public ThreeStateTreeNode(System.Runtime.Serialization.SerializationInfo serializationInfo,
            System.Runtime.Serialization.StreamingContext context) : base(serializationInfo, context)
        {
        }

        public ThreeStateTreeNode(string text, TreeNode[] children) : base(text, children)
        {
        }

        public ThreeStateTreeNode(string text, int imageIndex, int selectedImageIndex) :
            base(text, imageIndex, selectedImageIndex)
        {
        }

        public ThreeStateTreeNode(string text, int imageIndex, int selectedImageIndex,
                                  TreeNode[] children) : base(text, imageIndex, selectedImageIndex, children)
        {
        }

        /// <summary>
        /// The field is always updated, but without a created native handle the checkbox image is
        /// not changed and no event is raised.
        /// </summary>
        private void SetState(ThreeState state)
        {
            // Set state and send the TVN_ITEMCHANGED notification
            _threeStateChecked = state;

            // Handle isnt created for nodes created before TreeView.HandleCreated event
            if (this.TreeView != null && this.TreeView.IsHandleCreated && this.Handle != IntPtr.Zero)
                SetInternalState(state);
        }

        private void SetInternalState(ThreeState state)
        {
            // Cast the treeview to ThreeStateTreeView.. 
            ThreeStateThreeView tree = this.TreeView as ThreeStateThreeView;

            // Treeview must be a ThreeStateTreeView
            if (tree == null)
                return;

            // Specify the state of the checkbox (TVIF_HANDLE | TVIF_STATE, TVIS_STATEIMAGEMASK)
            NativeMethods.TVITEM tvItem = new NativeMethods.TVITEM();
            // The mask selects the handle and state fields; stateMask limits the change to the
            // state-image bits 12 to 15, so other item state flags stay as they are.
            tvItem.mask = 0x0010 | 0x0008;
            tvItem.hItem = this.Handle;
            tvItem.stateMask = 0xF000;

            // Setup the state for given check value
            switch (state)
            {
                case ThreeState.Unchecked:
                    // The state image index sits in bits 12 to 15, so 0x1000, 0x2000 and 0x3000
                    // select images 1, 2 and 3 of the list; index 0 is never chosen here.
                    tvItem.state = tvItem.state | 0x1000;
                    break;
                case ThreeState.Checked:
                    tvItem.state = tvItem.state | 0x2000;
                    break;
                case ThreeState.Indeterminate:
                    tvItem.state = tvItem.state | 0x3000;
                    break;
                default:
                    // Any value outside the three enum members throws before the native item is
                    // changed.
                    throw new ArgumentOutOfRangeException("state");
            }

            // Update the state (TVM_SETITEM)
            NativeMethods.SendMessage(new HandleRef(this.TreeView, this.TreeView.Handle),
                0x110D, 0, ref tvItem);

            // Raise the event manually to trigger chain recalculation
            tree.TreeViewAfterThreeStateCheckUpdate(this);
        }
    }


}
