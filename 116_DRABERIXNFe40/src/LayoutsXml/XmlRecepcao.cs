/*
 * Turns one DadosEnviaNFe into the sequence of table registrations the base builder uses for an
 * NF-e sending file. AddNota walks the note from the header through issuer, recipient, items and
 * their taxes, totals, transport, billing, payment and additional data. For each group it calls
 * Add with the group name and the object that holds its values. Mandatory groups are added without
 * checks, so their objects must not be null. Optional groups are added only when a key field is
 * filled or an id is above zero, and several tax groups are chosen as the first filled entry of a
 * fixed list.
 */
using System;
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.Enumerados;
using DRABERIX.NFe40.Classes.Estrutura;

namespace DRABERIX.NFe40.LayoutsXml
{
    internal class XmlRecepcao : XmlBase
    {
        #region Construtores

        public XmlRecepcao(ConfigXml cfg)
            : base(cfg, Classes.Enumerados.TipoArquivo.Recepcao)
        {
            ReturnTable = "retEnviNFe";
        }

        #endregion

        /// <summary>
        /// enviNFe, its nfe, infNfe and ide must be non-null, because they are dereferenced before
        /// any check.
        /// </summary>
        public void AddNota(DadosEnviaNFe enviNFe)
        {
            Add("NFe", enviNFe.nfe);
            Add("infNFe", enviNFe.nfe.infNfe);
            Add("ide", enviNFe.nfe.infNfe.ide);

            // A null reference list is skipped, and an empty one adds nothing.
            if(enviNFe.nfe.infNfe.ide.nfRef != null)
            {
                foreach (DadosNFref notaRef in enviNFe.nfe.infNfe.ide.nfRef)
                {
                    // Each reference kind is tested on its own, so a reference with several kinds
                    // filled adds NFref once per kind; for example refNFe plus a refNf number
                    // gives NFref, NFref, refNF.
                    if (notaRef.refNFe.IsNotNullOrEmpty())
                    {
                        Add("NFref", notaRef);
                    }
                    if (notaRef.refNf != null && notaRef.refNf.numNotaFiscal.IsNotNullOrEmpty())
                    {
                        Add("NFref", notaRef);
                        Add("refNF", notaRef.refNf);
                    }
                    // ECF and producer references count as filled only when their number is above
                    // zero, unlike the string checks above.
                    if (notaRef.refEcf != null && notaRef.refEcf.numCOO > 0)
                    {
                        Add("NFref", notaRef);
                        Add("refECF", notaRef.refEcf);
                    }
                    if (notaRef.refNfp != null && notaRef.refNfp.numeroNotaFiscal > 0)
                    {
                        Add("NFref", notaRef);
                        Add("refNFP", notaRef.refNfp);
                    }
                }
            }                        
            // emit and dest are dereferenced for their address groups, so both must be non-null;
            // infRespTec is added without any check.
            Add("emit", enviNFe.nfe.infNfe.emit);
            Add("enderEmit", enviNFe.nfe.infNfe.emit.enderEmit);

            Add("dest", enviNFe.nfe.infNfe.dest);
            Add("enderDest", enviNFe.nfe.infNfe.dest.enderDest);
            Add("infRespTec", enviNFe.nfe.infNfe.infRespTec);

            // retirada, entrega and exporta are optional; each is added only when present with
            // infNFeId above zero.
            if (enviNFe.nfe.infNfe.retirada != null && enviNFe.nfe.infNfe.retirada.infNFeId > 0)
                Add("retirada", enviNFe.nfe.infNfe.retirada);

            if (enviNFe.nfe.infNfe.entrega != null && enviNFe.nfe.infNfe.entrega.infNFeId > 0)
                Add("entrega", enviNFe.nfe.infNfe.entrega);

            if (enviNFe.nfe.infNfe.exporta != null && enviNFe.nfe.infNfe.exporta.infNFeId > 0)
                Add("exporta", enviNFe.nfe.infNfe.exporta);

            #region Loop por item

            // With no items the whole item block is skipped and the note goes straight to the
            // totals.
            if (enviNFe.nfe.infNfe.det != null && enviNFe.nfe.infNfe.det.Count > 0)
            {
                foreach (DadosDet item in enviNFe.nfe.infNfe.det)
                {
                    Add("det", item);
                    Add("prod", item.prod);

                    // impostoDevol is added for every item of a devolucaoRetorno note, with no
                    // check on the object itself.
                    if (enviNFe.nfe.infNfe.ide.finalidadeDaEmissao == FinalidadeEmissao.devolucaoRetorno)
                    {
                        Add("impostoDevol", item.impostoDevol);
                    }

                    // Import data counts only when it has a document number; only then are its
                    // adicao entries added after it, one adi per entry.
                    if (item.prod.detImportacao != null && !string.IsNullOrEmpty(item.prod.detImportacao.numDocumentoImportacao))
                    {
                        Add("DI", item.prod.detImportacao);
                        if (item.prod.detImportacao.adicao != null)
                        {
                            foreach (DadosAdicao adicao in item.prod.detImportacao.adicao)
                            {
                                Add("adi", adicao);
                            }
                        }
                    }

                    // Each export entry adds its own detExport; a null list adds none.
                    if (item.prod.exportacao != null)
                    {
                        foreach (DadosItemExportacao exportacao in item.prod.exportacao)
                        {
                            Add("detExport", exportacao);
                        }
                    }

                    // veicProd is added only when the vehicle has prodId above zero.
                    if (item.prod.veiculo != null && item.prod.veiculo.prodId > 0)
                        Add("veicProd", item.prod.veiculo);


                    // imposto is always added, so item.imposto must be non-null, as must its pis
                    // and cofins further down.
                    Add("imposto", item.imposto);

                    // A filled service code other than "0" marks the item as ISSQN. In that case
                    // only ISSQN is added, and the whole ICMS, ICMSUFDest, IPI and II part is
                    // skipped. A null, empty or "0" code goes to the else branch.
                    if (item.imposto.issqn != null && !item.imposto.issqn.codListaServicos.IsNullOrEmpty() &&
                        item.imposto.issqn.codListaServicos != "0")
                    {
                        Add("ISSQN", item.imposto.issqn);
                    }
                    else
                    {
                        // In this branch icms must be non-null, since its variants are read right
                        // after.
                        Add("ICMS", item.imposto.icms);
                        // The chain adds only the first ICMS variant that is non-null with icmsId
                        // above zero, in the order written from ICMS00 down to ICMSST. For
                        // example, with icms00 and icms60 both filled only ICMS00 is added, and
                        // with none filled only the ICMS parent is. Field and group names differ
                        // here: icms40_41_50 goes out as ICMS40, icms102_103_300_400 as ICMSSN102
                        // and icmsSn202_203 as ICMSSN202.
                        if (item.imposto.icms.icms00 != null && item.imposto.icms.icms00.icmsId > 0)
                            Add("ICMS00", item.imposto.icms.icms00);

                        else if (item.imposto.icms.icms10 != null && item.imposto.icms.icms10.icmsId > 0)
                            Add("ICMS10", item.imposto.icms.icms10);

                        else if (item.imposto.icms.icms20 != null && item.imposto.icms.icms20.icmsId > 0)
                            Add("ICMS20", item.imposto.icms.icms20);

                        else if (item.imposto.icms.icms30 != null && item.imposto.icms.icms30.icmsId > 0)
                            Add("ICMS30", item.imposto.icms.icms30);

                        else if (item.imposto.icms.icms40_41_50 != null && item.imposto.icms.icms40_41_50.icmsId > 0)
                            Add("ICMS40", item.imposto.icms.icms40_41_50);

                        else if (item.imposto.icms.icms51 != null && item.imposto.icms.icms51.icmsId > 0)
                            Add("ICMS51", item.imposto.icms.icms51);

                        else if (item.imposto.icms.icms60 != null && item.imposto.icms.icms60.icmsId > 0)
                            Add("ICMS60", item.imposto.icms.icms60);

                        else if (item.imposto.icms.icms70 != null && item.imposto.icms.icms70.icmsId > 0)
                            Add("ICMS70", item.imposto.icms.icms70);

                        else if (item.imposto.icms.icms90 != null && item.imposto.icms.icms90.icmsId > 0)
                            Add("ICMS90", item.imposto.icms.icms90);

                        else if (item.imposto.icms.icms101 != null && item.imposto.icms.icms101.icmsId > 0)
                            Add("ICMSSN101", item.imposto.icms.icms101);

                        else if (item.imposto.icms.icms102_103_300_400 != null &&
                                 item.imposto.icms.icms102_103_300_400.icmsId > 0)
                            Add("ICMSSN102", item.imposto.icms.icms102_103_300_400);

                        else if (item.imposto.icms.icmsSn201 != null && item.imposto.icms.icmsSn201.icmsId > 0)
                            Add("ICMSSN201", item.imposto.icms.icmsSn201);

                        else if (item.imposto.icms.icmsSn202_203 != null && item.imposto.icms.icmsSn202_203.icmsId > 0)
                            Add("ICMSSN202", item.imposto.icms.icmsSn202_203);

                        else if (item.imposto.icms.icmsSn500 != null && item.imposto.icms.icmsSn500.icmsId > 0)
                            Add("ICMSSN500", item.imposto.icms.icmsSn500);

                        else if (item.imposto.icms.icmsSn900 != null && item.imposto.icms.icmsSn900.icmsId > 0)
                            Add("ICMSSN900", item.imposto.icms.icmsSn900);

                        else if (item.imposto.icms.icmsPart != null && item.imposto.icms.icmsPart.icmsId > 0)
                            Add("ICMSPart", item.imposto.icms.icmsPart);

                        else if (item.imposto.icms.icmsST != null && item.imposto.icms.icmsST.icmsId > 0)
                            Add("ICMSST", item.imposto.icms.icmsST);

                        // ICMSUFDest is checked apart from the chain, so it can be added next to
                        // whichever variant was chosen.
                        if (item.imposto.icms.icmsInterestadual != null && item.imposto.icms.icmsInterestadual.impostoId > 0)
                            Add("ICMSUFDest", item.imposto.icms.icmsInterestadual);

                        FinalidadeEmissao finalidade = enviNFe.nfe.infNfe.ide.finalidadeDaEmissao;
                        // IPI and II apply only to model "55", and for a complementar note only
                        // when the item has an import document number. For example, model "65"
                        // never gets them, and a model "55" complementar note without DI skips
                        // them.
                        if (enviNFe.nfe.infNfe.ide.modeloNotaFiscal == "55" &&
                            ((finalidade != FinalidadeEmissao.complementar) || ((finalidade == FinalidadeEmissao.complementar) && (item.prod.detImportacao != null && !string.IsNullOrEmpty(item.prod.detImportacao.numDocumentoImportacao)))))
                        {
                            // IPI needs ipiId above zero; inside it, IPINT is chosen over IPITrib
                            // when both are filled.
                            if (item.imposto.ipi != null && item.imposto.ipi.ipiId > 0)
                            {
                                Add("IPI", item.imposto.ipi);

                                if (item.imposto.ipi.ipiNt != null && item.imposto.ipi.ipiNt.ipiId > 0)
                                    Add("IPINT", item.imposto.ipi.ipiNt);

                                else if (item.imposto.ipi.ipiTrib != null && item.imposto.ipi.ipiTrib.ipiId > 0)
                                    Add("IPITrib", item.imposto.ipi.ipiTrib);
                            }

                            // Within the model and purpose check above, II depends only on its own
                            // id, not on IPI.
                            if (item.imposto.impostoImportacao != null && item.imposto.impostoImportacao.impostoId > 0)
                                Add("II", item.imposto.impostoImportacao);
                        }
                    }

                    // PIS follows the same first-filled rule as ICMS, in the order Aliq, Qtde, NT,
                    // Outr; with none filled only the PIS parent is added.
                    Add("PIS", item.imposto.pis);

                    if (item.imposto.pis.pisAliq != null && item.imposto.pis.pisAliq.pisId > 0)
                        Add("PISAliq", item.imposto.pis.pisAliq);

                    else if (item.imposto.pis.pisQtde != null && item.imposto.pis.pisQtde.pisId > 0)
                        Add("PISQtde", item.imposto.pis.pisQtde);

                    else if (item.imposto.pis.pisNt != null && item.imposto.pis.pisNt.pisId > 0)
                    {
                        Add("PISNT", item.imposto.pis.pisNt);
                        // PISST is reached only through the PISNT branch, so a filled pisSt next
                        // to any other PIS variant is not added.
                        if (item.imposto.pisSt != null && item.imposto.pisSt.impostoId > 0)
                            Add("PISST", item.imposto.pisSt);
                    }
                    else if (item.imposto.pis.pisOutr != null && item.imposto.pis.pisOutr.pisId > 0)
                        Add("PISOutr", item.imposto.pis.pisOutr);

                    // The COFINS groups are exclusive: the first with an id above zero is added.
                    Add("COFINS", item.imposto.cofins);

                    if (item.imposto.cofins.cofinsAliq != null && item.imposto.cofins.cofinsAliq.cofinsId > 0)
                        Add("COFINSAliq", item.imposto.cofins.cofinsAliq);
                    else if (item.imposto.cofins.cofinsQtde != null && item.imposto.cofins.cofinsQtde.cofinsId > 0)
                        Add("COFINSQtde", item.imposto.cofins.cofinsQtde);
                    else if (item.imposto.cofins.cofinsNt != null && item.imposto.cofins.cofinsNt.cofinsId > 0)
                    {
                        Add("COFINSNT", item.imposto.cofins.cofinsNt);
                        // As with PIS, COFINSST is added only inside the COFINSNT branch.
                        if (item.imposto.cofinsSt != null && item.imposto.cofinsSt.impostoId > 0)
                            Add("COFINSST", item.imposto.cofinsSt);

                    }
                    else if (item.imposto.cofins.cofinsOutr != null && item.imposto.cofins.cofinsOutr.cofinsId > 0)
                        Add("COFINSOutr", item.imposto.cofins.cofinsOutr);
                }
            }

            #endregion

            // total and icmsTotal are added unconditionally, so both must be non-null; issqnTotal
            // is also dereferenced below without a null check.
            Add("total", enviNFe.nfe.infNfe.total);
            Add("ICMSTot", enviNFe.nfe.infNfe.total.icmsTotal);

            // ISSQNtot needs a service date above zero and at least one of the ISS or service
            // values above zero after ToDecimal. For example, dataServico set with vlrIss "0" and
            // vlrServico "150.00" adds it, while both values at zero do not.
            if (enviNFe.nfe.infNfe.total.issqnTotal.dataServico > 0 &&
                (enviNFe.nfe.infNfe.total.issqnTotal.vlrIss.ToDecimal() > 0 ||
                 enviNFe.nfe.infNfe.total.issqnTotal.vlrServico.ToDecimal() > 0))
            {
                Add("ISSQNtot", enviNFe.nfe.infNfe.total.issqnTotal);
            }

            Add("transp", enviNFe.nfe.infNfe.transp);

            // A complementar note skips transporta, veicTransp, reboque, vol and lacres entirely.
            if (enviNFe.nfe.infNfe.ide.finalidadeDaEmissao != FinalidadeEmissao.complementar)
            {
                // Only model "65" omits transporta; any other model adds it even when
                // transportadora is null.
                if (enviNFe.nfe.infNfe.ide.modeloNotaFiscal != "65")
                    Add("transporta", enviNFe.nfe.infNfe.transp.transportadora);

                // veicTransp counts only when it has a plate.
                if (enviNFe.nfe.infNfe.transp.veicTransp != null && !string.IsNullOrEmpty(enviNFe.nfe.infNfe.transp.veicTransp.placa))
                {
                    Add("veicTransp", enviNFe.nfe.infNfe.transp.veicTransp);
                }

                if (enviNFe.nfe.infNfe.transp.reboque != null && enviNFe.nfe.infNfe.transp.reboque.Count > 0)
                {
                    foreach (DadosReboque reboque in enviNFe.nfe.infNfe.transp.reboque)
                    {
                        // Trailers without a plate are skipped one by one, so there can be fewer
                        // reboque entries than list items.
                        if (reboque.placa.IsNotNullOrEmpty())
                        {
                            Add("reboque", reboque);
                        }
                    }
                }

                if (enviNFe.nfe.infNfe.transp.volumes != null)
                {
                    // vol and lacres are checked separately: lacres can be added even when vol was
                    // not, as long as the seal has volId above zero and a seal number.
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
            // The billing block is optional as a whole; inside it fat is optional, and each
            // duplicata adds its own dup.
            if (enviNFe.nfe.infNfe.cobr != null)
            {
                Add("cobr", enviNFe.nfe.infNfe.cobr);

                if (enviNFe.nfe.infNfe.cobr.fatura != null)
                {
                    Add("fat", enviNFe.nfe.infNfe.cobr.fatura);
                }

                if (enviNFe.nfe.infNfe.cobr.duplicatas != null)
                {
                    foreach (DadosDuplicatas duplicata in enviNFe.nfe.infNfe.cobr.duplicatas)
                    {
                        Add("dup", duplicata);
                    }
                }
            }

            // pag is always added and pgtos is dereferenced right after, so pgtos must be
            // non-null.
            Add("pag", enviNFe.nfe.infNfe.pgtos);
            if (enviNFe.nfe.infNfe.pgtos.dadosFormaPagamento != null)
            {
                foreach (DadosFormaPagamento pagamento in enviNFe.nfe.infNfe.pgtos.dadosFormaPagamento)
                {
                    Add("detPag", pagamento);
                    // Payment codes "03" and "04" also add the card group from dadosCartoes; any
                    // other code adds none.
                    if (pagamento.fPgto == "03" || pagamento.fPgto == "04")
                        Add("card", pagamento.dadosCartoes);
                }
            }

            // Intermediary data goes out only when the note's indicator is
            // emSitePlataformaTerceiros; data present under any other indicator is left out.
            if ((enviNFe.nfe.infNfe.infIntermed != null) && (enviNFe.nfe.infNfe.ide.indIntermediador == IndicadorIntermediador.emSitePlataformaTerceiros))
            {
                Add("infIntermed", enviNFe.nfe.infNfe.infIntermed);
            }

            // infAdic needs at least one of its two texts to be non-empty.
            if (enviNFe.nfe.infNfe.infAdic != null && (!string.IsNullOrEmpty(enviNFe.nfe.infNfe.infAdic.infoAdicionaisInteresseFisico) ||
                                                       !string.IsNullOrEmpty(enviNFe.nfe.infNfe.infAdic.infoComplementares)))
            {
                Add("infAdic", enviNFe.nfe.infNfe.infAdic);
            }

            // compra is added only when its infNfeId is above zero.
            if (enviNFe.nfe.infNfe.compra != null && enviNFe.nfe.infNfe.compra.infNfeId > 0)
            {
                Add("compra", enviNFe.nfe.infNfe.compra);
            }
        }


    }
}
