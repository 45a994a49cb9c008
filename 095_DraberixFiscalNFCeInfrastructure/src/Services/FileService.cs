using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Application.Services;
using Draberix.Fiscal.Core.Files;

namespace Draberix.Fiscal.NFCe.Infrastructure.Services
{
    public class FileService : IFiscalFileService
    {
        /// <summary>
        /// Salvar Arquivo Tipo XML
        /// </summary>
        /// <param name="path">Endereço do Arquivo</param>
        /// <param name="xmlType">1-Envio,2-Retorno,3-Erro,4-OffLine,5-Envio Cancelamento,6-Retorno Cancelamento,7-Erro Cancelamento</param>
        /// <param name="accessKey">Chave de Acesso</param>
        /// <param name="posNumber">Numero do caixa</param>
        /// <param name="nfceReceiptNumber">Número do Recebimento</param>
        public Task<string> SaveXml(FiscalNfceReturn fiscalNfceReturn, string path, int xmlType, string accessKey, string posNumber, long nfceReceiptNumber, bool isAndroidPlatform)
        {
            string fileName = "";
            string xmlRequest = "";

            // Characters 2-3 and 4-5 of the access key become the year and month folders, under a
            // PDV folder named after the trimmed till number. The key must be at least 6
            // characters long or Substring throws. Each separator is a literal backslash, so the
            // layout assumes Windows paths.
            path = path + @"\" + accessKey.Substring(2, 2) + @"\" + accessKey.Substring(4, 2) + @"\PDV" + posNumber.Trim() + @"\";

            // The numbers 1 to 7 pick the subfolder, the file name and the body to write. Any
            // other value leaves the file name and body empty.
            switch (xmlType)
            {
                case 1:
                    path += @"Envio\";
                    fileName = "NFe" + accessKey + "nfce.xml";
                    xmlRequest = fiscalNfceReturn.xmlEnvio;
                    break;
                case 2:
                    path += @"Retorno\";
                    fileName = accessKey + "prorec.xml";
                    break;
                case 3:
                    path += @"Erro\";
                    // Error files are named by receipt number rather than access key, so an error
                    // on the same receipt replaces the earlier file.
                    fileName = "NFe" + nfceReceiptNumber.ToString() + "nfce.xml";
                    xmlRequest = fiscalNfceReturn.xmlErro;
                    break;
                case 4:
                    path += @"OffLine\";
                    fileName = "NFe" + accessKey + "nfce.xml";
                    xmlRequest = fiscalNfceReturn.xmlEnvio;
                    break;
                case 5:
                    path += @"Envio\";
                    fileName = accessKey + "pedcan.xml";
                    xmlRequest = fiscalNfceReturn.xmlEnvio;
                    break;
                case 6:
                    path += @"Retorno\";
                    fileName = accessKey + "pedcan.xml";
                    break;
                case 7:
                    path += @"Erro\";
                    fileName = accessKey + "pedcan.xml";
                    xmlRequest = fiscalNfceReturn.xmlErro;
                    break;
            }

            var message = "";

            // Types 2 and 6 only build the combined XML and return it; they write no file here.
            // The other types write the request or error body, except on Android, where they write
            // nothing and the method returns an empty string.
            switch(xmlType)
            {
                case 2:
                    message = this.SaveXml(fiscalNfceReturn, fileName, path, false).Result;
                    break;
                case 6:
                    message = this.SaveXml(fiscalNfceReturn, fileName, path, true).Result;
                    break;
                default:
                    if(!isAndroidPlatform)
                        this.Write(path + fileName, new Collection<string> { xmlRequest }, false, Encoding.Default, true, true);
                    break;
            }

            return Task.FromResult(message);
        }

        public Task<string> SaveXml(FiscalNfceReturn fiscalNfceReturn, string fileName, string path, bool cancelFile)
        {
            // This folder is created first so that the one-time backup move below has a
            // destination.
            var folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var filePath = Path.Combine(folderPath, "DRABERIX_FILES");

            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            // filePath has no trailing separator, so this checks for a file named
            // DRABERIX_FILESBkpOK.txt beside the folder, not inside it. GetDirectory creates that
            // same name, so the two checks agree.
            if (!File.Exists(filePath + "BkpOK.txt"))
            {
                GetEspecificDirectory();
            }

            var xmlEnvio = fiscalNfceReturn.xmlEnvio;
            var xmlRetorno = fiscalNfceReturn.xmlRetorno;
            int tagIndex;
            int friend;

            string xmlResponse;

            // The combined document is the request body followed by the response body, each cut
            // out by searching for its opening tag.
            if(cancelFile)
            {
                tagIndex = xmlRetorno.IndexOf("<retEvento", StringComparison.Ordinal);
                friend = xmlEnvio.IndexOf("<evento", StringComparison.Ordinal);
                // The cut keeps everything from <evento up to the end minus 12 characters of the
                // request, and from <retEvento up to the end minus 15 characters of the response.
                // This assumes a fixed-length closing tail on each. If a tag is missing, IndexOf
                // returns -1 and Substring throws.
                xmlResponse = "<procEventoNFe versao=\"1.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">"
                    + xmlEnvio.Substring(friend, xmlEnvio.Length - friend - 12)
                    + xmlRetorno.Substring(tagIndex, xmlRetorno.Length - tagIndex - 15) + "</procEventoNFe>";
            }
            else
            {
                tagIndex = xmlRetorno.IndexOf("<protNFe", StringComparison.Ordinal);
                friend = xmlEnvio.IndexOf("<NFe xmlns=", StringComparison.Ordinal);
                // The same cut for a sale: from <NFe xmlns= dropping the last 10 characters, and
                // from <protNFe dropping the last 13. If either string is null, this throws before
                // any search.
                xmlResponse = "<nfeProc versao=\"1.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">"
                    + xmlEnvio.Substring(friend, xmlEnvio.Length - friend - 10)
                    + xmlRetorno.Substring(tagIndex, xmlRetorno.Length - tagIndex - 13) + "</nfeProc>";
            }
            try
            {
            }
            catch
            {
            }

            return Task.FromResult(xmlResponse);
        }

        /// <summary>
        /// This looks under LocalApplicationData\Apps\2.0 and searches the first subfolder whose
        /// name does not end in "Data". The loop stops after that one subfolder, even if the search
        /// finds nothing there.
        /// </summary>
        public void GetEspecificDirectory()
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Apps\2.0";
            // Collapses a doubled backslash in case the base folder already ends with one.
            folderPath = folderPath.Replace(@"\\", @"\");

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            var directories = Directory.GetDirectories(folderPath);

            foreach(var directory in directories)
            {
                // The folder name must be at least 4 characters long, or Substring throws.
                string z = directory.Substring(directory.Length - 4, 4);
                if (z != "Data")
                {
                    GetDirectory(directory);
                    break;
                }
            }
        }

        /// <summary>
        /// This walks the tree depth-first. Each folder whose path contains "draberix..tion_" has
        /// its NFCe and sales subfolders copied into DRABERIX_FILES. Other folders are searched
        /// recursively.
        /// </summary>
        public void GetDirectory(string directory)
        {
            List<string> directoryContent = Directory.GetDirectories(directory).ToList();
            var String = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var filePath = Path.Combine(String, "DRABERIX_FILES");
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            // This counter is local to each call, so the stop after two matches applies only to
            // sibling folders at one level, not to the whole walk.
            var validateCopyBkp = 0;
            foreach (var d in directoryContent)
            {
                if (d.Contains("draberix..tion_"))
                {
                    validateCopyBkp++;
                    if (!Directory.Exists(filePath))
                        Directory.CreateDirectory(filePath);

                    if (!File.Exists(filePath + "BkpOK.txt"))
                    {
                        // This creates the marker that stops SaveXml from repeating the move. The
                        // stream returned is never disposed, so the file stays open until it is
                        // finalized.
                        FileStream file = File.Create(filePath + "BkpOK.txt");
                        Directory.CreateDirectory(filePath + @"\NFCe");
                        if (!Directory.Exists(filePath + @"\sales"))
                            Directory.CreateDirectory(filePath + @"\sales");
                    }

                    // The copy runs on every match, even after the marker exists. Whether existing
                    // files are overwritten depends on CopyFilesAndDirectories.
                    Draberix.Fiscal.Core.Files.Files.CopyFilesAndDirectories(d + @"\NFCe", filePath + @"\NFCe");
                    Draberix.Fiscal.Core.Files.Files.CopyFilesAndDirectories(d + @"\sales", filePath + @"\sales");

                    if (validateCopyBkp == 2)
                        break;
                }
                else
                {
                    GetDirectory(d);
                }
            }
        }

        /// <summary>
        /// Realiza a criação de um arquivo de texto e escreve no mesmo
        /// </summary>
        /// <param name="fileName">Nome do arquivo a ser gerado. Pode incluir o caminho completo ou relativo.</param>
        /// <param name="lines">Lista de Linhas a ser escrita no arquivo</param>
        /// <param name="append">Determina de deve ser concatenado no texto do arquivo, ou substituido.</param>
        /// <param name="encoding">Codificação</param>
        /// <param name="createDestDirectoryPath">Determina se deve ser criado o diretório de destino dinamicamente</param>
        /// <param name="overwrite">Determina se deve ser sobreescrever o texto caso o arquivo já exista. Caso false e o arquivo exista, lançará uma exceção</param>
        public Task<int> Write(string fileName, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite)
        {

            // A null or empty list of lines is not an error; it writes nothing and returns 0.
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName", "cannot be null or empty.");

            var lineCount = 0;
            if (lines != null)
            {
                //Devido a outros métodos aceitarem caminhos relativos, deve ser obtido o caminho completo
                var destFileName = GetAbsoluteFilePath(fileName).Result;

                //Recupera o diretório completo do arquivo
                var destDirectoryPath = GetDirectoryPath(destFileName).Result;

                //Diretório de destino
                var destDirectory = new DirectoryInfo(destDirectoryPath);

                //Cria o diretório caso não exista
                if (!destDirectory.Exists)
                {
                    // If createDestDirectoryPath is false and the folder is missing, the check
                    // below throws.
                    if (createDestDirectoryPath)
                    {
                        destDirectory = Directory.CreateDirectory(destDirectoryPath);
                    }
                }

                if (!destDirectory.Exists)
                {

                    throw new DirectoryNotFoundException("Não é possível criar/encontrar o diretório de destino.");
                }

                FileMode fileMode = FileMode.Create;
                if (append)
                {
                    fileMode = FileMode.Append;
                }

                if (File.Exists(destFileName))
                {
                    // An existing file is rejected only when neither overwrite nor append is set.
                    if (!overwrite && !append)
                        throw new ArgumentException("Arquivo já existe e não pode ser sobrescrito.", "overwrite");
                }

                // The file is deleted before being opened with Create, so the new content fully
                // replaces the old.
                if (fileMode == FileMode.Create && File.Exists(destFileName))
                {
                    //Devido a outros métodos aceitarem caminhos relativos, deve ser obtido o caminho completo
                    var LongDestFileName = GetAbsoluteFilePath(destFileName).Result;

                    var LongDestFile = new FileInfo(LongDestFileName);
                    LongDestFile.Delete();
                }

                // FileShare.Write lets other writers open the file at the same time, so concurrent
                // appends can interleave.
                using (FileStream stream = File.Open(destFileName, fileMode, FileAccess.Write, FileShare.Write))
                using (StreamWriter sw = new StreamWriter(stream, Encoding.UTF8))
                {
                    lineCount = 0;
                    // Materialized once so the count is known. A newline goes between lines but
                    // not after the last one, so appending two single-line calls joins their text
                    // on the same line.
                    var arrayLines = (lines as string[]) ?? lines.ToArray();
                    foreach (var line in arrayLines)
                    {
                        sw.Write(line);
                        if (lineCount + 1 < arrayLines.Length)
                            sw.Write(sw.NewLine);
                        lineCount++;
                    }
                }
            }
            return Task.FromResult(lineCount);
        }

        public Task<string> SaveXml(FiscalNfceReturn fiscalNfceReturn, string posNumber, bool isAndroidPlatform, bool contingencia = false)
        {
            string sxml = "";
            // A request containing "envEvento" is treated as a cancellation event. This decides
            // types 5, 6 and 7 instead of 1, 2 and 3.
            var validateCancelSale = fiscalNfceReturn.xmlEnvio?.Contains("envEvento") ?? false;

            if (!string.IsNullOrEmpty(fiscalNfceReturn.xmlEnvio))
            {
                if (contingencia)
                {
                    // Contingency mode always uses type 4, even for cancellation requests.
                    sxml = this.SaveXml(fiscalNfceReturn, @"\NFCe\", 4, fiscalNfceReturn.ChaveAcesso, posNumber, 0, isAndroidPlatform).Result;
                }
                else
                {
                    if (validateCancelSale)
                        sxml = this.SaveXml(fiscalNfceReturn, @"\NFCe\", 5, fiscalNfceReturn.ChaveAcesso,
                            posNumber, 0, isAndroidPlatform).Result;
                    else
                        sxml = this.SaveXml(fiscalNfceReturn, @"\NFCe\", 1, fiscalNfceReturn.ChaveAcesso,
                            posNumber, 0, isAndroidPlatform).Result;
                }
            }

            // Each present body is saved in turn, and sxml keeps the last result. Only the
            // response step (types 2 and 6) returns the combined XML; a later error step resets it
            // to an empty string.
            if (!string.IsNullOrEmpty(fiscalNfceReturn.xmlRetorno))
            {
                sxml = validateCancelSale
                    ? this.SaveXml(fiscalNfceReturn, @"\NFCe\", 6, fiscalNfceReturn.ChaveAcesso, posNumber, 0,
                        isAndroidPlatform).Result
                    : this.SaveXml(fiscalNfceReturn, @"\NFCe\", 2, fiscalNfceReturn.ChaveAcesso, posNumber, 0, isAndroidPlatform).Result;
            }

            if (!string.IsNullOrEmpty(fiscalNfceReturn.xmlErro))
            {
                sxml = validateCancelSale
                    ? this.SaveXml(fiscalNfceReturn, @"\NFCe\", 7, fiscalNfceReturn.ChaveAcesso, posNumber,
                        Convert.ToInt64(fiscalNfceReturn.ChaveAcesso.Substring(25, 9)), isAndroidPlatform).Result
                    : this.SaveXml(fiscalNfceReturn, @"\NFCe\", 3, fiscalNfceReturn.ChaveAcesso, posNumber,
                        Convert.ToInt64(fiscalNfceReturn.ChaveAcesso.Substring(25, 9)), isAndroidPlatform).Result;
            }

            return Task.FromResult(sxml);
        }

        #region Files Utils

        /// <summary>
        /// Retorna o caminho absoluto de um determinado arquivo.
        /// No caso de caminhos relativos, o mesmo será transformado em um caminho absoluto.
        /// </summary>
        /// <param name="path">Caminho relativo/absoluto do arquivo</param>
        public Task<string> GetAbsoluteFilePath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return Task.FromResult(path);
            path = path.Trim();
            //No caso de indicação de arquivo, o caminho padrão é o diretório atual
            if (path.IndexOf(@"\", StringComparison.Ordinal) == -1)
            {
                // A path with a backslash but no root, such as "a\b.txt", is also prefixed with
                // the current directory by the next check.
                string pathRoot = Directory.GetCurrentDirectory() + @"\";
                path = pathRoot + path;
            }

            //Verifica se é um caminho relativo
            if (!Path.IsPathRooted(path))
            {
                //Recupera o diretório atual e concatena ao relativo
                string pathRoot = Directory.GetCurrentDirectory() + @"\";
                path = pathRoot + path;
            }
            return Task.FromResult(path);
        }

        /// <summary>
        /// Retorna o diretório de um caminho absoluto
        /// </summary>
        /// <param name="path">Caminho absoluto/relativo do arquivo</param>
        public Task<string> GetDirectoryPath(string path)
        {
            //Caso seja vazio, o diretório atual será retornado
            if (string.IsNullOrEmpty(path))
                return Task.FromResult(Directory.GetCurrentDirectory() + @"\");

            // A root-only path gives null here, so it falls back to the current directory.
            string result = Path.GetDirectoryName(path);

            if (!string.IsNullOrEmpty(result))
            {
                //Concatena com uma barra invertida caso o último caractere seja diferente
                if (result[result.Length - 1] != '\\')
                {
                    result += @"\";
                }
            }
            else
            {
                //Dados que vierem sem diretório, serão considerados como diretório atual
                result = Directory.GetCurrentDirectory() + @"\";
            }

            return Task.FromResult(result);
        }

        /// <summary>
        /// Escreve uma linha em um arquivo texto
        /// </summary>
        /// <param name="fileName">Caminho relativo/Absoluto do arquivo</param>
        /// <param name="line">Linha a ser escrita</param>
        public Task<int> Write(string fileName, string line)
        {
            // This always appends and creates the folder if missing. The line becomes a single
            // entry, so no newline is added after it.
            return this.Write(fileName, new Collection<string> { line }, true, Encoding.Default, true, true);
        }

        /// <summary>
        /// Recupera o diretório atual do sistema
        /// </summary>
        public Task<string> GetCurrentDirectory()
        {
            return Task.FromResult(Directory.GetCurrentDirectory());
        }

        /// <summary>
        /// Define o diretório atual do sistema
        /// </summary>
        public void SetCurrentDirectory(string path)
        {
            Directory.SetCurrentDirectory(path);
        }

        #endregion
    }
}
