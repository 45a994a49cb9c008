/*
 * Turns one invoice item's tax figures, held in public fields, into the nested tax objects of a
 * DadosDet item. preencheImpostos is the only public entry point. It first runs
 * diferenciaImpostos, which picks the ICMS, PIS and COFINS variants from their situation codes and
 * builds the list of tax groups to emit. It then runs aplicaImpostos, which walks that list and
 * hands each entry to a fill method that creates and populates one group. Counters in a shared Id
 * object are advanced through ref parameters, so each group written across calls gets its own
 * index. Amounts are written as text with a dot as decimal separator, and some optional ones
 * become null when zero.
 */
using System;
using System.Collections.Generic;
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.Estrutura;
using DRABERIX.NFe40.Classes.Enumerados;
using static DRABERIX.NFe40.Classes.Impostos;

namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Callers set the public fields and then call preencheImpostos. The private variant fields and
    /// the tax list are recomputed on every call, so one instance can be refilled and reused for
    /// another item.
    /// </summary>
    [Serializable]
    public class Impostos
    {

        /// <summary>
        /// ICMS variant chosen by diferenciaImpostos from icmsSitTrib and the CRT. preencheICMS
        /// switches on it, so it only has meaning after diferenciaImpostos has run in the same
        /// preencheImpostos call.
        /// </summary>
        private TipoIcms tpICMS;
        /// <summary>
        /// PIS variant set by diferenciaImpostos from pisCodigoSituacaoTributaria. preenchePIS
        /// reads it to pick exactly one PIS subgroup.
        /// </summary>
        private TipoPis tpPIS;
        /// <summary>
        /// COFINS variant set by diferenciaImpostos from cofinsCodigoSituacaoTributaria.
        /// preencheCOFINS reads it to pick exactly one COFINS subgroup.
        /// </summary>
        private TipoCofins tpCOFINS;
        /// <summary>
        /// Item CFOP. When it is non-empty and its first character is "3", diferenciaImpostos adds
        /// the import tax group and also opens the IPI group, even when ipiVlr is zero.
        /// </summary>
        public string cfop;
        /// <summary>
        /// Selects the form of the taxed IPI group. True writes the unit value and quantity with
        /// four decimals. False writes the rate and base with two decimals.
        /// </summary>
        public Boolean tributadoUnd;


        //PIS
        public decimal pisVlrBC;
        /// <summary>
        /// Percentage rate, written with two decimals by the rate, other and substitution PIS
        /// groups.
        /// </summary>
        public decimal pisAliquota;
        /// <summary>
        /// PIS amount. Every PIS subgroup that carries a value writes it with two decimals, and so
        /// does the substitution group under code "05".
        /// </summary>
        public decimal pisVlr;
        /// <summary>
        /// Quantity base, written with four decimals only by the quantity PIS group.
        /// </summary>
        public decimal pisQtdeVendida;
        /// <summary>
        /// Rate per unit, written with four decimals only by the quantity PIS group. The other
        /// group sets its per-unit rate to null instead of reading this.
        /// </summary>
        public decimal pisAliquotaVlr;
        /// <summary>
        /// Compared as an exact string. "01" to "09" select a specific group; anything else,
        /// including "1" without the leading zero or null, falls to the other group.
        /// </summary>
        public string pisCodigoSituacaoTributaria;

        //Cofins
        public decimal cofinsVlrBC;
        /// <summary>
        /// Percentage rate for COFINS, written with two decimals by the rate, other and
        /// substitution groups.
        /// </summary>
        public decimal cofinsAliquota;
        public decimal cofinsVlr;
        /// <summary>
        /// Quantity base, written with four decimals only by the quantity COFINS group.
        /// </summary>
        public decimal cofinsQtdeVendida;
        /// <summary>
        /// Rate per unit, written with four decimals only by the quantity COFINS group.
        /// </summary>
        public decimal cofinsAliquotaVlr;
        /// <summary>
        /// Matched by exact string with the same table as PIS, but on its own. An item may
        /// therefore use a different PIS and COFINS group.
        /// </summary>
        public string cofinsCodigoSituacaoTributaria;

        //Imposto de importação
        public decimal iiVlr;
        /// <summary>
        /// Import tax amounts, written only when cfop starts with "3". Each one is formatted with
        /// two decimals even when it is zero.
        /// </summary>
        public decimal iiVlrDespesasAduaneiras;
        public decimal iiVlrIOF;
        public decimal iiVlrBC;

        //ISSQN
        public string issListaServicos;
        /// <summary>
        /// Copied unchanged into the ISSQN group, which exists only when issVlr is above zero.
        /// </summary>
        public SituacaoTributariaIssqn issSituacaoTributaria;
        public decimal issAliquota;
        /// <summary>
        /// Gate for the whole ISSQN group: only a value above zero adds it to the list. It is also
        /// the ISSQN value written.
        /// </summary>
        public decimal issVlr;
        public decimal issVlrBC;
        /// <summary>
        /// Written as an integer, while the municipality of incidence below is converted to text.
        /// </summary>
        public int issCodigoMunicipioFatoGerador;
        /// <summary>
        /// Converted with ToString when written, so a field left at zero is written as "0" rather
        /// than left out.
        /// </summary>
        public int issCodMunIncid;
        /// <summary>
        /// Optional deductions, retentions and discounts. preencheISSQN writes each one only when
        /// it is above zero and otherwise leaves it null.
        /// </summary>
        public decimal issVlrDeducao;
        public decimal issVlrOutro;
        public decimal issVlrDescIncond;
        public decimal issVlrDescCond;
        public decimal issVlrISSRet;
        /// <summary>
        /// Passed through to the ISSQN group without checks, like the service code, process number
        /// and incentive indicator below.
        /// </summary>
        public IndicadorExigibilidadeIss issIndExigibilidade;
        public String issCodServico;
        /// <summary>
        /// Written through ToString, so an unset country appears as "0".
        /// </summary>
        public int issCodPais;
        public String issNumProcesso;
        public int issIndIncentivo;

        //IPI
        public CodigoSituacaoTributariaIpi ipiCodigoSituacaoTributaria;
        /// <summary>
        /// Percentage rate written only by the taxed IPI group, and only when tributadoUnd is
        /// false.
        /// </summary>
        public decimal ipiAliquota;
        /// <summary>
        /// Unit quantity, written with four decimals only when tributadoUnd is true.
        /// </summary>
        public decimal ipiQtdeUnidade;
        /// <summary>
        /// Besides being the IPI amount written, a positive value opens the IPI group in
        /// diferenciaImpostos whatever the cfop is.
        /// </summary>
        public decimal ipiVlr;
        /// <summary>
        /// Value per unit, written with four decimals only when tributadoUnd is true.
        /// </summary>
        public decimal ipiVlrUnidade;
        /// <summary>
        /// Copied unchanged into the common IPI part, so the taxed and non-taxed forms both carry
        /// it.
        /// </summary>
        public String ipiCodEnquadramentoLegal;
        public String ipiCodSeloControle;
        public String ipiQtdeSeloControle;

        //ICMS
        
        public MotivoDesoneracaoIcms icmsMotivoDesoneracao;
        /// <summary>
        /// Used only by the partilha group written under code 90. A negative value leaves that
        /// group's code null.
        /// </summary>
        public CodigosTributacaoIcms icmsCodigoTributacaoIcmsPart;
        /// <summary>
        /// Written as its numeric value by the groups that carry their own base, from 00 to 90 and
        /// Simples 900, and by partilha.
        /// </summary>
        public ModalidadeBaseCalculoIcms icmsModalidadeBaseCalculo;
        /// <summary>
        /// Written as its numeric value by every group that carries substitution fields, Simples
        /// 201, 202/203 and 900 included.
        /// </summary>
        public ModalidadeBaseCalculoIcmsSubTrib icmsModalidadeBaseCalculoSubTrib;
        public OrigemMercadoria icmsOrigemMercadoria;
        /// <summary>
        /// Simples Nacional credit rate, written with two decimals by groups 101, 201 and 900.
        /// </summary>
        public decimal aliquotaCalculoCreditoSimplesNacional;
        public decimal icmsAliquota;
        public decimal icmsAliquotaSt;
        /// <summary>
        /// Read only by the partilha group, written with two decimals even when zero.
        /// </summary>
        public decimal icmsPctDeterminacaoValorBc;
        /// <summary>
        /// Always passed through trataDecimal, so a zero margin leaves the field null in every
        /// group that carries it.
        /// </summary>
        public decimal icmsPctMargemValorAdicionado;
        /// <summary>
        /// Written as-is by groups 20, 70 and partilha, but through trataDecimal, and so null on
        /// zero, by 51, 90 and Simples 900.
        /// </summary>
        public decimal icmsPctReducaoBc;
        public decimal icmsPctReducaoBcSt;
        /// <summary>
        /// Simples Nacional credit amount, written by groups 101, 201 and 900.
        /// </summary>
        public decimal icmsSNVlrCredito;
        public decimal icmsVlr;
        public decimal icmsVlrSt;
        public decimal icmsVlrStRetido;
        public decimal icmsVlrStUf;
        public decimal icmsVlrBcStUf;
        public decimal icmsVlrBC;
        public decimal icmsVlrBcSt;
        public decimal icmsVlrBcStRetido;
        /// <summary>
        /// Relieved ICMS amount. In 20, 30, 70 and 90 it also decides whether the relief reason is
        /// written. In the exempt group it becomes vlrIcms whenever the reason passes its numeric
        /// test.
        /// </summary>
        public decimal icmsVlrDeson;
        /// <summary>
        /// Read in two ways. Under CRT "1" it is matched whole against three-digit codes and copied
        /// as-is into the Simples groups. Otherwise it is trimmed and only its last two characters
        /// are matched, and a null value throws on Trim there.
        /// </summary>
        public String icmsSitTrib;
        /// <summary>
        /// Written only into the partilha group.
        /// </summary>
        public String icmsUfSt;
        /// <summary>
        /// Deferred amount, written by code 51 through trataDecimal, so zero leaves it null.
        /// </summary>
        public decimal icmsVlrDiferimento;
        /// <summary>
        /// Deferral percentage for code 51. Exactly 100 forces the written ICMS value to "0.00".
        /// </summary>
        public decimal icmsPercAliqDiferimento;
        public decimal icmsVlrOperacaoDiferimento;
        /// <summary>
        /// This field and the interstate fields below are written only when preencheImpostos was
        /// called with preencheIcmsInter true, and then even when they are zero.
        /// </summary>
        public decimal icmsVlrBCUFDestinatario;
        public decimal percFCPDest;
        public decimal icmsPercICMSDest;
        public decimal icmsPercICMSIterstadual;
        public decimal icmsPercICMSIterstadualPartilha;
        public decimal vlrFCPUFDestinatario;
        public decimal icmsVlrICMSUFDestinataria;
        public decimal icmsVlrICMSUFRemetente;
        /// <summary>
        /// Totalizer written on every call. Any value not above zero becomes the literal "0.00".
        /// </summary>
        public decimal vlrTotTributos;

        /// <summary>
        /// Return percentage and returned IPI amount. Both are written as "0.00" when not above
        /// zero.
        /// </summary>
        public decimal percDevolucao;
        public decimal vlrIpiDevolucao;


        //FCP
        public decimal percFCP;
        /// <summary>
        /// FCP percentage and value, written with two decimals, zeros included, by codes 00, 10,
        /// 20, 51, 70 and 90.
        /// </summary>
        public decimal valorFCP;

        /// <summary>
        /// FCP under substitution, written by 10, 30, 70, 90 and the Simples 201, 202/203 and 900
        /// groups.
        /// </summary>
        public decimal valorBaseCalculoFCPST;
        public decimal percFCPST;
        public decimal valorFCPST;

        /// <summary>
        /// FCP base, written by 10, 20, 51, 70 and 90 but not by 00, which carries only the
        /// percentage and value.
        /// </summary>
        public decimal valorBaseCalculoFCP;

        /// <summary>
        /// Consumer-side rate and substitute ICMS, written by code 60 and Simples 500 only.
        /// </summary>
        public decimal percST;
        public decimal vlrICMSSubstituto;

        /// <summary>
        /// Retained FCP under substitution, written by code 60 and Simples 500 only.
        /// </summary>
        public decimal valorBaseCalculoFCPSTRet;
        public decimal percFCPSTRet;
        public decimal valorFCPSTRet;

        /// <summary>
        /// Base for FCP in the destination state, written only in the interstate group.
        /// </summary>
        public decimal valorBaseCalculoFCPUFDest;

        /// <summary>
        /// Tax groups to emit for the current call, rebuilt from scratch by diferenciaImpostos. Its
        /// order is ICMS, PIS, COFINS, then IPI, ISSQN and II as they apply, and aplicaImpostos
        /// fills the groups in that order.
        /// </summary>
        List<TipoImposto> lstImpostos = new List<TipoImposto>();
        /// <summary>
        /// Copied from the argument of preencheImpostos on each call and read later by
        /// preencheICMSInterestadual. Keeping it in a field spares passing it down through the ICMS
        /// methods.
        /// </summary>
        Boolean preencheICMSInter = false;
        /// <summary>
        /// Running counters the caller keeps between items and passes by ref. idxImposto goes up
        /// once per call. Each IPI, PIS, COFINS and ICMS group written first advances its own
        /// counter and then uses it, so a counter starting at 0 gives the first group id 1.
        /// </summary>
        public class Id
        {
            public int idxImposto;
            public int idxIPI;
            public int idxPIS;
            public int idxCOFINS;
            public int idxICMS;
        }

        /// <summary>
        /// All fields start at their defaults. icmsSitTrib starts null, which the Simples path
        /// tolerates but the other path does not, so it must be set before preencheImpostos unless
        /// the CRT is "1".
        /// </summary>
        public Impostos()
        {

        }

        /// <summary>
        /// The order inside matters: diferenciaImpostos must run first, because aplicaImpostos only
        /// reads the list and variant fields it sets. The crt argument decides which ICMS code
        /// table applies. det.imposto is replaced with a new object, and the counters in IdImposto
        /// advance.
        /// </summary>
        public void preencheImpostos(ref DadosDet det, ref Id IdImposto, String crt, Boolean preencheIcmsInter)
        {
            this.preencheICMSInter = preencheIcmsInter;

            diferenciaImpostos(crt);
            aplicaImpostos(ref det, ref IdImposto);
        }

        /// <summary>
        /// Clears and refills lstImpostos and sets tpICMS, tpPIS and tpCOFINS. ICMS, PIS and COFINS
        /// are always added. IPI, ISSQN and II are added only when their trigger values are
        /// present.
        /// </summary>
        private void diferenciaImpostos(String crt)
        {
            // Without this clear, groups from an earlier call on the same instance would be
            // emitted again.
            lstImpostos.Clear();

            //Preenche o grupo de ICMS
            lstImpostos.Add(TipoImposto.icms);
            // The CRT is compared after trimming, so " 1 " also selects the Simples Nacional
            // table. A null crt throws here before anything else is decided.
            if (crt.Trim() == "1")
            {
                // Whole-string match with no trimming. "102", "103", "300", "400" and any
                // unmatched or null code share one variant. For example, " 101" or "0101" matches
                // no case and lands in that shared variant.
                switch (icmsSitTrib)
                {
                    case "101":
                        tpICMS = TipoIcms.icmsSn101;
                        break;
                    case "102":
                        tpICMS = TipoIcms.icmsSn102_103_300_400;
                        break;
                    case "103":
                        tpICMS = TipoIcms.icmsSn102_103_300_400;
                        break;
                    case "201":
                        tpICMS = TipoIcms.icmsSn201;
                        break;
                    case "202":
                        tpICMS = TipoIcms.icmsSn202_203;
                        break;
                    case "203":
                        tpICMS = TipoIcms.icmsSn202_203;
                        break;
                    case "300":
                        tpICMS = TipoIcms.icmsSn102_103_300_400;
                        break;
                    case "400":
                        tpICMS = TipoIcms.icmsSn102_103_300_400;
                        break;
                    case "500":
                        tpICMS = TipoIcms.icmsSn500;
                        break;
                    case "900":
                        tpICMS = TipoIcms.icmsSn900;
                        break;
                    default:
                        tpICMS = TipoIcms.icmsSn102_103_300_400;
                        break;
                }
            }
            else
            {
                // Only the trimmed last two characters count, so a leading origin digit does not
                // matter: "041" and "41" both select the 40/41/50 variant. Any ending not listed
                // also falls to that variant.
                switch (icmsSitTrib.Trim().GetRight(2))
                {
                    case "00":
                        tpICMS = TipoIcms.icms00;
                        break;
                    case "10":
                        tpICMS = TipoIcms.icms10;
                        break;
                    case "20":
                        tpICMS = TipoIcms.icms20;
                        break;
                    case "30":
                        tpICMS = TipoIcms.icms30;
                        break;
                    case "40":
                        tpICMS = TipoIcms.icms40_41_50;
                        break;
                    case "41":
                        tpICMS = TipoIcms.icms40_41_50;
                        break;
                    case "50":
                        tpICMS = TipoIcms.icms40_41_50;
                        break;
                    case "51":
                        tpICMS = TipoIcms.icms51;
                        break;
                    case "60":
                        tpICMS = TipoIcms.icms60;
                        break;
                    case "70":
                        tpICMS = TipoIcms.icms70;
                        break;
                    case "90":
                        tpICMS = TipoIcms.icms90;
                        break;
                    default:
                        tpICMS = TipoIcms.icms40_41_50;
                        break;
                }
            }

            //PIS
            lstImpostos.Add(TipoImposto.pis);
            // Exact string match. "01" and "02" use the rate group, "03" the quantity group, "04"
            // to "09" the non-taxed group, and every other value, null included, the other group.
            switch (pisCodigoSituacaoTributaria)
            {
                case "01":
                    tpPIS = TipoPis.pisAliq;
                    break;
                case "02":
                    tpPIS = TipoPis.pisAliq;
                    break;
                case "03":
                    tpPIS = TipoPis.pisQtde;
                    break;
                case "04":
                    tpPIS = TipoPis.pisNt;
                    break;
                case "05":
                    tpPIS = TipoPis.pisNt;
                    break;
                case "06":
                    tpPIS = TipoPis.pisNt;
                    break;
                case "07":
                    tpPIS = TipoPis.pisNt;
                    break;
                case "08":
                    tpPIS = TipoPis.pisNt;
                    break;
                case "09":
                    tpPIS = TipoPis.pisNt;
                    break;

                default:
                    tpPIS = TipoPis.pisOutr;
                    break;
            }

            //Cofins
            lstImpostos.Add(TipoImposto.cofins);
            // Same code table as PIS, applied to the COFINS code on its own.
            switch (cofinsCodigoSituacaoTributaria)
            {
                case "01":
                    tpCOFINS = TipoCofins.cofinsAliq;
                    break;
                case "02":
                    tpCOFINS = TipoCofins.cofinsAliq;
                    break;
                case "03":
                    tpCOFINS = TipoCofins.cofinsQtde;
                    break;
                case "04":
                    tpCOFINS = TipoCofins.cofinsNt;
                    break;
                case "05":
                    tpCOFINS = TipoCofins.cofinsNt;
                    break;
                case "06":
                    tpCOFINS = TipoCofins.cofinsNt;
                    break;
                case "07":
                    tpCOFINS = TipoCofins.cofinsNt;
                    break;
                case "08":
                    tpCOFINS = TipoCofins.cofinsNt;
                    break;
                case "09":
                    tpCOFINS = TipoCofins.cofinsNt;
                    break;
                default:
                    tpCOFINS = TipoCofins.cofinsOutr;
                    break;
            }

            //IPI

            if (ipiVlr > 0 || (!string.IsNullOrEmpty(cfop) && cfop.Substring(0, 1) == "3"))
            {
                // Reached when ipiVlr is positive or the cfop starts with "3". For example, ipiVlr
                // 0 with cfop "5102" skips IPI whatever its code is. Four codes add the taxed form
                // and ten add the non-taxed form; a code outside these cases adds no IPI entry.
                switch (ipiCodigoSituacaoTributaria)
                {

                    case CodigoSituacaoTributariaIpi.entradaComRecuperacaoDeCredito:
                        lstImpostos.Add(TipoImposto.ipiTrib);
                        break;

                    case CodigoSituacaoTributariaIpi.saidaTributada:
                        lstImpostos.Add(TipoImposto.ipiTrib);
                        break;

                    case CodigoSituacaoTributariaIpi.outrasSaidas:
                        lstImpostos.Add(TipoImposto.ipiTrib);
                        break;

                    case CodigoSituacaoTributariaIpi.outrasEntradas:
                        lstImpostos.Add(TipoImposto.ipiTrib);
                        break;




                    case CodigoSituacaoTributariaIpi.entradaTributadaComAliquotaZero:
                        lstImpostos.Add(TipoImposto.ipiNt);
                        break;

                    case CodigoSituacaoTributariaIpi.entradaIsenta:
                        lstImpostos.Add(TipoImposto.ipiNt);
                        break;

                    case CodigoSituacaoTributariaIpi.entradaNaoTributada:
                        lstImpostos.Add(TipoImposto.ipiNt);
                        break;

                    case CodigoSituacaoTributariaIpi.entradaImune:
                        lstImpostos.Add(TipoImposto.ipiNt);
                        break;

                    case CodigoSituacaoTributariaIpi.entradaComSuspensao:
                        lstImpostos.Add(TipoImposto.ipiNt);
                        break;

                    case CodigoSituacaoTributariaIpi.saidaTributadaComAliquotaZero:
                        lstImpostos.Add(TipoImposto.ipiNt);
                        break;

                    case CodigoSituacaoTributariaIpi.saidaIsenta:
                        lstImpostos.Add(TipoImposto.ipiNt);
                        break;

                    case CodigoSituacaoTributariaIpi.saidaNaoTributada:
                        lstImpostos.Add(TipoImposto.ipiNt);
                        break;

                    case CodigoSituacaoTributariaIpi.saidaImune:
                        lstImpostos.Add(TipoImposto.ipiNt);
                        break;

                    case CodigoSituacaoTributariaIpi.saidaComSuspensao:
                        lstImpostos.Add(TipoImposto.ipiNt);
                        break;
                }







            }


            //ISSQN
            if (issVlr > 0)
            {
                // A zero or negative issVlr leaves out the whole group, even when other ISS fields
                // are filled.
                lstImpostos.Add(TipoImposto.issqn);
            }

            //II
            if (!string.IsNullOrEmpty(cfop) && cfop.Substring(0, 1) == "3")
            {
                // Uses the same cfop test as the IPI gate. When it holds, II is the last entry,
                // and its amounts are written even if all are zero.
                lstImpostos.Add(TipoImposto.ii);
            }
        }

        /// <summary>
        /// Creates a fresh DadosImpostos on the item and fills its three totalizer strings. It then
        /// hands each listed tax to its fill method, passing the matching counter from IdImposto by
        /// ref so increments outlive the call.
        /// </summary>
        private void aplicaImpostos(ref DadosDet detalhamento, ref Id IdImposto)
        {
            //Informações dos campos totalizadores
            detalhamento.imposto = new DadosImpostos();
            // Positive values go through ToDecimalFormat(2) and then have commas turned into dots.
            // Any other value is written as the literal "0.00" without formatting.
            detalhamento.imposto.vlrTotTributos = vlrTotTributos > 0 ? vlrTotTributos.ToDecimalFormat(2).Replace(",", ".") : "0.00";


            // Same rule as the totalizer: a zero or negative return percentage or returned IPI
            // amount is written as "0.00".
            detalhamento.imposto.percDevolucao = percDevolucao > 0 ? percDevolucao.ToDecimalFormat(2).Replace(",", ".") : "0.00";
            detalhamento.imposto.vlrIpiDevolucao = vlrIpiDevolucao > 0 ? vlrIpiDevolucao.ToDecimalFormat(2).Replace(",", ".") : "0.00";




            // After diferenciaImpostos the list always holds at least three entries, so this
            // branch runs on every preencheImpostos call and idxImposto rises by exactly one per
            // item. For example, three items with the counter starting at 0 get impostoIds 1, 2
            // and 3.
            if (lstImpostos.Count > 0)
            {
                IdImposto.idxImposto++;

                foreach (TipoImposto item in lstImpostos)
                {
                    //Id do imposto
                    detalhamento.imposto.impostoId = IdImposto.idxImposto;
                    detalhamento.imposto.detId = detalhamento.detId;
                    // Each case writes a different property of detalhamento.imposto. The list
                    // order therefore changes only the order in which counters advance, not which
                    // groups appear.
                    switch (item)
                    {
                        case TipoImposto.ii:
                            preencheII(ref detalhamento.imposto);
                            break;

                        case TipoImposto.issqn:
                            preencheISSQN(ref detalhamento.imposto);
                            break;

                        case TipoImposto.ipiTrib:
                            preencheIPITRIB(ref detalhamento.imposto, ref IdImposto.idxIPI);
                            break;

                        case TipoImposto.ipiNt:
                            preencheIPINT(ref detalhamento.imposto, ref IdImposto.idxIPI);
                            break;

                        case TipoImposto.pis:
                            preenchePIS(ref detalhamento.imposto, ref IdImposto.idxPIS);
                            break;

                        case TipoImposto.cofins:
                            preencheCOFINS(ref detalhamento.imposto, ref IdImposto.idxCOFINS);
                            break;

                        case TipoImposto.icms:
                            preencheICMS(ref detalhamento.imposto, ref IdImposto.idxICMS);
                            break;
                    }
                }
            }
        }

        #region "Impostos do grupo imposto do detalhamento"

        /// <summary>
        /// Writes all four import amounts with two decimals, zeros included, tied to the item by
        /// impostoId.
        /// </summary>
        private void preencheII(ref DadosImpostos impostos)
        {
            impostos.impostoImportacao = new DadosImpostoImportacao();
            impostos.impostoImportacao.impostoId = impostos.impostoId;

            // Formatting with "0.00" follows the current culture and may use a comma as decimal
            // separator; the Replace turns it into a dot. For example, 1234.5 under a comma
            // culture becomes "1234,50" and is written "1234.50". The same pattern is used for
            // every amount below.
            impostos.impostoImportacao.vlrBaseCalculo = iiVlrBC.ToString("0.00").Replace(",", ".");
            impostos.impostoImportacao.vlrDespesasAduaneiras = iiVlrDespesasAduaneiras.ToString("0.00").Replace(",", ".");
            impostos.impostoImportacao.vlrImpostoImportacao = iiVlr.ToString("0.00").Replace(",", ".");
            impostos.impostoImportacao.vlrImpostoOperacoesFinanceiras = iiVlrIOF.ToString("0.00").Replace(",", ".");
        }

        /// <summary>
        /// Copies the codes directly and writes each amount, rate, base and value through the same
        /// above-zero test. Amounts left at zero become null, so the group carries only what was
        /// filled.
        /// </summary>
        private void preencheISSQN(ref DadosImpostos impostos)
        {
            impostos.issqn = new DadosISSQN();
            impostos.issqn.codListaServicos = issListaServicos;
            impostos.issqn.codMunicipioFatoGerador = issCodigoMunicipioFatoGerador;
            // Unlike the municipality of the taxable event, this code is stored as text.
            impostos.issqn.codMunicipioIncidencia = issCodMunIncid.ToString();
            impostos.issqn.vlrDeducao = issVlrDeducao > 0 ? issVlrDeducao.ToString("0.00").Replace(",", ".") : null;
            impostos.issqn.vlrOutrasRetencoes = issVlrOutro > 0 ? issVlrOutro.ToString("0.00").Replace(",", ".") : null;
            impostos.issqn.vlrDescontoIncondicionado = issVlrDescIncond > 0 ? issVlrDescIncond.ToString("0.00").Replace(",", ".") : null;
            impostos.issqn.vlrDescontoCondicionado = issVlrDescCond > 0 ? issVlrDescCond.ToString("0.00").Replace(",", ".") : null;
            impostos.issqn.vlrRetencaoISS = issVlrISSRet > 0 ? issVlrISSRet.ToString("0.00").Replace(",", ".") : null;
            impostos.issqn.exigibilidadeIss = issIndExigibilidade;
            impostos.issqn.codServicoMunicipio = issCodServico;
            impostos.issqn.codPaisServico = issCodPais.ToString();
            impostos.issqn.numProcessoSuspensao = issNumProcesso;
            impostos.issqn.incentivoFiscal = issIndIncentivo;
            impostos.issqn.impostoId = impostos.impostoId;
            impostos.issqn.vlrAliquota = issAliquota > 0 ? issAliquota.ToString("0.00").Replace(",", ".") : null;
            impostos.issqn.vlrBaseCalculo = issVlrBC > 0 ? issVlrBC.ToString("0.00").Replace(",", ".") : null;
            impostos.issqn.vlrISSQN = issVlr > 0 ? issVlr.ToString("0.00").Replace(",", ".") : null;

        }

        /// <summary>
        /// Common IPI part shared by the taxed and non-taxed forms. It receives the index by value,
        /// already incremented by the caller, and replaces any ipi object already on this
        /// DadosImpostos.
        /// </summary>
        private void preencheIPI(ref DadosImpostos impostos, int idxIPI)
        {
            impostos.ipi = new DadosIpi();
            impostos.ipi.impostoId = impostos.impostoId;
            impostos.ipi.ipiCodEnquadramentoLegal = ipiCodEnquadramentoLegal;
            impostos.ipi.ipiCodSeloControle = ipiCodSeloControle;
            impostos.ipi.ipiId = idxIPI;
            impostos.ipi.ipiQtdeSeloControle = ipiQtdeSeloControle;

        }

        private void preencheIPITRIB(ref DadosImpostos impostos, ref int idxIPI)
        {
            // The pre-increment updates IdImposto.idxIPI through the chain of ref parameters
            // before preencheIPI stores the value. The first IPI group therefore gets id 1.
            preencheIPI(ref impostos, ++idxIPI);

            impostos.ipi.ipiTrib = new DadosIpiTrib();
            // The numeric value of the IPI situation enum, left-padded to two digits. For example,
            // a value of 5 becomes "05" and 50 stays "50".
            impostos.ipi.ipiTrib.codigosTributacaoIcms = ((int)ipiCodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            impostos.ipi.ipiTrib.ipiId = impostos.ipi.ipiId;
            impostos.ipi.ipiTrib.vlrIpi = ipiVlr.ToString("0.00").Replace(",", ".");
            // Only one of the two pairs is written; the other pair is never assigned here.
            if (tributadoUnd)
            {
                impostos.ipi.ipiTrib.vlrUnidade = ipiVlrUnidade.ToString("0.0000").Replace(",", ".");
                impostos.ipi.ipiTrib.quantidadeUnidade = ipiQtdeUnidade.ToString("0.0000").Replace(",", ".");
            }
            else
            {
                impostos.ipi.ipiTrib.aliqIpi = ipiAliquota.ToString("0.00").Replace(",", ".");
                impostos.ipi.ipiTrib.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",", ".");
            }


        }

        /// <summary>
        /// The non-taxed form carries only the situation code and the shared id on top of the
        /// common part.
        /// </summary>
        private void preencheIPINT(ref DadosImpostos impostos, ref int idxIPI)
        {
            preencheIPI(ref impostos, ++idxIPI);

            impostos.ipi.ipiNt = new DadosIpiNT();
            impostos.ipi.ipiNt.codigosTributacaoIcms = ((int)ipiCodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            impostos.ipi.ipiNt.ipiId = impostos.ipi.ipiId;

        }

        /// <summary>
        /// Creates the PIS group, advances idxPIS and then fills exactly one subgroup chosen by
        /// tpPIS. The subgroups take their id from the pisId set here.
        /// </summary>
        private void preenchePIS(ref DadosImpostos impostos, ref int idxPIS)
        {
            impostos.pis = new DadosPis();
            impostos.pis.impostoId = impostos.impostoId;
            // Pre-increment through ref, so the counter kept in IdImposto advances for the next
            // item as well.
            impostos.pis.pisId = ++idxPIS;

            switch (tpPIS)
            {
                case TipoPis.pisAliq:
                    preenchePISALIQ(ref impostos, ref idxPIS);
                    break;

                case TipoPis.pisQtde:
                    preenchePISQTDE(ref impostos, ref idxPIS);
                    break;

                case TipoPis.pisNt:
                    preenchePISNT(ref impostos, ref idxPIS);
                    break;

                case TipoPis.pisOutr:
                    preenchePISOUTR(ref impostos, ref idxPIS);
                    break;

                default:
                    preenchePISOUTR(ref impostos, ref idxPIS);
                    break;
            }
        }

        /// <summary>
        /// Percentage form. Rate, base and value are written with two decimals.
        /// </summary>
        private void preenchePISALIQ(ref DadosImpostos impostos, ref int idxPIS)
        {
            impostos.pis.pisAliq = new DadosPisAliq();
            impostos.pis.pisAliq.aliqPis = pisAliquota.ToString("0.00").Replace(",", ".");
            impostos.pis.pisAliq.vlrBaseCalculo = pisVlrBC.ToString("0.00").Replace(",", ".");
            impostos.pis.pisAliq.pisId = impostos.pis.pisId;
            // The code is reformatted through ToInt32 and left-padded with zeros to two
            // characters, so the written form does not depend on how the field was typed.
            impostos.pis.pisAliq.codigoSituacaoTributaria = pisCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2, '0');
            impostos.pis.pisAliq.vlrPis = pisVlr.ToString("0.00").Replace(",", ".");

        }

        /// <summary>
        /// Quantity form. Quantity and per-unit rate use four decimals and the amount uses two. For
        /// example, a quantity of 10 and a unit rate of 0.0165 give "10.0000" and "0.0165".
        /// </summary>
        private void preenchePISQTDE(ref DadosImpostos impostos, ref int idxPIS)
        {
            impostos.pis.pisQtde = new DadosPisQtde();
            impostos.pis.pisQtde.codigosTributacaoIcms = pisCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2, '0');
            impostos.pis.pisQtde.pisId = impostos.pis.pisId;
            impostos.pis.pisQtde.quantidadeBCVendida = pisQtdeVendida.ToString("0.0000").Replace(",", ".");
            impostos.pis.pisQtde.vlrpis = pisVlr.ToString("0.00").Replace(",", ".");
            impostos.pis.pisQtde.vlrAliquotaPis = pisAliquotaVlr.ToString("0.0000").Replace(",", ".");

        }

        private void preenchePISNT(ref DadosImpostos impostos, ref int idxPIS)
        {
            impostos.pis.pisNt = new DadosPisNT();
            // idxPIS was already incremented in preenchePIS, so this equals impostos.pis.pisId.
            impostos.pis.pisNt.pisId = idxPIS;
            impostos.pis.pisNt.CodigoSituacaoTributaria = pisCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2, '0');

            // Situation "05" writes the non-taxed PIS group and also fills the separate PIS
            // substitution group from the base, rate and value fields. The substitution group
            // takes the percentage rate with two decimals.
            if (pisCodigoSituacaoTributaria == "05")
            {
                impostos.pisSt = new DadosPisST();
                impostos.pisSt.aliqPisProd = null;
                impostos.pisSt.impostoId = impostos.impostoId;
                impostos.pisSt.quantidadeBaseCalculoProd = null;
                impostos.pisSt.vlrBaseCalculo = pisVlrBC.ToString("0.00").Replace(",", ".");
                impostos.pisSt.vlrAliquotaPis = pisAliquota.ToString("0.00").Replace(",", ".");
                impostos.pisSt.vlrPIS = pisVlr.ToString("0.00").Replace(",", ".");
            }
        }

        /// <summary>
        /// Always written in percentage form. The per-unit rate and quantity are set to null, so
        /// pisAliquotaVlr and pisQtdeVendida have no effect on this group.
        /// </summary>
        private void preenchePISOUTR(ref DadosImpostos impostos, ref int idxPIS)
        {
            impostos.pis.pisOutr = new DadosPisOutr();
            impostos.pis.pisOutr.aliqPis = pisAliquota.ToString("0.00").Replace(",", ".");
            impostos.pis.pisOutr.pisId = impostos.pis.pisId;
            impostos.pis.pisOutr.codigoSituacaoTributaria = pisCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2, '0');
            impostos.pis.pisOutr.vlrBaseCalculo = pisVlrBC.ToString("0.00").Replace(",", ".");
            impostos.pis.pisOutr.vlrPis = pisVlr.ToString("0.00").Replace(",", ".");
            impostos.pis.pisOutr.vlrAliquotaPis = null;
            impostos.pis.pisOutr.quantidadeBCVendida = null;

        }

        /// <summary>
        /// Mirrors preenchePIS: creates the COFINS group, advances idxCOFINS once and fills one
        /// subgroup chosen by tpCOFINS.
        /// </summary>
        private void preencheCOFINS(ref DadosImpostos impostos, ref int idxCOFINS)
        {
            impostos.cofins = new DadosCofins();
            impostos.cofins.impostoId = impostos.impostoId;
            impostos.cofins.cofinsId = ++idxCOFINS;

            switch (tpCOFINS)
            {
                case TipoCofins.cofinsAliq:
                    preencheCOFINSALIQ(ref impostos, ref idxCOFINS);
                    break;

                case TipoCofins.cofinsQtde:
                    preencheCOFINSQTDE(ref impostos, ref idxCOFINS);
                    break;

                case TipoCofins.cofinsNt:
                    preencheCOFINSNT(ref impostos, ref idxCOFINS);
                    break;

                case TipoCofins.cofinsOutr:
                    preencheCOFINSOUTR(ref impostos, ref idxCOFINS);
                    break;

                default:
                    preencheCOFINSOUTR(ref impostos, ref idxCOFINS);
                    break;
            }
        }

        /// <summary>
        /// Percentage form for COFINS, with rate, base and value written with two decimals.
        /// </summary>
        private void preencheCOFINSALIQ(ref DadosImpostos impostos, ref int idxCOFINS)
        {

            impostos.cofins.cofinsAliq = new DadosCofinsAliq();
            impostos.cofins.cofinsAliq.aliqCofins = cofinsAliquota.ToString("0.00").Replace(",", ".");
            impostos.cofins.cofinsAliq.vlrBaseCalculo = cofinsVlrBC.ToString("0.00").Replace(",", ".");
            impostos.cofins.cofinsAliq.cofinsId = impostos.cofins.cofinsId;
            // Reformatted through ToInt32 and padded to two characters, like the PIS codes.
            impostos.cofins.cofinsAliq.codSituacaoTributaria = cofinsCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2, '0');
            impostos.cofins.cofinsAliq.vlrCofins = cofinsVlr.ToString("0.00").Replace(",", ".");

        }

        /// <summary>
        /// Quantity form for COFINS. The quantity and per-unit rate use four decimals and the
        /// amount uses two.
        /// </summary>
        private void preencheCOFINSQTDE(ref DadosImpostos impostos, ref int idxCOFINS)
        {

            impostos.cofins.cofinsQtde = new DadosCofinsQtde();
            impostos.cofins.cofinsQtde.codigoSituacaoTributaria = cofinsCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2, '0');
            impostos.cofins.cofinsQtde.cofinsId = impostos.cofins.cofinsId;
            impostos.cofins.cofinsQtde.quantidadeBaseCalculoProd = cofinsQtdeVendida.ToString("0.0000").Replace(",", ".");
            impostos.cofins.cofinsQtde.vlrCofins = cofinsVlr.ToString("0.00").Replace(",", ".");
            impostos.cofins.cofinsQtde.aliqCofinsProd = cofinsAliquotaVlr.ToString("0.0000").Replace(",", ".");
        }

        /// <summary>
        /// Non-taxed COFINS writes only the code and id, plus the substitution group for code "05".
        /// </summary>
        private void preencheCOFINSNT(ref DadosImpostos impostos, ref int idxCOFINS)
        {

            impostos.cofins.cofinsNt = new DadosCofinsNT();
            impostos.cofins.cofinsNt.codSituacaoTributaria = cofinsCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2, '0');
            impostos.cofins.cofinsNt.cofinsId = impostos.cofins.cofinsId;

            // Situation "05" also fills the COFINS substitution group. Like PIS, it uses the
            // percentage rate with two decimals rather than the per-unit rate.
            if (cofinsCodigoSituacaoTributaria == "05")
            {
                impostos.cofinsSt = new DadosCofinsST();
                impostos.cofinsSt.vlrAliqProd = null;
                impostos.cofinsSt.impostoId = impostos.impostoId;
                impostos.cofinsSt.quantidadeBaseCalculoProd = null;
                impostos.cofinsSt.vlrBaseCalculo = cofinsVlrBC.ToString("0.00").Replace(",", ".");
                impostos.cofinsSt.aliqCofins = cofinsAliquota.ToString("0.00").Replace(",", ".");
                impostos.cofinsSt.vlrCofins = cofinsVlr.ToString("0.00").Replace(",", ".");
            }

        }

        /// <summary>
        /// Other form for COFINS in percentage terms. Unlike PIS, it does not set the per-unit
        /// fields explicitly.
        /// </summary>
        private void preencheCOFINSOUTR(ref DadosImpostos impostos, ref int idxCOFINS)
        {
            impostos.cofins.cofinsOutr = new DadosCofinsOutr();
            impostos.cofins.cofinsOutr.aliqCofins = cofinsAliquota.ToString("0.00").Replace(",", ".");
            impostos.cofins.cofinsOutr.cofinsId = impostos.cofins.cofinsId;
            impostos.cofins.cofinsOutr.codigoSituacaoTributaria = cofinsCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2, '0');
            impostos.cofins.cofinsOutr.vlrBaseCalculo = cofinsVlrBC.ToString("0.00").Replace(",", ".");
            impostos.cofins.cofinsOutr.vlrCofins = cofinsVlr.ToString("0.00").Replace(",", ".");
        }

        /// <summary>
        /// Creates the ICMS group, advances idxICMS and fills the variant chosen by tpICMS. It then
        /// always tries the interstate group, which does nothing unless preencheICMSInter is set.
        /// </summary>
        private void preencheICMS(ref DadosImpostos imp, ref int idxICMS)
        {
            imp.icms = new DadosIcms();
            imp.icms.impostoId = imp.impostoId;
            imp.icms.icmsId = ++idxICMS;

            switch (tpICMS)
            {
                case TipoIcms.icms00:
                    preencheICMS00(ref imp);
                    break;
                case TipoIcms.icms10:
                    preencheICMS10(ref imp);
                    break;
                case TipoIcms.icms20:
                    preencheICMS20(ref imp);
                    break;
                case TipoIcms.icms30:
                    preencheICMS30(ref imp);
                    break;
                case TipoIcms.icms40_41_50:
                    preencheICMS40_41_50(ref imp);
                    break;
                case TipoIcms.icms51:
                    preencheICMS51(ref imp);
                    break;
                case TipoIcms.icms60:
                    preencheICMS60(ref imp);
                    break;
                case TipoIcms.icms70:
                    preencheICMS70(ref imp);
                    break;
                case TipoIcms.icms90:
                    preencheICMS90(ref imp);
                    break;
                case TipoIcms.icmsSt:
                    preencheICMSST(ref imp);
                    break;

                case TipoIcms.icmsSn101:
                    preencheICMS101(ref imp);
                    break;

                case TipoIcms.icmsSn102_103_300_400:
                    preencheICMS102_103_300_400(ref imp);
                    break;

                case TipoIcms.icmsSn201:
                    preencheICMSSN201(ref imp);
                    break;

                case TipoIcms.icmsSn202_203:
                    preencheICMSSN202_203(ref imp);
                    break;

                case TipoIcms.icmsSn500:
                    preencheICMSSN500(ref imp);
                    break;

                case TipoIcms.icmsSn900:
                    preencheICMSSN900(ref imp);
                    break;

                default:
                    preencheICMS40_41_50(ref imp);
                    break;
            }

            //Caso tenha ICMS Interestadual
            preencheICMSInterestadual(ref imp);
        }

        /// <summary>
        /// The code is fixed to "00" whatever the exact icmsSitTrib text is. The FCP percentage and
        /// value are written even when zero.
        /// </summary>
        private void preencheICMS00(ref DadosImpostos imp)
        {
            imp.icms.icms00 = new DadosIcms00();
            imp.icms.icms00.origemMercadoria = icmsOrigemMercadoria;

            // Padding zero to two characters gives "00", the same form the other fixed codes use.
            imp.icms.icms00.codigosTributacaoICMS = (0).ToString().PadLeft(2, '0');
            imp.icms.icms00.modalidadeBaseCalculo = (int)icmsModalidadeBaseCalculo;
            imp.icms.icms00.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",", ".");
            imp.icms.icms00.aliqImposto = icmsAliquota.ToString("0.00").Replace(",", ".");
            imp.icms.icms00.vlrIcms = icmsVlr.ToString("0.00").Replace(",", ".");
            imp.icms.icms00.icmsId = imp.icms.icmsId;
 
            imp.icms.icms00.percFCP = percFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms00.valorFCP = valorFCP.ToString("0.00").Replace(",", ".");
        }

        /// <summary>
        /// Own and substitution ICMS, plus FCP and FCP-ST. Margin and ST base reduction go through
        /// trataDecimal, so a zero leaves them null, while every other amount is written as "0.00".
        /// </summary>
        private void preencheICMS10(ref DadosImpostos imp)
        {
            imp.icms.icms10 = new DadosIcms10();
            imp.icms.icms10.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icms10.codigosTributacaoIcms = (10).ToString().PadLeft(2, '0');
            imp.icms.icms10.modalidadeBaseCalculo = (int)icmsModalidadeBaseCalculo;
            imp.icms.icms10.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.aliqImposto = icmsAliquota.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.vlrICMS = icmsVlr.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.modalidadeBaseCalculoSubTrib = (int)icmsModalidadeBaseCalculoSubTrib;
            imp.icms.icms10.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
            imp.icms.icms10.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
            imp.icms.icms10.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.aliquotaST = icmsAliquotaSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.vlrST = icmsVlrSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.icmsId = imp.icms.icmsId;
            imp.icms.icms10.valorBaseCalculoFCP = valorBaseCalculoFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.percFCP = percFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.valorFCP = valorFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.valorBaseCalculoFCPST = valorBaseCalculoFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.percFCPST = percFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icms10.valorFCPST = valorFCPST.ToString("0.00").Replace(",", ".");
        }

        /// <summary>
        /// Here the base reduction is written even when zero, unlike codes 51 and 90, which pass it
        /// through trataDecimal.
        /// </summary>
        private void preencheICMS20(ref DadosImpostos imp)
        {
            imp.icms.icms20 = new DadosIcms20();
            imp.icms.icms20.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icms20.codigosTributacaoIcms = (20).ToString().PadLeft(2, '0');
            imp.icms.icms20.modalidadeBaseCalculo = (int)icmsModalidadeBaseCalculo;
            imp.icms.icms20.pctReducaoBC = icmsPctReducaoBc.ToString("0.00").Replace(",", ".");
            imp.icms.icms20.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",", ".");
            imp.icms.icms20.aliquotaImposto = icmsAliquota.ToString("0.00").Replace(",", ".");
            imp.icms.icms20.vlrIcms = icmsVlr.ToString("0.00").Replace(",", ".");

            imp.icms.icms20.valorBaseCalculoFCP = valorBaseCalculoFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms20.percFCP = percFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms20.valorFCP = valorFCP.ToString("0.00").Replace(",", ".");


            //Dados do desoneramento
            if (icmsVlrDeson > 0)
            {
                imp.icms.icms20.vlrIcmsDesonerado = icmsVlrDeson.ToString("0.00").Replace(",", ".");
                imp.icms.icms20.motivoDesoneracaoIcms = icmsMotivoDesoneracao;
            }
            else
            {
                // A relieved amount of zero or less drops the reason by setting it to null, even
                // when icmsMotivoDesoneracao holds a value.
                imp.icms.icms20.motivoDesoneracaoIcms = null;
            }
            imp.icms.icms20.icmsId = imp.icms.icmsId;
        }

        /// <summary>
        /// Has no own-operation ICMS fields, only substitution, FCP-ST and relief data. FCP without
        /// ST is not written for this code.
        /// </summary>
        private void preencheICMS30(ref DadosImpostos imp)
        {
            imp.icms.icms30 = new DadosIcms30();
            imp.icms.icms30.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icms30.codigosTributacaoIcms = (30).ToString().PadLeft(2, '0');
            imp.icms.icms30.modalidadeBaseCalculo = (int)icmsModalidadeBaseCalculo;
            imp.icms.icms30.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
            imp.icms.icms30.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
            imp.icms.icms30.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms30.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms30.vlrST = icmsVlrSt.ToString("0.00").Replace(",", ".");
            
            imp.icms.icms30.valorBaseCalculoFCPST = valorBaseCalculoFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icms30.percFCPST = percFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icms30.valorFCPST = valorFCPST.ToString("0.00").Replace(",", ".");

            //Dados do desoneramento
            if (icmsVlrDeson > 0)
            {
                imp.icms.icms30.motivoDesoneracaoIcms = icmsMotivoDesoneracao;
                imp.icms.icms30.vlrICMSDesonerado = icmsVlrDeson.ToString("0.00").Replace(",", ".");
            }
            else
            {
                imp.icms.icms30.motivoDesoneracaoIcms = null;
            }
            imp.icms.icms30.icmsId = imp.icms.icmsId;
        }

        /// <summary>
        /// Writes the origin, a code from the 40/41/50 set and relief data. The empty catch
        /// swallows any exception from the code lookup, which leaves st at "40".
        /// </summary>
        private void preencheICMS40_41_50(ref DadosImpostos imp)
        {
            imp.icms.icms40_41_50 = new DadosIcmsIsentaNT();
            string st = "40";
            try
            {
                // Codes of two characters or more are trimmed and read from their last two
                // characters, so a three-character code such as origin plus situation gives the
                // situation digits. Shorter codes keep "40". Any code other than 40, 41 or 50 also keeps "40",
                // which covers the default branch in diferenciaImpostos that routes unknown codes
                // here.
                if (icmsSitTrib.Length >= 2)
                    switch (icmsSitTrib.Trim().GetRight(2))
                    {
                        case "40":
                            st = (40).ToString();
                            break;
                        case "41":
                            st = (41).ToString();
                            break;

                        case "50":
                            st = (50).ToString();
                            break;
                    }
            }
            catch
            {
            }
            imp.icms.icms40_41_50.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icms40_41_50.codigosTributacaoIcms = st;
            imp.icms.icms40_41_50.icmsId = imp.icms.icmsId;

            // An enum field never assigned holds 0 and passes this test, so the reason and
            // icmsVlrDeson are written unless the reason was set to a negative value. In that case
            // both fields become null. The relieved amount is written into vlrIcms.
            if (((int)icmsMotivoDesoneracao) > -1)
            {
                imp.icms.icms40_41_50.motivoDesoneracao = icmsMotivoDesoneracao;
                imp.icms.icms40_41_50.vlrIcms = icmsVlrDeson.ToString("0.00").Replace(",", ".");
            }
            else
            {
                imp.icms.icms40_41_50.motivoDesoneracao = null;
                imp.icms.icms40_41_50.vlrIcms = null;
            }

        }

        /// <summary>
        /// Deferral group. The own-operation base and rate are always written; the reduction and
        /// deferred amount are null when zero.
        /// </summary>
        private void preencheICMS51(ref DadosImpostos imp)
        {
            imp.icms.icms51 = new DadosIcms51();
            imp.icms.icms51.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icms51.codigosTributacaoICMS = (51).ToString().PadLeft(2, '0');
            imp.icms.icms51.modalidadeBaseCalculo = (int)icmsModalidadeBaseCalculo;
            imp.icms.icms51.pctReducaoBC = trataDecimal(icmsPctReducaoBc);
            imp.icms.icms51.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",", ".");
            imp.icms.icms51.aliqImposto = icmsAliquota.ToString("0.00").Replace(",", ".");

            // A full deferral of exactly 100 forces "0.00". Otherwise trataDecimal writes icmsVlr,
            // or null when it is zero. For example, a 40 percent deferral with icmsVlr 60 gives
            // "60.00", and a 100 percent deferral gives "0.00" whatever icmsVlr holds.
            if (icmsPercAliqDiferimento == 100)
            {
                imp.icms.icms51.vlrICMS = "0.00";
            }
            else
            {
                imp.icms.icms51.vlrICMS = trataDecimal(icmsVlr);
            }

            imp.icms.icms51.percDiferimento = icmsPercAliqDiferimento.ToString("0.00").Replace(",", ".");
            imp.icms.icms51.vlrDiferimento = trataDecimal(icmsVlrDiferimento);
            // The operation ICMS before deferral is always written, even when zero.
            imp.icms.icms51.vlrICMSDaOperacao = icmsVlrOperacaoDiferimento.ToString("0.00").Replace(",", ".");
            imp.icms.icms51.icmsId = imp.icms.icmsId;


            imp.icms.icms51.valorBaseCalculoFCP = valorBaseCalculoFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms51.percFCP = percFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms51.valorFCP = valorFCP.ToString("0.00").Replace(",", ".");

        }

        /// <summary>
        /// Retained substitution group. The retained base and value, the substitute ICMS and the
        /// retained FCP-ST are all written, zeros included, and there is no own-operation base or
        /// rate.
        /// </summary>
        private void preencheICMS60(ref DadosImpostos imp)
        {
            imp.icms.icms60 = new DadosIcms60();
            imp.icms.icms60.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icms60.codigosTributacaoIcms = (60).ToString().PadLeft(2, '0');
            imp.icms.icms60.vlrBaseCalculoSTRetido = icmsVlrBcStRetido.ToString("0.00").Replace(",", ".");
            imp.icms.icms60.vlrSTRetido = icmsVlrStRetido.ToString("0.00").Replace(",", ".");
            imp.icms.icms60.icmsId = imp.icms.icmsId;

            imp.icms.icms60.percST = percST.ToString("0.00").Replace(",", ".");
            imp.icms.icms60.vlrICMSSubstituto = vlrICMSSubstituto.ToString("0.00").Replace(",", ".");
            imp.icms.icms60.valorBaseCalculoFCPSTRet = valorBaseCalculoFCPSTRet.ToString("0.00").Replace(",", ".");
            imp.icms.icms60.percFCPSTRet = percFCPSTRet.ToString("0.00").Replace(",", ".");
            imp.icms.icms60.valorFCPSTRet = valorFCPSTRet.ToString("0.00").Replace(",", ".");
        }

        /// <summary>
        /// Combines the reduced-base own ICMS of code 20 with the substitution fields of code 10,
        /// plus FCP and FCP-ST.
        /// </summary>
        private void preencheICMS70(ref DadosImpostos imp)
        {
            imp.icms.icms70 = new DadosIcms70();
            imp.icms.icms70.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icms70.codigosTributacaoIcms = (70).ToString().PadLeft(2, '0');
            imp.icms.icms70.modalidadeBaseCalculo = (int)icmsModalidadeBaseCalculo;
            imp.icms.icms70.pctReducaoBC = icmsPctReducaoBc.ToString("0.00").Replace(",", ".");
            imp.icms.icms70.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",", ".");
            imp.icms.icms70.aliqImposto = icmsAliquota.ToString("0.00").Replace(",", ".");
            imp.icms.icms70.vlrIcms = icmsVlr.ToString("0.00").Replace(",", ".");

            imp.icms.icms70.modalidadeBaseCalculoSubTrib = (int)icmsModalidadeBaseCalculoSubTrib;
            imp.icms.icms70.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
            imp.icms.icms70.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
            imp.icms.icms70.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms70.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms70.vlrST = icmsVlrSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms70.valorBaseCalculoFCP = valorBaseCalculoFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms70.percFCP = percFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms70.valorFCP = valorFCP.ToString("0.00").Replace(",", ".");

            //Substituição tributária
            imp.icms.icms70.valorBaseCalculoFCPST = valorBaseCalculoFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icms70.percFCPST = percFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icms70.valorFCPST = valorFCPST.ToString("0.00").Replace(",", ".");

            //Dados do desoneramento
            if (icmsVlrDeson > 0)
            {
                imp.icms.icms70.motivoDesoneracaoICMS = icmsMotivoDesoneracao;
                imp.icms.icms70.vlrICMSDesonerado = icmsVlrDeson.ToString("0.00").Replace(",", ".");
            }
            else
            {
                imp.icms.icms70.motivoDesoneracaoICMS = null;
            }
            imp.icms.icms70.icmsId = imp.icms.icmsId;
        }

        /// <summary>
        /// The catch-all normal code. Own and substitution fields come from the same fields as the
        /// other variants, and the reduction, margin and ST reduction are null when zero.
        /// </summary>
        private void preencheICMS90(ref DadosImpostos imp)
        {
            imp.icms.icms90 = new DadosIcms90();
            imp.icms.icms90.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icms90.codigosTributacaoIcms = (90).ToString().PadLeft(2, '0');
            imp.icms.icms90.modalidadeBaseCalculo = (int)icmsModalidadeBaseCalculo;
            imp.icms.icms90.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",", ".");
            imp.icms.icms90.pctReducaoBC = trataDecimal(icmsPctReducaoBc);
            imp.icms.icms90.aliquotaImposto = icmsAliquota.ToString("0.00").Replace(",", ".");
            imp.icms.icms90.vlrICMS = icmsVlr.ToString("0.00").Replace(",", ".");

            imp.icms.icms90.modalidadeBaseCalculoSubTrib = (int)icmsModalidadeBaseCalculoSubTrib;
            imp.icms.icms90.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
            imp.icms.icms90.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
            imp.icms.icms90.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms90.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms90.vlrST = icmsVlrSt.ToString("0.00").Replace(",", ".");
            imp.icms.icms90.valorBaseCalculoFCP = valorBaseCalculoFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms90.percFCP = percFCP.ToString("0.00").Replace(",", ".");
            imp.icms.icms90.valorFCP = valorFCP.ToString("0.00").Replace(",", ".");

            //Substituição tributária
            imp.icms.icms90.valorBaseCalculoFCPST = valorBaseCalculoFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icms90.percFCPST = percFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icms90.valorFCPST = valorFCPST.ToString("0.00").Replace(",", ".");

            //Dados do desoneramento
            if (icmsVlrDeson > 0)
            {
                imp.icms.icms90.motivoDesoneracaoIcms = icmsMotivoDesoneracao;
                imp.icms.icms90.vlrIcmsDesonerado = icmsVlrDeson.ToString("0.00").Replace(",", ".");
            }
            else
            {
                imp.icms.icms90.motivoDesoneracaoIcms = null;
            }
            imp.icms.icms90.icmsId = imp.icms.icmsId;

            // Code 90 also gets the partilha and ST groups on the same DadosIcms. They are filled
            // from the same base, rate and ST fields, so those fields feed up to three groups at
            // once.
            preencheICMSPart(ref imp);
            preencheICMSST(ref imp);

        }

        /// <summary>
        /// Partilha group. It carries own and substitution ICMS, the base share percentage and the
        /// state of substitution, all copied from the shared ICMS fields.
        /// </summary>
        private void preencheICMSPart(ref DadosImpostos imp)
        {
            imp.icms.icmsPart = new DadosIcmsPart();
            imp.icms.icmsPart.origemMercadoria = icmsOrigemMercadoria;
            // Comparing with the literal 0 compiles because 0 converts to any enum. A negative
            // value yields null; otherwise the number is padded, so 0 becomes "00".
            imp.icms.icmsPart.codigoTributacaoICMS = icmsCodigoTributacaoIcmsPart >= 0 ? ((int)icmsCodigoTributacaoIcmsPart).ToString().PadLeft(2, '0') : null;
            imp.icms.icmsPart.modalidadeBaseCalculo = (int)icmsModalidadeBaseCalculo;
            imp.icms.icmsPart.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",", ".");
            imp.icms.icmsPart.pctReducaoBC = icmsPctReducaoBc.ToString("0.00").Replace(",", ".");
            imp.icms.icmsPart.aliqImposto = icmsAliquota.ToString("0.00").Replace(",", ".");
            imp.icms.icmsPart.vlrIcms = icmsVlr.ToString("0.00").Replace(",", ".");

            imp.icms.icmsPart.modalidadeBaseCalculoSubTrib = (int)icmsModalidadeBaseCalculoSubTrib;
            imp.icms.icmsPart.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
            imp.icms.icmsPart.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
            imp.icms.icmsPart.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsPart.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsPart.vlrST = icmsVlrSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsPart.pctDeterminacaoVlrBC = icmsPctDeterminacaoValorBc.ToString("0.00").Replace(",", ".");
            imp.icms.icmsPart.ufST = icmsUfSt;

            imp.icms.icmsPart.icmsId = imp.icms.icmsId;

        }

        /// <summary>
        /// The code written is fixed to "41" whatever icmsSitTrib says. The four retained and
        /// destination-state ST amounts are written with two decimals. It is reached from
        /// preencheICMS90 and from the icmsSt case of preencheICMS.
        /// </summary>
        private void preencheICMSST(ref DadosImpostos imp)
        {
            imp.icms.icmsST = new DadosIcmsSt();
            imp.icms.icmsST.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icmsST.codigosTributacaoIcms = "41";

            imp.icms.icmsST.vlrBCSTRetido = icmsVlrBcStRetido.ToString("0.00").Replace(",", ".");
            imp.icms.icmsST.vlrSTRetido = icmsVlrStRetido.ToString("0.00").Replace(",", ".");
            imp.icms.icmsST.vlrBcSTUf = icmsVlrBcStUf.ToString("0.00").Replace(",", ".");
            imp.icms.icmsST.vlrSTUf = icmsVlrStUf.ToString("0.00").Replace(",", ".");
            imp.icms.icmsST.icmsId = imp.icms.icmsId;
        }

        /// <summary>
        /// Runs after every ICMS variant, the Simples ones included. When the flag is set, all nine
        /// interstate percentages and amounts are written with two decimals, zeros included.
        /// </summary>
        private void preencheICMSInterestadual(ref DadosImpostos imp)
        {
            //Caso tenha ICMS Interestadual
            if (preencheICMSInter)
            {
                imp.icms.icmsInterestadual = new DadosICMSInterestadual();
                // Takes impostoId from the ICMS group, which preencheICMS copied from the
                // DadosImpostos, so the two ids always match.
                imp.icms.icmsInterestadual.impostoId = imp.icms.impostoId;
                imp.icms.icmsInterestadual.percFCPDest = percFCPDest.ToString("0.00").Replace(",", ".");
                imp.icms.icmsInterestadual.percICMSDest = icmsPercICMSDest.ToString("0.00").Replace(",", ".");
                imp.icms.icmsInterestadual.percICMSIterstadual = icmsPercICMSIterstadual.ToString("0.00").Replace(",", ".");
                imp.icms.icmsInterestadual.percICMSIterstadualPartilha = icmsPercICMSIterstadualPartilha.ToString("0.00").Replace(",", ".");
                imp.icms.icmsInterestadual.vlrBCUFDestinatario = icmsVlrBCUFDestinatario.ToString("0.00").Replace(",", ".");
                imp.icms.icmsInterestadual.vlrFCPUFDestinatario = vlrFCPUFDestinatario.ToString("0.00").Replace(",", ".");
                imp.icms.icmsInterestadual.vlrICMSUFDestinataria = icmsVlrICMSUFDestinataria.ToString("0.00").Replace(",", ".");
                imp.icms.icmsInterestadual.vlrICMSUFRemetente = icmsVlrICMSUFRemetente.ToString("0.00").Replace(",", ".");
                imp.icms.icmsInterestadual.valorBaseCalculoFCPUFDest = valorBaseCalculoFCPUFDest.ToString("0.00").Replace(",", ".");
            }
        }

        /// <summary>
        /// The Simples groups copy icmsSitTrib unchanged as their code, while the normal groups
        /// write a fixed code.
        /// </summary>
        private void preencheICMS101(ref DadosImpostos imp)
        {
            imp.icms.icms101 = new DadosIcmsSN101();
            imp.icms.icms101.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icms101.codigoSituacaoOperacaoSimplesNacional = icmsSitTrib;
            imp.icms.icms101.aliqCalculoCreditoSimplesNacional = aliquotaCalculoCreditoSimplesNacional.ToString("0.00").Replace(",", ".");
            imp.icms.icms101.vlrCreditoSimplesNacional = icmsSNVlrCredito.ToString("0.00").Replace(",", ".");
            imp.icms.icms101.icmsId = imp.icms.icmsId;
        }

        /// <summary>
        /// Also receives every Simples code that matched no case, and writes it as-is. For example,
        /// "0101" lands here and is written "0101".
        /// </summary>
        private void preencheICMS102_103_300_400(ref DadosImpostos imp)
        {


            imp.icms.icms102_103_300_400 = new DadosIcmsSNSemCredNTImune();
            imp.icms.icms102_103_300_400.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icms102_103_300_400.codigoSituacaoOperacaoSimplesNacional = icmsSitTrib;
            imp.icms.icms102_103_300_400.icmsId = imp.icms.icmsId;
        }

        /// <summary>
        /// Substitution fields plus the Simples credit and FCP-ST. The margin and ST reduction are
        /// null when zero.
        /// </summary>
        private void preencheICMSSN201(ref DadosImpostos imp)
        {
            imp.icms.icmsSn201 = new DadosIcmsSN201();
            imp.icms.icmsSn201.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icmsSn201.codigoSituacaoOperacaoSimplesNacional = icmsSitTrib;
            imp.icms.icmsSn201.modalidadeBaseCalculoSubTrib = (int)icmsModalidadeBaseCalculoSubTrib;
            imp.icms.icmsSn201.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
            imp.icms.icmsSn201.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
            imp.icms.icmsSn201.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn201.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn201.vlrST = icmsVlrSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn201.aliqCalculoCreditoSimplesNacinal = aliquotaCalculoCreditoSimplesNacional.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn201.vlrCreditoIcmsSimplesNacional = icmsSNVlrCredito.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn201.icmsId = imp.icms.icmsId;
            imp.icms.icmsSn201.valorBaseCalculoFCPST = valorBaseCalculoFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn201.percFCPST = percFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn201.valorFCPST = valorFCPST.ToString("0.00").Replace(",", ".");
        }

        private void preencheICMSSN202_203(ref DadosImpostos imp)
        {
            imp.icms.icmsSn202_203 = new DadosIcmsSNSubsTrib();
            imp.icms.icmsSn202_203.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icmsSn202_203.codigoSituacaoOperacaoSimplesNacional = icmsSitTrib;
            // Convert.ToInt32 on the enum gives its underlying number, the same result as the
            // casts used in the other groups.
            imp.icms.icmsSn202_203.modalidadeBCST = Convert.ToInt32(icmsModalidadeBaseCalculoSubTrib);
            imp.icms.icmsSn202_203.pctMargemVlrAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
            imp.icms.icmsSn202_203.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
            imp.icms.icmsSn202_203.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn202_203.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn202_203.vlrST = icmsVlrSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn202_203.icmsId = imp.icms.icmsId;
            imp.icms.icmsSn202_203.valorBaseCalculoFCPST = valorBaseCalculoFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn202_203.percFCPST = percFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn202_203.valorFCPST = valorFCPST.ToString("0.00").Replace(",", ".");
        }

        /// <summary>
        /// Simples counterpart of code 60, writing the same retained substitution and FCP-ST
        /// fields, zeros included.
        /// </summary>
        private void preencheICMSSN500(ref DadosImpostos imp)
        {
            imp.icms.icmsSn500 = new DadosIcmsSN500();
            imp.icms.icmsSn500.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icmsSn500.codSituacaoOperacaoSimplesNacional = icmsSitTrib;
            imp.icms.icmsSn500.vlrBCSTRetido = icmsVlrBcStRetido.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn500.vlrSTRetido = icmsVlrStRetido.ToString("0.00").Replace(",", ".");

            imp.icms.icmsSn500.percST = percST.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn500.vlrICMSSubstituto = vlrICMSSubstituto.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn500.icmsId = imp.icms.icmsId;
            imp.icms.icmsSn500.valorBaseCalculoFCPSTRet = valorBaseCalculoFCPSTRet.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn500.percFCPSTRet = percFCPSTRet.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn500.valorFCPSTRet = valorFCPSTRet.ToString("0.00").Replace(",", ".");
        }

        /// <summary>
        /// The widest Simples group: own ICMS, substitution, Simples credit and FCP-ST. The three
        /// percentages passed through trataDecimal are null when zero.
        /// </summary>
        private void preencheICMSSN900(ref DadosImpostos imp)
        {
            imp.icms.icmsSn900 = new DadosIcmsSN900();
            imp.icms.icmsSn900.origemMercadoria = icmsOrigemMercadoria;
            imp.icms.icmsSn900.codSituacaoOperacaoSimplesNacional = icmsSitTrib;
            imp.icms.icmsSn900.modalidadeBC = (int)icmsModalidadeBaseCalculo;
            imp.icms.icmsSn900.vlrBC = icmsVlrBC.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn900.pctReducaoBC = trataDecimal(icmsPctReducaoBc);
            imp.icms.icmsSn900.aliquotaImposto = icmsAliquota.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn900.vlrIcms = icmsVlr.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn900.modalidadeBCST = (int)icmsModalidadeBaseCalculoSubTrib;
            imp.icms.icmsSn900.pctMargemVlrAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
            imp.icms.icmsSn900.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
            imp.icms.icmsSn900.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn900.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn900.vlrST = icmsVlrSt.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn900.aliqCalculoCreditoSimplesNacinal = aliquotaCalculoCreditoSimplesNacional.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn900.vlrCreditoIcmsSimplesNacional = icmsSNVlrCredito.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn900.icmsId = imp.icms.icmsId;
            imp.icms.icmsSn900.valorBaseCalculoFCPST = valorBaseCalculoFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn900.percFCPST = percFCPST.ToString("0.00").Replace(",", ".");
            imp.icms.icmsSn900.valorFCPST = valorFCPST.ToString("0.00").Replace(",", ".");
        }

        /// <summary>
        /// Returns null for exactly zero so the caller can leave the field empty. Any other value,
        /// negatives included, is formatted with two decimals and a dot. For example, 0 gives null
        /// and 4.5 gives "4.50".
        /// </summary>
        private String trataDecimal(decimal valor)
        {
            if (valor == 0) { return null; }

            return valor.ToString("0.00").Replace(",", ".");
        }
        #endregion

        /// <summary>
        /// COFINS subgroup kind, chosen in diferenciaImpostos from the COFINS code and read only by
        /// preencheCOFINS.
        /// </summary>
        private enum TipoCofins
        {
            cofinsAliq = 0,
            cofinsQtde = 1,
            cofinsNt = 2,
            cofinsOutr = 3
        }

        /// <summary>
        /// ICMS group variant. diferenciaImpostos sets values 0 to 8 from the normal code table and
        /// 11 to 16 from the Simples table.
        /// </summary>
        private enum TipoIcms
        {
            icms00 = 0,
            icms10 = 1,
            icms20 = 2,
            icms30 = 3,
            icms40_41_50 = 4,
            icms51 = 5,
            icms60 = 6,
            icms70 = 7,
            icms90 = 8,
            icmsPart = 9,
            icmsSt = 10,
            icmsSn101 = 11,
            icmsSn102_103_300_400 = 12,
            icmsSn201 = 13,
            icmsSn202_203 = 14,
            icmsSn500 = 15,
            icmsSn900 = 16
        }

        /// <summary>
        /// Kinds of entries in lstImpostos. Their numeric values do not set the processing order,
        /// which follows insertion order in diferenciaImpostos.
        /// </summary>
        private enum TipoImposto
        {
            ii = 0,
            issqn = 1,
            ipiTrib = 2,
            ipiNt = 3,
            icms = 4,
            pis = 5,
            cofins = 6
        }

        /// <summary>
        /// PIS subgroup kind, chosen in diferenciaImpostos from the PIS code and read only by
        /// preenchePIS.
        /// </summary>
        private enum TipoPis
        {
            pisAliq = 0,
            pisQtde = 1,
            pisNt = 2,
            pisOutr = 3
        }
    }

}
