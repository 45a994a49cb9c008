/*
 * Static helpers for directory paths. One method deletes a directory, and a second wraps that
 * delete so that failure comes back as false. Another method returns the directory part of a path,
 * ending in a backslash, and uses the process's current working directory when the path has no
 * directory part.
 */
using System;
using System.IO;
using Draberix.Framework.IO.Properties;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.IO {
	[DraberixTestClass]
	public static class DirectoryHelper {
		/// <summary>
		/// Any exception from Delete becomes a false result. Examples are a missing directory, or a
		/// non-empty one when recursive is false.
		/// </summary>
		public static bool TryDelete(string directoryPathName, bool recursive) {
			try {
				Delete(directoryPathName, recursive);
				return true;
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// A backslash is added before the DirectoryInfo is built. An empty string throws
		/// IndexOutOfRangeException at the last-character check, before anything is deleted.
		/// </summary>
		[DraberixTestMethod]
		public static void Delete(string directoryPathName, bool recursive) {
			//アスキーコードで最後の文字が\でない時
			if (directoryPathName[directoryPathName.Length - 1] != '\\') {
				//\を末尾に付け加える
				directoryPathName += @"\";
			}
			DirectoryInfo directory = new DirectoryInfo(directoryPathName);
			directory.Delete(recursive);
		}

		/// <summary>
		/// 現在作業ディレクトリのパスを取得する。
		/// </summary>
		public static string GetCurrentDirectoryPath() {
			string currentDirectoryPathName = null;
			if (string.IsNullOrEmpty(currentDirectoryPathName)) {
				// Directory.GetCurrentDirectory returns no trailing separator, so one is appended
				// here. This matches the form GetDirectoryPath returns.
				currentDirectoryPathName = Directory.GetCurrentDirectory() + @"\";
			}
			return currentDirectoryPathName;
		}

		/// <summary>
		/// パスのディレクトリーパス部を取得する。
		/// ディレクトリーパスが省略されていたら現在作業ディレクトリーパスに置き換える。
		/// たとえば、C:\Windows\xxx.dll のディレクトリーパスはC:\Windows\になる
		/// たとえば、xxx.dll のディレクトリーパスは現在作業ディレクトリーパスになる = GetCurrentDirectoryPath()と同じ
		/// </summary>
		[DraberixTestMethod]
		public static string GetDirectoryPath(string path) {
			if (string.IsNullOrEmpty(path))
				return GetCurrentDirectoryPath();
			//ディレクトリー切り出し
			string directory = Path.GetDirectoryName(path);
			//ディレクトリー(およびファイル名)切り出し済みのパス
			if (directory.Length > 0) {
				// For example, C:\Windows\xxx.dll yields C:\Windows from Path.GetDirectoryName,
				// and this step makes it C:\Windows\. A bare xxx.dll yields an empty string and
				// takes the else branch.
				if (directory[directory.Length - 1] != '\\') {
					directory += @"\";
				}
			} else {
				//現在作業ディレクトリー置き換え
				directory = GetCurrentDirectoryPath();
			}
			return directory; //= パスのディレクトリー部;
		}
	}
}
