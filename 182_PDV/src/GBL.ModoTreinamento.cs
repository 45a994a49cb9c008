/*
 * Lets the point of sale switch into and out of training mode, and reissue the last training sale
 * through the configured fiscal device. Entering sets Status.ModoTreinamentoAtivo and, on ECF
 * setups, loads the "Emulador" driver. Leaving an ECF setup reloads the configured driver and only
 * clears the flag once communication opens. ModoTreinamentoRecuperaDadosUltimaVenda builds a
 * three-table DataSet (header, items, payments) that ModoTreinamentoVenda then reads by table
 * index, so it must run first. ModoTreinamentoVenda sends that data through SAT, NFCe or ECF, then
 * runs ExecutaPdvArq and ExecutaPdvSrv and resets the shared sale screen in FrmVendaREF and the
 * shared bsPdv state.
 */
using Draberix.Automacao.ECF;
using Draberix.Automacao.SAT;
using Draberix.Framework.IO;
using Draberix.Solus.GB;
using PDV.BL;
using Status = PDV.BL.Status;
using PDV.UI.Forms;
using System;
using System.Data;
using System.Windows;

namespace PDV
{
    public static partial class GBL
    {
        //Entra em Modo Treinamento
        public static void ModoTreinamentoEntrar()
        {
            // The flag is set before SetaTipoPDV is called, so the form refresh happens after the
            // mode has already changed.
            Status.ModoTreinamentoAtivo = true;
            FrmVendaREF.SetaTipoPDV();
            if (bsPdv.Pdv.UsaEcf)
            {
                // On ECF setups the driver named "Emulador" is loaded with exibeEmulador cleared.
                // ModoTreinamentoEcfSair reverses this by setting exibeEmulador and loading the
                // configured ItEcf driver.
                bsPdv.ECFBLO.exibeEmulador = false;
                bsPdv.ECFBLO.CarregarDriver("Emulador");
            }
        }

        /// <summary>
        /// Leaves training mode on an ECF setup. It shows a process screen, reloads the configured
        /// ECF driver and opens communication with the configured port and speed. A code of 1
        /// clears the training flag. Any other code shows the driver errors and re-enters training
        /// mode. The process screen is closed on both paths.
        /// </summary>
        public static void ModoTreinamentoEcfSair()
        {
            if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgPDV();
            bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new System.Collections.Generic.List<string>() { "Relizando comunicação com o ECF" });
            //Verifica Equipamento fiscal
            bsPdv.ECFBLO.exibeEmulador = true;
            //Carregar dll da impressora
            bsPdv.ECFBLO.CarregarDriver(bsPdv.Pdv.ItEcf);
            //Inicializa impressora fiscal
            RetornoIF retorno = bsPdv.ECFBLO.It_ecf.AbreComunicacao(bsPdv.Pdv.PortaEcf, bsPdv.Pdv.VelocidadeEcf);
            // A TipoGaveta whose string form is "0" gives ModoGaveta "0", and every other value
            // gives "1". This is set whatever AbreComunicacao returned.
            bsPdv.ECFBLO.It_ecf.Configuracao.ModoGaveta = (bsPdv.Pdv.TipoGaveta.ToString() == "0" ? "0" : "1");

            // Code 1 is the success value checked on every driver result in this file.
            if (retorno.Retorno.Codigo == 1)
            {
                Status.ModoTreinamentoAtivo = false;
                FrmVendaREF.SetaTipoPDV();
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgECF();
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno.Erros);
                // The configured driver is already loaded at this point. Re-entering training
                // reloads "Emulador" when UsaEcf is set, so the PDV stays usable in training mode.
                ModoTreinamentoEntrar();
            }
            bsPdv.FechaTelaProcesso();
        }


        /// <summary>
        /// ECF setups need the hardware handshake in ModoTreinamentoEcfSair before training can
        /// end. Other setups (SAT/NFCe) just clear the flag and refresh the form.
        /// </summary>
        public static void ModoTreinamentoSair()
        {
            //Ecf
            if (bsPdv.Pdv.UsaEcf)
            {
                GBL.ModoTreinamentoEcfSair();
            }
            else
            { //Sat/Nfce
                Status.ModoTreinamentoAtivo = false;
                FrmVendaREF.SetaTipoPDV();
            }
        }

        //Tela de Últimas Vendas
        public static int TelaUltimasVendas(ModoFrmUltimasVendas modoFrmUltimasVendas)
        {
            // Opens the last-sales dialog in the requested mode and blocks until it closes. The
            // return value is the form's valor field as it is after the dialog closes.
            FrmUltimasVendas frmUltimasVendas = new FrmUltimasVendas(modoFrmUltimasVendas);
            System.Windows.Window owner = GetOwnerWindow();
            // When GetOwnerWindow returns null, the dialog is shown without an owner.
            if (owner != null) frmUltimasVendas.Owner = owner;
            frmUltimasVendas.ShowDialog();
            return frmUltimasVendas.valor;
        }


        /// <summary>
        /// Looks up a sale by its COO number. The outputs are set first, so on any failure the
        /// caller gets an empty DataSet, idVenda 0 and a message. On success dsVenda holds three
        /// tables in a fixed order: 0 holds header totals and customer, 1 holds items with their
        /// tax totalizer, and 2 holds payments with form-of-payment data. ModoTreinamentoVenda
        /// reads them by those indexes.
        /// </summary>
        public static bool ModoTreinamentoRecuperaDadosUltimaVenda(int numeroVenda, out DataSet dsVenda, out string mensagemErro, out int idVenda)
        {
            bool retorno = false;
            mensagemErro = "";
            dsVenda = new DataSet();
            idVenda = 0;
            try
            {
                // When several rows share the same coo, ordering by treinamento descending puts
                // rows flagged as training ahead of the others.
                DataSet ds = PDV.BL.bsPdv.dbLocal.GetDataSet("select id_pdv_venda_cf, treinamento, cancelado from pdv_venda_cf where coo = " + numeroVenda.ToString() + " order by treinamento desc");
                if (!ds.IsNull() && !ds.Tables.IsNull())
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The checks run in order: first training must be 1, then cancelado must
                        // be 0. For example, a coo that matches only a normal sale ends with the
                        // "not training" message, even if that sale is canceled.
                        if (ds.GetCell<int>("treinamento") == 1)
                        {
                            if (ds.GetCell<int>("cancelado") == 0)
                            {
                                // The id found here keys all three following queries and is also
                                // returned to the caller.
                                idVenda = ds.GetCell<int>("id_pdv_venda_cf");
                                string sql = "select vlr_desconto, vlr_desconto_total, vlr_acrescimo, vlr_acrescimo_total, id_cliente, doc_cliente, nome_cliente from pdv_venda_cf where id_pdv_venda_cf = " + idVenda.ToString();
                                dsVenda.Tables.Add(PDV.BL.bsPdv.dbLocal.GetDataTable(sql));

                                // Because of the inner join with the tax table, item rows without
                                // a matching tributacao row are not returned.
                                sql = "select i.descricao, i.und, i.cod_barra, i.vlr_unit, i.qtde, i.vlr_desconto_total, i.vlr_desconto,  i.vlr_acrescimo_total, i.vlr_acrescimo, i.cancelado, t.cod_tot_parcial, i.descr_receita, i.descr_num_serie, i.cod_montagem " +
                                       " from pdv_venda_cf_item i inner join pdv_venda_cf_item_tributacao t on t.id_pdv_venda_cf_item = i.id_pdv_venda_cf_item where i.id_pdv_venda_cf = " + idVenda.ToString();
                                dsVenda.Tables.Add(PDV.BL.bsPdv.dbLocal.GetDataTable(sql));

                                // Because of the inner join with cad_forma_pgto, a payment whose
                                // form is not in that table is not returned.
                                sql = "select vlr_recebido,  vlr_troco, descricao, indice_pgto_ecf, permite_abertura_gaveta_pdv, id_administradora, pg.id_forma_pgto, pg.id_cond_pgto " +
                                                                     " from pdv_venda_cf_pgto pg inner join cad_forma_pgto f on pg.id_forma_pgto = f.id_forma_pgto " +
                                                                     " where id_pdv_venda_cf = " + idVenda.ToString();

                                dsVenda.Tables.Add(PDV.BL.bsPdv.dbLocal.GetDataTable(sql));

                                retorno = true;
                            }
                            else
                            {
                                mensagemErro = "Venda está cancelada.";
                            }
                        }
                        else
                        {
                            mensagemErro = "Última venda não foi realizada em modo Treinamento.";
                        }
                    }
                    else
                    {
                        mensagemErro = "Não existem vendas";
                    }
                }
                else
                {
                    mensagemErro = "Não existem vendas";
                }
            }
            catch (Exception ex)
            {
                // Any exception ends here with a generic message and the detail logged. Tables
                // already added to dsVenda before the failure stay in it, and the method returns
                // false.
                mensagemErro = "Erro ao selecionar venda";
                FNC.GravaLogInfo("RecuperaDadosUltimaVenda " + mensagemErro + " : " + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Reissues a recovered training sale. ds must come from
        /// ModoTreinamentoRecuperaDadosUltimaVenda. If ModoTreinamentoPreencheClasseVenda returns
        /// false, nothing else runs and false is returned. Otherwise payments are scanned for
        /// contra-vale, and the sale goes to SAT, NFCe or ECF, checked in that order. After that,
        /// the post-sale routines run and the screen is reset whatever the fiscal result was. The
        /// return value is true only when the chosen fiscal path reports success, or when an
        /// exception is thrown after success was recorded.
        /// </summary>
        public static bool ModoTreinamentoVenda(DataSet ds, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";

            // Only the last qualifying payment is kept. For example, if qualifying rows have troco
            // 5 and then 3, contraValeValor ends as 3.
            bool temContraVale = false;
            decimal contraValeValor = 0;
            try
            {
                FNC.GravaLogInfo("ModoTreinamentoVenda - Preenchendo Classe Venda");
                if (ModoTreinamentoPreencheClasseVenda(ds))
                {
                    for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                    {
                        // Payments with no administradora (id 0) or a non-positive id are skipped.
                        int idadm = ds.Tables[2].Rows[i]["id_administradora"].ToString().ToInt32();
                        if (idadm > 0)
                        {
                            // Finds the loaded administradora with the payment's id, so its
                            // imprime_contra_vale flag can be read.
                            int index = PDV.BL.bsPdv.Administradoras.FindIndex(x => x.id_administradora == idadm);
                            if (PDV.BL.bsPdv.Administradoras[index].imprime_contra_vale.ToBool())
                            {
                                contraValeValor = ds.Tables[2].GetRowCell<decimal>(i, "vlr_troco");
                                temContraVale = true;
                            }
                        }
                    }

                    // SAT is tested first, so a setup with more than one flag set uses SAT over
                    // NFCe, and NFCe over ECF.
                    if (bsPdv.Pdv.UsaSat)
                    {
                        RetornoSAT retornoSat = new RetornoSAT();
                        //Consulta  SAT
                        retornoSat = bsPdv.SATBLO.It_sat.ConsultarSAT();
                        // The SAT must answer the consultation with code 1 before the sale is
                        // sent. updateFiscal is set before VendaSat runs.
                        if (retornoSat.Retorno.Codigo == 1)
                        {
                            FNC.GravaLogInfo("ModoTreinamentoVenda - Realizando venda SAT");
                            bsPdv.VendaPdv.vendaCf.updateFiscal = 1;
                            // Only a code 1 from VendaSat sets retorno. Any other code leaves it
                            // false without a message at this point.
                            if (bsPdv.SATBLO.VendaSat(bsPdv.VendaPdv, bsPdv.Empresa, null, false).Retorno.Codigo == 1)
                            {
                                retorno = true;
                                FNC.GravaLogInfo("ModoTreinamentoVenda - Gravando arquivo venda");
                            }
                        }
                        else
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgVerifiqueTela();
                            // Erros may be null. The null-conditional makes the comparison false
                            // in that case, so the generic SAT message is shown instead.
                            if (retornoSat.Erros?.Count > 0)
                            {
                                FNC.GravaLogInfo("ModoTreinamentoVenda - Erro na  venda SAT," + retornoSat.Erros[0].Mensagem);
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_SAT, retornoSat.Erros);
                            }
                            else
                            {
                                FNC.GravaLogInfo("ModoTreinamentoVenda - Erro na  venda SAT");
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_SAT, new System.Collections.Generic.List<string>() { "Erro no equipamento SAT" });
                            }
                        }
                    }
                    else if (bsPdv.Pdv.UsaNFCE)
                    {
                        //Preencher dados cliente nota
                        ModoTreinamentoNFCeCliente(ds);
                        bsPdv.VendaPdv.vendaCf.updateFiscal = 1;
                        // The customer is loaded before emission, but ModoTreinamentoNFCeCliente's
                        // result is not checked. The result of VendaNFCe(true) becomes this
                        // method's result.
                        retorno = bsPdv.NFCEBLO.VendaNFCe(true);
                    }
                    else if (bsPdv.Pdv.UsaEcf)
                    {
                        // The comparison ignores case. When the configured driver is the emulator
                        // itself, it is shown, unlike in training entry, where exibeEmulador is
                        // cleared.
                        if (bsPdv.Pdv.ItEcf.ToUpper() == "EMULADOR") bsPdv.ECFBLO.exibeEmulador = true;
                        //Carregar dll da impressora
                        bsPdv.ECFBLO.CarregarDriver(bsPdv.Pdv.ItEcf);
                        //Inicializa impressora fiscal
                        RetornoIF retorno2 = bsPdv.ECFBLO.It_ecf.AbreComunicacao(bsPdv.Pdv.PortaEcf, bsPdv.Pdv.VelocidadeEcf);
                        if (retorno2.Retorno.Codigo == 1)
                        {
                            int ccf = 0;
                            int coo = 0;
                            //Inicia Venda Fiscal
                            ConsumidorIF consumidorIF = new ConsumidorIF();
                            // The customer document and name are sent only when doc_cliente is not
                            // empty. Otherwise a default ConsumidorIF opens the coupon.
                            if (ds.Tables[0].GetCell<string>("doc_cliente").IsNotNullOrEmpty())
                            {
                                consumidorIF.CpfCnpj = ds.Tables[0].GetCell<string>("doc_cliente");
                                consumidorIF.RazaoSocial = ds.Tables[0].GetCell<string>("nome_cliente");
                            }
                            retorno2 = bsPdv.ECFBLO.It_ecf.RetornaStatus(22);
                            // A 118 reply is the case reported as an already open coupon. The
                            // operator is told, and it is cancelled before a new one is opened.
                            // The cancel result is then overwritten by AbreCupomFiscal.
                            if (retorno2.Retorno.Codigo == 118)
                            {
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new System.Collections.Generic.List<string>() { "Existe um cupom aberto e será cancelado." });
                                retorno2 = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();
                            }

                            retorno2 = bsPdv.ECFBLO.It_ecf.AbreCupomFiscal(consumidorIF, out ccf, out coo);

                            // The emission time is recorded whether or not the coupon opened.
                            bsPdv.VendaPdv.datahora_emissao_cupom = FNC.RetornaDataHoraSistema();

                            if (retorno2.Retorno.Codigo == 1)
                            {
                                // The driver's ccf and coo are stored on the sale. coo is also
                                // written back to the training record after the coupon closes.
                                bsPdv.VendaPdv.ccf = ccf;
                                bsPdv.VendaPdv.coo = coo;
                                //Passa itens para equipamento
                                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                                {
                                    // Cancelled items are skipped. If every item is cancelled,
                                    // retorno2 keeps the code 1 from AbreCupomFiscal, and
                                    // totalization still proceeds.
                                    if (ds.Tables[1].GetRowCell<int>(i, "cancelado") == 0)
                                    {
                                        // Only the per-item vlr_desconto is sent, as a value
                                        // discount. Items without a discount use the shorter
                                        // overload.
                                        if (ds.Tables[1].GetRowCell<decimal>(i, "vlr_desconto") > 0)
                                        {
                                            //Desconto por Item
                                            retorno2 = bsPdv.ECFBLO.It_ecf.VendeItemCupomFiscal(ds.Tables[1].GetRowCell<string>(i, "cod_barra"),
                                                                                          ds.Tables[1].GetRowCell<string>(i, "descricao"),
                                                                                          ds.Tables[1].GetRowCell<string>(i, "und"),
                                                                                          ds.Tables[1].GetRowCell<string>(i, "cod_tot_parcial"),
                                                                                          ds.Tables[1].GetRowCell<decimal>(i, "qtde"),
                                                                                          ds.Tables[1].GetRowCell<decimal>(i, "vlr_unit"),
                                                                                          Draberix.Automacao.ECF.IAD_IF.DESCVLR,
                                                                                          ds.Tables[1].GetRowCell<decimal>(i, "vlr_desconto"));
                                        }
                                        else
                                        { //Sem Desconto
                                            retorno2 = bsPdv.ECFBLO.It_ecf.VendeItemCupomFiscal(ds.Tables[1].GetRowCell<string>(i, "cod_barra"),
                                                                                          ds.Tables[1].GetRowCell<string>(i, "descricao"),
                                                                                          ds.Tables[1].GetRowCell<string>(i, "und"),
                                                                                          ds.Tables[1].GetRowCell<string>(i, "cod_tot_parcial"),
                                                                                          ds.Tables[1].GetRowCell<decimal>(i, "qtde"),
                                                                                          ds.Tables[1].GetRowCell<decimal>(i, "vlr_unit"));
                                        }
                                        // The first failing item stops the loop with retorno2
                                        // still failed. The check below then skips totalization
                                        // and reaches the cancellation block.
                                        if (retorno2.Retorno.Codigo != 1)
                                        {
                                            if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgVerifiqueTela();
                                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno2.Erros);
                                            break;
                                        }
                                    }
                                }

                                if (retorno2.Retorno.Codigo == 1)
                                {
                                    //Desconto Total
                                    if (ds.Tables[0].GetCell<decimal>("vlr_desconto") > 0 || ds.Tables[0].GetCell<decimal>("vlr_acrescimo") > 0)
                                    {
                                        // Header discount and surcharge are used when either one
                                        // is positive. For example, vlr_desconto 2.00 with
                                        // vlr_acrescimo 0 gives TotalizaCupomFiscal(0, 2.00).
                                        retorno2 = bsPdv.ECFBLO.It_ecf.TotalizaCupomFiscal(ds.Tables[0].GetCell<decimal>("vlr_acrescimo"), ds.Tables[0].GetCell<decimal>("vlr_desconto"));
                                    }
                                    else
                                    { //Totaliza em regime T
                                        retorno2 = bsPdv.ECFBLO.It_ecf.TotalizaCupomFiscal();
                                    }

                                    if (retorno2.Retorno.Codigo == 1)
                                    {
                                        //Informa  forma de pagamento
                                        bool abreGaveta = false;

                                        // Payments are sent in table order. abreGaveta becomes
                                        // true if any row processed before a failure allows the
                                        // drawer to open.
                                        for (int pos = 0; pos < ds.Tables[2].Rows.Count; pos++)
                                        {
                                            if (ds.Tables[2].GetRowCell<int>(pos, "permite_abertura_gaveta_pdv") == 1) { abreGaveta = true; }

                                            retorno2 = bsPdv.ECFBLO.It_ecf.EfetuaPagamentoCupomFiscal(ds.Tables[2].GetRowCell<int>(pos, "indice_pgto_ecf"), ds.Tables[2].GetRowCell<decimal>(pos, "vlr_recebido"));
                                            if (retorno2.Retorno.Codigo != 1)
                                            {
                                                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgVerifiqueTela();
                                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno2.Erros);
                                                // A failing payment stops the loop. The failed
                                                // retorno2 skips closing, so the cancellation block
                                                // below runs.
                                                break;
                                            }
                                        }

                                        if (retorno2.Retorno.Codigo == 1)
                                        {
                                            //Abre Gaveta
                                            if (abreGaveta)
                                            {
                                                bsPdv.ECFBLO.It_ecf.AbreGaveta();
                                            }

                                            // A payment form is created only when none exists. The
                                            // same instance is later used to print the
                                            // contra-vale.
                                            if (FrmPagamentoREF.IsNull())
                                            {
                                                FrmPagamentoREF = new FrmPagamento(99);
                                            }

                                            System.Collections.Generic.List<string> listaImpostos = new System.Collections.Generic.List<string>();
                                            decimal totalimp = 0;
                                            // The IBPT tax lines computed here become the closing
                                            // text sent to EncerraCupomFiscal.
                                            FNC.calculaImpostosIbpt(out listaImpostos, out totalimp);

                                            retorno2 = bsPdv.ECFBLO.It_ecf.EncerraCupomFiscal(listaImpostos.ToArray());
                                            if (retorno2.Retorno.Codigo == 1)
                                            {
                                                // Once the coupon is closed, the stored training
                                                // sale gets the new coo and ccf, using the id that
                                                // ModoTreinamentoPreencheClasseVenda put on
                                                // VendaPdv.
                                                ModoTreinamentoAtualizaVendaTreinamento(bsPdv.VendaPdv.IdPdvVendaCf, coo, ccf, false);
                                                bsPdv.VendaPdv.vendaCf.updateFiscal = 1;
                                                // The result of GravaArquivoVenda is replaced by
                                                // true at the end of this block, so a closed coupon
                                                // counts as success.
                                                retorno = bsPdv.VendaPdv.GravaArquivoVenda();

                                                //Imprimir contra-vale
                                                if (FrmPagamentoREF.IsNull())
                                                {
                                                    FrmPagamentoREF = new FrmPagamento(99);
                                                }
                                                // A contra-vale is printed only when a payment's
                                                // administradora requires it and that payment's
                                                // troco is above zero.
                                                if (temContraVale && contraValeValor > 0)
                                                {
                                                    FrmPagamentoREF.ImprimeContraVale(contraValeValor);
                                                }
                                                retorno = true;
                                            }
                                            else
                                            {
                                                // The first driver error becomes the message
                                                // returned to the caller.
                                                mensagemErro = retorno2.Erros[0].Mensagem;
                                            }

                                            // This repeats the close check so that errors are also
                                            // shown on screen when closing fails.
                                            if (retorno2.Retorno.Codigo == 1)
                                            {
                                                retorno = true;
                                            }
                                            else
                                            {
                                                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgVerifiqueTela();
                                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno2.Erros);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgVerifiqueTela();
                                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno2.Erros);
                                    }
                                }
                                //venda não efetuada
                                if (retorno == false)
                                {
                                    // This is reached after the coupon was opened whenever items,
                                    // totalization, payment or closing failed. The open coupon
                                    // must be cancelled so the device is not left mid-sale.
                                    if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgVerifiqueTela();
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new System.Collections.Generic.List<string>() { "Venda não realizada" + Environment.NewLine + "O cupom será cancelado" });
                                    //Cancela cupom
                                    bool tryCancelamento = false;
                                    // Each cancel attempt runs with input blocked. On failure,
                                    // input is unblocked before the errors and the retry question
                                    // are shown, and the loop repeats while the operator answers
                                    // yes.
                                    do
                                    {
                                        FNC.BlockInput(true);
                                        tryCancelamento = false;
                                        retorno2 = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();
                                        if (retorno2.Retorno.Codigo != 1)
                                        {
                                            if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgVerifiqueTela();
                                            FNC.BlockInput(false);
                                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno2.Erros);
                                            if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgConfirmacao();
                                            if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja tentar cancelar novamente?", true))
                                            {
                                                tryCancelamento = true;
                                            }
                                        }
                                    } while (tryCancelamento);
                                    // A successful cancel leaves the loop with input still
                                    // blocked, so it is released here.
                                    FNC.BlockInput(false);
                                }
                            }
                            else
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgVerifiqueTela();
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno2.Erros);
                            }
                        }
                        else
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.MsgVerifiqueTela();
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno2.Erros);
                        }
                        // On every ECF outcome the emulator is reloaded with exibeEmulador
                        // cleared, the same state ModoTreinamentoEntrar sets, so the PDV stays in
                        // training mode.
                        bsPdv.ECFBLO.exibeEmulador = false;
                        bsPdv.ECFBLO.CarregarDriver("Emulador");
                    }
                    FNC.GravaLogInfo("ModoTreinamentoVenda -ExecutaPdvArq ");
                    // These run for every fiscal path, after success or failure.
                    ExecutaPdvArq();
                    FNC.GravaLogInfo("ModoTreinamentoVenda -ExecutaPdvSrv ");
                    ExecutaPdvSrv();
                    //Limpa tela
                    FNC.GravaLogInfo("ModoTreinamentoVenda -Limpa dados venda ");
                    // Clears the shared sale state and screen fields, so the next sale starts
                    // empty and the sale form owns later dialogs again.
                    FrmVendaREF.Iniciar();
                    //Limpa tela
                    Status.EmProcessoVenda = false;
                    FrmVendaREF.lstVenda.ItemsSource = null;
                    FrmVendaREF.txbSubTotal.Text = "";
                    FrmVendaREF.txbVolume.Text = "";
                    FrmVendaREF.ucDisplayOperador.txtDisplayTop.Text = "";
                    FrmVendaREF.ucDisplayOperador.txtNumberInput.Text = "";
                    FrmVendaREF.ucDisplayOperador.txtDisplayBottomRight.Text = "";
                    FrmVendaREF.ucDisplayOperador.Focus();
                    GBL.TelaOwner = GBL.FrmVendaREF;
                    FrmVendaREF.SetaVendedor_UI("");
                    FrmVendaREF.SetaCliente_UI("");
                    bsPdv.listaDadosFormaImp = null;
                    // A CodPdv below 100 gets 100 added, so "5" becomes "105", while "105" stays
                    // "105". Running this again does not add 100 twice.
                    int codPdv = bsPdv.Pdv.CodPdv.ToInt32();
                    bsPdv.Pdv.CodPdv = codPdv < 100 ? (codPdv + 100).ToString() : codPdv.ToString();
                }
            }
            catch (Exception ex)
            {
                // Builds one log line from the stack traces and messages of the exception and its
                // inner exception, skipping empty parts.
                string msg = "";

                if (ex.StackTrace.IsNotNullOrEmpty())
                    msg += "exceção StackTrace :" + ex.StackTrace;
                if (ex.Message.IsNotNullOrEmpty())
                    msg += " exception.message : " + ex.Message;
                if (ex.InnerException != null && ex.InnerException.Message.IsNotNullOrEmpty())
                    msg += " InnerException.message : " + ex.InnerException.Message;
                if (ex.InnerException != null && ex.InnerException.StackTrace.IsNotNullOrEmpty())
                    msg += " InnerException.StackTrace : " + ex.InnerException.StackTrace;

                FNC.GravaLogInfo("ModoTreinamentoVenda - " + msg);

                // The process screen is closed here in case the failure happened while it was
                // shown. retorno keeps the value it had when the exception was thrown.
                bsPdv.FechaTelaProcesso();
            }

            return retorno;
        }

        //Nfce
        private static bool ModoTreinamentoNFCeCliente(DataSet ds)
        {
            // Loads the header's id_cliente from cad_cliente and converts it to CadCliente. When
            // ValidaDestinatário accepts it, it is set both on GBL.Cliente and on the sale. When
            // rejected, the sale gets an empty CadCliente. An id of 0 or a missing row leaves the
            // sale's customer untouched. Any exception returns false.
            try
            {
                int idCliente = ds.Tables[0].GetCell<int>("id_cliente");
                if (idCliente > 0)
                {
                    string sql = "select * from cad_cliente where id_cliente =" + idCliente.ToString();
                    DataTable dt = PDV.BL.bsPdv.dbLocal.GetDataTable(sql);
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first row is used. id_cliente is used as the lookup key, so at
                        // most one row is expected.
                        System.Collections.Generic.List<PDV.DL.Tabelas.cad_cliente> lstCliente = dt.ToList<PDV.DL.Tabelas.cad_cliente>();
                        CadCliente cliente = FNC.Converte(lstCliente[0]);
                        string mensagem = "";
                        if (bsNfce.ValidaDestinatário(cliente, out mensagem))
                        {
                            Cliente = cliente;
                            bsPdv.VendaPdv.cadClienteVenda = cliente;
                            return true;
                        }
                        bsPdv.VendaPdv.cadClienteVenda = new CadCliente();
                        return false;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a _FormaPGTO from payment row i of table 2 and appends it to the sale's
        /// FormasList. Any exception returns false, and then nothing is appended, because the Add
        /// comes after every read.
        /// </summary>
        private static bool ModoTreinamentoPreenchePgto(int i, DataSet ds)
        {
            bool result = false;
            try
            {
                _FormaPGTO pg = new _FormaPGTO();
                pg.Descricao = ds.Tables[2].GetRowCell<string>(i, "descricao");
                pg.ValorPago = ds.Tables[2].GetRowCell<decimal>(i, "vlr_recebido");
                pg.IDAdministradora = ds.Tables[2].GetRowCell<int>(i, "id_administradora");
                // The condition object is built with a fixed argument, while the condition id
                // comes from the row as IDCondicao.
                pg.CondPagto = new Draberix.Solus.GF.MdCondicaoPgto(0);
                pg.CodForma = ds.Tables[2].GetRowCell<int>(i, "id_forma_pgto");
                pg.IDCondicao = ds.Tables[2].GetRowCell<int>(i, "id_cond_pgto");
                bsPdv.VendaPdv.FormasList.Add(pg);
                result = true;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Rebuilds one sale item from row i of table 1. The product is looked up offline by
        /// barcode, inactive products are refused, and the row's quantity is used. On success the
        /// stored price and discount values replace the looked-up ones, and the item is appended to
        /// listaProd. A cancelled row returns false with an empty message. A lookup failure returns
        /// false with the search's UltimaMensagem.
        /// </summary>
        private static bool ModoTreinamentoPreencheProduto(int i, DataSet ds, out string mensagemErro)
        {
            bool retorno = false;
            mensagemErro = "";

            BsBuscaProd bsbusca = new BsBuscaProd(bsPdv.dbLocal);
            Produto prod = new Produto();
            prod.idPdvVendaCfItem = -1;
            bsbusca.SYS_NUM_DEC_QTDE = bsPdv.SYS_NUM_DEC_QTDE;
            bsbusca.SYS_NUM_DEC_VLR = bsPdv.SYS_NUM_DEC_VLR;
            bsbusca.PdvOnline = false;
            bsbusca.QtdeDigitoBalanca = bsPdv.Parametros.NumDigitoBalanca;
            bsbusca.PermiteInativo = false;
            // The row quantity is given to the search before TentaBuscar runs, since the search
            // uses it for this lookup.
            bsbusca.QtdeVendaBusca = ds.Tables[1].GetRowCell<decimal>(i, "qtde");
            bool isMontagem = ds.Tables[1].GetRowCell<int>(i, "cod_montagem") > 0;

            if (ds.Tables[1].GetRowCell<int>(i, "cancelado") == 0)
            {
                if (bsbusca.TentaBuscar(ds.Tables[1].GetRowCell<string>(i, "cod_barra"), ref prod.produto, bsPdv.VendaPdv.cartaoPromocaoAtivo))
                {
                    prod.NrSerie = ds.Tables[1].GetRowCell<string>(i, "descr_num_serie");
                    prod.NrReceita = ds.Tables[1].GetRowCell<string>(i, "descr_receita");
                    // The recorded unit price replaces the current catalog price, so the reissued
                    // sale keeps its original amounts.
                    prod.produto.VlrPrecoVenda = ds.Tables[1].GetRowCell<decimal>(i, "vlr_unit");
                    // The gross value is rounded to 2 decimals with the system rounding rule. For
                    // example, 2.50 × 3 gives 7.50.
                    prod.produto.VlrBruto = Draberix.Solus.GB.BsConversao.ConverteValor(prod.produto.VlrPrecoVenda * prod.produto.QtdeVenda, 2, bsPdv.SYS_REGRA_IAT);
                    // NFCe uses the item total columns, while other setups use the per-item
                    // columns. For NFCe the same values are also copied into the Total fields
                    // below.
                    prod.VlrDesconto = bsPdv.Pdv.UsaNFCE ? ds.Tables[1].GetRowCell<decimal>(i, "vlr_desconto_total") : ds.Tables[1].GetRowCell<decimal>(i, "vlr_desconto");
                    prod.VlrAcrescimo = bsPdv.Pdv.UsaNFCE ? ds.Tables[1].GetRowCell<decimal>(i, "vlr_acrescimo_total") : ds.Tables[1].GetRowCell<decimal>(i, "vlr_acrescimo");
                    if (bsPdv.Pdv.UsaNFCE)
                    {
                        prod.VlrDescontoTotal = prod.VlrDesconto;
                        prod.VlrAcrescimoTotal = prod.VlrAcrescimo;
                    }
                    bsPdv.VendaPdv.listaProd.Add(prod);
                    retorno = true;
                }
                else
                {
                    mensagemErro = bsbusca.UltimaMensagem;
                    retorno = false;
                }
            }
            return retorno;
        }
    }
}
