/*
 * Writes lines of text to a file. A possibly relative file name is first resolved against the
 * process current directory, and the target folder is made to exist before writing. The full Write
 * resolves the path with GetAbsoluteFilePath and gets its folder with GetDirectoryPath. It then
 * optionally creates that folder, picks append or create mode and writes the lines with a
 * separator between them. The single-line Write goes through it with append, directory creation
 * and overwrite all on. The path helpers read the process-wide current directory that
 * SetCurrentDirectory changes, so their results depend on what was set before.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Application.Services;

namespace Draberix.Fiscal.Sat.Application
{
    public partial class FileService : IFiscalFileService
    {
        public Task<int> Write(string fileName, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite)
        {
            // An empty name is rejected at once, while null lines skip all disk work and return 0.
            if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName", "cannot be null or empty.");
            int result = 0;
            if (lines != null)
            {
                string sFilePath = GetAbsoluteFilePath(fileName).Result;
                string sDirectoryPath = GetDirectoryPath(sFilePath).Result;
                var directoryInfo = new DirectoryInfo(sDirectoryPath);
                if (!directoryInfo.Exists)
                {
                    if (createDestDirectoryPath)
                    {
                        directoryInfo = Directory.CreateDirectory(sDirectoryPath);
                    }
                }

                // This is checked again because, when createDestDirectoryPath is false, a missing
                // folder stays missing and the write is refused here.
                if (!directoryInfo.Exists)
                {
                    throw new DirectoryNotFoundException("Não é possível criar/encontrar o diretório de destino.");
                }

                FileMode mode = FileMode.Create;
                if (append)
                {
                    mode = FileMode.Append;
                }

                if (File.Exists(sFilePath))
                {
                    // An existing file is an error only when neither overwrite nor append is set;
                    // appending to an existing file always goes ahead.
                    if (!overwrite && !append) throw new ArgumentException("Arquivo já existe e não pode ser sobrescrito.", "overwrite");
                }

                // In create mode an existing file is deleted before it is opened again.
                if (mode == FileMode.Create && File.Exists(sFilePath))
                {
                    //file delete 
                    string filePath = GetAbsoluteFilePath(sFilePath).Result;
                    var fileOld = new FileInfo(filePath);
                    fileOld.Delete();
                }

                using (var stream = File.Open(sFilePath, mode, FileAccess.Write, FileShare.Write))
                {
                    using (var sw = new StreamWriter(stream, encoding))
                    {
                        result = 0;
                        // The sequence is materialised once so its length is known for the
                        // separator test below.
                        string[] linesArray = lines as string[] ?? lines.ToArray();
                        foreach (string lineString in linesArray)
                        {
                            sw.Write(lineString);
                            // A newline goes only between lines: for three lines one follows the
                            // first and one the second, so the file ends without a trailing
                            // newline and result counts 3.
                            if (result + 1 < linesArray.Length) sw.Write(sw.NewLine);
                            result++;
                        }
                        sw.Close();
                    }
                }
            }
            // The count of lines written, or 0 when lines was null or empty.
            return Task.FromResult(result);
        }

        public Task<string> GetAbsoluteFilePath(string path)
        {
            if (String.IsNullOrEmpty(path)) return Task.FromResult(path);
            path = path.Trim();

            // A name with no backslash is treated as a bare file name and prefixed with the
            // current directory, so "a.txt" becomes the current directory plus "\a.txt".
            if (path.IndexOf(@"\", StringComparison.Ordinal) == -1)
            {
                string currentDirectory = System.IO.Directory.GetCurrentDirectory() + @"\";
                path = currentDirectory + path;
            }

            // Anything still not rooted, such as "sub\a.txt", gets the same prefix.
            if (!System.IO.Path.IsPathRooted(path))
            {
                string currentDirectory = System.IO.Directory.GetCurrentDirectory() + @"\";
                path = currentDirectory + path;
            }

            
            return Task.FromResult(path);
        }

        public Task<string> GetDirectoryPath(string path)
        {
            // Empty input yields the current directory with a trailing backslash.
            if (String.IsNullOrEmpty(path)) return Task.FromResult(Directory.GetCurrentDirectory() + @"\");

            string sDirectoryPath = Path.GetDirectoryName(path);
            if (!String.IsNullOrEmpty(sDirectoryPath))
            {
                // Adds a trailing backslash if one is missing, so every non-empty result ends in
                // one.
                if (sDirectoryPath[sDirectoryPath.Length - 1] != '\\')
                {
                    sDirectoryPath += @"\";
                }
            }
            else
            {
                // Path.GetDirectoryName gave nothing, as for a root path, so the current directory
                // is used instead.
                sDirectoryPath = Directory.GetCurrentDirectory() + @"\";
            }

            return Task.FromResult(sDirectoryPath);
        }



        public Task<int> Write(string fileName, string line)
        {
            // Appends one line in the system default encoding and creates the folder if needed; no
            // separator is written before it, so repeated calls continue on the same line.
            return Write(fileName, new System.Collections.ObjectModel.Collection<string> { line }, true, Encoding.Default, true, true);
        }

        public Task<string> GetCurrentDirectory()
        {
            return Task.FromResult(Directory.GetCurrentDirectory());
        }

        public void SetCurrentDirectory(string path)
        {
            // Changes the process-wide directory that relative names in the methods above resolve
            // against.
            Directory.SetCurrentDirectory(path);
        }
    }
}
