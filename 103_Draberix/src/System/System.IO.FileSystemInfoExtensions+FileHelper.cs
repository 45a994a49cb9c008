/*
 * Extends FileSystemInfo, and through it both FileInfo and DirectoryInfo, with file-handling and
 * XML serialization calls that take the info object in place of a path string. Every method except
 * FormatFileSize reads the object's FullName and passes it to the same-named method of FileHelper
 * or XmlFileHelper, followed by the remaining arguments unchanged and in the same order, and
 * returns whatever that method returns. FormatFileSize instead takes a FileInfo and passes its
 * Length. The class keeps no state and needs no call order. Each overload's defaults, results and
 * exceptions are wholly those of the helper overload it calls.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Draberix.Framework.Core;
using Draberix.Framework.IO;

namespace System
{
    /// <summary>
    /// Because the class lives in the System namespace, these extensions are in scope in any file
    /// that imports System, with no using for the Draberix namespaces. A static class is required
    /// for extension methods to be declared at all.
    /// </summary>
    public static class SystemFileInfoExtensions
    {
        #region FileHelper

        /// <summary>
        /// Calling an extension method on a null reference is legal, so a null fileSystemInfo
        /// reaches this body and the FullName read throws NullReferenceException before FileHelper
        /// is called; the same holds for every method in this class. A DirectoryInfo is accepted
        /// too and passes the directory's path.
        /// </summary>
        public static bool IsInUse(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.IsInUse(fileSystemInfo.FullName);
        }

        /// <summary>
        /// The int from FileHelper is returned untouched; this wrapper gives it no meaning of its
        /// own and catches nothing, so any exception the helper throws reaches the caller.
        /// </summary>
        public static int TryClear(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.TryClear(fileSystemInfo.FullName);
        }

        /// <summary>
        /// Differs from TryClear only in the helper method it forwards to; no extra checks are made
        /// here.
        /// </summary>
        public static int Clear(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.Clear(fileSystemInfo.FullName);
        }

        /// <summary>
        /// Only the path string is handed on, so the FileSystemInfo itself is not updated: after a
        /// rename its FullName and Name still show the old path, and later calls on the same object
        /// target that old path.
        /// </summary>
        public static int TryRename(this FileSystemInfo fileSystemInfo, string newName)
        {
            return FileHelper.TryRename(fileSystemInfo.FullName, newName);
        }

        /// <summary>
        /// Leaving the flag out, as in the overload above, calls FileHelper's two-argument
        /// TryRename, so any default for overwrite comes from FileHelper, not from this class.
        /// </summary>
        public static int TryRename(this FileSystemInfo fileSystemInfo, string newName, bool overwrite)
        {
            return FileHelper.TryRename(fileSystemInfo.FullName, newName, overwrite);
        }

        /// <summary>
        /// Returns nothing, unlike TryRename, so a failure can reach the caller only as an
        /// exception from the helper.
        /// </summary>
        public static void Rename(this FileSystemInfo fileSystemInfo, string newName)
        {
            FileHelper.Rename(fileSystemInfo.FullName, newName);
        }

        public static void Rename(this FileSystemInfo fileSystemInfo, string newName, bool overwrite)
        {
            FileHelper.Rename(fileSystemInfo.FullName, newName, overwrite);
        }

        /// <summary>
        /// destFilePath is not combined with the source's directory here; it is passed exactly as
        /// written, so a bare file name means whatever FileHelper takes it to mean.
        /// </summary>
        public static int TryCopy(this FileSystemInfo fileSystemInfo, string destFilePath)
        {
            return FileHelper.TryCopy(fileSystemInfo.FullName, destFilePath);
        }

        public static int TryCopy(this FileSystemInfo fileSystemInfo, string destFilePath, bool overwrite)
        {
            return FileHelper.TryCopy(fileSystemInfo.FullName, destFilePath, overwrite);
        }

        /// <summary>
        /// Each shorter TryCopy overload calls its own helper overload instead of chaining to this
        /// longest one, so the defaults for omitted flags live in FileHelper. Flag order here is
        /// overwrite then createDestDirectoryPath, as in Copy, Move and the serialize methods.
        /// </summary>
        public static int TryCopy(this FileSystemInfo fileSystemInfo, string destFilePath, bool overwrite, bool createDestDirectoryPath)
        {
            return FileHelper.TryCopy(fileSystemInfo.FullName, destFilePath, overwrite, createDestDirectoryPath);
        }

        public static void Copy(this FileSystemInfo fileSystemInfo, string destFilePath)
        {
            FileHelper.Copy(fileSystemInfo.FullName, destFilePath);
        }

        public static void Copy(this FileSystemInfo fileSystemInfo, string destFilePath, bool overwrite)
        {
            FileHelper.Copy(fileSystemInfo.FullName, destFilePath, overwrite);
        }

        /// <summary>
        /// Same argument order as the four-argument TryCopy, so switching between the Try and plain
        /// forms needs no reordering of the two flags.
        /// </summary>
        public static void Copy(this FileSystemInfo fileSystemInfo, string destFilePath, bool overwrite, bool createDestDirectoryPath)
        {
            FileHelper.Copy(fileSystemInfo.FullName, destFilePath, overwrite, createDestDirectoryPath);
        }

        /// <summary>
        /// FileSystemInfo caches attributes such as Exists, and nothing here calls Refresh, so
        /// after a delete the same object can still report the file as existing until Refresh is
        /// called.
        /// </summary>
        public static int TryDelete(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.TryDelete(fileSystemInfo.FullName);
        }

        /// <summary>
        /// Void counterpart of TryDelete; the cached state of the object is left untouched in the
        /// same way.
        /// </summary>
        public static void Delete(this FileSystemInfo fileSystemInfo)
        {
            FileHelper.Delete(fileSystemInfo.FullName);
        }

        /// <summary>
        /// As with TryRename, the object keeps its old FullName after the move; create a new
        /// FileInfo from destFilePath to work with the moved file.
        /// </summary>
        public static int TryMove(this FileSystemInfo fileSystemInfo, string destFilePath)
        {
            return FileHelper.TryMove(fileSystemInfo.FullName, destFilePath);
        }

        public static int TryMove(this FileSystemInfo fileSystemInfo, string destFilePath, bool overwrite)
        {
            return FileHelper.TryMove(fileSystemInfo.FullName, destFilePath, overwrite);
        }

        /// <summary>
        /// Flag order matches TryCopy: for example, TryMove(dest, true, false) asks to overwrite
        /// and not to create the destination directory.
        /// </summary>
        public static int TryMove(this FileSystemInfo fileSystemInfo, string destFilePath, bool overwrite, bool createDestDirectoryPath)
        {
            return FileHelper.TryMove(fileSystemInfo.FullName, destFilePath, overwrite, createDestDirectoryPath);
        }

        /// <summary>
        /// Plain Move mirrors TryMove argument for argument but returns nothing.
        /// </summary>
        public static void Move(this FileSystemInfo fileSystemInfo, string destFilePath)
        {
            FileHelper.Move(fileSystemInfo.FullName, destFilePath);
        }

        public static void Move(this FileSystemInfo fileSystemInfo, string destFilePath, bool overwrite)
        {
            FileHelper.Move(fileSystemInfo.FullName, destFilePath, overwrite);
        }

        public static void Move(this FileSystemInfo fileSystemInfo, string destFilePath, bool overwrite, bool createDestDirectoryPath)
        {
            FileHelper.Move(fileSystemInfo.FullName, destFilePath, overwrite, createDestDirectoryPath);
        }

        /// <summary>
        /// A single string argument binds to this overload and not to the IEnumerable&lt;string&gt;
        /// one, because string implements IEnumerable&lt;char&gt;, not IEnumerable&lt;string&gt;,
        /// so the two families never compete.
        /// </summary>
        public static int TryWrite(this FileSystemInfo fileSystemInfo, string line)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, line);
        }

        public static int TryWrite(this FileSystemInfo fileSystemInfo, string line, bool append)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, line, append);
        }

        /// <summary>
        /// The third argument decides the overload. TryWrite(line, true, Encoding.UTF8) lands here,
        /// while TryWrite(line, true, true) picks the createDestDirectoryPath overload below. A
        /// null literal converts only to Encoding, so it also lands here.
        /// </summary>
        public static int TryWrite(this FileSystemInfo fileSystemInfo, string line, bool append, Encoding encoding)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, line, append, encoding);
        }

        public static int TryWrite(this FileSystemInfo fileSystemInfo, string line, bool append, bool createDestDirectoryPath)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, line, append, createDestDirectoryPath);
        }

        /// <summary>
        /// The flag order here is append, createDestDirectoryPath, overwrite, the reverse of the
        /// overwrite-then-create order in Copy, Move and the serialize methods; named arguments
        /// keep the two booleans from being swapped silently.
        /// </summary>
        public static int TryWrite(this FileSystemInfo fileSystemInfo, string line, bool append, bool createDestDirectoryPath, bool overwrite)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, line, append, createDestDirectoryPath, overwrite);
        }

        public static int TryWrite(this FileSystemInfo fileSystemInfo, string line, bool append, Encoding encoding, bool createDestDirectoryPath)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, line, append, encoding, createDestDirectoryPath);
        }

        public static int TryWrite(this FileSystemInfo fileSystemInfo, string line, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, line, append, encoding, createDestDirectoryPath, overwrite);
        }

        /// <summary>
        /// Takes any sequence of lines, such as a string[] or List&lt;string&gt;. The sequence is
        /// handed over without being enumerated here, so when and how often it is enumerated is up
        /// to FileHelper.
        /// </summary>
        public static int TryWrite(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, lines);
        }

        public static int TryWrite(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, lines, append);
        }

        public static int TryWrite(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append, Encoding encoding)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, lines, append, encoding);
        }

        /// <summary>
        /// As with the single-line forms, an Encoding third argument selects the overload above and
        /// a bool selects this one.
        /// </summary>
        public static int TryWrite(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append, bool createDestDirectoryPath)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, lines, append, createDestDirectoryPath);
        }

        /// <summary>
        /// Same append, createDestDirectoryPath, overwrite order as the single-line TryWrite.
        /// </summary>
        public static int TryWrite(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append, bool createDestDirectoryPath, bool overwrite)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, lines, append, createDestDirectoryPath, overwrite);
        }

        public static int TryWrite(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, lines, append, encoding, createDestDirectoryPath);
        }

        public static int TryWrite(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite)
        {
            return FileHelper.TryWrite(fileSystemInfo.FullName, lines, append, encoding, createDestDirectoryPath, overwrite);
        }

        /// <summary>
        /// Write returns int just as TryWrite does, so the two families can be swapped without
        /// changing how the result is consumed; they differ only in the helper method called.
        /// </summary>
        public static int Write(this FileSystemInfo fileSystemInfo, string line)
        {
            return FileHelper.Write(fileSystemInfo.FullName, line);
        }

        public static int Write(this FileSystemInfo fileSystemInfo, string line, bool append)
        {
            return FileHelper.Write(fileSystemInfo.FullName, line, append);
        }

        public static int Write(this FileSystemInfo fileSystemInfo, string line, bool append, Encoding encoding)
        {
            return FileHelper.Write(fileSystemInfo.FullName, line, append, encoding);
        }

        /// <summary>
        /// Third-argument rules match TryWrite: an Encoding picks the overload above, a bool picks
        /// this one.
        /// </summary>
        public static int Write(this FileSystemInfo fileSystemInfo, string line, bool append, bool createDestDirectoryPath)
        {
            return FileHelper.Write(fileSystemInfo.FullName, line, append, createDestDirectoryPath);
        }

        /// <summary>
        /// Flags go append, createDestDirectoryPath, overwrite, matching TryWrite rather than Copy
        /// or Move.
        /// </summary>
        public static int Write(this FileSystemInfo fileSystemInfo, string line, bool append, bool createDestDirectoryPath, bool overwrite)
        {
            return FileHelper.Write(fileSystemInfo.FullName, line, append, createDestDirectoryPath, overwrite);
        }

        public static int Write(this FileSystemInfo fileSystemInfo, string line, bool append, Encoding encoding, bool createDestDirectoryPath)
        {
            return FileHelper.Write(fileSystemInfo.FullName, line, append, encoding, createDestDirectoryPath);
        }

        public static int Write(this FileSystemInfo fileSystemInfo, string line, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite)
        {
            return FileHelper.Write(fileSystemInfo.FullName, line, append, encoding, createDestDirectoryPath, overwrite);
        }

        /// <summary>
        /// A string[] or List&lt;string&gt; lands here; a lone string goes to the single-line
        /// overloads above.
        /// </summary>
        public static int Write(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines)
        {
            return FileHelper.Write(fileSystemInfo.FullName, lines);
        }

        public static int Write(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append)
        {
            return FileHelper.Write(fileSystemInfo.FullName, lines, append);
        }

        public static int Write(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append, Encoding encoding)
        {
            return FileHelper.Write(fileSystemInfo.FullName, lines, append, encoding);
        }

        public static int Write(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append, bool createDestDirectoryPath)
        {
            return FileHelper.Write(fileSystemInfo.FullName, lines, append, createDestDirectoryPath);
        }

        public static int Write(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append, bool createDestDirectoryPath, bool overwrite)
        {
            return FileHelper.Write(fileSystemInfo.FullName, lines, append, createDestDirectoryPath, overwrite);
        }

        public static int Write(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath)
        {
            return FileHelper.Write(fileSystemInfo.FullName, lines, append, encoding, createDestDirectoryPath);
        }

        /// <summary>
        /// Every option is passed through in declaration order, so use this overload when all flags
        /// must be explicit.
        /// </summary>
        public static int Write(this FileSystemInfo fileSystemInfo, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite)
        {
            return FileHelper.Write(fileSystemInfo.FullName, lines, append, encoding, createDestDirectoryPath, overwrite);
        }

        /// <summary>
        /// Without an Encoding argument, the choice of encoding is left to FileHelper; pass one
        /// explicitly when the file's encoding is known.
        /// </summary>
        public static string TryReadLine(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.TryReadLine(fileSystemInfo.FullName);
        }

        public static string TryReadLine(this FileSystemInfo fileSystemInfo, Encoding encoding)
        {
            return FileHelper.TryReadLine(fileSystemInfo.FullName, encoding);
        }

        /// <summary>
        /// Same forwarding as TryReadLine, returning the helper's string unchanged.
        /// </summary>
        public static string ReadLine(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.ReadLine(fileSystemInfo.FullName);
        }

        public static string ReadLine(this FileSystemInfo fileSystemInfo, Encoding encoding)
        {
            return FileHelper.ReadLine(fileSystemInfo.FullName, encoding);
        }

        /// <summary>
        /// Returns the helper's string[] reference as is, with no filtering here.
        /// </summary>
        public static string[] TryRead(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.TryRead(fileSystemInfo.FullName);
        }

        public static string[] TryRead(this FileSystemInfo fileSystemInfo, Encoding encoding)
        {
            return FileHelper.TryRead(fileSystemInfo.FullName, encoding);
        }

        public static string[] Read(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.Read(fileSystemInfo.FullName);
        }

        public static string[] Read(this FileSystemInfo fileSystemInfo, Encoding encoding)
        {
            return FileHelper.Read(fileSystemInfo.FullName, encoding);
        }

        /// <summary>
        /// Raw bytes need no Encoding, so this method and ReadToByteArray each have a single
        /// overload.
        /// </summary>
        public static byte[] TryReadToByteArray(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.TryReadToByteArray(fileSystemInfo.FullName);
        }

        public static byte[] ReadToByteArray(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.ReadToByteArray(fileSystemInfo.FullName);
        }

        /// <summary>
        /// compressFileName is passed as written and is not combined with this file's directory.
        /// Unlike the decompress methods, this family has no overwrite flag.
        /// </summary>
        public static int TryCompress(this FileSystemInfo fileSystemInfo, string compressFileName)
        {
            return FileHelper.TryCompress(fileSystemInfo.FullName, compressFileName);
        }

        public static int TryCompress(this FileSystemInfo fileSystemInfo, string compressFileName, bool createDestDirectoryPath)
        {
            return FileHelper.TryCompress(fileSystemInfo.FullName, compressFileName, createDestDirectoryPath);
        }

        public static int Compress(this FileSystemInfo fileSystemInfo, string compressFileName)
        {
            return FileHelper.Compress(fileSystemInfo.FullName, compressFileName);
        }

        public static int Compress(this FileSystemInfo fileSystemInfo, string compressFileName, bool createDestDirectoryPath)
        {
            return FileHelper.Compress(fileSystemInfo.FullName, compressFileName, createDestDirectoryPath);
        }

        /// <summary>
        /// There is no destination argument, so where the output goes is decided entirely by
        /// FileHelper's one-argument overload.
        /// </summary>
        public static int TryDecompress(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.TryDecompress(fileSystemInfo.FullName);
        }

        public static int TryDecompress(this FileSystemInfo fileSystemInfo, string deCompressPath)
        {
            return FileHelper.TryDecompress(fileSystemInfo.FullName, deCompressPath);
        }

        public static int TryDecompress(this FileSystemInfo fileSystemInfo, string deCompressPath, bool createDestDirectoryPath)
        {
            return FileHelper.TryDecompress(fileSystemInfo.FullName, deCompressPath, createDestDirectoryPath);
        }

        /// <summary>
        /// Flag order is createDestDirectoryPath then overwrite, the same order the write methods
        /// use and the opposite of Copy, Move and serialize.
        /// </summary>
        public static int TryDecompress(this FileSystemInfo fileSystemInfo, string deCompressPath, bool createDestDirectoryPath, bool overwrite)
        {
            return FileHelper.TryDecompress(fileSystemInfo.FullName, deCompressPath, createDestDirectoryPath, overwrite);
        }

        /// <summary>
        /// Plain counterpart of TryDecompress, forwarding to FileHelper.Decompress with the same
        /// argument list.
        /// </summary>
        public static int Decompress(this FileSystemInfo fileSystemInfo)
        {
            return FileHelper.Decompress(fileSystemInfo.FullName);
        }

        public static int Decompress(this FileSystemInfo fileSystemInfo, string deCompressPath)
        {
            return FileHelper.Decompress(fileSystemInfo.FullName, deCompressPath);
        }

        public static int Decompress(this FileSystemInfo fileSystemInfo, string deCompressPath, bool createDestDirectoryPath)
        {
            return FileHelper.Decompress(fileSystemInfo.FullName, deCompressPath, createDestDirectoryPath);
        }

        public static int Decompress(this FileSystemInfo fileSystemInfo, string deCompressPath, bool createDestDirectoryPath, bool overwrite)
        {
            return FileHelper.Decompress(fileSystemInfo.FullName, deCompressPath, createDestDirectoryPath, overwrite);
        }

        /// <summary>
        /// Only this method needs a FileInfo, because it passes Length, the size in bytes. Reading
        /// Length on a missing file or on a directory path throws FileNotFoundException. The value
        /// is the cached one, so call Refresh first if the file has changed since.
        /// </summary>
        public static string FormatFileSize(this FileInfo fileInfo)
        {
            return FileHelper.FormatFileSize(fileInfo.Length);
        }

        #endregion

        #region XmlFileHelper

        #region TrySerialize

        /// <summary>
        /// The class, new() constraint limits this generic path to reference types with a public
        /// parameterless constructor; an instance of any other type can still go through the object
        /// or Type overloads.
        /// </summary>
        public static bool TrySerialize<T>(this FileSystemInfo fileSystemInfo, T instance)
            where T : class, new()
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, instance);
        }

        /// <summary>
        /// SerializeFormat travels to XmlFileHelper untouched; leaving it out lets the helper's own
        /// overload choose.
        /// </summary>
        public static bool TrySerialize<T>(this FileSystemInfo fileSystemInfo, T instance, SerializeFormat format)
            where T : class, new()
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, instance, format);
        }

        public static bool TrySerialize<T>(this FileSystemInfo fileSystemInfo, T instance, SerializeFormat format, bool overwrite)
            where T : class, new()
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, instance, format, overwrite);
        }

        /// <summary>
        /// Flags go overwrite then createDestDirectoryPath, the opposite of TryWrite:
        /// TrySerialize(x, fmt, true, false) overwrites but does not create the directory.
        /// </summary>
        public static bool TrySerialize<T>(this FileSystemInfo fileSystemInfo, T instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath)
            where T : class, new()
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, instance, format, overwrite, createDestDirectoryPath);
        }

        /// <summary>
        /// extraTypes is handed over as the caller's array; no types are added or removed here.
        /// </summary>
        public static bool TrySerialize<T>(this FileSystemInfo fileSystemInfo, T instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath, Type[] extraTypes)
            where T : class, new()
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, instance, format, overwrite, createDestDirectoryPath, extraTypes);
        }

        /// <summary>
        /// The object overloads carry no constraint, so they accept instances whose type lacks a
        /// parameterless constructor. The argument's compile-time type is lost at this boundary,
        /// since the parameter is object.
        /// </summary>
        public static bool TrySerialize(this FileSystemInfo fileSystemInfo, object instance)
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, instance);
        }

        public static bool TrySerialize(this FileSystemInfo fileSystemInfo, object instance, SerializeFormat format)
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, instance, format);
        }

        public static bool TrySerialize(this FileSystemInfo fileSystemInfo, object instance, SerializeFormat format, bool overwrite)
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, instance, format, overwrite);
        }

        public static bool TrySerialize(this FileSystemInfo fileSystemInfo, object instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath)
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, instance, format, overwrite, createDestDirectoryPath);
        }

        public static bool TrySerialize(this FileSystemInfo fileSystemInfo, object instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath, Type[] extraTypes)
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, instance, format, overwrite, createDestDirectoryPath, extraTypes);
        }

        /// <summary>
        /// objType is sent separately from instance, and nothing here checks that instance is of
        /// that type, so a caller can name a base or declared type that differs from
        /// instance.GetType().
        /// </summary>
        public static bool TrySerialize(this FileSystemInfo fileSystemInfo, Type objType, object instance)
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, objType, instance);
        }

        public static bool TrySerialize(this FileSystemInfo fileSystemInfo, Type objType, object instance, SerializeFormat format)
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, objType, instance, format);
        }

        public static bool TrySerialize(this FileSystemInfo fileSystemInfo, Type objType, object instance, SerializeFormat format, bool overwrite)
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, objType, instance, format, overwrite);
        }

        public static bool TrySerialize(this FileSystemInfo fileSystemInfo, Type objType, object instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath)
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, objType, instance, format, overwrite, createDestDirectoryPath);
        }

        /// <summary>
        /// Longest Type-based form; its argument order matches the generic and object forms, with
        /// objType inserted before the instance.
        /// </summary>
        public static bool TrySerialize(this FileSystemInfo fileSystemInfo, Type objType, object instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath, Type[] extraTypes)
        {
            return XmlFileHelper.TrySerialize(fileSystemInfo.FullName, objType, instance, format, overwrite, createDestDirectoryPath, extraTypes);
        }

        #endregion

        #region Serialize

        /// <summary>
        /// Serialize returns bool like TrySerialize and takes identical arguments; only the
        /// XmlFileHelper method called differs.
        /// </summary>
        public static bool Serialize<T>(this FileSystemInfo fileSystemInfo, T instance)
            where T : class, new()
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, instance);
        }

        public static bool Serialize<T>(this FileSystemInfo fileSystemInfo, T instance, SerializeFormat format)
            where T : class, new()
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, instance, format);
        }

        public static bool Serialize<T>(this FileSystemInfo fileSystemInfo, T instance, SerializeFormat format, bool overwrite)
            where T : class, new()
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, instance, format, overwrite);
        }

        public static bool Serialize<T>(this FileSystemInfo fileSystemInfo, T instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath)
            where T : class, new()
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, instance, format, overwrite, createDestDirectoryPath);
        }

        public static bool Serialize<T>(this FileSystemInfo fileSystemInfo, T instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath, Type[] extraTypes)
            where T : class, new()
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, instance, format, overwrite, createDestDirectoryPath, extraTypes);
        }

        /// <summary>
        /// Same object-based forwarding as TrySerialize(object), routed to XmlFileHelper.Serialize.
        /// </summary>
        public static bool Serialize(this FileSystemInfo fileSystemInfo, object instance)
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, instance);
        }

        public static bool Serialize(this FileSystemInfo fileSystemInfo, object instance, SerializeFormat format)
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, instance, format);
        }

        public static bool Serialize(this FileSystemInfo fileSystemInfo, object instance, SerializeFormat format, bool overwrite)
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, instance, format, overwrite);
        }

        public static bool Serialize(this FileSystemInfo fileSystemInfo, object instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath)
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, instance, format, overwrite, createDestDirectoryPath);
        }

        public static bool Serialize(this FileSystemInfo fileSystemInfo, object instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath, Type[] extraTypes)
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, instance, format, overwrite, createDestDirectoryPath, extraTypes);
        }

        /// <summary>
        /// As in the Type-based TrySerialize, no check ties objType to the instance's runtime type
        /// before forwarding.
        /// </summary>
        public static bool Serialize(this FileSystemInfo fileSystemInfo, Type objType, object instance)
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, objType, instance);
        }

        public static bool Serialize(this FileSystemInfo fileSystemInfo, Type objType, object instance, SerializeFormat format)
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, objType, instance, format);
        }

        public static bool Serialize(this FileSystemInfo fileSystemInfo, Type objType, object instance, SerializeFormat format, bool overwrite)
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, objType, instance, format, overwrite);
        }

        public static bool Serialize(this FileSystemInfo fileSystemInfo, Type objType, object instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath)
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, objType, instance, format, overwrite, createDestDirectoryPath);
        }

        public static bool Serialize(this FileSystemInfo fileSystemInfo, Type objType, object instance, SerializeFormat format, bool overwrite, bool createDestDirectoryPath, Type[] extraTypes)
        {
            return XmlFileHelper.Serialize(fileSystemInfo.FullName, objType, instance, format, overwrite, createDestDirectoryPath, extraTypes);
        }

        #endregion

        #region TryDeserialize

        /// <summary>
        /// Unlike serialization, the generic deserialize methods require only class, not new(), so
        /// this constraint allows types without a parameterless constructor.
        /// </summary>
        public static T TryDeserialize<T>(this FileSystemInfo fileSystemInfo)
            where T : class
        {
            return XmlFileHelper.TryDeserialize<T>(fileSystemInfo.FullName);
        }

        /// <summary>
        /// The type to read comes from the type argument alone, so it must be written out, as in
        /// TryDeserialize&lt;MyType&gt;(fmt); it cannot be inferred from the parameters.
        /// </summary>
        public static T TryDeserialize<T>(this FileSystemInfo fileSystemInfo, SerializeFormat format)
            where T : class
        {
            return XmlFileHelper.TryDeserialize<T>(fileSystemInfo.FullName, format);
        }

        /// <summary>
        /// Returns object, so the caller casts the result; this suits cases where the type is known
        /// only at run time as a Type value.
        /// </summary>
        public static object TryDeserialize(this FileSystemInfo fileSystemInfo, Type objType)
        {
            return XmlFileHelper.TryDeserialize(fileSystemInfo.FullName, objType);
        }

        public static object TryDeserialize(this FileSystemInfo fileSystemInfo, Type objType, SerializeFormat format)
        {
            return XmlFileHelper.TryDeserialize(fileSystemInfo.FullName, objType, format);
        }

        #endregion

        #region Deserialize

        /// <summary>
        /// Plain counterpart of TryDeserialize&lt;T&gt;, with the same class-only constraint and
        /// explicit type argument.
        /// </summary>
        public static T Deserialize<T>(this FileSystemInfo fileSystemInfo)
            where T : class
        {
            return XmlFileHelper.Deserialize<T>(fileSystemInfo.FullName);
        }

        public static T Deserialize<T>(this FileSystemInfo fileSystemInfo, SerializeFormat format)
            where T : class
        {
            return XmlFileHelper.Deserialize<T>(fileSystemInfo.FullName, format);
        }

        /// <summary>
        /// Run-time-typed counterpart; the caller still casts the returned object to objType.
        /// </summary>
        public static object Deserialize(this FileSystemInfo fileSystemInfo, Type objType)
        {
            return XmlFileHelper.Deserialize(fileSystemInfo.FullName, objType);
        }

        /// <summary>
        /// Last overload in the class; like every other, it adds nothing beyond reading FullName
        /// and forwarding.
        /// </summary>
        public static object Deserialize(this FileSystemInfo fileSystemInfo, Type objType, SerializeFormat format)
        {
            return XmlFileHelper.Deserialize(fileSystemInfo.FullName, objType, format);
        }

        #endregion

        #endregion
    }
}
