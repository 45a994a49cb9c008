/*
 * Exercises HttpHelper and FtpHelper against the loopback servers: the page text and line list
 * from a one-page HTTP server, and a full upload, list, download and delete cycle plus a directory
 * removal on an FTP server rooted in a temporary folder. Each test makes its own folders, named
 * with a fresh GUID.
 */
using System;
using System.IO;
using System.Linq;
using Draberix.Framework.Net;
using Xunit;

namespace Enterprise.Tests.Framework
{
    public class NetTests
    {
        [Fact]
        public void HttpHelperReadsThePage()
        {
            using (HttpTestServer server = new HttpTestServer("<html>\n<body>PDV 01</body>\n</html>"))
            {
                // Each of the three lines comes back followed by a newline, the last one included,
                // so the text ends in "\n" though the body does not.
                Assert.Equal("<html>\n<body>PDV 01</body>\n</html>\n", HttpHelper.GetSourceCodeText(server.Url));
                Assert.Equal(3, HttpHelper.GetSourceCodeList(server.Url).Count);
                // The server answers 404 for any path but the root, and the helper returns an
                // empty string.
                Assert.Equal("", HttpHelper.GetSourceCodeText(server.Url + "missing"));
            }
        }

        /// <summary>
        /// Upload into a folder the server lacks (created on the way; a second upload without
        /// overwrite is refused), list it, download into a new local folder, then delete on the
        /// server.
        /// </summary>
        [Fact]
        public void FtpHelperUploadsListsDownloadsAndDeletes()
        {
            string root = Path.Combine(Path.GetTempPath(), "draberix_ftp_" + Guid.NewGuid().ToString("N"));
            string local = Path.Combine(Path.GetTempPath(), "draberix_ftplocal_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Directory.CreateDirectory(local);
            File.WriteAllText(local + "/carga.txt", "produto;1;coca-cola\n");

            using (FtpTestServer server = new FtpTestServer(root))
            {
                FtpHelper ftp = new FtpHelper("127.0.0.1:" + server.Port, "pdv", "pdv");
                // The local file is named with a backslash though it was written with a slash; the
                // assertions expect both names to reach the same file.
                ftp.UploadFile(local + "\\carga.txt", "cargas/carga.txt", false, true);
                Assert.Equal("produto;1;coca-cola\n", File.ReadAllText(root + "/cargas/carga.txt"));
                // Without overwrite, a second upload onto an existing file throws
                // ArgumentException.
                Assert.Throws<ArgumentException>(() => ftp.UploadFile(local + "\\carga.txt", "cargas/carga.txt", false, false));
                Assert.Contains("carga.txt", ftp.ListDirectory(ftp.GetAbsolutePath("cargas/")));

                ftp.DownloadFile("cargas/carga.txt", local + "\\recebidos\\carga.txt", false, true);
                Assert.Equal("produto;1;coca-cola\n", File.ReadAllText(local + "/recebidos/carga.txt"));

                ftp.DeleteFile("cargas/carga.txt");
                Assert.False(File.Exists(root + "/cargas/carga.txt"));
            }
        }

        /// <summary>
        /// A directory named without a trailing separator is removed itself, not its parent.
        /// </summary>
        [Fact]
        public void FtpHelperRemovesTheNamedDirectory()
        {
            string root = Path.Combine(Path.GetTempPath(), "draberix_ftp_" + Guid.NewGuid().ToString("N"));
            // antigas is empty and cargas holds a file, so the test server's RMD, which refuses
            // non-empty folders, can remove only antigas; removing the parent would fail.
            Directory.CreateDirectory(root + "/cargas/antigas");
            File.WriteAllText(root + "/cargas/carga.txt", "produto;1;coca-cola\n");

            using (FtpTestServer server = new FtpTestServer(root))
            {
                FtpHelper ftp = new FtpHelper("127.0.0.1:" + server.Port, "pdv", "pdv");
                ftp.RemoveDirectory("cargas/antigas", false);
                Assert.False(Directory.Exists(root + "/cargas/antigas"));
                Assert.True(File.Exists(root + "/cargas/carga.txt"));
            }
        }
    }
}
