/*
 * Static helpers that send data loads to the PDVs and report progress into a shared ListBox. Each
 * carga method builds an EnviaCargaPDV or an EnviaProdutoPDV over the Global.Db connections, runs
 * it and returns its result. cargaParametros, both cargaProdutos overloads and cargaDados turn any
 * exception into false. cargaProdutosSelecionados instead shows a product picker, validates the
 * checked products, lets the user review the invalid ones and then sends the script. Progress and
 * log callbacks write into listBoxProcessos and pump the message loop through processa, so
 * listBoxProcessos must be assigned before cargaDados or any log method runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Draberix.Dialog;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Serialization;
using Draberix.LogEvents;

using Draberix.Solus;
using Draberix.Solus.EnviaCargaPDV;
using Draberix.Solus.EnviaProdPDV;

namespace Draberix.Config
{
    public static class Cargas
    {
        /// <summary>
        /// Receives every log and progress message. The caller must set it, because processa and
        /// the handlers use it without a null check.
        /// </summary>
        public static ListBox listBoxProcessos;
        /// <summary>
        /// Milliseconds to sleep after each message. Values of 0 or 1 skip the sleep.
        /// </summary>
        public static int tmrDelayProcess;
        /// <summary>
        /// Set only when the product picker in cargaProdutosSelecionados is closed without OK. No
        /// other path resets it.
        /// </summary>
        public static DialogResult dialogResult;

        //---------------------------------------------------------
        // FUNÇÕES DE ENVIO
        //---------------------------------------------------------

        public static bool cargaParametros(int[] codPdv)
        {
            // Runs a settings-only pass (OnlySettings, SomenteParametrosPdvNovo) and then builds
            // the export file for the given PDV codes. No handlers are attached, so nothing
            // reaches the ListBox.
            try
            {
                DateTime processDateTime = DateTime.Now;

                // Instancia a classe de envio com os bancos de dados
                EnviaCargaPDV ec = new EnviaCargaPDV(Global.Db.Dados, Global.Db.dbu, Global.Db.Ast);
                ec.OnOpen = true;
                ec.OnlySettings = true;
                ec.SomenteParametrosPdvNovo = true;

                // The result of Processa is ignored here. Only the file generation decides the
                // return value.
                ec.Processa(processDateTime);

                // Monta o arquivo para ser exportado para os PDVs
                return ec.GeraArquivoPdvs(codPdv, false);
            }
            catch
            {
                return false;
            }
        }

        public static bool cargaProdutos(DateTime ultDataAlter, System.Windows.Forms.ProgressBar progressBar)
        {
            try
            {
                // Vazio is passed by ref, but this overload returns only the result of
                // ApenasAtualizados.
                bool Vazio = false, results;

                EnviaProdutoPDV epp = new EnviaProdutoPDV(ultDataAlter, Global.Db.dbu, Global.Db.Dados, progressBar, true);
                results = epp.ApenasAtualizados(ref Vazio);
                return results;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// The same incremental send, limited to the given PDVs. semItens reports whether there was
        /// nothing to send, and it is set to false on exception so the out parameter is always
        /// assigned.
        /// </summary>
        public static bool cargaProdutos(DateTime ultDataAlter,
                                        System.Windows.Forms.ProgressBar progressBar, int[] CodPdv, out bool semItens)
        {
            try
            {
                EnviaProdutoPDV epp = new EnviaProdutoPDV(ultDataAlter, Global.Db.dbu, Global.Db.Dados, progressBar, true);
                bool results = epp.ApenasAtualizados(CodPdv, out semItens);
                return results;
            }
            catch
            {
                semItens = false;
                return false;
            }
        }

        /// <summary>
        /// Exceptions from the forms or the validation are not caught here. The first pass adds one
        /// progress step per checked child and one per unchecked parent, and the second pass adds
        /// one per parent, so Maximum must cover that count or Value++ throws. For example, with
        /// two parents where the first is checked with 3 children and the second is unchecked, that
        /// is 3+1 steps and then 2 more, 6 in all.
        /// </summary>
        public static bool cargaProdutosSelecionados(ProgressBar progressBar, int[] CodPdv)
        {
            FuncoesSynoza fsvt = new FuncoesSynoza(Global.Db.dbu, Global.Db.Dados);
            frmSelProds frm = new Draberix.Solus.EnviaProdPDV.frmSelProds(Global.Db.Dados, fsvt);
            // Computed before the dialog opens and reused for every validation and for the
            // invalid-products form.
            bool tipoVenda = fsvt.VerificaTipoDocPdvs(CodPdv);
            List<string> erros = new List<string>();
            List<FuncoesSynoza.ParamProd> prodErr = new List<FuncoesSynoza.ParamProd>();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (frm.trvProd.Nodes.Count > 0)
                {
                    //Primeiro percorre todos os itens marcados no treeView para
                    //verificar se existem produtos inválidos
                    for (int a = 0; a < frm.trvProd.Nodes.Count; a++)
                    {
                        if (frm.trvProd.Nodes[a].Checked)
                        {
                            for (int b = 0; b < frm.trvProd.Nodes[a].Nodes.Count; b++)
                            {
                                progressBar.Value++;
                                if (frm.trvProd.Nodes[a].Nodes[b].Checked)
                                {
                                    // An empty string means the product is valid. Any other text
                                    // is kept in erros at the same index as its product in
                                    // prodErr.
                                    string err = fsvt.ValidaDados((FuncoesSynoza.ParamProd)frm.trvProd.Nodes[a].Nodes[b].Tag, tipoVenda);
                                    if (err != "")
                                    {
                                        prodErr.Add((FuncoesSynoza.ParamProd)frm.trvProd.Nodes[a].Nodes[b].Tag);
                                        erros.Add(err);
                                    }
                                }
                            }
                        }
                        else
                        {
                            progressBar.Value++;
                        }
                    }

                    if (prodErr.Count > 0)
                    {
                        frmProdutosInvalidos frm2 = new frmProdutosInvalidos(tipoVenda, fsvt, prodErr, erros);
                        // Only Cancel stops the load and resets the bar. Any other result from the
                        // review form goes on to the send.
                        if (frm2.ShowDialog() == DialogResult.Cancel)
                        {
                            progressBar.Value = 0;
                            return false;
                        }
                    }

                    for (int a = 0; a < frm.trvProd.Nodes.Count; a++)
                    {
                        progressBar.Value++;
                    }
                    // The result of the send is not checked, so the method returns true once this
                    // line completes without an exception.
                    fsvt.EnviaScriptPdv(CodPdv);

                    progressBar.Value = 0;
                }
                else
                {
                    // An empty tree counts as failure, and dialogResult is left untouched.
                    return false;
                }
            }
            else
            {
                dialogResult = frm.DialogResult;
                return false;
            }
            return true;
        }

        public static bool cargaProdutosCompleta(System.Windows.Forms.ProgressBar progressBar)
        {
            EnviaProdutoPDV epp = new EnviaProdutoPDV(default(DateTime), Global.Db.dbu, Global.Db.Dados, progressBar, true);
            return epp.TodosProdutos();
        }
        public static bool cargaProdutosCompleta(System.Windows.Forms.ProgressBar progressBar, int[] CodPdv)
        {
            EnviaProdutoPDV epp = new EnviaProdutoPDV(default(DateTime), Global.Db.dbu, Global.Db.Dados, progressBar, true);
            return epp.TodosProdutos(CodPdv);
        }

        public static bool cargaDados(int[] codPdv, DateTime dtAnterior)
        {
            try
            {
                DateTime processDateTime = DateTime.Now;

                // Instancia a classe de envio com os bancos de dados
                EnviaCargaPDV ec = new EnviaCargaPDV(Global.Db.Dados, Global.Db.dbu, Global.Db.Ast);
                // Drops the time of day, so a value at 15:40 becomes the same day at 00:00 and the
                // load starts from midnight.
                dtAnterior = dtAnterior.Date;

                ec.DtInicio = dtAnterior;
                ec.OnOpen = true;
                // The error, info and step events go to the ListBox. The handlers are added to a
                // new EnviaCargaPDV on each call, so they do not pile up across calls.
                ec.ExibeErro += new EnviaCargaPDV.LogEventHandler(enviar_mostraErro);
                ec.ExibeInfo += new EnviaCargaPDV.LogEventHandler(enviar_mostraInfo);
                ec.ExibeProcesso += enviaCarga_ExibeProcesso;

                bool r = ec.Processa(processDateTime);

                // Monta o arquivo para ser exportado para os PDVs
                r = ec.GeraArquivoPdvs(codPdv,false);
                return r;

            }
            catch
            {
                return false;
            }
        }

        public static void enviaCarga_ExibeProcesso(Int32 PassoAtual, Int32 PassosTotais)
        {
            // Overwrites the last ListBox line instead of adding one, so a line must already
            // exist. The step is shown one-based: step 0 of 5 displays "Processando 1 de 5...".
            // Steps above the total are ignored.
            if (PassoAtual <= PassosTotais)
            {
                listBoxProcessos.Items[listBoxProcessos.Items.Count - 1] = "  Processando " + (PassoAtual + 1) + " de " + PassosTotais + "...";
                processa();
            }
        }

        /// <summary>
        /// Repaints the ListBox and pumps pending window messages with DoEvents, so the form keeps
        /// updating while the load runs on the UI thread.
        /// </summary>
        private static void processa()
        {
            if (tmrDelayProcess > 1)
            {
                Thread.Sleep(tmrDelayProcess);
            }
            listBoxProcessos.Update();
            Application.DoEvents();
        }

        //---------------------------------------------------------
        // FUNÇÕES DE LOG PARA O LISTBOX
        //---------------------------------------------------------

        // Exibe a lista de processos
        public static void enviar_mostraListaProcesso(string txtProcesso)
        {

            // All four log methods add a new line and call processa. They differ only in name, and
            // each matches the string signature used for EnviaCargaPDV log events.
            listBoxProcessos.Items.Add(txtProcesso);
            processa();
        }

        // Exibe informações referentes a etapa de processamento
        public static void enviar_mostraInfo(string txtInformacao)
        {
            listBoxProcessos.Items.Add(txtInformacao);
            processa();
        }

        // Exibe as exceções geradas na etapa de processamento
        public static void enviar_mostraExcecao(string txtExcecao)
        {
            listBoxProcessos.Items.Add(txtExcecao);
            processa();
        }

        // Exibe os erros gerados na etapa de processamento
        public static void enviar_mostraErro(string txtErro)
        {
            listBoxProcessos.Items.Add(txtErro);
            processa();
        }
    }
}
