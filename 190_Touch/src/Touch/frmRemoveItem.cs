/*
 * Asks for a table or comanda number, checks its state in CMTCOMANDAS, lists that comanda's active
 * sale rows, and lets the user mark rows to cancel. Shown keeps calling PedeNumMesa(true) until it
 * returns true. PedeNumMesa goes through VerificaStatusMesa and existemItensMesa, then
 * CarregaVariaveisIniciais, which fills the list through PreencheLista. Two pieces of form state
 * link the steps. lblNumMesa.Text holds the loaded number, which RemoveItens and the Confirm
 * handler read back. The field marc counts the rows marked with "x". On confirm, RemoveItens
 * writes one cancellation XML per marked row into the remote print folder, then deletes that sale
 * row or sets its status to 0.
 */
using Draberix.Class;
using Draberix.Functions;
using Draberix.Serialization;
using Draberix.Solus;
using System;
using Draberix.Controls;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Draberix.Srv.Imp;


namespace Touch
{
    public partial class frmRemoveItem : frmDialog
    {
        public frmRemoveItem()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Result of VerificaStatusMesa. Only EMUSO and COBRANCA let PedeNumMesa go on to load
        /// items.
        /// </summary>
        private enum enmSTATUSMESA
        {
            INEXISTENTE = 0,
            EMUSO = 1,
            FECHADA = 2,
            COBRANCA = 3,
            BLOQUEADA = 4,
        }
        /// <summary>
        /// Running count of rows marked "x". marcarDesmarcarItem moves it by one per click, and
        /// RemoveItens refuses to act while it is zero.
        /// </summary>
        int marc = 0;
        bsCMTCOMANDAVDA comanda = new bsCMTCOMANDAVDA(Global.dB.Dados, Global.dB.SqlAss);

        /// <summary>
        /// True when the comanda is enabled and has at least one sale row, with STATUS = 1 on both
        /// the comanda and the row. The number passes through ConvertValue.ToInt before it goes
        /// into the SQL text, so "12" is sent as 12.
        /// </summary>
        private Boolean existemItensMesa(string aCodMesa)
        {
            return (Global.dB.Dados.SQL(" SELECT COUNT(*) FROM CMTCOMANDAS C " +
                                        " INNER JOIN CMTCOMANDAVDA V ON " +
                                        " C.CODCOMANDA = V.CODCOMANDA " +
                                        " WHERE C.STATUS = 1 AND V.STATUS = 1 " +
                                        " AND C.HABILITADO = 'S' " +
                                        " AND C.CODCOMANDA = " + ConvertValue.ToInt(aCodMesa).ToString()).ToInt() > 0);
        }
        /// <summary>
        /// Uses two queries. The first checks whether the code exists at all, ignoring HABILITADO.
        /// The second reads STATUS only for an enabled row, so a comanda that exists but is
        /// disabled returns no rows and is reported as BLOQUEADA. Every outcome except EMUSO and
        /// COBRANCA shows a modal frmMensagem before returning.
        /// </summary>
        private enmSTATUSMESA VerificaStatusMesa(string aCodMesa)
        {
            aCodMesa = ConvertValue.ToInt(aCodMesa).ToString();
            var EncontradaMesa = (Global.dB.Dados.SQL("SELECT COUNT(*) FROM CMTCOMANDAS WHERE CODCOMANDA = " + aCodMesa).ToInt() > 0);
            frmMensagem f = new frmMensagem();
            if (EncontradaMesa)
            {
                var Status = Global.dB.Dados.AsDataset("SELECT STATUS FROM CMTCOMANDAS WHERE HABILITADO = 'S' AND CODCOMANDA = " + aCodMesa.ToString());
                if (Status.Tables.Count > 0 && Status.Tables[0].Rows.Count > 0)
                {
                    // Maps the STATUS column: 0 and 2 give FECHADA, 1 gives EMUSO, 3 gives
                    // COBRANCA, and any other value gives INEXISTENTE.
                    switch (ConvertValue.ToInt("STATUS", Status))
                    {
                        case 0:
                            {
                                f.lblInfo.Text = Global.tituloMesaComanda + " Fechada!";
                                f.ShowDialog(Owner);
                                return enmSTATUSMESA.FECHADA;
                            }
                        case 1:
                            return enmSTATUSMESA.EMUSO;
                        case 2:
                            {
                                f.lblInfo.Text = Global.tituloMesaComanda + " Fechada!";
                                f.ShowDialog(Owner);
                                return enmSTATUSMESA.FECHADA;
                            }
                        case 3:
                            return enmSTATUSMESA.COBRANCA;
                        default:
                            {
                                f.lblInfo.Text = Global.tituloMesaComanda + " Inexistente!";
                                f.ShowDialog(Owner);
                                return enmSTATUSMESA.INEXISTENTE;
                            }

                    }
                }
                else
                {
                    f.lblInfo.Text = Global.tituloMesaComanda + " Bloqueada!";
                    f.ShowDialog(Owner);
                    return enmSTATUSMESA.BLOQUEADA;
                }
            }
            else
            {
                f.lblInfo.Text = Global.tituloMesaComanda + " Inexistente!";
                f.ShowDialog(Owner);
                return enmSTATUSMESA.INEXISTENTE;
            }
        }
        /// <summary>
        /// Loads barcode and description for the comanda's active rows (STATUS = 1) and rebuilds
        /// the list with three columns: a 25-pixel mark column, the barcode and the description.
        /// Errors are only logged, which can leave the list cleared.
        /// </summary>
        private void PreencheLista(int codigoMesa)
        {
            try
            {
                DataSet ds = Global.dB.Dados.AsDataset(" SELECT C.CODBARRA, P.DESCRICAO FROM CMTCOMANDAVDA C " +
                                                        " INNER JOIN CDPRODUTOS P ON(C.CODBARRA = P.CODBARRA) " +
                                                        " WHERE C.STATUS = 1 AND CODCOMANDA = " + codigoMesa.ToString());
                listItensOrigem.Clear();
                int larguraCol1 = 90;
                int larguraCol3 = 328;

                // On an owner up to 800x600 the widths stay fixed at 90 and 328. On anything
                // larger they are scaled to the list width.
                if (Owner.Size.Width <= 800 && Owner.Size.Height <= 600)
                {
                    listItensOrigem.AddColumn("Marc", 25, HorizontalAlignment.Center);
                    listItensOrigem.AddColumn("CodBarra", "CODBARRA", larguraCol1);
                    listItensOrigem.AddColumn("Descrição", "DESCRICAO", larguraCol3);
                }
                else
                {
                    int valorDesejadoTotal = listItensOrigem.Size.Width;
                    double tamanhoColunaEmPorcentagem = 0;
                    // The shares use integer arithmetic before they are stored as double.
                    // 90*100/450 gives 20, and 328*100/450 gives 72, not 72.9. With the designer
                    // width of 499, column 1 is ceil(499*20/100) = ceil(99.8) = 100 and column 3
                    // is ceil(499*72/100) = ceil(359.28) = 360.
                    tamanhoColunaEmPorcentagem = larguraCol1 * 100 / 450;
                    double ValorCol1BaseadoNoFormularioAntigo = valorDesejadoTotal * tamanhoColunaEmPorcentagem / 100;
                    ValorCol1BaseadoNoFormularioAntigo = Math.Ceiling(ValorCol1BaseadoNoFormularioAntigo);
                    tamanhoColunaEmPorcentagem = larguraCol3 * 100 / 450;
                    double ValorCol3BaseadoNoFormularioAntigo = valorDesejadoTotal * tamanhoColunaEmPorcentagem / 100;
                    ValorCol3BaseadoNoFormularioAntigo = Math.Ceiling(ValorCol3BaseadoNoFormularioAntigo);
                    int ValorOriginalNaoUtilizadoCols = ConvertValue.ToInt(ValorCol1BaseadoNoFormularioAntigo + ValorCol3BaseadoNoFormularioAntigo);
                    int ValorCol4 = valorDesejadoTotal - ValorOriginalNaoUtilizadoCols;
                    larguraCol3 = larguraCol3 + ValorCol4;
                    listItensOrigem.AddColumn("Marc", 25, HorizontalAlignment.Center);
                    listItensOrigem.AddColumn("CodBarra", "CODBARRA", ConvertValue.ToInt(ValorCol1BaseadoNoFormularioAntigo));
                    listItensOrigem.AddColumn("Descrição", "DESCRICAO", ConvertValue.ToInt(ValorCol3BaseadoNoFormularioAntigo));
                }

                // marcarDesmarcarItem and RemoveItens depend on this column order: subitem 0 is
                // the mark, 1 the barcode and 2 the description.
                listItensOrigem.AddItems(ds);
            }
            catch (Exception e)
            {
                Global.logEvt.Save("PreencheLista", e);
            }
        }
        /// <summary>
        /// Builds one cancellation packet for the loaded comanda, tagged with the waiter and this
        /// module's identity. For each marked row it sends a file and removes the sale row.
        /// Afterwards it closes the form if the comanda has no active items left.
        /// </summary>
        private void RemoveItens()
        {
            try
            {
                int Linhas = 0;
                Boolean status = false;
                int mesa = ConvertValue.ToInt(lblNumMesa.Text);
                PctOrigem origem = new PctOrigem();
                origem.Codigo = mesa;
                origem.Descricao = Global.dB.par.Identificacao.descrModulo;
                origem.IdCdOrigem = Global.dB.par.Identificacao.idOrigem;
                origem.IdentificadorPV = Global.dB.par.Identificacao.identificadorPV;
                // An empty configured point of sale falls back to the text "Touch".
                origem.PontoVenda = string.IsNullOrEmpty(Global.dB.par.Identificacao.pontovenda) ? "Touch" : Global.dB.par.Identificacao.pontovenda;

                PctCancelamento cancel = new PctCancelamento();
                cancel.Origem = origem;
                cancel.CodVendedor = Global.codGarcon;
                cancel.Comanda = mesa;
                cancel.NomeVendedor = Global.NomeGarcon;

                // With no number loaded and an empty list, this closes Form.ActiveForm rather than
                // calling Close on this instance.
                if ((lblNumMesa.Text == "") && listItensOrigem.Items.Count == 0)
                {
                    System.Windows.Forms.Form.ActiveForm.Close();
                }
                else
                {
                    // With nothing marked, only a notice is shown and no row is touched. The check
                    // for remaining items below still runs.
                    if (marc == 0)
                    {
                        FNC.ExibeNotificacao(Owner, "Selecione os Itens que deseja Remover");
                    }
                    else
                    {
                        // Every row is visited, but only rows whose mark subitem is exactly "x"
                        // are processed.
                        for (int i = 0; i < listItensOrigem.Items.Count; i++)
                        {
                            if (listItensOrigem.Items[i].SubItems[0].Text == "x")
                            {
                                // The list holds no row ID, so the ID is looked up by barcode
                                // among the comanda's active rows. Single quotes in the barcode
                                // are doubled before it goes into the SQL.
                                Int32 id = Global.dB.Dados.SQL("SELECT ID FROM CMTCOMANDAVDA " +
                                                                " WHERE STATUS = 1 " +
                                                                " AND CODBARRA = '" + ConvertValue.ToString(listItensOrigem.Items[i].SubItems[1].Text).Replace("'", "''") + "' " +
                                                                " AND CODCOMANDA = " + mesa.ToString()).ToInt();

                                // The product comes from the catalog lookup, then its description
                                // and barcode are overwritten with the list's values. idRef and
                                // TAG both carry the sale row ID.
                                Prod prod = new Prod();
                                FindProd find = new FindProd(Global.dB.Dados, Global.dB.dbU, Global.dB.par.Identificacao.idOrigem, Global.dB.par.Geral.TipoImpRemota);
                                find.BuscaProduto(ref prod, listItensOrigem.Items[i].SubItems[1].Text);
                                prod.Descricao = listItensOrigem.Items[i].SubItems[2].Text;
                                prod.CodBarra = listItensOrigem.Items[i].SubItems[1].Text;
                                prod.DtHrAtual = ConvertValue.ToDateTime(DateTime.Now.Hour);
                                prod.idRef = id;
                                prod.TAG = id;
                                // The packet keeps a single item at a time, so each file describes
                                // only the current row.
                                cancel.Items.Clear();
                                cancel.Items.Add(prod);

                                // The destination folder comes from the PathImpRemota setting.
                                String idGarcon = Global.dB.par.Geral.PathImpRemota;
                                // The name uses day, 24-hour hour, minute and second followed by a
                                // unique identifier of digits only (the CMT server keys a file by its
                                // name when the name holds "fec"), so each row's file keeps its own
                                // name. The file is
                                // written in the working directory first and only then moved into
                                // the PathImpRemota folder.
                                String nomeArq = "CNC_" + DateTime.Now.ToString("ddHHmmss") + "_" + BitConverter.ToUInt64(Guid.NewGuid().ToByteArray(), 0) + "_PRILANO.xml";


                                // cancel is built once before the loop and its items are reset for
                                // each marked row. Each pass writes a new file holding only the
                                // item of that row.
                                Srl.Serialize(Directory.GetCurrentDirectory() + "\\" + nomeArq, cancel, SerializeFormats.Xml);
                                // The move happens only after Serialize has finished writing the
                                // file.
                                Files.Move(Directory.GetCurrentDirectory() + "\\" + nomeArq, idGarcon);

                                // PARAM_TOUCH.REMOVE_VDA is read again for every row. True deletes
                                // the sale row; false sets its STATUS to 0. Either way the row
                                // leaves the STATUS = 1 queries in PreencheLista and
                                // existemItensMesa.
                                string sql = Global.dB.Dados.SQL("SELECT REMOVE_VDA FROM PARAM_TOUCH").ToBool() ? "DELETE FROM CMTCOMANDAVDA WHERE ID = " + id.ToString() : "UPDATE CMTCOMANDAVDA SET STATUS = 0 WHERE ID = " + id.ToString();
                                // status is overwritten on each pass, so the success notice below
                                // reflects the last row's write, and Linhas counts the rows
                                // processed.
                                status = Global.dB.Dados.ToModify(sql);
                                Linhas = Linhas + 1;
                            }
                        }
                        
                        if (status == true && Linhas > 0)
                        {
                            FNC.ExibeNotificacao(Owner, "Itens Removidos com Sucesso!");
                        }
                    }
                    // Runs after both a removal and the no-selection notice. Once no active row
                    // remains, the dialog closes.
                    if (!existemItensMesa(lblNumMesa.Text))
                    {
                        Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Files already moved and rows already changed before the exception stay as they
                // are.
                Global.logEvt.Save("RemoveItens", e);
                FNC.ExibeNotificacao(Owner, "Falha ao remover itens!");
            }
        }
        #region frontEnd
        /// <summary>
        /// Opens the numeric keypad with the decimal and multiply keys off and returns the typed
        /// text. An empty string means nothing was entered.
        /// </summary>
        private String ChamaFormularioCodigoMesa()
        {
            frmPerguntaTeclado perg = new frmPerguntaTeclado();
            perg.Codigo = "";
            perg._lblTeclado.Clear();
            perg.HabilitaBotaoDecimal = false;
            perg.HabilitaBotaoVezes = false;
            perg.lblPergunta.Text = "Número da " + Global.tituloMesaComanda;
            perg.TopMost = Global.TopMostForm;
            perg.ShowDialog(Owner);

            return perg._lblTeclado.Text;
        }
        /// <summary>
        /// The return value drives the loop in frmRemoveItem_Shown. With RetornaFormulario true,
        /// false means "ask again": linked comandas, a status other than in use or in charging, or
        /// no items. True means a comanda was loaded or the form was closed, which covers empty
        /// input, a declined reopen and errors. With RetornaFormulario false, as when the label is
        /// clicked, refusals only show their message and the previous number and list stay in
        /// place.
        /// </summary>
        private Boolean PedeNumMesa(Boolean RetornaFormulario)
        {
            try
            {
                String numeroComanda = ChamaFormularioCodigoMesa();
                if (!String.IsNullOrEmpty(numeroComanda))
                {
                    // Global.CodMesa is set before any check, even if the number is then refused.
                    // RemoveItens takes cancel.Comanda from the displayed number instead.
                    Global.CodMesa = ConvertValue.ToInt(numeroComanda);
                    if (Global.bsComanda.MesaComComandasVinculadas(Global.CodMesa))
                    {
                        FNC.ExibeNotificacao(Owner, "Mesa com comandas vinculadas.");
                        if (RetornaFormulario) { return false; }
                        else { return true; }
                    }
                    else
                    {
                        enmSTATUSMESA abriu = VerificaStatusMesa(numeroComanda);

                        // FECHADA, BLOQUEADA and INEXISTENTE have already shown their message
                        // inside VerificaStatusMesa, so they just go on to the else branch.
                        if (abriu == enmSTATUSMESA.EMUSO | abriu == enmSTATUSMESA.COBRANCA)
                        {
                            if (abriu == enmSTATUSMESA.EMUSO)
                            {
                                if (existemItensMesa(numeroComanda))
                                {
                                    CarregaVariaveisIniciais(ConvertValue.ToInt(numeroComanda));
                                }
                                else
                                {
                                    FNC.ExibeNotificacao(Owner, "Não há itens na " + Global.tituloMesaComanda + "!");
                                    if (RetornaFormulario) return false;
                                }
                            }
                            else
                            {
                                // A comanda in charging (status 3) can be reopened. Yes moves the
                                // comanda from 3 to 1 first and then its sale rows. Both must be
                                // at 1 before existemItensMesa can find the items.
                                frmPergunta perg = new frmPergunta();
                                perg.lblPergunta.Text = Global.tituloMesaComanda + " em cobrança!" + "\r\n" + "Deseja reabrir ?";
                                perg.ShowDialog(Owner);

                                if (perg.SouN)
                                {
                                    // The sale rows are updated only when the comanda update
                                    // reports success. If it fails, the error is logged and the
                                    // form closes.
                                    if (Global.dB.Dados.ToModify("UPDATE CMTCOMANDAS SET STATUS = 1 WHERE STATUS = 3 " +
                                                                    "AND CODCOMANDA = " + ConvertValue.ToInt(numeroComanda).ToString()))
                                    {
                                        if (Global.dB.Dados.ToModify("UPDATE CMTCOMANDAVDA SET STATUS = 1 WHERE STATUS = 3 " +
                                                                        "AND CODCOMANDA = " + ConvertValue.ToInt(numeroComanda).ToString()))
                                        {
                                            if (existemItensMesa(numeroComanda))
                                            {
                                                CarregaVariaveisIniciais(ConvertValue.ToInt(numeroComanda));
                                            }
                                            else
                                            {
                                                FNC.ExibeNotificacao(Owner, "Não há itens na " + Global.tituloMesaComanda + "!");
                                                if (RetornaFormulario)
                                                {
                                                    return false;
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        Global.logEvt.Save("Ocorreu um erro ao reabrir a " + Global.tituloMesaComanda + " informada!");
                                        FNC.ExibeNotificacao(Owner, "Erro ao reabrir " + Global.tituloMesaComanda + "!");
                                        Close();
                                    }
                                }
                                else
                                {
                                    // Declining the reopen closes the form only in the startup
                                    // loop. From a label click the current comanda stays loaded.
                                    if (RetornaFormulario)
                                    {
                                        Close();
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (RetornaFormulario) { return false; }
                        }
                    }
                }
                else
                {
                    if (RetornaFormulario) { Close(); }
                }
            }
            catch (Exception e)
            {
                Global.logEvt.Save("PedeNumMesa", e);
                Close();
            }
            return true;
        }
        /// <summary>
        /// Puts the number in lblNumMesa, where RemoveItens and the Confirm handler read it back.
        /// Then it refills the list and enables Confirm only when at least one row was loaded.
        /// </summary>
        private void CarregaVariaveisIniciais(int codigoMesa)
        {
            lblNumMesa.Text = codigoMesa.ToString();
            PreencheLista(codigoMesa);
            if (listItensOrigem.Items.Count == 0)
            {
                button1.Enabled = false;
            }
            else
            {
                button1.Enabled = true;
            }
        }
        /// <summary>
        /// Toggles the mark on the first selected row between "" and "x" and adjusts marc to match.
        /// With no selection, SelectedItems[0] throws and the exception is only logged, so marc is
        /// unchanged.
        /// </summary>
        private void marcarDesmarcarItem()
        {
            try
            {
                if (listItensOrigem.SelectedItems[0].SubItems[0].Text == "")
                {
                    listItensOrigem.SelectedItems[0].SubItems[0].Text = "x";
                    marc = marc + 1;
                }
                else
                {
                    listItensOrigem.SelectedItems[0].SubItems[0].Text = "";
                    marc = marc - 1;
                }
            }
            catch (Exception e)
            {
                Global.logEvt.Save("marcarDesmarcarItem", e);

            }
        }
        #endregion
        #region Eventos
        /// <summary>
        /// Load runs before Shown, and the designer adds no rows, so Confirm normally starts
        /// disabled until CarregaVariaveisIniciais enables it. The caption uses the configured
        /// table or comanda title.
        /// </summary>
        private void frmRemoveItem_Load(object sender, EventArgs e)
        {
            if (listItensOrigem.Items.Count == 0)
            {
                button1.Enabled = false;
            }
            else
            {
                button1.Enabled = true;
            }
            lblMesa.Text = Global.tituloMesaComanda + " número :";
        }

        /// <summary>
        /// Lets the user switch to another number. Passing false means a refused number does not
        /// reopen the keypad.
        /// </summary>
        private void lblNumMesa_Click(object sender, EventArgs e)
        {
            PedeNumMesa(false);
        }
          
          private void listItensOrigem_Click(object sender, EventArgs e)
          {
              marcarDesmarcarItem();
          }

        /// <summary>
        /// After removal the list is rebuilt from the number still shown, so removed rows disappear
        /// and the remaining rows show no marks.
        /// </summary>
        private void button1_MouseUp(object sender, MouseEventArgs e)
        {
            RemoveItens();
            listItensOrigem.Clear();
            PreencheLista(ConvertValue.ToInt(lblNumMesa.Text));
        }
        /// <summary>
        /// Closes Form.ActiveForm, the same way RemoveItens does when nothing is loaded.
        /// </summary>
        private void btnCancelarMesa_MouseUp(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.Form.ActiveForm.Close();
        }

        /// <summary>
        /// Repeats the keypad prompt until PedeNumMesa accepts a number or closes the form. Each
        /// pass blocks in modal dialogs, so the message loop keeps running while it waits.
        /// </summary>
        private void frmRemoveItem_Shown(object sender, EventArgs e)
        {
            while (PedeNumMesa(true) == false) { }  
        }
        #endregion

      }
}
