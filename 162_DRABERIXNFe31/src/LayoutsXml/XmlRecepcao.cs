/*
 * Turns a filled DadosEnviaNFe into the ordered sequence of named groups of the submission XML,
 * and then signs the result. AddNota walks from nfe and infNfe through references, issuer,
 * recipient, items with their taxes, totals, transport, payments and additional data. For each
 * group it includes, it calls the inherited Add with a tag name and the object. Optional groups
 * are chosen by null checks, non-empty strings or positive id fields, and mutually exclusive tax
 * groups by else-if chains where the first match wins. assinaturaXml signs whatever getXml
 * returns, so every Add call must come before it.
 */
using System;
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.Estrutura;
using DRABERIX.NFe40.Classes.Enumerados;

using DRABERIX.NFe40;
using clsAssinaturaDigital = DRABERIX.NFe40.Classes.clsAssinaturaDigital;
using Classes = DRABERIX.NFe40.Classes;

namespace DRABERIX.NFe31.LayoutsXml
{
    class XmlRecepcao : XmlBase
    {
        public XmlRecepcao(ConfigXml cfg)
            : base(cfg, TipoArquivo.Recepcao)
        {
            this.ReturnTable = "retEnviNFe";
        }
        /// <summary>
        /// Função que propaga os dados da nota para o Xml que será assinado e transmitido
        /// </summary>
        /// <param name="enviNFe"></param>
        public void AddNota(DadosEnviaNFe enviNFe)
        {
            // The three root groups are added unconditionally, and their members are read in
            // chains, so enviNFe.nfe, infNfe and ide must all be non-null.
            Add("NFe", enviNFe.nfe);
            Add("infNFe", enviNFe.nfe.infNfe);
            Add("ide", enviNFe.nfe.infNfe.ide);

            if (!enviNFe.nfe.infNfe.ide.nfRef.IsNull())
            {
                // Each reference is tested against four forms. A form counts only when its key
                // field is non-empty or positive, so empty strings and zero numbers mean absent.
                foreach (DadosNFref NotasReferenciadas in enviNFe.nfe.infNfe.ide.nfRef)
                {
                    // An access-key reference needs no child group, so only NFref itself is added.
                    if (NotasReferenciadas.refNFe.IsNotNullOrEmpty())
                    {
                        Add("NFref", NotasReferenciadas);
                    }
                    // A refNf reference needs refNf present and a non-empty numNotaFiscal; NFref
                    // is then followed by refNF.
                    if (!NotasReferenciadas.refNf.IsNull() && NotasReferenciadas.refNf.numNotaFiscal.IsNotNullOrEmpty())
                    {
                        Add("NFref", NotasReferenciadas);
                        Add("refNF", NotasReferenciadas.refNf);
                    }
                    // A numCOO of 0 is taken as no refEcf; any positive value adds NFref followed
                    // by refECF.
                    if (!NotasReferenciadas.refEcf.IsNull() && NotasReferenciadas.refEcf.numCOO > 0)
                    {
                        Add("NFref", NotasReferenciadas);
                        Add("refECF", NotasReferenciadas.refEcf);
                    }
                    // Follows the same pattern for refNfp, keyed on numeroNotaFiscal being
                    // positive.
                    if (!NotasReferenciadas.refNfp.IsNull() && NotasReferenciadas.refNfp.numeroNotaFiscal > 0)
                    {
                        Add("NFref", NotasReferenciadas);
                        Add("refNFP", NotasReferenciadas.refNfp);
                    }
                }
            }
            // emit is added without a check and emit.enderEmit is read directly, so emit must not
            // be null.
            Add("emit", enviNFe.nfe.infNfe.emit);
            Add("enderEmit", enviNFe.nfe.infNfe.emit.enderEmit);
            Add("dest", enviNFe.nfe.infNfe.dest);
            // enderDest follows dest only when dest exists and carries a CNPJ or a CPF; a
            // recipient with both empty gets no address group.
            if (!enviNFe.nfe.infNfe.dest.IsNull())
            {
                if (enviNFe.nfe.infNfe.dest.cnpj.IsNotNullOrEmpty() || enviNFe.nfe.infNfe.dest.cpf.IsNotNullOrEmpty())
                {
                    Add("enderDest", enviNFe.nfe.infNfe.dest.enderDest);
                }
            }

            // The retirada and entrega groups use infNFeId as their presence flag: a null object
            // or an id of 0 leaves them out.
            if (enviNFe.nfe.infNfe.retirada != null && enviNFe.nfe.infNfe.retirada.infNFeId > 0)
            {
                Add("retirada", enviNFe.nfe.infNfe.retirada);
            }
            if (enviNFe.nfe.infNfe.entrega != null && enviNFe.nfe.infNfe.entrega.infNFeId > 0)
            {
                Add("entrega", enviNFe.nfe.infNfe.entrega);
            }
            // A null or empty det list skips every item, and with it every item tax group.
            if (enviNFe.nfe.infNfe.det != null && enviNFe.nfe.infNfe.det.Count > 0)
            {

                foreach (DadosDet det in enviNFe.nfe.infNfe.det)
                {
                    Add("det", det);
                    // det and prod are added for every item, and prod's members are read next, so
                    // det.prod must be non-null.
                    Add("prod", det.prod);
                    // The DI group needs a non-empty import document number. One adi group follows
                    // it for each entry of adicao, and none when adicao is null.
                    if (det.prod.detImportacao != null && !string.IsNullOrEmpty(det.prod.detImportacao.numDocumentoImportacao))
                    {
                        Add("DI", det.prod.detImportacao);
                        if (det.prod.detImportacao.adicao != null)
                        {
                            foreach (DadosAdicao adicao in det.prod.detImportacao.adicao)
                            {
                                Add("adi", adicao);
                            }
                        }
                    }
                    // veicProd is added only when veiculo exists with a positive prodId.
                    if (!det.prod.veiculo.IsNull() && det.prod.veiculo.prodId > 0)
                    {
                        Add("veicProd", det.prod.veiculo);
                    }
                    // imposto is added for every item and its members are read right after, so
                    // det.imposto must be non-null.
                    Add("imposto", det.imposto);

                    // ISSQN and ICMS are exclusive for each item. ISSQN wins when issqn exists and
                    // codListaServicos is neither empty nor "0"; a code of "0" or a null issqn
                    // sends the item down the ICMS branch.
                    if (det.imposto.issqn != null && !det.imposto.issqn.codListaServicos.IsNullOrEmpty() && det.imposto.issqn.codListaServicos != "0")
                    {
                        Add("ISSQN", det.imposto.issqn);
                    }
                    else
                    {
                        // The ICMS container is added even when none of its sub-groups qualifies,
                        // and det.imposto.icms must be non-null on this branch.
                        Add("ICMS", det.imposto.icms);
                        // At most one ICMS sub-group is chosen: the first with a positive icmsId,
                        // in the order 00, 10, 20, 30, 40, 51, 60, 70, 90, SN101, SN102, SN201,
                        // SN202, SN500, SN900, Part, ST. For example, an item with both icms00 and
                        // icmsSn900 filled gets only ICMS00.
                        if (det.imposto.icms.icms00 != null && det.imposto.icms.icms00.icmsId > 0)
                        {
                            Add("ICMS00", det.imposto.icms.icms00);
                        }
                        else if (det.imposto.icms.icms10 != null && det.imposto.icms.icms10.icmsId > 0)
                        {
                            Add("ICMS10", det.imposto.icms.icms10);
                        }
                        else if (det.imposto.icms.icms20 != null && det.imposto.icms.icms20.icmsId > 0)
                        {
                            Add("ICMS20", det.imposto.icms.icms20);
                        }
                        else if (det.imposto.icms.icms30 != null && det.imposto.icms.icms30.icmsId > 0)
                        {
                            Add("ICMS30", det.imposto.icms.icms30);
                        }
                        else if (det.imposto.icms.icms40_41_50 != null && det.imposto.icms.icms40_41_50.icmsId > 0)
                        {
                            // icms40_41_50 is always written under the ICMS40 tag.
                            Add("ICMS40", det.imposto.icms.icms40_41_50);
                        }
                        else if (det.imposto.icms.icms51 != null && det.imposto.icms.icms51.icmsId > 0)
                        {
                            Add("ICMS51", det.imposto.icms.icms51);
                        }
                        else if (det.imposto.icms.icms60 != null && det.imposto.icms.icms60.icmsId > 0)
                        {
                            Add("ICMS60", det.imposto.icms.icms60);
                        }
                        else if (det.imposto.icms.icms70 != null && det.imposto.icms.icms70.icmsId > 0)
                        {
                            Add("ICMS70", det.imposto.icms.icms70);
                        }
                        else if (det.imposto.icms.icms90 != null && det.imposto.icms.icms90.icmsId > 0)
                        {
                            Add("ICMS90", det.imposto.icms.icms90);
                        }
                        else if (det.imposto.icms.icms101 != null && det.imposto.icms.icms101.icmsId > 0)
                        {
                            Add("ICMSSN101", det.imposto.icms.icms101);
                        }
                        else if (det.imposto.icms.icms102_103_300_400 != null && det.imposto.icms.icms102_103_300_400.icmsId > 0)
                        {
                            // icms102_103_300_400 is always written under the ICMSSN102 tag.
                            Add("ICMSSN102", det.imposto.icms.icms102_103_300_400);
                        }
                        else if (det.imposto.icms.icmsSn201 != null && det.imposto.icms.icmsSn201.icmsId > 0)
                        {
                            Add("ICMSSN201", det.imposto.icms.icmsSn201);
                        }
                        else if (det.imposto.icms.icmsSn202_203 != null && det.imposto.icms.icmsSn202_203.icmsId > 0)
                        {
                            // icmsSn202_203 is always written under the ICMSSN202 tag.
                            Add("ICMSSN202", det.imposto.icms.icmsSn202_203);
                        }
                        else if (det.imposto.icms.icmsSn500 != null && det.imposto.icms.icmsSn500.icmsId > 0)
                        {
                            Add("ICMSSN500", det.imposto.icms.icmsSn500);
                        }
                        else if (det.imposto.icms.icmsSn900 != null && det.imposto.icms.icmsSn900.icmsId > 0)
                        {
                            Add("ICMSSN900", det.imposto.icms.icmsSn900);
                        }
                        else if (det.imposto.icms.icmsPart != null && det.imposto.icms.icmsPart.icmsId > 0)
                        {
                            // ICMSPart and ICMSST come last in the chain, so they are reached only
                            // when no earlier sub-group has a positive icmsId.
                            Add("ICMSPart", det.imposto.icms.icmsPart);
                        }
                        else if (det.imposto.icms.icmsST != null && det.imposto.icms.icmsST.icmsId > 0)
                        {
                            Add("ICMSST", det.imposto.icms.icmsST);
                        }
                        // IPI and II are decided only inside the ICMS branch, so an item that went
                        // through ISSQN never gets them.
                        FinalidadeEmissao finalidadeEmissao = enviNFe.nfe.infNfe.ide.finalidadeDaEmissao;
                        // They need model "55" and either a purpose other than complementar, or
                        // complementar with an import DI number. For example, a complementar note
                        // without a DI number skips IPI and II, while the same item with a DI
                        // number keeps them.
                        if (enviNFe.nfe.infNfe.ide.modeloNotaFiscal == "55" && (finalidadeEmissao != FinalidadeEmissao.complementar || (finalidadeEmissao == FinalidadeEmissao.complementar && det.prod.detImportacao != null && !string.IsNullOrEmpty(det.prod.detImportacao.numDocumentoImportacao))))
                        {
                            // IPI is added when ipiId is positive. IPINT is then preferred over
                            // IPITrib, and when neither has a positive ipiId, IPI stands alone.
                            if (det.imposto.ipi != null && det.imposto.ipi.ipiId > 0)
                            {
                                Add("IPI", det.imposto.ipi);
                                if (det.imposto.ipi.ipiNt != null && det.imposto.ipi.ipiNt.ipiId > 0)
                                {
                                    Add("IPINT", det.imposto.ipi.ipiNt);
                                }
                                else if (det.imposto.ipi.ipiTrib != null && det.imposto.ipi.ipiTrib.ipiId > 0)
                                {
                                    Add("IPITrib", det.imposto.ipi.ipiTrib);
                                }
                            }

                            // II uses impostoId as its presence flag.
                            if (det.imposto.impostoImportacao != null && det.imposto.impostoImportacao.impostoId > 0)
                            {
                                Add("II", det.imposto.impostoImportacao);
                            }
                        }
                    }

                    // PIS and COFINS are written for every model "55" item, whether it went
                    // through ISSQN or ICMS; notes of other models get neither.
                    if (enviNFe.nfe.infNfe.ide.modeloNotaFiscal == "55")
                    {
                        // The PIS container is always added here, so det.imposto.pis must be
                        // non-null. Its sub-groups follow the first-positive-pisId rule in Aliq,
                        // Qtde, NT, Outr order.
                        Add("PIS", det.imposto.pis);
                        if (det.imposto.pis.pisAliq != null && det.imposto.pis.pisAliq.pisId > 0)
                        {
                            Add("PISAliq", det.imposto.pis.pisAliq);
                        }
                        else if (det.imposto.pis.pisQtde != null && det.imposto.pis.pisQtde.pisId > 0)
                        {
                            Add("PISQtde", det.imposto.pis.pisQtde);
                        }
                        else if (det.imposto.pis.pisNt != null && det.imposto.pis.pisNt.pisId > 0)
                        {
                            Add("PISNT", det.imposto.pis.pisNt);
                            // PISST is considered only when PISNT was chosen; with the Aliq, Qtde
                            // or Outr group it is not added.
                            if (det.imposto.pisSt != null && det.imposto.pisSt.impostoId > 0)
                            {
                                Add("PISST", det.imposto.pisSt);
                            }
                        }
                        else if (det.imposto.pis.pisOutr != null && det.imposto.pis.pisOutr.pisId > 0)
                        {
                            Add("PISOutr", det.imposto.pis.pisOutr);
                        }

                        // COFINS groups are exclusive, and the first with a positive cofinsId
                        // wins, in Aliq, Qtde, NT, Outr order.
                        Add("COFINS", det.imposto.cofins);
                        if (det.imposto.cofins.cofinsAliq != null && det.imposto.cofins.cofinsAliq.cofinsId > 0)
                        {
                            Add("COFINSAliq", det.imposto.cofins.cofinsAliq);
                        }
                        else if (det.imposto.cofins.cofinsQtde != null && det.imposto.cofins.cofinsQtde.cofinsId > 0)
                        {
                            Add("COFINSQtde", det.imposto.cofins.cofinsQtde);
                        }
                        else if (det.imposto.cofins.cofinsNt != null && det.imposto.cofins.cofinsNt.cofinsId > 0)
                        {
                            Add("COFINSNT", det.imposto.cofins.cofinsNt);
                            // As with PIS, COFINSST can be reached only from the COFINSNT branch,
                            // and it uses impostoId as its flag.
                            if (det.imposto.cofinsSt != null && det.imposto.cofinsSt.impostoId > 0)
                            {
                                Add("COFINSST", det.imposto.cofinsSt);
                            }
                        }
                        else if (det.imposto.cofins.cofinsOutr != null && det.imposto.cofins.cofinsOutr.cofinsId > 0)
                        {
                            Add("COFINSOutr", det.imposto.cofins.cofinsOutr);
                        }
                    }
                }
            }
            // total and ICMSTot are added unconditionally, so total must be non-null.
            Add("total", enviNFe.nfe.infNfe.total);
            Add("ICMSTot", enviNFe.nfe.infNfe.total.icmsTotal);
            // ISSQNtot needs a positive dataServico and, after ToDecimal, a positive vlrIss or
            // vlrServico. A zero vlrIss with a positive vlrServico still qualifies, while both at
            // zero leave the group out.
            if (!enviNFe.nfe.infNfe.total.issqnTotal.IsNull() && enviNFe.nfe.infNfe.total.issqnTotal.dataServico > 0 && (enviNFe.nfe.infNfe.total.issqnTotal.vlrIss.ToDecimal() > 0 || enviNFe.nfe.infNfe.total.issqnTotal.vlrServico.ToDecimal() > 0))
            {
                Add("ISSQNtot", enviNFe.nfe.infNfe.total.issqnTotal);
            }
            // A complementar note carries no transport groups at all.
            if (enviNFe.nfe.infNfe.ide.finalidadeDaEmissao != FinalidadeEmissao.complementar)
            {
                Add("transp", enviNFe.nfe.infNfe.transp);
                // Model "65" gets only the bare transp group. transporta, veicTransp, reboque, vol
                // and lacres are written only for other models.
                if (enviNFe.nfe.infNfe.ide.modeloNotaFiscal != "65")
                {
                    // transp must be non-null here, because transportadora is read from it.
                    Add("transporta", enviNFe.nfe.infNfe.transp.transportadora);
                    // veicTransp is written only when it has a non-empty placa.
                    if (enviNFe.nfe.infNfe.transp.veicTransp != null && !string.IsNullOrEmpty(enviNFe.nfe.infNfe.transp.veicTransp.placa))
                    {
                        Add("veicTransp", enviNFe.nfe.infNfe.transp.veicTransp);
                    }
                    if (enviNFe.nfe.infNfe.transp.reboque != null && enviNFe.nfe.infNfe.transp.reboque.Count > 0)
                    {
                        foreach (DadosReboque reboque in enviNFe.nfe.infNfe.transp.reboque)
                        {
                            // Each reboque is tested on its own: entries with an empty placa are
                            // skipped and the rest are kept.
                            if (reboque.placa.IsNotNullOrEmpty())
                            {
                                Add("reboque", reboque);
                            }
                        }
                    }

                    if (enviNFe.nfe.infNfe.transp.volumes != null)
                    {
                        // vol uses transpId as its presence flag. lacres are checked apart from
                        // it, and need a positive volId and a non-empty numLacres.
                        if (enviNFe.nfe.infNfe.transp.volumes.transpId > 0)
                        {
                            Add("vol", enviNFe.nfe.infNfe.transp.volumes);
                        }
                        if (enviNFe.nfe.infNfe.transp.volumes.lacre != null && enviNFe.nfe.infNfe.transp.volumes.lacre.volId > 0 && enviNFe.nfe.infNfe.transp.volumes.lacre.numLacres.IsNotNullOrEmpty())
                        {
                            Add("lacres", enviNFe.nfe.infNfe.transp.volumes.lacre);
                        }
                    }
                }
            }
            //*** NFC-e- campo exclusivo de NFCE ***
            if (enviNFe.nfe.infNfe.ide.modeloNotaFiscal == "65")
            {
                // fpgto is iterated without a null check, so it must be set for model "65" notes;
                // each entry becomes one pag group.
                foreach (DadosFormaPagamento pag in enviNFe.nfe.infNfe.fpgto)
                {
                    Add("pag", pag);
                    // Only the fPgto codes "03" and "04" add a card group after their pag, and
                    // dadosCartoes is passed for it as it stands.
                    if (pag.fPgto == "03" || pag.fPgto == "04")
                        Add("card", pag.dadosCartoes);
                }
            }

            // infAdic is kept when at least one of its two texts is non-empty.
            if (enviNFe.nfe.infNfe.infAdic != null && (!string.IsNullOrEmpty(enviNFe.nfe.infNfe.infAdic.infoAdicionaisInteresseFisico) || !string.IsNullOrEmpty(enviNFe.nfe.infNfe.infAdic.infoComplementares)))
            {
                Add("infAdic", enviNFe.nfe.infNfe.infAdic);
            }
            // compra uses infNfeId as its presence flag.
            if (!enviNFe.nfe.infNfe.compra.IsNull() && enviNFe.nfe.infNfe.compra.infNfeId > 0)
            {
                Add("compra", enviNFe.nfe.infNfe.compra);
            }
            // infNFeSupl is added only with a non-empty qrCode, and it comes after every infNFe
            // group.
            if (!enviNFe.nfe.infNFeSupl.IsNull() && enviNFe.nfe.infNFeSupl.qrCode.IsNotNullOrEmpty())
            {
                Add("infNFeSupl", enviNFe.nfe.infNFeSupl);
            }
        }
        #region Métodos para serem usados nos eventos do componente como Assinar o Xml, Esquema Valido, etc.
        /// <summary>
        /// Efetua a assinatura do XML passado a ela, levando em consideração as 
        /// informaçoes do certificado digital.
        /// </summary>
        /// <param name="nome">Nome do comprovante que será gerado</param>
        /// <returns>True = Assinado / False = Não Assinado</returns>
        public bool assinaturaXml(string nome)
        {
            try
            {
                System.Xml.XmlDocument docXML = new System.Xml.XmlDocument();
                // Signing works on the text of the document that getXml returns, so every Add call
                // must come before this method.
                docXML = getXml();
                //efetua a assinatura
                clsAssinaturaDigital.Assinatura.AssinaXml(docXML.InnerXml, "infNFe",
                                                        clsAssinaturaDigital.Certificado.BuscaNome(nome));
                // The signed text is read back from XMLStringAssinado after AssinaXml returns, and
                // LoadXml replaces the content of this instance's docXml with it.
                this.docXml.LoadXml(clsAssinaturaDigital.Assinatura.XMLStringAssinado);
                //carrega o XML da nota assinado
                return true;

            }
            //caso algum erro aconteça a função retorna false
            catch
            {
                // Any exception, from getXml, the certificate lookup by nome, the signing or
                // LoadXml, yields false and is discarded, so callers get no reason for the
                // failure.
                return false;
            }
        }
        #endregion
    }
}
