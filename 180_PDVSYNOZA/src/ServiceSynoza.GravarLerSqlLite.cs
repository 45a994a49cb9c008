/*
 * Saves PDV records into the Akavache user-account cache, and later reads cached sale
 * ("arquivo100") and cash-opening ("arquivo101") records back to store them through the class's
 * own save methods. The write helper inserts and flushes. Its wrapper reports success as a bool
 * instead of throwing. Each reader selects keys by substring, loads each record and deletes its
 * cache entry only when the save succeeds. Any record that fails stays cached for a later pass.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using FirebirdSql.Data.FirebirdClient;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Handling;
using Draberix.Solus.GF;
using Draberix.Solus.GT;
using PDV.BL;
using PDV.BL.Classes;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        #region Private Methods
        private async Task GravarArquivoSqlLiteAsync<T>(string nomeRegistro, T arquivo) where T : ArquivoPdv, new()
        {
          
            try 
            {
                // Flushing right after the insert makes the entry persist before the task
                // completes.
                await BlobCache.UserAccount.InsertObject(nomeRegistro, arquivo);
                await BlobCache.UserAccount.Flush();
            }
            catch (Exception e)
            {
                var msg = $"Exceção ao gravar no sqllite o arquivo {nomeRegistro}.";
                TrataExcecao(e, msg, true);
                throw e;
            }
        }

        private async Task<bool> GravarArquivoSqlLite<T>(string nomeRegistro, T arquivo)
            where T : ArquivoPdv, new()
        {
            var result = true;
           
            await GravarArquivoSqlLiteAsync<T>(nomeRegistro, arquivo)
            .ContinueWith(t =>
            {
                // The ContinueWith task completes normally even when the write faults, so awaiting
                // it never throws here; a fault only makes the result false, after TrataExcecao
                // has already reported it.
                result = t.Exception == null;
            });

            return result;
        }
        #endregion        

        public async Task LerEnviarSAT_Venda(IBlobCache userBlobCache)
        {
            // All five tax objects share the connection opened here.
            dbcon = Conexao();
            bsPisCofins = new BsPisCofins(_handler, dbcon);
            bsIpi = new BsIpi(_handler, dbcon);
            bsIss = new BsIss(_handler, dbcon);
            bsCfop = new BsCfop(_handler, dbcon);
            bsIcms = new BsIcms(_handler, dbcon);

            try
            {
                var lstKeys = await userBlobCache.GetAllKeys().FirstOrDefaultAsync();

                // This is a substring match, so every key containing "arquivo100" anywhere is
                // selected.
                var lstKeysTipo = lstKeys.FindAll(p => p.Contains("arquivo100"));

                var cont = 0;

                foreach (var nomeRegistro in lstKeysTipo)
                {
                    // Cleared per record so the progress line shows no message left over from the
                    // previous record.
                    _msgInf = "";
                    _msgExcecao = "";

                    var arquivo100 = await userBlobCache.GetObject<Arquivo100>(nomeRegistro);

                    bool retorno;

                    long tempoEnvio;

                    if (GravaPdvVendaCf(arquivo100, out retorno, out tempoEnvio))
                    {
                        // Only a successfully saved record is removed; a failed one stays in the
                        // cache and is retried on the next pass.
                        await userBlobCache.Invalidate(nomeRegistro);
                        await userBlobCache.Flush();
                    }

                    // This check runs after the save, so a stop request ends the loop before the
                    // record is counted or shown.
                    if (!StaticVariables.ServicoExecutando) break;

                    cont++;

                    MostrarEtapa("Venda", $"{nomeRegistro}\t{this._msgInf}", _msgExcecao);

                    // cont grows after each record, so the loop ends once 201 records are handled:
                    // the test first passes when cont reaches 201.
                    if (cont > 200) break;
                }
            }
            catch (Exception e)
            {
                // Any exception ends the whole pass; records not yet reached stay cached.
                GravaLog(e?.ToString());
            }
        }

        public async Task LerArquivo101(IBlobCache userBlobCache)
        {
            dbcon = Conexao();

            try
            {
                var lstKeys = await userBlobCache.GetAllKeys().FirstOrDefaultAsync();

                var lstKeysTipo = lstKeys.FindAll(p => p.Contains("arquivo101"));

                foreach (var nomeRegistro in lstKeysTipo)
                {
                    _msgInf = "";
                    _msgExcecao = "";

                    var arquivo101 = await userBlobCache.GetObject<Arquivo101>(nomeRegistro);

                    // The record is removed only on success, as with sales, but this loop has no
                    // stop check or count limit.
                    if (Grava_Pdv_Abertura_Caixa(arquivo101, out var result))
                    {
                        await userBlobCache.Invalidate(nomeRegistro);
                        await userBlobCache.Flush();
                    }

                    MostrarEtapa(NOME_TIPO_ARQ101, $"{nomeRegistro}\t{_msgInf}", _msgExcecao);
                }
            }
            catch (Exception e)
            {
                GravaLog(e?.ToString());
            }
        }
    }
}
