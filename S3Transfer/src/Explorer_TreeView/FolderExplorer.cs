/*
 * Fills a WinForms TreeView with folders from ConstructFileSystem, one level at a time. CreateTree
 * must run first: it keeps the view and adds the root node "/$/". EnumerateDirectory replaces a
 * node's children with its subfolders. ExpandTo walks a slash-separated path down the nodes
 * already loaded, expanding and selecting each match.
 */
using AmazonFileSystem;
using BaseFileSystem;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Explorer_TreeView
{
   class FolderExplorer
   {
      TreeView TreeView;
      public FolderExplorer()
      {
      }

      public bool CreateTree( TreeView treeView )
      {
         this.TreeView = treeView;
         bool ret = true;
         try
         {
            // A view that already has nodes is left as it is, and its path separator is not set.
            // It still becomes the view that ExpandTo works on.
            if( treeView.Nodes.Count != 0 )
            {
               return true;
            }
            treeView.PathSeparator = "/";
            TreeNode t = new TreeNode();
            t.Text = @"/$/";
            t.Tag = @"/$/";
            // The empty child makes the root show its expand mark before any folder is loaded.
            t.Nodes.Add( "" );
            treeView.Nodes.Add( t );
            t.Expand();
         }
         catch ( Exception )
         {
            ret = false;
         }
         return ret;
      }

      public void ExpandTo( string sdirs )
      {
         List<string> dirs = new List<string>( );
         string[] sl = sdirs.Split( '/' );
         foreach ( string s in sl )
         {
            // Empty segments and the root's "$" are dropped, so "/$/a//b/" walks a, then b.
            if ( string.IsNullOrEmpty( s )
                || ( s == "$" ) )
            {
               continue;
            }
            dirs.Add( s );
         }
         // Remove Root <$>
         {
            // Nodes[0] is the root that CreateTree added; a view with no nodes throws here.
            TreeNode node = TreeView.Nodes[0];
            ExpandTo( dirs, node );
         }
      }
      /// <summary>
      /// Consumes dirs from the front: the first child whose Text equals dirs[0] is expanded,
      /// selected and searched for the next name. The walk stops at the first name with no match,
      /// so the deepest match stays selected.
      /// </summary>
      public void ExpandTo( List<string> dirs, TreeNode node )
      {
         if ( dirs.Count == 0 )
         {
            return;
         }
         foreach ( TreeNode t in node.Nodes )
         {
            if ( t.Text == dirs[0] )
            {
               t.Expand();
               TreeView.SelectedNode = t;
               dirs.RemoveAt( 0 );
               ExpandTo( dirs, t );
               break;
            }
         }
      }
      public TreeNode EnumerateDirectory( TreeNode parentNode )
      {
         try
         {
            // FullPath joins node texts with "/", so the root "/$/" and child "photos" give
            // "/$//photos". Keeping only the non-empty segments rebuilds "/$/photos/".
            string[] dirs = parentNode.FullPath.Split( new char[] { '/' } );
            StringBuilder fullTreePath = new StringBuilder( );
            foreach ( string s in dirs )
            {
               if ( !string.IsNullOrEmpty( s ) )
               {
                  fullTreePath.Append( "/" );
                  fullTreePath.Append( s );
               }
            }
            fullTreePath.Append( "/" );
            string path = fullTreePath.ToString();
            IBaseFolder folder = ConstructFileSystem.ConstructFolder( new BucketAndKeyName( path ) );
            IBaseFolderItems items = folder.Items( );

            // Clearing drops the dummy child and any earlier listing, so enumerating again does
            // not duplicate nodes.
            parentNode.Nodes.Clear( );
            foreach ( IBaseFolderItem i in items )
            {
               // Only folders become nodes; each gets its own dummy child and keeps the item's
               // Path as its Tag.
               if( i.IsFolder )
               {
                  TreeNode tn = new TreeNode( );
                  tn.Text = i.Name;
                  // added dummy node - to show + 
                  tn.Nodes.Add( "" );
                  tn.Tag = i.Path;
                  parentNode.Nodes.Add( tn );
               }
            }
         }
         catch ( Exception )
         {
            throw;
         }
         return parentNode;
      }
   }
}
