/*
 * Holds resource key names, not display text, for list view column headers and file system labels.
 * The derived class also exposes the base class keys by its own name.
 */
namespace FileSystems.Resources
{
   class ExplorerListViewLabels
   {
      public const string NameColumn = "BaseExplorerListView_NameColumn";
      public const string TypenameColumn = "BaseExplorerListView_TypenameColumn";
      public const string SizeColumn = "BaseExplorerListView_SizeColumn";
      public const string DateModifiedColumn = "BaseExplorerListView_DateModifiedColumn";
   }

   class FileSystemListViewLabels : ExplorerListViewLabels
   {
      public const string ParentFolderTypename = "FileSystemListView_ParentFolderTypename";
      public const string SizeInKB = "FileSystemListView_SizeInKB";
   }
}
