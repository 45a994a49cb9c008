/*
 * A form that generates product loads for the point-of-sale terminals in one of three modes,
 * chosen by radio button: Parcial (rdAlterados, driven by the date in dtAlterProd), Completa
 * (rdTodos) or a product selection (rdSelecao). ToConfirm handles all three. The selection path
 * validates each chosen product, updates the valid ones, and lets the user review the rest in
 * frmProdutosInvalidos. It then writes packagings, closes the file and sends the load. On load,
 * the last send date from Fnc.AtuDtProd fills both the red label and the date picker. The Env
 * field is shared with the cancel button, which can stop a run in progress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Draberix.Database;
using Draberix.Models;
using Draberix.Dialog;

namespace Draberix.Solus.EnviaProdPDV {
    public partial class frmAtualizaProdutos : mdlBaseEdit {
        private DatabaseConnection db;
        private dbUtils dbu;
        private FuncoesSynoza Fnc;
        /// <summary>
        /// Non-null only while ToConfirm is running, so the cancel button reacts only during a run.
        /// </summary>
        private EnviaProdutoPDV Env = null;
        /// <summary>
        /// Set by the cancel button or by an empty selection tree; when true, ToConfirm shows
        /// neither the success message nor the failure message.
        /// </summary>
        private bool processoCancelado = false;
        /// <summary>
        /// Passed to every EnviaProdutoPDV and also decides whether the invalid-products dialog is
        /// shown at all.
        /// </summary>
        private bool exibirFrm = false;
        public frmAtualizaProdutos(dbUtils adbu, DatabaseConnection adb, bool aExibirFrm) {
            InitializeComponent();
            db = adb;
            dbu = adbu;
            Fnc = new FuncoesSynoza(adbu, adb);
            exibirFrm = aExibirFrm;
        }

        private void SelecionarProdutosCarga() {
            frmSelProds frm = new frmSelProds(db, Fnc);
            frm.ShowDialog();
        }

        public override void ToConfirm() {
            btnConfirmar.Enabled = false;
            Boolean processoExecutado = false;
            processoCancelado = false;
            Boolean produtosAtualizados = false;
            if (rdSelecao.Checked) {
                // Computed once, before the selection dialog opens, so every ValidaDados call and
                // frmProdutosInvalidos apply the same rule.
                bool validacaoVendaEletronica = Fnc.VerificaTipoDocPdvs();
                List<string> msgsErro = new List<string>();
                List<FuncoesSynoza.ParamProd> p = new List<FuncoesSynoza.ParamProd>();
                frmSelProds frm = new frmSelProds(db, Fnc);
                if (frm.ShowDialog() == DialogResult.OK) {
                    if (frm.trvProd.Nodes.Count > 0) {
                        // The first pass ticks once per child of a checked group, or once for an
                        // unchecked group, and the second pass ticks once per group. Example:
                        // group A is checked with 3 children and group B is unchecked, so the
                        // first pass makes 3 + 1 ticks, the second makes 2, for a total of 6.
                        Progresso.Maximum = frm.TotItens * 2;
                        Progresso.Value = 0;
                        for (int i = 0; i < frm.trvProd.Nodes.Count; i++) {
                            if (frm.trvProd.Nodes[i].Checked) {
                                for (int j = 0; j < frm.trvProd.Nodes[i].Nodes.Count; j++) {
                                    Progresso.Value++;
                                    if (frm.trvProd.Nodes[i].Nodes[j].Checked) {
                                        string retErro = Fnc.ValidaDados(
                                            (FuncoesSynoza.ParamProd)frm.trvProd.Nodes[i].Nodes[j].Tag,
                                            validacaoVendaEletronica
                                        );
                                        DataSet teste = db.AsDataset(" SELECT count(*) FROM PARAM_PDV WHERE INSTALADO = 'S' and CARGA_SEM_ARQUIVO = 'S'");

                                        if (teste.GetCell<int>() > 0) {
                                            EnviaProdutoPDV envio = new EnviaProdutoPDV(dtAlterProd.Value, dbu, db, Progresso, exibirFrm);
                                            envio.CargaProdutosSupervisorPdv(new int[0]);
                                        }

                                        // An empty string from ValidaDados means the product
                                        // passed validation and is updated right away.
                                        if (retErro == "") {
                                            Fnc.AtualizaProduto((FuncoesSynoza.ParamProd)frm.trvProd.Nodes[i].Nodes[j].Tag, false);
                                        }
                                        else {
                                            // p and msgsErro grow together, so index k in one
                                            // matches index k in the other; frmProdutosInvalidos
                                            // relies on that pairing when it removes entries.
                                            p.Add((FuncoesSynoza.ParamProd)frm.trvProd.Nodes[i].Nodes[j].Tag);
                                            msgsErro.Add(retErro);
                                        }
                                    }
                                }
                            }
                            else
                                Progresso.Value++;
                        }

                        if (exibirFrm && p.Count > 0) {
                            frmProdutosInvalidos Frm =
                                new frmProdutosInvalidos(validacaoVendaEletronica, Fnc, p, msgsErro);

                            // Cancelling here stops before the file is closed or sent, but
                            // products already passed to AtualizaProduto stay updated.
                            if (Frm.ShowDialog() == DialogResult.Cancel) {
                                Progresso.Value = 0;
                                btnConfirmar.Enabled = true;
                                return;
                            }
                        }

                        // The second pass writes packagings for every checked product by its
                        // barcode, whether or not it passed validation.
                        for (int i = 0; i < frm.trvProd.Nodes.Count; i++) {
                            Progresso.Value++;
                            if (frm.trvProd.Nodes[i].Checked) {
                                for (int j = 0; j < frm.trvProd.Nodes[i].Nodes.Count; j++) {
                                    if (frm.trvProd.Nodes[i].Nodes[j].Checked) {
                                        FuncoesSynoza fncEmbalagem = new FuncoesSynoza(dbu, db);
                                        fncEmbalagem.GravaEmbalagens(((FuncoesSynoza.ParamProd)frm.trvProd.Nodes[i].Nodes[j].Tag).CodBarra);
                                    }
                                }
                            }
                        }

                        Fnc.FechaArquivo();
                        Env = new EnviaProdutoPDV(dtAlterProd.Value, dbu, db, Progresso, exibirFrm);
                        // Env's load method is handed to Fnc before
                        // EnviarCargaProdutosBancoSupervisor runs.
                        Fnc.CargaProdutosSupervisorPdv = Env.CargaProdutosSupervisorPdv;
                        Fnc.EnviarCargaProdutosBancoSupervisor();
                        Progresso.Value = 0;
                        processoExecutado = true;
                        if (processoExecutado) {
                            Env.atualizaDtEnvioCargaProd();
                        }
                    }
                    else {
                        // A selection with no groups counts as cancelled, so no result message
                        // appears.
                        processoCancelado = true;
                    }

                }
                else {
                    // Closing the selection dialog without OK leaves everything untouched and
                    // shows no message.
                    btnConfirmar.Enabled = true;
                    return;
                }
            }
            else {
                Env = new EnviaProdutoPDV(dtAlterProd.Value, dbu, db, Progresso, exibirFrm);
                if (rdAlterados.Checked) {
                    processoExecutado = Env.ApenasAtualizados(ref produtosAtualizados);
                    if (processoExecutado) {
                        Env.atualizaDtEnvioCargaProd();
                    }              
                    // After a partial run, the picker is refreshed from the same source that
                    // EventLoad uses.
                    dtAlterProd.Value = Fnc.AtuDtProd();
                }
                else if (rdTodos.Checked) {
                    processoExecutado = Env.TodosProdutos();
                    if (processoExecutado) {
                        Env.atualizaDtEnvioCargaProd();
                    }
                }
            }

            if (processoExecutado && !processoCancelado) {
                Draberix.Dialog.Msg.Information("A carga foi gerada com sucesso!");
                base.ToConfirm();
            }
            else {
                if (!processoCancelado) {
                    // produtosAtualizados is only set, by reference, in the partial path. It turns
                    // the generic failure message into "nothing to update".
                    if (produtosAtualizados)
                        Draberix.Dialog.Msg.Error("Não existem produtos a serem atualizados");
                    else
                        Draberix.Dialog.Msg.Error("Houve uma falha ao gerar a carga!");
                }
            }

            btnConfirmar.Enabled = true;
            // Clearing Env makes a later click on cancel do nothing.
            Env = null;
        }

        private void EventLoad() {
            DateTime data = Fnc.AtuDtProd();
            lblDtUltimoEnvio.Text = data.ToString();
            dtAlterProd.Value = data;
        }

        private void frmAtualizaProdutos_Load(object sender, EventArgs e) {
            EventLoad();
        }

        private void btnCancelarClick(object sender, EventArgs e)
        {
            if (Env != null)
            {
                Msg.Warning("Processo cancelado pelo usuário! A carga não foi gerada.");
                Env.CancelarProcesso = true;
                processoCancelado = true;
            }            
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Opens the selection dialog on its own; its result is not used and nothing is sent.
            SelecionarProdutosCarga();
        }
    }
}
