/*
 * Restores a sale that was left open in the local database after the point-of-sale stopped
 * unexpectedly, and holds the helpers around it: checks of the fiscal printer (ECF) and SAT serial
 * numbers, the ECF COO counter check, tax-code formatting, loading the XML configuration, and
 * opening the local and server database connections. RecuperarInformacoesFalha reads the open sale
 * header, then cancels it, keeps it in training mode, or replays every stored item through the
 * normal selling path. All of this works on the shared bsPdv state, mostly bsPdv.VendaPdv, and on
 * Status flags. The connection helpers fill bsPdv.dbLocal and bsPdv.dbServer, which the recovery
 * queries then use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Xml;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using Draberix.Solus.GB;
using Draberix.Automacao.TEF;
using System.Data;
using System.ServiceModel;
using PDV.DL.Tabelas;
using System.Net.NetworkInformation;
using Draberix.Solus.GT;

namespace PDV.BL
{
    public partial class FNC
    {
        /// <summary>
        /// Nota, se algo alterado aqui, alterar função F5 para Recuperar. Para ambos funcionarem de forma igual.
        /// Todos os gets de pdv_venda_cnf não são necessários, pois cnf é usado apenas para reimpressão.
        /// </summary>
        public static void RecuperarInformacoesFalha()
        {
            // Outcome of the latest VendeProdutoPDV call during the item replay; a false value
            // marks that row as failed.
            bool result = false;
            // Starts true so a terminal without ECF passes the COO check, which only runs when an
            // ECF is used.
            bool resultECF = true;
            // Taken from the header's importoupedido column; a true value sends recovery to the
            // branch that cancels the coupon and asks for the order to be imported again.
            bool Importados = false;
            Draberix.Automacao.ECF.RetornoIF RetECF = new Draberix.Automacao.ECF.RetornoIF();
            // Set when any replayed item fails, so a single summary warning is shown after the
            // loop.
            bool DeuErro = false;
            // Parent package ids and assembly codes whose items were already cancelled; later rows
            // that belong to them are cancelled instead of sold again.
            List<int> idEmbPai = new List<int>();
            List<int> idEmbMont = new List<int>();
            try
            {
                DataSet ds = new DataSet();
                // Fills ds with the open sale header, and only row 0 is used; when there is no
                // open sale, only the process screen is closed.
                if (VerificaVendaAbertaBanco(out ds))
                {
                    // Stored first so the rest of the recovery and the later save of the sale
                    // refer to the same database row.
                    bsPdv.VendaPdv.IdDbPdv = ds.GetRowCell<int>(0, "id_pdv_venda_cf");
                    Importados = ds.GetRowCell<bool>(0, "importoupedido");
                    //Se define pedido como importado, é pq ocorreu impressão CCF/DAV. Cupom não deveria estar aberto.
                    if (ds.GetCell<int>("treinamento") == 1)
                    {
                        //Operador SEM permissão.
                        if (!bsPdv.VendaPdv.PdvAbertoOperadorPermissaoTreinamento)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                bsPdv.TECBLO.MsgVerifiqueTela();
                            // The question only comes up when the operator has no training
                            // permission: a yes answer cancels the document on the printer (ECF
                            // only) and in the database and leaves; a no answer closes the
                            // application.
                            if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Operador sem permissão" + Environment.NewLine +
                                                                               "Deseja cancelar a venda?", false))
                            {
                                bsPdv.ExibirTelaProcesso("Aguarde", new List<string> { "Cancelando a venda anterior." });
                                if (bsPdv.Pdv.UsaEcf)
                                    CancelaDocAberto(false, true, true);
                                BsVenda.CancelaCupomBanco(ds.GetRowCell<int>(0, "id_pdv_venda_cf"));
                                bsPdv.FechaTelaProcesso();
                                return;
                            }
                            else
                                FecharAplicacao();
                        }
                        else
                            bsPdv.ModoTreinamentoEntrar();
                    }

                    // Stays false on a terminal without ECF, and the next check also looks at
                    // UsaEcf, so only an ECF terminal can reach the serial-mismatch cancel.
                    bool EcfValido = false;
                    if (bsPdv.Pdv.UsaEcf)
                        EcfValido = VerificaNumSerieEcf();

                    if (bsPdv.Pdv.UsaEcf && !EcfValido)
                    {
                        // A different printer serial means the open coupon cannot be continued
                        // here, so it is cancelled on the printer and in the database.
                        bsPdv.ExibirTelaMsg(
                            new List<string> { "Número de série do ECF difere do número de série da venda anterior." + Environment.NewLine +
                            "A venda será cancelada!" });

                        bsPdv.ExibirTelaProcesso("Aguarde", new List<string> { "Cancelando a venda anterior." });
                        CancelaDocAberto(false, true, true);
                        BsVenda.CancelaCupomBanco(ds.GetRowCell<int>(0, "id_pdv_venda_cf"));
                        bsPdv.FechaTelaProcesso();
                    }
                    else
                    {
                        // On a terminal without ECF, the header's COO, CCF and ECF serial are
                        // cleared so the sale no longer points at a printer document.
                        if (!bsPdv.Pdv.UsaEcf && ((ds.GetRowCell<string>(0, "num_serie_ecf")) != null || (ds.GetRowCell<string>(0, "num_serie_ecf")) != ""))
                        {
                            string update = "update pdv_venda_cf set coo = 0, ccf = 0, num_serie_ecf = null where id_pdv_venda_cf = " + ds.GetRowCell<int>(0, "id_pdv_venda_cf").ToString();
                            bsPdv.dbLocal.ExecuteNonQuery(update);
                        }
                        // If the ECF has no open coupon for a non-training sale, there is nothing
                        // to continue on the printer, so only the database record is cancelled.
                        if (bsPdv.Pdv.UsaEcf && !bsPdv.CupomAberto(false) && ds.GetCell<int>("treinamento") == 0)
                        {
                            BsVenda.CancelaCupomBanco(ds.GetRowCell<int>(0, "id_pdv_venda_cf"));
                            return;
                        }

                        // Compares the printer's current COO with the COO last stored in the
                        // database; a mismatch leads to the final else branch, which cancels the
                        // coupon.
                        if (bsPdv.Pdv.UsaEcf)
                            resultECF = VerificaCOOVenda();

                        // Normal case: the COO matches and the sale was not imported from an
                        // order, so the whole sale is rebuilt in memory from the database.
                        if (resultECF && !Importados)
                        {
                            // Set for the whole replay and cleared again after the sale is saved.
                            bsPdv.VendaPdv.RecuperacaoFalha = true;
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.ExibirTexto("Venda aberta! Continue a venda.", 0, 0);
                                bsPdv.TECBLO.ExibirTexto("Pressione <ESC> para continuar.", 2, 0);
                            }
                            bsPdv.ExibirTelaMsg(new List<string> { "Venda aberta!" + Environment.NewLine + "Continue a venda." });
                            bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string> { "Recuperando informações da venda..." });

                            // The header values (COO, CCF, tab code, client, emission date and
                            // movement date) are copied into the current sale before any item is
                            // replayed.
                            bsPdv.VendaPdv.coo = ds.GetRowCell<int>(0, "coo");
                            bsPdv.VendaPdv.ccf = ds.GetRowCell<int>(0, "ccf");
                            bsPdv.VendaPdv.CodcomandaAtual = ds.GetRowCell<int>(0, "cod_comanda");
                            bsPdv.VendaPdv.cadClienteVenda.IdCliente = ds.GetRowCell<int>(0, "id_cliente");
                            // -1 means no registered client, so no client lookup is made.
                            if (bsPdv.VendaPdv.cadClienteVenda.IdCliente != -1)
                                PedeCliBanco("codigo", bsPdv.VendaPdv.cadClienteVenda.IdCliente.ToString());
                            // The length of the stored document decides its kind: 14 characters
                            // fills the CPF field, 18 fills the CNPJ field, and any other length
                            // leaves both as they were.
                            if (ds.GetRowCell<string>(0, "doc_cliente").Length == 14)
                            {
                                bsPdv.VendaPdv.cadClienteVenda.Cpf = ds.GetRowCell<string>(0, "doc_cliente");
                                bsPdv.VendaPdv.Consumidor.CpfCnpj = bsPdv.VendaPdv.cadClienteVenda.Cpf;
                            }
                            else if (ds.GetRowCell<string>(0, "doc_cliente").Length == 18)
                            {
                                bsPdv.VendaPdv.cadClienteVenda.Cnpj = ds.GetRowCell<string>(0, "doc_cliente");
                                bsPdv.VendaPdv.Consumidor.CpfCnpj = bsPdv.VendaPdv.cadClienteVenda.Cnpj;
                            }
                            // Picks the cad_cliente column to search by. CPF wins when it is
                            // filled and is not the fixed dot-and-dash pattern; otherwise CNPJ is
                            // used under the same rule; otherwise the string is empty and no
                            // search is made.
                            string campo = bsPdv.VendaPdv.cadClienteVenda.Cpf.IsNotNullOrEmpty() && bsPdv.VendaPdv.cadClienteVenda.Cpf != "   .   .   -" ? "CPF" :
                                        bsPdv.VendaPdv.cadClienteVenda.Cnpj != "  .   .   /    -" && bsPdv.VendaPdv.cadClienteVenda.Cnpj.IsNotNullOrEmpty() ? "cnpj" : "";
                            string select;
                            DataTable dtEndCliente = new System.Data.DataTable();
                            if (campo.IsNotNullOrEmpty())
                            {
                                select = "select * from cad_cliente where " + campo + "  =  " + bsPdv.VendaPdv.Consumidor.CpfCnpj.ToQuoted();
                                dtEndCliente = bsPdv.dbLocal.GetDataTable(select);
                            }
                            bsPdv.VendaPdv.Consumidor.RazaoSocial = ds.GetRowCell<string>(0, "nome_cliente");
                            // The address is street plus number from the first matching client
                            // row, or empty when no row was found or no search was made.
                            bsPdv.VendaPdv.Consumidor.Endereco =  dtEndCliente.Rows.Count > 0 ? dtEndCliente.GetRowCell<string>(0, "Logradouro") + " " + dtEndCliente.GetRowCell<string>(0, "numero_endereco") : "";
                            bsPdv.VendaPdv.datahora_emissao_cupom = ds.GetRowCell<DateTime>(0, "datahora_emissao");
                            bsPdv.VendaPdv.DataMovto = ds.GetRowCell<DateTime>(0, "data_movto");
                            // Items are read in numero_item order so that replaying them rebuilds
                            // the item list in its original order.
                            string SelectItens =
                                "select " +
                                "ID_PDV_VENDA_CF_ITEM, " +
                                "NUMERO_ITEM, " +
                                "COD_BARRA, " +
                                "COD_BARRA_EMBALAGEM, " +
                                "ID_VENDEDOR, " +
                                "CANCELADO, " +
                                "DESCR_NUM_SERIE, " +
                                "DESCR_RECEITA, " +
                                "ID_EMBALAGEM, " +
                                "QTDE, " +
                                "VLR_UNIT, " +
                                "VLR_DESCONTO, " +
                                "COD_MONTAGEM, " +
                                "DATAHORA_EMISSAO, " +
                                "COD_COMANDA, " +
                                "ID_EMBALAGEM_PAI " +
                                "from pdv_venda_cf_item where id_pdv_venda_cf = " + ds.GetRowCell<int>(0, "id_pdv_venda_cf").ToString() +
                                " order by numero_item";
                            DataSet dsItens = bsPdv.dbLocal.GetDataSet(SelectItens);
                            bool AchouComanda = false;
                            // Decides whether the sale came from closing the header's tab. The
                            // scan stops as false at the first item with tab code 0, and otherwise
                            // becomes true when any item matches the header tab. With header tab
                            // 5, items [5,5] give true, [5,0] give false, and [0,5] give false.
                            for (int j = 0; j < dsItens.Tables[0].Rows.Count; j++)
                            {
                                if (dsItens.Tables[0].Rows[j]["COD_COMANDA"].ConvertTo<int>() == 0)
                                {
                                    AchouComanda = false;
                                    break;
                                }
                                if (dsItens.Tables[0].Rows[j]["COD_COMANDA"].ConvertTo<int>() == bsPdv.VendaPdv.CodcomandaAtual)
                                    AchouComanda = true;
                            }
                            // A sale made only of the closed tab's items is not rebuilt; the
                            // coupon is cancelled everywhere and the tab has to be closed again.
                            if (AchouComanda)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                                }
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> {"O cupom será cancelado.",
                                                                                            "Realize o fechamento da(s)\n comanda(s)/Mesa(s) novamente."});
                                BsVenda.CancelaCupomBanco(ds.GetRowCell<int>(0, "id_pdv_venda_cf"));
                                bsPdv.VendaPdv.cancelado = 1;
                                // The cancelled flag is set before the sale file is written, so
                                // the written file records the cancellation.
                                bsPdv.VendaPdv.GravaArquivoVenda();
                                if (bsPdv.Pdv.UsaEcf)
                                    RetECF = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();
                                bsPdv.VendaPdv.CodcomandaAtual = 0;
                                bsPdv.VendaPdv.CodComanda = new List<int>();
                                bsPdv.VendaPdv.RecuperacaoFalha = false;
                                Status.EmProcessoVenda = false;
                                CupomAberto(false);
                                // Replaces the in-memory sale with a fresh one, dropping
                                // everything loaded from the header.
                                bsPdv.VendaPdv = new BsVenda();
                                bsPdv.FechaTelaProcesso();
                                return;
                            }
                            // Each row is staged in VendaPdv's per-item fields, and the selling
                            // routine reads those fields to append the item to listaProd.
                            for (int i = 0; i < dsItens.Tables[0].Rows.Count; i++)
                            {
                                bsPdv.VendaPdv.CodBarra = dsItens.GetRowCell<string>(i, "COD_BARRA");
                                bsPdv.VendaPdv.CodBarraEmbalagem = dsItens.GetRowCell<string>(i, "COD_BARRA_EMBALAGEM");
                                bsPdv.VendaPdv.codVendedorItem = dsItens.GetRowCell<int>(i, "ID_VENDEDOR");
                                bsPdv.VendaPdv.NrSerie = dsItens.GetRowCell<string>(i, "DESCR_NUM_SERIE");
                                bsPdv.VendaPdv.Receita = dsItens.GetRowCell<string>(i, "DESCR_RECEITA");
                                bsPdv.VendaPdv.idEmbalagem = dsItens.GetRowCell<int>(i, "ID_EMBALAGEM");
                                bsPdv.VendaPdv.Qtde = dsItens.GetRowCell<decimal>(i, "QTDE");
                                bsPdv.VendaPdv.VlrProduto = dsItens.GetRowCell<decimal>(i, "VLR_UNIT");
                                bsPdv.VendaPdv.idMontagem = dsItens.GetRowCell<int>(i, "COD_MONTAGEM");
                                // An item with an assembly code above zero counts as part of an
                                // assembled product.
                                bsPdv.VendaPdv.ProdMontado = bsPdv.VendaPdv.idMontagem > 0 ? true : false;
                                bsPdv.VendaPdv.DtHrEmissao_item = dsItens.GetRowCell<DateTime>(i, "DATAHORA_EMISSAO");
                                bsPdv.VendaPdv.QtdeInfo = true;
                                // This is overwritten on every row, so after the loop it holds the
                                // last item's tab code. CodComanda collects every tab code seen.
                                bsPdv.VendaPdv.CodcomandaAtual = dsItens.GetRowCell<int>(i, "COD_COMANDA");
                                bsPdv.VendaPdv.idEmbPai = dsItens.GetRowCell<int>(i, "ID_EMBALAGEM_PAI");
                                bsPdv.VendaPdv.idCFItem = dsItens.GetRowCell<int>(i, "NUMERO_ITEM");
                                // Tab code 0 means the item is not from a tab; every other code is
                                // added to CodComanda once.
                                if (bsPdv.VendaPdv.CodcomandaAtual != 0)
                                {
                                    if (!bsPdv.VendaPdv.CodComanda.Contains(bsPdv.VendaPdv.CodcomandaAtual))
                                        bsPdv.VendaPdv.CodComanda.Add(bsPdv.VendaPdv.CodcomandaAtual);
                                }
                                int id_cf_item = dsItens.GetRowCell<int>(i, "ID_PDV_VENDA_CF_ITEM");
                                // List.Find returns the matching id, or 0 when it is absent, so
                                // this is true only when the item's package was already cancelled
                                // for an earlier failure; the item is then cancelled instead of
                                // sold.
                                if (bsPdv.VendaPdv.idEmbalagem > 0 && idEmbPai.Find(y => y == bsPdv.VendaPdv.idEmbPai) > 0)
                                {
                                    BsVenda.CancelarItemSistema(bsPdv.VendaPdv.idCFItem, bsPdv.VendaPdv.listaProd.Count, false, false);
                                }
                                else if (bsPdv.VendaPdv.idMontagem > 0 && idEmbMont.Find(y => y == bsPdv.VendaPdv.idMontagem) > 0)
                                {
                                    BsVenda.CancelarItemSistema(bsPdv.VendaPdv.idCFItem, bsPdv.VendaPdv.listaProd.Count, false, false);
                                }
                                else
                                    result = bsPdv.VendaPdv.VendeProdutoPDV(false, bsPdv.VendaPdv.CodcomandaAtual > 0, false, id_cf_item);

                                // A failure in a package or assembly item cancels the whole group
                                // once, and every failure sets DeuErro.
                                if (!result)
                                {
                                    if (bsPdv.VendaPdv.idEmbalagem > 0)
                                    {
                                        // Runs only for the first failure of a given package: its
                                        // id is recorded, and every already-loaded item with the
                                        // same parent package is cancelled.
                                        if (!(idEmbPai.Find(y => y == bsPdv.VendaPdv.idEmbPai) > 0))
                                        {
                                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                            {
                                                bsPdv.TECBLO.LimpaDisplay();
                                                bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                                            }
                                            bsPdv.ExibirTelaMsg("Atenção", new List<string> { "Este item pertence a uma embalagem.\nTodos os itens pertencentes a embalagem serão cancelados" });
                                            bsPdv.FechaTelaProcesso();
                                            idEmbPai.Add(bsPdv.VendaPdv.idEmbPai);
                                            for (int j = 0; j < bsPdv.VendaPdv.listaProd.Count; j++)
                                            {
                                                if (bsPdv.VendaPdv.listaProd[j].IdEmbalagemPai == bsPdv.VendaPdv.idEmbPai)
                                                    BsVenda.CancelarItemSistema(bsPdv.VendaPdv.listaProd[j].idCfItem, j, false, false);
                                            }
                                        }
                                    }
                                    else if (bsPdv.VendaPdv.idMontagem > 0)
                                    {
                                        // Same handling as for packages, but the group is found by
                                        // assembly code, and the sale UI is refreshed afterwards.
                                        if (!(idEmbMont.Find(y => y == bsPdv.VendaPdv.idMontagem) > 0))
                                        {
                                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                            {
                                                bsPdv.TECBLO.LimpaDisplay();
                                                bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                                            }
                                            bsPdv.ExibirTelaMsg("Atenção", new List<string> { "Este item pertence a uma montagem.\nTodos os itens pertencentes a montagem serão cancelados" });
                                            bsPdv.FechaTelaProcesso();
                                            idEmbMont.Add(bsPdv.VendaPdv.idMontagem);
                                            for (int j = 0; j < bsPdv.VendaPdv.listaProd.Count; j++)
                                            {
                                                if (bsPdv.VendaPdv.listaProd[j].IdMontagem == bsPdv.VendaPdv.idMontagem)
                                                    BsVenda.CancelarItemSistema(bsPdv.VendaPdv.listaProd[j].idCfItem, j, false, false);
                                            }
                                            bsPdv.AtualizaVendaUI();
                                        }
                                    }
                                    DeuErro = true;
                                }
                                else
                                {
                                    // Discount and cancelled state are applied to the last entry
                                    // of listaProd, which is the item that VendeProdutoPDV just
                                    // added for this row.
                                    if (dsItens.GetRowCell<decimal>(i, "VLR_DESCONTO") > 0)
                                    {
                                        bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].VlrDesconto = dsItens.GetRowCell<decimal>(i, "VLR_DESCONTO");
                                        bsPdv.AtualizaGridVolumeSubtotal(bsPdv.VendaPdv.listaProd.Count - 1, false, true, false);
                                    }
                                    // An item that was cancelled before the failure is added first
                                    // and then marked inactive, so it stays on the coupon but
                                    // leaves the subtotal.
                                    if (dsItens.GetRowCell<short>(i, "CANCELADO") == 1)
                                    {
                                        bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].Inativo = true;
                                        bsPdv.AtualizaGridVolumeSubtotal(bsPdv.VendaPdv.listaProd.Count - 1, true, false, false);
                                    }
                                }
                                // Clears the staged fields so no value from this row carries over
                                // to the next one; CodcomandaAtual, idEmbPai and idCFItem are
                                // overwritten by every row instead.
                                bsPdv.VendaPdv.CodBarra = "";
                                bsPdv.VendaPdv.CodBarraEmbalagem = "";
                                bsPdv.VendaPdv.codVendedorItem = 0;
                                bsPdv.VendaPdv.NrSerie = "";
                                bsPdv.VendaPdv.Receita = "";
                                bsPdv.VendaPdv.idEmbalagem = 0;
                                bsPdv.VendaPdv.Qtde = 0.00M;
                                bsPdv.VendaPdv.VlrProduto = 0.00M;
                                bsPdv.VendaPdv.idMontagem = 0;
                                bsPdv.VendaPdv.QtdeInfo = false;
                            }
                            // One warning for all failures, shown after the loop rather than once
                            // per row.
                            if (DeuErro)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                                }
                                bsPdv.ExibirTelaMsg("Atenção", new List<string> { "Houveram uma ou mais falhas na recuperação da última venda" });
                                bsPdv.FechaTelaProcesso();
                            }

                            // Tab items cannot stay in a recovered sale. Every still-active item
                            // with a tab code is cancelled, and the tab state is cleared so the
                            // tab can be closed again.
                            if (bsPdv.VendaPdv.CodcomandaAtual > 0 || bsPdv.VendaPdv.CodComanda.Count > 0)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                                }
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                                                    new List<string> {"Itens provenitentes do fechamento de comanda(s)/mesa(s) \n serão cancelados. \n Realize o fechamento novamente"});
                                for (int j = 0; j < bsPdv.VendaPdv.listaProd.Count; j++)
                                {
                                    if(bsPdv.VendaPdv.listaProd[j].codComanda > 0 && !bsPdv.VendaPdv.listaProd[j].Inativo)
                                        BsVenda.CancelarItemSistema(bsPdv.VendaPdv.listaProd[j].idCfItem, j, false, false);
                                }
                                bsPdv.VendaPdv.CodcomandaAtual = 0;
                                bsPdv.VendaPdv.CodComanda = new List<int>();
                            }
                            // Items sold after the recovery get the current time, not the stored
                            // emission time.
                            bsPdv.VendaPdv.DtHrEmissao_item = DateTime.Now;
                            // The salesperson is taken only from the first item. It is skipped
                            // when that id is 0 or not found in cad_vendedor.
                            if (dsItens.Tables[0].Rows.Count > 0)
                            {
                                cad_vendedor objPessoa = new cad_vendedor();
                                string codVendedor = "";
                                codVendedor = dsItens.GetRowCell<int>(0, "ID_VENDEDOR").ToString();
                                List<cad_vendedor> listaPessoa = bsPdv.PDVDAO.CarregaCadVendedor();
                                objPessoa = listaPessoa.Find(x => x.id_vendedor == codVendedor.ToInt32());
                                if (codVendedor != "0" && !objPessoa.IsNull())
                                {
                                    bsPdv.VendaPdv.Vendedor = Converte(objPessoa);
                                    bsPdv.SetaVendedor_UI(objPessoa.nome);
                                }
                            }

                            // Shows the registered client's name, or the stored consumer name when
                            // the client has no name.
                            bsPdv.SetaCliente_UI(bsPdv.VendaPdv.cadClienteVenda.Nome.IsNotNullOrEmpty() ?
                                                    bsPdv.VendaPdv.cadClienteVenda.Nome : bsPdv.VendaPdv.Consumidor.RazaoSocial);
                            // The grid shows the original emission time, the COO and the sale's
                            // number for the day.
                            var numOper = bsPdv.VendaPdv.NumeroVendaDia();
                            bsPdv.SetaGridHoraOperVenda(bsPdv.VendaPdv.datahora_emissao_cupom.ToShortTimeString(),
                                bsPdv.VendaPdv.coo.ToString(),
                                numOper);
                            // Saves the rebuilt sale back to pdv_venda_cf, then marks the sale in
                            // progress and the coupon open so selling can continue.
                            bsPdv.VendaPdv.GravaVendaCf(false);
                            bsPdv.VendaPdv.RecuperacaoFalha = false;
                            Status.EmProcessoVenda = true;
                            CupomAberto(true);
                            bsPdv.FechaTelaProcesso();
                        }
                        else if (resultECF & Importados)
                        {
                            // An imported order is never rebuilt: the coupon is cancelled in the
                            // database and, on ECF terminals, on the printer, and the user is told
                            // to import the order again.
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                            }
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> {"O cupom será cancelado.",
                                                                                        "Importe o pedido novamente "});
                            BsVenda.CancelaCupomBanco(ds.GetRowCell<int>(0, "id_pdv_venda_cf"));
                            if (bsPdv.Pdv.UsaEcf)
                                RetECF = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();
                            bsPdv.VendaPdv.RecuperacaoFalha = false;
                            Status.EmProcessoVenda = false;
                            CupomAberto(false);
                            bsPdv.FechaTelaProcesso();
                        }
                        else
                        {
                            // Reached only when the COO check failed. The user is warned, the COO
                            // mismatch is logged and the printer coupon is cancelled, but the
                            // database record is left as it is.
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                            }
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                                new List<string> { "Existe um Cupom aberto e será cancelado " });
                            GravaLogInfo(" A Recuperação retornou erro: A venda não pode ser cancelada no sistema diferença de COO entre ECF e banco de dados");
                            if (bsPdv.Pdv.UsaEcf)
                                RetECF = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();
                            bsPdv.VendaPdv.RecuperacaoFalha = false;
                            Status.EmProcessoVenda = false;
                            CupomAberto(false);
                            bsPdv.FechaTelaProcesso();
                        }
                    }
                }
                else
                    bsPdv.FechaTelaProcesso();
            }
            catch (Exception ex)
            {
                // Any exception during recovery only shows a generic message and logs it; whatever
                // sale state was loaded before the error stays as it is.
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao recuperar informações da última venda" });
                GravaLogInfo("FNC RecuperarInformacoesFalha - " + ex.Message);
                bsPdv.FechaTelaProcesso();
            }
        }

        /// <summary>
        /// Returns true for the emulator printer; otherwise it returns true only when the COO read
        /// from the ECF succeeds and equals the COO of the newest fiscal or non-fiscal record.
        /// </summary>
        public static bool VerificaCOOVenda()
        {
            if (bsPdv.Pdv.ItEcf.ToLower() == "emulador")
            {
                return true;
            }
            else
            {
                int COOAtual;
                int COOMaxBanco = 0;
                int COOMaxBancoCNF = 0;
                // Ret.Retorno.Codigo equal to 1 is the only result treated as a successful read
                // below.
                Draberix.Automacao.ECF.RetornoIF Ret = bsPdv.ECFBLO.It_ecf.LeCooAtual(out COOAtual);

                // The MAX alias is only a column name: the query returns the COO of the row with
                // the highest id, not the largest COO. An empty table gives 0.
                var dtsCNF = bsPdv.dbLocal.GetDataTable("SELECT FIRST 1 COO AS \"MAX\" FROM PDV_VENDA_CNF ORDER BY ID_PDV_VENDA_CNF DESC");
                COOMaxBancoCNF = dtsCNF.Rows.Count > 0 ? dtsCNF.Rows[0]["MAX"].ToString().ToInt32() : 0;

                var dts = bsPdv.dbLocal.GetDataTable("SELECT FIRST 1 COO AS \"MAX\" FROM PDV_VENDA_CF ORDER BY ID_PDV_VENDA_CF DESC");
                COOMaxBanco = dts.Rows.Count > 0 ? dts.Rows[0]["MAX"].ToString().ToInt32() : 0;

                if (Ret.Retorno.Codigo == 1)
                {
                    // Matching either table is enough. For example, a printer COO of 120 passes
                    // when the newest fiscal coupon has COO 119 and the newest non-fiscal document
                    // has COO 120.
                    if (COOAtual == COOMaxBanco || COOAtual == COOMaxBancoCNF)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns false when printer info is not loaded or an exception occurs. Returns true for
        /// the emulator. Otherwise the trimmed fabrication number must equal the configured ECF
        /// serial, ignoring case.
        /// </summary>
        public static bool VerificaNumSerieEcf()
        {
            try
            {
                if (bsPdv.ECFBLO.InfoEcf != null)
                {
                    if (bsPdv.Pdv.ItEcf.ToUpper() != "EMULADOR")
                    {
                        string numFabricacao = bsPdv.ECFBLO.InfoEcf.NumFabricacao.AsString().Trim();
                        string numSerieEcf = bsPdv.Pdv.NumSerieEcf.AsString().Trim();
                        // The comparison is ordinal and ignores case, so "ab12" and "AB12" match;
                        // surrounding spaces were already trimmed from both sides.
                        bool ok = numFabricacao.Equals(numSerieEcf, StringComparison.OrdinalIgnoreCase);
                        return ok;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }
            return false;
        }

        /// <summary>
        /// Same idea for SAT: an emulator device or SdkSAT() returning true always passes;
        /// otherwise the given fabrication number must equal the configured SAT serial.
        /// </summary>
        public static bool VerificaNumSerieSat(string numFabricacaoSat)
        {
            try
            {
                bool SdkSat = SdkSAT();
                if (bsPdv.SATBLO.It_sat is Draberix.Automacao.SAT.Emulador.EmuladorSAT || SdkSat)
                {
                    return true;
                }
                else if (!string.IsNullOrEmpty(numFabricacaoSat))
                {
                    string numSerieSat = bsPdv.Pdv.NumSerieSat.AsString().Trim();
                    bool ok = numFabricacaoSat.Equals(numSerieSat, StringComparison.OrdinalIgnoreCase);
                    return ok;
                }
            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns the flag set by TentarConectarDbServidor.
        /// </summary>
        public static bool ConectadoServidor()
        {
            return Status.ConectadoServidor;
        }

        /// <summary>
        /// Only sets the open-coupon flag on the sale held in bsPdv.VendaPdv at the moment of the
        /// call.
        /// </summary>
        public static void CupomAberto(bool Aberto)
        {
            bsPdv.VendaPdv.CupomFAberto = Aberto;
        }

        /// <summary>
        /// Formata ST
        /// </summary>
        /// <returns>String ST Formatada</returns>
        public static string FormataST(MdProdTributacao tributacao)
        {
            // Null or empty CodTotParcial returns an empty string, and a one-character code is
            // returned as it is (in upper case).
            string resultado = "";
            if (!string.IsNullOrEmpty(tributacao.CodTotParcial))
            {
                // The upper-casing is written back to the caller's object, so this method changes
                // its input.
                tributacao.CodTotParcial = tributacao.CodTotParcial.ToUpper();
                if (tributacao.CodTotParcial.Length > 1)
                {
                    List<char> lsStTab = new List<char>() { 'F', 'N', 'I' };
                    // Checks whether the second character is 'I'; this decides below whether the
                    // ICMS rate or the ISS rate is used.
                    bool podeFicarDoMesmoJeito = tributacao.CodTotParcial[1] == 'I';
                    var tot = tributacao.CodTotParcial[0];
                    if (lsStTab.Exists(t => t.Equals(tot)))
                    {
                        int valor = -1;
                        try
                        {
                            // When the text after the second character is not a number, the
                            // exception is caught and the code is returned unchanged.
                            if (tributacao.CodTotParcial.Length > 2)
                            {
                                var strValor = tributacao.CodTotParcial.Substring(2);
                                valor = strValor.ToInt32();
                            }
                        }
                        catch
                        {
                            valor = -1;
                        }
                        if (valor == -1)
                        {
                            resultado = tributacao.CodTotParcial;
                        }
                        else
                        {
                            resultado = $"{tot}{valor}";
                        }
                    }
                    else
                    {
                        // Any other code keeps only its first character, followed by the rate. A
                        // code whose second character is 'I' uses the ICMS rate; any other code
                        // uses the ISS rate.
                        resultado = resultado + tributacao.CodTotParcial.Remove(1, tributacao.CodTotParcial.Length - 1);
                        //Verifica com qual alíquota irá trabalhar
                        var aliq = podeFicarDoMesmoJeito ? tributacao.PercAliquotaIcms : tributacao.PercAliquotaIss;
                        //Se alíquota menor que 10%, concatena um "0" antes do valor da alíquota
                        if (aliq < 10)
                            resultado += "0";
                        // The rate is rounded to two places, away from zero, and followed by "%".
                        // For example, code "SX" with an ISS rate of 5 gives "S", then "0", then
                        // the rounded 5, then "%".
                        resultado = resultado + aliq.ToDecimalFormat(2, Draberix.Framework.Core.RoundingRule.AwayFromZero).ToString() + "%";
                    }
                }
                else
                {
                    return tributacao.CodTotParcial;
                }
            }
            return resultado;
        }

        /// <summary>
        /// Carrega dados do xml de configuração do pdv.
        /// </summary>
        /// <returns>Retorna se carregou no objeto.</returns>
        public static bool CarregarArqConfigPdv()
        {
            bool ok = false;
            try
            {
                // The configuration is always read from pdvconfig.xml inside
                // DiretorioArqConfigPdv.
                string filename = bsPdv.DiretorioArqConfigPdv + @"\pdvconfig.xml";
                if (File.Exists(filename))
                {
                    // If the file is missing, ArqConfigPdv is not replaced, so the result below
                    // reflects whatever object was already there.
                    bsPdv.ArqConfigPdv = XmlFileHelper.TryDeserialize<ArquivoConfigPdv>(filename, Draberix.Framework.Core.SerializeFormat.Xml);
                }
                // True whenever a configuration object is present, including one loaded by an
                // earlier call; an exception during loading gives false.
                ok = bsPdv.ArqConfigPdv != null;
            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }
            return ok;
        }

        /// <summary>
        /// Tenta conectar com o banco de dados.
        /// </summary>
        public static bool TentarConectarDbLocal(ArquivoConfigPdv config)
        {
            bool ok = false;
            try
            {
                // The stored password is decrypted before connecting. bsPdv.dbLocal is replaced
                // even when the new connection turns out not to be connected.
                bsPdv.dbLocal = new DatabaseConnection(config.LocalDbProviderName, config.LocalDbHostName, config.LocalDbName, config.LocalDbUserName, Draberix.Solus.GB.bsSeguranca.Decriptar(config.LocalDbPassword));
                ok = bsPdv.dbLocal.IsConnected();
            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }
            return ok;
        }

        /// <summary>
        /// Tenta estabelecer a conexão com o banco de dados do servidor.
        /// </summary>
        /// <param name="config">Objeto de configuração do arquivo xml.</param>
        /// <returns>True o banco de dados se encontra acessível.</returns>
        public static bool TentarConectarDbServidor(ArquivoConfigPdv config)
        {
            bool ok = false;
            // Cleared first so that a failed or throwing attempt leaves ConectadoServidor false.
            Status.ConectadoServidor = false;
            try
            {
                var provider = config.ServerDbProviderName;
                var hostname = config.ServerDbHostName;
                var database = config.ServerDbName;
                var username = config.ServerDbUserName;
                // The server password is stored encrypted in the configuration, like the local
                // one.
                var password = Draberix.Solus.GB.bsSeguranca.Decriptar(config.ServerDbPassword);

                bsPdv.dbServer = new DatabaseConnection(provider, hostname, database, username, password);
                ok = bsPdv.dbServer.IsConnected();
                // Mirrors the connection result into the shared status that ConectadoServidor
                // returns.
                Status.ConectadoServidor = ok;
            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }
            return ok;
        }

    }
}
