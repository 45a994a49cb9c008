/*
 * Mirrors a directory tree into another existing directory and does nothing unless both exist.
 */
using System;
using System.IO;

namespace Draberix.Fiscal.Core.Files
{
    public static class Files
    {
        public static void CopyFilesAndDirectories(string pathOrigin, string pathDestiny)
        {
            if (Directory.Exists(pathOrigin) && Directory.Exists(pathDestiny))
            {
                // Creating every directory first ensures each copied file has its parent folder.
                foreach (var dirPath in Directory.GetDirectories(pathOrigin, "*",SearchOption.AllDirectories))
                    Directory.CreateDirectory(dirPath.Replace(pathOrigin,pathDestiny));

                foreach (var newPath in Directory.GetFiles(pathOrigin, "*.*",SearchOption.AllDirectories))
                    File.Copy(newPath,newPath.Replace(pathOrigin, pathDestiny),true);
            }
        }
    }
}
