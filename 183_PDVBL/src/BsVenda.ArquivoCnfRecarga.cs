/*
 * Builds the stored record of a completed coupon and prepares per-sale and recharge state for the
 * BsVenda partial class. GravaArquivoCNF copies the coupon header, one item record and every
 * payment form in FormasList into an Arquivo106. It expands each form's installments into
 * receivable (credit) entries and administrator payable (debit) entries, then hands the whole
 * object to FNC.GravarArquivoSqlLite. iniciaVarPgto resets the payment state kept on
 * bsPdv.VendaPdv, but keeps what a recovered sale or a partial payment already holds.
 * IniciaRecargaOnline opens the recharge service connection, pushes the terminal's context into it
 * and clears the recharge fields, or shows a message when the connection fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Draberix.Automacao.Leitor;
using Draberix.Framework.Handling;
using Draberix.Framework;
using Draberix.Solus.Comanda;
using PDV.DL;
using Draberix.Framework.Core;
using PDV.BL.Classes;
using Draberix.Automacao.SAT;
using Draberix.Solus.GT;
using Draberix.Solus.GF;
using Draberix.Automacao.Balanca;
using PDV.DL.Tabelas;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Management;
using Draberix.Automacao;
using Draberix.Solus.GT.SatCFe;
using System.Net.NetworkInformation;
using System.Windows.Threading;
using Draberix.Automacao.TEF.Classes;
using System.ServiceModel;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Prilalin.IntegracaoXml;
using Draberix.Automacao.Dual;
using System.Data.SqlClient;
using System.ServiceModel.Configuration;
using Akavache;
using System.Reactive.Linq;
using Draberix.Srv.Imp;

namespace PDV.BL
{
    public partial class BsVenda
    {
        /// <summary>
        /// Grava os dados do cupom no arquivo 106 ou Container.
        /// </summary>
        private bool GravaArquivoCNF(PDV.DL.Tabelas.pdv_venda_cnf vendaCnf, PDV.DL.Tabelas.pdv_venda_cnf_item itensCnf, List<_FormaPGTO> formasPgto)
        {
            // The result is whatever GravarArquivoSqlLite returns; nothing before that call
            // changes this flag.
            bool retorno = false;

            //Grava em banco o arquivo 106 de acordo com o faturamento_pdv.
            Arquivo106 arq = new Arquivo106();


            // Receipt header fields are copied one by one into the file record. Dates become
            // strings through ToShortDateTimeString, so the stored format depends on that
            // extension; the emission keeps its seconds, which the service matches it by.
            ArqPdvCnf cnf = new ArqPdvCnf();
            //Copia Todas As Propridades do Tipo pdv_venda_cnf.
            cnf.Cancelado = vendaCnf.cancelado;
            cnf.CodPDV = vendaCnf.cod_pdv;
            cnf.Con = vendaCnf.con;
            cnf.Coo = vendaCnf.coo;
            cnf.DatahoraAlteracao = vendaCnf.datahora_alteracao.ToShortDateTimeString();
            cnf.DatahoraEmissao = vendaCnf.datahora_emissao.ToString();
            cnf.DatahoraInsercao = vendaCnf.datahora_insercao.ToShortDateTimeString();
            cnf.DataMovto = vendaCnf.data_movto.ToShortDateString();
            cnf.DocCliente = vendaCnf.doc_cliente;
            cnf.Gnf = vendaCnf.gnf;
            cnf.IdCliente = vendaCnf.id_cliente;
            cnf.IdOperadorCaixa = vendaCnf.id_operador_caixa;
            cnf.NomeCliente = vendaCnf.nome_cliente;
            cnf.NumSerieECF = vendaCnf.num_serie_ecf;
            cnf.VlrAcrescimo = vendaCnf.vlr_acrescimo;
            cnf.VlrAcrescimoTotal = vendaCnf.vlr_acrescimo_total;
            cnf.VlrDesconto = vendaCnf.vlr_desconto;
            cnf.VlrDescontoTotal = vendaCnf.vlr_desconto_total;
            cnf.VlrSubtotal = vendaCnf.vlr_subtotal;
            cnf.VlrTotal = vendaCnf.vlr_total;
            // The record is tagged with bsPdv.AssFileVersion, which is not a field of the coupon
            // row.
            cnf.VersaoPdv = bsPdv.AssFileVersion;

            arq.Cnf = cnf;

            // The record holds a single item entry, built from the one pdv_venda_cnf_item
            // argument.
            ArqPdvCnfItem cnfItem = new ArqPdvCnfItem();
            //Copia Todas As Propridades do Tipo pdv_venda_cnf_item.
            cnfItem.Cancelado = itensCnf.cancelado;
            cnfItem.DatahoraAlteracao = itensCnf.datahora_alteracao.ToShortDateTimeString();
            cnfItem.DatahoraEmissao = itensCnf.datahora_emissao.ToShortDateTimeString();
            cnfItem.DatahoraInsercao = itensCnf.datahora_insercao.ToShortDateTimeString();
            cnfItem.DataMovto = itensCnf.data_movto.ToShortDateString();
            cnfItem.NumeroItem = itensCnf.numero_item;
            cnfItem.Totalizador = itensCnf.totalizador;
            cnfItem.VlrAcrescimo = itensCnf.vlr_acrescimo;
            cnfItem.VlrAcrescimoTotal = itensCnf.vlr_acrescimo_total;
            cnfItem.VlrBruto = itensCnf.vlr_bruto;
            cnfItem.VlrDesconto = itensCnf.vlr_desconto;
            cnfItem.VlrDescontoTotal = itensCnf.vlr_desconto_total;
            cnfItem.VlrLiquido = itensCnf.vlr_liquido;
            cnfItem.VlrLiquidoTotal = itensCnf.vlr_liquido_total;

            arq.CnfItem = cnfItem;

            DateTime dtEmissao = bsPdv.PDVDAO.RetornaDataHoraBd();
            // The payment list is created only when the formasPgto argument has entries, but the
            // loop below reads this.FormasList; the argument is used for nothing else.
            if (formasPgto.Count > 0)
            {
                arq.CnfPgto = new List<ArqPdvCnfPgto>();
            }
            foreach (_FormaPGTO item in this.FormasList)
            {
                // Each payment asks the database for the current date and time, so one payment's
                // alteration and insertion stamps are equal but can differ between payments.
                var dtInsert = bsPdv.PDVDAO.RetornaDataHoraBd();
                ArqPdvCnfPgto arqPdvCnfPgto = new ArqPdvCnfPgto();
                arqPdvCnfPgto.DatahoraAlteracao = dtInsert.ToShortDateTimeString();
                arqPdvCnfPgto.DatahoraEmissao = item.DataHoraEmissao.ToShortDateTimeString();
                arqPdvCnfPgto.DatahoraInsercao = dtInsert.ToShortDateTimeString();
                arqPdvCnfPgto.IdAdministradora = item.IDAdministradora;
                arqPdvCnfPgto.IdCondPgto = item.CondPagto.CodCondPagto;
                arqPdvCnfPgto.IdFormaPgto = item.CodForma;
                arqPdvCnfPgto.IdFornecedor = item.CodForn;
                arqPdvCnfPgto.PercTaxaAdm = item.PercTaxaADM;
                arqPdvCnfPgto.Cnpj = item.cnpj;
                arqPdvCnfPgto.VlrAcrescimo = item.VlrAcrescimo;
                // TEF details are copied only when the terminal uses TEF and this form carries a
                // transaction; otherwise the else branch writes neutral values and sets tef to 0.
                if (bsPdv.Pdv.UsaTef && item.TransacaoTef != null)
                {
                    arqPdvCnfPgto.TEFBandeira = item.TransacaoTef.Administradora;
                    arqPdvCnfPgto.TEFRede = item.TransacaoTef.Rede;
                    arqPdvCnfPgto.TEFDatahoraTransacao = item.TransacaoTef.Data.ToShortDateTimeString();
                    arqPdvCnfPgto.TEFDescontoRedeCielo = item.TransacaoTef.DescontoPremia;
                    arqPdvCnfPgto.TefNsuHost = item.TransacaoTef.NsuHost;
                    arqPdvCnfPgto.TEFNsuSitef = item.TransacaoTef.NsuSitef;
                    string tef = null;
                    // The payment type is matched by substring after lowercasing, with credit
                    // tested first: "Cartao Credito" gives "C", "Debito" gives "D", and a text
                    // containing neither leaves TEFTipoPgto null.
                    if (item.TransacaoTef.TipoPagamento.ToLower().Contains("credito"))
                        tef = "C";
                    else if (item.TransacaoTef.TipoPagamento.ToLower().Contains("debito"))
                        tef = "D";

                    arqPdvCnfPgto.TEFTipoPgto = tef;
                    arqPdvCnfPgto.TEFVlrAcrescimoSaque = item.TransacaoTef.ValorSaque;
                    arqPdvCnfPgto.TEFVlrAcrescimoServico = item.TransacaoTef.TaxaServico;
                    arqPdvCnfPgto.TEFVlrAcrescimoTaxa = item.TransacaoTef.TaxaEmbarque;
                    arqPdvCnfPgto.tef = 1;
                }
                else
                {
                    arqPdvCnfPgto.TEFBandeira = null;
                    // Without a TEF transaction, the transaction time falls back to the coupon's
                    // emission time so the field still gets a time.
                    arqPdvCnfPgto.TEFDatahoraTransacao = bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString();
                    arqPdvCnfPgto.TEFDescontoRedeCielo = 0;
                    arqPdvCnfPgto.TefNsuHost = null;
                    arqPdvCnfPgto.TEFNsuSitef = null;
                    arqPdvCnfPgto.TEFTipoPgto = null;
                    arqPdvCnfPgto.TEFVlrAcrescimoSaque = 0;
                    arqPdvCnfPgto.TEFVlrAcrescimoServico = 0;
                    arqPdvCnfPgto.TEFVlrAcrescimoTaxa = 0;
                    arqPdvCnfPgto.tef = 0;
                }
                arqPdvCnfPgto.VlrPago = item.ValorForma;
                arqPdvCnfPgto.VlrRecebido = item.ValorPago; //Valor Dado
                // Change is derived here rather than read from the form: 50.00 received against a
                // form value of 42.30 gives 7.70, and an exact payment gives 0.
                arqPdvCnfPgto.VlrTroco = arqPdvCnfPgto.VlrRecebido - arqPdvCnfPgto.VlrPago;

                // The list is created even when the condition has no installments, so it is empty
                // rather than null; each installment in ObjParcelas adds one receivable entry.
                arqPdvCnfPgto.CnfPgtoCond = new List<ArqPdvCnfPgtoCond>();
                foreach (MdParcela p in item.CondPagto.ObjParcelas)
                {
                    ArqPdvCnfPgtoCond x = new ArqPdvCnfPgtoCond();
                    // Installment records are stamped with the coupon emission time, not the
                    // database time used for the payment above.
                    x.DatahoraAlteracao = bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString();
                    x.DatahoraInsercao = bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString();
                    x.DataVcto = p.DtVencimento.ToShortDateString();
                    x.IdCondicao = item.CondPagto.CodCondPagto;
                    x.NumParcela = p.NrSequenciaParcela;
                    // A cheque with a positive value overrides the installment total, so a 100.00
                    // installment paid with a 105.00 cheque is recorded as 105.00.
                    x.VlrParcela = p.ObjCheque != null && p.ObjCheque.Valor > 0 ? p.ObjCheque.Valor : p.VlrTotalParcela;

                    //Cria a estrutura receber
                    x.LancFin = new ArqPdvCfFinanceiro();
                    // The title stays open unless the form is configured to post receivables as
                    // already settled.
                    x.LancFin.Aberto = !item.LancarBaixadoFinanceiroReceber;
                    x.LancFin.AplicaJuros = true;

                    // The cheque data is copied into the Cheque object held by the financial
                    // entry; without a cheque, that object is left as constructed.
                    if (p.ObjCheque != null)
                        p.ObjCheque.CopyInstance(x.LancFin.Cheque);

                    x.LancFin.CodFormaPgto = item.CodForma;
                    x.LancFin.CodForn = item.CodForn;
                    x.LancFin.DtVenc = p.DtVencimento.ToShortDateString();
                    x.LancFin.IDAdministradora = item.IDAdministradora;
                    x.LancFin.TipoTrans = EnmTipoLancamento.Credito;

                    // diferenca is the part of the installment not carried into the financial
                    // title; for example, VlrTotalParcela 100.00 and VlrParcelaFin 97.00 give
                    // 3.00.
                    decimal diferenca = (p.VlrTotalParcela - p.VlrParcelaFin);

                    // With a positive cheque, the title is the cheque value less that difference
                    // (a 100.00 cheque gives 97.00); without one it is VlrParcelaFin (97.00),
                    // while VlrSemTxAdm keeps the gross amount (100.00) in both cases.
                    x.LancFin.VlrTit = p.ObjCheque != null && p.ObjCheque.Valor > 0 ? (p.ObjCheque.Valor - diferenca) : p.VlrParcelaFin;
                    x.LancFin.VlrSemTxAdm = p.ObjCheque != null && p.ObjCheque.Valor > 0 ? p.ObjCheque.Valor : p.VlrTotalParcela;

                    x.LancFin.codPDV = bsPdv.Pdv.CodPdv;
                    // Receivables belong to the coupon's customer, taken from the header already
                    // copied into cnf.
                    x.LancFin.IdCliente = cnf.IdCliente;
                    x.LancFin.percJuros = 0;

                    arqPdvCnfPgto.CnfPgtoCond.Add(x);
                }
                arqPdvCnfPgto.CnfPgtoCondAdm = new List<ArqPdvCnfPgtoCond>();
                // Administrator installments from ObjParcelasAdm become payable entries with debit
                // type, installment number 0, customer 0, an empty cheque, and title and gross
                // amounts both equal to VlrParcela.
                foreach (MdParcelaAdm p in item.CondPagto.ObjParcelasAdm)
                {
                    ArqPdvCnfPgtoCond x = new ArqPdvCnfPgtoCond();
                    x.DatahoraAlteracao = bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString();
                    x.DatahoraInsercao = bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString();
                    x.DataVcto = p.DtVenc.ToShortDateString();
                    x.IdCondicao = item.CondPagto.CodCondPagto;
                    x.NumParcela = 0;
                    x.VlrParcela = p.VlrParcela;

                    //Cria a estrutura pagar
                    x.LancFin = new ArqPdvCfFinanceiro();
                    // Open or settled status follows the payable flag, independently of the
                    // receivable flag used for the entries above.
                    x.LancFin.Aberto = !item.LancarBaixadoFinanceiroPagar;
                    x.LancFin.AplicaJuros = true;
                    x.LancFin.Cheque = new MdCheque();
                    x.LancFin.CodFormaPgto = item.CodForma;
                    x.LancFin.CodForn = item.CodForn;
                    x.LancFin.DtVenc = p.DtVenc.ToShortDateString();
                    x.LancFin.IDAdministradora = item.IDAdministradora;
                    x.LancFin.TipoTrans = EnmTipoLancamento.Debito;
                    x.LancFin.VlrTit = p.VlrParcela;
                    x.LancFin.VlrSemTxAdm = p.VlrParcela;

                    x.LancFin.codPDV = bsPdv.Pdv.CodPdv;
                    x.LancFin.IdCliente = 0;
                    x.LancFin.percJuros = 0;

                    arqPdvCnfPgto.CnfPgtoCondAdm.Add(x);
                }

                arq.CnfPgto.Add(arqPdvCnfPgto);
            }

            //Cria container e grava arquivos
            retorno =  FNC.GravarArquivoSqlLite(arq);
            return retorno;
        }

        /// <summary>
        /// Inicia as variaveis necessarias para a venda.
        /// </summary>
        public void iniciaVarPgto()
        {

            // Valores is kept for a recovered sale or when part of the payment was already taken,
            // so totals gathered earlier are not lost.
            if (!bsPdv.VendaPdv.fezRecup && !bsPdv.VendaPdv.ExistePagamentoParcial)
                bsPdv.VendaPdv.Valores = new Valores();

            if (!bsPdv.VendaPdv.ExistePagamentoParcial)
            {
                // Payment forms already registered in a partial payment are kept; otherwise the
                // list starts empty for the new payment step.
                bsPdv.VendaPdv.FormasList = new List<_FormaPGTO>();
            }

            // The promissory note is always rebuilt, even during a partial payment.
            bsPdv.VendaPdv.NotaPromissoria = new _NotaPromissoria();

            valorDescPer = 0;
            valorDesc = 0;

            // Clears the totaled state along with the discount values reset above.
            Status.VendaTotalizada = false;
        }

        /// <summary>
        /// Conecta ao servico de recargas e limpa os dados da recarga.
        /// </summary>
        public bool IniciaRecargaOnline()
        {
            bool retorno = false;
            try
            {
                //abre conexao com o servico synoza
                Exception ex;
                // ServicoElsaVo is assigned through the out parameter on every call, whether or
                // not the connection succeeds.
                if (FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out bsPdv.ServicoElsaVo, out ex))
                {
                    // The service receives the terminal's database connection string, PDV code,
                    // company state and cashier id before anything else here touches it.
                    bsPdv.ServicoElsaVo.StringConexao(bsPdv.dbServer.ConnectionString);
                    bsPdv.ServicoElsaVo.SetCodPdv(bsPdv.Pdv.CodPdv);
                    bsPdv.ServicoElsaVo.SetaUfPdv(bsPdv.Empresa.UF);
                    bsPdv.ServicoElsaVo.SetCodOperadorCaixa(bsPdv.OperadorCaixa.IdOperador);
                    // Recharge fields are cleared only when the connection succeeds; a failed
                    // attempt leaves the previous values in place.
                    this.codigoOperadora = string.Empty;
                    this.codigoProduto = string.Empty;
                    this.dddRecarga = string.Empty;
                    this.telefoneRecarga = string.Empty;
                    this.valorRecarga = 0;
                    retorno = true;
                }
                else
                {
                    // On a reduced keyboard, the shortened text of message 14 also goes to the
                    // keyboard display before the same message screen as the else branch is shown.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(BsMsg.RetornaMensagem(14), true));
                        bsPdv.ExibirTelaMsg(114, 14);
                    }
                    else
                    {
                        bsPdv.ExibirTelaMsg(114, 14);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and shown on screen, and the method then returns false.
                bsPdv.GravarErroExibirTela(ex);
            }

            return retorno;
        }
    }
}
