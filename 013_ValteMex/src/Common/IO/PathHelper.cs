using System;
using System.IO;

namespace ValteMex.Common.IO
{
    /// <summary>
    /// Provides a common API for handling paths.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// Checks to see if the given path is valid.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>False if the path is null or if the path contains any invalid characters.  True otherwise.</returns>
        public static bool IsValidPath(string path)
        {
            if (String.IsNullOrEmpty(path))
                return false;

            char[] invalidPathChars = Path.GetInvalidPathChars();
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

            // Invalid path characters are checked over the whole string first; invalid file-name
            // characters, such as separators, are checked only on the last segment.
            int pathChar = path.IndexOfAny(invalidPathChars);
            if (pathChar >= 0)
                return false;

            string fileName = Path.GetFileName(path);
            int fileChar = fileName.IndexOfAny(invalidFileNameChars);
            // pathChar is always negative at this point, so the result depends only on fileChar.
            return pathChar < 0 && fileChar < 0;
        }
    }

}//end of namespace
