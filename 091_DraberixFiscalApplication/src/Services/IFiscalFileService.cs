using Draberix.Fiscal.Application.Model;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace Draberix.Fiscal.Application.Services
{
    /// <summary>
    /// Interface de gerenciamento de arquivos fiscais
    /// </summary>
    public interface IFiscalFileService
    {
        /// <summary>
        /// Escreve uma linha em um arquivo pelo caminho
        /// </summary>
        Task<int> Write(string fileName, string line);

        /// <summary>
        /// Escreve várias linhas em um arquivo pelo caminho
        /// </summary>
        Task<int> Write(string fileName, IEnumerable<string> lines, bool append, Encoding encoding, bool createDestDirectoryPath, bool overwrite);

        /// <summary>
        /// Retorna o caminho absoluto do arquivo
        /// </summary>
        Task<string> GetAbsoluteFilePath(string path);

        /// <summary>
        /// Retorna o caminho completo do diretório
        /// </summary>
        Task<string> GetDirectoryPath(string path);

        /// <summary>
        /// Retorna o caminho do diretório corrente
        /// </summary>
        Task<string> GetCurrentDirectory();

        /// <summary>
        /// Configura o caminho do diretório corrente
        /// </summary>
        void SetCurrentDirectory(string path);

        /// <summary>
        /// Salva um xml fiscal 65 em pasta específica
        /// </summary>
        /// <param name="fiscalNfceReturn">FiscalNfceReturn</param>
        /// <param name="path">Caminho</param>
        /// <param name="xmlType">0 -> Envio, 1 -> Retorno, 2 -> Erro</param>
        /// <param name="accessKey">Chave de acesso</param>
        /// <param name="posNumber">Número do PDV</param>
        /// <param name="nfceReceiptNumber">Número do cupom</param>
        Task<string> SaveXml(FiscalNfceReturn fiscalNfceReturn, string path, int xmlType, string accessKey, string posNumber, long nfceReceiptNumber, bool isAndroidPlatform);

        /// <summary>
        /// Salva um xml fiscal de cancelamento 65 em pasta específica
        /// </summary>
        /// <param name="fiscalNfceReturn">FiscalNfceReturn</param>
        /// <param name="fileName">Nome do arquivo</param>
        /// <param name="path">Caminho do arquivo</param>
        /// <param name="cancelFile">Cancelar</param>
        Task<string> SaveXml(FiscalNfceReturn fiscalNfceReturn, string fileName, string path, bool cancelFile);

        /// <summary>
        /// Salva um xml fiscal 65 em pasta específica, apenas em contingencia
        /// </summary>
        /// <param name="fiscalNfceReturn">FiscalNfceReturn</param>
        /// <param name="posNumber">Número do PDV</param>
        /// <param name="contingencia">Contingência</param>
        Task<string> SaveXml(FiscalNfceReturn fiscalNfceReturn, string posNumber, bool isAndroidPlatform, bool contingencia = false);
    }
}
