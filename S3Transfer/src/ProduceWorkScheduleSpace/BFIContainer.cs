/*
 * Bundles one folder item with its destination path for a work schedule, optionally with a second
 * item. The two-argument constructor leaves obfi null, and DummyOp starts false either way.
 */
using S3Transfer.Forms;
namespace ProduceWorkScheduleSpace {
	public class BFIContainer {
		public BaseFileSystem.IBaseFolderItem bfi;
		public BaseFileSystem.IBaseFolderItem obfi;
		public string destPath;
		private bool dummyOp = false;

		public bool DummyOp {
			get { return dummyOp; }
			set { dummyOp = value; }
		}

		public BFIContainer(BaseFileSystem.IBaseFolderItem _bfi, string _destPath) {
			this.bfi = _bfi;
			this.destPath = _destPath;
			this.obfi = null;
			this.dummyOp = false;
		}

		public BFIContainer(BaseFileSystem.IBaseFolderItem _bfi, string _destPath, BaseFileSystem.IBaseFolderItem _obfi) {
			this.bfi = _bfi;
			this.destPath = _destPath;
			this.obfi = _obfi;
			this.dummyOp = false;
		}
	}
}
