/*
 * Fills the tax groups of one invoice item from the figures and codes the caller puts in the
 * public fields. preencheImpostos first runs diferenciaImpostos, which turns the ICMS, PIS and
 * COFINS codes into subtypes held in private fields and lists the groups that apply. It then runs
 * aplicaImpostos, which fills each listed group in order and dispatches by subtype for ICMS, PIS
 * and COFINS. The StructID counters stay with the caller and keep rising from item to item.
 * Amounts are written as text with a dot for decimals: two places for values and rates, four for
 * quantities and per-unit values.
 */
using System;
using Draberix.Class;
using System.Collections.Generic;

namespace DRABERIX.NFe2
{
    #region Declaração de Enums
    /// <summary>
    /// Kinds of tax group an item can carry. diferenciaImpostos puts them in lstImpostos in the
    /// order ICMS, PIS, COFINS, then an IPI kind, ISSQN and II when their conditions hold. IPITRIB
    /// and IPINT are alternatives, and at most one of them is added per call because both come from
    /// a single switch.
    /// </summary>
    enum tipo_imposto
    {
        II,
        ISSQN,
        IPITRIB,
        IPINT,
        ICMS,
        PIS,
        COFINS
    }

    /// <summary>
    /// PIS subtype chosen from PIS_CodigoSituacaoTributaria. Each member selects one of the four
    /// preenchePIS fill methods, and PISOUTR also catches every code the switch does not list.
    /// </summary>
    enum tipo_pis
    {
        PISALIQ,
        PISQTDE,
        PISNT,
        PISOUTR
    }

    /// <summary>
    /// COFINS subtype, chosen from COFINS_CodigoSituacaoTributaria with the same mapping as PIS and
    /// dispatched by preencheCOFINS.
    /// </summary>
    enum tipo_cofins
    {
        COFINSALIQ,
        COFINSQTDE,
        COFINSNT,
        COFINSOUTR
    }

    /// <summary>
    /// ICMS subtype chosen from ICMS_SitTrib. A member whose name joins several numbers serves all
    /// of those codes with one fill method. Every member prefixed SN that classification assigns
    /// leads to a group that also copies ICMS_SitTrib unchanged as its operation code.
    /// </summary>
    enum tipo_icms
    {
        ICMS00,
        ICMS10,
        ICMS20,
        ICMS30,
        ICMS40_41_50,
        ICMS51,
        ICMS60,
        ICMS70,
        ICMS90,
        ICMSPart,
        ICMSST,
        ICMSSN101,
        ICMSSN102_103_300_400,
        ICMSSN201,
        ICMSSN202_203,
        ICMSSN500,
        ICMSSN900
    }
    #endregion

    /// <summary>
    /// Classe que encapsula os dados dos Impostos.
    /// </summary>
    [Serializable()]
    public class Impostos
    {
        #region Declaração de Variáveis

        /// <summary>
        /// Set by diferenciaImpostos from ICMS_SitTrib and read by preencheICMS, so it matches the
        /// current field values only after classification has run for them.
        /// </summary>
        tipo_icms tpICMS;
        /// <summary>
        /// Set from PIS_CodigoSituacaoTributaria during classification and read by preenchePIS.
        /// </summary>
        tipo_pis tpPIS;
        /// <summary>
        /// Set from COFINS_CodigoSituacaoTributaria during classification and read by
        /// preencheCOFINS.
        /// </summary>
        tipo_cofins tpCOFINS;

        /// <summary>
        /// When this is non-empty and starts with "3", the item gets an II group, and an IPI group
        /// is considered even with a zero IPI_Vlr. For example, "3102" triggers both while "5102"
        /// triggers neither. Null or empty skips both checks before Substring is reached.
        /// </summary>
        public string CFOP;
        public decimal PIS_VlrBC;
        public decimal PIS_Aliquota;
        public decimal PIS_Vlr;
        public decimal PIS_QtdeVendida;
        public decimal PIS_AliquotaVlr;
        /// <summary>
        /// Compared as text against two-digit strings, so "1" does not match "01" and falls to
        /// PISOUTR. The code "05" also fills the PIS ST group in preenchePISOUTR.
        /// </summary>
        public string PIS_CodigoSituacaoTributaria;
        public decimal COFINS_VlrBC;
        public decimal COFINS_Aliquota;
        public decimal COFINS_Vlr;
        public decimal COFINS_QtdeVendida;
        public decimal COFINS_AliquotaVlr;
        /// <summary>
        /// Classified like the PIS code. Unlike PIS, the code "05" gets no extra group here.
        /// </summary>
        public string COFINS_CodigoSituacaoTributaria;
        public decimal II_Vlr;
        public decimal II_VlrDespesasAduaneiras;
        public decimal II_VlrIOF;
        public decimal II_VlrBC;
        public EnmISSQN_CodigoListaServicos ISS_cListaServicos;
        /// <summary>
        /// Only the first character of this enum's ToString() result reaches the ISSQN group.
        /// </summary>
        public EnmSituacaoTributariaISSQN ISS_cSituacaoTributaria;
        public decimal ISS_Aliquota;
        /// <summary>
        /// Only a value above zero adds the ISSQN group. With zero or a negative value ISSQN is
        /// left out, even if the other ISS fields are set.
        /// </summary>
        public decimal ISS_Vlr;
        public decimal ISS_VlrBC;
        public int ISS_codigoMunicipioFatoGerador;
        public string ISS_ItemListaServicos;
        /// <summary>
        /// Chooses between IPITRIB and IPINT once an IPI group is called for. A value not named in
        /// that switch adds no IPI group at all. The numeric value, padded to two digits, is also
        /// written as the group's code.
        /// </summary>
        public Enm_CodigoSituacaoTributaria_IPI IPI_CodigoSituacaoTributaria;
        public decimal IPI_Aliquota;
        public decimal IPI_QtdeUnidade;
        /// <summary>
        /// A value above zero calls for an IPI group, whatever CFOP holds.
        /// </summary>
        public decimal IPI_Vlr;
        public decimal IPI_VlrUnidade;
        public string IPI_ClasseEnquadramento;
        public string IPI_CodEnquadramentoLegal;
        public string IPI_CodSeloControle;
        public string IPI_QtdeSeloControle;
        /// <summary>
        /// Read only by the 40/41/50 group. A field never assigned holds 0, which passes that
        /// group's greater-than -1 test, so the reason and ICMS value are written unless -1 is set
        /// explicitly.
        /// </summary>
        public Enm_MotivoDesoneracaoICMS ICMS_MotivoDesoneracao;
        /// <summary>
        /// Written only by preencheICMSPart. A negative number yields a null code, and zero or
        /// above is padded to two digits, so an unassigned field (0) gives "00".
        /// </summary>
        public EnmICMS_CodigosTributacaoICMS ICMS_CodigoTributacaoICMSPart;
        /// <summary>
        /// Written as its integer value through Convert.ToInt32 in every group that carries a
        /// base-calculation mode.
        /// </summary>
        public EnmICMS_ModalidadeBaseCalculoICMS ICMS_ModalidadeBaseCalculo;
        public EnmICMS_ModalidadeBaseCalculoICMSSubTrib ICMS_ModalidadeBaseCalculoSubTrib;
        public EnmOrigemMercadoria ICMS_OrigemMercadoria;
        /// <summary>
        /// Copied into the credit-rate field of the 101, 201 and 900 groups only.
        /// </summary>
        public decimal AliquotaCalculoCreditoSimplesNacional;
        public decimal ICMS_Aliquota;
        public decimal ICMS_Aliquota_ST;
        public decimal ICMS_PctDeterminacaoValorBC;
        /// <summary>
        /// Passed through trataDecimal in every group that carries it, so 0 becomes null and any
        /// other value becomes text with two places.
        /// </summary>
        public decimal ICMS_PctMargemValorAdicionado;
        /// <summary>
        /// In ICMS51 a value of exactly 100 forces the written ICMS value to "0.00". ICMS20, ICMS70
        /// and ICMSPart write it as it is, so 0 gives "0.00". ICMS51, ICMS90 and SN900 use
        /// trataDecimal, so there 0 gives null.
        /// </summary>
        public decimal ICMS_PctReducaoBC;
        public decimal ICMS_PctReducaoBC_ST;
        /// <summary>
        /// Written as the credit amount of the 101, 201 and 900 groups.
        /// </summary>
        public decimal ICMS_SN_VlrCredito;
        public decimal ICMS_Vlr;
        public decimal ICMS_Vlr_ST;
        /// <summary>
        /// Read, together with ICMS_VlrBC_ST_Retido, by the 60, ST and SN500 groups.
        /// </summary>
        public decimal ICMS_Vlr_ST_Retido;
        /// <summary>
        /// Read, with ICMS_VlrBC_ST_UF, only by preencheICMSST.
        /// </summary>
        public decimal ICMS_Vlr_ST_UF;
        public decimal ICMS_VlrBC_ST_UF;
        public decimal ICMS_VlrBC;
        public decimal ICMS_VlrBC_ST;
        public decimal ICMS_VlrBC_ST_Retido;
        /// <summary>
        /// Drives tpICMS. Regular codes come as two digits or with a leading 1 or 2, so "110" is
        /// handled like "10". The codes 101, 102, 103, 201, 202, 203, 300, 400, 500 and 900 select
        /// the SN subtypes instead. Null or unlisted values end in the 40/41/50 group.
        /// </summary>
        public string ICMS_SitTrib;
        /// <summary>
        /// Read only by preencheICMSPart, which copies it unchanged.
        /// </summary>
        public string ICMS_UF_ST;

        public decimal VFCPTOTAL;
        public decimal vFCPST;
        public decimal VFCPSTRET;

        /// <summary>
        /// Written to the item's tax record before any group is filled. Values of zero or below are
        /// written as "0.00".
        /// </summary>
        public decimal VlrTotTributos;

        /// <summary>
        /// Rebuilt on every preencheImpostos call. Its order is the order in which aplicaImpostos
        /// fills the groups.
        /// </summary>
        List<tipo_imposto> lstImpostos = new List<tipo_imposto>();

        #endregion

        #region Struct para alimentar todos os IDs de cada imposto seguindo a ordem de inserção dos mesmos.
        /// <summary>
        /// Running identifiers for the tax record and for each group kind. Passed by ref through
        /// preencheImpostos, so increments reach the caller's copy, and reusing one instance for
        /// all items gives increasing numbers. Example: after item 1 with IPI and item 2 without,
        /// idxImposto, idxPIS, idxCOFINS and idxICMS are 2 while idxIPI is 1.
        /// </summary>
        public struct StructID
        {
            /// <summary>
            /// Raised by one per preencheImpostos call, before any group is filled, and shared by
            /// all groups of that item.
            /// </summary>
            public int idxImposto;
            /// <summary>
            /// Raised once per IPITRIB or IPINT group, so items without an IPI group leave it
            /// unchanged.
            /// </summary>
            public int idxIPI;
            /// <summary>
            /// idxPIS, idxCOFINS and idxICMS each rise by one on every call, because classification
            /// always lists those three groups.
            /// </summary>
            public int idxPIS;
            public int idxCOFINS;
            public int idxICMS;
        }
        #endregion

        #region Construtor
        /// <summary>
        /// Leaves every field at its default: amounts are 0, strings null and enums 0. With nothing
        /// set, classification gives the ICMS 40/41/50 group, PISOUTR and COFINSOUTR, and no IPI,
        /// ISSQN or II group.
        /// </summary>
        public Impostos()
        {
        }

        /// <summary>
        /// Entry point for each item. Classification must come first, because the fill methods read
        /// tpICMS, tpPIS, tpCOFINS and lstImpostos as it leaves them. Each call reclassifies from
        /// the current field values, and both det and IdImposto are written in place.
        /// </summary>
        public void preencheImpostos(ref ralmefenDadosDet det, ref StructID IdImposto)
        {
            diferenciaImpostos();
            aplicaImpostos(ref det, ref IdImposto);
        }
        #endregion

        #region Diferenciar os Impostos
        /// <summary>
        /// Sets the three subtype fields and lists the groups this item gets. ICMS, PIS and COFINS
        /// are always listed, while IPI, ISSQN and II depend on amounts, the IPI code and CFOP.
        /// </summary>
        private void diferenciaImpostos()
        {
            // Without clearing, a second call on the same instance would list each group again and
            // fill it twice.
            lstImpostos.Clear();

            lstImpostos.Add(tipo_imposto.ICMS);
            // A null code takes the default branch, since no case label matches null.
            switch (ICMS_SitTrib)
            {
                case "00":
                    tpICMS = tipo_icms.ICMS00;
                    break;
                case "10":
                    tpICMS = tipo_icms.ICMS10;
                    break;
                case "20":
                    tpICMS = tipo_icms.ICMS20;
                    break;
                case "30":
                    tpICMS = tipo_icms.ICMS30;
                    break;
                case "40":
                    tpICMS = tipo_icms.ICMS40_41_50;
                    break;
                case "41":
                    tpICMS = tipo_icms.ICMS40_41_50;
                    break;
                case "50":
                    tpICMS = tipo_icms.ICMS40_41_50;
                    break;
                case "51":
                    tpICMS = tipo_icms.ICMS51;
                    break;
                case "60":
                    tpICMS = tipo_icms.ICMS60;
                    break;
                case "70":
                    tpICMS = tipo_icms.ICMS70;
                    break;
                case "90":
                    tpICMS = tipo_icms.ICMS90;
                    break;
                // The 1xx and 2xx series mirror the two-digit codes by their last two digits:
                // "100" is handled like "00", "260" like "60" and "141" like "41".
                case "100":
                    tpICMS = tipo_icms.ICMS00;
                    break;
                case "110":
                    tpICMS = tipo_icms.ICMS10;
                    break;
                case "120":
                    tpICMS = tipo_icms.ICMS20;
                    break;
                case "130":
                    tpICMS = tipo_icms.ICMS30;
                    break;
                case "140":
                    tpICMS = tipo_icms.ICMS40_41_50;
                    break;
                case "141":
                    tpICMS = tipo_icms.ICMS40_41_50;
                    break;
                case "150":
                    tpICMS = tipo_icms.ICMS40_41_50;
                    break;
                case "151":
                    tpICMS = tipo_icms.ICMS51;
                    break;
                case "160":
                    tpICMS = tipo_icms.ICMS60;
                    break;
                case "170":
                    tpICMS = tipo_icms.ICMS70;
                    break;
                case "190":
                    tpICMS = tipo_icms.ICMS90;
                    break;
                // "200" is grouped with the regular codes, while "201", "202" and "203" further
                // down go to SN subtypes. The full text decides, not its last two digits.
                case "200":
                    tpICMS = tipo_icms.ICMS00;
                    break;
                case "210":
                    tpICMS = tipo_icms.ICMS10;
                    break;
                case "220":
                    tpICMS = tipo_icms.ICMS20;
                    break;
                case "230":
                    tpICMS = tipo_icms.ICMS30;
                    break;
                case "240":
                    tpICMS = tipo_icms.ICMS40_41_50;
                    break;
                case "241":
                    tpICMS = tipo_icms.ICMS40_41_50;
                    break;
                case "250":
                    tpICMS = tipo_icms.ICMS40_41_50;
                    break;
                case "251":
                    tpICMS = tipo_icms.ICMS51;
                    break;
                case "260":
                    tpICMS = tipo_icms.ICMS60;
                    break;
                case "270":
                    tpICMS = tipo_icms.ICMS70;
                    break;
                case "290":
                    tpICMS = tipo_icms.ICMS90;
                    break;
                // From here on the codes pick SN subtypes. 102, 103, 300 and 400 share one group,
                // as do 202 and 203.
                case "101":
                    tpICMS = tipo_icms.ICMSSN101;
                    break;
                case "102":
                    tpICMS = tipo_icms.ICMSSN102_103_300_400;
                    break;
                case "103":
                    tpICMS = tipo_icms.ICMSSN102_103_300_400;
                    break;
                case "201":
                    tpICMS = tipo_icms.ICMSSN201;
                    break;
                case "202":
                    tpICMS = tipo_icms.ICMSSN202_203;
                    break;
                case "203":
                    tpICMS = tipo_icms.ICMSSN202_203;
                    break;
                case "300":
                    tpICMS = tipo_icms.ICMSSN102_103_300_400;
                    break;
                case "400":
                    tpICMS = tipo_icms.ICMSSN102_103_300_400;
                    break;
                case "500":
                    tpICMS = tipo_icms.ICMSSN500;
                    break;
                case "900":
                    tpICMS = tipo_icms.ICMSSN900;
                    break;
                // Any other text, including null and empty, is filled through the 40/41/50 group.
                default:
                    tpICMS = tipo_icms.ICMS40_41_50;
                    break;
            }

            lstImpostos.Add(tipo_imposto.PIS);
            // Codes 01 and 02 use the rate form, 03 the quantity form, and 04 and 06 to 09 the
            // non-taxed form. Code 05 and everything else, null included, fall to PISOUTR.
            switch (PIS_CodigoSituacaoTributaria)
            {
                case "01":
                    tpPIS = tipo_pis.PISALIQ;
                    break;

                case "02":
                    tpPIS = tipo_pis.PISALIQ;
                    break;

                case "03":
                    tpPIS = tipo_pis.PISQTDE;
                    break;

                case "04":
                    tpPIS = tipo_pis.PISNT;
                    break;

                case "06":
                    tpPIS = tipo_pis.PISNT;
                    break;

                case "07":
                    tpPIS = tipo_pis.PISNT;
                    break;

                case "08":
                    tpPIS = tipo_pis.PISNT;
                    break;

                case "09":
                    tpPIS = tipo_pis.PISNT;
                    break;

                // Covers 05, which preenchePISOUTR extends with the ST group, and any code not
                // listed above.
                default:
                    tpPIS = tipo_pis.PISOUTR;
                    break;
            }

            lstImpostos.Add(tipo_imposto.COFINS);
            // Same mapping as the PIS switch, value for value.
            switch (COFINS_CodigoSituacaoTributaria)
            {
                case "01":
                    tpCOFINS = tipo_cofins.COFINSALIQ;
                    break;

                case "02":
                    tpCOFINS = tipo_cofins.COFINSALIQ;
                    break;

                case "03":
                    tpCOFINS = tipo_cofins.COFINSQTDE;
                    break;

                case "04":
                    tpCOFINS = tipo_cofins.COFINSNT;
                    break;

                case "06":
                    tpCOFINS = tipo_cofins.COFINSNT;
                    break;

                case "07":
                    tpCOFINS = tipo_cofins.COFINSNT;
                    break;

                case "08":
                    tpCOFINS = tipo_cofins.COFINSNT;
                    break;

                case "09":
                    tpCOFINS = tipo_cofins.COFINSNT;
                    break;

                // Code 05 also lands here, but preencheCOFINSOUTR adds no extra group for it.
                default:
                    tpCOFINS = tipo_cofins.COFINSOUTR;
                    break;
            }

            // Example: IPI_Vlr 0 with CFOP "5102" skips IPI, while the same amount with "3102"
            // still enters. Substring(0, 1) runs only after the null-or-empty test, so it never
            // sees an empty string.
            if (IPI_Vlr > 0 || (!String.IsNullOrEmpty(CFOP) && CFOP.Substring(0, 1) == "3"))
            {
                // The first four named values add IPITRIB and the rest add IPINT. Any enum value
                // not named adds nothing, so the item has no IPI group even though the condition
                // above held.
                switch (IPI_CodigoSituacaoTributaria)
                {
                    case Enm_CodigoSituacaoTributaria_IPI.Entrada_Com_RecuperaCAo_De_Credito:
                        lstImpostos.Add(tipo_imposto.IPITRIB);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Saida_Tributada:
                        lstImpostos.Add(tipo_imposto.IPITRIB);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Outras_Saidas:
                        lstImpostos.Add(tipo_imposto.IPITRIB);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Outras_Entradas:
                        lstImpostos.Add(tipo_imposto.IPITRIB);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Entrada_Tributada_Com_Aliquota_Zero:
                        lstImpostos.Add(tipo_imposto.IPINT);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Entrada_Isenta:
                        lstImpostos.Add(tipo_imposto.IPINT);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Entrada_Nao_Tributada:
                        lstImpostos.Add(tipo_imposto.IPINT);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Entrada_Imune:
                        lstImpostos.Add(tipo_imposto.IPINT);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Entrada_Com_Suspensao:
                        lstImpostos.Add(tipo_imposto.IPINT);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Saida_Tributada_Com_Aliquota_Zero:
                        lstImpostos.Add(tipo_imposto.IPINT);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Saida_Isenta:
                        lstImpostos.Add(tipo_imposto.IPINT);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Saida_Nao_Tributada:
                        lstImpostos.Add(tipo_imposto.IPINT);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Saida_Imune:
                        lstImpostos.Add(tipo_imposto.IPINT);
                        break;
                    case Enm_CodigoSituacaoTributaria_IPI.Saida_Com_Suspensao:
                        lstImpostos.Add(tipo_imposto.IPINT);
                        break;
                }
            }

            // Listed after the IPI group, so its fill runs later in the loop.
            if (ISS_Vlr > 0)
            {
                lstImpostos.Add(tipo_imposto.ISSQN);
            }

            // Same CFOP test as the IPI condition. II is always the last entry in the list.
            if (!String.IsNullOrEmpty(CFOP) && CFOP.Substring(0, 1) == "3")
            {
                lstImpostos.Add(tipo_imposto.II);
            }
        }
        #endregion

        #region Aplicar cada imposto
        /// <summary>
        /// Writes the item's total, then fills one group per list entry in list order. The record's
        /// imposto_Id and det_Id are set before each fill because every fill method copies
        /// imposto_Id into its own group.
        /// </summary>
        private void aplicaImpostos(ref ralmefenDadosDet detalhamento, ref StructID IdImposto)
        {
            // ToString("0.00") rounds to two places using the current culture's decimal mark and
            // no group separators. The only comma possible is therefore the decimal mark, which
            // Replace turns into a dot: 1234.5 in a comma culture becomes "1234,50" and then
            // "1234.50". Every amount below uses the same pattern.
            detalhamento.ralmefen_imposto.VlrTotTributos = VlrTotTributos > 0 ? VlrTotTributos.ToString("0.00").Replace(",", ".") : "0.00";

            if (lstImpostos.Count > 0)
            {
                // Raised once, before the loop, so all groups of this item share one imposto_Id.
                IdImposto.idxImposto += 1;

                foreach (tipo_imposto tipo in lstImpostos)
                {
                    // Rewritten on each pass with the same values. det_Id comes from the item
                    // record itself.
                    detalhamento.ralmefen_imposto.imposto_Id = IdImposto.idxImposto;
                    detalhamento.ralmefen_imposto.det_Id = detalhamento.det_Id;

                    switch (tipo)
                    {
                        case tipo_imposto.II:
                            preencheII(ref detalhamento.ralmefen_imposto);
                            break;

                        case tipo_imposto.ISSQN:
                            preencheISSQN(ref detalhamento.ralmefen_imposto);
                            break;

                        case tipo_imposto.IPITRIB:
                            // Passing the struct field by ref lets the fill method raise the
                            // caller's IPI counter directly.
                            preencheIPITRIB(ref detalhamento.ralmefen_imposto, ref IdImposto.idxIPI);
                            break;

                        case tipo_imposto.IPINT:
                            preencheIPINT(ref detalhamento.ralmefen_imposto, ref IdImposto.idxIPI);
                            break;

                        case tipo_imposto.PIS:
                            // The PIS, COFINS and ICMS counters are raised inside their fill
                            // methods, once per call.
                            preenchePIS(ref detalhamento.ralmefen_imposto, ref IdImposto.idxPIS);
                            break;

                        case tipo_imposto.COFINS:
                            preencheCOFINS(ref detalhamento.ralmefen_imposto, ref IdImposto.idxCOFINS);
                            break;

                        case tipo_imposto.ICMS:
                            preencheICMS(ref detalhamento.ralmefen_imposto, ref IdImposto.idxICMS);
                            break;
                    }
                }
            }
        }

        #region Imposto de Importação
        /// <summary>
        /// Copies the four import amounts with two places each and links the group to the record
        /// through imposto_Id.
        /// </summary>
        void preencheII(ref ralmefenDadosImpostos impostos)
        {
            impostos.ralmefen_impostoimportacao.imposto_Id = impostos.imposto_Id;
            impostos.ralmefen_impostoimportacao.ValorBaseCalculo = II_VlrBC.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_impostoimportacao.ValorDespesasAduaneiras = II_VlrDespesasAduaneiras.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_impostoimportacao.ValorImpostoImportacao = II_Vlr.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_impostoimportacao.ValorImpostoOperacoesFinanceiras = II_VlrIOF.ToString("0.00").Replace(",", ".");
        }
        #endregion

        #region Imposto de Serviço
        void preencheISSQN(ref ralmefenDadosImpostos impostos)
        {
            impostos.ralmefen_issqn.cListaServicos = ISS_cListaServicos;
            impostos.ralmefen_issqn.codigoMunicipioFatoGerador = ISS_codigoMunicipioFatoGerador;
            // Enum ToString gives the member name, so only its first letter is written. A value
            // with no named member would give its first digit or a minus sign instead.
            impostos.ralmefen_issqn.cSituacaoTributaria = ISS_cSituacaoTributaria.ToString().Substring(0, 1);
            impostos.ralmefen_issqn.imposto_Id = impostos.imposto_Id;
            impostos.ralmefen_issqn.ItemListaServicos = ISS_ItemListaServicos;
            impostos.ralmefen_issqn.ValorAliquota = ISS_Aliquota.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_issqn.ValorBaseCalculo = ISS_VlrBC.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_issqn.ValorISSQN = ISS_Vlr.ToString("0.00").Replace(",", ".");
        }
        #endregion

        #region IPI
        /// <summary>
        /// Shared part of both IPI forms: the link to the record, the IPI identifier passed in, and
        /// four text fields copied unchanged. Callers pass the counter after raising it.
        /// </summary>
        void preencheIPI(ref ralmefenDadosImpostos impostos, int idxIPI)
        {
            impostos.ralmefen_ipi.imposto_Id = impostos.imposto_Id;
            impostos.ralmefen_ipi.IPI_ClasseEnquadramento = IPI_ClasseEnquadramento;
            impostos.ralmefen_ipi.IPI_CodEnquadramentoLegal = IPI_CodEnquadramentoLegal;
            impostos.ralmefen_ipi.IPI_CodSeloControle = IPI_CodSeloControle;
            impostos.ralmefen_ipi.IPI_Id = idxIPI;
            impostos.ralmefen_ipi.IPI_QtdeSeloControle = IPI_QtdeSeloControle;
        }

        /// <summary>
        /// Raises the IPI counter before using it, so the first IPI group of a run gets 1. The
        /// taxed subgroup repeats that identifier and adds the rate, quantity, unit value and
        /// amount.
        /// </summary>
        void preencheIPITRIB(ref ralmefenDadosImpostos impostos, ref int idxIPI)
        {
            preencheIPI(ref impostos, ++idxIPI);

            impostos.ralmefen_ipi.ralmefen_ipitrib.AliquotaIPI = IPI_Aliquota.ToString("0.00").Replace(",", ".");
            // The code is the numeric value of IPI_CodigoSituacaoTributaria padded to two digits,
            // so a value of 5 is written as "05".
            impostos.ralmefen_ipi.ralmefen_ipitrib.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(IPI_CodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            // The base written here comes from ICMS_VlrBC, because this class has no separate IPI
            // base field.
            impostos.ralmefen_ipi.ralmefen_ipitrib.ICMS_ValorBaseCalculo = ICMS_VlrBC.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_ipi.ralmefen_ipitrib.IPI_Id = impostos.ralmefen_ipi.IPI_Id;
            // Quantity and unit value keep four places, so 2.5 becomes "2.5000".
            impostos.ralmefen_ipi.ralmefen_ipitrib.QuantidadeUnidade = IPI_QtdeUnidade.ToString("0.0000").Replace(",", ".");
            impostos.ralmefen_ipi.ralmefen_ipitrib.ValorIPI = IPI_Vlr.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_ipi.ralmefen_ipitrib.ValorUnidade = IPI_VlrUnidade.ToString("0.0000").Replace(",", ".");
        }

        /// <summary>
        /// Non-taxed form, which carries only the shared part, the two-digit code and the
        /// identifier.
        /// </summary>
        void preencheIPINT(ref ralmefenDadosImpostos impostos, ref int idxIPI)
        {
            preencheIPI(ref impostos, ++idxIPI);

            impostos.ralmefen_ipi.ralmefen_ipint.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(IPI_CodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            impostos.ralmefen_ipi.ralmefen_ipint.IPI_Id = impostos.ralmefen_ipi.IPI_Id;
        }
        #endregion

        #region PIS
        /// <summary>
        /// Raises the PIS counter and stores it on the PIS group before dispatching, so every
        /// subtype method finds the identifier already set.
        /// </summary>
        void preenchePIS(ref ralmefenDadosImpostos impostos, ref int idxPIS)
        {
            impostos.ralmefen_pis.imposto_Id = impostos.imposto_Id;
            impostos.ralmefen_pis.PIS_Id = ++idxPIS;

            // The default branch also sends any unexpected subtype to PISOUTR.
            switch (tpPIS)
            {
                case tipo_pis.PISALIQ:
                    preenchePISALIQ(ref impostos, ref idxPIS);
                    break;

                case tipo_pis.PISQTDE:
                    preenchePISQTDE(ref impostos, ref idxPIS);
                    break;

                case tipo_pis.PISNT:
                    preenchePISNT(ref impostos, ref idxPIS);
                    break;

                case tipo_pis.PISOUTR:
                    preenchePISOUTR(ref impostos, ref idxPIS);
                    break;

                default:
                    preenchePISOUTR(ref impostos, ref idxPIS);
                    break;
            }
        }

        /// <summary>
        /// Rate form: base, rate and amount with two places each, plus the code padded to two
        /// digits.
        /// </summary>
        void preenchePISALIQ(ref ralmefenDadosImpostos impostos, ref int idxPIS)
        {
            impostos.ralmefen_pis.ralmefen_pisaliq.AliquotaPIS = PIS_Aliquota.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_pis.ralmefen_pisaliq.ICMS_ValorBaseCalculo = PIS_VlrBC.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_pis.ralmefen_pisaliq.PIS_Id = impostos.ralmefen_pis.PIS_Id;
            impostos.ralmefen_pis.ralmefen_pisaliq.PIS_CodigoSituacaoTributaria = ConvertValue.ToInt(PIS_CodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            impostos.ralmefen_pis.ralmefen_pisaliq.valorPIS = PIS_Vlr.ToString("0.00").Replace(",", ".");
        }

        /// <summary>
        /// Quantity form: quantity sold and rate per unit use four places, while the amount uses
        /// two.
        /// </summary>
        void preenchePISQTDE(ref ralmefenDadosImpostos impostos, ref int idxPIS)
        {
            impostos.ralmefen_pis.ralmefen_pisqtde.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(PIS_CodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            impostos.ralmefen_pis.ralmefen_pisqtde.PIS_Id = impostos.ralmefen_pis.PIS_Id;
            impostos.ralmefen_pis.ralmefen_pisqtde.QuantidadeBCVendida = PIS_QtdeVendida.ToString("0.0000").Replace(",", ".");
            impostos.ralmefen_pis.ralmefen_pisqtde.ValorPIS = PIS_Vlr.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_pis.ralmefen_pisqtde.VlrAliquotaPIS = PIS_AliquotaVlr.ToString("0.0000").Replace(",", ".");
        }

        /// <summary>
        /// Non-taxed form, which carries only the identifier and the code.
        /// </summary>
        void preenchePISNT(ref ralmefenDadosImpostos impostos, ref int idxPIS)
        {
            // idxPIS already holds the raised value here, so this equals ralmefen_pis.PIS_Id.
            impostos.ralmefen_pis.ralmefen_pisnt.PIS_Id = idxPIS;
            impostos.ralmefen_pis.ralmefen_pisnt.PIS_CodigoSituacaoTributaria = ConvertValue.ToInt(PIS_CodigoSituacaoTributaria).ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// Fills the percentage fields and nulls the per-quantity ones, so this group never carries
        /// both forms at once.
        /// </summary>
        void preenchePISOUTR(ref ralmefenDadosImpostos impostos, ref int idxPIS)
        {
            impostos.ralmefen_pis.ralmefen_pisoutr.AliquotaPIS = PIS_Aliquota.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_pis.ralmefen_pisoutr.PIS_Id = impostos.ralmefen_pis.PIS_Id;
            impostos.ralmefen_pis.ralmefen_pisoutr.PIS_CodigoSituacaoTributaria = ConvertValue.ToInt(PIS_CodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            impostos.ralmefen_pis.ralmefen_pisoutr.ValorBaseCalculo = PIS_VlrBC.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_pis.ralmefen_pisoutr.ValorPIS = PIS_Vlr.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_pis.ralmefen_pisoutr.VlrAliquotaPIS = null;
            impostos.ralmefen_pis.ralmefen_pisoutr.QuantidadeBCVendida = null;

            // Exact text match: "05" fills the ST group, while "5" or null does not. That group
            // gets zero amounts and null per-product fields, and it is linked through imposto_Id
            // rather than a PIS identifier.
            if (PIS_CodigoSituacaoTributaria == "05")
            {
                impostos.ralmefen_pisst.AliquotaPISProd = null;
                impostos.ralmefen_pisst.imposto_Id = impostos.imposto_Id;
                impostos.ralmefen_pisst.QuantidadeBaseCalculoProd = null;
                impostos.ralmefen_pisst.ValorBaseCalculo = "0.00";
                impostos.ralmefen_pisst.VlrAliquotaPIS = "0.00";
                impostos.ralmefen_pisst.VlrPIS = "0.00";
            }
        }
        #endregion

        #region COFINS
        /// <summary>
        /// Same steps as preenchePIS, using the COFINS counter and subtype.
        /// </summary>
        void preencheCOFINS(ref ralmefenDadosImpostos impostos, ref int idxCOFINS)
        {
            impostos.ralmefen_cofins.imposto_Id = impostos.imposto_Id;
            impostos.ralmefen_cofins.COFINS_Id = ++idxCOFINS;

            switch (tpCOFINS)
            {
                case tipo_cofins.COFINSALIQ:
                    preencheCOFINSALIQ(ref impostos, ref idxCOFINS);
                    break;

                case tipo_cofins.COFINSQTDE:
                    preencheCOFINSQTDE(ref impostos, ref idxCOFINS);
                    break;

                case tipo_cofins.COFINSNT:
                    preencheCOFINSNT(ref impostos, ref idxCOFINS);
                    break;

                case tipo_cofins.COFINSOUTR:
                    preencheCOFINSOUTR(ref impostos, ref idxCOFINS);
                    break;

                default:
                    preencheCOFINSOUTR(ref impostos, ref idxCOFINS);
                    break;
            }
        }

        /// <summary>
        /// Rate form for COFINS, with the same layout as preenchePISALIQ.
        /// </summary>
        void preencheCOFINSALIQ(ref ralmefenDadosImpostos impostos, ref int idxCOFINS)
        {
            impostos.ralmefen_cofins.ralmefen_cofinsaliq.AliquotaCOFINS = COFINS_Aliquota.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_cofins.ralmefen_cofinsaliq.ValorBaseCalculo = COFINS_VlrBC.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_cofins.ralmefen_cofinsaliq.COFINS_Id = impostos.ralmefen_cofins.COFINS_Id;
            impostos.ralmefen_cofins.ralmefen_cofinsaliq.COFINS_CodigoSituacaoTributaria = ConvertValue.ToInt(COFINS_CodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            impostos.ralmefen_cofins.ralmefen_cofinsaliq.ValorCOFINS = COFINS_Vlr.ToString("0.00").Replace(",", ".");
        }

        /// <summary>
        /// Quantity form, with quantity and per-unit rate at four places.
        /// </summary>
        void preencheCOFINSQTDE(ref ralmefenDadosImpostos impostos, ref int idxCOFINS)
        {
            impostos.ralmefen_cofins.ralmefen_cofinsqtde.COFINS_CodigoSituacaoTributaria = ConvertValue.ToInt(COFINS_CodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            impostos.ralmefen_cofins.ralmefen_cofinsqtde.COFINS_Id = impostos.ralmefen_cofins.COFINS_Id;
            impostos.ralmefen_cofins.ralmefen_cofinsqtde.QuantidadeBaseCalculoProd = COFINS_QtdeVendida.ToString("0.0000").Replace(",", ".");
            impostos.ralmefen_cofins.ralmefen_cofinsqtde.ValorCOFINS = COFINS_Vlr.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_cofins.ralmefen_cofinsqtde.AliquotaCOFINSProd = COFINS_AliquotaVlr.ToString("0.0000").Replace(",", ".");
        }

        /// <summary>
        /// Non-taxed form: code and identifier only.
        /// </summary>
        void preencheCOFINSNT(ref ralmefenDadosImpostos impostos, ref int idxCOFINS)
        {
            impostos.ralmefen_cofins.ralmefen_cofinsnt.COFINS_CodigoSituacaoTributaria = ConvertValue.ToInt(COFINS_CodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            impostos.ralmefen_cofins.ralmefen_cofinsnt.COFINS_Id = impostos.ralmefen_cofins.COFINS_Id;
        }

        /// <summary>
        /// Percentage form with the per-quantity fields nulled. Unlike the PIS version, no ST group
        /// is filled for code 05.
        /// </summary>
        void preencheCOFINSOUTR(ref ralmefenDadosImpostos impostos, ref int idxCOFINS)
        {
            impostos.ralmefen_cofins.ralmefen_cofinsoutr.AliquotaCOFINS = COFINS_Aliquota.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_cofins.ralmefen_cofinsoutr.COFINS_Id = impostos.ralmefen_cofins.COFINS_Id;
            impostos.ralmefen_cofins.ralmefen_cofinsoutr.COFINS_CodigoSituacaoTributaria = ConvertValue.ToInt(COFINS_CodigoSituacaoTributaria).ToString().PadLeft(2, '0');
            impostos.ralmefen_cofins.ralmefen_cofinsoutr.ValorBaseCalculo = COFINS_VlrBC.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_cofins.ralmefen_cofinsoutr.ValorCOFINS = COFINS_Vlr.ToString("0.00").Replace(",", ".");
            impostos.ralmefen_cofins.ralmefen_cofinsoutr.QuantidadeBaseCalculoProd = null;
            impostos.ralmefen_cofins.ralmefen_cofinsoutr.AliquotaCOFINSProd = null;
        }
        #endregion

        #region ICMS
        /// <summary>
        /// Raises the ICMS counter, stores it on the ICMS group and dispatches by tpICMS. Each
        /// subtype method copies that identifier into its own subgroup.
        /// </summary>
        void preencheICMS(ref ralmefenDadosImpostos imp, ref int idxICMS)
        {
            imp.ralmefen_icms.imposto_Id = imp.imposto_Id;
            imp.ralmefen_icms.ICMS_Id = ++idxICMS;

            switch (tpICMS)
            {
                case tipo_icms.ICMS00:
                    preencheICMS00(ref imp);
                    break;
                case tipo_icms.ICMS10:
                    preencheICMS10(ref imp);
                    break;
                case tipo_icms.ICMS20:
                    preencheICMS20(ref imp);
                    break;
                case tipo_icms.ICMS30:
                    preencheICMS30(ref imp);
                    break;
                case tipo_icms.ICMS40_41_50:
                    preencheICMS40_41_50(ref imp);
                    break;
                case tipo_icms.ICMS51:
                    preencheICMS51(ref imp);
                    break;
                case tipo_icms.ICMS60:
                    preencheICMS60(ref imp);
                    break;
                case tipo_icms.ICMS70:
                    preencheICMS70(ref imp);
                    break;
                case tipo_icms.ICMS90:
                    preencheICMS90(ref imp);
                    break;
                case tipo_icms.ICMSST:
                    preencheICMSST(ref imp);
                    break;
                case tipo_icms.ICMSSN101:
                    preencheICMS101(ref imp);
                    break;
                case tipo_icms.ICMSSN102_103_300_400:
                    preencheICMS102_103_300_400(ref imp);
                    break;
                case tipo_icms.ICMSSN201:
                    preencheICMSSN201(ref imp);
                    break;
                case tipo_icms.ICMSSN202_203:
                    preencheICMSSN202_203(ref imp);
                    break;
                case tipo_icms.ICMSSN500:
                    preencheICMSSN500(ref imp);
                    break;
                case tipo_icms.ICMSSN900:
                    preencheICMSSN900(ref imp);
                    break;

                // Unexpected subtypes are filled as 40/41/50.
                default:
                    preencheICMS40_41_50(ref imp);
                    break;
            }
        }

        /// <summary>
        /// Fully taxed group. The code written comes from the enum constant, not from ICMS_SitTrib,
        /// so "100" and "200" produce the same code as "00".
        /// </summary>
        void preencheICMS00(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icms00.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms00.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.TRIBUTADA_INTEGRALMENTE_00).ToString().PadLeft(2, '0');
            imp.ralmefen_icms.ralmefen_icms00.ICMS_ModalidadeBaseCalculo = Convert.ToInt32(ICMS_ModalidadeBaseCalculo);
            imp.ralmefen_icms.ralmefen_icms00.ICMS_ValorBaseCalculo = ICMS_VlrBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms00.ICMS_AliquotaImposto = ICMS_Aliquota.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms00.ICMS_ValorICMS = ICMS_Vlr.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms00.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Adds the ST part to the fields of the fully taxed group. The MVA and ST reduction go
        /// through trataDecimal, so zero becomes null, while the ST base, rate and amount are
        /// always written.
        /// </summary>
        void preencheICMS10(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icms10.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms10.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.TRIBUTADA_COBRANCA_POR_SUBSTITUICAO_10).ToString().PadLeft(2, '0');
            imp.ralmefen_icms.ralmefen_icms10.ICMS_ModalidadeBaseCalculo = Convert.ToInt32(ICMS_ModalidadeBaseCalculo);
            imp.ralmefen_icms.ralmefen_icms10.ICMS_ValorBaseCalculo = ICMS_VlrBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms10.ICMS_AliquotaImposto = ICMS_Aliquota.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms10.ICMS_ValorICMS = ICMS_Vlr.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms10.ICMS_ModalidadeBaseCalculoSubTrib = Convert.ToInt32(ICMS_ModalidadeBaseCalculoSubTrib);
            imp.ralmefen_icms.ralmefen_icms10.ICMS_PctMargemValorAdicionado = trataDecimal(ICMS_PctMargemValorAdicionado);
            imp.ralmefen_icms.ralmefen_icms10.ICMS_PctReducaoBC_ST = trataDecimal(ICMS_PctReducaoBC_ST);
            imp.ralmefen_icms.ralmefen_icms10.ICMS_VlrBC_ST = ICMS_VlrBC_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms10.ICMS_Aliquota_ST = ICMS_Aliquota_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms10.ICMS_Vlr_ST = ICMS_Vlr_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms10.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Reduced-base group. The reduction is written even when it is 0, as "0.00".
        /// </summary>
        void preencheICMS20(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icms20.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms20.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.TRIBUTADA_COM_REDUCAO_BASE_CALCULO_20).ToString().PadLeft(2, '0');
            imp.ralmefen_icms.ralmefen_icms20.ICMS_ModalidadeBaseCalculo = Convert.ToInt32(ICMS_ModalidadeBaseCalculo);
            imp.ralmefen_icms.ralmefen_icms20.ICMS_PctReducaoBC = ICMS_PctReducaoBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms20.ICMS_ValorBaseCalculo = ICMS_VlrBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms20.ICMS_AliquotaImposto = ICMS_Aliquota.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms20.ICMS_ValorICMS = ICMS_Vlr.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms20.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// ST fields only, with no ICMS base, rate or amount of its own.
        /// </summary>
        void preencheICMS30(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icms30.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms30.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.ISENTA_OU_NAO_TRIBUTADA_COM_COBRANCA_SUB_TRIBUTARIA_30).ToString().PadLeft(2, '0');
            imp.ralmefen_icms.ralmefen_icms30.ICMS_ModalidadeBaseCalculo = Convert.ToInt32(ICMS_ModalidadeBaseCalculo);
            imp.ralmefen_icms.ralmefen_icms30.ICMS_PctMargemValorAdicionado = trataDecimal(ICMS_PctMargemValorAdicionado);
            imp.ralmefen_icms.ralmefen_icms30.ICMS_PctReducaoBC_ST = trataDecimal(ICMS_PctReducaoBC_ST);
            imp.ralmefen_icms.ralmefen_icms30.ICMS_VlrBC_ST = ICMS_VlrBC_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms30.ICMS_Aliquota_ST = ICMS_Aliquota_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms30.ICMS_Vlr_ST = ICMS_Vlr_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms30.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Fills one group for codes 40, 41 and 50, their 1xx and 2xx forms, and any unclassified
        /// code. Unlike the other groups, which write a fixed enum value, the code written here is
        /// chosen from the text of ICMS_SitTrib.
        /// </summary>
        void preencheICMS40_41_50(ref ralmefenDadosImpostos imp)
        {
            // Stays "40" unless a two- or three-character code says otherwise. This is also the value used
            // for any unknown code that fell into this group through the default branch of
            // diferenciaImpostos.
            string CST = "40";
            try
            {
                if (ICMS_SitTrib.Length >= 2)
                {
                    // Reads the second and third characters, so "141" yields "41" and "250" yields
                    // "50". A two-character code such as "41" is read whole. A null code never
                    // enters this branch, because the Length call throws and the empty catch
                    // swallows it.
                    switch (ICMS_SitTrib.Length > 2 ? ICMS_SitTrib.Substring(1, 2) : ICMS_SitTrib)
                    {
                        case "40":
                            // The number from the enum constant is written without the PadLeft(2,
                            // '0') the other groups apply.
                            CST = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.ISENTA_40).ToString();
                            break;
                        case "41":
                            CST = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.NAO_TRIBUTADA_41).ToString();
                            break;
                        case "50":
                            CST = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.SUSPENSAO_50).ToString();
                            break;
                    }
                }
            }
            catch
            {
            }

            imp.ralmefen_icms.ralmefen_icms40_41_50.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms40_41_50.ICMS_CodigosTributacaoICMS = CST;
            imp.ralmefen_icms.ralmefen_icms40_41_50.ICMS_Id = imp.ralmefen_icms.ICMS_Id;

            // Enum comparison uses the underlying numbers. A reason of 0 or 9 writes the reason
            // and ICMS_Vlr, while -1 writes null to both.
            if (ICMS_MotivoDesoneracao > (Enm_MotivoDesoneracaoICMS)(-1))
            {
                imp.ralmefen_icms.ralmefen_icms40_41_50.ICMS_MotivoDesoneracao = this.ICMS_MotivoDesoneracao;
                imp.ralmefen_icms.ralmefen_icms40_41_50.ICMS_ValorICMS = this.ICMS_Vlr.ToString("0.00").Replace(",", ".");
            }
            else
            {
                imp.ralmefen_icms.ralmefen_icms40_41_50.ICMS_MotivoDesoneracao = null;
                imp.ralmefen_icms.ralmefen_icms40_41_50.ICMS_ValorICMS = null;
            }
        }

        /// <summary>
        /// Deferral group. The reduction passes through trataDecimal, so 0 is written as null.
        /// </summary>
        void preencheICMS51(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icms51.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms51.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.DIFERIMENTO_51).ToString().PadLeft(2, '0');
            imp.ralmefen_icms.ralmefen_icms51.ICMS_ModalidadeBaseCalculo = Convert.ToInt32(ICMS_ModalidadeBaseCalculo);
            imp.ralmefen_icms.ralmefen_icms51.ICMS_PctReducaoBC = trataDecimal(ICMS_PctReducaoBC);
            imp.ralmefen_icms.ralmefen_icms51.ICMS_ValorBaseCalculo = ICMS_VlrBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms51.ICMS_AliquotaImposto = ICMS_Aliquota.ToString("0.00").Replace(",", ".");
            // Exactly 100 writes "0.00" whatever ICMS_Vlr holds. With ICMS_Vlr 12.34, a reduction
            // of 100 gives "0.00" and 99.99 gives "12.34".
            imp.ralmefen_icms.ralmefen_icms51.ICMS_ValorICMS = ICMS_PctReducaoBC == 100 ? "0.00" : ICMS_Vlr.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms51.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Only the retained ST base and amount, both always written.
        /// </summary>
        void preencheICMS60(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icms60.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms60.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.COBRADO_ANTERIORMENTE_SUB_TRIBUTARIA_60).ToString().PadLeft(2, '0');
            imp.ralmefen_icms.ralmefen_icms60.ICMS_ValorBaseCalculo_ST_Retido = ICMS_VlrBC_ST_Retido.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms60.ICMS_Valor_ST_Retido = ICMS_Vlr_ST_Retido.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms60.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Combines the reduced-base fields of ICMS20 with the ST fields of ICMS10.
        /// </summary>
        void preencheICMS70(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icms70.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms70.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.REDUCAO_BASE_CALCULO_COM_COBRANCA_SUB_TRIBUTARIA_70).ToString().PadLeft(2, '0');
            imp.ralmefen_icms.ralmefen_icms70.ICMS_ModalidadeBaseCalculo = Convert.ToInt32(ICMS_ModalidadeBaseCalculo);
            imp.ralmefen_icms.ralmefen_icms70.ICMS_PctReducaoBC = ICMS_PctReducaoBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms70.ICMS_ValorBaseCalculo = ICMS_VlrBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms70.ICMS_AliquotaImposto = ICMS_Aliquota.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms70.ICMS_ValorICMS = ICMS_Vlr.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms70.ICMS_ModalidadeBaseCalculoSubTrib = Convert.ToInt32(ICMS_ModalidadeBaseCalculoSubTrib);
            imp.ralmefen_icms.ralmefen_icms70.ICMS_PctMargemValorAdicionado = trataDecimal(ICMS_PctMargemValorAdicionado);
            imp.ralmefen_icms.ralmefen_icms70.ICMS_PctReducaoBC_ST = trataDecimal(ICMS_PctReducaoBC_ST);
            imp.ralmefen_icms.ralmefen_icms70.ICMS_VlrBC_ST = ICMS_VlrBC_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms70.ICMS_Aliquota_ST = ICMS_Aliquota_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms70.ICMS_Vlr_ST = ICMS_Vlr_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms70.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Writes every regular and ST field, then also fills the ICMSPart and ICMSST subgroups. A
        /// code 90 item therefore leaves three ICMS subgroups filled, all with the same identifier.
        /// </summary>
        void preencheICMS90(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icms90.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms90.ICMS_CodigosTributacaoICMS = ConvertValue.ToInt(EnmICMS_CodigosTributacaoICMS.OUTROS_90).ToString().PadLeft(2, '0');
            imp.ralmefen_icms.ralmefen_icms90.ICMS_ModalidadeBaseCalculo = Convert.ToInt32(ICMS_ModalidadeBaseCalculo);
            imp.ralmefen_icms.ralmefen_icms90.ICMS_ValorBaseCalculo = ICMS_VlrBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms90.ICMS_PctReducaoBC = trataDecimal(ICMS_PctReducaoBC);
            imp.ralmefen_icms.ralmefen_icms90.ICMS_AliquotaImposto = ICMS_Aliquota.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms90.ICMS_ValorICMS = ICMS_Vlr.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms90.ICMS_ModalidadeBaseCalculoSubTrib = Convert.ToInt32(ICMS_ModalidadeBaseCalculoSubTrib);
            imp.ralmefen_icms.ralmefen_icms90.ICMS_PctMargemValorAdicionado = trataDecimal(ICMS_PctMargemValorAdicionado);
            imp.ralmefen_icms.ralmefen_icms90.ICMS_PctReducaoBC_ST = trataDecimal(ICMS_PctReducaoBC_ST);
            imp.ralmefen_icms.ralmefen_icms90.ICMS_VlrBC_ST = ICMS_VlrBC_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms90.ICMS_Aliquota_ST = ICMS_Aliquota_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms90.ICMS_Vlr_ST = ICMS_Vlr_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms90.ICMS_Id = imp.ralmefen_icms.ICMS_Id;

            // Both extra subgroups read the same class fields already written above, so their
            // amounts repeat those of this group.
            preencheICMSPart(ref imp);
            preencheICMSST(ref imp);
        }

        /// <summary>
        /// Copies the regular and ST fields plus the base-determination percentage and ICMS_UF_ST,
        /// all from the same class fields the other groups use.
        /// </summary>
        void preencheICMSPart(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            int mICMS_CodigoTributacaoICMSPart = ConvertValue.ToInt(ICMS_CodigoTributacaoICMSPart);
            // Example: a code value of 3 becomes "03", while -1 becomes null.
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_CodigoTributacaoICMS = mICMS_CodigoTributacaoICMSPart >= 0 ? mICMS_CodigoTributacaoICMSPart.ToString().PadLeft(2, '0') : null;
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_ModalidadeBaseCalculo = Convert.ToInt32(ICMS_ModalidadeBaseCalculo);
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_ValorBaseCalculo = ICMS_VlrBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_PctReducaoBC = ICMS_PctReducaoBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_AliquotaImposto = ICMS_Aliquota.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_ValorICMS = ICMS_Vlr.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_ModalidadeBaseCalculoSubTrib = Convert.ToInt32(ICMS_ModalidadeBaseCalculoSubTrib);
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_PctMargemValorAdicionado = trataDecimal(ICMS_PctMargemValorAdicionado);
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_PctReducaoBC_ST = trataDecimal(ICMS_PctReducaoBC_ST);
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_VlrBC_ST = ICMS_VlrBC_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_Aliquota_ST = ICMS_Aliquota_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_Vlr_ST = ICMS_Vlr_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_PctDeterminacaoValorBC = ICMS_PctDeterminacaoValorBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_UF_ST = ICMS_UF_ST;
            imp.ralmefen_icms.ralmefen_icmspart.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// The code written is fixed as "41" whatever ICMS_SitTrib holds. The group carries the
        /// retained ST pair and the UF-specific base and amount.
        /// </summary>
        void preencheICMSST(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icmsst.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icmsst.ICMS_CodigosTributacaoICMS = "41";
            imp.ralmefen_icms.ralmefen_icmsst.ICMS_valorBC_ST_retido = ICMS_VlrBC_ST_Retido.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmsst.ICMS_valor_ST_retido = ICMS_Vlr_ST_Retido.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmsst.ICMS_valorBC_ST_UF = ICMS_VlrBC_ST_UF.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmsst.ICMS_valor_ST_UF = ICMS_Vlr_ST_UF.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmsst.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Writes ICMS_SitTrib unchanged as the operation code, for example "101", together with
        /// the credit rate and amount.
        /// </summary>
        void preencheICMS101(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icms101.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms101.CodigoSituacaoOperacaoSimplesNacional = ICMS_SitTrib;
            imp.ralmefen_icms.ralmefen_icms101.AliquotaCalculoCreditoSimplesNacional = AliquotaCalculoCreditoSimplesNacional.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms101.ICMS_ValorCreditoSimplesNacional = ICMS_SN_VlrCredito.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icms101.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Only the origin, the unchanged code and the identifier, so "102" and "400" differ only
        /// in that code.
        /// </summary>
        void preencheICMS102_103_300_400(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icms102_103_300_400.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icms102_103_300_400.CodigoSituacaoOperacaoSimplesNacional = ICMS_SitTrib;
            imp.ralmefen_icms.ralmefen_icms102_103_300_400.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// ST fields like ICMS10 plus the credit rate and amount. The 202/203 group below has the
        /// same ST fields without the credit pair.
        /// </summary>
        void preencheICMSSN201(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icmssn201.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icmssn201.CodigoSituacaoOperacaoSimplesNacional = ICMS_SitTrib;
            imp.ralmefen_icms.ralmefen_icmssn201.ICMS_ModalidadeBaseCalculoSubTrib = Convert.ToInt32(ICMS_ModalidadeBaseCalculoSubTrib);
            imp.ralmefen_icms.ralmefen_icmssn201.ICMS_PctMargemValorAdicionado = trataDecimal(ICMS_PctMargemValorAdicionado);
            imp.ralmefen_icms.ralmefen_icmssn201.ICMS_PctReducaoBC_ST = trataDecimal(ICMS_PctReducaoBC_ST);
            imp.ralmefen_icms.ralmefen_icmssn201.ICMS_VlrBC_ST = ICMS_VlrBC_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn201.ICMS_Aliquota_ST = ICMS_Aliquota_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn201.ICMS_Vlr_ST = ICMS_Vlr_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn201.AliquotaCalculoCreditoSimplesNacinal = AliquotaCalculoCreditoSimplesNacional.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn201.ValorCreditoIcmsSimplesNacional = ICMS_SN_VlrCredito.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn201.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// ST fields without any credit values, with the code copied unchanged.
        /// </summary>
        void preencheICMSSN202_203(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icmssn202_203.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icmssn202_203.CodigoSituacaoOperacaoSimplesNacional = ICMS_SitTrib;
            imp.ralmefen_icms.ralmefen_icmssn202_203.ICMS_ModalidadeBaseCalculoSubTrib = Convert.ToInt32(ICMS_ModalidadeBaseCalculoSubTrib);
            imp.ralmefen_icms.ralmefen_icmssn202_203.ICMS_PctMargemValorAdicionado = trataDecimal(ICMS_PctMargemValorAdicionado);
            imp.ralmefen_icms.ralmefen_icmssn202_203.ICMS_PctReducaoBC_ST = trataDecimal(ICMS_PctReducaoBC_ST);
            imp.ralmefen_icms.ralmefen_icmssn202_203.ICMS_VlrBC_ST = ICMS_VlrBC_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn202_203.ICMS_Aliquota_ST = ICMS_Aliquota_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn202_203.ICMS_Vlr_ST = ICMS_Vlr_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn202_203.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Retained ST base and amount, with the code copied unchanged.
        /// </summary>
        void preencheICMSSN500(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icmssn500.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icmssn500.CodigoSituacaoOperacaoSimplesNacional = ICMS_SitTrib;
            imp.ralmefen_icms.ralmefen_icmssn500.ICMS_valorBC_ST_retido = ICMS_VlrBC_ST_Retido.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn500.ICMS_valor_ST_retido = ICMS_Vlr_ST_Retido.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn500.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Writes every regular, ST and credit field. The reduction, MVA and ST reduction pass
        /// through trataDecimal.
        /// </summary>
        void preencheICMSSN900(ref ralmefenDadosImpostos imp)
        {
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_OrigemMercadoria = ICMS_OrigemMercadoria;
            imp.ralmefen_icms.ralmefen_icmssn900.CodigoSituacaoOperacaoSimplesNacional = ICMS_SitTrib;
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_ModalidadeBaseCalculo = Convert.ToInt32(ICMS_ModalidadeBaseCalculo);
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_ValorBaseCalculo = ICMS_VlrBC.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_PctReducaoBC = trataDecimal(ICMS_PctReducaoBC);
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_AliquotaImposto = ICMS_Aliquota.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_ValorICMS = ICMS_Vlr.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_ModalidadeBaseCalculoSubTrib = Convert.ToInt32(ICMS_ModalidadeBaseCalculoSubTrib);
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_PctMargemValorAdicionado = trataDecimal(ICMS_PctMargemValorAdicionado);
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_PctReducaoBC_ST = trataDecimal(ICMS_PctReducaoBC_ST);
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_VlrBC_ST = ICMS_VlrBC_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_Aliquota_ST = ICMS_Aliquota_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_Vlr_ST = ICMS_Vlr_ST.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn900.AliquotaCalculoCreditoSimplesNacinal = AliquotaCalculoCreditoSimplesNacional.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn900.ValorCreditoIcmsSimplesNacional = ICMS_SN_VlrCredito.ToString("0.00").Replace(",", ".");
            imp.ralmefen_icms.ralmefen_icmssn900.ICMS_Id = imp.ralmefen_icms.ICMS_Id;
        }

        /// <summary>
        /// Returns null for exactly 0 and otherwise two places with a dot: 4.5 gives "4.50" and -1
        /// gives "-1.00". Callers use it for optional percentages, so a zero reaches the group as
        /// null rather than "0.00".
        /// </summary>
        private string trataDecimal(decimal valor)
        {
            if (valor == 0)
            {
                return null;
            }
            else
            {
                return valor.ToString("0.00").Replace(",", ".");
            }
        }
        #endregion
        #endregion
    }
}
