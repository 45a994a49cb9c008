/*
 * CancelaCupom cancels a sale in one of four ways, chosen by the PDV configuration in this order:
 * fiscal printer (ECF), SAT, NFC-e, or a database-only cancel by sale number. Every path that
 * succeeds calls CancelaCupomSistema, which finds the sale for the open cash day, marks it and its
 * items cancelled through CancelaCupomBanco and CancelaItensCupomBanco, and writes the
 * cancellation file. CancelamentoVendaDiretaRemota can then send a remote cancellation package. On
 * the ECF path, VerificaUltimoDoc with ValidaEmissaoDocSistema checks that the latest fiscal
 * receipt is newer than any other document. VerificaCOOVenda then compares the printer COO with
 * the stored COO to decide between a plain cancel and reversing card payments first.
 * Status.ModoTreinamentoAtivo selects training rows throughout, and the do/while loop repeats only
 * when the operator asks to retry after a COO mismatch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Draberix.Framework.Data;
using Draberix.Automacao.ECF;
using Draberix.Automacao.SAT;
using System.ServiceModel;
using Draberix.Framework.Handling;
using Draberix.Solus.Param;
using Draberix.Automacao.Leitor;
using System.Linq;
using Draberix.Framework.Windows;
using PDV.DL;
using Draberix.Solus.GF;
using System.Data.Common;
using SqlDbType = System.Data.SqlDbType;
using Array = System.Array;
using System.Text;
using static PDV.BL.bsPdv;
using Draberix.Automacao.SAT.Bematech;
using Draberix.Automacao.Leitor.Metrologic;
using System.Web.Services.Description;


namespace PDV.BL
{
    public partial class BsVenda
    {
        /// <summary>
        /// Cancela o cupom eletronico (SAT)
        /// </summary>
        /// <returns></returns>
        public bool CancelaCupom()
        {
            // Result of the whole operation, set by each path; when it is true after a pass,
            // CancelamentoVendaDiretaRemota is called with idVenda.
            bool retorno = false;
            
            // Drives the do/while loop; the only place it can become true is the retry question
            // shown after a COO mismatch on the ECF path.
            bool repetir = false;

            // Used only when ItEcf is "DRGEN": set when the first cancel error has code 262 and
            // cleared again when the following COO read reports no errors.
            bool bErroPapel = false;

            // cooECF and cooMax are filled by VerificaCOOVenda through ref and later bound the
            // reversal loops, which run for each COO from cooMax + 1 to cooECF.
            int cooECF = 0;          //Coo do ECF
            int cooMax = 0;          //Coo no banco
            // Stays empty on any pass that never shows the justification screen, such as the final
            // branch when no training row is found, and is then written as an empty justification.
            string justificativaCanc = "";

            // Any exception inside the flow lands in the catch at the end, which shows a generic
            // error; retorno keeps whatever value it had at that moment.
            try
            {
                //Valida se o operador tem permissao para cancelar o cupom
                if (bsPdv.ExibirTelaPermissaoOperador("Cancelar venda", TipoAcessoOperador.permite_canc_cupom_fiscal, true, true))
                {
                    // Each pass re-reads the system time and, on the ECF path, asks for the
                    // justification again, so a retry records fresh values.
                    do
                    {
                        //Verifica se o último documento foi emitido, salva no banco e emitido em ECF.
                        DateTime dataHoraCanc = FNC.RetornaDataHoraSistema();

                        // Filled by VerificaUltimoDoc from the cancelado column of the latest
                        // fiscal receipt in the current mode.
                        bool cfCancelado;
                        // Reset on every pass; paths that never assign it leave 0, which makes
                        // CancelamentoVendaDiretaRemota do nothing.
                        int idVenda = 0;

                        // ECF is checked before SAT and NFC-e, so a PDV with several flags set
                        // always takes the printer path.
                        if (bsPdv.Pdv.UsaEcf)
                        {
                            //Justificativa do cancelamento
                            justificativaCanc = bsPdv.ExibirTelaJustificativaCancelamento(0, "Justificativa de Cancelamento de Venda");

                            // The processing screen opened here is closed either early before a
                            // message or at the common close after the branches.
                            bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string> { "Cancelando cupom..." });
                            // True only when the latest fiscal receipt exists and is newer than
                            // the latest non-fiscal voucher, sangria and suprimento that exist.
                            if (VerificaUltimoDoc(out cfCancelado) == true)
                            {
                                //Verifica se o ULTIMO Cupom Fiscal não foi cancelado. Mesmo não estando cancelado, pode ter acontecido um erro no cancelamento.
                                if (cfCancelado)
                                {
                                    // The sale is already marked cancelled locally, so the method
                                    // returns at once and neither the remote cancel nor the loop
                                    // runs.
                                    bsPdv.ExibirTelaMsg(new List<string> { " Venda já cancelada." });
                                    bsPdv.FechaTelaProcesso();
                                    return false;
                                }

                                //Verifica o último documento emitido 19-49
                                RetornoIF resulta = new RetornoIF();
                                // Printer status query 19; only return code 264 lets the cancel
                                // continue, and any other code shows Retorno.Mensagem below.
                                resulta = bsPdv.ECFBLO.It_ecf.RetornaStatus(19); //19

                                // Only status code 264 reaches the COO check; see the else branch
                                // further down for the other codes.
                                if (resulta.Retorno.Codigo == 264)
                                {
                                    // Cleared before the out call so the value used afterwards
                                    // always comes from VerificaCOOVenda.
                                    idVenda = 0;
                                    //Verifica se o cupom a ser cancelado é o cupom de encerramento (caso seja, verifica coo no ECF e coo do último cupom no banco de dados)
                                    if (VerificaCOOVenda(ref cooECF, ref cooMax, out idVenda))
                                    {


                                        // VerificaCOOVenda returns true in training mode without
                                        // querying the printer, so a training receipt reaches this
                                        // lookup. When a training row with this COO exists, the
                                        // sale is cancelled only in the database.
                                        string strSql = "select treinamento, VLR_TOTAL "
                                                            + " from pdv_venda_cf where coo = '" + cooMax + "' "
                                                            + " AND treinamento = 1 ";
                                        DataTable dtt = bsPdv.dbLocal.GetDataTable(strSql);
                                        if (!dtt.IsNull() && dtt.Rows.Count > 0)
                                        {
                                            // Only read from the first matching row; it is used
                                            // for the training cancellation print on dual setups.
                                            decimal vlrTotal = dtt.GetRowCell<decimal>(0, "VLR_TOTAL");
                                            // With UsaDual a training cancellation slip is
                                            // printed; otherwise the cancel is silent apart from
                                            // the database change.
                                            if (bsPdv.Pdv.UsaDual)
                                                FNC.ImprimeCancelamentoModoTreinamento(cooMax, vlrTotal);
                                            //Cancelar apenas no banco
                                            this.CancelaCupomSistema(justificativaCanc, dataHoraCanc, idVenda);

                                            // The training cancel succeeded in the database only;
                                            // the printer is never asked to cancel.
                                            retorno = true;
                                            repetir = false;

                                        }
                                        else
                                        {

                                            //Cancela o cupom
                                            resulta = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal(); //20 Executa a função que cancela o cupom

                                            // Return code 1 is treated as a printer-side success,
                                            // after which the sale is cancelled locally with the
                                            // idVenda found by VerificaCOOVenda.
                                            if (resulta.Retorno.Codigo == 1)
                                            {
                                                //Se o cupom foi cancelado no ECF, cancela o cupom no sistema
                                                this.CancelaCupomSistema(justificativaCanc, dataHoraCanc, idVenda);
                                                retorno = true;

                                                repetir = false;
                                            }
                                            else
                                            {
                                                //Separa os erros para o cupom de encerramento.
                                                if (resulta.Erros.Count > 1)
                                                {
                                                    // Runs only when there is more than one error, so a
                                                    // lone code 12 is kept; entries with code 12 are
                                                    // removed before logging and display.
                                                    for (int i = 0; i < resulta.Erros.Count; i++)
                                                    {
                                                        if (resulta.Erros[i].Codigo == 12)
                                                            resulta.Erros.RemoveRange(i, 1);
                                                    }
                                                }

                                                //Separa os erros que a função retornou
                                                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal", resulta.Erros);

                                                // The processing screen is closed before the error
                                                // window so the message is not hidden behind it.
                                                bsPdv.FechaTelaProcesso();

                                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                                {
                                                    bsPdv.TECBLO.MsgECF();
                                                }

                                                // All remaining printer errors are shown to the
                                                // operator before the decision that follows, which
                                                // uses only the first error.
                                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, resulta.Erros);

                                                repetir = false;

                                                // Only the first error code decides what happens
                                                // next; with an empty error list nothing more is
                                                // done and retorno stays false.
                                                if (resulta.Erros.Count > 0)
                                                {
                                                    // Codes 162 and 249 skip the COO recheck and leave
                                                    // the database untouched. repetir is cleared before
                                                    // these checks.
                                                    if (resulta.Erros[0].Codigo != 162)
                                                    {
                                                        if (resulta.Erros[0].Codigo != 249)
                                                        {
                                                            // On "DRGEN" a first error of 262 marks a paper
                                                            // error, which later blocks the database-only cancel
                                                            // unless the COO read succeeds.
                                                            if (bsPdv.Pdv.ItEcf == "DRGEN")
                                                                bErroPapel = resulta.Erros[0].Codigo == 262 ? true : false;

                                                            // After a failed cancel, the current printer COO is
                                                            // read to judge whether the printer issued the
                                                            // cancellation anyway.
                                                            RetornoIF resultaVerificaCoo = bsPdv.ECFBLO.It_ecf.LeCooAtual(out int cooAtualECF);
                                                            if (bsPdv.Pdv.ItEcf == "DRGEN")
                                                            {
                                                                // A COO read with no errors shows the printer is
                                                                // answering, so the paper error flag is dropped.
                                                                if (resultaVerificaCoo.Erros.Count == 0)
                                                                    bErroPapel = false;
                                                            }

                                                            int modoTreinamentoAtivo = (Status.ModoTreinamentoAtivo ? 1 : 0);

                                                            // Picks the sale with the highest id in the current
                                                            // mode; Rows[0] needs at least one row, and an empty
                                                            // table throws into the outer catch.
                                                            DataTable dtCoo = bsPdv.dbLocal.GetDataTable($@"SELECT COO, id_pdv_venda_cf FROM PDV_VENDA_CF WHERE ID_PDV_VENDA_CF = (SELECT MAX(ID_PDV_VENDA_CF) FROM PDV_VENDA_CF where treinamento = {modoTreinamentoAtivo})");


                                                            // Replaces the idVenda from VerificaCOOVenda with
                                                            // the id of this highest-id sale, and that sale is
                                                            // the one cancelled below.
                                                            idVenda = dtCoo.Rows[0]["id_pdv_venda_cf"].ToString().ToInt32();
                                                            int cooBanco = dtCoo.Rows[0]["COO"].ToString().ToInt32();

                                                            // A nonzero COO, no paper error and a clean read are
                                                            // required to compare COOs; if any one fails, the
                                                            // else branch cancels in the database anyway.
                                                            if (cooAtualECF != 0 && !bErroPapel && resultaVerificaCoo.Erros.Count == 0)
                                                            {
                                                                // A printer COO past the stored one, e.g. 1235
                                                                // against 1234, is taken as the cancellation having
                                                                // been printed, so the sale is cancelled locally.
                                                                if (cooAtualECF > cooBanco)
                                                                {
                                                                    //Se o cupom foi cancelado no ECF, cancela o cupom no sistema
                                                                    this.CancelaCupomSistema(justificativaCanc, dataHoraCanc, idVenda);
                                                                    retorno = true;
                                                                    repetir = false;
                                                                }
                                                                else
                                                                {
                                                                    // A yes answer sets repetir and the loop starts
                                                                    // over; a no answer only writes a log and leaves
                                                                    // retorno false.
                                                                    repetir = bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro no cancelamento do cupom" + Environment.NewLine + "Deseja tentar novamente?", false);
                                                                    if (repetir == false)
                                                                    {
                                                                        FNC.GravaLogInfo("Erro ao cancelar venda no banco de dados. Coo != cooMax. " + Environment.NewLine +
                                                                                     "Cancelado pelo operador");
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {

                                                                //Se o cupom foi cancelado no ECF, cancela o cupom no sistema
                                                                this.CancelaCupomSistema(justificativaCanc, dataHoraCanc, idVenda);
                                                                // Reached when the COO could not be read, read as 0
                                                                // or a paper error was flagged; the database cancel
                                                                // still happens.
                                                                retorno = true;
                                                                repetir = false;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Code 162 ends this pass with no database change
                                                        // and retorno false.
                                                        repetir = false;
                                                    }

                                                }
                                            }
                                        }

                                    }

                                    else
                                    {
                                        // Reached when the printer COO differs from the stored one
                                        // or could not be read. It loads every payment of the
                                        // newest sale that has payment rows, with the sale COO and
                                        // cancelled flag.
                                        StringBuilder sqlflgrafico = new StringBuilder();
                                        sqlflgrafico.AppendLine(@"select  pvcp.id_forma_pgto as IdForma, pvcp.vlr_pago as ValorPago,
                                                                    pvc.coo as coo,
                                                                    pvcp.TEF as TEF,
                                                                    pvc.cancelado ");
                                        sqlflgrafico.AppendLine("from pdv_venda_cf_pgto   pvcp ");
                                        sqlflgrafico.AppendLine("inner join pdv_venda_cf  pvc on ");
                                        sqlflgrafico.AppendLine("pvc.id_pdv_venda_cf = pvcp.id_pdv_venda_cf ");
                                        sqlflgrafico.AppendLine("where pvcp.id_pdv_venda_cf = ");
                                        sqlflgrafico.AppendLine("(select max(id_pdv_venda_cf) from pdv_venda_cf_pgto)");


                                        // Set when any payment row has TEF "1", or, for ItEcf
                                        // "BMGEN" or "BM2100", when the sale is flagged cancelled;
                                        // it enables card reversal and the later database cancel.
                                        bool flgrafico = false;
                                        DataTable dtTef = bsPdv.dbLocal.GetDataTable(sqlflgrafico.ToString());
                                        // The loop stops at the first row that sets the flag; with
                                        // no payment rows the flag stays false.
                                        for (int idTef = 0; idTef < dtTef.Rows.Count; idTef++)
                                        {
                                            if (dtTef.Rows[idTef]["TEF"].ToString() == "1")
                                            {
                                                flgrafico = true;
                                                break;
                                            }
                                            //Se for Bematech e pagamento estiver cancelado
                                            if (bsPdv.Pdv.ItEcf == "BMGEN" ||
                                                bsPdv.Pdv.ItEcf == "BM2100")
                                            {
                                                if (dtTef.Rows[idTef]["cancelado"].ToString() == "1")
                                                {
                                                    flgrafico = true;
                                                    break;
                                                }
                                            }
                                        }


                                        // Reverses one COO at a time: with cooMax 100 and cooECF
                                        // 103 it calls EstornaCcd for 101, 102 and 103, stopping
                                        // early on code 121. If cooECF is not above cooMax,
                                        // nothing runs.
                                        if (bsPdv.Pdv.ItEcf == "EGGEN" && flgrafico)
                                        {
                                            for (int i = cooMax; i < cooECF; i++)
                                            {
                                                resulta = bsPdv.ECFBLO.It_ecf.EstornaCcd(i + 1, null);
                                                if (resulta.Retorno.Codigo == 121) break;
                                            }
                                        }

                                        // Here one reversal is sent per payment row, using that
                                        // row's payment form, amount and COO instead of the COO
                                        // gap; code 121 stops the loop.
                                        if (bsPdv.Pdv.ItEcf.Equals("EPGEN") && flgrafico)
                                        {
                                            foreach (DataRow dr in dtTef.Rows)
                                            {
                                                int coo = dr["coo"].ConvertTo<int>();
                                                int idForma = dr["idforma"].ConvertTo<int>();
                                                decimal vlrPago = dr["valorpago"].ConvertTo<decimal>();
                                                resulta = bsPdv.ECFBLO.It_ecf.EstornaCcd(idForma, vlrPago, coo);
                                                if (resulta.Retorno.Codigo == 121) break;
                                            }

                                        }

                                        // Walks the COO gap and the payment rows in step: COO i +
                                        // 1 is paired with row idRow, so the first extra COO uses
                                        // the first payment row.
                                        if ((bsPdv.Pdv.ItEcf.Equals("BMGEN") || bsPdv.Pdv.ItEcf.Equals("BM2100")) && flgrafico)
                                        {
                                            int idRow = 0;
                                            for (int i = cooMax; i < cooECF; i++)
                                            {
                                                int idForma = dtTef.Rows[idRow]["IDFORMA"].ToString().ToInt32();
                                                decimal vlrPago = dtTef.Rows[idRow]["VALORPAGO"].ToString().ToDecimal();
                                                int coo = dtTef.Rows[idRow]["COO"].ToString().ToInt32();

                                                resulta = bsPdv.ECFBLO.It_ecf.EstornaCcd(idForma, vlrPago, coo, i + 1, null);
                                                if (resulta.Retorno.Codigo == 121) break;
                                                idRow++;
                                            }
                                        }

                                        // Same stepping as the previous block but selected by
                                        // MarcaEcf instead of ItEcf.
                                        if (bsPdv.Pdv.MarcaEcf.Equals("SWEDA") && flgrafico)
                                        {
                                            //QUANDO O SISTEMA CAI EM UMA IMPRESSORA SWEDA, A IMPRESSORA CANCELA COMO FORMA DE PAGAMENTO CARTAO NÃO APRESENTANDO O MESMO O ERRO DE 
                                            //"249 - REDE NAO ESTORNADA
                                            //SE FOR SWEDA ESTORNA COM O COD 252
                                            int idRow = 0;
                                            for (int i = cooMax; i < cooECF; i++)
                                            {
                                                int idForma = dtTef.Rows[idRow]["IDFORMA"].ToString().ToInt32();
                                                decimal vlrPago = dtTef.Rows[idRow]["VALORPAGO"].ToString().ToDecimal();
                                                int coo = dtTef.Rows[idRow]["COO"].ToString().ToInt32();

                                                resulta = bsPdv.ECFBLO.It_ecf.EstornaCcd(idForma, vlrPago, coo, i + 1, null);
                                                if (resulta.Retorno.Codigo == 121) break;
                                                idRow++;
                                            }
                                        }


                                        // The printer cancel runs after any reversals, whether or
                                        // not the flag was set.
                                        resulta = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();  //Cancela o cupom no ECF

                                        // Code 1 means the printer accepted the cancel; the
                                        // database is changed only when the flag is also set.
                                        if (resulta.Retorno.Codigo == 1)
                                        {
                                            //Se o flag grafico tiver ligado, cancela o cupom no sistema
                                            if (flgrafico)
                                            {
                                                // Uses the idVenda that VerificaCOOVenda set before
                                                // it returned false, which is the latest sale by
                                                // emission time in the current mode.
                                                CancelaCupomSistema(justificativaCanc, dataHoraCanc, idVenda);
                                            }
                                            else
                                            {
                                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                                {
                                                    bsPdv.TECBLO.MsgVerifiqueTela();
                                                }
                                                // Without the flag the printer cancel stands but the
                                                // database keeps the sale active, and the operator
                                                // is told about the COO difference.
                                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "A venda não pode ser cancelada no sistema diferença de COO entre ECF e banco de dados" });

                                                FNC.GravaLogInfo(" A função Cancela Cupom retornou erro: A venda não pode ser cancelada no sistema diferença de COO entre ECF e banco de dados");

                                            }

                                        }
                                        else
                                        {
                                            //Se o cancelamento falhar, abre uma tela mostrando o erro para o operador.
                                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                            {
                                                bsPdv.TECBLO.MsgECF();
                                            }

                                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, resulta.Erros);
                                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal", resulta.Erros);
                                        }

                                        // Clears the current sale's product list; retorno is
                                        // forced false here, so the remote cancel never runs from
                                        // this branch even after a database cancel.
                                        bsPdv.VendaPdv.listaProd = new List<Produto>();
                                        retorno = false;

                                        repetir = false;
                                    }
                                }
                                else
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgECF();
                                    }

                                    // Any status other than 264 shows the printer's own message
                                    // and ends the pass with retorno false.
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string> { resulta.Retorno.Mensagem.ToString() });
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal, " + resulta.Retorno.Mensagem.ToString());
                                }
                            }
                            else
                            {
                                //O último documento emitido não é um cupom fiscal cancelável, avisa ao usuario.
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    // Reached when VerificaUltimoDoc returned false, for example
                                    // when a sangria was issued after the last receipt.
                                    bsPdv.TECBLO.MsgVerifiqueTela();
                                }

                                bsPdv.ExibirTelaMsg(new List<string> { "O último documento não é cancelável." });
                            }
                        }
                        else if (bsPdv.Pdv.UsaSat)
                        {
                            //Abre tela de últimas vendas para cancelar.
                            int idVendaSat = bsPdv.TelaUltimasVendas(ModoFrmUltimasVendas.Cancelamento);


                            // The justification and processing screens are shown only after a sale
                            // is chosen.
                            if (idVendaSat > 0)
                            {
                                //Justificativa do cancelamento
                                justificativaCanc = bsPdv.ExibirTelaJustificativaCancelamento(0, "Justificativa de Cancelamento de Venda");
                                bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string> { "Cancelando venda" });

                                //Cancela venda na impressora e retorna COO para cancelar no banco de dados
                                if (!bsPdv.SATBLO.CancelamentoSAT(digitado, idVendaSat, out infoRetornoCuponsSat))
                                {
                                    // The SAT cancel failed, so nothing changes in the database.
                                    retorno = false;
                                }
                                else
                                {
                                    DataSet ds = new DataSet();
                                    try
                                    {
                                        string strSql;

                                        // The digitado field decides whether idVendaSat is matched
                                        // as a COO or as an id; both queries take the newest row
                                        // that is not yet cancelled.
                                        if (digitado)
                                            strSql = "select first 1 id_pdv_venda_cf from pdv_venda_cf where coo = " + Convert.ToInt64(idVendaSat) + " and cancelado = 0  order by id_pdv_venda_cf desc";
                                        else
                                            strSql = "select first 1 id_pdv_venda_cf from pdv_venda_cf where id_pdv_venda_cf = " + Convert.ToInt64(idVendaSat) + " and cancelado = 0 order by id_pdv_venda_cf desc";

                                        ds = bsPdv.dbLocal.GetDataSet(strSql);
                                        // Stored so the remote cancel can find the sale; an empty
                                        // result leaves whatever GetCell returns for no row.
                                        idVenda = ds.GetCell<int>();
                                        // The SAT query key and QR-code signature returned by the
                                        // cancel are passed on and written to the cancellation
                                        // file.
                                        CancelaCupomSistema(justificativaCanc, dataHoraCanc, ds.GetCell<int>(), infoRetornoCuponsSat.ChaveConsulta, infoRetornoCuponsSat.assinaturaQRCode);
                                    }
                                    catch (Exception ex)
                                    {
                                        // The SAT cancel has already succeeded here, so only the
                                        // local update failed; the error is shown and logged.
                                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro ao cancelar venda no banco de dados" });

                                        FNC.GravaLogInfo("Erro ao cancelar venda SAT no banco de dados: " + ex.Message);
                                    }

                                    // Set true whenever the SAT cancel succeeded, even if the
                                    // database step threw in the block above.
                                    retorno = true;
                                }

                                // Closed here as well as at the common close after the branches.
                                bsPdv.FechaTelaProcesso();
                            }
                        }
                        else if (bsPdv.Pdv.UsaNFCE)
                        {
                            //Abre tela de últimas vendas para cancelar.
                            int idVendaNfce = bsPdv.TelaUltimasVendas(ModoFrmUltimasVendas.Cancelamento);

                            // Zero or less means no sale was picked; idVenda stays 0 on this path,
                            // so the remote cancel never runs for NFC-e.
                            if (idVendaNfce > 0)
                            {
                                //Justificativa do cancelamento
                                justificativaCanc = bsPdv.ExibirTelaJustificativaCancelamento(0, "Justificativa de Cancelamento de Venda");
                                bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string> { "Cancelando venda" });

                                int cooVenda = 0;
                                // In training mode no NFC-e cancel is sent; the chosen id itself
                                // is passed as numCupom for a database-only cancel.
                                if (Status.ModoTreinamentoAtivo)
                                {
                                    cooVenda = idVendaNfce;
                                    string strSql = "select treinamento, VLR_TOTAL, coo "
                                                    + " from pdv_venda_cf where id_pdv_venda_cf = '" + idVendaNfce + "' "
                                                    + " AND treinamento = 1";

                                    DataTable dtt = bsPdv.dbLocal.GetDataTable(strSql);
                                    if (!dtt.IsNull() && dtt.Rows.Count > 0)
                                    {
                                        // Read from the training row and used only for the
                                        // cancellation slip on dual setups.
                                        int coo = dtt.GetRowCell<int>(0, "coo");
                                        decimal vlrTotal = dtt.GetRowCell<decimal>(0, "VLR_TOTAL");
                                        if (bsPdv.Pdv.UsaDual)
                                            FNC.ImprimeCancelamentoModoTreinamento(coo, vlrTotal);
                                        //Cancelar apenas no banco
                                        this.CancelaCupomSistema(justificativaCanc, dataHoraCanc, cooVenda);

                                        // Training cancel done in the database only.
                                        retorno = true;
                                    }
                                    else
                                    {
                                        // The chosen id has no training row, so nothing is
                                        // cancelled.
                                        retorno = false;
                                    }


                                }

                                else

                                {
                                    // The value returned in cooVenda is passed as numCupom, which
                                    // CancelaCupomSistema compares with id_pdv_venda_cf.
                                    if (bsPdv.NFCEBLO.CancelamentoNFCe(idVendaNfce, true, out cooVenda) == true)
                                    {
                                        this.CancelaCupomSistema(justificativaCanc, dataHoraCanc, cooVenda);
                                        retorno = true;
                                    }
                                    else
                                    {
                                        retorno = false;
                                    }

                                }

                            }
                        }
                        else //(feita inicialmente para a venda direta (sat)
                        {
                            //Cancelar pela tela de venda direta
                            int idVendaCanc = this.RetornaUltimaVenda(1);
                            // The newest sale id is offered as the default number, so confirming
                            // it targets the latest sale.
                            decimal nrVenda = bsPdv.PedeValor("Cancelamento de venda", "", "Digite o número do cupom", "", true, idVendaCanc.ToDecimal(), decimal.Zero);

                            // This training lookup only controls the justification screen and the
                            // training slip; the database cancel below runs whether or not it
                            // finds a row.
                            string strSql = "select treinamento, VLR_TOTAL, coo "
                                                + " from pdv_venda_cf where id_pdv_venda_cf = '" + nrVenda + "' "
                                                + " AND treinamento = 1";
                            DataTable dtt = bsPdv.dbLocal.GetDataTable(strSql);
                            // With no training row, no justification is asked and no processing
                            // screen is opened, so the cancel is recorded with an empty
                            // justification.
                            if (!dtt.IsNull() && dtt.Rows.Count > 0)
                            {
                                //Justificativa do cancelamento
                                justificativaCanc = bsPdv.ExibirTelaJustificativaCancelamento(0, "Justificativa de Cancelamento de Venda");
                                bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string> { "Cancelando venda" });

                                int coo = dtt.GetRowCell<int>(0, "coo");
                                decimal vlrTotal = dtt.GetRowCell<decimal>(0, "VLR_TOTAL");
                                if (bsPdv.Pdv.UsaDual)
                                    FNC.ImprimeCancelamentoModoTreinamento(coo, vlrTotal);

                            }

                            // Entering 0 leaves idVenda 0, which skips the remote cancel, and
                            // makes CancelaCupomSistema take the latest sale of the open cash day.
                            idVenda = nrVenda.ToInt32();
                            this.CancelaCupomSistema(justificativaCanc, dataHoraCanc, nrVenda.ToInt32());
                            // This branch always reports success, even when CancelaCupomSistema
                            // found nothing to cancel.
                            retorno = true;
                        }
                        
                        // Common close for every branch that did not return early.
                        bsPdv.FechaTelaProcesso();

                        // Runs only after a successful pass with a sale id set, which here means
                        // the ECF paths that call CancelaCupomSistema directly, the SAT path and
                        // the database-only branch.
                        if (retorno)
                            CancelamentoVendaDiretaRemota(idVenda);
                    }
                    while (repetir);
                }
            }
            catch 
            {
               
                // Shown on the reduced keyboard display as well as the normal window; retorno is
                // returned unchanged.
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.ExibirTexto("Erro ao cancelar o cupom.", "pressione <esc> para continuar");
                }
                bsPdv.ExibirTelaMsg(new List<string>{"Erro ao cancelar o cupom."});
            }

            return retorno;
        }

        /// <summary>
        /// Sends a remote cancellation package with every item of the sale, but only when
        /// ImpressaoRemotaVendaDireta is on and idVenda is positive.
        /// </summary>
        private void CancelamentoVendaDiretaRemota(int idVenda)
        {
            if (bsPdv.Pdv.ImpressaoRemotaVendaDireta && idVenda > 0)
            {
                bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string> { "Gerando pacote de cancelamento remoto" });

                try
                {
                    // One Prod per item row; errors while building or sending are logged and the
                    // processing screen is still closed.
                    List<Draberix.Solus.Prod> lista = new List<Draberix.Solus.Prod>();
                    // Loads all items of the sale, including those already cancelled, so each one
                    // appears in the package.
                    string SQL = @"select cod_barra, id_produto, descricao, und, id_pdv_venda_cf_item, cancelado, cod_montagem, id_vendedor, cod_barra_embalagem, id_embalagem, qtde, vlr_liquido_total, vlr_unit from pdv_venda_cf_item where id_pdv_venda_cf = " + idVenda;

                    DataSet dsitens = bsPdv.dbLocal.GetDataSet(SQL);
                    for (int i = 0; i < dsitens.Tables[0].Rows.Count; ++i) //enquanto houver produtos a buscar no banco de dados
                    {
                        Draberix.Solus.Prod prod = new Draberix.Solus.Prod();

                        prod.CodBarra = dsitens.GetRowCell<string>(i, "cod_barra");
                        prod.CodProd = dsitens.GetRowCell<int>(i, "id_produto");
                        prod.Descricao = dsitens.GetRowCell<string>(i, "descricao");
                        prod.DescricaoPDV = dsitens.GetRowCell<string>(i, "descricao");
                        prod.Unidade = dsitens.GetRowCell<string>(i, "und");
                        prod.TAG = dsitens.GetRowCell<int>(i, "id_pdv_venda_cf_item");
                        // The caller has already run CancelaCupomSistema, which marks every item
                        // cancelado = 1, so after a successful local cancel each item comes out
                        // inactive here.
                        prod.Ativo = !Convert.ToBoolean(dsitens.GetRowCell<bool>(i, "cancelado"));
                        prod.IdMontagem = dsitens.GetRowCell<int>(i, "cod_montagem");
                        prod.CodVendedor = dsitens.GetRowCell<int>(i, "id_vendedor");
                        prod.CodBarraEmbalagem = dsitens.GetRowCell<string>(i, "cod_barra_embalagem");
                        prod.IdEmbalagem = dsitens.GetRowCell<int>(i, "id_embalagem");
                        prod.Qtde = dsitens.GetRowCell<decimal>(i, "qtde");
                        prod.VlrTotal = dsitens.GetRowCell<decimal>(i, "vlr_liquido_total");
                        prod.VlrVenda = dsitens.GetRowCell<decimal>(i, "vlr_unit");
                        // TipoProduto and Origem are set to the same fixed values for every item
                        // in the package.
                        prod.TipoProduto = 1;
                        prod.Origem = -1;
                        lista.Add(prod);
                    }

                    // A sale with no item rows sends nothing.
                    if (lista.Count > 0)
                    {
                        // The sale COO from the header row is the number passed to the remote
                        // cancel.
                        DataSet dsCoo = bsPdv.dbLocal.GetDataSet("select coo from pdv_venda_cf where id_pdv_venda_cf = " + idVenda);
                        bsPdv.ImpRemotaCancelaVenda(dsCoo.GetCell<int>(), 0, "", lista, true);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is only logged; the cancellation already done locally is not
                    // undone.
                    FNC.GravaLogInfo("Erro no método BsVenda.CancelamentoVendaDiretaRemota" + ex.Message);
                }

                // Closed whether the package was sent, skipped for lack of items or failed.
                bsPdv.FechaTelaProcesso();
            }
                
        }
        /// <summary>
        /// Returns the newest sale id when tipoVenda is 1, the newest COO when 2, and the newest
        /// NFC-e numero otherwise; any error yields 0.
        /// </summary>
        private int RetornaUltimaVenda(int tipoVenda)
        {
            int retorno = 0;
            string strSql = "";
            DataSet ds = new DataSet();

            try
            {
                // Both sale queries order by id_pdv_venda_cf, so the newest sale means the one
                // with the highest id.
                if (tipoVenda == 1)
                {
                    strSql = "select first 1 id_pdv_venda_cf from pdv_venda_cf order by id_pdv_venda_cf desc";
                    ds = bsPdv.dbLocal.GetDataSet(strSql);
                    retorno = ds.GetCell<int>();
                }
                else if (tipoVenda == 2)
                {
                    strSql = "select first 1 coo from pdv_venda_cf order by id_pdv_venda_cf desc";
                    ds = bsPdv.dbLocal.GetDataSet(strSql);
                    retorno = ds.GetCell<int>();
                }
                else
                {
                    // This query reads the NFC-e table, still ordered by the sale id.
                    strSql = "select first 1 numero from pdv_venda_cf_nfce order by id_pdv_venda_cf desc";
                    ds = bsPdv.dbLocal.GetDataSet(strSql);
                    retorno = ds.GetCell<int>();
                }
            }
            catch {}
            


            return retorno;
        }

        /// <summary>
        /// Verificar se o último cupom fiscal foi cancelado
        /// </summary>
        /// <returns></returns>
        private bool VerificaUltimoDoc(out bool cfCancelado)
        {
            bool retorno = false;
            cfCancelado = false;
            try
            {
                //Verifica se o último documento emitido no sistema é um Cupom Fiscal
                DataSet ds = new DataSet();

                // Only the fiscal receipt query is limited to the current mode; the other three
                // tables are read without that filter.
                int modoTreinamentoAtivo = (Status.ModoTreinamentoAtivo ? 1 : 0);


                //Busca apenas os cupons do modo atual (treinamento ou não)
                string strSql = "select first 1 * from pdv_venda_cf where treinamento = " + modoTreinamentoAtivo + " order by datahora_emissao desc";
                DataTable dtb = bsPdv.dbLocal.GetDataTable(strSql);
                // Named so it can be found and removed by name later; it is added to the set only
                // when it has a row.
                dtb.TableName = "pdv_venda_cf";
                if (dtb.Rows.Count > 0)
                    ds.Tables.Add(dtb);

                // The two lists are parallel: index i pairs each table with the column used to
                // find its newest row.
                List<string> lTabelas = new List<string> {"pdv_venda_cnf", "pdv_sangria", "pdv_suprimento"};
                List<string> lCampoOrd = new List<string> {"id_pdv_venda_cnf", "id_pdv_sangria", "id_pdv_suprimento"};
                strSql = @"select first 1 * from {0} order by {1} desc ";

                // Each table is added only if it has a row, so the set holds between zero and four
                // tables.
                for (int i = 0; i < lTabelas.Count; i++)
                {
                    dtb = bsPdv.dbLocal.GetDataTable(string.Format(strSql, lTabelas[i], lCampoOrd[i]));
                    dtb.TableName = lTabelas[i];
                    if (dtb.Rows.Count > 0)
                        ds.Tables.Add(dtb);
                }


                // The fiscal table is added first, so it sits at index 0 only when a fiscal
                // receipt exists; otherwise the result stays false.
                if (ds.Tables.Count >= 2) //Mais de um documento
                {
                    if (ds.Tables[0].TableName.Equals("pdv_venda_cf"))
                    {
                        DataTable dtRef = ds.Tables["pdv_venda_cf"];
                        // Removed so ValidaEmissaoDocSistema compares the receipt only against the
                        // other documents.
                        ds.Tables.Remove("pdv_venda_cf");
                        // cfCancelado is set even when the time check fails, but the caller reads
                        // it only after a true result.
                        cfCancelado = dtRef.GetCell<int>("cancelado").ToBool();

                        // Example: receipt at 10:00 and sangria at 10:05 gives false, and the
                        // operator is told the last document cannot be cancelled.
                        if (dtRef.Rows.Count > 0 &&
                            this.ValidaEmissaoDocSistema(dtRef, ds))
                        {
                            retorno = true;
                        }
                    }
                }
                else if (ds.Tables.Count == 1 && ds.Tables[0].TableName.Equals("pdv_venda_cf"))
                {
                    // With no other documents at all, the receipt counts as the latest.
                    cfCancelado = ds.Tables[0].GetCell<int>("cancelado").ToBool();
                    retorno = true;
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso("Erro no método:VerificaUltimoDoc " + ex);
            }

            return retorno;
        }

        /// <summary>
        /// Verifica o COO do cupom a ser cancelado
        /// </summary>
        /// <param name="CooECF">COO atual do ECF</param>
        /// <param name="CooMax">COO do último cupom no banco de dados</param>
        /// <param name="idVenda">Id do último cupom no banco de dados</param>
        /// <returns></returns>
        public bool VerificaCOOVenda(ref int CooECF, ref int CooMax, out int idVenda)
        {
            // Assigned before anything else, so the caller gets the sale id even when the result
            // is false.
            idVenda = 0;

            var modoTreinamentoAtivo = (Status.ModoTreinamentoAtivo ? 1 : 0);

            //Verificar COO do último cupom no banco de dados e no ECF
            DataTable dt =
                bsPdv.dbLocal.GetDataTable(
                    $"SELECT COO, id_pdv_venda_cf FROM PDV_VENDA_CF WHERE ID_PDV_VENDA_CF = (SELECT first 1 ID_PDV_VENDA_CF FROM PDV_VENDA_CF where treinamento = {modoTreinamentoAtivo} order by datahora_emissao desc)");
            // Rows[0] needs at least one sale in the current mode; there is no catch here, so an
            // empty table throws to the caller's catch.
            CooMax = dt.Rows[0]["COO"].ToString().ToInt32();
            idVenda = dt.Rows[0]["id_pdv_venda_cf"].ToString().ToInt32();

            //Caso for impressora emulador ou modo treinamento, não comunica com o ECF.
            if (bsPdv.Pdv.ItEcf.ToLower() == "emulador" || Status.ModoTreinamentoAtivo)
            {
                // CooECF is left as the caller passed it, which is 0 from CancelaCupom.
                return true;
            }
            else
            {

                CooECF = 0;

                // The out value is kept even on a failed read and later bounds the caller's
                // reversal loops.
                RetornoIF res = bsPdv.ECFBLO.It_ecf.LeCooAtual(out CooECF); //8 estado


                if (res.Retorno.Codigo == 1)
                {

                    // Example: printer 1238 and stored 1238 gives true; printer 1240 and stored
                    // 1238 gives false, which sends the caller into the reversal branch covering
                    // COOs 1239 and 1240.
                    if (CooECF == CooMax)
                        return true;
                }

                // Reached on a failed read or different COOs.
                return false;
            }

        }

        /// <summary>
        /// Valida se existe emissao de documento posterior ao ultimo cupom fiscal
        /// </summary>
        /// <param name="tb">Tabela do ultimo cupom fiscal</param>
        /// <param name="dataSet">Dataset com as tabelas: sangria, suprimento e comprovante nao fiscal.</param>
        /// <returns></returns>
        private bool ValidaEmissaoDocSistema(DataTable tb, DataSet dataSet)
        {
            bool retorno = false;
            foreach (DataTable dt in dataSet.Tables)
            {
                // Each table holds only its newest row, so the first cell is that document's
                // emission time.
                if (tb.GetCell<DateTime>("datahora_emissao") > dt.GetCell<DateTime>("datahora_emissao"))
                {
                    retorno = true;
                }
                else
                {
                    retorno = false;
                    // The first table that is not older ends the check.
                    break;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Grava o cancelamento no sistema
        /// </summary>
        public void CancelaCupomSistema(string justificativaCancelamento, DateTime dataHoraEmissao, int numCupom = 0, string chaveAcesso = "", string assinaturaQrCode = "")
        {
            try
            {
                //Formata a string de pesquisa da data
                string auxData = DBValue.StrDbValue(bsPdv.dbLocal.Provider, DbType.Date, bsPdv.AberturaCx.DataMovto, false);


                string strSql = "";

                //Busca id do ultimo cupom (Caso não tenha informado um número de cupom)
                if (numCupom == 0)
                {
                    // numCupom 0 takes the highest id of the day, which is how a typed sale number
                    // of 0 cancels the latest sale.
                    strSql = "select first 1 id_pdv_venda_cf, cancelado, coo, datahora_emissao from pdv_venda_cf where id_empresa = " + bsPdv.Empresa.IdEmpresa + " and cod_pdv = " + bsPdv.Pdv.CodPdv.ToQuoted() + " and data_movto = " + auxData + " order by id_pdv_venda_cf desc";
                }
                else
                {
                    // numCupom is compared with id_pdv_venda_cf, not with the COO.
                    strSql = "select id_pdv_venda_cf, cancelado, coo, datahora_emissao from pdv_venda_cf where id_empresa = " + bsPdv.Empresa.IdEmpresa + " and cod_pdv = " + bsPdv.Pdv.CodPdv.ToQuoted() + " and data_movto = " + auxData + " and id_pdv_venda_cf = " + numCupom;
                }

                DataSet ds = bsPdv.dbLocal.GetDataSet(strSql);

                try
                {
                    // No matching row shows that the sale cannot be cancelled and changes nothing.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // A sale already marked cancelled is reported and not processed again.
                        if (ds.GetRowCell<int>(0, "CANCELADO") == 0)
                        {
                            // The items and the file are handled only after the header update
                            // reports success.
                            if (CancelaCupomBanco(ds.GetRowCell<int>(0, "id_pdv_venda_cf")) == true)
                            {
                                CancelaItensCupomBanco(ds.GetRowCell<int>(0, "id_pdv_venda_cf"));

                                int Coo = ds.GetRowCell<int>(0, "coo");
                                // The dataHoraEmissao parameter carries the caller's cancellation
                                // time, while dtEmissao is the sale's own emission time; both are
                                // passed to the file.
                                DateTime dtEmissao = ds.GetRowCell<DateTime>(0, "datahora_emissao");

                                //Chamar o método que gera o arquivo de cancelamento, para fazer o controle da transmissao dos cupons cancelados
                                GravaArquivoCancelamento(justificativaCancelamento, Coo, dataHoraEmissao,
                                                         dtEmissao, true, chaveAcesso, assinaturaQrCode);
                            }
                        }
                        else
                        {
                            bsPdv.ExibirTelaMsg(new List<string> { "Venda já cancelada" });
                        }
                    }
                    else
                    {
                        bsPdv.ExibirTelaMsg(new List<string> { "A venda não pode ser cancelada." });
                    }
                }
                catch
                {
                    // The message names the sale id from the first row of the lookup.
                    bsPdv.ExibirTelaMsg(new List<string> { "A venda " + ds.GetRowCell<int>(0, "id_pdv_venda_cf") + " não pode ser cancelada." });
                }
            }
            catch
            {
                // Catches failures while building or running the lookup query.
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao cancelar o cupom no banco." });
            }
        }

        /// <summary>
        /// Cancela o cupom no banco de dados local
        /// </summary>
        /// <returns>Retorna se teve sucesso ao cancelar o cupom</returns>
        public static bool CancelaCupomBanco(int idVenda)
        {
            bool resultado = true;
            try
            {

                // The time comes from the database rather than the local clock, so the change time
                // follows the server.
                String strSql = "UPDATE pdv_venda_cf set cancelado = 1, datahora_alteracao = "
                                  + bsPdv.dbLocal.GetStrDbValue(DbType.DateTime, bsPdv.PDVDAO.RetornaDataHoraBd())
                                 + " where id_pdv_venda_cf = " + idVenda;
                int retorno = bsPdv.dbLocal.ExecuteNonQuery(strSql);
                if (retorno == -1)
                    resultado = false;

            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao cancelar o cupom no banco" });
                resultado = false;
            }
            return resultado;
        }

        /// <summary>
        /// Excluir cupom (Utilizando somente em caso de teste, ou tratamento)
        /// </summary>
        /// <returns></returns>
        public static bool ExcluiCupomBanco(int idVenda)
        {
            bool resultado = true;
            try
            {
                string strSql = "delete from PDV_VENDA_CF_ITEM_TRIBUTACAO where id_pdv_venda_cf = " + idVenda;
                int retorno = bsPdv.dbLocal.ExecuteNonQuery(strSql);

                strSql = "delete from pdv_venda_cf_item where id_pdv_venda_cf = " + idVenda;
                int retorno2 = bsPdv.dbLocal.ExecuteNonQuery(strSql);

                strSql = "delete from pdv_venda_cf where id_pdv_venda_cf = " + idVenda;
                int retorno3 = bsPdv.dbLocal.ExecuteNonQuery(strSql);

                if (retorno == -1 || retorno2 == -1 || retorno3 == -1)
                    resultado = false;

            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao excluir o cupom no banco" });
                resultado = false;
            }
            return resultado;
        }

        /// <summary>
        /// Cancelar os itens do cupom
        /// </summary>
        private static bool CancelaItensCupomBanco(int idVenda)
        {
            bool resultado = true;
            try
            {
                // Items that were already cancelled are updated again without harm, since the
                // value is the same.
                string strSql = "UPDATE pdv_venda_cf_item set cancelado = 1 where id_pdv_venda_cf = " + idVenda;
                int retorno = bsPdv.dbLocal.ExecuteNonQuery(strSql);
                if (retorno == -1)
                    resultado = false;

            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao cancelar o item no banco." });
                resultado = false;
            }
            return resultado;
        }
    }
}
