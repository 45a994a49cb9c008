/*
 * Looks up PIS and COFINS reference data (credit calculation-base codes, CST codes, entry/exit
 * direction and whether a CST yields credit) and derives the rate, tax amount and base to report
 * for an incoming invoice item. Each data source is a static queryable that falls back to the
 * matching Globals.DBSOLUS table on first read, and its setter ignores null. getCampoTratado reads
 * the item's credit fields for the chosen tax, may subtract ICMS from the base, and checks the
 * item's CST with CSTGeraCredito. It then hands off to one of three private helpers that zero the
 * value depending on the CST string and rate, and it logs any exception and returns 0.
 */
using Draberix.ExtensionMethods;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFENTRADAITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADAITEM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Solus.EFD.PisCofins.BLL.Rules
{
    /// <summary>
    /// Maps a stored credit calculation-base id to its code through a static, replaceable data
    /// source.
    /// </summary>
    public class NaturezaBCCredito
    {

        static IQueryable<fis_base_calculo_credito_pis_cofins> _DataSourceBCCredito;

        /// <summary>
        /// Loaded lazily from the global table on the first read; assigning null keeps the current
        /// source, so a source, once set, can only be replaced.
        /// </summary>
        static IQueryable<fis_base_calculo_credito_pis_cofins> DataSourceBCCredito
        {
            get
            {
                if (_DataSourceBCCredito == null)
                    _DataSourceBCCredito = Globals.DBSOLUS.Tables.FIS_BASE_CALCULO_CREDITO_PIS_COFINS;
                return _DataSourceBCCredito;
            }
            set
            {
                if (value != null)
                    _DataSourceBCCredito = value;
            }
        }

        /// <summary>
        /// Retorna a o Codigo de CodNaturezaBC do credito referente do PIS/Cofins
        /// </summary>
        public static string GetCodBCCredito(string idBCCredito)
        {
            // Null or empty input returns an empty string without touching the data source.
            if (!string.IsNullOrEmpty(idBCCredito))
            {
                // Convert.ToInt32 throws FormatException on non-numeric text, and nothing here
                // catches it.
                int idConvertido = Convert.ToInt32(idBCCredito);
                string CodBC_Credito = string.Empty;

                // When no row has the id, CodBC_Credito stays empty, so callers get "" for both
                // unknown and missing ids.
                fis_base_calculo_credito_pis_cofins bc_Credito = DataSourceBCCredito.FirstOrDefault(c => c.id_base_calculo_credito_pis_cofins == idConvertido);
                if (bc_Credito != null)
                    CodBC_Credito = bc_Credito.cod_base_calculo_credito_pis_cofins;
                return CodBC_Credito;
            }
            else
                return string.Empty;
        }
    }

    /// <summary>
    /// Resolves PIS/COFINS CST rows by id and decides which credit fields of an incoming item are
    /// kept or zeroed.
    /// </summary>
    public class CST
    {
        #region [..] Data Sources Static
        static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_pis> _DataSourcePIS;
        static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_cofins> _DataSourceCOFINS;

        /// <summary>
        /// CSTs whose base and value are reported only when the rate is positive; getBaseTratada
        /// and getValorTratado consult it after the credit check.
        /// </summary>
        static List<string> lstCstTratados = new List<string>() { "49", "70", "73" };

        /// <summary>
        /// Same lazy pattern as the COFINS source: the first read takes the global table unless a
        /// caller has set another source.
        /// </summary>
        static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_pis> DataSourcePIS
        {
            get
            {
                if (_DataSourcePIS == null)
                    _DataSourcePIS = Globals.DBSOLUS.Tables.FIS_CST_PIS;
                return _DataSourcePIS;
            }
            set
            {
                if (value != null)
                    _DataSourcePIS = value;
            }
        }
        static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_cofins> DataSourceCOFINS
        {
            get
            {
                if (_DataSourceCOFINS == null)
                    _DataSourceCOFINS = Globals.DBSOLUS.Tables.FIS_CST_COFINS;
                return _DataSourceCOFINS;
            }
            set
            {
                if (value != null)
                    _DataSourceCOFINS = value;
            }
        }

        /// <summary>
        /// Lets callers swap in another query source before lookups run; a null argument leaves the
        /// current source in place.
        /// </summary>
        public static void SetDataSourcePIS(IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_pis> datasource)
        {
            DataSourcePIS = datasource;
        }

        public static void SetDataSourceCOFINS(IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_cofins> datasource)
        {
            DataSourceCOFINS = datasource;
        }
        #endregion


        /// <summary>
        /// Retorna a o tipo de Entrada e Saida
        /// </summary>
        public static CSTTipoES GetTipoES(int? idCST, CSTTipoPisCofins tipoCST)
        {
            CSTTipoES TipoES = CSTTipoES.Nenhum;
            string tipoes = string.Empty;
            // Id 5 returns Nenhum without any lookup; every other id is looked up in the table
            // chosen by tipoCST.
            if (idCST != 5)
            {
                switch (tipoCST)
                {
                    case CSTTipoPisCofins.PIS:
                        Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_pis CST_PIS = DataSourcePIS.FirstOrDefault(c => c.id_fis_cst_pis == (int)idCST);
                        if (CST_PIS != null)
                            tipoes = CST_PIS.tipoes;
                        break;
                    case CSTTipoPisCofins.COFINS:
                        Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_cofins CST_COFINS = DataSourceCOFINS.FirstOrDefault(c => c.id_fis_cst_cofins == (int)idCST);
                        if (CST_COFINS != null)
                            tipoes = CST_COFINS.tipoes;
                        break;
                }

                // "E" gives Entrada and "S" gives Saida; any other value gives Ambos, including
                // the empty string left when no row matched.
                switch (tipoes)
                {
                    case "E":
                        TipoES = CSTTipoES.Entrada;
                        break;
                    case "S":
                        TipoES = CSTTipoES.Saida;
                        break;
                    default:
                        TipoES = CSTTipoES.Ambos;
                        break;
                }
            }
            return TipoES;
        }

        /// <summary>
        /// Retorna a o Codigo de CST
        /// </summary>
        public static string GetCodCST(int? idCST, CSTTipoPisCofins tipoCST)
        {
            // Stays empty when no row matches or tipoCST is neither PIS nor COFINS.
            string CodCST = string.Empty;

            switch (tipoCST)
            {
                case CSTTipoPisCofins.PIS:
                    Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_pis CST_PIS = DataSourcePIS.FirstOrDefault(c => c.id_fis_cst_pis == (int)idCST);
                    if (CST_PIS != null)
                        CodCST = CST_PIS.cod_cst_pis;
                    break;
                case CSTTipoPisCofins.COFINS:
                    Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_cofins CST_COFINS = DataSourceCOFINS.FirstOrDefault(c => c.id_fis_cst_cofins == (int)idCST);
                    if (CST_COFINS != null)
                        CodCST = CST_COFINS.cod_cst_cofins;
                    break;
            }

            return CodCST;
        }

        /// <summary>
        /// Returns true only when the matched row's tipooperacao is "C". FirstOrDefault yields null
        /// for an unknown id, so reading tipooperacao then throws; from getCampoTratado that ends
        /// in the catch block and a result of 0.
        /// </summary>
        public static bool CSTGeraCredito(int idCST, CSTTipoPisCofins tipo)
        {
            bool geraCredito = false;
            string tipooperacao = "";
            switch (tipo)
            {
                case CSTTipoPisCofins.PIS:
                    tipooperacao = DataSourcePIS.FirstOrDefault(cst => cst.id_fis_cst_pis == idCST).tipooperacao;
                    if (tipooperacao == "C")
                    {
                        geraCredito = true;
                    }
                    return geraCredito;

                case CSTTipoPisCofins.COFINS:
                    tipooperacao = DataSourceCOFINS.FirstOrDefault(cst => cst.id_fis_cst_cofins == idCST).tipooperacao;
                    if (tipooperacao == "C")
                    {
                        geraCredito = true;
                    }
                    return geraCredito;
            }

            return false;
        }

        public static decimal? getCampoTratado(CSTTipoPisCofins tipoImposto, enmTipoCampo tipoCampo, NFENTRADAITEM item, string cst)
        {
            decimal? perc_aliquota, vlr_base, vlr_valor;
            int idCst;
            bool cstGeraCredito;

            try
            {
                // Missing credit fields count as 0, so the later "> 0" checks treat them like zero
                // rather than null.
                perc_aliquota = (tipoImposto == CSTTipoPisCofins.PIS) ? ((item.PERCPISCRED == null) ? 0 : item.PERCPISCRED.Value) : ((item.PERCCOFINSCRED == null) ? 0 : item.PERCCOFINSCRED.Value);
                vlr_base = (tipoImposto == CSTTipoPisCofins.PIS) ? ((item.BASEPISCRED == null) ? 0 : item.BASEPISCRED.Value) : ((item.BASECOFINSCRED == null) ? 0 : item.BASECOFINSCRED.Value);
                vlr_valor = (tipoImposto == CSTTipoPisCofins.PIS) ? ((item.VLRPISCRED == null) ? 0 : item.VLRPISCRED.Value) : ((item.VLRCOFINSCRED == null) ? 0 : item.VLRCOFINSCRED.Value);
                // The credit check uses the item's own CST field, while the helpers below test the
                // cst argument, so the two may differ.
                idCst = (tipoImposto == CSTTipoPisCofins.PIS) ? Draberix.Class.ConvertValue.ToInt(item.CSTPIS) : Draberix.Class.ConvertValue.ToInt(item.CSTCOFINS);
                cstGeraCredito = CSTGeraCredito(idCst, tipoImposto);

                // The ICMS value is subtracted only when the global flag is on and both base and
                // ICMS are positive, e.g. base 1000 and ICMS 180 give 820. Only the BASE branch
                // uses this reduced base.
                if (Globals.ExcluirIcmsBasePisCofins && (vlr_base > 0) && (item.VLRICMS > 0))
                {
                    vlr_base = vlr_base - item.VLRICMS;
                }

                // Any tipoCampo outside the three known values yields 0.
                switch (tipoCampo)
                {
                    case enmTipoCampo.ALIQUOTA:
                        return getAliquotaTratada(cst, cstGeraCredito, perc_aliquota, item.IDENFITENS);
                    case enmTipoCampo.VALOR:
                        return getValorTratado(cst, cstGeraCredito, perc_aliquota, vlr_valor, item.IDENFITENS);
                    case enmTipoCampo.BASE:
                        return getBaseTratada(cst, cstGeraCredito, perc_aliquota, vlr_base, item.IDENFITENS);
                    default:
                        return 0;
                }
            }
            catch (Exception ex)
            {
                // Logs the item id so the failing row can be found; the caller gets 0, not an
                // exception.
                Globals.log.Save("Exceção ao tratar o campo " + tipoCampo.ToString() + " do IDENFITENS = " + item.IDENFITENS.ToString(), ex);
                return 0;
            }
        }

        /// <summary>
        /// Chooses which field getCampoTratado returns.
        /// </summary>
        public enum enmTipoCampo
        {
            ALIQUOTA = 0,
            VALOR = 1,
            BASE = 2
        }

        #region [..] Métodos Privados

        /// <summary>
        /// Retorna a aliquota tratada de acordo com o cst
        /// </summary>
        private static decimal? getAliquotaTratada(string cst, bool cstGeraCredito, decimal? perc_aliquota, int idEnfItens)
        {
            try
            {
                // CST "99" passes the rate through whether or not the CST yields credit; any other
                // CST keeps the rate only if it yields credit, else 0.
                if (cst == "99")
                {
                    return perc_aliquota;
                }
                return (cstGeraCredito) ? perc_aliquota : 0;
            }
            catch (Exception ex)
            {
                Globals.log.Save("Exceção ao determinar o campo alíquota do IDENFITENS = " + idEnfItens.ToString(), ex);
                return 0;
            }
        }

        private static decimal? getBaseTratada(string cst, bool cstGeraCredito, decimal? perc_aliquota, decimal? vlr_base, int idEnfItens)
        {

            try
            {
                // For CST "99" the base is kept only when the rate is positive; a null rate
                // compares as false and gives 0.
                if (cst == "99")
                {
                    return ((perc_aliquota > 0)) ? vlr_base : 0;
                }

                // Outside "99", a CST that yields no credit always has its base zeroed.
                if (!cstGeraCredito)
                {
                    return 0;
                }

                // A credit-yielding CST listed in lstCstTratados keeps its base only with a
                // positive rate; others keep it as is. For example, "70" with rate 0 gives 0,
                // while "50" with rate 0 keeps the base.
                return (lstCstTratados.Exists(c => c.Equals(cst)))
                    ? ((perc_aliquota > 0)) ? vlr_base : 0
                    : vlr_base;
            }
            catch (Exception ex)
            {
                Globals.log.Save("Exceção ao determinar o campo base do imposto do IDENFITENS = " + idEnfItens.ToString(), ex);
                return 0;
            }
        }

        private static decimal? getValorTratado(string cst, bool cstGeraCredito, decimal? perc_aliquota, decimal? vlr_imposto, int idEnfItens)
        {
            try
            {
                // Same rule as the base: for CST "99" the tax value is kept only when the rate is
                // positive.
                if (cst == "99")
                {
                    return ((perc_aliquota > 0)) ? vlr_imposto : 0;
                }

                // Outside "99", a CST that yields no credit always has its value zeroed.
                if (!cstGeraCredito)
                {
                    return 0;
                }

                // For a credit-yielding CST, CSTs "49", "70" and "73" need a positive rate to keep
                // the value; every other CST keeps it unchanged.
                return (lstCstTratados.Exists(c => c.Equals(cst)))
                    ? ((perc_aliquota > 0)) ? vlr_imposto : 0
                    : vlr_imposto;
            }
            catch (Exception ex)
            {
                Globals.log.Save("Exceção ao determinar o campo valor do imposto do IDENFITENS = " + idEnfItens.ToString(), ex);
                return 0;
            }
        }
        #endregion

    }

}
