/*
 * Loads LANC_FIN financial entries and their PLANO_CONTAS and CDCENTROCUSTO allocations for the
 * period from Globals.DtInicial to Globals.DtFinal, and derives a payment-type indicator from
 * entry dates. For each type (E, F, C), one period-wide SQL query is run and its result held in a
 * public static field. Later lookups filter that set by IDREF instead of querying again.
 * GetIndicadorTipoPagamento goes through the string dispatcher to the E or F entry readers and
 * counts what they return. The grouped chart-of-accounts readers build on the TipoC/E/F caches, so
 * the matching ObtemPlanoDeContasTipo method must have filled them first.
 */
namespace Draberix.Solus.EFD.PisCofins.BLL.Rules
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
    using LANC_FIN = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.LANC_FIN;
    using PLANO_CONTAS = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.PLANO_CONTAS;
    using Draberix.Solus.Entity.Entities.DBSOLUS;
    using Draberix.Database.ExtensionMethods;
    using Draberix.Database.Library;
    using Draberix.Database;

    internal class FinanceiroBO
    {
        /// <summary>
        /// Period-wide caches of entries of type F and E. They are set only when the query returns
        /// rows, so an empty period is queried again on every lookup.
        /// </summary>
        public static IQueryable<LANC_FIN> LancamentosTipoF;
        public static IQueryable<LANC_FIN> LancamentosTipoE;
        /// <summary>
        /// Period-wide chart-of-accounts caches per type. Unlike the entry caches, each is stored
        /// on first use even if it holds no rows.
        /// </summary>
        public static IQueryable<PLANO_CONTAS> PlanoContasTipoE;
        public static IQueryable<PLANO_CONTAS> PlanoContasTipoF;
        public static IQueryable<PLANO_CONTAS> PlanoContasTipoC;

        /// <summary>
        /// Results of the DTALTER/CODPLANOCONTAS grouping over the TipoC/F/E caches. Once set, they
        /// are not rebuilt when the underlying cache changes.
        /// </summary>
        public static IQueryable<PLANO_CONTAS> PlanoContasAgrupadoTipoC;
        public static IQueryable<PLANO_CONTAS> PlanoContasAgrupadoTipoF;
        public static IQueryable<PLANO_CONTAS> PlanoContasAgrupadoTipoE;

        public static IQueryable<LANC_FIN> GetLANC_FINTipoFByRef(int idreferencia)
        {
            try
            {
                // Reuses the cached set if present, otherwise runs the period-wide query for type
                // F.
                var lancamentosF = LancamentosTipoF ?? GetLANC_FINByRef("F");
                // Only a non-empty result is kept, so the cache never stores an empty set.
                if (LancamentosTipoF == null && lancamentosF.Any())
                    LancamentosTipoF = lancamentosF;

                // Narrows the period-wide set to entries whose IDREF is the requested document id.
                return lancamentosF.FindAll(p => p.IDREF == idreferencia);
            }
            catch { return new List<LANC_FIN>().AsQueryable(); }
        }

        public static IQueryable<LANC_FIN> GetLANC_FINTipoEByRef(int idreferencia)
        {
            try
            {
                // Same caching and filtering rule as the F reader, applied to entries of type E.
                var lancamentosE = LancamentosTipoE ?? GetLANC_FINByRef("E");
                if (LancamentosTipoE == null && lancamentosE.Any())
                    LancamentosTipoE = lancamentosE;

                return lancamentosE.FindAll(p => p.IDREF == idreferencia);
            }
            catch { return new List<LANC_FIN>().AsQueryable(); }
        }

        public static IQueryable<LANC_FIN> GetLANC_FINByRef(string tipo)
        {
            try
            {
                // The type is uppercased here, and the same value is quoted into all three WHERE
                // clauses.
                tipo = tipo.ToUpper();
                // Collects entries tied to three document tables: NFENTRADA by DTENTRADA, NFFAT by
                // DTEMISSAO and VDAPDV by DTMOVTO. Each date range includes both Globals.DtInicial
                // and Globals.DtFinal. The SQL UNION drops rows that are identical across the
                // three branches.
                var SQL = " select fin.* from lanc_fin fin " +
                          " inner join nfentrada nfent on fin.idref = nfent.idenf " +
                          " where nfent.dtentrada >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                          " and nfent.dtentrada <= " + Globals.DtFinal.ToDateString().AsQuoted() +
                          " and fin.IDLANCTELAS = " + tipo.AsQuoted() +

                          " union " +

                          " select fin.* from lanc_fin fin " +
                          " inner join nffat nffat on fin.idref = nffat.idnffat " +
                          " where nffat.dtemissao >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                          " and nffat.dtemissao <= " + Globals.DtFinal.ToDateString().AsQuoted() +
                          " and fin.IDLANCTELAS = " + tipo.AsQuoted() +

                          " union " +

                          " select fin.* from lanc_fin fin " +
                          " inner join vdapdv vda on fin.idref = vda.idvdapdv " +
                          " where vda.dtmovto >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                          " and vda.dtmovto <= " + Globals.DtFinal.ToDateString().AsQuoted() +
                          " and fin.IDLANCTELAS = " + tipo.AsQuoted();

                return Globals.DBSOLUS.CreateQueryableObject<LANC_FIN>(SQL);
            }
            catch { return new List<LANC_FIN>().AsQueryable(); }
        }

        public static IQueryable<LANC_FIN> GetLANC_FINByRef(LancTelas tipo, int idreferencia)
        {
            // Converts the enum member to its name. Only members named E or F reach a reader in
            // the string overload.
            var t = Enum.GetName(typeof(LancTelas), tipo);
            return GetLANC_FINByRef(t, idreferencia);
        }

        public static IQueryable<LANC_FIN> GetLANC_FINByRef(string tipo, int idreferencia)
        {
            switch (tipo)
            {
                case "E": return GetLANC_FINTipoEByRef(idreferencia);
                case "F": return GetLANC_FINTipoFByRef(idreferencia);
                // Any type other than E or F yields null. GetIndicadorTipoPagamento then throws on
                // Count() and falls into its catch branch.
                default: return null;
            }
        }

        public static int GetIndicadorTipoPagamento(LancTelas tipo, int idreferencia)
        {
            return GetIndicadorTipoPagamento(Enum.GetName(typeof(LancTelas), tipo), idreferencia);
        }

        /// <summary>
        /// Classifies a document's entries: 0 when dates show no deferral, 1 when they do, and a
        /// fallback code when nothing is found. For example, a single entry whose DTENTRADA equals
        /// DTVENC but whose DTPGTO is later gives 1.
        /// </summary>
        public static int GetIndicadorTipoPagamento(string tipo, int idreferencia)
        {
            try
            {
                var lancamentosFin = GetLANC_FINByRef(tipo, idreferencia);

                int qtd = lancamentosFin.Count();

                // With several entries, the payment date is ignored. Any single entry with a due
                // date different from its entry date makes the result 1.
                if (qtd > 1)
                {
                    return lancamentosFin.Exists(fin => fin.DTENTRADA != fin.DTVENC) ? 1 : 0;
                }
                else if (qtd == 1)
                {
                    LANC_FIN fin = lancamentosFin.FirstOrDefault();
                    // A lone entry gives 0 only when entry, due and payment dates all match.
                    return (fin.DTENTRADA == fin.DTVENC && fin.DTENTRADA == fin.DTPGTO) ? 0 : 1;
                }
                else
                {
                    // With no entries, the code returned depends on whether Globals.DtFinal falls
                    // after a fixed cutoff date.
                    if (Globals.DtFinal > new DateTime(2012, 07, 1))
                        return 2;

                    return 9;
                }
            }
            catch
            {
                // Any failure, including the null from an unsupported type, returns the same
                // cutoff-based code as having no entries.
                if (Globals.DtFinal > new DateTime(2012, 07, 1))
                    return 2;

                return 9;
            }
        }

        public static IQueryable<PLANO_CONTAS> ObtemPlanoDeContasTipoE(int idreferencia)
        {
            try
            {
                string SQL;
                // The query runs only on the first call of the process. Later calls with other ids
                // reuse its rows.
                if (PlanoContasTipoE == null)
                {
                    // Selects L.IDLANCTELAS and L.IDREF alongside the account columns so the IDREF
                    // filter below can work. The period is bounded by NFENTRADA.DTENTRADA, and the
                    // dates are formatted by string.Format rather than ToDateString.
                    SQL = "SELECT P.IDPLANOCONTAS, P.DESCRICAO, P.NIVEL, P.CODPLANOCONTAS, P.DTALTER, P.COD_NATUREZA, P.IND_CTA, L.IDLANCTELAS, L.IDREF "
                          + "FROM NFENTRADA N INNER JOIN LANC_FIN L ON L.IDREF = N.IDENF "
                          + "\tINNER JOIN LANC_FIN_RATEIOS R ON R.IDLANCFIN = L.IDLANCFIN "
                          + "\tINNER JOIN PLANO_CONTAS P ON P.IDPLANOCONTAS = R.IDPLANOCONTAS "
                          + "WHERE L.IDLANCTELAS = 'E' AND "
                          + string.Format("N.DTENTRADA BETWEEN '{0}' and '{1}' ", Globals.DtInicial, Globals.DtFinal);

                    PlanoContasTipoE = Globals.DBSOLUS.CreateQueryableObject<PLANO_CONTAS>(SQL);
                }

                return PlanoContasTipoE.FindAll(contas => contas.IDREF == idreferencia);
            }
            catch { return new List<PLANO_CONTAS>().AsQueryable(); }
        }

        public static IQueryable<PLANO_CONTAS> ObtemPlanoDeContasTipoF(int idreferencia)
        {
            try
            {
                string SQL;
                if (PlanoContasTipoF == null)
                {
                    // Type F accounts are bounded by NFFAT.DTSAIDA, a different column from the
                    // DTEMISSAO used for type F entries in GetLANC_FINByRef.
                    SQL = "SELECT P.IDPLANOCONTAS, P.DESCRICAO, P.NIVEL, P.CODPLANOCONTAS, P.DTALTER, P.COD_NATUREZA, P.IND_CTA, L.IDLANCTELAS, L.IDREF "
                        + "FROM NFFAT N INNER JOIN LANC_FIN L ON L.IDREF = N.IDNFFAT "
                        + "INNER JOIN LANC_FIN_RATEIOS R ON R.IDLANCFIN = L.IDLANCFIN "
                        + "INNER JOIN PLANO_CONTAS P ON P.IDPLANOCONTAS = R.IDPLANOCONTAS "
                        + "WHERE L.IDLANCTELAS = 'F' AND "
                        + string.Format(" N.DTSAIDA BETWEEN '{0}' and '{1}' ", Globals.DtInicial, Globals.DtFinal);


                    PlanoContasTipoF = Globals.DBSOLUS.CreateQueryableObject<PLANO_CONTAS>(SQL);
                }

                return PlanoContasTipoF.FindAll(contas => contas.IDREF == idreferencia);
            }
            catch { return new List<PLANO_CONTAS>().AsQueryable(); }
        }

        public static IQueryable<PLANO_CONTAS> ObtemPlanoDeContasTipoC(int idreferencia)
        {
            try
            {
                string SQL;
                if (PlanoContasTipoC == null)
                {
                    // VDAPDV rows are matched by DTEMISSAO when MODELO_DOC is '59' and by DTMOVTO
                    // when it is '2D'. Both branches require entry type C.
                    SQL = "SELECT P.IDPLANOCONTAS, P.DESCRICAO, P.NIVEL, P.CODPLANOCONTAS, P.DTALTER, P.COD_NATUREZA, P.IND_CTA, IDLANCTELAS, IDREF "
                        + "FROM VDAPDV V INNER JOIN LANC_FIN L ON L.IDREF = V.IDVDAPDV "
                        + "INNER JOIN LANC_FIN_RATEIOS R ON R.IDLANCFIN = L.IDLANCFIN "
                        + "INNER JOIN PLANO_CONTAS P ON P.IDPLANOCONTAS = R.IDPLANOCONTAS "
                        + string.Format("WHERE (((V.DTEMISSAO BETWEEN '{0}' AND '{1}' AND V.MODELO_DOC = '59') OR ", Globals.DtInicial, Globals.DtFinal)
                        + string.Format("(V.DTMOVTO BETWEEN '{0}' AND '{1}' AND V.MODELO_DOC = '2D')) AND L.IDLANCTELAS = 'C') ", Globals.DtInicial, Globals.DtFinal);


                    PlanoContasTipoC = Globals.DBSOLUS.CreateQueryableObject<PLANO_CONTAS>(SQL);
                }

                return PlanoContasTipoC.FindAll(contas => contas.IDREF == idreferencia);
            }
            catch { return new List<PLANO_CONTAS>().AsQueryable(); }
        }


        /// <summary>
        /// Runs a fresh query on every call, with no caching. IDLANCTELAS and IDREF are not
        /// selected, so those properties come back unfilled from this query.
        /// </summary>
        public static IQueryable<PLANO_CONTAS> GetPLANO_CONTASByLANC_FINRef(string tipo, int idreferencia)
        {
            try
            {
                string SQL = "select " +
                             "P.IDPLANOCONTAS, P.DESCRICAO, " +
                             "P.NIVEL, " +
                             "P.CODPLANOCONTAS, P.DTALTER, P.COD_NATUREZA, P.IND_CTA " +
                             "from PLANO_CONTAS P " +
                             " inner join LANC_FIN_RATEIOS R " +
                             " on P.IDPLANOCONTAS = R.IDPLANOCONTAS " +
                             " inner join LANC_FIN L " +
                             " ON L.IDLANCFIN = R.IDLANCFIN " +
                             " where IDLANCTELAS =  " + tipo.GetValueOrDefault().AsQuoted() + " and IDREF = " + idreferencia.ToString();

                var list = Globals.DBSOLUS.CreateQueryableObject<PLANO_CONTAS>(SQL);

                return list;
            }
            catch
            {
                return new List<PLANO_CONTAS>().AsQueryable();
            }
        }

        public static IQueryable<CDCENTROCUSTO> GetCDCENTROCUSTOByLANC_FINRef(string tipo, int idreferencia)
        {
            try
            {
                // Cost centers are reached through the allocation rows, joining R.IDCUSTO to
                // C.IDCENTROCUSTO. The results are filtered by entry type and document id.
                var list = Globals.DBSOLUS.CreateQueryableObject<CDCENTROCUSTO>(" select C.* from CDCENTROCUSTO C " +
                                                          " inner join LANC_FIN_RATEIOS R " +
                                                          " on C.IDCENTROCUSTO = R.IDCUSTO " +
                                                          " inner join LANC_FIN L " +
                                                          " ON L.IDLANCFIN = R.IDLANCFIN " +
                                                          " where IDLANCTELAS = " + tipo.GetValueOrDefault().AsQuoted() + " and IDREF = " + idreferencia.ToString());

                return list;
            }
            catch
            {
                return new List<CDCENTROCUSTO>().AsQueryable();
            }
        }

        public static IQueryable<PLANO_CONTAS> ObtemPlanoDeContasAgrupadoTipoC()
        {
            try
            {
                // Collapses the cached type C rows to one per DTALTER and CODPLANOCONTAS pair. For
                // example, the same account with the same DTALTER under three references becomes
                // one row. PlanoContasTipoC is only filled by ObtemPlanoDeContasTipoC, so that
                // method must run first.
                if (PlanoContasAgrupadoTipoC == null)
                    PlanoContasAgrupadoTipoC = PlanoContasTipoC.Distinct((contas, planoContas) => contas.DTALTER == planoContas.DTALTER && contas.CODPLANOCONTAS == planoContas.CODPLANOCONTAS).AsQueryable();

                return PlanoContasAgrupadoTipoC;
            }
            catch { return new List<PLANO_CONTAS>().AsQueryable(); }
        }

        public static IQueryable<PLANO_CONTAS> ObtemPlanoDeContasAgrupadoTipoF()
        {
            try
            {
                // Same grouping over PlanoContasTipoF, which ObtemPlanoDeContasTipoF must have
                // loaded.
                if (PlanoContasAgrupadoTipoF == null)
                    PlanoContasAgrupadoTipoF = PlanoContasTipoF.Distinct((contas, planoContas) => contas.DTALTER == planoContas.DTALTER && contas.CODPLANOCONTAS == planoContas.CODPLANOCONTAS).AsQueryable();

                return PlanoContasAgrupadoTipoF;
            }
            catch { return new List<PLANO_CONTAS>().AsQueryable(); }
        }

        public static IQueryable<PLANO_CONTAS> ObtemPlanoDeContasAgrupadoTipoE()
        {
            try
            {
                // Same grouping over PlanoContasTipoE, which ObtemPlanoDeContasTipoE must have
                // loaded.
                if (PlanoContasAgrupadoTipoE == null)
                    PlanoContasAgrupadoTipoE = PlanoContasTipoE.Distinct((contas, planoContas) => contas.DTALTER == planoContas.DTALTER && contas.CODPLANOCONTAS == planoContas.CODPLANOCONTAS).AsQueryable();

                return PlanoContasAgrupadoTipoE;
            }
            catch { return new List<PLANO_CONTAS>().AsQueryable(); }
        }
    }
}
