/*
 * Static helpers for files on disk: a probe for whether another process holds a file open, copying
 * or moving a file into a directory through a temporary ".tmp" name, reading and writing text
 * lines, and zipping or unzipping with the Ionic.Zip library. Copy, Move and both MoveSecurity
 * variants share one pattern: make the target directory end in a backslash, put the data under the
 * source's base name plus ".tmp", remove any existing target, then rename the ".tmp" file to the
 * source's own extension. The MoveSecurity variants copy through CopyFile and delete the source
 * only once the temporary copy exists. The Read and Write overloads turn a bare file name into a
 * path in the current working directory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Draberix.Class;

namespace Draberix.Functions
{
    public static class Files
    {

        /// <summary>
        /// Reports true when the file exists but cannot be opened for exclusive read/write access.
        /// A missing file gives false. When the open succeeds, the handle is closed at once, so the
        /// probe leaves no lock behind.
        /// </summary>
        public static bool InUse(string File)
        {
           if (!System.IO.File.Exists(File))
               return false;
 
            // Share mode 0 asks for exclusive access, so the open fails with INVALID_HANDLE_VALUE
            // if any other handle is open. Any other open failure, such as denied access, is also
            // reported as "in use".
            uint handle = CreateFileA(File, GENERIC_READ | GENERIC_WRITE, 0, 0, OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, 0);
            bool Bfinalizar = (handle == INVALID_HANDLE_VALUE);
            if (!Bfinalizar)
                CloseHandle(handle);
            return Bfinalizar;
            
        }
        /// <summary>
        /// Binds the ANSI entry point CreateFileA, so the path is marshalled as an ANSI string.
        /// Handles and flags are declared as 32-bit uint values to match the constants below.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern uint CreateFileA(string lpFileName,
                                       uint dwDesiredAccess,
                                       uint dwShareMode,
                                       uint lpSecurityAttributes,
                                       uint dwCreationDisposition,
                                       uint dwFlagsAndAttributes,
                                       uint hTemplateFile);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int CloseHandle(uint hObject);
        /// <summary>
        /// Win32 values passed to CreateFileA: the generic read and write access bits, the
        /// OPEN_EXISTING disposition (fail rather than create), normal attributes, and the all-ones
        /// handle value the call returns on failure.
        /// </summary>
        private static uint GENERIC_READ = 0x80000000;
        private static uint GENERIC_WRITE = 0x40000000;
        private static uint OPEN_EXISTING = 3;
        private static uint FILE_ATTRIBUTE_NORMAL = 0x80;
        private static uint INVALID_HANDLE_VALUE = 0xFFFFFFFF;

        /// <summary>
        /// Copies FileName into ToDiretory under its own name. For example, "C:\in\a.txt" to
        /// "D:\out" copies to "D:\out\a.tmp" (overwriting), deletes any existing "D:\out\a.txt",
        /// then renames "a.tmp" to "a.txt". It returns false when the source or the directory is
        /// missing, or on any exception. The source is never touched.
        /// </summary>
        public static bool Copy(string FileName, string ToDiretory)
        {
            try
            {
                if (System.IO.File.Exists(FileName) && Directory.Exists(ToDiretory))
                { 
                    string extension=Path.GetExtension(FileName);
                    string sotmp=Path.GetFileNameWithoutExtension(FileName);
                    ToDiretory = ToDiretory.Trim();
                    // A trailing backslash is added so that the paths below can be built by plain
                    // string concatenation.
                    if (ToDiretory[ToDiretory.Length-1] != '\\')
                        ToDiretory=ToDiretory+@"\";
                    System.IO.File.Copy(FileName,ToDiretory + sotmp+".tmp",true);
                    // For a ".tmp" source, the target and temporary names are the same, so this
                    // test keeps the step from deleting the copy it has just made.
                    if (System.IO.File.Exists(ToDiretory + sotmp + extension) && extension.ToLower() != ".tmp")
                        System.IO.File.Delete(ToDiretory + sotmp + extension); 
                    System.IO.File.Move(ToDiretory + sotmp+".tmp", ToDiretory + sotmp + extension); 
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works like Copy, but the source itself is moved into "&lt;dir&gt;\&lt;name&gt;.tmp"
        /// after any leftover temporary file is deleted. If a later step throws, the file stays
        /// under the .tmp name in the target directory and false is returned.
        /// </summary>
        public static bool Move(string FileName, string ToDiretory)
        {
            try
            {
                if (System.IO.File.Exists(FileName) && Directory.Exists(ToDiretory))
                {
                    string extension = Path.GetExtension(FileName);
                    string sotmp = Path.GetFileNameWithoutExtension(FileName);
                    ToDiretory = ToDiretory.Trim();
                    if (ToDiretory[ToDiretory.Length - 1] != '\\')
                        ToDiretory = ToDiretory + @"\";
                    if (System.IO.File.Exists(ToDiretory + sotmp + ".tmp"))
                        System.IO.File.Delete(ToDiretory + sotmp + ".tmp"); 
                    System.IO.File.Move(FileName, ToDiretory + sotmp + ".tmp"); 
                    if (System.IO.File.Exists(ToDiretory + sotmp + extension) && extension.ToLower() != ".tmp")
                        System.IO.File.Delete(ToDiretory + sotmp + extension); 
                    System.IO.File.Move(ToDiretory + sotmp + ".tmp", ToDiretory + sotmp + extension);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                string err = e.Message;
                return false;
            }
        }
        /// <summary>
        /// Defaults throwException to false, so failures come back as false instead of exceptions.
        /// </summary>
        public static bool MoveSecurity(string diretoryFileNameOrig, string toDiretoryDest)
        {
            return MoveSecurity(diretoryFileNameOrig, toDiretoryDest,false);
        }
        /// <summary>
        /// Copies the source to "&lt;dir&gt;\&lt;name&gt;.tmp" through CopyFile and deletes the
        /// source once the copy exists. On the temporary file it adds Deny Read and Deny Delete
        /// rules for each ACL identity that does not start with "S-1-5", then renames it to the
        /// original extension. Finally it removes those deny rules and writes the ACL to the final
        /// file. It returns true when the final file exists; an exception gives false or is
        /// rethrown when throwException is set.
        /// </summary>
        public static bool MoveSecurity(string diretoryFileNameOrig, string toDiretoryDest,bool throwException)
        {
            bool blRet = false;
            try
            {
                if (System.IO.File.Exists(diretoryFileNameOrig) && Directory.Exists(toDiretoryDest))
                {  
                    string extension = Path.GetExtension(diretoryFileNameOrig);
                    toDiretoryDest = toDiretoryDest.Trim();
                    if (toDiretoryDest[toDiretoryDest.Length - 1] != '\\')
                        toDiretoryDest = toDiretoryDest + @"\";

                    string sotmpDest = toDiretoryDest + Path.GetFileNameWithoutExtension(diretoryFileNameOrig);
                    if (System.IO.File.Exists(sotmpDest+".tmp"))
                        System.IO.File.Delete(sotmpDest + ".tmp");

                    // CopyFile does not overwrite, which is why a leftover temporary file is
                    // deleted just above.
                    if (CopyFile(diretoryFileNameOrig, sotmpDest + ".tmp"))
                    {
                        if(System.IO.File.Exists(sotmpDest + ".tmp"))
                            System.IO.File.Delete(diretoryFileNameOrig);
                      
                        FileInfo fi = new FileInfo(sotmpDest + ".tmp");
                        FileSecurity fileSec = fi.GetAccessControl();
                        // Asks for both explicit and inherited rules, with identities expressed as
                        // NTAccount names.
                        AuthorizationRuleCollection acl = fileSec.GetAccessRules(true, true, typeof(NTAccount));
                        foreach (FileSystemAccessRule ace in acl)
                        {
                            // verifica se é um SID 
                            string sres=Draberix.Class.ConvertValue.ToString(ace.IdentityReference.Value);

                            if (sres.StartsWith("S-1-5"))
                            {
                                continue;
                            }
                            // The rules are only added to the in-memory FileSecurity object;
                            // nothing reaches the file until SetAccessControl below.
                            fileSec.AddAccessRule(new FileSystemAccessRule(ace.IdentityReference.Value, FileSystemRights.Read, AccessControlType.Deny));
                            fileSec.AddAccessRule(new FileSystemAccessRule(ace.IdentityReference.Value, FileSystemRights.Delete, AccessControlType.Deny));
                        }
                        fi.SetAccessControl(fileSec);

                        File.Move(sotmpDest + ".tmp", sotmpDest + extension);

                        if (System.IO.File.Exists(sotmpDest + extension))
                            blRet = true;                        {

                            // A new FileInfo is needed because the file now has its final name.
                            // The rules removed below come from the same fileSec object built
                            // above, so it still holds the deny entries it added.
                            fi = new FileInfo(sotmpDest + extension);
                            fi.GetAccessControl();
                            acl = fileSec.GetAccessRules(true, true, typeof(NTAccount));
                            foreach (FileSystemAccessRule ace in acl)
                            {
                                // verifica se é um SID 
                                string sres = Draberix.Class.ConvertValue.ToString(ace.IdentityReference.Value);

                                if (sres.StartsWith("S-1-5"))
                                {
                                    continue;
                                }
                                fileSec.RemoveAccessRule(new FileSystemAccessRule(ace.IdentityReference.Value, FileSystemRights.Read, AccessControlType.Deny));
                                fileSec.RemoveAccessRule(new FileSystemAccessRule(ace.IdentityReference.Value, FileSystemRights.Delete, AccessControlType.Deny));
                            }
                            // Writes the reduced ACL to the renamed file.
                            fi.SetAccessControl(fileSec);


                        }
                    }
                }

            }
            catch (Exception e)
            {
                // When throwException is set, the caller receives the exception; otherwise the
                // result is false.
                if (throwException)
                {
                    throw e;                    
                }
                blRet = false;
            }

            return blRet;
        }
        /// <summary>
        /// Uses the same copy-then-delete-source sequence as MoveSecurity but leaves the ACL alone.
        /// The final rename is retried on IOException up to 10 times, 500 ms apart, which is about
        /// 5 seconds of waiting in all. If every try fails, it returns false, with the source
        /// already deleted and the data left under the .tmp name. Exceptions other than IOException
        /// escape to the outer catch.
        /// </summary>
        public static bool MoveSecurityWithoutAccessRule(string diretoryFileNameOrig, string toDiretoryDest,bool throwException)
        {
            bool blRet = false;
            
            try
            {
                if (System.IO.File.Exists(diretoryFileNameOrig) && Directory.Exists(toDiretoryDest))
                {
                    string extension = Path.GetExtension(diretoryFileNameOrig);
                    toDiretoryDest = toDiretoryDest.Trim();
                    if (toDiretoryDest[toDiretoryDest.Length - 1] != '\\')
                        toDiretoryDest = toDiretoryDest + @"\";

                    string sotmpDest = toDiretoryDest + Path.GetFileNameWithoutExtension(diretoryFileNameOrig);
                    if (System.IO.File.Exists(sotmpDest + ".tmp"))
                        System.IO.File.Delete(sotmpDest + ".tmp");

                    if (CopyFile(diretoryFileNameOrig, sotmpDest + ".tmp"))
                    {
                        if (System.IO.File.Exists(sotmpDest + ".tmp"))
                            System.IO.File.Delete(diretoryFileNameOrig);
                        int retrys = 10;
                        for (int i = 0; i < retrys; i++)
                        {
                            try
                            {
                                System.IO.File.Move(sotmpDest + ".tmp", sotmpDest + extension);
                                blRet = true;
                                break;
                            }
                            catch (IOException)
                            {
                                System.Threading.Thread.Sleep(500);
                            }
                        }
                    }

                }
            }
            catch (Exception e)
            {
                if (throwException)
                {
                    throw e;
                }
                blRet = false;
            }

            return blRet;
        }
        /// <summary>
        /// Copies without overwrite and repeats while the destination is not found, for at most 3
        /// attempts. Any exception, including an existing destination, ends in false.
        /// </summary>
        private static bool CopyFile(string fileName, string toDiretory)
        {
            bool blRet;
            try
            { 
                int i=0;
                do
                {
                    System.IO.File.Copy(fileName, toDiretory);
                    blRet = File.Exists(toDiretory);
                    i++;
                }
                while (!blRet && i<3);
            }
            catch (Exception)
            {
                blRet = false;
            }
            return blRet;
        }

        /// <summary>
        /// With no flag, Write appends (Add = true) and uses Encoding.Default.
        /// </summary>
        public static void Write(string FileName, List<string> Lines)
        {
            Write(FileName, Lines, true);
        }

        public static void Write(string FileName, List<string> Lines, bool Add)
        {
            Write(FileName, Lines, Add, System.Text.Encoding.Default);
        }

        /// <summary>
        /// A name with no backslash is resolved against the current directory, so "log.txt" becomes
        /// "&lt;cwd&gt;\log.txt". Each entry is written with WriteLine and so ends with a newline.
        /// Add = false truncates the file, and StreamWriter creates it if it is missing.
        /// </summary>
        public static void Write(string FileName, List<string> Lines, bool Add, System.Text.Encoding enc)
        {
            if (FileName.IndexOf(@"\") == -1)
                FileName = System.IO.Directory.GetCurrentDirectory() + @"\" + FileName;

            StreamWriter sw = new StreamWriter(FileName, Add,enc);
            for(int i=0;i<Lines.Count;i++)
            {
                sw.WriteLine(Lines[i]);
            }
            sw.Close();
        }

        public static void Write(string FileName, string Line)
        {
            Write(FileName,Line,true);
        }
        public static void Write(string FileName, string Line,bool Add)
        {
            Write(FileName, Line, Add, System.Text.Encoding.Default);
        }
        /// <summary>
        /// Writes one string followed by a newline, with the same path rule and append flag as the
        /// list version.
        /// </summary>
        public static void Write(string FileName, string Line,bool Add, System.Text.Encoding enc)
        {
            if (FileName.IndexOf(@"\") == -1)
                FileName = System.IO.Directory.GetCurrentDirectory() + @"\" + FileName;

            StreamWriter sw = new StreamWriter(FileName, Add, enc);
            sw.WriteLine(Line);
            sw.Close();
        }

        /// <summary>
        /// Replaces the contents of Lines with every line of the file, creating the list if it is
        /// null. If the file is missing, Lines is left exactly as passed, not cleared. The encoding
        /// follows StreamReader's default detection.
        /// </summary>
        public static void Read(string FileName, ref List<String> Lines)
        {
            if (Lines == null)
                Lines = new List<string>();

            if (FileName.IndexOf(@"\") == -1)
                FileName = System.IO.Directory.GetCurrentDirectory() + @"\" + FileName;

            if (System.IO.File.Exists(FileName))
            {
                StreamReader sr = new StreamReader(FileName);
                Lines.Clear();
                String str;
                while ((str = sr.ReadLine()) != null)
                {
                    Lines.Add(str);
                }
                sr.Close();
            }
        }

        /// <summary>
        /// Reads only the first line. Line stays unchanged when the file is missing and becomes
        /// null when the file is empty.
        /// </summary>
        public static void Read(string FileName, ref String Line)
        {
            if (FileName.IndexOf(@"\") == -1)
                FileName = System.IO.Directory.GetCurrentDirectory() + @"\" + FileName;

            if (System.IO.File.Exists(FileName))
            {
                StreamReader sr = new StreamReader(FileName);
                Line = sr.ReadLine();
                sr.Close();
            }
        }


        /// <summary>
        /// Same as the list Read above, but decodes with the given encoding.
        /// </summary>
        public static void Read(string FileName, ref List<String> Lines, System.Text.Encoding encoding)
        {
            if (Lines == null)
                Lines = new List<string>();

            if (FileName.IndexOf(@"\") == -1)
                FileName = System.IO.Directory.GetCurrentDirectory() + @"\" + FileName;

            if (System.IO.File.Exists(FileName))
            {
                StreamReader sr = new StreamReader(FileName,encoding);
                Lines.Clear();
                String str;
                while ((str = sr.ReadLine()) != null)
                {
                    Lines.Add(str);
                }
                sr.Close();
            }
        }

        /// <summary>
        /// Same first-line read as above, using the given encoding.
        /// </summary>
        public static void Read(string FileName, ref String Line, System.Text.Encoding encoding)
        {
            if (FileName.IndexOf(@"\") == -1)
                FileName = System.IO.Directory.GetCurrentDirectory() + @"\" + FileName;

            if (System.IO.File.Exists(FileName))
            {
                StreamReader sr = new StreamReader(FileName, encoding);
                Line = sr.ReadLine();
                sr.Close();
            }
        }

        /// <summary>
        /// Overwrites the file with one empty line, so it ends up holding a newline sequence rather
        /// than zero bytes.
        /// </summary>
        public static void Clear(string FileName)
        {
            Write(FileName,"",false);
        }

        #region "Methods"
        /// <summary>
        /// Wraps the single path in a list for the multi-file overload.
        /// </summary>
        public static bool Compress(string caminhoArquivoOriginal, string caminhoArquivoDestino)
        {
            return Compress(new List<string>() { caminhoArquivoOriginal }, caminhoArquivoDestino);
        }

        /// <summary>
        /// Compacta um ou mais arquivos para um arquivo destino (.zip)
        /// </summary>
        /// <param name="lstCaminhoArquivosOriginal"></param>
        /// <param name="caminhoArquivoDestino"></param>
        /// <returns></returns>
        public static bool Compress(List<string> lstCaminhoArquivosOriginal, string caminhoArquivoDestino)
        {
            try
            {
                // The archive is created at caminhoArquivoDestino when Save runs. Each item is
                // added at the archive root (directory path "").
                Ionic.Zip.ZipFile _zip = new Ionic.Zip.ZipFile(caminhoArquivoDestino);
                foreach (string item in lstCaminhoArquivosOriginal)
                    _zip.AddItem(item, "");
                _zip.Save();
                _zip.Dispose();
                // Exceptions are rethrown, so in practice the method either returns true or
                // throws; it never returns false.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
      

        /// <summary>
        /// Descompatca um arquivo destino (.zip) em um diretório
        /// </summary>
        /// <param name="caminhoArquivoComprimido"></param>
        /// <param name="caminhoArquivoDescomprimido"></param>
        /// <returns></returns>
        public static bool DeCompress(string caminhoArquivoComprimido, string caminhoArquivoDescomprimido)
        {
            try
            {
                Ionic.Zip.ZipFile _zip = Ionic.Zip.ZipFile.Read(caminhoArquivoComprimido);
                // Extracts every entry into the target directory and silently overwrites files
                // that already exist. Like Compress, it either returns true or throws.
                _zip.ExtractAll(caminhoArquivoDescomprimido, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            } 
           
        }

        #endregion
    }
}
