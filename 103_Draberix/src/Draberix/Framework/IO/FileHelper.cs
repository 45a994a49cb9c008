/*
 * Wraps System.IO file, text and zip operations in overload chains: each shorter overload fills
 * its missing flags from Globals.Settings or uses Encoding.Default and passes on to one full
 * method, and each Try overload runs that same method through the private Try helper. Copy and
 * Move share ToDestFilePath for resolving where the file lands and whether its folder is created,
 * while Rename, CopySecurity and Compress resolve their targets themselves. Nothing is cached
 * between calls; every setting is read from Globals.Settings when an overload runs, so a changed
 * setting affects the next call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.IO
{
    /// <summary>
    /// File operations. The Try methods return 1 on success and 0 on failure instead of throwing;
    /// the others throw and return 1. The shorter overloads take their flags from Globals.Settings.
    /// A destination that is empty, ends with a separator or is an existing directory receives
    /// the file under its own name.
    /// </summary>
    [DraberixTestClass]
    public static class FileHelper
    {
        /// <summary>
        /// Any exception type is turned into 0 and discarded, so callers cannot tell a missing file
        /// from a locked one; a full method that returns a count still yields just 1.
        /// </summary>
        private static int Try(Action action)
        {
            try
            {
                action();
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private static string ToDestFilePath(string sourceFilePath, string destFilePath, bool createDestDirectoryPath)
        {
            // Example: source C:\a\report.txt with destination D:\out\ becomes D:\out\report.txt;
            // a null or empty destination becomes just report.txt, relative to the current
            // directory.
            if (string.IsNullOrEmpty(destFilePath) || destFilePath.EndsWith("\\") || destFilePath.EndsWith("/") || Directory.Exists(destFilePath))
                destFilePath = Path.Combine(destFilePath ?? string.Empty, Path.GetFileName(sourceFilePath));
            // The folder is taken from the full path so a relative destination still yields a real
            // directory; when creation is off and it is missing, the later File call throws
            // DirectoryNotFoundException.
            string dir = Path.GetDirectoryName(Path.GetFullPath(destFilePath));
            if (createDestDirectoryPath && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return destFilePath;
        }

        /// <summary>
        /// A rooted name comes back unchanged; a relative one is joined to
        /// DirectoryHelper.GetCurrentDirectoryPath, so data.txt becomes that directory plus
        /// data.txt.
        /// </summary>
        [DraberixTestMethod]
        public static string GetAbsoluteFilePath(string fileName)
        {
            return Path.IsPathRooted(fileName) ? fileName : Path.Combine(DirectoryHelper.GetCurrentDirectoryPath(), fileName);
        }

        public static bool IsInUse(string filePath)
        {
            try
            {
                // Opening for read and write with FileShare.None succeeds only when no other
                // handle is open on the file; the stream is closed at once.
                using (new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                // FileNotFoundException is an IOException too, so a missing file lands here and
                // gives false; only an existing file that could not be opened counts as in use.
                // Other exception types, such as UnauthorizedAccessException, pass to the caller.
                return File.Exists(filePath);
            }
        }

        public static string FormatFileSize(long length)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double size = length;
            int unit = 0;
            // Divides by 1024 per step and stops at TB: 1536 gives 1.5 KB, 1048576 gives 1 MB, and
            // a negative length stays in bytes.
            while (size >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            // Up to two decimals, none when whole, with the current culture's decimal separator.
            return string.Format("{0:0.##} {1}", size, units[unit]);
        }

        #region Clear / Delete / Rename
        public static int TryClear(string filePath) { return Try(() => Clear(filePath)); }

        public static int Clear(string filePath)
        {
            // WriteAllText creates a missing file, so Clear on a new path leaves an empty file;
            // the 1 is returned only after success.
            File.WriteAllText(filePath, string.Empty);
            return 1;
        }

        public static int TryDelete(string filePath) { return Try(() => Delete(filePath)); }

        public static void Delete(string filePath)
        {
            // File.Delete does not throw for a file that is not there, so TryDelete returns 1 for
            // a missing file; a missing directory in the path still throws.
            File.Delete(filePath);
        }

        public static int TryRename(string filePath, string newName) { return Try(() => Rename(filePath, newName)); }
        public static int TryRename(string filePath, string newName, bool overwrite) { return Try(() => Rename(filePath, newName, overwrite)); }
        /// <summary>
        /// Overwrite comes from OVERWRITE_FILE_TO_RENAME_IF_EXIST.
        /// </summary>
        public static void Rename(string filePath, string newName) { Rename(filePath, newName, Globals.Settings.OVERWRITE_FILE_TO_RENAME_IF_EXIST); }

        /// <summary>
        /// newName is a file name kept in the file's own directory, or a full path.
        /// </summary>
        public static void Rename(string filePath, string newName, bool overwrite)
        {
            // Relative names stay in the file's folder: C:\data\a.txt with b.txt becomes
            // C:\data\b.txt.
            string dest = Path.IsPathRooted(newName) ? newName : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(filePath)), newName);
            // File.Move refuses an existing destination, so it must be deleted first; without
            // overwrite an existing name makes the move throw IOException.
            if (overwrite && File.Exists(dest))
                File.Delete(dest);
            File.Move(filePath, dest);
        }
        #endregion

        #region Copy / Move
        public static int TryCopy(string sourceFilePath, string destFilePath) { return Try(() => Copy(sourceFilePath, destFilePath)); }
        public static int TryCopy(string sourceFilePath, string destFilePath, bool overwrite) { return Try(() => Copy(sourceFilePath, destFilePath, overwrite)); }
        public static int TryCopy(string sourceFilePath, string destFilePath, bool overwrite, bool createDestDirectoryPath) { return Try(() => Copy(sourceFilePath, destFilePath, overwrite, createDestDirectoryPath)); }
        /// <summary>
        /// OVERWRITE_FILE_TO_COPY_IF_EXIST and then CREATE_DIRECTORY_IF_NOT_EXIST fill the flags
        /// the caller leaves out.
        /// </summary>
        public static void Copy(string sourceFilePath, string destFilePath) { Copy(sourceFilePath, destFilePath, Globals.Settings.OVERWRITE_FILE_TO_COPY_IF_EXIST); }
        public static void Copy(string sourceFilePath, string destFilePath, bool overwrite) { Copy(sourceFilePath, destFilePath, overwrite, Globals.Settings.CREATE_DIRECTORY_IF_NOT_EXIST); }

        public static void Copy(string sourceFilePath, string destFilePath, bool overwrite, bool createDestDirectoryPath)
        {
            // Without overwrite an existing destination file makes File.Copy throw IOException.
            File.Copy(sourceFilePath, ToDestFilePath(sourceFilePath, destFilePath, createDestDirectoryPath), overwrite);
        }

        /// <summary>
        /// Copies into the destination directory under a .tmp name, then renames to the final name,
        /// so a reader of the destination never sees a half-written file.
        /// </summary>
        public static bool CopySecurity(string sourceFilePath, string destDirectoryPath)
        {
            try
            {
                // Trailing separators are trimmed and one backslash added, so the argument is
                // always treated as a folder: D:\bak becomes D:\bak\report.txt. The folder is
                // never created here.
                string dest = ToDestFilePath(sourceFilePath, destDirectoryPath.TrimEnd('\\', '/') + "\\", false);
                // Path.ChangeExtension swaps the last extension, so D:\bak\report.txt is first
                // copied to D:\bak\report.tmp.
                string tmp = Path.ChangeExtension(dest, ".tmp");
                // Overwrite is on so a temporary file already present does not block the copy.
                File.Copy(sourceFilePath, tmp, true);
                // The old copy is removed just before the rename because File.Move will not
                // replace it.
                if (File.Exists(dest))
                    File.Delete(dest);
                File.Move(tmp, dest);
                // Success means the final file exists; any exception along the way gives false.
                return File.Exists(dest);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int TryMove(string sourceFilePath, string destFilePath) { return Try(() => Move(sourceFilePath, destFilePath)); }
        public static int TryMove(string sourceFilePath, string destFilePath, bool overwrite) { return Try(() => Move(sourceFilePath, destFilePath, overwrite)); }
        public static int TryMove(string sourceFilePath, string destFilePath, bool overwrite, bool createDestDirectoryPath) { return Try(() => Move(sourceFilePath, destFilePath, overwrite, createDestDirectoryPath)); }
        /// <summary>
        /// OVERWRITE_FILE_TO_MOVE_IF_EXIST, then CREATE_DIRECTORY_IF_NOT_EXIST, fill the omitted
        /// flags.
        /// </summary>
        public static void Move(string sourceFilePath, string destFilePath) { Move(sourceFilePath, destFilePath, Globals.Settings.OVERWRITE_FILE_TO_MOVE_IF_EXIST); }
        public static void Move(string sourceFilePath, string destFilePath, bool overwrite) { Move(sourceFilePath, destFilePath, overwrite, Globals.Settings.CREATE_DIRECTORY_IF_NOT_EXIST); }

        public static void Move(string sourceFilePath, string destFilePath, bool overwrite, bool createDestDirectoryPath)
        {
            string dest = ToDestFilePath(sourceFilePath, destFilePath, createDestDirectoryPath);
            // Same ordering as Rename: the destination is cleared first since File.Move does not
            // overwrite; the source is gone only after the move succeeds.
            if (overwrite && File.Exists(dest))
                File.Delete(dest);
            File.Move(sourceFilePath, dest);
        }
        #endregion

        #region Write
        public static int TryWrite(string filePath, string line) { return Try(() => Write(filePath, line)); }
        public static int TryWrite(string filePath, string line, bool append) { return Try(() => Write(filePath, line, append)); }
        public static int TryWrite(string filePath, string line, bool append, Encoding encoding) { return Try(() => Write(filePath, line, append, encoding)); }
        public static int TryWrite(string filePath, string line, bool append, bool createDestDirectoryPath) { return Try(() => Write(filePath, line, append, createDestDirectoryPath)); }
        public static int TryWrite(string filePath, string line, bool append, bool createDestDirectoryPath, bool overwrite) { return Try(() => Write(filePath, line, append, createDestDirectoryPath, overwrite)); }
        public static int TryWrite(string filePath, string line, bool append, Encoding encoding, bool createDestDirectoryPath) { return Try(() => Write(filePath, line, append, encoding, createDestDirectoryPath)); }
        public static int TryWrite(string filePath, string line, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite) { return Try(() => Write(filePath, line, append, encoding, createDestDirectoryPath, overwrite)); }
        public static int TryWrite(string filePath, IEnumerable<string> lines) { return Try(() => Write(filePath, lines)); }
        public static int TryWrite(string filePath, IEnumerable<string> lines, bool append) { return Try(() => Write(filePath, lines, append)); }
        public static int TryWrite(string filePath, IEnumerable<string> lines, bool append, Encoding encoding) { return Try(() => Write(filePath, lines, append, encoding)); }
        public static int TryWrite(string filePath, IEnumerable<string> lines, bool append, bool createDestDirectoryPath) { return Try(() => Write(filePath, lines, append, createDestDirectoryPath)); }
        public static int TryWrite(string filePath, IEnumerable<string> lines, bool append, bool createDestDirectoryPath, bool overwrite) { return Try(() => Write(filePath, lines, append, createDestDirectoryPath, overwrite)); }
        public static int TryWrite(string filePath, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath) { return Try(() => Write(filePath, lines, append, encoding, createDestDirectoryPath)); }
        public static int TryWrite(string filePath, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite) { return Try(() => Write(filePath, lines, append, encoding, createDestDirectoryPath, overwrite)); }

        /// <summary>
        /// Defaults: append from APPEND_FILE_ON_WRITE_IF_EXIST, directory creation from
        /// CREATE_DIRECTORY_IF_NOT_EXIST, overwrite from OVERWRITE_FILE_TO_WRITE_IF_EXIST;
        /// overloads without an Encoding take Encoding.Default even when other flags are given.
        /// </summary>
        public static int Write(string filePath, string line) { return Write(filePath, line, Globals.Settings.APPEND_FILE_ON_WRITE_IF_EXIST); }
        public static int Write(string filePath, string line, bool append) { return Write(filePath, line, append, Encoding.Default); }
        public static int Write(string filePath, string line, bool append, Encoding encoding) { return Write(filePath, line, append, encoding, Globals.Settings.CREATE_DIRECTORY_IF_NOT_EXIST); }
        public static int Write(string filePath, string line, bool append, bool createDestDirectoryPath) { return Write(filePath, line, append, Encoding.Default, createDestDirectoryPath); }
        public static int Write(string filePath, string line, bool append, bool createDestDirectoryPath, bool overwrite) { return Write(filePath, line, append, Encoding.Default, createDestDirectoryPath, overwrite); }
        public static int Write(string filePath, string line, bool append, Encoding encoding, bool createDestDirectoryPath) { return Write(filePath, line, append, encoding, createDestDirectoryPath, Globals.Settings.OVERWRITE_FILE_TO_WRITE_IF_EXIST); }
        /// <summary>
        /// One line is wrapped in a one-element array so text and line lists share the same writer.
        /// </summary>
        public static int Write(string filePath, string line, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite) { return Write(filePath, new string[] { line }, append, encoding, createDestDirectoryPath, overwrite); }
        public static int Write(string filePath, IEnumerable<string> lines) { return Write(filePath, lines, Globals.Settings.APPEND_FILE_ON_WRITE_IF_EXIST); }
        public static int Write(string filePath, IEnumerable<string> lines, bool append) { return Write(filePath, lines, append, Encoding.Default); }
        public static int Write(string filePath, IEnumerable<string> lines, bool append, Encoding encoding) { return Write(filePath, lines, append, encoding, Globals.Settings.CREATE_DIRECTORY_IF_NOT_EXIST); }
        public static int Write(string filePath, IEnumerable<string> lines, bool append, bool createDestDirectoryPath) { return Write(filePath, lines, append, Encoding.Default, createDestDirectoryPath); }
        public static int Write(string filePath, IEnumerable<string> lines, bool append, bool createDestDirectoryPath, bool overwrite) { return Write(filePath, lines, append, Encoding.Default, createDestDirectoryPath, overwrite); }
        public static int Write(string filePath, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath) { return Write(filePath, lines, append, encoding, createDestDirectoryPath, Globals.Settings.OVERWRITE_FILE_TO_WRITE_IF_EXIST); }

        /// <summary>
        /// Writes each line followed by a line break. With append the lines go to the end of an
        /// existing file; without it an existing file is replaced only when overwrite is set.
        /// </summary>
        public static int Write(string filePath, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (createDestDirectoryPath && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            // Append takes precedence: with append set, overwrite is ignored; with neither set, an
            // existing file raises IOException before it is opened; a new path is created either
            // way.
            if (!append && !overwrite && File.Exists(filePath))
                throw new IOException("Arquivo já existe e não pode ser sobrescrito.");
            // With append false StreamWriter truncates the file, which is how overwrite replaces
            // it. Every line, the last included, gets Environment.NewLine, so an empty sequence
            // leaves a new or truncated file empty and an appended one unchanged.
            using (StreamWriter writer = new StreamWriter(filePath, append, encoding))
            {
                // A lazy sequence is enumerated only now, while the file is open.
                foreach (string line in lines)
                    writer.WriteLine(line);
            }
            return 1;
        }
        #endregion

        #region Read
        public static string TryReadLine(string filePath) { return TryReadLine(filePath, Encoding.Default); }

        /// <summary>
        /// Any failure, a missing file included, gives null instead of an exception.
        /// </summary>
        public static string TryReadLine(string filePath, Encoding encoding)
        {
            try
            {
                return ReadLine(filePath, encoding);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string ReadLine(string filePath) { return ReadLine(filePath, Encoding.Default); }

        /// <summary>
        /// Reads the whole file as one string.
        /// </summary>
        public static string ReadLine(string filePath, Encoding encoding)
        {
            // The encoding is the fallback when the file has no byte order mark; File.ReadAllText
            // detects UTF-8 and UTF-16 marks itself.
            return File.ReadAllText(filePath, encoding);
        }

        public static string[] TryRead(string filePath) { return TryRead(filePath, Encoding.Default); }

        public static string[] TryRead(string filePath, Encoding encoding)
        {
            try
            {
                return Read(filePath, encoding);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string[] Read(string filePath) { return Read(filePath, Encoding.Default); }
        /// <summary>
        /// IGNORE_READING_UNFOUND_FILE decides whether a missing file is an error.
        /// </summary>
        public static string[] Read(string filePath, Encoding encoding) { return Read(filePath, encoding, Globals.Settings.IGNORE_READING_UNFOUND_FILE); }

        /// <summary>
        /// Reads the file as lines; a missing file gives no lines when ignoreUnfoundFile is set.
        /// </summary>
        public static string[] Read(string filePath, Encoding encoding, bool ignoreUnfoundFile)
        {
            // An empty array here differs from the null TryRead gives on failure, so with the flag
            // set callers can tell a missing file from an unreadable one.
            if (ignoreUnfoundFile && !File.Exists(filePath))
                return new string[0];
            // Line breaks are removed, and a final line break does not add an empty last element.
            return File.ReadAllLines(filePath, encoding);
        }

        public static byte[] TryReadToByteArray(string filePath)
        {
            try
            {
                return ReadToByteArray(filePath);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static byte[] ReadToByteArray(string filePath)
        {
            // The whole file is loaded into memory at once.
            return File.ReadAllBytes(filePath);
        }
        #endregion

        #region Compress (zip)
        public static int TryCompress(string filePath, string compressFileName) { return Try(() => Compress(filePath, compressFileName)); }
        public static int TryCompress(string filePath, string compressFileName, bool createDestDirectoryPath) { return Try(() => Compress(filePath, compressFileName, createDestDirectoryPath)); }
        public static int Compress(string filePath, string compressFileName) { return Compress(filePath, compressFileName, Globals.Settings.CREATE_DIRECTORY_IF_NOT_EXIST); }

        /// <summary>
        /// Puts the file into the zip archive compressFileName, adding to an existing archive when
        /// APPEND_FILE_ON_COMPRESS_IF_EXIST is set, else replacing it.
        /// </summary>
        public static int Compress(string filePath, string compressFileName, bool createDestDirectoryPath)
        {
            // Only the archive's folder is created; filePath must already exist.
            string dir = Path.GetDirectoryName(Path.GetFullPath(compressFileName));
            if (createDestDirectoryPath && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            // Without APPEND_FILE_ON_COMPRESS_IF_EXIST the old archive is deleted, so the
            // existence test on the next line then selects Create instead of Update.
            if (!Globals.Settings.APPEND_FILE_ON_COMPRESS_IF_EXIST && File.Exists(compressFileName))
                File.Delete(compressFileName);
            using (ZipArchive zip = ZipFile.Open(compressFileName, File.Exists(compressFileName) ? ZipArchiveMode.Update : ZipArchiveMode.Create))
            {
                // Entries are named by file name alone, so folders are not kept, and adding the
                // same file to an existing archive creates a second entry with that name.
                zip.CreateEntryFromFile(filePath, Path.GetFileName(filePath));
            }
            return 1;
        }

        /// <summary>
        /// Try returns 1 whenever Decompress finishes, so the extracted-file count is not passed
        /// on.
        /// </summary>
        public static int TryDecompress(string filePath) { return Try(() => Decompress(filePath)); }
        public static int TryDecompress(string filePath, string deCompressPath) { return Try(() => Decompress(filePath, deCompressPath)); }
        public static int TryDecompress(string filePath, string deCompressPath, bool createDestDirectoryPath) { return Try(() => Decompress(filePath, deCompressPath, createDestDirectoryPath)); }
        public static int TryDecompress(string filePath, string deCompressPath, bool createDestDirectoryPath, bool overwrite) { return Try(() => Decompress(filePath, deCompressPath, createDestDirectoryPath, overwrite)); }
        /// <summary>
        /// With no target, the archive is extracted into DirectoryHelper.GetDirectoryPath of its
        /// full path.
        /// </summary>
        public static int Decompress(string filePath) { return Decompress(filePath, DirectoryHelper.GetDirectoryPath(Path.GetFullPath(filePath))); }
        public static int Decompress(string filePath, string deCompressPath) { return Decompress(filePath, deCompressPath, Globals.Settings.CREATE_DIRECTORY_IF_NOT_EXIST); }
        public static int Decompress(string filePath, string deCompressPath, bool createDestDirectoryPath) { return Decompress(filePath, deCompressPath, createDestDirectoryPath, Globals.Settings.OVERWRITE_FILE_TO_DECOMPRESS_IF_EXIST); }

        /// <summary>
        /// Extracts every entry of the zip archive under deCompressPath, keeping the entries'
        /// folders. Returns the number of files extracted.
        /// </summary>
        public static int Decompress(string filePath, string deCompressPath, bool createDestDirectoryPath, bool overwrite)
        {
            // Only the root is governed by createDestDirectoryPath; folders inside the archive are
            // created below regardless.
            if (createDestDirectoryPath && !Directory.Exists(deCompressPath))
                Directory.CreateDirectory(deCompressPath);
            int count = 0;
            using (ZipArchive zip = ZipFile.OpenRead(filePath))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    // FullName keeps the entry's folders: docs/a.txt under C:\out resolves to
                    // C:\out\docs\a.txt.
                    string dest = Path.Combine(deCompressPath, entry.FullName);
                    // An entry with an empty Name is a folder entry such as docs/; it is created
                    // and not counted.
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(dest);
                        continue;
                    }
                    // Creating the parent also creates deCompressPath itself if needed, even when
                    // createDestDirectoryPath is false.
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    // Without overwrite an existing file throws IOException and stops the loop;
                    // files already extracted stay on disk.
                    entry.ExtractToFile(dest, overwrite);
                    count++;
                }
            }
            // Example: entries docs/, docs/a.txt and b.txt give 2.
            return count;
        }
        #endregion
    }
}
