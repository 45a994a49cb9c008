/*
 * Drives generation of the whole file. Eight block objects run Gerar in a fixed order (0, A, C, D,
 * F, M, 1, 9), then their texts are joined in that same order and written out through
 * ArquivoDigital. For each step, the code finds the step's item in the caller's list by its exact
 * description text, sets the item's image on the UI thread through AtualizarEtapaBloco, and calls
 * the progress callback. Any exception in a step stops the run and is rethrown. The constructor
 * sets the shared Globals.DBSOLUS, and OutInstaceForm must be set before GerarArquivoDigital.
 * Globals.somenteReport skips every Gerar and the file write, but the step images and progress
 * still advance.
 */
using Draberix.Log_Events;
using Draberix.Solus.EFD.PisCofins.BLL;
using Draberix.Solus.EFD.PisCofins.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.ExtensionMethods;
using Draberix.Database;
using Draberix.Solus.Entity.Contexts;
using System.Windows.Forms;
using Draberix.Forms;
using Draberix.Dialog;

namespace Draberix.Solus.EFD.PisCofins.Services
{
    public sealed class PisCofins : IEFD, IDisposable
    {
        /// <summary>
        /// Progress callback supplied by the caller and called with 1 per step. A run through all
        /// nine steps adds 9; a run that fails inside blocoC.Gerar adds 3.
        /// </summary>
        Action<int> IncrementaProgresso;
        //------------------------------------------------------------
        BLOCO_0BO bloco0 = new BLOCO_0BO();
        /// <summary>
        /// Replaced by Dispose at the start of every run, so each run works on fresh block objects.
        /// </summary>
        BLOCO_ABO blocoA = new BLOCO_ABO();
        BLOCO_CBO blocoC = new BLOCO_CBO();
        BLOCO_DBO blocoD = new BLOCO_DBO();
        BLOCO_FBO blocoF = new BLOCO_FBO();
        BLOCO_MBO blocoM = new BLOCO_MBO();
        BLOCO_1BO bloco1 = new BLOCO_1BO();
        BLOCO_9BO bloco9 = new BLOCO_9BO();
        /// <summary>
        /// Must be set before a run, because AtualizarEtapaBloco calls Invoke on it for every image
        /// change; it has to be a control whose handle has been created.
        /// </summary>
        public Control OutInstaceForm = null;
        /// <summary>
        /// The caller's step items, replaced on each run and looked up by their DescricaoItem text.
        /// </summary>
        List<ucItemList> listaUcItem = new List<ucItemList>();

        /// <summary>
        /// Stores the context in the static Globals.DBSOLUS, which all blocks share; creating
        /// another PisCofins replaces it for everyone. ConnectionParams needs at least five
        /// entries, since entries 3 and 4 are read.
        /// </summary>
        public PisCofins(DatabaseConnection dbconnection)
        {
            Globals.DBSOLUS = new DBSOLUSContext(dbconnection.BaseType,
                                                 dbconnection.ServerName,
                                                 dbconnection.Database,
                                                 dbconnection.ConnectionParams[3],
                                                 dbconnection.ConnectionParams[4]);
        }

        /// <summary>
        /// Runs the image change on the control's thread through Control.Invoke, which waits until
        /// the change is done; DoEvents then lets the form handle pending messages so the change
        /// appears during long steps. Images used: 4 when a step starts, 0 when it ends, 1 when it
        /// throws, and 2 when the file cannot be saved. A description that is not found gives index
        /// -1, and the list indexer throws.
        /// </summary>
        private void AtualizarEtapaBloco(int indexControle, int indexImage)
        {
            Action action = delegate()
            {
                listaUcItem[indexControle].ImageIndex = indexImage;
                Application.DoEvents();
            };
            OutInstaceForm.Invoke(action);
        }

        public void GerarArquivoDigital(List<ucItemList> list, Action<int> increment)
        {
            try
            {
                listaUcItem = list;
                IncrementaProgresso = increment;
                // Recreates every block object before any block runs; the new BLOCO_0BO also
                // clears BLOCO_0.CDCONTABILISTAS and BLOCO_0.EMPRESA in its constructor.
                Dispose();

                try
                {
                    // The list must hold an item with exactly this text.
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco 0");
                    AtualizarEtapaBloco(index, 4);
                    // In report-only mode the block is not generated, but its image and the
                    // progress still advance.
                    if (!Globals.somenteReport) { bloco0.Gerar(); }
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 0);
                }
                catch (Exception)
                {
                    // The index from the try block is out of scope here, so it is looked up again.
                    // Progress still advances, the image is set to 1, and the rethrow skips every
                    // later step.
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco 0");
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 1);
                    throw;
                }
                /*****************************************************************************************/
                try
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco A");
                    AtualizarEtapaBloco(index, 4);
                    if (!Globals.somenteReport) { blocoA.Gerar(); }
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 0);
                }
                catch (Exception)
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco A");
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 1);
                    throw;
                }
                /*****************************************************************************************/
                try
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco C");
                    AtualizarEtapaBloco(index, 4);
                    if (!Globals.somenteReport) { blocoC.Gerar(); }
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 0);
                }
                catch (Exception)
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco C");
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 1);
                    throw;
                }
                /*****************************************************************************************/
                try
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco D");
                    AtualizarEtapaBloco(index, 4);
                    if (!Globals.somenteReport) { blocoD.Gerar(); }
                    //REMOVEU QUERIES QUE CARREGAM MTAS LINHAS
                    Globals.DBSOLUSQueries.NFFATQuery = null;
                    Globals.DBSOLUSQueries.NFENTRADAITEMQuery = null;
                    Globals.DBSOLUSQueries.NFFATQuery = null;
                    Globals.DBSOLUSQueries.NFFATITEMQuery = null;
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 0);
                }
                catch (Exception)
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco D");
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 1);
                    throw;
                }
                /*****************************************************************************************/
                try
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco F");
                    AtualizarEtapaBloco(index, 4);
                    if (!Globals.somenteReport) { blocoF.Gerar(); }
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 0);
                }
                catch (Exception)
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco F");
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 1);
                    throw;
                }
                /*****************************************************************************************/
                /*****************************************************************************************/
                try
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco M");
                    AtualizarEtapaBloco(index, 4);
                    if (!Globals.somenteReport) { blocoM.Gerar(); }
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 0);
                }
                catch (Exception)
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco M");
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 1);
                    throw;
                }
                /*****************************************************************************************/
                try
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco 1");
                    AtualizarEtapaBloco(index, 4);
                    if (!Globals.somenteReport) { bloco1.Gerar(); }
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 0);
                }
                catch (Exception)
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco 1");
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 1);
                    throw;
                }
                /*****************************************************************************************/
                try
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco 9");
                    AtualizarEtapaBloco(index, 4);
                    if (!Globals.somenteReport) { bloco9.Gerar(); }
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 0);
                }
                catch (Exception)
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Escriturando Bloco 9");
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 1);
                    throw;
                }
                /*****************************************************************************************/
                try
                {
                    // This index is passed to SalvarArquivoDigital, which sets the item's closing
                    // image itself: 0 on success, or 2 when the save fails.
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Finalizando Escrituração");
                    AtualizarEtapaBloco(index, 4);
                    //Gerando a string do arquivo com base nos blocos gerados
                    string conteudo = string.Empty;
                    if (!Globals.somenteReport)
                    {
                        // Blocks are appended in file order. Block 0's text ends with a newline
                        // whenever it is not empty, so block A starts on its own line. In
                        // report-only mode conteudo stays empty.
                        conteudo += bloco0.ArquivoDigitalBloco;
                        conteudo += blocoA.ArquivoDigitalBloco;
                        conteudo += blocoC.ArquivoDigitalBloco;
                        conteudo += blocoD.ArquivoDigitalBloco;
                        conteudo += blocoF.ArquivoDigitalBloco;
                        conteudo += blocoM.ArquivoDigitalBloco;
                        conteudo += bloco1.ArquivoDigitalBloco;
                        conteudo += bloco9.ArquivoDigitalBloco;
                    }
                    SalvarArquivoDigital(index, conteudo);//Salvando o arquivo no caminho pré definido
                    IncrementaProgresso(1);
                }
                catch (Exception)
                {
                    int index = listaUcItem.FindIndex(uc => uc.DescricaoItem == "Gerando Arquivo TXT");
                    IncrementaProgresso(1);
                    AtualizarEtapaBloco(index, 1);
                    throw;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// In report-only mode the || stops before SalvarArquivo, so nothing is saved and the step
        /// counts as a success. A failed save does not throw; it sets image 2 and shows a warning,
        /// and the caller still advances the progress.
        /// </summary>
        public void SalvarArquivoDigital(int idx, string conteudo)
        {
            ArquivoDigital ad = new ArquivoDigital(null);
            if (Globals.somenteReport || ad.SalvarArquivo(conteudo))
            {
                AtualizarEtapaBloco(idx, 0);
                if (Globals.GerarRelatorios)
                {
                    // Reads the first 0000 record of block 0 for its CNPJ. In report-only mode
                    // bloco0.Gerar did not run in this pass, so the value depends on what
                    // BLOCO_0._R0000 already holds. If that list is empty, r0000 is null and
                    // reading r0000.CNPJ throws.
                    var r0000 = BLOCO_0._R0000.FirstOrDefault();
                    Relatorios relPisCofins = new Relatorios(r0000.CNPJ,
                                                             Globals.DtInicial,
                                                             Globals.DtFinal,
                                                             Globals.db);
                    // The message mentions the reports only when GerarRelatorio(false) returns
                    // true.
                    if (relPisCofins.GerarRelatorio(false))
                    {
                        Draberix.Dialog.Msg.Information("Arquivos de escrituração e relatórios gerados em:\r\n" + ad.DiretorioArquivo);
                    }
                    else
                    {
                        Draberix.Dialog.Msg.Information("Arquivo de escrituração gerado em:\r\n" + ad.DiretorioArquivo);
                    }
                }
                else
                {
                    Draberix.Dialog.Msg.Information("Arquivo de escrituração gerado em:\r\n" + ad.DiretorioArquivo);
                }
            }
            else
            {
                AtualizarEtapaBloco(idx, 2);
                Draberix.Dialog.Msg.Warning("Não foi possível gravar a escrituração no sistema de arquivos.\r\n" +
                                        "Consulte o log do evento gerado.");
            }
        }

        /// <summary>
        /// Only swaps in new block objects and releases nothing else; GerarArquivoDigital calls it
        /// at the start of each run.
        /// </summary>
        public void Dispose()
        {
            bloco0 = new BLOCO_0BO();
            blocoA = new BLOCO_ABO();
            blocoC = new BLOCO_CBO();
            blocoD = new BLOCO_DBO();
            blocoF = new BLOCO_FBO();
            blocoM = new BLOCO_MBO();
            bloco1 = new BLOCO_1BO();
            bloco9 = new BLOCO_9BO();
        }

    }


}
