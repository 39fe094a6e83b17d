/*
 * The list view item for a file, beside FolderListViewItem and SpecialFolderListViewItem in
 * FileSystemListView.cs: ExplorerListViewItem fills its columns from the folder item and marks it
 * as a file, which SelectedFileItems looks for.
 */
namespace WindowForms
{
	public class FileListViewItem : ExplorerListViewItem
	{
		protected internal FileListViewItem(BaseFileSystem.IBaseFolderItem folderItem) : base(folderItem)
		{
		}
	}
}
