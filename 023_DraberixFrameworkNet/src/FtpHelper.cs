using System;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.IO;

using Draberix.Framework.IO;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;
using Draberix.Framework.IO.Properties;

namespace Draberix.Framework.Net
{
    /// <summary>
    /// Classe auxiliar para comunicação com servidores FTP e gerenciamento de arquivos.
    /// </summary>
    /// 
    [DraberixTestClass]
    public class FtpHelper
    {
        /// <summary>
        /// Endereço IP do servidor FTP.
        /// </summary>
        private string serverIp = null;


        /// <summary>
        /// Objeto Request, necessário para acesso ao servidor FTP.
        /// </summary>
        private FtpWebRequest request = null;

        /// <summary>
        /// Tempo limite definido para as requisições, se informado.
        /// </summary>
        private int? requestTimeout = null;


        /// <summary>
        /// Informações referentes às credenciais de acesso (nome do usuário, senha e domínia).
        /// </summary>
        private NetworkCredential credential = null;

        /// <summary>
        /// Obtém ou defini o endereço IP do servidor.
        /// </summary>
        public string ServerIP
        {
            get { return serverIp; }
            set { serverIp = value; }
        }

        /// <summary>
        /// Obtém a URI 'padrão' do endereço IP do servidor.
        /// </summary>
        public string ServerUri
        {
            get
            {
                string strFtpUrl = "ftp://";
                if (serverIp.IndexOf("ftp://") == -1)
                {
                    strFtpUrl += serverIp + "/";
                }
                else
                {
                    strFtpUrl = serverIp.EndsWith("/") ? serverIp : serverIp + "/";
                }
                return strFtpUrl;
            }
        }

        /// <summary>
        /// Obtém ou defini o nome do usuário utilizado nas credenciais de acesso.
        /// </summary>
        public string UserName
        {
            // The credential is created lazily by whichever of UserName, Password or Domain is set
            // first. Until then the getters return empty strings.
            get { return (credential != null) ? credential.UserName : String.Empty; }
            set 
            {
                if ( credential == null )
                    credential = new NetworkCredential();

                credential.UserName = value; 
            }
        }

        /// <summary>
        /// Obtém ou defini a senha utilizada nas credenciais de acesso.
        /// </summary>
        public string Password
        {
            get { return (credential != null) ? credential.Password : String.Empty; }
            set
            {
                if ( credential == null )
                    credential = new NetworkCredential();

                credential.Password = value; 
            }
        }

        /// <summary>
        /// Obtém ou defini o domínio utilizado nas credenciais de acesso.
        /// </summary>
        public string Domain
        {
            get { return (credential != null) ? credential.Domain : String.Empty; }
            set
            {
                if ( credential == null )
                    credential = new NetworkCredential();

                credential.Domain = value; 
            }
        }

        /// <summary>
        /// Obtém ou defini a quantidede de tempo em milisegundos para executar a requisição.
        /// </summary>
        public int RequestTimeout
        {
            // Until a value is set, the getter reads the request currently held, so it throws
            // NullReferenceException before the first operation. A value set here is kept and
            // applied to every request created afterwards.
            get { return requestTimeout.HasValue ? requestTimeout.Value : request.Timeout; }
            set { requestTimeout = value; }
        }

        /// <summary>
        /// Construtor padrão da classe.
        /// </summary>
        public FtpHelper() { InitDefault(); }

        /// <summary>
        /// Construtor da classe por endereço IP do servidor.
        /// <param name="host">Endereço IP do servidor.</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// </summary>
        public FtpHelper(string server) {
            InitDefault();
            serverIp = server;
        }

        /// <summary>
        /// Construtor da classe por parâmetros.
        /// </summary>
        /// <param name="host">Endereço IP do servidor.</param>
        /// <param name="userName">Nome do usuário utilizado nas credenciais de acesso.</param>
        /// <param name="password">Senha utilizada nas credenciais de acesso.</param>
        /// <exception cref="System.ArgumentNullException"/>
        public FtpHelper(string server, string userName, string password) {
            InitDefault();
            serverIp = server;
            UserName = userName;
            Password = password;
        }

        private IOSetting _ioSettings;

        /// <summary>
        /// Each helper keeps its own IOSetting, filled from the shared IO settings. The default
        /// overwrite and recursive-delete flags are read from it.
        /// </summary>
        private void InitDefault()
        {
            _ioSettings = new IOSetting();
            Draberix.Framework.IO.Globals.Settings.CopyInstance(_ioSettings);
        }

        /// <summary>
        /// Cria e retorna uma instância da classe FtpWebRequest apontando para a URI do servidor.
        /// </summary>
        /// <param name="method">Método utilizado na requisição (eg. WebRequestMethods.Ftp.DownloadFile).</param>
        /// <returns>Instância da classe FtpWebRequest.</returns>
        private FtpWebRequest CreateFtpWebRequest(String method) {
            return CreateFtpWebRequest(method, ServerUri);
        }

        /// <summary>
        /// Cria e retorna uma instância da classe FtpWebRequest apontando opcionalmente para um arquivo ou diretório no servidor.
        /// </summary>
        /// <param name="method">Método utilizado na requisição (eg. WebRequestMethods.Ftp.DownloadFile).</param>
        /// <param name="ftpServerName">Nome do arquvo ou diretório.</param>
        /// <returns>Instância da classe FtpWebRequest.</returns>
        private FtpWebRequest CreateFtpWebRequest(String method, string ftpFilePathName)
        {
            // Every request uses the same credential object. KeepAlive is false, so the control
            // connection is closed after each call. ASCII mode and active mode are the defaults,
            // and the switch below changes them per method.
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpFilePathName);
            request.Credentials = credential;
            request.KeepAlive = false;
            request.UseBinary = false;
            request.Method = method;
            request.UsePassive = false;
            if (requestTimeout.HasValue)
                request.Timeout = requestTimeout.Value;
            switch (method)
            {
                case WebRequestMethods.Ftp.DownloadFile:
                    request.UseBinary = true;
                    break;
                case WebRequestMethods.Ftp.ListDirectory:
                    request.UseBinary = true;
                    break;
                case WebRequestMethods.Ftp.UploadFile:
                    request.UseBinary = true;
                    break;
                case WebRequestMethods.Ftp.DeleteFile:
                    break;
                case WebRequestMethods.Ftp.AppendFile:
                    request.UseBinary = true;
                    break;
                case WebRequestMethods.Ftp.GetFileSize:
                    break;
                case WebRequestMethods.Ftp.UploadFileWithUniqueName:
                    break;
                case WebRequestMethods.Ftp.MakeDirectory:
                    break;
                case WebRequestMethods.Ftp.RemoveDirectory:
                    break;
                case WebRequestMethods.Ftp.ListDirectoryDetails:
                    // Directory details and timestamps are the only methods that switch to passive
                    // mode. All other data transfers stay active.
                    request.UseBinary = true;
                    request.UsePassive = true;
                    break;
                case WebRequestMethods.Ftp.GetDateTimestamp:
                    request.UseBinary = true;
                    request.UsePassive = true;
                    break;
                case WebRequestMethods.Ftp.PrintWorkingDirectory:
                    break;
                case WebRequestMethods.Ftp.Rename:
                    request.UseBinary = true;
                    break;
                default:
                    break;
            }
            return request;
        }

        [DraberixTestMethod]
        public string GetAbsoluteDirectory(string path)
        {
            // Null or empty input is returned unchanged, without the server prefix.
            if ( String.IsNullOrEmpty(path) ) return path;

            // The last segment is dropped at the last separator, and the added "\" makes the
            // result end with a separator after GetAbsolutePath. For example, "a/b/c.txt" gives the
            // directory of "a/b" with a trailing separator. A path that already ends in a
            // separator keeps its last segment. (Path.GetDirectoryName would fold the "//" of an
            // absolute "ftp://" path on Mono.)
            int lastSeparator = path.Replace('\\', '/').LastIndexOf('/');
            string dir = lastSeparator < 0 ? "" : path.Substring(0, lastSeparator);
            dir += @"\";

            string res = GetAbsolutePath(dir);

            return res;
        }

        [DraberixTestMethod]
        public string GetAbsolutePath(string path)
        {
            // Throws NullReferenceException on null. The whole path is lowercased, so mixed-case
            // names reach the server in lowercase.
            string file = path.Trim();
            file = file.ToLower();
            file = file.Replace(@"\", "//");
            file = file.Replace(ServerUri, "");
            file = SystemStringExtensions.Replace(file, "/", new string[] { "//" });

            // Only one leading "//" or "/" is removed, then the server URI is prefixed unless the
            // text already starts with "ftp:".
            if (file.StartsWith("//"))
            {
                file = file.Remove(file.IndexOf("//"), 2);
            }
            else if (file.StartsWith("/"))
            {
                file = file.Remove(file.IndexOf('/'), 1);
            }
            if (!file.StartsWith("ftp:"))
            {
                file = ServerUri + file;
            }

            return file;
        }

        /// <summary>
        /// Tenta renomear o arquivo por nome no servidor FTP.
        /// </summary>
        /// <param name="ftpFilePathName">Nome do arquvo a ser renomeado.</param>
        /// <param name="newFileName">Novo nome.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        [DraberixTestMethod]
        public bool TryRenameFile(string ftpFilePathName, string newFileName) 
        {
            return TryRenameFile
            (
                ftpFilePathName, 
                newFileName, 
                _ioSettings.OVERWRITE_FILE_TO_RENAME_IF_EXIST
            );
        }

        public bool TryRenameFile(string ftpFilePathName, string newFileName, bool overwrite)
        {
            try
            {
                this.RenameFile(ftpFilePathName, newFileName, overwrite);
                return true;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Tenta renomear um arquivo por nome no servidor FTP.
        /// </summary>
        /// <param name="ftpFilePathName">Nome do arquivo a ser renomeado.</param>
        /// <param name="newFileName">Novo nome.</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        [DraberixTestMethod]
        public void RenameFile(string ftpFilePathName, string newFileName)
        {
            RenameFile(ftpFilePathName, newFileName, _ioSettings.OVERWRITE_FILE_TO_RENAME_IF_EXIST);
        }

        /// <summary>
        /// Tenta renomear um arquivo por nome no servidor FTP.
        /// </summary>
        /// <param name="ftpFilePathName">Nome do arquivo a ser renomeado.</param>
        /// <param name="newFileName">Novo nome.</param>
        /// <param name="overwrite">Flag indicando se arquivo existente deve ser sobrescrito.</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        [DraberixTestMethod]
        public void RenameFile(string ftpFilePathName, string newFileName, bool overwrite)
        {
            // Null or empty arguments raise ArgumentException, not ArgumentNullException.
            if (String.IsNullOrEmpty(ftpFilePathName))
                throw new ArgumentException("parameter cannot be null or empty", "ftpFilePathName");

            if (String.IsNullOrEmpty(newFileName))
                throw new ArgumentException("parameter cannot be null or empty", "newFileName");

            string path = GetAbsoluteDirectory( ftpFilePathName );
            string file = Path.GetFileName( ftpFilePathName );

            ftpFilePathName = path + file;

            // Existence is checked with a case-sensitive exact match of newFileName against the
            // names returned by a plain listing.
            string[] flist = ListDirectory(path);
            bool contains = flist.ToList().Exists(f => f.Equals(newFileName));

            if ( contains ) 
            {
                if (!overwrite) 
                {
                    throw new ArgumentException("Um arquivo com o mesmo nome já existe e não pode ser sobrescrito.", "overwrite");
                }

                // The existing target is deleted before the rename is sent. If the rename then
                // fails, the deleted file is not restored.
                string ftpDestinationDirectory = path + newFileName;
                DeleteFile(ftpDestinationDirectory);
            }

            request = CreateFtpWebRequest(WebRequestMethods.Ftp.Rename, ftpFilePathName); 
            // RenameTo receives newFileName exactly as given; only the source path is normalized.
            request.RenameTo = newFileName;

            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
            }
        }

        /// <summary>
        /// Tenta transferir um arquivo local para o servidor FTP sem sobrescrever o arquivo local.
        /// </summary>
        /// <param name="localFilePathName">Caminho do arquivo local.</param>
        /// <param name="ftpFilePathName">Caminho do arquivo no servidor FTP.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        public bool TryUploadFile(string localFilePathName, string ftpFilePathName, bool overwriteFtpFile, bool createFtpFileDirectory)
        {
            try
            {
                UploadFile(localFilePathName, ftpFilePathName, overwriteFtpFile, createFtpFileDirectory);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Transfere um arquivo local para o servidor FTP.
        /// </summary>
        /// <param name="localFilePathName">Caminho do arquivo local.</param>
        /// <param name="ftpFilePathName">Caminho do arquivo no servidor FTP.</param>
        /// <param name="overwrite">Indica se arquivo no servidor FTP deve ser sobrescrito.</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.IO.FileNotFoundException"/>
        [DraberixTestMethod]
        public void UploadFile(string localFilePathName, string ftpFilePathName, bool overwriteFtpFile, bool createFtpFileDirectory)
        {
            // Null or empty raises ArgumentException, so the null check that follows never changes
            // anything.
            if (String.IsNullOrEmpty(localFilePathName))
                throw new ArgumentException("parameter cannot be null or empty", "localFilePathName");

            if (localFilePathName == null) localFilePathName = String.Empty;
            // A path with no backslash, including one written only with forward slashes, is
            // resolved against the current directory.
            if (localFilePathName.IndexOf(@"\") == -1)
                localFilePathName = Directory.GetCurrentDirectory() + @"\" + localFilePathName;

            FileInfo fi = new FileInfo(localFilePathName);
            if (!fi.Exists)
                throw new System.IO.FileNotFoundException("Não foi possível localizar o arquivo " + localFilePathName.ToQuoted(), fi.Name);

            string path = GetAbsoluteDirectory(ftpFilePathName);
            string file = Path.GetFileName(ftpFilePathName);
            // When the remote path names only a directory, the local file name is used on the
            // server.
            if (String.IsNullOrEmpty(file))
                file = Path.GetFileName(localFilePathName);

            ftpFilePathName = path + file;


            string[] flist = new string[] { };
            try
            {
                // If the listing fails and createFtpFileDirectory is true, the directory is
                // created and flist stays empty, so no overwrite check applies.
                flist = ListDirectory(path);
            }
            catch (Exception ex)
            {
                if ( createFtpFileDirectory )
                    MakeDirectory(path);
                else
                    throw ex;
            }

            // This is a case-sensitive exact match against the raw listing lines.
            bool fileExistsOnFtpServer = flist.Contains(file);
            if ( fileExistsOnFtpServer )
            {
                if (!overwriteFtpFile) 
                {
                    throw new ArgumentException("Arquivo já existe no servidor e não pode ser sobrescrito.", "overwriteFtpFile");
                }
            }

            request = CreateFtpWebRequest(WebRequestMethods.Ftp.UploadFile, ftpFilePathName);
            // The declared length is the local file size at the moment of the check.
            request.ContentLength = fi.Length;

            int buffer = 2048;
            byte[] content = new byte[buffer];
            int dataRead;

            using (FileStream fs = fi.OpenRead())
            using (Stream rs = request.GetRequestStream())
            {
                // The last pass writes zero bytes before the loop ends, which has no effect on the
                // stream.
                do
                {
                    dataRead = fs.Read(content, 0, buffer);
                    rs.Write(content, 0, dataRead);
                } 
                while (dataRead != 0);
            }
        }

        /// <summary>
        /// Tenta transferir um arquivo do servidor FTP para uma arquivo local.
        /// </summary>
        /// <param name="ftpFilePathName">Caminho de arquivo do servidor FTP.</param>
        /// <param name="localFilePathName">Arquivo local de destino.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        public bool TryDownloadFile(string ftpFilePathName, string localFilePathName, bool overwriteLocalFile, bool createLocalFileDirectory)
        {
            try
            {
                DownloadFile(ftpFilePathName, localFilePathName, overwriteLocalFile, createLocalFileDirectory);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Transfere um arquivo do servidor FTP para um arquivo local.
        /// </summary>
        /// <param name="ftpFilePathName">Caminho de arquivo do servidor FTP.</param>
        /// <param name="localFileName">Arquivo local.</param>
        /// <param name="overwrite">Indica se o arquivo de destino deve ser sobrescrito.</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        [DraberixTestMethod]
        public void DownloadFile(string ftpFilePathName, string localFilePathName, bool overwriteLocalFile, bool createLocalFileDirectory)
        {
            if (String.IsNullOrEmpty(ftpFilePathName))
                throw new ArgumentException("parameter cannot be null or empty.", "ftpFilePathName");

            // Unlike the other operations, a null local path is accepted and treated as the
            // current directory.
            if (localFilePathName == null) localFilePathName = String.Empty;

            if (localFilePathName.IndexOf(@"\") == -1)
            {
                localFilePathName = Directory.GetCurrentDirectory() + @"\" + localFilePathName;
            }

            // Whether the local path is a file or a directory is decided only by extension. For
            // example, "C:\data" is treated as a directory and the file name comes from the remote
            // path, while "C:\data.v2" is treated as a file.
            bool hasArchiveInPath = Path.HasExtension(localFilePathName);

            string localDirectory = null;
            if(hasArchiveInPath)
                localDirectory = Path.GetDirectoryName(localFilePathName);
            else
                localDirectory = localFilePathName;
            
            // Throws IndexOutOfRangeException if localDirectory is empty.
            if ( localDirectory[localDirectory.Length - 1] != '\\') 
            {
                localDirectory += @"\";
            }

            bool directoryExist = Directory.Exists(localDirectory);
            // If the directory is missing and may not be created, the method returns without
            // downloading and without an error.
            if (!directoryExist)
            {
                if (createLocalFileDirectory)
                {
                    DirectoryInfo d = Directory.CreateDirectory(localDirectory);
                    directoryExist = d.Exists;
                }
            }


            if ( directoryExist )
            {
                string localFileName = String.Empty;
                string localFilePathNameLastExtension = String.Empty;
                string localFilePathNameFirstExtension = String.Empty;

                if (hasArchiveInPath)
                {
                    string strFileLastExtency = Path.GetExtension(localFilePathName);
                    string strFileFirstExtency = Path.GetFileNameWithoutExtension(localFilePathName);

                    localFileName = Path.GetFileName(localFilePathName);
                    // The data is written first to a ".tmp" sibling and renamed only after the
                    // transfer completes. For example, "C:\out\a.txt" is written to
                    // "C:\out\a.tmp".
                    localFilePathNameLastExtension = localDirectory + strFileFirstExtency + strFileLastExtency;
                    localFilePathNameFirstExtension = localDirectory + strFileFirstExtency + ".tmp";
                }
                else
                {
                    string strFileLastExtency = Path.GetExtension(ftpFilePathName);
                    string strFileFirstExtency = Path.GetFileNameWithoutExtension(ftpFilePathName);

                    localFileName = Path.GetFileName(ftpFilePathName);
                    localFilePathNameLastExtension = localDirectory + strFileFirstExtency + strFileLastExtency;
                    localFilePathNameFirstExtension = localDirectory + strFileFirstExtency + ".tmp";
                }

                // This is the same normalization as GetAbsolutePath, but without lowercasing, so
                // the remote name keeps its case.
                ftpFilePathName = ftpFilePathName.Replace(@"\", "//");
                ftpFilePathName = ftpFilePathName.Replace(ServerUri, "");
                ftpFilePathName = SystemStringExtensions.Replace(ftpFilePathName, "/", new string[] { "//" });

                if (ftpFilePathName.StartsWith("//"))
                {
                    ftpFilePathName = ftpFilePathName.Remove(ftpFilePathName.IndexOf("//"), 2);
                }
                else if (ftpFilePathName.StartsWith("/"))
                {
                    ftpFilePathName = ftpFilePathName.Remove(ftpFilePathName.IndexOf('/'), 1);
                }
                if (ftpFilePathName.IndexOf("ftp://") == -1)
                {
                    ftpFilePathName = ServerUri + ftpFilePathName;
                }



                // The temp file is created before the server responds. If the request fails or the
                // overwrite check throws, an empty or partial ".tmp" file remains.
                using (FileStream fs = new FileStream(localFilePathNameFirstExtension, FileMode.Create))
                {
                    request = CreateFtpWebRequest(WebRequestMethods.Ftp.DownloadFile, ftpFilePathName);

                    using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                    {
                        // The existing-file check runs only after the server has accepted the
                        // download.
                        if (File.Exists(localFilePathNameLastExtension))
                        {
                            if (!overwriteLocalFile)
                            {
                                throw new ArgumentException("Arquivo já existe localmente e não pode ser sobrescrito.", "overwriteLocalFile");
                            }
                            File.Delete(localFilePathNameLastExtension);
                        }

                        using (Stream ftpStream = response.GetResponseStream())
                        {
                            int bufferSize = 2048;
                            int readCount;
                            byte[] buffer = new byte[bufferSize];

                            readCount = ftpStream.Read(buffer, 0, bufferSize);
                            while (readCount > 0)
                            {
                                fs.Write(buffer, 0, readCount);
                                readCount = ftpStream.Read(buffer, 0, bufferSize);
                            }
                        }
                    }
                }

                // The temp file is renamed to the plain file name through FileHelper.
                if (File.Exists(localFilePathNameFirstExtension))
                    FileHelper.Rename(localFilePathNameFirstExtension, localFileName);

            }
        }

        /// <summary>
        /// Tenta listar o conteúdo de um diretório do servidor FTP.
        /// </summary>
        /// <param name="ftpDirectoryPath">Diretório do servidor FTP.</param>
        /// <param name="list">Como parâmetro de retorno o conteúdo do diretório.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        public bool TryListDirectory(string ftpDirectoryPath, out string[] list)
        {
            list = new string[] {};
            try
            {
                list = ListDirectory(ftpDirectoryPath);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Obtém do servidor FTP o conteúdo de um diretório.
        /// </summary>
        /// <param name="ftpDirectoryPath">Caminho do diretório FTP a ser listado.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        [DraberixTestMethod]
        public string[] ListDirectory(string ftpDirectoryPath)
        {
            StringBuilder result = new StringBuilder();

            request = CreateFtpWebRequest(WebRequestMethods.Ftp.ListDirectory, ftpDirectoryPath);

            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string line = reader.ReadLine();

                if (line != null)
                {
                    while (line != null)
                    {
                        result.Append(line);
                        result.Append("\n");
                        line = reader.ReadLine();
                    }

                    // The final "\n" is dropped so Split returns no trailing empty entry. An empty
                    // listing still returns a single empty string.
                    result.Remove(result.ToString().LastIndexOf('\n'), 1);
                }
            }
            string[] list = result.ToString().Split('\n');
            return list;
        }

        /// <summary>
        /// Tenta obter a lista detalhada do servidor FTP de um determinado diretório.
        /// </summary>
        /// <param name="ftpDirectoryPathName">Caminho do servidor FTP.</param>
        /// <param name="list">Caminho do diretório FTP a ser listado.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        public bool TryListDirectoryDetails(string ftpDirectoryPathName, out List<FtpDirectoryDetail> list)
        {
            list = new List<FtpDirectoryDetail>();
            try
            {
                list = ListDirectoryDetails(ftpDirectoryPathName);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Obtém detalhes de um diretório do servidor FTP.
        /// </summary>
        /// <param name="ftpDirectoryPathName">Caminho do servidor FTP.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        [DraberixTestMethod]
        public List<FtpDirectoryDetail> ListDirectoryDetails(string ftpDirectoryPathName)
        {
            List<FtpDirectoryDetail> ret = new List<FtpDirectoryDetail>();
            // The path is normalized to a directory ending in a separator, which
            // FullPathOrFilename relies on.
            ftpDirectoryPathName = GetAbsoluteDirectory( ftpDirectoryPathName.EndsWith("/") || ftpDirectoryPathName.EndsWith(@"\") ? ftpDirectoryPathName : ftpDirectoryPathName + "/" );
            request = CreateFtpWebRequest(WebRequestMethods.Ftp.ListDirectoryDetails, ftpDirectoryPathName);

            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string line = reader.ReadLine();

                while (line != null)
                {
                    FtpDirectoryDetail detail = new FtpDirectoryDetail();
                    // Each line must follow the fixed-column layout FtpDirectoryDetail expects. A
                    // short line throws, and none of the entries parsed so far are returned.
                    detail.Text = line;
                    detail.WorkingPath = ftpDirectoryPathName;
                    ret.Add(detail);
                    line = reader.ReadLine();
                }
            }

            return ret;
        }

        /// <summary>
        /// Tenta estabelecer uma conexão com o servidor FTP.
        /// </summary>
        /// <returns></returns>
        [DraberixTestMethod]
        public bool TryEstablishConnection()
        {
            return TryEstablishConnection(serverIp, UserName, Password, Domain);
        }

        /// <summary>
        /// Tenta estabelecer uma conexão com o servidor FTP.
        /// </summary>
        /// <param name="server">Endereço do servidor FTP.</param>
        /// <param name="userName">Nome do usuário para o credenciamento.</param>
        /// <param name="password">Senha para o credenciamento.</param>
        /// <param name="domain">Domínio para o credenciamento.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        [DraberixTestMethod]
        public bool TryEstablishConnection(string server, string userName, string password, string domain)
        {
            try
            {
                // The server and credential are replaced before the test and stay replaced even
                // when the connection fails.
                serverIp = server;
                credential = new NetworkCredential(userName, password, domain);
                request = CreateFtpWebRequest(WebRequestMethods.Ftp.ListDirectory);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    // Obtaining any response counts as success; the listing itself is not read.
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Tenta criar um diretório no servidor FTP.
        /// </summary>
        /// <param name="ftpDirectoryPathName">Caminho do diretório na criar.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        public bool TryMakeDirectory(string ftpDirectoryPathName)
        {
            try
            {
                MakeDirectory(ftpDirectoryPathName);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Cria um diretório no servidor FTP.
        /// </summary>
        /// <param name="ftpDirectoryPathName">Caminho do diretório na criar.</param>
        /// <exception cref="System.ArgumentNullException"/>
        [DraberixTestMethod]
        public void MakeDirectory(string ftpDirectoryPathName)
        {
            // This is a stack of missing segments, recorded while walking up the path and consumed
            // while walking back down. For example, for ".../a/b/c/" where only "a" exists: "c"
            // fails and is pushed, "b" is created, "c" is appended and then created, and the
            // method returns.
            ArrayList parents = new ArrayList();

            if ( ftpDirectoryPathName == null)
                throw new ArgumentException("parameter cannot be null or empty", "ftpDirectoryPathName");

            // testa 15 vezes
            int attemptsMax = 15;

            // The 15 attempts cover both walking up and walking back down. If they run out, an
            // ArgumentException is thrown.
            while (attemptsMax > 0)
            {
                // Decrementando a quantidade de tentativas
                attemptsMax--;

                // Obtendo camainho absolutocom base no paramatro
                ftpDirectoryPathName = GetAbsoluteDirectory(ftpDirectoryPathName);

                // Se o caminho do parâmetro for igual ao caminho do servidor
                // problema !!!
                if ( ServerUri == ftpDirectoryPathName )
                {
                    // Reaching the server root means no ancestor could be listed or created.
                    throw new ArgumentException(
                        "O servidor remoto retornou um erro: (550) Arquivo não disponível (isto é, arquivo não encontrado, sem acesso)."
                    );
                }

                bool directoryExist = false;

                // Tenta obter o conteúdo do diretório remoto
                // se sucesso, o diretório existe
                try
                {
                    request = CreateFtpWebRequest(WebRequestMethods.Ftp.ListDirectory, ftpDirectoryPathName);
                    using ( WebResponse response = request.GetResponse())
                    {
                        directoryExist = true;
                    }
                }
                catch { }

                if (directoryExist)
                {
                    if (parents.Count == 0)
                        return;

                    // O diretório pai existe, mas o subdiretório não pôde ser criado
                    throw new ArgumentException("Não foi possível criar o diretório " + (ftpDirectoryPathName + parents[parents.Count - 1]).ToQuoted());
                }

                // Caso o diretório não exista
                if (!directoryExist)
                {
                    // Cria o diretório se possível
                    request = CreateFtpWebRequest(WebRequestMethods.Ftp.MakeDirectory, ftpDirectoryPathName);
                    try
                    {
                        using (WebResponse response = request.GetResponse())
                        {
                            // Verifica se os paths somados foram todos criados,
                            if (parents.Count > 0)
                            {
                                // Sendo verdardeiro a busca acabou, último path a ser criado
                                ftpDirectoryPathName += parents[parents.Count - 1] + "/";

                                // Remove o path criado
                                parents.RemoveAt(parents.Count - 1);

                                continue;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    catch { }

                    string[] dirs = ftpDirectoryPathName.Split('/');

                    // Se não existe arquivo no final,
                    // último diretório: /png/0/pn/13/, para máscara: ^(\/[^/]+)+\/$ 
                    // Diretório a ser criado: 13

                    if (dirs[dirs.Length - 2].IsNotNullOrEmpty())
                    {
                        // Adicionando para o paths mais tarde incrementar com absolut path
                        parents.Add(dirs[dirs.Length - 2]);

                        // Limpando diretório da busca
                        dirs[dirs.Length - 2] = "";

                        int countDir = dirs.Length - 2;

                        // Truncando o ultimo index diretório para inexistente (mkdir direcory)
                        dirs = dirs.Copy(0, countDir);
                    }

                    // Remontamento do caminho absoluto
                    ftpDirectoryPathName = dirs.Join("/");

                    // Insere o separado de diretório no caminho absoluto
                    if (!ftpDirectoryPathName.EndsWith("/"))
                    {
                        ftpDirectoryPathName += "/";
                    }
                }
            }

            throw new ArgumentException("Não foi possível criar o diretório " + ftpDirectoryPathName.ToQuoted());
        }

        /// <summary>
        /// Tenta remover um arquivo do servidor FTP.
        /// </summary>
        /// <param name="ftpFilePathName">Caminho de um arquivo no servidor FTP.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        public bool TryDeleteFile(string ftpFilePathName)
        {
            try
            {
                DeleteFile(ftpFilePathName);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Remove um arquivo do servidor FTP.
        /// </summary>
        /// <param name="ftpFilePathName">Caminho de um arquivo no servidor FTP.</param>
        /// <exception cref="System.ArgumentNullException"/>
        [DraberixTestMethod]
        public void DeleteFile(string ftpFilePathName)
        {
            if ( String.IsNullOrEmpty(ftpFilePathName) )
                throw new ArgumentException("parameter cannot be null or empty.", "ftpFilePathName");

            string path = GetAbsoluteDirectory( ftpFilePathName );
            string file = Path.GetFileName( ftpFilePathName );

            // The path is rebuilt from its normalized directory plus the original file name.
            ftpFilePathName = path + file;

            request = CreateFtpWebRequest(WebRequestMethods.Ftp.DeleteFile, ftpFilePathName);

            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(stream))
            {
            }
        }

        /// <summary>
        /// Tenta remover um diretório do servidor FTP.
        /// </summary>
        /// <param name="ftpDirectoryPathName">Caminho de um diretório no servidor FTP.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        public bool TryRemoveDirectory(string ftpDirectoryPathName)
        {
            try
            {
                RemoveDirectory(ftpDirectoryPathName);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Tenta remover um diretório do servidor FTP.
        /// </summary>
        /// <param name="ftpDirectoryPathName">Caminho de um diretório no servidor FTP.</param>
        /// <param name="deleteContent">Indica se os arquivos existentes no diretório de destino devem ser apagados.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        public bool TryRemoveDirectory(string ftpDirectoryPathName, bool deleteContent)
        {
            try
            {
                RemoveDirectory(ftpDirectoryPathName, deleteContent);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Remove um diretório do servidor FTP.
        /// </summary>
        /// <param name="ftpDirectoryPathName">Caminho de um diretório no servidor FTP.</param>
        /// <exception cref="System.ArgumentNullException"/>
        [DraberixTestMethod]
        public void RemoveDirectory(string ftpDirectoryPathName)
        {
            RemoveDirectory(ftpDirectoryPathName, _ioSettings.DELETE_RECURSIVE_TO_DELETE);
        }

        /// <summary>
        /// Remove um diretório do servidor FTP.
        /// </summary>
        /// <param name="ftpDirectoryPathName">Caminho de um diretório no servidor FTP.</param>
        /// <param name="recursive">Indica se sub-diretórios e arquivos existentes no diretório de destino devem ser apagados.</param>
        /// <exception cref="System.ArgumentNullException"/>
        [DraberixTestMethod]
        public void RemoveDirectory(string ftpDirectoryPathName, bool recursive)
        {
            if ( String.IsNullOrEmpty(ftpDirectoryPathName) )
                throw new ArgumentException("parameter cannot be null or empty.", "ftpDirectoryPathName");

            ftpDirectoryPathName = GetAbsoluteDirectory( ftpDirectoryPathName.EndsWith("/") || ftpDirectoryPathName.EndsWith(@"\") ? ftpDirectoryPathName : ftpDirectoryPathName + "/" );

            if (recursive)
            {
                // Files are deleted first, then subdirectories are removed recursively, because
                // the directory itself can only be removed once it is empty.
                List<FtpDirectoryDetail> all = ListDirectoryDetails(ftpDirectoryPathName);
                List<FtpDirectoryDetail> files = all.FindAll(c => c.DirMemberType == "<FILE>");
                List<FtpDirectoryDetail> dirs = all.FindAll(c => c.DirMemberType == "<DIR>");

                files.ForEach(c => DeleteFile(c.FullPathOrFilename));
                dirs.ForEach(c => RemoveDirectory(c.FullPathOrFilename, recursive));
            }

            request = CreateFtpWebRequest(
                                WebRequestMethods.Ftp.RemoveDirectory,
                                ftpDirectoryPathName);

            using (FtpWebResponse response =
                (FtpWebResponse)request.GetResponse())
            {
            }
        }

        /// <summary>
        /// Tenta renomear um diretório do servidor FTP.
        /// </summary>
        /// <param name="ftpDirectoryPathName">Caminho de um diretório no servidor FTP.</param>
        /// <param name="newName">Novo nome a ser atribuído.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"/>
        public bool TryRenameDirectory(string ftpDirectoryPathName, string newName)
        {
            try
            {
                RenameDirectory(ftpDirectoryPathName, newName);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Renomeia um diretório do servidor FTP.
        /// </summary>
        /// <param name="ftpDirectoryPathName">Caminho de um diretório no servidor FTP.</param>
        /// <param name="newName">Novo nome a ser atribuído.</param>
        /// <exception cref="System.ArgumentNullException"/>
        [DraberixTestMethod]
        public void RenameDirectory(string ftpDirectoryPathName, string newName)
        {
            if (String.IsNullOrEmpty(ftpDirectoryPathName))
                throw new ArgumentException("parameter cannot be null or empty.", "ftpDirectoryPathName");

            ftpDirectoryPathName = GetAbsoluteDirectory( ftpDirectoryPathName.EndsWith("/") || ftpDirectoryPathName.EndsWith(@"\") ? ftpDirectoryPathName : ftpDirectoryPathName + "/" );

            // The trailing separator is stripped so the rename targets the directory name itself.
            // newName is passed as given.
            if ( ftpDirectoryPathName.EndsWith("/") )
            {
                ftpDirectoryPathName = ftpDirectoryPathName.Substring(0, ftpDirectoryPathName.Length - 1);
            }

            request = CreateFtpWebRequest(WebRequestMethods.Ftp.Rename, ftpDirectoryPathName);
            request.RenameTo = newName;
            using ( (FtpWebResponse)request.GetResponse()) {};
        }
    }
}
