/*
 * Joins folder and file or folder names into paths and takes paths apart, using a backslash for
 * local paths and a forward slash for bucket paths. The separator comes from a numeric type
 * through TypeToSlash, from the other side's type through OppositeSlash, or is read from the
 * folder text by SlashFromString. Every overload ends in FormFile or FormFolder with an explicit
 * slash. Both separators sit in static fields whose public setters change them for every later
 * call.
 */
using System;
using System.IO;

namespace AmazonFileSystem
{
    public static class PathBuilder
    {
        private static string windowSlash = "\\";
        private static string s3Slash = "/";

        /// <summary>
        /// Only a type equal to Ut.Shell yields the backslash; any other value yields the forward
        /// slash.
        /// </summary>
        public static string TypeToSlash(int intType)
        {
            if (intType == Util.Ut.Shell)
            {
                return windowSlash;
            }
            else
            {
                return s3Slash;
            }
        }

        /// <summary>
        /// Only the forward slash maps to the backslash; any other input, null included, gives the
        /// forward slash.
        /// </summary>
        public static string OppositeSlash(string slash)
        {
            if (slash == s3Slash)
            {
                return windowSlash;
            }
            else
            {
                return s3Slash;
            }
        }
        public static string WindowSlash
        {
            get { return PathBuilder.windowSlash; }
            set { PathBuilder.windowSlash = value; }
        }

        public static string S3Slash
        {
            get { return PathBuilder.s3Slash; }
            set { PathBuilder.s3Slash = value; }
        }
        /// <summary>
        /// A single backslash anywhere selects the backslash; null, empty or backslash-free text
        /// falls back to the forward slash, e.g. "C:\\data" gives "\\" and "photos/a" gives "/".
        /// </summary>
        public static string SlashFromString(string folder)
        {
            string realslash = s3Slash;
            if (!String.IsNullOrEmpty(folder) && folder.Contains(windowSlash))
            {
                realslash = windowSlash;
            }

            return realslash;
        }
        public static string FormFileFromPath(string folder, string path)
        {
            return FormFile(folder, path, SlashFromString(folder));
        }

        /// <summary>
        /// Uses the other side's separator, so a type equal to Ut.Shell joins with "/".
        /// </summary>
        public static string FormFileFromPathOpp(string folder, string path, int type)
        {
            return FormFileFromPath(folder, path, OppositeSlash(TypeToSlash(type)));
        }

        public static string FormFileFromPath(string folder, string path, int type)
        {
            return FormFileFromPath(folder, path, TypeToSlash(type));
        }

        /// <summary>
        /// Only the last name of path is kept, and Path.GetFileName splits on either separator,
        /// e.g. folder "bucket/dir", path "C:\\x\\a.txt", slash "/" gives "bucket/dir/a.txt".
        /// </summary>
        public static string FormFileFromPath(string folder, string path, string slash)
        {
            return FormFile(folder, System.IO.Path.GetFileName(path), slash);
        }

        public static string FormFile(string folder, string file)
        {
            return FormFile(folder, file, SlashFromString(folder));
        }

        public static string FormFile(string folder, string file, int type)
        {
            return FormFile(folder, file, TypeToSlash(type));
        }

        /// <summary>
        /// The slash is added only when folder is non-empty and lacks it, so "dir" and "dir/" both
        /// give "dir/a.txt" with "/", and an empty folder returns file alone.
        /// </summary>
        public static string FormFile(string folder, string file, string slash)
        {
            if (!String.IsNullOrEmpty(folder) && !folder.EndsWith(slash))
            {
                folder = folder + slash;
            }
            folder = folder + file;
            return folder;
        }


        public static string FormFolderFromPath(string folder, string path)
        {
            return FormFolder(folder, System.IO.Path.GetFileName(path), SlashFromString(folder));
        }

        public static string FormFolderFromPath(string folder, string path, int type)
        {
            return FormFolder(folder, System.IO.Path.GetFileName(path), TypeToSlash(type));
        }

        /// <summary>
        /// A path ending in the slash has no file name, so the name of the last folder in it is
        /// appended instead.
        /// </summary>
        public static string FormFolderFromPath(string folder, string path, string slash)
        {
            if (path.EndsWith(slash))
            {
                return FormFolder(folder, System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(path)), slash);
            }
            return FormFolder(folder, System.IO.Path.GetFileName(path), slash);
        }

        public static string FormFolder(string folder, string newfolder)
        {
            return FormFolder(folder, newfolder, SlashFromString(folder));
        }

        public static string FormFolder(string folder, string newfolder, int type)
        {
            return FormFolder(folder, newfolder, TypeToSlash(type));
        }

        public static string FormFolderOpp(string folder, string newfolder, int type)
        {
            return FormFolder(folder, newfolder, OppositeSlash(TypeToSlash(type)));
        }

        /// <summary>
        /// Works like FormFile but always ends in the slash, e.g. "dir", "sub", "/" gives
        /// "dir/sub/"; an empty folder gives "sub/" and an empty newfolder gives "dir/".
        /// </summary>
        public static string FormFolder(string folder, string newfolder, string slash)
        {
            if (!String.IsNullOrEmpty(folder) && !folder.EndsWith(slash))
            {
                folder = folder + slash;
            }
            folder = folder + newfolder;
            if (!folder.EndsWith(slash))
            {
                folder = folder + slash;
            }
            return folder;
        }

        /// <summary>
        /// Returns the containing folder with a trailing separator, or "" for null or empty input.
        /// </summary>
        public static string ParentOfFile(string file)
        {
            if (String.IsNullOrEmpty(file))
            {
                return "";
            }

            string slash = SlashFromString(file);
            string str;
            if (slash == "\\")
            {
                str = System.IO.Path.GetDirectoryName(file);
                // GetDirectoryName keeps the backslash of a root, e.g. "C:\\x" gives "C:\\", so
                // one is added only when missing.
                str = !str.EndsWith("\\") ? str + "\\" : str;
            }
            else
            {
                // GetDirectoryName returns backslashes here, so they are turned back into forward
                // slashes, e.g. "bucket/dir/a.txt" gives "bucket/dir/" and a top-level "a.txt"
                // gives "/".
                str = (System.IO.Path.GetDirectoryName(file) + "/").Replace("\\", "/");
            }
            return str;
        }

        /// <summary>
        /// One trailing separator is dropped so the folder is handled as a file, e.g.
        /// "bucket/dir/sub/" becomes "bucket/dir/sub" and then "bucket/dir/".
        /// </summary>
        public static string ParentOfFolder(string file)
        {
            if (String.IsNullOrEmpty(file))
            {
                return "";
            }
            string slash = SlashFromString(file);
            if (file.EndsWith(slash))
            {
                file = file.Substring(0, file.Length - 1);
            }
            return ParentOfFile( file );
        }

        /// <summary>
        /// Returns the final segment without its trailing separator, e.g. "bucket/dir/sub/" gives
        /// "sub"; with no separator LastIndexOf is -1 and the whole string comes back.
        /// </summary>
        public static string GetLastName(string file)
        {
            if (String.IsNullOrEmpty(file))
            {
                return "";
            }
            string slash = SlashFromString(file);
            if (file.EndsWith(slash))
            {
                file = file.Substring(0, file.Length - 1);
            }
            int index = file.LastIndexOf(slash);
            return file.Substring(index + 1);

        }
    }
}
