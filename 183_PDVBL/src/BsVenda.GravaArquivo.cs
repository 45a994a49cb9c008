/*
 * Builds the local file records for a finished sale, a cancellation and an operator action, and
 * hands each one to FNC.GravarArquivoSqlLite. GravaArquivoVenda reads the sale state held by this
 * partial class (vendaCf, listaProd, FormasList, the SAT or NFC-e return data) together with
 * bsPdv. It assembles an Arquivo100 from a header, numbered items with their taxes, payments with
 * customer and administrator installments, renegotiated order payments, gratuity sellers and the
 * return code. The two static methods fill an Arquivo107 or Arquivo108 from their arguments and
 * bsPdv. On success they invoke FNC.ExecutaPdvArq, and any failed write shows message 80 through
 * bsPdv.ExibirTelaMsg and returns false.
 */
using System;
using Draberix.Automacao.SAT;
using System.Collections.Generic;
using System.Linq;
using PDV.DL.Tabelas;
using PDV.BL.Classes;
using Draberix.Automacao.ECF;
using Draberix.Framework.Handling;
using Draberix.Solus.Param;
using Draberix.Solus.GF;
using Draberix.Database;
using Prilalin.IntegracaoXml;
using Draberix.Sql_Assistant;
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.CRUD.DADOS;
using Draberix.Automacao.Dual;

namespace PDV.BL
{
    public partial class BsVenda
    {
        // Arquivos da Venda na pdv.Arq 100
        public bool GravaArquivoVenda()
        {
            // ok turns true only when the SQLite write succeeds; an exception anywhere in the
            // assembly is logged and rethrown, so callers get either a result or an exception,
            // never a silent false from a crash.
            bool ok = false;
            try
            {

                // The call runs before any field is copied, so the header below reads vendaCf and
                // the class fields as they stand after it.
                if (bsPdv.VendaPdv.cancelado == 1)
                {
                    //Caso o usuário cancele a venda durante o pagamento gravar primeiro o cf em caso positivo pois quando exibe a mensagem 
                    //03 de confirmação sai da tela de finalização
                    GravaVendaCf(false);

                }
                // The record is assembled in a fixed order: header, then items, then payments.
                // Items reuse cf.DataMovto and cf.Cancelado, and installments reuse cf.IdCliente,
                // so these header fields must be set before the loops.
                var arqPdv = new Arquivo100();
                var cf = new ArqPdvCf();

                cf.ModeloDoc = vendaCf.modelo_doc;

                // Cancelado, Ccf and Coo come from this class's own fields, not from vendaCf. The
                // value stored in cf.Cancelado later decides whether SAT or NFC-e data, SAT item
                // rates and renegotiated payments are written.
                cf.Cancelado = cancelado;
                cf.Ccf = ccf;
                cf.CodPDV = vendaCf.cod_pdv;
                cf.Coo = coo;
                // Date only; each item copies this same string as its movement date.
                cf.DataMovto = vendaCf.data_movto.ToShortDateString();
                cf.DatahoraAlteracao = vendaCf.datahora_alteracao.ToShortDateTimeString();

                //Pondo essa condição quando o cupom fiscal não foi impresso então pega a hora de geração correta da venda
                // Kept to the second: without a fiscal serial and COO the service tells an operator's sales apart by it.
                cf.DatahoraEmissao = vendaCf.modelo_doc == "2D" ? vendaCf.updateFiscal.ToBool() ? datahora_emissao_cupom.ToString() : vendaCf.datahora_emissao.ToString() : datahora_emissao_cupom.ToString();

                cf.DatahoraInsercao = vendaCf.datahora_insercao.ToShortDateTimeString();
                cf.UpdateFiscal = vendaCf.updateFiscal;
                cf.treinamento = vendaCf.treinamento;
                cf.VersaoPDV = bsPdv.AssFileVersion;


                //Inserir cliente caso ele exista
                if (cadClienteVenda != null)
                {
                    // The client block runs only when a client was attached to the sale; otherwise
                    // DocCliente, IdCliente and NomeCliente keep the values ArqPdvCfPgto's
                    // defaults give, and installments later copy that IdCliente.
                    if (vendaCf.doc_cliente.IsNullOrEmpty())
                    {
                        // An empty document is stored as null rather than as an empty string.
                        cf.DocCliente = null;
                    }
                    else
                    {
                        cf.DocCliente = vendaCf.doc_cliente;
                    }
                    cf.IdCliente = cadClienteVenda.IdCliente;
                    // With no document the name is null. With a document it is the consumer's
                    // RazaoSocial, or "CONSUMIDOR" when that is exactly "", so a null RazaoSocial
                    // is stored as null.
                    cf.NomeCliente = vendaCf.doc_cliente.IsNotNullOrEmpty() ? bsPdv.VendaPdv.Consumidor.RazaoSocial == "" ? "CONSUMIDOR" : bsPdv.VendaPdv.Consumidor.RazaoSocial : null;

                }

                cf.IdEmpresa = vendaCf.id_empresa;
                cf.IdOperadorCaixa = vendaCf.id_operador_caixa;
                cf.IdPDVVendaCF = vendaCf.id_pdv_venda_cf;

                // Setar o numero de serie como vazio para NFC-e
                cf.NumSerieECF = vendaCf.modelo_doc == "65" ? "" : vendaCf.num_serie_ecf;
                cf.Obs = bsPdv.VendaPdv.ObservacaoCupom;
                cf.VlrAcrescimo = vendaCf.vlr_acrescimo;
                cf.VlrAcrescimoTotal = vendaCf.vlr_acrescimo_total;
                cf.VlrCofins = vendaCf.vlr_cofins;
                cf.VlrDesconto = vendaCf.vlr_desconto;
                cf.VlrDescontoTotal = vendaCf.vlr_desconto_total;
                cf.VlrICMS = vendaCf.vlr_icms;
                cf.VlrIpi = vendaCf.vlr_ipi;
                cf.VlrPis = vendaCf.vlr_pis;
                cf.VlrSubtotal = vendaCf.vlr_subtotal;
                cf.VlrTotal = vendaCf.vlr_total;
                cf.VlrTotalTributos = vendaCf.vlr_total_tributos;
                cf.VlrTotalTributosFed = vendaCf.vlr_total_tributos_fed;
                cf.VlrTotalTributosEst = vendaCf.vlr_total_tributos_est;
                cf.VlrTotalTributosMun = vendaCf.vlr_total_tributos_mun;
                // A nonzero cod_comanda wins; otherwise the first entry of the sale's comanda list
                // is used, or 0 when the list is empty. Example: cod_comanda 0 with list [12, 15]
                // gives 12.
                cf.CodComanda = vendaCf.cod_comanda == 0 ? (bsPdv.VendaPdv.CodComanda.Count > 0 ? bsPdv.VendaPdv.CodComanda[0] : 0) : vendaCf.cod_comanda;
                
                //Inserir o código dbpdv na venda
                cf.IdDbpdv = vendaCf.id_dbpdv;

                cf.CodigosPedidos = vendaCf.codigos_pedidos;
                

                //Arquivo 100 - Venda - Arq 100
                //Verifica se a venda tem algum dado do SAT para gravar no arq100
                if (vendaCf.modelo_doc == "59" && cf.Cancelado == 0 && !infoRetornoCuponsSat.IsNull() &&
                    infoRetornoCuponsSat.NumeroCFe.ToInt32() > 0)
                {
                    // Entered only for model "59", an uncancelled sale, and SAT return data whose
                    // CFe number parses above zero. The SAT serial comes from
                    // FNC.DeterminarNumSerieSAT, not from the return data.
                    var sat = new ArqPdvCfSat();
                    //Gera número de serie sat
                    sat.AssinaturaQrCode = infoRetornoCuponsSat.assinaturaQRCode;
                    sat.ChaveAcesso = infoRetornoCuponsSat.ChaveConsulta;
                    sat.NSerieSat = FNC.DeterminarNumSerieSAT();
                    sat.NumCFe = infoRetornoCuponsSat.NumeroCFe.ToInt32();
                    sat.VlrCofinsSt = infoRetornoCuponsSat.ArquivoRetorno.VlrCofinsSt;
                    sat.VlrPisSt = infoRetornoCuponsSat.ArquivoRetorno.VlrPisSt;
                    sat.VlrBcIss = infoRetornoCuponsSat.ArquivoRetorno.VlrBcIss;
                    sat.VlrCofinsIss = infoRetornoCuponsSat.ArquivoRetorno.VlrCofinsIss;
                    sat.VlrCofinsStIss = infoRetornoCuponsSat.ArquivoRetorno.VlrCofinsStIss;
                    sat.VlrIss = infoRetornoCuponsSat.ArquivoRetorno.VlrIss;
                    sat.VlrPisIss = infoRetornoCuponsSat.ArquivoRetorno.VlrPisIss;
                    sat.VlrPisStIss = infoRetornoCuponsSat.ArquivoRetorno.VlrPisStIss;
                    cf.Sat = sat;
                }
                else if (vendaCf.modelo_doc == "65" && cf.Cancelado == 0 && retornoInformacoesNFCe.ChaveAcesso.IsNotNullOrEmpty())
                {
                    // Entered only for model "65", an uncancelled sale, and a non-empty access key
                    // in the authorization return. The key stored is the one on the sent note,
                    // while the time, protocol and application version come from the return.
                    var nfce = new ArqPdvCfNFCe();
                    nfce.Ambiente = pacoteEnvioNFCe.Nota.Ambiente;
                    nfce.ChaveAcesso = pacoteEnvioNFCe.Nota.ChaveAcesso;
                    nfce.DataHoraAutorizacao = retornoInformacoesNFCe.DataHoraAut.ToDateTime();
                    // The recipient address is filled only when both street and city are present,
                    // as "Rua Numero Complemento Bairro Cidade/UF"; an empty number or complement
                    // leaves a double space.
                    if (pacoteEnvioNFCe.Destinatario.Rua.IsNotNullOrEmpty() &&
                        pacoteEnvioNFCe.Destinatario.Cidade.IsNotNullOrEmpty())
                        nfce.EnderecoDestinatario = pacoteEnvioNFCe.Destinatario.Rua + " " +
                                                    pacoteEnvioNFCe.Destinatario.Numero + " " +
                                                    pacoteEnvioNFCe.Destinatario.Complemento + " " +
                                                    pacoteEnvioNFCe.Destinatario.Bairro + " " +
                                                    pacoteEnvioNFCe.Destinatario.Cidade +"/"+
                                                    pacoteEnvioNFCe.Destinatario.UF;
                    nfce.Numero = pacoteEnvioNFCe.Nota.NumDocumento;
                    nfce.ProtocoloAutorizacao = retornoInformacoesNFCe.ProtocoloAut;
                    // The item count is the whole product list, including items marked inactive.
                    nfce.QtdeItens = listaProd.Count;
                    nfce.Serie = pacoteEnvioNFCe.Nota.Serie.ToInt32();
                    nfce.VersaoAplicSefaz = retornoInformacoesNFCe.VerAplicacaoSefaz;
                    nfce.VlrBaseIcms = pacoteEnvioNFCe.Total.VlrBaseIcms;
                    nfce.VlrBaseIcmsSt = pacoteEnvioNFCe.Total.VlrBaseIcmsSt;
                    nfce.VlrIcmsDeson = pacoteEnvioNFCe.Total.VlrIcmsDesonerado;
                    nfce.VlrIcmsSt = pacoteEnvioNFCe.Total.VlrIcmsSt;
                    // Status is 'C' when cancelado is 1, 'O' when the note carries a contingency
                    // justification, and 'A' otherwise.
                    nfce.Status = cancelado == 1 ? 'C' : pacoteEnvioNFCe.Nota.JustificativaContingencia.IsNotNullOrEmpty() ? 'O' : 'A';

                    var nfceEmitente = new ArqPdvCfNFCeEmitente();
                    nfceEmitente.Cnpj = bsPdv.Empresa.Cnpj;
                    // The issuer address is built from the company registration as "Logradouro
                    // Numero Bairro Municipio/UF".
                    nfceEmitente.EnderecoCompleto = bsPdv.Empresa.Logradouro + " " +
                                                    bsPdv.Empresa.NumeroEndereco + " " +
                                                    bsPdv.Empresa.Bairro + " " +
                                                    bsPdv.Empresa.Municipio + "/" +
                                                    bsPdv.Empresa.UF;
                    nfceEmitente.Ie = bsPdv.Empresa.IE;
                    nfceEmitente.RazaoSocial = bsPdv.Empresa.RazaoSocial;

                    nfce.Emitente = nfceEmitente;

                    cf.NFCe = nfce;
                }
                


                arqPdv.Cf = cf;
                #region Itens e Formas de Pagamento

                //Grava os itens da venda
                int numItem = 1;
                // Items are numbered from 1 in listaProd order. Inactive products are still
                // written, with Cancelado 1, and keep their number, so numbering matches the
                // receipt's item positions.
                foreach (Produto p in listaProd)
                {
                    // The database clock is read once per item; the item's alteration and
                    // insertion times, and its emission time when the product has none, all come
                    // from this one reading.
                    DateTime date = bsPdv.PDVDAO.RetornaDataHoraBd();
                    var item = new ArqPdvCfItem();
                    item.Cancelado = p.Inativo ? (short) 1 : (short) 0;
                    item.CodBarra = p.produto.CodBarra;
                    item.CodBarraEmbalagem = p.produto.CodBarraEmbal;
                    item.CodMontagem = p.IdMontagem;
                    item.DataMovto = cf.DataMovto;
                    item.DatahoraAlteracao = date.ToShortDateTimeString();
                    //Pondo essa condição quando o cupom fiscal não foi impresso então pega a hora de geração correta da venda
                    item.DatahoraEmissao = p.DtHrEmissao != null ? p.DtHrEmissao.Value.ToShortDateTimeString() : date.ToShortDateTimeString();
                    item.DatahoraInsercao = date.ToShortDateTimeString();
                    item.DescrNumSerie = p.NrSerie;
                    item.DescrReceita = p.NrReceita;
                    item.Descricao = p.produto.Descricao;
                    item.Iat = bsPdv.Parametros.Regraiat;
                    item.IdEmbalagem = p.IdEmbalagem;
                    item.IdGenero = p.produto.IdGenero;
                    item.IdGrupo = p.produto.IdGrupo;
                    item.IdProduto = p.produto.IdProduto;
                    item.IdSubgrupo = p.produto.IdSubGrupo;
                    item.IdVendedor = p.CodVendedor;
                    item.Importado = p.Importado ? (1).ToInt16() : (0).ToInt16();  
                    // Post-increment: the first item gets 1 and numItem moves on to 2.
                    item.NumeroItem = numItem++;
                    item.Obs = p.ObsItemVenda;
                    item.VlrComissao = p.produto.VlrComissao;
                    item.Qtde = p.produto.QtdeVenda;
                    item.Und = p.produto.UndVenda;
                    item.VlrBruto = p.produto.VlrBruto;
                    item.VlrCusto = p.produto.VlrPrecoCusto;
                    item.VlrDesconto = p.VlrDesconto;
                    item.VlrAcrescimo = p.VlrAcrescimo;
                    // Unit-level net value: gross plus increase minus discount. Example: 10.00 +
                    // 0.50 - 1.00 = 9.50.
                    item.VlrLiquido = item.VlrBruto + item.VlrAcrescimo - item.VlrDesconto;
                    item.VlrAcrescimoTotal = p.VlrAcrescimoTotal;
                    item.VlrDescontoTotal = p.VlrDescontoTotal;
                    // Total-level net value uses the total discount and increase instead. Example:
                    // gross 20.00, total discount 2.00, total increase 0 gives 18.00.
                    item.VlrLiquidoTotal = item.VlrBruto - item.VlrDescontoTotal + item.VlrAcrescimoTotal;
                    item.VlrUnit = p.produto.VlrPrecoVenda;
                    item.CodComanda = p.codComanda;
                    item.CodPedido = p.codPedido;
                    item.JustificativaCancelamento = p.justificativa_cancelamento;
                    item.cartaoPromocao = (p.cartao_Promocao ? 1 : 0).ToInt16();
                    item.Tributo.CodCfop = p.produto.Tributacao.CodCfop;
                    item.Tributo.CodClasseEnquadramentoIpi = p.produto.Tributacao.CodClasseEnquadramentoIpi;
                    item.Tributo.CodCstCofins = p.produto.Tributacao.CodCstCofins;
                    item.Tributo.CodCstIpi = p.produto.Tributacao.CodCstIpi;
                    item.Tributo.CodCstPis = p.produto.Tributacao.CodCstPis;
                    item.Tributo.CodEnquadramentoIpi = p.produto.Tributacao.CodEnquadramentoIpi;
                    item.Tributo.CodNaturezaReceitaCofins = p.produto.Tributacao.CodNaturezaReceitaCofins;
                    item.Tributo.CodNaturezaReceitaPis = p.produto.Tributacao.CodNaturezaReceitaPis;
                    item.Tributo.CodNcm = p.produto.Tributacao.CodNcm;
                    item.Tributo.CodOrigemICMS = p.produto.Tributacao.CodOrigemIcms;
                    item.Tributo.CodSeloControleIpi = p.produto.Tributacao.CodSeloControleIpi;
                    item.Tributo.CodTipoProdutoSped = p.produto.Tributacao.CodTipoProdutoSped;
                    item.Tributo.CodTotParcial = p.produto.Tributacao.CodTotParcial;
                    item.Tributo.CodTributacao = p.produto.Tributacao.CodTributacao;
                    // The tax block's timestamps use the local machine clock, not the database
                    // time used for the item itself.
                    item.Tributo.DatahoraAlteracao = DateTime.Now.ToShortDateTimeString();
                    item.Tributo.DatahoraInsercao = DateTime.Now.ToShortDateTimeString();
                    item.Tributo.ExcecaoTipi = p.produto.Tributacao.ExcecaoTipi;
                    item.Tributo.IdAliquotaCofins = p.produto.Tributacao.IdAliquotaCofins;
                    item.Tributo.IdAliquotaICMS = p.produto.Tributacao.IdAliquotaIcms;
                    item.Tributo.IdAliquotaIpi = p.produto.Tributacao.IdAliquotaIpi;
                    item.Tributo.IdAliquotaISS = p.produto.Tributacao.IdAliquotaIss;
                    item.Tributo.IdAliquotaPis = p.produto.Tributacao.IdAliquotaPis;
                    item.Tributo.IdPerfilCofins = p.produto.Tributacao.IdPerfilCofins;
                    item.Tributo.IdPerfilFiscal = p.produto.Tributacao.IdPerfilFiscal;
                    item.Tributo.IdPerfilICMS = p.produto.Tributacao.IdPerfilIcms;
                    item.Tributo.IdPerfilIpi = p.produto.Tributacao.IdPerfilIpi;
                    item.Tributo.IdPerfilISS = p.produto.Tributacao.IdPerfilIss;
                    item.Tributo.IdPerfilPis = p.produto.Tributacao.IdPerfilPis;
                    item.Tributo.PercAliquotaCofins = p.produto.Tributacao.PercAliquotaCofins;
                    item.Tributo.PercAliquotaICMS = p.produto.Tributacao.PercAliquotaIcms;
                    item.Tributo.PercAliquotaIpi = p.produto.Tributacao.PercAliquotaIpi;
                    item.Tributo.PercAliquotaISS = p.produto.Tributacao.PercAliquotaIss;
                    item.Tributo.PercAliquotaPis = p.produto.Tributacao.PercAliquotaPis;
                    item.Tributo.QtdeSeloControleIpi = p.produto.Tributacao.QtdeSeloControleIpi;
                    item.Tributo.VlrTotalTributos = p.VlrTotalTributos;                  
                    item.Tributo.VlrTotalTributosFed = p.VlrTotalTributosFed;
                    item.Tributo.VlrTotalTributosEst = p.VlrTotalTributosEst;
                    item.Tributo.VlrTotalTributosMun = p.VlrTotalTributosMun;
                    item.Tributo.PercTotalTributos = p.PercTotalTributos;
                    item.Tributo.Cest = p.produto.Tributacao.CodCest;
                    
                    // Campo obrigatório na CFe SAT
                    if (vendaCf.modelo_doc == "59" && cf.Cancelado == 0)
                    {
                        // SAT rates for PIS and COFINS are added only for an uncancelled model
                        // "59" sale; for other models TribSat is left as the new item provides it.
                        item.Tributo.TribSat = new ArqPdvCfItemTributoSat();
                        item.Tributo.TribSat.VlrAliqPis = p.produto.Tributacao.VlrAliqPis;
                        item.Tributo.TribSat.VlrAliqCofins = p.produto.Tributacao.VlrAliqCofins;
                    }
                    // Per-item tax bases and amounts are written as zero; the item's tax burden
                    // travels in the VlrTotalTributos fields and the rate percentages above.
                    item.Tributo.VlrBaseCofins = 0;
                    item.Tributo.VlrBaseICMS = 0;
                    item.Tributo.VlrBaseISS = 0;
                    item.Tributo.VlrBaseIpi = 0;
                    item.Tributo.VlrBasePis = 0;
                    item.Tributo.VlrCofins = 0;
                    item.Tributo.VlrICMS = 0;
                    item.Tributo.VlrISS = 0;
                    item.Tributo.VlrIpi = 0;
                    item.Tributo.VlrPis = 0;
                    arqPdv.CfItem.Add(item);
                }

                //Forma de pagamento
                foreach (_FormaPGTO forma in FormasList)
                {
                    // One payment record per entry of FormasList. Each record reads the database
                    // clock once, and that reading sets both alteration and insertion time.
                    DateTime date = bsPdv.PDVDAO.RetornaDataHoraBd();
                    var c = new ArqPdvCfPgto();
                    c.DatahoraAlteracao = date.ToShortDateTimeString();
                    c.DatahoraEmissao = forma.DataHoraEmissao.ToShortDateTimeString();
                    c.DatahoraInsercao = date.ToShortDateTimeString();
                    c.IdAdministradora = forma.IDAdministradora;
                    c.IdCondPgto = forma.CondPagto.CodCondPagto;
                    c.IdFormaPgto = forma.CodForma;
                    c.IdFornecedor = forma.CodForn;
                    c.Cnpj = forma.cnpj;
                    c.PercTaxaAdm = forma.PercTaxaADM;
                    c.VlrAcrescimo = forma.VlrAcrescimo;
                    // TEF details are copied only when this PDV uses TEF and the payment has a
                    // transaction. Otherwise text fields are null, amounts are zero, Tef is 0, and
                    // the transaction time falls back to the receipt emission time.
                    if (bsPdv.Pdv.UsaTef && forma.TransacaoTef != null)
                    {
                        c.TEFBandeira = forma.TransacaoTef.Administradora;
                        c.TEFRede = forma.TransacaoTef.Rede;
                        c.TEFDatahoraTransacao = forma.TransacaoTef.Data.ToShortDateTimeString();
                        c.TEFDescontoRedeCielo = forma.TransacaoTef.DescontoPremia;
                        c.TefNsuHost = forma.TransacaoTef.NsuHost;
                        c.TEFNsuSitef = forma.TransacaoTef.NsuSitef;
                        string TEFTipoPgto = null;
                        // The type is "C" when the lower-cased text contains "credito", else "D"
                        // when it contains "debito", else null. Credit is tested first, so text
                        // containing both gives "C".
                        if (forma.TransacaoTef.TipoPagamento.ToLower().Contains("credito")) TEFTipoPgto = "C";
                        else if (forma.TransacaoTef.TipoPagamento.ToLower().Contains("debito")) TEFTipoPgto = "D";
                        c.TEFTipoPgto = TEFTipoPgto;
                        c.TEFVlrAcrescimoSaque = forma.TransacaoTef.ValorSaque;
                        c.TEFVlrAcrescimoServico = forma.TransacaoTef.TaxaServico;
                        c.TEFVlrAcrescimoTaxa = forma.TransacaoTef.TaxaEmbarque;
                        c.Tef = 1;
                    }
                    else
                    {
                        c.TEFBandeira = null;
                        c.TEFRede = null;
                        c.TEFDatahoraTransacao = bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString();
                        c.TEFDescontoRedeCielo = 0;
                        c.TefNsuHost = null;
                        c.TEFNsuSitef = null;
                        c.TEFTipoPgto = null;
                        c.TEFVlrAcrescimoSaque = 0;
                        c.TEFVlrAcrescimoServico = 0;
                        c.TEFVlrAcrescimoTaxa = 0;
                        c.Tef = 0;
                    }

                    c.VlrPago = forma.ValorForma;
                    c.VlrRecebido = forma.ValorPago;
                    // Change is received minus due. Example: 50.00 received for 42.30 due gives
                    // 7.70; it goes negative if less was received.
                    c.VlrTroco = c.VlrRecebido - c.VlrPago;

                    c.CfPgtoCond = new List<ArqPdvCfPgtoCond>();

                    // Customer installments become credit entries in the receivables ledger, one
                    // per parcel, keeping the parcel's own sequence number.
                    foreach (var mdParcela in forma.CondPagto.ObjParcelas)
                    {
                        var pgtoCond = new ArqPdvCfPgtoCond();
                        pgtoCond.DatahoraAlteracao = bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString();
                        pgtoCond.DatahoraInsercao = bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString();
                        pgtoCond.DataVcto = mdParcela.DtVencimento.ToShortDateString();
                        pgtoCond.IdCondicao = forma.CondPagto.CodCondPagto;
                        pgtoCond.NumParcela = mdParcela.NrSequenciaParcela;
                        // A cheque with a positive value sets the installment value; otherwise the
                        // parcel's total, interest included, is used.
                        pgtoCond.VlrParcela = (mdParcela.ObjCheque != null && mdParcela.ObjCheque.Valor > 0) ? mdParcela.ObjCheque.Valor : mdParcela.VlrTotalParcela;
                        pgtoCond.LancFin = new ArqPdvCfFinanceiro();
                        // The entry is left open unless this payment form is configured to post
                        // receivables as already settled.
                        pgtoCond.LancFin.Aberto = !forma.LancarBaixadoFinanceiroReceber;
                        pgtoCond.LancFin.AplicaJuros = true;
                        if (mdParcela.ObjCheque != null)
                            mdParcela.ObjCheque.CopyInstance(pgtoCond.LancFin.Cheque);
                        pgtoCond.LancFin.CodFormaPgto = forma.CodForma;
                        pgtoCond.LancFin.CodForn = forma.CodForn;
                        pgtoCond.LancFin.DtVenc = mdParcela.DtVencimento.ToShortDateString();
                        pgtoCond.LancFin.IDAdministradora = forma.IDAdministradora;
                        pgtoCond.LancFin.TipoTrans = EnmTipoLancamento.Credito;
                        // Interest in the parcel is total minus financed value. Example: total
                        // 105.00 with financed 100.00 gives 5.00.
                        var VlrJuroParcela = mdParcela.VlrTotalParcela - mdParcela.VlrParcelaFin;
                        // Title value excludes interest: with a cheque of 105.00 and interest 5.00
                        // it is 100.00; without a cheque it is the financed value. VlrSemTxAdm
                        // keeps the gross amount.
                        pgtoCond.LancFin.VlrTit = (mdParcela.ObjCheque != null && mdParcela.ObjCheque.Valor > 0) ? mdParcela.ObjCheque.Valor - VlrJuroParcela : mdParcela.VlrParcelaFin;
                        pgtoCond.LancFin.VlrSemTxAdm = (mdParcela.ObjCheque != null && mdParcela.ObjCheque.Valor > 0) ? mdParcela.ObjCheque.Valor : mdParcela.VlrTotalParcela;
                        pgtoCond.LancFin.codPDV = bsPdv.Pdv.CodPdv;
                        pgtoCond.LancFin.IdCliente = cf.IdCliente;
                        pgtoCond.LancFin.percJuros = 0;
                        c.CfPgtoCond.Add(pgtoCond);
                    }
                    // Administrator installments become debit entries in the payables ledger:
                    // parcel number 0, client 0, an empty cheque, and open unless the form posts
                    // payables as settled.
                    c.CfPgtoCondAdm = new List<ArqPdvCfPgtoCond>();
                    foreach (MdParcelaAdm pAdm in forma.CondPagto.ObjParcelasAdm)
                    {
                        var pgtoCond = new ArqPdvCfPgtoCond();
                        pgtoCond.DatahoraAlteracao = bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString();
                        pgtoCond.DatahoraInsercao = bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString(); ;
                        pgtoCond.DataVcto = pAdm.DtVenc.ToShortDateString();
                        pgtoCond.IdCondicao = forma.CondPagto.CodCondPagto;
                        pgtoCond.NumParcela = 0;
                        pgtoCond.VlrParcela = pAdm.VlrParcela;
                        pgtoCond.LancFin = new ArqPdvCfFinanceiro();
                        pgtoCond.LancFin.Aberto = !forma.LancarBaixadoFinanceiroPagar;
                        pgtoCond.LancFin.AplicaJuros = true;
                        pgtoCond.LancFin.Cheque = new MdCheque();
                        pgtoCond.LancFin.CodFormaPgto = forma.CodForma;
                        pgtoCond.LancFin.CodForn = forma.CodForn;
                        pgtoCond.LancFin.DtVenc = pAdm.DtVenc.ToShortDateString();
                        pgtoCond.LancFin.IDAdministradora = forma.IDAdministradora;
                        pgtoCond.LancFin.TipoTrans = EnmTipoLancamento.Debito;
                        pgtoCond.LancFin.VlrTit = pAdm.VlrParcela;
                        pgtoCond.LancFin.VlrSemTxAdm = pAdm.VlrParcela;
                        pgtoCond.LancFin.codPDV = bsPdv.Pdv.CodPdv;
                        pgtoCond.LancFin.IdCliente = 0;
                        pgtoCond.LancFin.percJuros = 0;
                        c.CfPgtoCondAdm.Add(pgtoCond);
                    }
                    arqPdv.CfPgto.Add(c);
                }


                // Renegotiated order payments are written only for sales that were not cancelled.
                if (!(arqPdv.Cf.Cancelado == 1))
                {
                    // Formas de pagamento renegociadas
                    foreach (var fpgtoRenegociadas in bsPdv.listaDadosFormaImpRenegociadas)
                    {
						var renegpgto = new ArqPdvCfPgtoPedidoRenegociado();
						renegpgto.CodPedido = fpgtoRenegociadas.CodPedido;
						renegpgto.IdAdministradora = fpgtoRenegociadas.CodAdm;
						renegpgto.IdFormaPgto = fpgtoRenegociadas.CodForma;
						// Any condition code below 1 is stored as 0.
						renegpgto.IdCondPgto = fpgtoRenegociadas.CodCond < 1 ? 0 : fpgtoRenegociadas.CodCond;
						renegpgto.VlrForma_pgto = fpgtoRenegociadas.VlrForma;
						arqPdv.CfPgtoPedidoRenegociado.Add(renegpgto);
                    }
                }

                #endregion

                arqPdv.VendedoresGorjeta = bsPdv.VendaPdv.listVendedoresGorjeta;

                // The return code is set on the header after the items and payments, directly
                // through arqPdv.Cf.
                arqPdv.Cf.CodDevolucao = bsPdv.VendaPdv.Devolucao.Codigo;

                // A false result shows message 80 and is returned to the caller; no retry is made
                // here.
                ok = FNC.GravarArquivoSqlLite(arqPdv);

                if (!ok) bsPdv.ExibirTelaMsg(80, -1);
            }

            catch (Exception ex)
            {
                // The failure is logged with the method name and then rethrown, so the caller
                // decides how to recover.
                FNC.TratarErro(ex);
                FNC.GravaLogInfo("Falha ao executar o método GravaArquivoVenda.");
                throw ex;
            }
            return ok;
        }

        /// <summary>
        /// Writes an Arquivo107 cancellation record. The cf flag picks the document type: "100" for
        /// a fiscal receipt, "106" otherwise. The optional key and QR signature default to empty
        /// strings.
        /// </summary>
        public static bool GravaArquivoCancelamento(string justificativaCancelamento, int numCoo,
            DateTime horaEmissao, DateTime horaEmissaoCupom, bool cf, string chaveAcesso = "", string assinaturaQrCode = "")
        {
            bool ok = false;

            DateTime hoje = bsPdv.PDVDAO.RetornaDataHoraBd();

            var arq = new Arquivo107();
            // Operator, movement date and PDV code come from the current cash session, not from
            // the cancelled sale.
            arq.Cancelamento.CodOperador = bsPdv.OperadorCaixa.IdOperador;
            arq.Cancelamento.NomeOperador = bsPdv.OperadorCaixa.Nome;
            arq.Cancelamento.COO = numCoo;
            arq.Cancelamento.DtMovto = bsPdv.AberturaCx.DataMovto.ToShortDateString();
            arq.Cancelamento.PDV = bsPdv.Pdv.CodPdv.Trim();
            arq.Cancelamento.NumSerieECF = (bsPdv.Pdv.UsaEcf ? bsPdv.Pdv.NumSerieEcf : (bsPdv.Pdv.UsaSat ? bsPdv.Pdv.NumSerieSat : "")); // as GravaVendaCf stores it
            // The cancellation's own emission time is kept at the short date-time format.
            arq.Cancelamento.DatahoraEmissao = horaEmissao.ToShortDateTimeString();
            // To the second, as the receipt's own record carries it (the service finds the receipt by it).
            arq.Cancelamento.DatahoraEmissaoCupom = horaEmissaoCupom.ToString();
            // The alteration time is read from the local database server clock.
            arq.Cancelamento.DatahoraAlteracao = bsPdv.dbLocal.GetDateTimeServer().ToShortDateTimeString();
            arq.Cancelamento.TipoDoc = cf ? "100" : "106";
            arq.Cancelamento.VersaoPdv = bsPdv.AssFileVersion;
            arq.Cancelamento.AssinaturaQrCode = assinaturaQrCode;
            arq.Cancelamento.ChaveAcesso = chaveAcesso;
            // The model is chosen from this PDV's configuration, not from the cancelled receipt:
            // SAT first, then NFC-e, otherwise "2D".
            arq.Cancelamento.ModeloDoc = bsPdv.Pdv.UsaSat ? "59" : bsPdv.Pdv.UsaNFCE ? "65" : "2D";
            arq.Cancelamento.JustificativaCancelamentoVenda = justificativaCancelamento;

            // On success the record is dispatched at once through ExecutaPdvArq with "send"; on
            // failure message 80 is shown.
            ok = FNC.GravarArquivoSqlLite(arq);

            if (!ok) bsPdv.ExibirTelaMsg(80, -1);
            else
                FNC.ExecutaPdvArq.Invoke("send");

            return ok;
        }

        /// <summary>
        /// Writes an Arquivo108 record of an operator action. The authorization time arrives
        /// already as text and is stored unchanged.
        /// </summary>
        public static bool GravaArquivoAcaoOperador(int id_acao, int cod_operador, string descricao,
             string datahora_autorizacao, string info_adicional)
        {
            bool ok = false;

            var arq = new Arquivo108();

            arq.AcoesOperador.IdAcao = id_acao;
            arq.AcoesOperador.IdOperadorCaixa = cod_operador;
            arq.AcoesOperador.CodPdv = bsPdv.Pdv.CodPdv;
            arq.AcoesOperador.DatahoraAutorizacao = datahora_autorizacao;
            arq.AcoesOperador.DescricaoAcao = descricao;
            arq.AcoesOperador.InfoAdicional = info_adicional;
            

            // On success ExecutaPdvArq is invoked with an empty string, unlike the cancellation's
            // "send"; on failure message 80 is shown and false returned.
            ok = FNC.GravarArquivoSqlLite(arq);

            if (!ok) bsPdv.ExibirTelaMsg(80, -1);
            else
                FNC.ExecutaPdvArq.Invoke("");

            return ok;
        }
    }
}
