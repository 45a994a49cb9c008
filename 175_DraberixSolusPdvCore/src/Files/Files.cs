/*
 * Copies a whole directory tree into another directory that already exists. It first recreates
 * every subdirectory and then copies every file, overwriting files of the same name. Nothing
 * happens unless both directories exist.
 */
using System.IO;

namespace Draberix.Solus.Pdv.Core.Files
{
    public interface IFiles
    {
        void CopyFilesAndDirectories(string pathOrigin, string pathDestiny);
    }
    
    public class Files : IFiles
    {
        public void CopyFilesAndDirectories(string pathOrigin, string pathDestiny)
        {
            if (Directory.Exists(pathOrigin) && Directory.Exists(pathDestiny))
            {
                //Now Create all of the directories
                foreach (var dirPath in Directory.GetDirectories(pathOrigin, "*", SearchOption.AllDirectories))
                {
                    // GetDirectories returns paths that start with pathOrigin exactly as it was
                    // passed, so the text replacement swaps that prefix for pathDestiny.
                    Directory.CreateDirectory(dirPath.Replace(pathOrigin, pathDestiny));
                }

                //Copy all the files & Replaces any files with the same name
                foreach (var arq in Directory.GetFiles(pathOrigin, "*.*", SearchOption.AllDirectories))
                {
                    // The directories were created first, so every target folder exists when
                    // File.Copy runs.
                    File.Copy(arq, arq.Replace(pathOrigin, pathDestiny), true);
                }
            }
        }
    }
}
