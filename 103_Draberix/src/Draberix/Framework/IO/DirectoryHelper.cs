/*
 * Deletes directories and builds directory paths that end in a backslash. TryDelete calls Delete
 * and turns any exception into false. Delete appends a trailing backslash and then deletes through
 * DirectoryInfo. GetDirectoryPath keeps only the directory part of a path via
 * Path.GetDirectoryName and falls back to GetCurrentDirectoryPath when that part is empty.
 */
using System;
using System.IO;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.IO
{
    /// <summary>
    /// 目录操作帮助类
    /// </summary>
    [DraberixTestClass()]
    public static class DirectoryHelper
    {
        /// <summary>
        /// 删除指定路径的目录，该方法不返回任何异常。
        /// </summary>
        /// <param name="directoryPathName">指定删除目录的路径名。</param>
        /// <param name="recursive">如果为 true，则删除非空的目录和文件；否则为 false ，则删除空文件夹。</param>
        /// <returns>删除成功，返回 true；否则返回 false 。</returns>
        public static bool TryDelete(string directoryPathName, bool recursive)
        {
            // Any exception thrown by Delete, such as for a missing directory or an invalid path,
            // becomes a false result instead of propagating.
            try
            {
                DirectoryHelper.Delete(directoryPathName, recursive);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除指定路径的目录。
        /// </summary>
        /// <param name="directoryPathName">指定删除目录的路径名。</param>
        /// <param name="recursive">如果为 true，则删除非空的目录和文件；否则为 false ，则删除空文件夹。</param>
        [DraberixTestMethod()]
        public static void Delete(string directoryPathName, bool recursive)
        {
            // A null or empty path throws here before anything is deleted, and TryDelete reports
            // that as false.
            if (directoryPathName[directoryPathName.Length - 1] != '\\')
            {
                directoryPathName += "\\";
            }
            DirectoryInfo info = new DirectoryInfo(directoryPathName);
            info.Delete(recursive);
        }

        /// <summary>
        /// 获取当前目录。
        /// </summary>
        public static string GetCurrentDirectoryPath()
        {
            string currentDirectoryPath = null;
            if (String.IsNullOrEmpty(currentDirectoryPath))
            {
                // The result always ends in a backslash, so a current directory of C:\work yields
                // C:\work\.
                currentDirectoryPath = Directory.GetCurrentDirectory() + "\\";
            }
            return currentDirectoryPath;
        }

        /// <summary>
        /// 获得一个路径信息中的目录信息，然后加尾部分隔符("\")
        /// 如果 path 为 null 或空，或没有加目录信息，则返回当前目录
        /// </summary>
        [DraberixTestMethod()]
        public static string GetDirectoryPath(string path)
        {
            if (String.IsNullOrEmpty(path))
                return GetCurrentDirectoryPath();
            string directoryPath = Path.GetDirectoryName(path);
            // Path.GetDirectoryName returns an empty string for a bare file name such as a.txt,
            // which then maps to the current directory; C:\data\a.txt yields C:\data\.
            if (directoryPath.Length > 0)
            {
                if (directoryPath[directoryPath.Length - 1] != '\\')
                {
                    directoryPath += "\\";
                }
            }
            else
            {
                directoryPath = GetCurrentDirectoryPath();
            }
            return directoryPath;
        }
    }
}
