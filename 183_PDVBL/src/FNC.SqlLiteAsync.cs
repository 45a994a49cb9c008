/*
 * Asks an operator to authorise a discount above the allowed limit, and stores and reads objects
 * in Akavache's per-user blob cache. The cache methods share the static UserBlobCache, and each
 * assigns BlobCache.UserAccount to it if it is still null, so any of them may be called first.
 * GravarArquivoSqlLiteAsync writes each record under a unique generated key, and
 * RetornaQtdeArquivosPendentes counts keys by table name. GravarObjetoSqlLiteAsync uses the table
 * name itself as the key, and LerObjetoSqlLiteAsync reads the first key containing it.
 */
using Akavache;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.SAT;
using Draberix.Automacao.TEF;
using Draberix.Framework.Handling;
using Draberix.Framework.Windows.Management;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using Draberix.Solus.GT;
using PDV.BL.Classes;
using PDV.DL.Tabelas;
using Prilalin.IntegracaoXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using static PDV.BL.bsPdv;

namespace PDV.BL
{
    public partial class FNC
    {
        /// <summary>
        /// Warns on the reduced keyboard display when it is in use and on screen, then returns true
        /// only if the permission screen grants discount release. The permitted amount shown is
        /// VlrSemDesc * PerDescMax / 100: for example, 200 with a 5% limit gives 10, formatted to
        /// SYS_NUM_DEC_VLR decimals.
        /// </summary>
        private static bool DescontoMax(string Mensagem, decimal ValorDescPerc, decimal PerDescMax, int qtdecasasDecimais, decimal VlrDescCalc, decimal VlrSemDesc)
        {
            bool retorno = false;
            if (Pdv.UsaTecladoReduzido)
            {
                TECBLO.LimpaDisplay();
                TECBLO.ExibirTexto("DESCONTO ULTRAPASSA O PERMITIDO.", @"INFORME OPERADOR. PRESSIONE <ESC>");
            }
            ExibirTelaMsg(MSG_TITULO_PDV, new List<string>() { "Desconto ultrapassa o permitido.\nInforme operador e senha para liberação." });
            // A non-empty Mensagem is shown before the figures, separated by a blank line.
            if (string.IsNullOrEmpty(Mensagem))
            {
                if (ExibirTelaPermissaoOperador("Desconto acima do permitido", TipoAcessoOperador.permite_libera_desconto, true, " Desconto permitido = R$" + (VlrSemDesc * (PerDescMax / 100)).ToDecimalFormat(SYS_NUM_DEC_VLR) + ",  " + PerDescMax.ToDecimalFormat(qtdecasasDecimais) + " % \n Desconto aplicado = R$" + VlrDescCalc.ToDecimalFormat(SYS_NUM_DEC_VLR) + ",  " + ValorDescPerc.ToDecimalFormat(qtdecasasDecimais) + " %", false))
                    retorno = true;
            }
            else
            {
                if (ExibirTelaPermissaoOperador("Desconto acima do permitido", TipoAcessoOperador.permite_libera_desconto, true, Mensagem + "" + "\n \n Desconto permitido = R$" + (VlrSemDesc * (PerDescMax / 100)).ToDecimalFormat(SYS_NUM_DEC_VLR) + ",  " + PerDescMax.ToDecimalFormat(qtdecasasDecimais) + " % \n Desconto aplicado = R$" + VlrDescCalc.ToDecimalFormat(SYS_NUM_DEC_VLR) + ",  " + ValorDescPerc.ToDecimalFormat(qtdecasasDecimais) + " %", false))
                    retorno = true;
            }
            return retorno;
        }

        public enum TipoBuscaCli
        {
            Codigo,
            CPF,
            CNPJ,
            CARTAO
        }

        #region Metodos usados com Akavache

        private static readonly object _lock = new object();

        public static async Task<int> RetornaQtdeArquivosPendentes<T>(string tabela)
        {
            int retorno = 0;

            try
            {
                if (UserBlobCache == null)
                    UserBlobCache = BlobCache.UserAccount;

                var keys = await UserBlobCache.GetAllKeys().FirstOrDefaultAsync();

                // Contains is case-sensitive and matches anywhere in the key. Keys from
                // GravarArquivoSqlLiteAsync are lowercased, so a table name such as "Venda" counts
                // zero; pass it in lowercase. Errors go to TratarErro, and the count is then 0.
                retorno = keys
                    .Where(p => p.Contains(tabela))
                    .Count();
            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }

            return retorno;
        }

        private static Task EfetuaGravacaoArquivoEmSqlLiteAsyncFuture<T>(string tabela, T arquivo)
            where T : ArquivoPdv, new()
        {
            bool result = false;
            // The ContinueWith task completes whether the write succeeded or failed, so awaiting
            // the returned task does not rethrow a write error.
            Func<Task> gravacao = async () => await GravarArquivoSqlLiteAsync(tabela, arquivo).ContinueWith(t => result = (t.Exception == null));
            return gravacao();
        }

        public static async Task GravarArquivoSqlLiteAsync<T>(string tabela, T arquivo)
            where T : ArquivoPdv, new()
        {
            try
            {
                var arq = new T();

                if (UserBlobCache == null)
                    UserBlobCache = BlobCache.UserAccount;

                var datahora = DateTime.Now.ToString("ddMMyyyyHHmmss");
                // The key is lowercase "pdv", the PDV code, the table name, a 14-digit
                // ddMMyyyyHHmmss stamp and a GUID, joined by hyphens. The GUID keeps two writes in
                // the same second from overwriting each other.
                var nomearquivo = ("pdv" + bsPdv.ArqConfigPdv.CodigoPdv + "-" + tabela + "-" + datahora + "-" + Guid.NewGuid().ToString()).ToLower();
                arquivo.nomeArquivo = nomearquivo;

                await UserBlobCache.InsertObject(nomearquivo, arquivo).FirstOrDefaultAsync();
                await UserBlobCache.Flush().FirstOrDefaultAsync();
                arq = null;
                datahora = null;
                nomearquivo = null;
            }
            catch (Exception ex)
            {
                TratarErro(ex);
                // After logging, the exception is rethrown, so unlike the read methods a direct
                // caller sees the failure.
                throw ex;
            }
        }

        private static Task EfetuaGravacaoObjetoSqliteAsyncFuture<T>(string tabela, T arquivo)
            where T : new()
        {
            bool result = false;
            Func<Task> gravacao = async () => await GravarObjetoSqlLiteAsync(tabela, arquivo).ContinueWith(t => result = (t.Exception == null));
            return gravacao();
        }

        public static async Task<T> LerObjetoSqlLiteAsync<T>(string tabela)
            where T : new()
        {
            try
            {
                if (UserBlobCache == null)
                    UserBlobCache = BlobCache.UserAccount;

                var chaves = await UserBlobCache.GetAllKeys().FirstOrDefaultAsync();


                // This can also match keys written by GravarArquivoSqlLiteAsync. When no key
                // matches or the read fails, default(T) is returned.
                var nomearquivo = chaves.Where(p => p.Contains(tabela)).FirstOrDefault();

                if (!string.IsNullOrEmpty(nomearquivo))
                {
                    var arq = await UserBlobCache.GetObject<T>(nomearquivo);
                    return arq;
                }
                else
                    return default(T);
            }
            catch (Exception ex)
            {
                TratarErro(ex);
                return default(T);
            }
        }

        public static async Task GravarObjetoSqlLiteAsync<T>(string tabela, T objeto)
            where T : new()
        {
            try
            {
                var objt = new T();

                if (UserBlobCache == null)
                    UserBlobCache = BlobCache.UserAccount;

                // Because the table name is the key, each call replaces the object previously
                // stored under it.
                await UserBlobCache.InsertObject(tabela, objeto).FirstOrDefaultAsync();
                await UserBlobCache.Flush().FirstOrDefaultAsync();
                objt = default(T);
            }
            catch (Exception ex)
            {
                TratarErro(ex);
                throw ex;
            }
        }

        #endregion
    }
}
