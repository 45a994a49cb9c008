/*
 * Runs the non-fiscal receipt side of a sale: opening the document, selling its one item,
 * cancelling it, and writing the header, item and payment rows to the local database and to a
 * file. VendeItemCNF is the entry point. It refuses when a sale is already in progress, then calls
 * AbreVendaCNF, which checks the drawer, identifies the customer, opens the document on the ECF
 * device and inserts the header through GravaVendaCNF. After that it registers the item on the
 * printer and through GravaItemCNF. State is shared through partial-class fields such as vendaCnf,
 * itensCnf, coo, gnf, IdPdvVendaCnf and datahora_emissao_cupom, so the header must be inserted
 * before item and payment rows, which reuse IdPdvVendaCnf. CancelaCNF cancels on the printer, then
 * marks the newest row as cancelled through CancelaCNFBancoArquivo, and can also reverse a
 * recharge through CancelamentoElsaVo.
 */
using Draberix.Automacao.ECF;
using Draberix.Automacao.SAT;
using Draberix.Automacao.Dual;
using Draberix.Automacao.TEF;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Web.Services;
using System.Web.Services.Description;
using PDV.DL.Tabelas;
using Draberix.Solus.GT.SatCFe;
using Draberix.Solus.GT;
using Draberix.Solus.GF;
using Draberix.Framework.Data;

namespace PDV.BL
{
    public partial class BsVenda
    {
        /// <summary>
        /// Opens a CNF and stores its header. It returns false when the drawer status check fails,
        /// when the printer refuses to open the document, or when the header insert fails. On
        /// success it sets Status.EmProcessoCnf and Status.EmProcessoVenda; VendeItemCNF checks the
        /// second flag to refuse a second sale.
        /// </summary>
        private bool AbreVendaCNF()
        {
            bool bRetorno = true;
            RetornoIF retorno = new RetornoIF();
            // Taken at the start so the header has an emission time on the Dual path and on the
            // path with no device; the ECF path reads the time again just before opening the
            // document.
            datahora_emissao_cupom = FNC.RetornaDataHoraSistema();

            // Branches by device kind. ECF goes through the drawer check, customer capture and
            // opening on the printer. Dual with SAT or NFCE only checks the drawer. Any other
            // configuration goes straight to the header insert below.
            if (bsPdv.Pdv.UsaEcf)
            {
                #region Solicita abertura da gaveta
                if (bsPdv.Pdv.UsaGaveta)
                {
                    retorno = bsPdv.ECFBLO.It_ecf.RetornaStatus(14);

                    // Any status code other than 306 blocks the sale. A code of 0 is also written
                    // to the log before the message is shown.
                    if (retorno.Retorno.Codigo != 306)
                    {
                        // Exibe msg pdv na tela do TDR
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgECF();
                        }
                        if (retorno.Retorno.Codigo == 0)
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(14)", retorno.Erros);

                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string>() { retorno.Retorno.Mensagem });
                        return false;
                    }
                }
                #endregion

                #region Captura de Informações do Cliente
                // The identification result goes into bRetorno. When it is false, the consumer
                // block below is skipped, but the printer is still opened: bRetorno is set again
                // from the opening result, so identification alone does not stop the ECF path.
                bRetorno = bsPdv.IdentificaConsumidor(true, true);
                #endregion

                #region Leitor
                if (bsPdv.Pdv.UsaLeitor)
                {
                    string dh = "";
                    // The value read into dh is not used anywhere else in this method.
                    bsPdv.LEITORBLO.It_leitor.LePorta(out dh);
                }
                #endregion

                #region Dados do consumidor
                ConsumidorIF consumidor = new ConsumidorIF();
                // LimpaCPFCNPJ is used only to test for emptiness; the raw value of Cnpj or Cpf is
                // what goes into consumidor.CpfCnpj. CNPJ takes precedence, so a customer with
                // both documents gets the CNPJ on the document.
                string numCnpj = bsPdv.VendaPdv.cadClienteVenda != null ? LimpaCPFCNPJ(bsPdv.VendaPdv.cadClienteVenda.Cnpj) : null;
                string numCpf = bsPdv.VendaPdv.cadClienteVenda != null ? LimpaCPFCNPJ(bsPdv.VendaPdv.cadClienteVenda.Cpf) : null;

                if (bRetorno)
                {
                    if (bsPdv.VendaPdv.cadClienteVenda != null)
                    {
                        if (numCnpj != null && numCnpj != "")
                        {
                            consumidor.CpfCnpj = bsPdv.VendaPdv.cadClienteVenda.Cnpj;
                        }
                        else if(numCpf != null && numCpf != "")
                        {
                            consumidor.CpfCnpj = bsPdv.VendaPdv.cadClienteVenda.Cpf;
                        }
                        consumidor.RazaoSocial = bsPdv.VendaPdv.cadClienteVenda.Nome;
                        // The address is the street and the number joined by one space; a missing
                        // number leaves a trailing space.
                        consumidor.Endereco = bsPdv.VendaPdv.cadClienteVenda.Logradouro + " " + bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco;
                    }
                }
                #endregion

                #region Abertura do Documento GNF
                int gnf = 0;
                int coo = 0;

                FNC.CancelaDocAberto(true, false, false);
                //foi criado esse newdate, pois em uma custom contava a hora que demorava o leitor da balança
                datahora_emissao_cupom = FNC.RetornaDataHoraSistema();
                // The printer returns gnf and coo through out parameters. They are copied into the
                // fields that GravaVendaCNF writes into the header only when the code is 1.
                retorno = bsPdv.ECFBLO.It_ecf.AbreCupomNaoFiscal(consumidor, out gnf, out coo);
                // The printer warning is captured and shown before the result is checked, so it
                // appears for both success and failure.
                bsPdv.CapturaExibeAvisoEcf(retorno);

                // Only code 1 counts as success. Any other code is logged, its errors are shown,
                // and the method returns false before any header row is inserted.
                if (retorno.Retorno.Codigo == 1)
                {
                    bRetorno = true;
                    this.coo = coo;
                    this.gnf = gnf;
                }
                else
                {
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.AbreCupomNaoFiscal", retorno.Erros);

                    // Exibe msg pdv na tela do TDR
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgECF();
                    }
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno.Erros);
                    return false;
                }
                #endregion
            }
            else if (bsPdv.Pdv.UsaDual && (bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE))
            {
                #region Solicitação da abertura da gaveta
                if (bsPdv.Pdv.UsaGaveta)
                {
                    RetornoDual rtDual = new RetornoDual();
                    // On the Dual path only status code 42 blocks the sale. No document is opened
                    // on a device here, so the header gets whatever coo and gnf the fields already
                    // hold.
                    rtDual = bsPdv.DUALBLO.It_ecnf.RetornaStatus(9);
                    if (rtDual.Retorno.Codigo == 42)
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, new List<MensagemDual>() { rtDual.Retorno });
                        return false;
                    }
                }
                #endregion
            }

            // The header insert runs on every path. If it fails, the method returns false even
            // when every earlier step passed.
            if (!GravaVendaCNF(true))
                bRetorno = false;

            // The flags are set only after the header is stored, so a failed insert leaves no sale
            // marked as in progress.
            if (bRetorno)
            {
                Status.EmProcessoCnf = true;
                Status.EmProcessoVenda = true;

                FNC.CupomAberto(true);
            }
            return bRetorno;
        }

        /// <summary>
        /// Sells one product as a CNF. It opens the document, then registers the item on the ECF
        /// when one is used, stores the item row, and adds VlrVenda to the sale subtotal. When
        /// opening fails, it clears EmProcessoVenda and asks the operator whether to try again; a
        /// yes runs the loop once more.
        /// </summary>
        public bool VendeItemCNF(ProdutoCNF produtoCNF)
        {
            bool bRetorno = false;
            bool repete = false;
            RetornoIF retorno = new RetornoIF();
            do
            {
                // A sale already in progress stops the loop at once, and the method returns false.
                if (Status.EmProcessoVenda)
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Existe uma venda aberta." });
                    break;
                }

                bRetorno = AbreVendaCNF();


                //SE VENDA EM ABERTA NA CNF SEGUIU A SEGUINTE ROTINA
                if (bRetorno)
                {
                    if (bsPdv.Pdv.UsaEcf)
                    {
                        // The printer receives the totalizer and the value. Only code 1 leads to
                        // storing the item row.
                        retorno = bsPdv.ECFBLO.It_ecf.RecebeItemCupomNaoFiscal(produtoCNF.Totalizador, produtoCNF.VlrVenda);

                        if (retorno.Retorno.Codigo == 1)
                        {
                            //grava o item do cupom
                            if (GravaItemCNF(produtoCNF))
                            {
                                bRetorno = true;
                                // The running subtotal on bsPdv.VendaPdv grows by the item value
                                // only after the item row is stored.
                                bsPdv.VendaPdv.vlr_subtotal += produtoCNF.VlrVenda;
                                repete = false;
                            }
                        }
                        else
                        {
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RecebeItemCupomNaoFiscal", retorno.Erros);

                            // Exibe msg pdv na tela do TDR
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgECF();
                            }
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno.Erros);
                            bRetorno = false;
                        }
                    }
                    else
                    {
                        //grava o item do cupom
                        if (GravaItemCNF(produtoCNF))
                        {
                            bRetorno = true;
                            bsPdv.VendaPdv.vlr_subtotal += produtoCNF.VlrVenda;
                            repete = false;
                        }
                    }
                }
                else
                {
                    // Clearing EmProcessoVenda lets a retry pass the in-progress check at the top
                    // of the loop. The operator's answer decides whether the loop repeats; a no
                    // ends it with bRetorno false.
                    Status.EmProcessoVenda = false;
                    repete = bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_ECF, "Erro na abertura do CNF." + Environment.NewLine + "Tentar novamente?", true);
                }
            } while (repete);

            return bRetorno;
        }

        /// <summary>
        /// Cancels the current CNF. With an ECF, the printer cancel is tried again for as long as
        /// the operator asks; without one, only the database and file step runs. especial and
        /// recInfoRv are passed on to CancelaCNFBancoArquivo. An exception shows a generic message,
        /// and the method returns whatever bRetorno held at that point.
        /// </summary>
        public bool CancelaCNF(bool especial, bool cancelaRv, bool recInfoRv = false)
        {
            bool bRetorno = false;
            bool continua = false;
            RetornoIF retorno = new RetornoIF();
            try
            {
                //pega a data e hora da emissao do cancelamento
                DateTime dataHoraEmissao = FNC.RetornaDataHoraSistema();

                //cancela a venda no ecf
                if (bsPdv.Pdv.UsaEcf)
                {

                    do
                    {
                        retorno = bsPdv.ECFBLO.It_ecf.CancelaCupomNaoFiscal();

                        // Code 1 means the printer cancelled, so the database and file are
                        // updated. The loop ends even when that update fails, in which case
                        // bRetorno stays false.
                        if (retorno.Retorno.Codigo == 1)
                        {
                            if (CancelaCNFBancoArquivo(dataHoraEmissao, especial, recInfoRv))
                                bRetorno = true;

                            continua = false;
                        }
                        else
                        {
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomNaoFiscal", retorno.Erros);

                            // Exibe msg pdv na tela do TDR
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgECF();
                            }
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno.Erros);

                            #region Apaga erro de cupom cancelado se tiver mais de um erro
                            // When there is more than one error, entries with code 12 are removed
                            // from retorno.Erros. This happens after the message has already been
                            // shown.
                            if (retorno.Erros.Count > 1)
                            {
                                for (int x = 0; x < retorno.Erros.Count; x++)
                                {
                                    if (retorno.Erros[x].Codigo == 12)
                                        retorno.Erros.RemoveRange(x, 1);
                                }
                            }
                            #endregion

                            int coo = 0;
                            // Reads the printer's current COO and compares it with the COO of the
                            // row with the highest ID_PDV_VENDA_CNF. For example, a printer COO of
                            // 1051 against a stored 1050 treats the failed response as a cancel
                            // that did happen, and the local cancel runs. If the table has no
                            // rows, Rows[0] throws and the outer catch shows the generic error.
                            RetornoIF retornoLeCoo = bsPdv.ECFBLO.It_ecf.LeCooAtual(out coo);

                            string sql = " SELECT COO AS COO FROM PDV_VENDA_CNF WHERE ID_PDV_VENDA_CNF = " +
                                         "(SELECT MAX(ID_PDV_VENDA_CNF) FROM PDV_VENDA_CNF)";
                            DataTable dtCnfAtual = bsPdv.dbLocal.GetDataTable(sql);
                            int cooAtual = dtCnfAtual.Rows[0]["COO"].ToString().ToInt32();

                            if (coo > cooAtual)
                            {
                                // Verifica se o cupom realmente não foi cancelado
                                if (CancelaCNFBancoArquivo(dataHoraEmissao, especial, recInfoRv))
                                    bRetorno = true;

                                continua = false;
                            }
                            else
                            {
                                // Equal or lower COO means the cancel is not confirmed. The
                                // operator's answer decides whether the printer cancel is tried
                                // again.
                                continua = bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro no cancelamento do cupom não fiscal" + Environment.NewLine + "Deseja tentar novamente?", false);
                            }
                        }

                        // Runs after every attempt, whether it succeeded or failed.
                        bsPdv.FechaTelaProcesso();
                    } while (continua);
                }
                else
                {
                    //if cancelado com sucesso vai em dianre pois no cupom ecf não
                    if (CancelaCNFBancoArquivo(dataHoraEmissao, especial, recInfoRv))
                        bRetorno = true;
                }

                // Runs whenever cancelaRv is set, whatever the result of the CNF cancel. Passing 0
                // makes CancelamentoElsaVo use the sale's codCompraRV.
                if (cancelaRv)
                    CancelamentoElsaVo(0);
            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string>() { "Erro ao cancelar o cupom não fiscal." });
            }
            return bRetorno;
        }

        /// <summary>
        /// Reverses a recharge through the Synoza service, but only while Status.EmProcessoRV is
        /// set; otherwise it returns false without calling the service. A codCompra of 0 selects
        /// bsPdv.VendaPdv.codCompraRV, and any other value is sent as given. The result of
        /// ConfirmacaoRecarga is what the method returns.
        /// </summary>
        public bool CancelamentoElsaVo(int codCompra)
        {
            bool conseguiu = false;
            try
            {
                if (Status.EmProcessoRV)
                {
                    //Faz a impressão das recargas
                    bool recRepete = true;
                    // Both outcomes below set recRepete to false, so the body runs once.
                    while (recRepete)
                    {
                        bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string>() { "Cancelando recarga" });

                        //seta as informações do web service
                        Exception exc;
                        // On success the proxy is stored in bsPdv.ServicoElsaVo through the out
                        // parameter. On failure the confirmation call is skipped, conseguiu stays
                        // false and the message below is shown.
                        bool bCrRv = FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out bsPdv.ServicoElsaVo, out exc);
                        if (bCrRv)
                        {
                            string msgCancela;

                            if (codCompra == 0)
                            {
                                conseguiu = bsPdv.ServicoElsaVo.ConfirmacaoRecarga(bsPdv.VendaPdv.codCompraRV, 1, out msgCancela);
                            }
                            else
                            {
                                conseguiu = bsPdv.ServicoElsaVo.ConfirmacaoRecarga(codCompra, 1, out msgCancela);
                            }

                            // EmProcessoRV is cleared after any confirmation attempt, whatever it
                            // returned; a failed connection leaves it set.
                            Status.EmProcessoRV = false;
                        }

                        bsPdv.FechaTelaProcesso();

                        if (conseguiu)
                            recRepete = false;
                        else
                        {
                            // The reduced keyboard display is cleared and asked for confirmation
                            // before the screen message, only when it is in use.
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.MsgConfirmacao();
                            }

                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "O crédito da recarga não será efetuado." });
                            recRepete = false;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not shown, and conseguiu is returned as it stood.
                FNC.GravaLogInfo("Falha ao cancelar a elsaVo. Método: CancelamentoElsaVo" +
                    Environment.NewLine + ex);
            }
            return conseguiu;
        }

        /// <summary>
        /// Marks the newest CNF for this company, PDV and movement date as cancelled, then writes
        /// the matching file. It returns true when no such row exists. It returns false when the
        /// row is already cancelled, when the UPDATE returns -1, or on any exception. With
        /// especial, the current vendaCnf file is rewritten with cancelado set to 1; otherwise a
        /// cancel file is written from the stored COO and emission time.
        /// </summary>
        public bool CancelaCNFBancoArquivo(DateTime dataHoraEmissao, bool especial, bool recInfoRv = false)
        {
            bool bRetorno = false;
            try
            {
                // Database time is used for datahora_alteracao. The caller's dataHoraEmissao is
                // kept as the cancel emission time for the file.
                DateTime dataBanco = bsPdv.PDVDAO.RetornaDataHoraBd();

                //sql para pegar a venda em aberto para a data de movimento
                string dataCnf = DBValue.StrDbValue(bsPdv.dbLocal.Provider, System.Data.DbType.Date, bsPdv.AberturaCx.DataMovto, false);
                string sql = "select first 1 id_pdv_venda_cnf, cancelado, coo, datahora_emissao from pdv_venda_cnf where id_empresa = " + bsPdv.Empresa.IdEmpresa.ToString() +
                             " and cod_pdv = " + bsPdv.Pdv.CodPdv.Trim().ToQuoted() + " and data_movto = " + dataCnf + " order by id_pdv_venda_cnf desc";

                DataSet dsCnfAtual = bsPdv.dbLocal.GetDataSet(sql);
                if (dsCnfAtual.Tables[0].Rows.Count > 0)
                {
                    // A row already flagged as cancelled is left untouched and gives false, so
                    // repeating a cancel does not rewrite any file.
                    if (dsCnfAtual.GetRowCell<int>(0, "CANCELADO") == 0)
                    {
                        int idPdvVendaCnf = dsCnfAtual.GetRowCell<int>(0, "id_pdv_venda_cnf");
                        int cooCnf = dsCnfAtual.GetRowCell<int>(0, "coo");
                        DateTime datahoraEmissao = dsCnfAtual.GetRowCell<DateTime>(0, "datahora_emissao");

                        //atualiza o registro da venda cancelada na pdv_venda_cnf
                        sql = "UPDATE pdv_venda_cnf set cancelado = 1, datahora_alteracao = " +
                         bsPdv.dbLocal.GetStrDbValue(DbType.DateTime, dataBanco) +
                         " where id_pdv_venda_cnf = " + idPdvVendaCnf;
                        int iRtn = bsPdv.dbLocal.ExecuteNonQuery(sql);
                        if (iRtn == -1)
                            bRetorno = false;
                        else
                        {
                            //atualiza o arquivo da venda cancelada
                            if (especial)
                            {
                                vendaCnf.cancelado = 1;
                                GravaArquivoCNF();
                                bRetorno = true;
                            }
                            else
                            {
                                if (recInfoRv)
                                    RecuperaVendaCnf();

                                // Receives the caller's cancel time and the stored emission time
                                // of the original sale, in that order.
                                GravaArquivoCancelamento("", cooCnf, dataHoraEmissao, datahoraEmissao, false, "", "");
                                bRetorno = true;
                            }
                        }
                    }
                }
                else
                {
                    bRetorno = true;
                }
            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string>() { "Erro gravar cancelamento no sistema." });
                return false;
            }
            return bRetorno;
        }

        /// <summary>
        /// Reloads the newest cancelled CNF of the current movement date and the first of its item
        /// rows, then writes its file with the current sale's payment list. CancelaCNFBancoArquivo
        /// calls it right after the UPDATE, so the row just flagged is the one found. First throws
        /// on an empty result; the exception is logged and no file is written.
        /// </summary>
        private void RecuperaVendaCnf()
        {
            try
            {
                //pega a venda cnf e seta na variavel global
                string dataCnf = DBValue.StrDbValue(bsPdv.dbLocal.Provider, System.Data.DbType.Date, bsPdv.AberturaCx.DataMovto, false);
                string sql = "select first 1 * from pdv_venda_cnf where id_empresa = " + bsPdv.Empresa.IdEmpresa.ToString() +
                             " and cod_pdv = " + bsPdv.Pdv.CodPdv.Trim().ToQuoted() + " and data_movto = " + dataCnf +
                             " and cancelado = 1 order by id_pdv_venda_cnf desc";
                PDV.DL.Tabelas.pdv_venda_cnf cnf = bsPdv.dbLocal.GetListData<PDV.DL.Tabelas.pdv_venda_cnf>(sql).First();

                if (!cnf.IsNull())
                {
                    sql = "select * from pdv_venda_cnf_item where id_pdv_venda_cnf = " + cnf.id_pdv_venda_cnf.ToString();
                    PDV.DL.Tabelas.pdv_venda_cnf_item item = bsPdv.dbLocal.GetListData<PDV.DL.Tabelas.pdv_venda_cnf_item>(sql).First();

                    GravaArquivoCNF(cnf, item, bsPdv.VendaPdv.FormasList);
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("Falha ao gerar o arquivo de elsaVo. Método: RecuperaVendaCnf" +
                                    Environment.NewLine + ex);
            }
        }

        /// <summary>
        /// Fills the shared vendaCnf and inserts it (abertura true) or updates it (abertura false).
        /// An insert creates a new object and saves the generated key in IdPdvVendaCnf, which the
        /// item, payment and update paths rely on. An update recomputes the totals: for example,
        /// subtotal 100.00 plus surcharge 5.00 minus discount 10.00 gives vlr_total 95.00. A failed
        /// write shows message 87 and returns false.
        /// </summary>
        public bool GravaVendaCNF(bool abertura)
        {
            bool bRetorno = false;
            if (abertura)
            {
                vendaCnf = new DL.Tabelas.pdv_venda_cnf();
            }

            // These fields are set again on both insert and update, so cancelado and encerrado go
            // back to 0 on every call.
            vendaCnf.cancelado = 0;
            vendaCnf.cod_pdv = bsPdv.Pdv.CodPdv.Trim();
            // On the ECF path these are the values AbreVendaCNF saved from the printer; other
            // paths write whatever the fields hold.
            vendaCnf.coo = coo;
            vendaCnf.data_movto = bsPdv.AberturaCx.DataMovto;
            vendaCnf.datahora_alteracao = bsPdv.dbLocal.GetDateTimeServer();
            vendaCnf.datahora_emissao = this.datahora_emissao_cupom;
            // Document order: CNPJ first, then CPF overwrites it when present, then a non-empty
            // Consumidor.CpfCnpj overwrites both. An empty name is stored as CONSUMIDOR, while a
            // null name is stored as null.
            if (cadClienteVenda != null)
            {
                if(!string.IsNullOrEmpty(cadClienteVenda.Cnpj)) vendaCnf.doc_cliente = cadClienteVenda.Cnpj;
                if (!string.IsNullOrEmpty(cadClienteVenda.Cpf)) vendaCnf.doc_cliente = cadClienteVenda.Cpf;
                vendaCnf.id_cliente = cadClienteVenda.IdCliente;
                vendaCnf.nome_cliente = cadClienteVenda.Nome == "" ? "CONSUMIDOR" : cadClienteVenda.Nome;
            }
            if (!Consumidor.IsNull())
            {
                if (Consumidor.CpfCnpj.IsNotNullOrEmpty())
                {
                    vendaCnf.doc_cliente = Consumidor.CpfCnpj;
                }
            }
            vendaCnf.gnf = this.gnf;
            vendaCnf.id_empresa = bsPdv.Empresa.IdEmpresa;
            vendaCnf.id_operador_caixa = bsPdv.OperadorCaixa.IdOperador;
            vendaCnf.num_serie_ecf = bsPdv.Pdv.NumSerieEcf;
            vendaCnf.encerrado = 0;
            
           

            if (abertura)
            {
                vendaCnf.datahora_insercao = bsPdv.dbLocal.GetDateTimeServer();
                int pk = 0;
                bRetorno = bsPdv.PDVDAO.InsereVendaCnf(vendaCnf, out pk);
                this.IdPdvVendaCnf = pk;
            }
            else
            {
                vendaCnf.id_pdv_venda_cnf = IdPdvVendaCnf;
                // The same Acrescimo and Desconto values fill both the unit and the total columns.
                vendaCnf.vlr_acrescimo = bsPdv.VendaPdv.Valores.Acrescimo;
                vendaCnf.vlr_acrescimo_total = bsPdv.VendaPdv.Valores.Acrescimo;
                vendaCnf.vlr_desconto = bsPdv.VendaPdv.Valores.Desconto;
                vendaCnf.vlr_desconto_total = bsPdv.VendaPdv.Valores.Desconto;
                vendaCnf.vlr_subtotal = vlr_subtotal;
                vendaCnf.vlr_total = vlr_subtotal + vendaCnf.vlr_acrescimo - vendaCnf.vlr_desconto;
                vendaCnf.datahora_alteracao = bsPdv.dbLocal.GetDateTimeServer();

                bRetorno = bsPdv.PDVDAO.AtualizaVendaCnf(vendaCnf);
            }
            if (!bRetorno)
            {
                bsPdv.ExibirTelaMsg(87, -1);
            }
            return bRetorno;
        }

        /// <summary>
        /// Inserts one item row linked to IdPdvVendaCnf, so GravaVendaCNF(true) must have run
        /// first. Gross, net and net total all take VlrVenda here. Surcharges and discounts are
        /// stored but not subtracted; AtualizaItemCNF recomputes the net values from them.
        /// numero_item is fixed at 1.
        /// </summary>
        private bool GravaItemCNF(ProdutoCNF prod)
        {
            bool bRetorno = false;
            // Replaces the shared itensCnf; AtualizaItemCNF and GravaArquivoCNF read this object
            // afterwards.
            itensCnf = new pdv_venda_cnf_item();

            DateTime dataHoraServidor = bsPdv.dbLocal.GetDateTimeServer();
            itensCnf.cancelado = prod.cancelado;
            // The item's data_movto takes the system time, while the header uses the cash
            // opening's DataMovto.
            itensCnf.data_movto = FNC.RetornaDataHoraSistema();
            itensCnf.datahora_alteracao = dataHoraServidor;
            itensCnf.datahora_emissao = dataHoraServidor;
            itensCnf.datahora_insercao = dataHoraServidor;
            itensCnf.id_empresa = bsPdv.Empresa.IdEmpresa;
            itensCnf.id_pdv_venda_cnf = this.IdPdvVendaCnf;
            itensCnf.numero_item = 1;
            itensCnf.totalizador = prod.Totalizador.ToUpper();
            itensCnf.vlr_acrescimo = prod.VlrAcrescimo;
            itensCnf.vlr_acrescimo_total = prod.VlrAcrescimoTotal;
            itensCnf.vlr_bruto = prod.VlrVenda;
            itensCnf.vlr_desconto = prod.VlrDesconto;
            itensCnf.vlr_desconto_total = prod.VlrDescontoTotal;
            itensCnf.vlr_liquido = prod.VlrVenda;
            itensCnf.vlr_liquido_total = prod.VlrVenda;

            int pk = 0;
            bRetorno = bsPdv.PDVDAO.InsereVendaCnfItem(itensCnf, out pk);
            produtoCNF.IdPdvVendaCnfItem = pk;
            if (!bRetorno)
            {
                bsPdv.ExibirTelaMsg(87, -1);
            }

            return bRetorno;
        }

        /// <summary>
        /// Updates the shared itensCnf, so GravaItemCNF must have created it first; the row key
        /// comes from prod.IdPdvVendaCnfItem. Net is value plus surcharge minus discount: for
        /// example, 50.00 + 2.00 − 5.00 gives vlr_liquido 47.00. The total variant uses the Total
        /// fields instead. vlr_bruto keeps the value from the insert.
        /// </summary>
        public bool AtualizaItemCNF(ProdutoCNF prod)
        {
            bool bRetorno = false;

            DateTime dataHoraServidor = bsPdv.dbLocal.GetDateTimeServer();
            itensCnf.datahora_alteracao = dataHoraServidor;
            itensCnf.id_pdv_venda_cnf_item = prod.IdPdvVendaCnfItem;
            itensCnf.vlr_acrescimo = prod.VlrAcrescimo;
            itensCnf.vlr_acrescimo_total = prod.VlrAcrescimoTotal;
            itensCnf.vlr_desconto = prod.VlrDesconto;
            itensCnf.vlr_desconto_total = prod.VlrDescontoTotal;
            itensCnf.vlr_liquido = prod.VlrVenda + prod.VlrAcrescimo - prod.VlrDesconto;
            itensCnf.vlr_liquido_total = prod.VlrVenda + prod.VlrAcrescimoTotal - prod.VlrDescontoTotal;

            bRetorno = bsPdv.PDVDAO.AtualizaVendaCnfItem(itensCnf);

            if (!bRetorno)
            {
                bsPdv.ExibirTelaMsg(87, -1);
            }
            return bRetorno;
        }

        /// <summary>
        /// Inserts one payment row per form of payment. After each successful insert, it adds one
        /// condition row per installment, linked to the new payment key and to IdPdvVendaCnf. A
        /// failure shows message 87 and the loop goes on. The returned flag is the result of the
        /// last insert that ran, and an empty list returns false.
        /// </summary>
        public bool GravaPgtoCNF(List<_FormaPGTO> formasPgto)
        {
            bool bRetorno = false;

            for (int i = 0; i < formasPgto.Count; i++)
            {
                pdv_venda_cnf_pgto vendaCnfPgto = new pdv_venda_cnf_pgto();

                // The database time is read once per form and shared by that payment row and its
                // installment rows.
                DateTime dtAtual = bsPdv.PDVDAO.RetornaDataHoraBd();

                vendaCnfPgto.cnpj = formasPgto[i].cnpj;
                vendaCnfPgto.perc_taxa_adm = formasPgto[i].PercTaxaADM;
                vendaCnfPgto.datahora_alteracao = dtAtual;
                vendaCnfPgto.datahora_emissao = formasPgto[i].DataHoraEmissao;
                vendaCnfPgto.datahora_insercao = dtAtual;
                vendaCnfPgto.id_administradora = formasPgto[i].IDAdministradora;
                vendaCnfPgto.id_empresa = bsPdv.Empresa.IdEmpresa;
                vendaCnfPgto.id_forma_pgto = formasPgto[i].CodForma;
                vendaCnfPgto.id_pdv_venda_cnf = this.IdPdvVendaCnf;
                vendaCnfPgto.vlr_pago = formasPgto[i].ValorForma;
                vendaCnfPgto.vlr_recebido = formasPgto[i].ValorPago;
                // Change is stored only on the last form: with two forms, the first gets 0 and the
                // second gets Valores.Troco.
                vendaCnfPgto.vlr_troco = (i == formasPgto.Count - 1) ? Valores.Troco : 0;
                vendaCnfPgto.vlr_acrescimo = formasPgto[i].VlrAcrescimo;

                // TEF fields are filled, and tef set to 1, only when the PDV uses TEF and the form
                // carries a transaction.
                if (bsPdv.Pdv.UsaTef)
                {
                    if (formasPgto[i].TransacaoTef != null)
                    {
                        vendaCnfPgto.tef_bandeira = formasPgto[i].TransacaoTef.Administradora;
                        vendaCnfPgto.tef_rede = formasPgto[i].TransacaoTef.Rede;
                        vendaCnfPgto.tef_datahora_transacao = formasPgto[i].TransacaoTef.Data;
                        vendaCnfPgto.tef_desconto_rede_cielo = formasPgto[i].TransacaoTef.DescontoPremia;
                        vendaCnfPgto.tef_nsu_host = formasPgto[i].TransacaoTef.NsuHost;
                        vendaCnfPgto.tef_nsu_sitef = formasPgto[i].TransacaoTef.NsuSitef;
                        vendaCnfPgto.tef_tipo_pgto = formasPgto[i].TransacaoTef.TipoPagamento;
                        vendaCnfPgto.tef_vlr_saque = formasPgto[i].TransacaoTef.ValorSaque;
                        vendaCnfPgto.tef_vlr_taxa_servico = formasPgto[i].TransacaoTef.TaxaServico;
                        vendaCnfPgto.tef_vlr_taxa_embarque = formasPgto[i].TransacaoTef.TaxaEmbarque;

                        vendaCnfPgto.tef = 1;
                    }

                }

                int pk = 0;
                bRetorno = bsPdv.PDVDAO.InsereVendaCnfPgto(vendaCnfPgto, out pk);

                if (!bRetorno)
                {
                    bsPdv.ExibirTelaMsg(87, -1);
                }
                else
                {
                    //grava o item de pgto a prazo
                    for (int j = 0; j < formasPgto[i].CondPagto.ObjParcelas.Count; j++)
                    {
                        pdv_venda_cnf_pgto_cond pagtoCond = new pdv_venda_cnf_pgto_cond();

                        pagtoCond.data_vcto = formasPgto[i].CondPagto.ObjParcelas[j].DtVencimento;
                        pagtoCond.datahora_alteracao = dtAtual;
                        pagtoCond.datahora_insercao = dtAtual;
                        pagtoCond.id_pdv_venda_cnf = this.IdPdvVendaCnf;
                        pagtoCond.id_pdv_venda_cnf_pgto = pk;
                        pagtoCond.id_empresa = bsPdv.Empresa.IdEmpresa;
                        pagtoCond.num_parcela = formasPgto[i].CondPagto.ObjParcelas[j].NumParcelas.ToInt16();
                        // The installment value comes from the cheque when a cheque with an
                        // account code is attached; otherwise it comes from VlrParcelaFin.
                        if (!formasPgto[i].CondPagto.ObjParcelas[j].ObjCheque.IsNull() && !formasPgto[i].CondPagto.ObjParcelas[j].ObjCheque.Conta.CodConta.IsNull())
                        {
                            pagtoCond.vlr_parcela = formasPgto[i].CondPagto.ObjParcelas[j].ObjCheque.Valor;
                        }
                        else
                        {
                            pagtoCond.vlr_parcela = formasPgto[i].CondPagto.ObjParcelas[j].VlrParcelaFin;
                        }
                        bRetorno = bsPdv.PDVDAO.InsereVendaCnfPgtoCond(pagtoCond);

                        if (!bRetorno)
                        {
                            bsPdv.ExibirTelaMsg(87, -1);
                        }
                    }
                }
            }
            return bRetorno;
        }

        /// <summary>
        /// Writes the file from the shared vendaCnf and itensCnf and the sale's payment list.
        /// CancelaCNFBancoArquivo calls it after setting cancelado to 1 on vendaCnf.
        /// </summary>
        public bool GravaArquivoCNF()
        {
            return GravaArquivoCNF(vendaCnf, itensCnf, bsPdv.VendaPdv.FormasList);
        }
    }
}
