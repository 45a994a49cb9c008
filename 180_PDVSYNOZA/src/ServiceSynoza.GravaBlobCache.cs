/*
 * Moves records queued in an Akavache blob cache into the database, with one method per record
 * kind. Each method sets the shared dbcon field from Conexao() and reads every cache key. It keeps
 * the keys that contain that kind's marker, loads each one as the matching Arquivo type and passes
 * it to a synchronous overload. The entry is invalidated and flushed only when that call returns
 * true, so a rejected record keeps its key for a later call. After each record, the shared _msgInf
 * and _msgExcecao fields are reported through MostrarEtapa.
 */
using Akavache;
using PDV.BL;
using PDV.BL.Classes;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {

        // Grava_Pdv_Sangria
        public async Task Grava_Pdv_Sangria(IBlobCache userBlobCache)
        {


            try
            {

                // Assigned before any record is read, replacing whatever connection the shared
                // field held from an earlier call.
                dbcon = Conexao();



                // GetAllKeys emits the whole key list as a single value, and FirstOrDefaultAsync
                // takes that one emission so it can be awaited.
                IEnumerable<string> userImages = await userBlobCache.GetAllKeys().FirstOrDefaultAsync();

                // Matching is a substring test anywhere in the key, so a key such as
                // "cx1_arquivo102_15" is selected.
                var f = userImages.FindAll(p => p.Contains("arquivo102"));
                foreach (var item in f)
                {
                    // Cleared for each record, so the message shown for this key carries nothing
                    // left over from the previous record.
                    _msgInf = "";
                    _msgExcecao = "";


                    var c = await userBlobCache.GetObject<Arquivo102>(item);
                    // The out value is discarded, and only the boolean result decides whether the
                    // cached record is removed.
                    if (Grava_Pdv_Sangria(c, out _))
                    {
                        // Removal follows only a successful write, and Flush persists it before
                        // the next record is handled.
                        await userBlobCache.Invalidate(item);
                        await userBlobCache.Flush();
                    }

                    // Runs whether or not the write succeeded, and reports the key, a tab, the
                    // collected message and any exception text.
                    MostrarEtapa(NOME_TIPO_ARQ102, item + "\t" + _msgInf, _msgExcecao);


                }

            }
            catch (Exception ex)
            {
                // An exception from reading the cache or writing a record ends the whole loop, so
                // the keys after the failing one wait for a later call.
                GravaLog(ex?.ToString());
            }
        }


        // Grava_Pdv_Suprimento
        public async Task Grava_Pdv_Suprimento(IBlobCache userBlobCache)
        {
            try
            {
                dbcon = Conexao();

                IEnumerable<string> userImages = await userBlobCache.GetAllKeys().FirstOrDefaultAsync();

                var f = userImages.FindAll(p => p.Contains("arquivo103"));
                foreach (var item in f)
                {
                    _msgInf = "";
                    _msgExcecao = "";
                    var c = await userBlobCache.GetObject<Arquivo103>(item);
                    // This overload has two out results, and both are discarded.
                    if (Grava_Pdv_Suprimento(c, out _, out _))
                    {
                        await userBlobCache.Invalidate(item);
                        await userBlobCache.Flush();
                    }


                    MostrarEtapa(NOME_TIPO_ARQ103, item + "\t" + _msgInf, _msgExcecao);


                }


            }
            catch (Exception ex)
            {
                GravaLog(ex?.ToString());
            }
        }


        public async Task Grava_Pdv_Fech_Caixa(IBlobCache userBlobCache)
        {
            try
            {
                dbcon = Conexao();
                // Within this file, only this method also calls CriarConexoaDbsolus, after dbcon
                // is set and before the keys are read.
                CriarConexoaDbsolus();
                IEnumerable<string> userImages = await userBlobCache.GetAllKeys().FirstOrDefaultAsync();

                var f = userImages.FindAll(p => p.Contains("arquivo104"));
                foreach (var item in f)
                {
                    _msgInf = "";
                    _msgExcecao = "";
                    var c = await userBlobCache.GetObject<Arquivo104>(item);
                    if (Grava_Pdv_Fech_Caixa(c, out _))
                    {
                        await userBlobCache.Invalidate(item);
                        await userBlobCache.Flush();
                    }

                   

                    MostrarEtapa(NOME_TIPO_ARQ104, item + "\t" + _msgInf, _msgExcecao);


                }

            }
            catch (Exception ex)
            {
                GravaLog(ex?.ToString());
            }
        }


        // Grava_Pdv_Rz
        public async Task Grava_Pdv_Rz(IBlobCache userBlobCache)
        {
            try
            {

                dbcon = Conexao();
                IEnumerable<string> userImages = await userBlobCache.GetAllKeys().FirstOrDefaultAsync();


                var f = userImages.FindAll(p => p.Contains("arquivo105"));
                foreach (var item in f)
                {
                    _msgInf = "";
                    _msgExcecao = "";
                    var c = await userBlobCache.GetObject<Arquivo105>(item);

                    if (Grava_Pdv_Rz(c, out _))
                    {
                        await userBlobCache.Invalidate(item);
                        await userBlobCache.Flush();
                    }

                    MostrarEtapa("Mapa Resumo", item + "\t" + _msgInf, _msgExcecao);


                }




            }
            catch (Exception ex)
            {
                GravaLog(ex?.ToString());
            }
        }


        // Grava_Pdv_Venda_Cnf
        public async Task Grava_Pdv_Venda_Cnf(IBlobCache userBlobCache)
        {
            try
            {
                dbcon = Conexao();
                IEnumerable<string> userImages = await userBlobCache.GetAllKeys().FirstOrDefaultAsync();

                var f = userImages.FindAll(p => p.Contains("arquivo106"));
                foreach (var item in f)
                {
                    _msgInf = "";
                    _msgExcecao = "";
                    var c = await userBlobCache.GetObject<Arquivo106>(item);
                    if (Grava_Pdv_Venda_Cnf(c, out _))
                    {
                        await userBlobCache.Invalidate(item);
                        await userBlobCache.Flush();
                    }

                    MostrarEtapa("Comprovante", item + "\t" + _msgInf, _msgExcecao);


                }



            }
            catch (Exception ex)
            {
                GravaLog(ex?.ToString());
            }
        }

        // Grava_Pdv_Venda_Cnf_It
        public async Task Grava_Pdv_Venda_Cnf_It(IBlobCache userBlobCache)
        {

            try
            {
                dbcon = Conexao();
                IEnumerable<string> userImages = await userBlobCache.GetAllKeys().FirstOrDefaultAsync();

                var f = userImages.FindAll(p => p.Contains("arquivo107"));
                foreach (var item in f)
                {
                    _msgInf = "";
                    _msgExcecao = "";
                    var c = await userBlobCache.GetObject<Arquivo107>(item);
                    // Arquivo107 records go to Grava_Pdv_Cancelamento, which takes no out
                    // argument, and its boolean alone decides removal.
                    if (Grava_Pdv_Cancelamento(c))
                    {
                        await userBlobCache.Invalidate(item);
                        await userBlobCache.Flush();
                    }


                    MostrarEtapa("Comprovante Item", item + "\t" + _msgInf, _msgExcecao);


                }

            }
            catch (Exception ex)
            {
                // As in the other methods, the failure is only logged, so the caller sees the task
                // complete normally.
                GravaLog(ex?.ToString());
            }
        }
    }
}
