using System;
using System.IO;

namespace ChoreoMasterMobile.Core.Helper
{
    /// <summary>
    /// Both methods treat a null or empty base as "no base" and return the other path unchanged.
    /// </summary>
    public static class FileHelper
    {

        /// <summary>
        /// Creates a relative path from one file
        /// or folder to another.
        /// </summary>
        /// <param name="fromPath">
        /// Contains the directory that defines the
        /// start of the relative path.
        /// </param>
        /// <param name="toPath">
        /// Contains the path that defines the
        /// endpoint of the relative path.
        /// </param>
        /// <returns>
        /// The relative path from the start
        /// directory to the end path or
        /// <c>toPath</c> if the paths are
        /// not related.
        /// </returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="UriFormatException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public static string MakeRelativePath(this string fromPath, string toPath)
        {
            // Only toPath is required; a missing start path is not an error.
            if (string.IsNullOrEmpty(toPath))
                throw new ArgumentNullException(nameof(toPath));
            if (string.IsNullOrEmpty(fromPath))
                return toPath;
            // Both paths must be absolute, or the Uri constructor throws UriFormatException.
            Uri fromUri = new Uri(fromPath);
            Uri toUri = new Uri(toPath);

            // Different schemes, such as file and http, share no relative form, so toPath is
            // returned unchanged.
            if (fromUri.Scheme != toUri.Scheme) { return toPath; } // path can't be made relative.

            Uri relativeUri = fromUri.MakeRelativeUri(toUri);
            // MakeRelativeUri escapes characters such as spaces as %20; unescaping turns them back
            // into a usable path.
            String relativePath = Uri.UnescapeDataString(relativeUri.ToString());

            // Uri always yields forward slashes; for file paths they are switched to the platform
            // separator.
            if (toUri.Scheme.ToUpperInvariant() == "FILE")
            {
                relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }

            return relativePath;
        }

        /// <summary>
        /// Creates an absoloute path from one file
        /// or folder to another.
        /// </summary>
        /// <param name="basePath">
        /// Contains the directory that defines the
        /// start of the relative path.
        /// </param>
        /// <param name="relativePath">
        /// Contains the path that defines the
        /// relative of the absolute path.
        /// </param>
        /// <returns>
        /// The absolute path from the relative to the base
        /// </returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static string MakeAbsolutePath(this string basePath, string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
                throw new ArgumentNullException(nameof(relativePath));
            if (string.IsNullOrEmpty(basePath))
                return relativePath;
            // The base is taken as a file, so its directory is used, e.g. base C:\a\b.txt and
            // ..\c.txt give C:\c.txt. The trailing directory separator makes Combine treat that
            // directory as a folder.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(basePath) + Path.DirectorySeparatorChar, relativePath));


        }




    }
}
