/*
 * Finds sales, sales items, incoming and outgoing invoices, invoice items, financial entries and
 * summary maps in a period whose PIS, COFINS and related columns are missing or inconsistent. It
 * then fills those columns in the database from product, supplier, payment-form and CST tables.
 * PopulaDadosBO receives the period and a callback, and its Consultar methods (most run through
 * CarregarDados) store one query per record kind in private fields. The Popular and rateio methods
 * later enumerate those queries, write each corrected row through one shared SqlAssistant and call
 * the callback. Warnings build up in the caller's avisos string, and failed writes raise
 * ArgumentException.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Database;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.EFD.PisCofins.BLL.Rules.CrossCutting;
using Draberix.Solus.EFD.PisCofins.BLL.Rules.Services;
using Draberix.Solus.EFD.PisCofins.wsNFe;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using CDFORNECEDOR = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.CDFORNECEDOR;
using CDPRODUTOS = Draberix.Solus.Entity.Entities.DBSOLUS.CDPRODUTOS;
using fis_cst_cofins = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_cofins;
using fis_cst_pis = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.fis_cst_pis;
using LANC_FIN = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.LANC_FIN;
using NFENTRADA = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA;
using NFENTRADAITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADAITEM;
using NFFAT = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT;
using NFFATITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM;
using SqlAssistant = Draberix.Sql_Assistant.SqlAssistant;
using Draberix.Sql_Assistant;
using Draberix.Solus.EFD.PisCofins.Model.Enumeradores;
using Draberix.Solus;
using Prod = Draberix.Solus.Prod;

#endregion

namespace Draberix.Solus.EFD.PisCofins.Services
{
    /// <summary>
    /// Works in two phases over one period: the Consultar methods fill the private query fields,
    /// and the Popular and rateio methods then enumerate those fields and write corrections. Most
    /// Popular methods set their field back to null when done. The same instance therefore cannot
    /// repeat a pass without calling the matching Consultar method again, and the Count_ properties
    /// stop working for fields already consumed.
    /// </summary>
    public sealed class PopulaDadosBO
    {
		/// <summary>
		/// Ids (id_fis_cst_cofins, not the two-digit codes) of the COFINS CST rows picked in the
		/// constructor. An item whose COFINS CST id is in this list gets a COFINS rate of 0 instead
		/// of the product's rate. The sales-item query turns stored codes into these ids through
		/// its joins, which is what makes the comparison meaningful there.
		/// </summary>
		private readonly System.Collections.Generic.List<int> CSTsCofinsZero = new System.Collections.Generic.List<int>();

		/// <summary>
		/// PIS counterpart of CSTsCofinsZero: ids of the PIS CST rows picked in the constructor,
		/// used to force a PIS rate of 0 instead of copying the product's rate.
		/// </summary>
		private readonly System.Collections.Generic.List<int> CSTsPisZero = new System.Collections.Generic.List<int>();

		/// <summary>
		/// One SqlAssistant shared by every write in the class. Each use starts with Clear and sets
		/// Table before adding fields, so fields from the previous record never reach the next
		/// statement. Two writes must never be built at the same time on this object.
		/// </summary>
		private SqlAssistant asa;

		/// <summary>
		/// Period start given to the constructor, raised to the constructor's fixed minimum when
		/// earlier. The queries in this class filter on Globals.DtInicial and Globals.DtFinal.
		/// </summary>
		private System.DateTime dtInicial;

		/// <summary>
		/// Period end exactly as given to the constructor; it is not checked against the start.
		/// </summary>
		private System.DateTime dtFinal;

		/// <summary>
		/// Callback passed to the constructor. The processing methods call it with 1 after each
		/// handled record (and once per note in GetItemsFromAveraged), so a caller can tally work
		/// against CountRegistros or the Count_ properties.
		/// </summary>
		private System.Action<int> ExecutarRotinaExterna;

		/// <summary>
		/// Sales items with at least one gap, loaded by ConsultarVendasItem and consumed, then
		/// cleared, by PopularVendasItem.
		/// </summary>
		private System.Linq.IQueryable<VDAPDVITEM_BASE_CADASTRO> vdapdvitemquery;

		/// <summary>
		/// Sale headers missing the ECF model or serial number, loaded by ConsultarVendasCapa and
		/// consumed, then cleared, by PopularVendas.
		/// </summary>
		private System.Linq.IQueryable<VDAPDV> vdapdvquery;

		/// <summary>
		/// Sales whose items lack a net total, discount or surcharge, loaded by
		/// ConsultarVendasRateioDescAcres and consumed, then cleared, by RaterDescAcrescVendasItem.
		/// </summary>
		private System.Linq.IQueryable<VDAPDV> vdapdvRateioDescAcresquery;

		/// <summary>
		/// Incoming invoice headers with missing fields, loaded by ConsultarEntradaNotasCapa.
		/// PopularEntradaNotas clears it, and PopularEntradaNotasItem also reads it to find an
		/// item's note.
		/// </summary>
		private System.Linq.IQueryable<NFENTRADA> nfentradaquery;

		/// <summary>
		/// Incoming invoice items with gaps, loaded by ConsultarEntradaNotasItem and read by
		/// PopularEntradaNotasItem. PopularEntradaNotas sets this field to null as well.
		/// </summary>
		private System.Linq.IQueryable<NFENTRADAITEM> nfentradaitemquery;

		/// <summary>
		/// Outgoing invoice headers with missing key, complement, totals or dates, loaded by
		/// ConsultarSaidaNotasCapa and consumed by PopularSaidaNotas.
		/// </summary>
		private System.Linq.IQueryable<NFFAT> nffatquery;

		/// <summary>
		/// Outgoing invoice items with gaps, loaded by ConsultarSaidaNotasItem. It is read by
		/// GetItemsFromAveraged and PopularSaidaNotasItem, and cleared by the latter.
		/// </summary>
		private System.Linq.IQueryable<NFFATITEM> nffatitemquery;

		/// <summary>
		/// Financial entries tied to sales that have no cost split yet, loaded by
		/// ConsultarFinanceiroSemRateioPDV and consumed by PopularFinanceiroSemRateioPDV.
		/// </summary>
		private System.Linq.IQueryable<LANC_FIN> lanc_fin;

		/// <summary>
		/// Summary maps chosen by ConsultaMapaResumo's fallback chain. PopularMapaResumo uses it
		/// only to decide whether to run its repair statements.
		/// </summary>
		private System.Linq.IQueryable<CDMAPARESUMO> maparesumo;

		/// <summary>
		/// Returns true unconditionally.
		/// </summary>
		public bool MustExecute
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Each Count_ property runs Count on its query field again on every read. It throws
		/// ArgumentNullException once the field is null, that is, before its Consultar method has
		/// run or after its Popular method has cleared it.
		/// </summary>
		public int Count_vdapdvquery
		{
			get
			{
				return this.vdapdvquery.Count<VDAPDV>();
			}
		}

		public int Count_vdapdvitemquery
		{
			get
			{
				return this.vdapdvitemquery.Count<VDAPDVITEM_BASE_CADASTRO>();
			}
		}

		public int Count_vdapdvRateioDescAcresquery
		{
			get
			{
				return this.vdapdvRateioDescAcresquery.Count<VDAPDV>();
			}
		}

		public int Count_nfentradaquery
		{
			get
			{
				return this.nfentradaquery.Count<NFENTRADA>();
			}
		}

		public int Count_nfentradaitemquery
		{
			get
			{
				return this.nfentradaitemquery.Count<NFENTRADAITEM>();
			}
		}

		public int Count_nffatquery
		{
			get
			{
				return this.nffatquery.Count<NFFAT>();
			}
		}

		public int Count_nffatitemquery
		{
			get
			{
				return this.nffatitemquery.Count<NFFATITEM>();
			}
		}

		public int Count_lanc_fin
		{
			get
			{
				return this.lanc_fin.Count<LANC_FIN>();
			}
		}

		public int Count_maparesumo
		{
			get
			{
				return this.maparesumo.Count<CDMAPARESUMO>();
			}
		}

		/// <summary>
		/// Sum of the nine query counts, re-evaluated on each read. It needs all nine fields
		/// loaded, including vdapdvRateioDescAcresquery, which CarregarDados does not load.
		/// ConsultarVendasRateioDescAcres must therefore have run first, or this property throws.
		/// </summary>
		public int CountRegistros
		{
			get
			{
				return this.vdapdvquery.Count<VDAPDV>() + this.vdapdvitemquery.Count<VDAPDVITEM_BASE_CADASTRO>() + this.vdapdvRateioDescAcresquery.Count<VDAPDV>() + this.nfentradaquery.Count<NFENTRADA>() + this.nfentradaitemquery.Count<NFENTRADAITEM>() + this.nffatquery.Count<NFFAT>() + this.nffatitemquery.Count<NFFATITEM>() + this.lanc_fin.Count<LANC_FIN>() + this.maparesumo.Count<CDMAPARESUMO>();
			}
		}

		/// <summary>
		/// Clamps the period start, keeps the callback and caches the CST ids whose rates are
		/// forced to zero. The constructor touches the database through Globals, so Globals.db and
		/// Globals.DBSOLUS must be ready before construction.
		/// </summary>
		public PopulaDadosBO(System.DateTime dataInicial, System.DateTime dataFinal, System.Action<int> externMethod)
        {
            // The assistant wraps Globals.db, so every insert and update in this class goes to
            // that connection.
            this.asa = new SqlAssistant(Globals.db);
            this.ExecutarRotinaExterna = externMethod;
            // A start earlier than the fixed minimum is replaced by that minimum; a later start
            // and any end are kept as given.
            if (dataInicial < new System.DateTime(2012, 1, 1))
            {
                dataInicial = new System.DateTime(2012, 1, 1);
            }
            this.dtInicial = dataInicial;
            this.dtFinal = dataFinal;
            // Reads the COFINS CST rows whose codes are in the listed set and keeps only their
            // ids. A code missing from the table just leaves the list shorter.
            System.Linq.IQueryable<fis_cst_cofins> list = Globals.DBSOLUS.Tables.FIS_CST_COFINS.FindAll((fis_cst_cofins m) => m.cod_cst_cofins == "04" || m.cod_cst_cofins == "06" || m.cod_cst_cofins == "07" || m.cod_cst_cofins == "08" || m.cod_cst_cofins == "09" || m.cod_cst_cofins == "70" || m.cod_cst_cofins == "71" || m.cod_cst_cofins == "72" || m.cod_cst_cofins == "73" || m.cod_cst_cofins == "74");
            // A null result leaves the list empty, and then no COFINS CST forces a zero rate.
            if (list != null)
            {
                foreach (fis_cst_cofins cstCofins in list)
                {
                    this.CSTsCofinsZero.Add(cstCofins.id_fis_cst_cofins);
                }
            }
            // Same selection for PIS, on the PIS CST table and its own id column, so the two lists
            // are filled independently.
            System.Linq.IQueryable<fis_cst_pis> list2 = Globals.DBSOLUS.Tables.FIS_CST_PIS.FindAll((fis_cst_pis m) => m.cod_cst_pis == "04" || m.cod_cst_pis == "06" || m.cod_cst_pis == "07" || m.cod_cst_pis == "08" || m.cod_cst_pis == "09" || m.cod_cst_pis == "70" || m.cod_cst_pis == "71" || m.cod_cst_pis == "72" || m.cod_cst_pis == "73" || m.cod_cst_pis == "74");
            if (list2 != null)
            {
                foreach (fis_cst_pis cstPis in list2)
                {
                    this.CSTsPisZero.Add(cstPis.id_fis_cst_pis);
                }
            }
        }

        /// <summary>
        /// Loads eight of the nine candidate queries, maps first and output-invoice items last.
        /// ConsultarVendasRateioDescAcres is not part of this sequence and has to be called
        /// separately before RaterDescAcrescVendasItem or CountRegistros.
        /// </summary>
        public void CarregarDados()
        {
            this.ConsultaMapaResumo();
            this.ConsultarFinanceiroSemRateioPDV();
            this.ConsultarVendasCapa();
            this.ConsultarVendasItem();
            this.ConsultarEntradaNotasCapa();
            this.ConsultarEntradaNotasItem();
            this.ConsultarSaidaNotasCapa();
            this.ConsultarSaidaNotasItem();
        }

        /// <summary>
        /// Picks the summary maps to repair through a three-step fallback: maps with a missing or
        /// zero COO, then duplicated maps in the period, then fully empty maps. A later step runs
        /// only when the earlier one found nothing.
        /// </summary>
        public void ConsultaMapaResumo()
        {
            Globals.DBSOLUS.Tables.CDMAPARESUMO.FindAll((CDMAPARESUMO m) => m.DTMAPA >= Globals.DtInicial && m.DTMAPA <= Globals.DtFinal);
            // First candidate set: maps whose starting or ending COO is null or zero. This step
            // has no date condition.
            this.maparesumo = Globals.DBSOLUS.Tables.CDMAPARESUMO.FindAll((CDMAPARESUMO m) => m.COOINICIAL == null || m.COOINICIAL == 0 || m.COOFINAL == null || m.COOFINAL == 0);
            // Count runs the query; zero rows moves on to the duplicate check.
            if (this.maparesumo.Count<CDMAPARESUMO>() <= 0)
            {
                // Groups the period's maps by date, PDV and ECF number and keeps groups with more
                // than one row. Two maps for the same PDV and ECF on the same day, for example,
                // yield one grouped row. Only those three columns are selected.
                this.maparesumo = Globals.DBSOLUS.CreateQueryableObject<CDMAPARESUMO>("select dtmapa, pdv, nrecf from cdmaparesumo where dtmapa >= " + Globals.DtInicial.ToDateString().AsQuoted() + " and dtmapa <= " + Globals.DtFinal.ToDateString().AsQuoted() + " group by dtmapa, pdv, nrecf having Count(*) > 1");
            }
            if (this.maparesumo.Count<CDMAPARESUMO>() <= 0)
            {
                // Last fallback: maps whose starting and ending COOs are both null or zero and
                // whose GTTOTAL is 0.
                this.maparesumo = Globals.DBSOLUS.Tables.CDMAPARESUMO.FindAll((CDMAPARESUMO m) => (m.COOINICIAL == null || m.COOINICIAL == 0) && (m.COOFINAL == null || m.COOFINAL == 0) && m.GTTOTAL == 0m);
            }
        }

        /// <summary>
        /// Loads financial entries linked through idref to a sale dated in the period. It keeps
        /// only entries whose idlanctelas is 'C' and that have no row in lanc_fin_rateios, which
        /// the left join with the null test detects.
        /// </summary>
        public void ConsultarFinanceiroSemRateioPDV()
        {
            try
            {
				this.lanc_fin = Globals.DBSOLUS.CreateQueryableObject<LANC_FIN>(" select fin.* from vdapdv vda " + " inner join lanc_fin fin on " + " vda.idvdapdv = fin.idref " + " left outer join lanc_fin_rateios rateio on " + " fin.idlancfin = rateio.idlancfin " + " where " + " fin.idlanctelas = 'C' and rateio.idlancfin is null and " + " vda.dtmovto >= " + Globals.DtInicial.ToDateString().AsQuoted() + " and vda.dtmovto <= " + Globals.DtFinal.ToDateString().AsQuoted());
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads sale headers for the configured store with CODMOVIMENTO 100 whose ECF model or
        /// serial number is empty. The date range is whatever VDAPDVQuery already applies.
        /// </summary>
        public void ConsultarVendasCapa()
        {
            try
            {
                // Both store codes go through ToString before Equals, so the store test compares
                // their text forms.
                this.vdapdvquery = Globals.DBSOLUSQueries.VDAPDVQuery.FindAll((VDAPDV vda) => vda.CODLOJA.ToString().Equals(Globals.CodLoJa.ToString()) && vda.CODMOVIMENTO == 100);
                // Narrows the first query instead of replacing it; a sale qualifies when either
                // the model or the serial number is null or empty.
                this.vdapdvquery = this.vdapdvquery.FindAll((VDAPDV venda) => string.IsNullOrEmpty(venda.MODELOECF) || string.IsNullOrEmpty(venda.NUMSERIEECF));
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads sales items of type-1 sales with CODMOVIMENTO 100 in the period that miss any
        /// base, rate, value, product, product type, CST, revenue nature or total. The inner join
        /// on CDPRODUTOS means an item whose barcode is not registered there is never selected.
        /// </summary>
        public void ConsultarVendasItem()
        {
            try
            {
                // The left joins turn the stored CST codes into fis_cst_pis and fis_cst_cofins
                // ids, aliased back to CSTPIS and CSTCOFINS. This is what lets PopularVendasItem
                // compare them with the id lists. The revenue-nature tests apply only while the
                // raw stored CST is between 4 and 9 and the product has a nature.
                string query = " select ITEM.IDVDAPDVITEM, ITEM.IDVDAPDV, ITEM.QTDE, ITEM.PRECOVENDA, ITEM.TOTALITEM, ITEM.PERCPIS, " + " ITEM.PERCCOFINS, ITEM.PERCICMS, ITEM.CANCELADO, ITEM.DESCRICAO, ITEM.UNIDADE, ITEM.BASECOFINS, " + " ITEM.BASEPIS, ITEM.CODPROD, ITEM.CODTIPOPRODUTO, cf.id_fis_cst_cofins as CSTCOFINS, cp.id_fis_cst_pis as CSTPIS, ITEM.NAT_RECEITA_COFINS, " + " ITEM.NAT_RECEITA_PIS, ITEM.VLRCOFINS, ITEM.VLRPIS, ITEM.TOTALITEMLIQ, ITEM.CODBARRA, ITEM.EX_IPI, ITEM.BASECOFINS_SEM_ICMS, ITEM.VLRCOFINS_SEM_ICMS, ITEM.BASEPIS_SEM_ICMS, ITEM.VLRPIS_SEM_ICMS " + " from VDAPDVITEM ITEM " + " inner join VDAPDV v " + " on ITEM.IDVDAPDV = v.IDVDAPDV " + " inner join CDPRODUTOS PROD " + " on ITEM.CODBARRA = PROD.CODBARRA " + " LEFT JOIN fis_cst_pis CP on CP.cod_cst_pis = ITEM.CSTPIS " + " LEFT JOIN fis_cst_cofins CF on CF.cod_cst_cofins = ITEM.CSTCOFINS " + " where " + " v.CODMOVIMENTO = 100 AND v.TIPO = 1 AND " + " v.DTMOVTO >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                                        " and v.DTMOVTO <= " + Globals.DtFinal.ToDateString().AsQuoted() + " AND " + " ((ITEM.BASECOFINS is null AND ITEM.TOTALITEMLIQ is not null) or " + " (ITEM.BASEPIS is null AND ITEM.TOTALITEMLIQ is not null) or " + " (ITEM.CODPROD is null or ITEM.CODPROD <= 0) or " + " (ITEM.CODTIPOPRODUTO is null or ITEM.CODTIPOPRODUTO <= 0) or " + " (ITEM.PERCCOFINS is null) or " + " (ITEM.PERCPIS is null) or " + " (ITEM.CSTCOFINS is null and PROD.CODCSTCOFINS is not null) or " + " (ITEM.CSTPIS is null and PROD.CODCSTPIS is not null) or " + " (ITEM.CSTCOFINS between 4 and 9 and ITEM.NAT_RECEITA_COFINS is null and PROD.NAT_RECEITA_COFINS is not null) or " + " (ITEM.CSTPIS between 4 and 9 and ITEM.NAT_RECEITA_PIS is null and PROD.NAT_RECEITA_PIS is not null) or " + " (ITEM.VLRCOFINS is null) or " + " (ITEM.VLRPIS is null) or " + " (ITEM.TOTALITEM is null))";
                this.vdapdvitemquery = Globals.DBSOLUS.CreateQueryableObject<VDAPDVITEM_BASE_CADASTRO>(query);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the headers of type-1, CODMOVIMENTO 100 sales in the period. A header qualifies
        /// when it has at least one non-cancelled item lacking TOTALITEMLIQ, VLRDESC or VLRACRES.
        /// The DISTINCT subquery yields each sale once, however many items qualify.
        /// </summary>
        public void ConsultarVendasRateioDescAcres()
        {
            try
            {
                this.vdapdvRateioDescAcresquery = Globals.DBSOLUS.CreateQueryableObject<VDAPDV>(" select v.* from VDAPDV v where v.idvdapdv in(" + " select DISTINCT ITEM.idvdapdv from VDAPDVITEM ITEM " + " inner join VDAPDV VDA " + " on ITEM.IDVDAPDV = VDA.IDVDAPDV " + " inner join CDPRODUTOS PROD " + " on ITEM.CODBARRA = PROD.CODBARRA " + " where " + " VDA.CODMOVIMENTO = 100 and VDA.TIPO = 1 and ITEM.CANCELADO = 'N' and VDA.DTMOVTO >= " + Globals.DtInicial.ToDateString().AsQuoted() + " and VDA.DTMOVTO <= " + Globals.DtFinal.ToDateString().AsQuoted() + " AND " + " (ITEM.TOTALITEMLIQ is null or ITEM.VLRDESC is null or ITEM.VLRACRES is null))");
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads incoming invoice headers of the configured store that miss the supplier CNPJ,
        /// grouping id, ICMS document type or PIS/COFINS totals. A header also qualifies when it
        /// has an OBS text but no complementary-information link.
        /// </summary>
        public void ConsultarEntradaNotasCapa()
        {
            try
            {
                // As with sales, the store codes are compared as strings.
                this.nfentradaquery = Globals.DBSOLUSQueries.NFENTRADAQuery.FindAll((NFENTRADA nota) => nota.CODLOJA.ToString().Equals(Globals.CodLoJa.ToString()));
                this.nfentradaquery = this.nfentradaquery.FindAll((NFENTRADA nota) => string.IsNullOrEmpty(nota.CNPJFORN) || nota.id_nf_agrupamento == null || nota.id_fis_doc_icms == null || ((nota.IDINFOCOMPLEMENTAR == null || nota.IDINFOCOMPLEMENTAR == 0) && !string.IsNullOrEmpty(nota.OBS)) || nota.TOTCOFINS == null || nota.TOTPIS == null);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public void ConsultarEntradaNotasItem()
        {
            try
            {
                // Loads incoming items from notes entered in the period. An item qualifies when it
                // misses a base, rate, credit base, credit rate, credit value, product or product
                // type. It also qualifies when it lacks a credit nature, credit type, entry CST or
                // EX_IPI that its product does have. Empty strings count as missing for the code
                // columns.
                this.nfentradaitemquery = Globals.DBSOLUS.CreateQueryableObject<NFENTRADAITEM>
                    (" SELECT * FROM NFENTRADAITEM item " + " INNER JOIN NFENTRADA n " + " on item.IDENF = n.IDENF " +
                    " inner join CDPRODUTOS prod " + " on prod.CODBARRA = item.CODBARRA " + " where n.DTENTRADA >= " +
                    Globals.DtInicial.ToDateString().AsQuoted() + " and n.DTENTRADA <= " + Globals.DtFinal.ToDateString().
                    AsQuoted() + " AND " + " (item.BASECOFINS is null or " + " item.BASEPIS is null or " + " item.PERCPIS is " +
                    "null or " + " item.PERCOFINS is null or " + " ((item.COD_NAT_BC_CRED_COFINS is null or item.COD_NAT_BC_CRED" +
                    "_COFINS = '') and (prod.COD_NAT_BC_CRED_COFINS is not null and prod.COD_NAT_BC_CRED_COFINS != '')) or " +
                    " ((item.COD_NAT_BC_CRED_PIS is null or item.COD_NAT_BC_CRED_PIS = '') and (prod.COD_NAT_BC_CRED_PIS " +
                    "is not null and prod.COD_NAT_BC_CRED_PIS != '')) or " + " ((item.COD_TIPO_CREDITO_COFINS is null or item.COD_T" +
                    "IPO_CREDITO_COFINS = '') and (prod.COD_TIPO_CREDITO_COFINS is not null and prod.COD_TIPO_CREDITO_COFINS != ''))" +
                    " or " + " ((item.COD_TIPO_CREDITO_PIS is null or item.COD_TIPO_CREDITO_PIS = '') and (prod.COD_TIPO_CREDITO_PIS" +
                    " is not null and prod.COD_TIPO_CREDITO_PIS != '')) or " + " (item.CODPROD is null or item.CODPROD <= 0) or " +
                    " (item.CODTIPOPRODUTO is null or item.CODTIPOPRODUTO <= 0) or " + " (item.CSTCOFINS is null and prod.CODCSTCOFINS_ENTRADA " +
                    "is not null) or " + " (item.CSTPIS is null and prod.CODCSTPIS_ENTRADA is not null) or " + " ((item.EX_IPI is null " +
                    "or item.EX_IPI = '') and (prod.EX_IPI is not null and prod.EX_IPI != '')) or " + " item.PERCPISCRED is null or " +
                    " item.PERCCOFINSCRED is null or " + " item.BASEPISCRED is null or " + " item.BASECOFINSCRED is null or " +
                    " item.VLRPISCRED is null or " + " item.VLRCOFINSCRED is null)");
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public void ConsultarSaidaNotasCapa()
        {
            try
            {
                // Starts from the shared NFFATQuery; any period or store filter comes from that
                // query, not from this method.
                this.nffatquery = Globals.DBSOLUSQueries.NFFATQuery;
                // Because && binds tighter than ||, the first clause needs all three parts at
                // once: key null or shorter than 44 characters, the configured NFe form and status
                // 7 or 10. Any of the other clauses qualifies a note by itself: notes text without
                // a complement link, a null PIS or COFINS total, or a zero or missing entry or
                // exit date for E or S notes.
                this.nffatquery = this.nffatquery.FindAll((NFFAT nota) => (nota.CHAVEACESSO == null || nota.CHAVEACESSO.Trim().Length < 44) && Globals.par.Vendas.CodFormNfe ==
                    nota.CODFORM.ToInt() && (nota.CODSTATUSNFE.ToInt() == 7 || nota.CODSTATUSNFE.ToInt() == 10) ||
                    ((!string.IsNullOrEmpty(nota.OBSNOTA) || !string.IsNullOrEmpty(nota.INFOADIC)) && (nota.IDINFOCOMPLEMENTAR
                    == null || nota.IDINFOCOMPLEMENTAR == 0)) || nota.TOTVLRPIS == null || nota.TOTVLRCOFINS == null ||
                    ((nota.TIPOES == "E" && ((nota.DTENTRADA.HasValue && nota.DTENTRADA.Value == default(System.DateTime)
                    ) || !nota.DTENTRADA.HasValue)) || (nota.TIPOES == "S" && ((nota.DTSAIDA.HasValue && nota.DTSAIDA.
                    Value == default(System.DateTime)) || !nota.DTSAIDA.HasValue))));
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public void ConsultarSaidaNotasItem()
        {
            try
            {
                // Loads items of outgoing notes issued in the period, together with the note's
                // TIPOES. Credit nature and credit type gaps count only on E notes, and revenue
                // nature gaps only on S notes. CST, EX_IPI, product type, rates, bases, values,
                // freight and insurance gaps count on both.
                this.nffatitemquery = Globals.DBSOLUS.CreateQueryableObject<NFFATITEM>(" select item.*, n.TIPOES from NFFATITEM item " + " inner join NFFAT n " + " on item.IDNFFAT = n.IDNFFAT " + " inner join CDPRODUTOS prod " + " on item.CODBARRA = prod.CODBARRA " + " where n.DTEMISSAO >= " + Globals.DtInicial.ToDateString().AsQuoted() + " and n.DTEMISSAO <= " + Globals.DtFinal.ToDateString().AsQuoted() + " AND " + " (((item.COD_NAT_BC_CRED_COFINS is null or item.COD_NAT_BC_CRED_COFINS = '') and " + " n.TIPOES = 'E' and " + " (prod.COD_NAT_BC_CRED_COFINS is not null and prod.COD_NAT_BC_CRED_COFINS != '')) or " + " ((item.COD_NAT_BC_CRED_PIS is null or item.COD_NAT_BC_CRED_PIS = '') and" +
                    " n.TIPOES = 'E' and " + " (prod.COD_NAT_BC_CRED_PIS is not null and prod.COD_NAT_BC_CRED_PIS != '')) or " + " ((item.COD_TIPO_CREDITO_COFINS is null or item.COD_TIPO_CREDITO_COFINS = '') and " + " n.TIPOES = 'E' and " + " (prod.COD_TIPO_CREDITO_COFINS is not null and prod.COD_TIPO_CREDITO_COFINS != '')) or " + " ((item.COD_TIPO_CREDITO_PIS is null or item.COD_TIPO_CREDITO_PIS = '') and " + " n.TIPOES = 'E' and " + " (prod.COD_TIPO_CREDITO_PIS is not null and prod.COD_TIPO_CREDITO_PIS != '')) or " + " item.CODTIPOPRODUTO is null or " + " (item.CSTCOFINS is null and prod.CODCSTCOFINS is not null) " + " or " + " (item.CSTPIS is null and prod.CODCSTPIS is not null) or " + " ((item.EX_IPI is null or item.EX_IPI = '') and " + " (prod.EX_IPI is not null and prod.EX_IPI != '')) or " + " ((item.NAT_RECEITA_COFINS is null or item.NAT_RECEITA_COFINS = '') and" +
                    " n.TIPOES = 'S' and " + " (prod.NAT_RECEITA_COFINS is not null and prod.NAT_RECEITA_COFINS != '')) or " + " ((item.NAT_RECEITA_PIS is null or item.NAT_RECEITA_PIS = '') and " + " n.TIPOES = 'S' and " + " (prod.NAT_RECEITA_PIS is not null and prod.NAT_RECEITA_PIS != '')) or " + " item.PERCCOFINS is null or item.PERCPIS is null " + " or item.BASECOFINS is null or item.BASEPIS is null " + " or item.VLRCOFINS is null or item.VLRPIS is null " + " or item.VLRFRETE is null or item.VLRSEGURO is null)");
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Repairs summary maps directly in SQL when ConsultaMapaResumo found candidates, then
        /// clears the field and reports one unit. Both delete statements and both updates run
        /// against the whole CDMAPARESUMO table, not only the period.
        /// </summary>
        public void PopularMapaResumo()
        {
			// The start-COO update takes, for each map still at 0, the previous map of the same
			// PDV and ECF and sets COOINICIAL to that map's COOFINAL + 1. A previous COOFINAL of
			// 150 gives 151. If no previous map exists (null), or the previous COOFINAL is itself
			// 0 (giving 1), the value is left unchanged.
			try
			{

				// The statements run in order for a reason. Deleting duplicates first keeps a
				// single map per PDV, ECF and day for the neighbour lookups, and the start-COO
				// fill runs before the end-COO fill, which reads the next map's COOINICIAL. The
				// end update sets COOFINAL to that value − 1, so a next start of 300 gives 299;
				// null or a result below 1 keeps the old value.
				if (this.maparesumo.Count<CDMAPARESUMO>() > 0)
				{
					// Deleta mapas com COO iniciais e finais zerados.
					Globals.DBSOLUS.ExecuteNonQuery("DELETE FROM CDMAPARESUMO WHERE COOINICIAL = 0 AND COOFINAL = 0 AND GTTOTAL = 0");
					// Deleta mapas duplicados no mesmo dia.
					Globals.DBSOLUS.ExecuteNonQuery(" DELETE FROM CDMAPARESUMO " +
													" WHERE ID NOT IN " +
													" (SELECT MIN(ID) FROM CDMAPARESUMO " +
													" GROUP BY PDV, NRECF, DTMAPA " +
													" HAVING COUNT(ID) >= 1) ");
					// Atualiza COO inicial.	        
					Globals.DBSOLUS.ExecuteNonQuery(" DECLARE @COO INT " +
													" UPDATE CDMAPARESUMO " +
													" SET @COO = (SELECT (COOFINAL + 1) FROM CDMAPARESUMO CD2 " +
													" WHERE CDMAPARESUMO.PDV = CD2.PDV AND CDMAPARESUMO.NRECF = CD2.NRECF AND " +
													" CD2.DTMAPA = (SELECT TOP 1 DTMAPA FROM CDMAPARESUMO CD3 " +
													" WHERE CD3.DTMAPA < (SELECT DTMAPA FROM CDMAPARESUMO CD4 WHERE CDMAPARESUMO.ID = CD4.ID AND " +
													" CDMAPARESUMO.PDV = CD3.PDV AND CDMAPARESUMO.NRECF = CD3.NRECF) " +
													" ORDER BY CD3.DTMAPA DESC) " +
													" ), COOINICIAL = (CASE WHEN @COO IS NULL OR @COO = 1 THEN COOINICIAL ELSE @COO END) " +
													" WHERE COOINICIAL = 0");
					// Atualiza COO final.
					Globals.DBSOLUS.ExecuteNonQuery(" DECLARE @COO INT " +
													" UPDATE CDMAPARESUMO " +
													" SET @COO =" +
													" (SELECT (COOINICIAL - 1) FROM CDMAPARESUMO CD2 " +
													" WHERE CDMAPARESUMO.PDV = CD2.PDV AND CDMAPARESUMO.NRECF = CD2.NRECF AND " +
													" CD2.DTMAPA = (SELECT TOP 1 DTMAPA FROM CDMAPARESUMO CD3 " +
													" WHERE CD3.DTMAPA > (SELECT DTMAPA FROM CDMAPARESUMO CD4 WHERE CDMAPARESUMO.ID = CD4.ID AND " +
													" CDMAPARESUMO.PDV = CD3.PDV AND CDMAPARESUMO.NRECF = CD3.NRECF) " +
													" ORDER BY CD3.DTMAPA ) " +
													" ), COOFINAL = (CASE WHEN @COO IS NULL OR @COO < 1 THEN COOFINAL ELSE @COO END) " +
													" WHERE COOFINAL = 0");
				}
				// Releases the candidate query; from here on Count_maparesumo and CountRegistros
				// throw.
				this.maparesumo = null;
				this.ExecutarRotinaExterna(1);
			}
			catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates one LANC_FIN_RATEIOS row per loaded financial entry, putting the whole title
        /// value under the cost centre and chart account of the entry's payment form.
        /// </summary>
        public void PopularFinanceiroSemRateioPDV()
        {
            try
            {
                // The explicit enumerator is disposed by the using block even when an insert
                // failure throws mid-loop.
                using (var enumerator = this.lanc_fin.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        LANC_FIN fin = enumerator.Current;
                        asa.Clear();
                        // A null CODFORMA is looked up as form 0.
                        CDFORMAPGTO formaPag = Globals.DBSOLUS.Tables.CDFORMAPGTO.FirstOrDefault(p => p.CODFORMA == fin.CODFORMA.GetValueOrDefault());
                        if (formaPag == null)
                        {
                            // Entries without a registered payment form get no split row and do
                            // not call the callback.
                            continue;
                        }
                        this.asa.Table = "LANC_FIN_RATEIOS";
                        this.asa.AddField("IDLANCFIN", fin.IDLANCFIN);
                        // Math.Round with two places uses banker's rounding for decimals, so
                        // 10.005 becomes 10.00 and 10.015 becomes 10.02.
                        decimal valorRateio = System.Math.Round(fin.VLRTITULO.GetValueOrDefault(), 2);
                        // Date and time come from the database server, not the local clock; both
                        // fields take the same instant.
                        System.DateTime dateTime = Globals.db.DateTimeServer();
                        int idRateio;
                        // Cost centre and chart account are added only when positive. A form with
                        // neither produces a split row without them.
                        if (formaPag.IDCENTROCUSTO > 0)
                        {
                            this.asa.AddField("IDCUSTO", formaPag.IDCENTROCUSTO.GetValueOrDefault());
                        }
                        if (formaPag.IDPLANOCONTAS > 0)
                        {
                            this.asa.AddField("IDPLANOCONTAS", formaPag.IDPLANOCONTAS.GetValueOrDefault());
                        }
                        this.asa.AddField("VLRRATEIO", valorRateio);
                        this.asa.AddField("DTALTER", enmTypeDateField.Date, dateTime);
                        this.asa.AddField("HRALTER", enmTypeDateField.Time, dateTime);
                        // Insert returns the new key through idRateio, read from IDLANCRATEIOS. A
                        // failed insert aborts the whole loop with ArgumentException.
                        if (!this.asa.Insert(out idRateio, "IDLANCRATEIOS"))
                        {
                            throw new System.ArgumentException("- Houve uma falha ao inserir um registro na tabela " + this.asa.Table);
                        }
                        this.ExecutarRotinaExterna(1);
                    }
                }
                // Cleared only after every entry is handled; an exception leaves the field loaded.
                this.lanc_fin = null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies the ECF or SAT model and serial number into sales that lack them, looked up
        /// through PARAM_PDV by the sale's PDV. The avisos argument is not read or written here.
        /// </summary>
        public void PopularVendas(ref string avisos)
        {
            try
            {
                // An empty query skips both passes, and the field is still cleared below.
                if (this.vdapdvquery.Any<VDAPDV>())
                {
                    // The presence of any 2D sale triggers the ECF pass, and that pass walks every
                    // loaded sale, not only the 2D ones.
                    if (this.vdapdvquery.FindAll((VDAPDV x) => x.MODELO_DOC.Equals("2D")).Any<VDAPDV>())
                    {
                        System.Collections.Generic.IEnumerable<CDECFS> ecfs = Globals.DBSOLUS.Tables.CDECFS;
                        System.Collections.Generic.IEnumerable<PARAM_PDV> param_pdvs = Globals.DBSOLUS.Tables.PARAM_PDV;
                        // Each pass enumerates vdapdvquery afresh, and the callback runs once per
                        // sale per pass, so a store with both 2D and 59 sales reports every sale
                        // twice.
                        foreach (var venda in this.vdapdvquery)
                        {
                            PARAM_PDV param = null;
                            // TIPO "1" matches PARAM_PDV.PDV and TIPO "0" matches PDVNF. Any other
                            // TIPO finds no parameters, so the sale is left as is.
                            if (venda.TIPO.Equals("1"))
                            {
                                param = param_pdvs.FirstOrDefault(ipar => ipar.PDV == venda.CODPDV);
                            }
                            else if (venda.TIPO.Equals("0"))
                            {
                                param = param_pdvs.FirstOrDefault(ipar => ipar.PDVNF == venda.CODPDV);
                            }
                            if (param != null)
                            {
                                bool execUpdate = false;
                                // The ECF is found by the parameter's IDECF. A missing ECF skips
                                // the sale without an update, unlike the SAT pass, which logs.
                                CDECFS ecf = ecfs.FirstOrDefault(iecf => iecf.IDECF == param.IDECF.ToInt());
                                if (ecf != null)
                                {
                                    if (string.IsNullOrEmpty(venda.MODELOECF) && !string.IsNullOrEmpty(ecf.MODELO))
                                    {
                                        venda.MODELOECF = ecf.MODELO;
                                        execUpdate = true;
                                    }
                                    if (string.IsNullOrEmpty(venda.NUMSERIEECF) && !string.IsNullOrEmpty(ecf.NUMSERIE))
                                    {
                                        venda.NUMSERIEECF = ecf.NUMSERIE;
                                        execUpdate = true;
                                    }
                                }
                                // Only filled fields are written, so a value already in the sale
                                // is never overwritten by the ECF registry.
                                if (execUpdate)
                                {
                                    asa.Clear();
                                    this.asa.Table = "VDAPDV";
                                    if (!string.IsNullOrEmpty(venda.MODELOECF))
                                    {
                                        this.asa.AddField("MODELOECF", venda.MODELOECF);
                                    }
                                    if (!string.IsNullOrEmpty(venda.NUMSERIEECF))
                                    {
                                        this.asa.AddField("NUMSERIEECF", venda.NUMSERIEECF);
                                    }
                                    // The update targets the sale by IDVDAPDV; a failed update
                                    // aborts the method with ArgumentException.
                                    if (!this.asa.Update("where IDVDAPDV = " + venda.IDVDAPDV.ToString()))
                                    {
                                        throw new System.ArgumentException("- Houve uma falha ao atualizar o registro " + venda.IDVDAPDV.ToString() + " da tabela " + this.asa.Table);
                                    }
                                }
                            }
                            this.ExecutarRotinaExterna(1);
                        }
                    }
                    // The SAT pass follows the same rules as the ECF pass, taking model and serial
                    // from CAD_SAT through the parameter's ID_SAT. It again walks every loaded
                    // sale once any sale has model 59.
                    if (this.vdapdvquery.FindAll((VDAPDV x) => x.MODELO_DOC.Equals("59")).Any<VDAPDV>())
                    {
                        System.Collections.Generic.IEnumerable<cad_sat> sats = Globals.DBSOLUS.Tables.CAD_SAT;
                        System.Collections.Generic.IEnumerable<PARAM_PDV> param_pdvs2 = Globals.DBSOLUS.Tables.PARAM_PDV;
                        foreach (var venda in this.vdapdvquery)
                        {
                            PARAM_PDV param = null;
                            if (venda.TIPO.Equals("1"))
                            {
                                param = param_pdvs2.FirstOrDefault(ipar => ipar.PDV == venda.CODPDV);
                            }
                            else if (venda.TIPO.Equals("0"))
                            {
                                param = param_pdvs2.FirstOrDefault(ipar => ipar.PDVNF == venda.CODPDV);
                            }
                            if (param != null)
                            {
                                bool execUpdate = false;
                                // The SAT is matched on id_sat against ID_SAT converted with
                                // ToInt.
                                cad_sat sat = sats.FirstOrDefault(iecf => iecf.id_sat == param.ID_SAT.ToInt());
                                if (sat != null)
                                {
                                    if (string.IsNullOrEmpty(venda.MODELOECF) && !string.IsNullOrEmpty(sat.modelo))
                                    {
                                        venda.MODELOECF = sat.modelo;
                                        execUpdate = true;
                                    }
                                    if (string.IsNullOrEmpty(venda.NUMSERIEECF) && !string.IsNullOrEmpty(sat.num_serie))
                                    {
                                        venda.NUMSERIEECF = sat.num_serie;
                                        execUpdate = true;
                                    }
                                }
                                else
                                {
                                    // A SAT missing from the registry is logged with the sale and
                                    // SAT ids. The continue then skips both the update and the
                                    // callback for this sale.
                                    Globals.log.Save("SAT não localizado no cadastro ao popular o cupom fiscal. IDVDAPDV = " + venda.IDVDAPDV.ToString() + " ID_SAT = " + param.ID_SAT.ToString());
                                    continue;
                                }
                                if (execUpdate)
                                {
                                    asa.Clear();
                                    this.asa.Table = "VDAPDV";
                                    if (!string.IsNullOrEmpty(venda.MODELOECF))
                                    {
                                        this.asa.AddField("MODELOECF", venda.MODELOECF);
                                    }
                                    if (!string.IsNullOrEmpty(venda.NUMSERIEECF))
                                    {
                                        this.asa.AddField("NUMSERIEECF", venda.NUMSERIEECF);
                                    }
                                    if (!this.asa.Update("where IDVDAPDV = " + venda.IDVDAPDV.ToString()))
                                    {
                                        throw new System.ArgumentException("- Houve uma falha ao atualizar o registro " + venda.IDVDAPDV.ToString() + " da tabela " + this.asa.Table);
                                    }
                                }
                            }
                            this.ExecutarRotinaExterna(1);
                        }
                    }
                }
                // Cleared only after both passes succeed; an exception leaves the query loaded.
                this.vdapdvquery = null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills each gap in the loaded sales items from the product registry or from the item's
        /// own values, then writes the non-null results back. Problems the code cannot solve are
        /// added to avisos, which must not be null on entry because its Length is read at the end.
        /// </summary>
        public void PopularVendasItem(ref string avisos)
        {
            try
            {
                // Nothing is done when no item qualified; the field is still cleared below.
                if (this.vdapdvitemquery.Any<VDAPDVITEM_BASE_CADASTRO>())
                {
                    // Collects barcodes already reported as unregistered, so an unknown barcode is
                    // warned about once, not once per item.
                    System.Collections.ArrayList codBarrasNaoEncontrados = new System.Collections.ArrayList();
                    foreach (var item in this.vdapdvitemquery)
                    {
                        try
                        {
                            if (item != null)
                            {
                                bool executarOpUpdate = false;
                                // Items without a barcode are skipped without a callback.
                                if (string.IsNullOrEmpty(item.CODBARRA))
                                {
                                    continue;
                                }
                                // Looks the product up in CDPRODUTOS_BASE_CADASTRO by exact
                                // barcode. A miss goes to the unregistered-barcode warning below.
                                CDPRODUTOS_BASE_CADASTRO_PIS produto = Globals.DBSOLUSQueries.CDPRODUTOS_BASE_CADASTRO.FirstOrDefault(p => p.CODBARRA.Equals(item.CODBARRA));
                                if (produto != null)
                                {
                                    if (!string.IsNullOrEmpty(produto.CODBARRA))
                                    {
                                        // A null or non-positive CODPROD is replaced only when the
                                        // product has one; otherwise a warning is added and the
                                        // column stays unwritten.
                                        if (item.CODPROD == null || item.CODPROD <= 0)
                                        {
                                            if (produto.CODPROD != null)
                                            {
                                                item.CODPROD = produto.CODPROD;
                                                executarOpUpdate = true;
                                            }
                                            else
                                            {
                                                avisos += "Produto de código de barra = " + produto.CODBARRA + " está com o CODPROD = null no cadastro de produtos.";
                                            }
                                        }
                                        if (item.CODTIPOPRODUTO == null || item.CODTIPOPRODUTO <= 0)
                                        {
                                            if (produto.CODTIPOPRODUTO != null)
                                            {
                                                item.CODTIPOPRODUTO = produto.CODTIPOPRODUTO.Value;
                                                executarOpUpdate = true;
                                            }
                                            else
                                            {
                                                avisos += "Produto de código de barra = " + produto.CODBARRA + " está com o CODTIPOPRODUTO = null no cadastro de produtos.";
                                            }
                                        }
                                        // An empty EX_IPI is taken from the product, or set to ""
                                        // when the product has none. The "" case still marks the
                                        // item for update, although the write below adds EX_IPI
                                        // only when non-empty.
                                        if (string.IsNullOrEmpty(item.EX_IPI))
                                        {
                                            if (produto.EX_IPI != null)
                                            {
                                                item.EX_IPI = produto.EX_IPI;
                                                executarOpUpdate = true;
                                            }
                                            else
                                            {
                                                item.EX_IPI = "";
                                                executarOpUpdate = true;
                                            }
                                        }
                                        // The item's CSTs here are ids, as the query returns them,
                                        // and the product's CODCSTCOFINS and CODCSTPIS are copied
                                        // in as they stand.
                                        if (item.CSTCOFINS == null)
                                        {
                                            if (produto.CODCSTCOFINS != null)
                                            {
                                                item.CSTCOFINS = produto.CODCSTCOFINS;
                                                executarOpUpdate = true;
                                            }
                                            else
                                            {
                                                avisos += "Produto de código de barra = " + produto.CODBARRA + " está com o CODCSTCOFINS = null no cadastro de produtos.";
                                            }
                                        }
                                        if (item.CSTPIS == null)
                                        {
                                            if (produto.CODCSTPIS != null)
                                            {
                                                item.CSTPIS = produto.CODCSTPIS;
                                                executarOpUpdate = true;
                                            }
                                            else
                                            {
                                                avisos += "Produto de código de barra = " + produto.CODBARRA + " está com o CODCSTPIS = null no cadastro de produtos.";
                                            }
                                        }
                                        // Null bases take the item's TOTALITEMLIQ; an item with
                                        // neither gets a warning and no base.
                                        if (item.BASECOFINS == null)
                                        {
                                            if (item.TOTALITEMLIQ != null)
                                            {
                                                item.BASECOFINS = item.TOTALITEMLIQ;
                                                executarOpUpdate = true;
                                            }
                                            else
                                            {
                                                avisos = avisos + "Item de idVdaPdv = " + item.IDVDAPDV.ToString() + " está com o TOTALITEMLIQ = null e a BASECOFINS = null.";
                                            }
                                        }
                                        if (item.BASEPIS == null)
                                        {
                                            if (item.TOTALITEMLIQ != null)
                                            {
                                                item.BASEPIS = item.TOTALITEMLIQ;
                                                executarOpUpdate = true;
                                            }
                                            else
                                            {
                                                avisos = avisos + "Item de idVdaPdv = " + item.IDVDAPDV.ToString() + " está com o TOTALITEMLIQ = null e a BASEPIS = null.";
                                            }
                                        }
                                        // The rate comes from the item's CST when known, otherwise
                                        // from the product's. A CST id in CSTsCofinsZero gives
                                        // rate 0. Any other CST copies the product's rate, or
                                        // warns when the product has none.
                                        if (item.PERCCOFINS == null)
                                        {
                                            int? cst = null;
                                            if (item.CSTCOFINS != null)
                                            {
                                                cst = item.CSTCOFINS;
                                            }
                                            else if (produto.CODCSTCOFINS != null)
                                            {
                                                cst = produto.CODCSTCOFINS;
                                            }
                                            else
                                            {
                                                avisos += "Produto de código de barra = " + produto.CODBARRA + " está com o CODCSTCOFINS = null no cadastro de produtos.";
                                            }
                                            if (cst != null)
                                            {
                                                // FindIndex returns −1 when the id is absent, which
                                                // is the "not a zero-rate CST" branch.
                                                if (this.CSTsCofinsZero.FindIndex((int aux) => cst == aux) == -1)
                                                {
                                                    if (produto.PERCCOFINS != null)
                                                    {
                                                        item.PERCCOFINS = produto.PERCCOFINS;
                                                        executarOpUpdate = true;
                                                    }
                                                    else
                                                    {
                                                        avisos += "Produto de código de barra = " + produto.CODBARRA + " está com o PERCCOFINS = null no cadastro de produtos.";
                                                    }
                                                }
                                                else
                                                {
                                                    item.PERCCOFINS = 0m;
                                                    executarOpUpdate = true;
                                                }
                                            }
                                        }
                                        if (item.PERCPIS == null)
                                        {
                                            int? cst = null;
                                            if (item.CSTPIS != null)
                                            {
                                                cst = item.CSTPIS;
                                            }
                                            else if (produto.CODCSTPIS != null)
                                            {
                                                cst = produto.CODCSTPIS;
                                            }
                                            else
                                            {
                                                avisos += "Produto de código de barra = " + produto.CODBARRA + " está com o CODCSTPIS = null no cadastro de produtos.";
                                            }
                                            if (cst != null)
                                            {
                                                if (this.CSTsPisZero.FindIndex((int aux) => cst == aux) == -1)
                                                {
                                                    if (produto.PERCPIS != null)
                                                    {
                                                        item.PERCPIS = produto.PERCPIS;
                                                        executarOpUpdate = true;
                                                    }
                                                    else
                                                    {
                                                        avisos += "Produto de código de barra = " + produto.CODBARRA + " está com o PERCPIS = null no cadastro de produtos.";
                                                    }
                                                }
                                                else
                                                {
                                                    item.PERCPIS = 0m;
                                                    executarOpUpdate = true;
                                                }
                                            }
                                        }
                                        // COFINS value is computed only when it is missing and
                                        // both base and rate are now known, then rounded to two
                                        // places with banker's rounding. A stored value is left
                                        // untouched even when the base was just filled.
                                        if (item.VLRCOFINS == null && item.BASECOFINS != null && item.PERCCOFINS != null)
                                        {
                                            item.VLRCOFINS = new decimal?(COFINS.GetValorCOFINS(item.BASECOFINS.ToDecimal(), item.PERCCOFINS.ToDecimal()));
                                            item.VLRCOFINS = new decimal?(System.Math.Round(item.VLRCOFINS.ToDecimal(), 2));
                                            executarOpUpdate = true;
                                            // With Globals.ExcluirIcmsBasePisCofins set, the
                                            // ICMS-free base and value are derived from the item's
                                            // VLRICMS through the COFINS helpers. Otherwise they
                                            // are copies of the normal base and value.
                                            if (Globals.ExcluirIcmsBasePisCofins)
                                            {
                                                decimal percCofins = item.PERCCOFINS.ToDecimal();
                                                decimal baseCOFINS = item.BASECOFINS.ToDecimal();
                                                decimal vlrICMS = item.VLRICMS.ToDecimal();
                                                decimal valorBaseCOFINSSemIcms = COFINS.GetValorBaseCOFINSSemIcms(baseCOFINS, vlrICMS);
                                                item.BASECOFINS_SEM_ICMS = new decimal?(valorBaseCOFINSSemIcms);
                                                decimal valorCofinsSemIcms = COFINS.GetValorCOFINS(valorBaseCOFINSSemIcms, percCofins);
                                                item.VLRCOFINS_SEM_ICMS = new decimal?(System.Math.Round(valorCofinsSemIcms, 2));
                                            }
                                            else
                                            {
                                                item.BASECOFINS_SEM_ICMS = item.BASECOFINS;
                                                item.VLRCOFINS_SEM_ICMS = item.VLRCOFINS;
                                            }
                                        }
                                        // Same derivation for PIS: value only when missing and
                                        // base and rate are known, rounded to two places, with
                                        // ICMS-free variants following the same global switch.
                                        if (item.VLRPIS == null && item.BASEPIS != null && item.PERCPIS != null)
                                        {
                                            item.VLRPIS = new decimal?(PIS.GetValorPIS(item.BASEPIS.ToDecimal(), item.PERCPIS.ToDecimal()));
                                            item.VLRPIS = new decimal?(System.Math.Round(item.VLRPIS.ToDecimal(), 2));
                                            executarOpUpdate = true;
                                            if (Globals.ExcluirIcmsBasePisCofins)
                                            {
                                                decimal percPis = item.PERCPIS.ToDecimal();
                                                decimal basePIS = item.BASEPIS.ToDecimal();
                                                decimal vlrICMS = item.VLRICMS.ToDecimal();
                                                decimal valorBasePISSSemIcms = PIS.GetValorBasePISSSemIcms(basePIS, vlrICMS);
                                                item.BASEPIS_SEM_ICMS = new decimal?(valorBasePISSSemIcms);
                                                decimal valorPisSemIcms = PIS.GetValorPIS(valorBasePISSSemIcms, percPis);
                                                item.VLRPIS_SEM_ICMS = new decimal?(System.Math.Round(valorPisSemIcms, 2));
                                            }
                                            else
                                            {
                                                item.BASEPIS_SEM_ICMS = item.BASEPIS;
                                                item.VLRPIS_SEM_ICMS = item.VLRPIS;
                                            }
                                        }
                                        // A missing unit is taken from the product, or warned
                                        // about when the product has none.
                                        if (string.IsNullOrEmpty(item.UNIDADE))
                                        {
                                            if (produto.UNIDADE != null)
                                            {
                                                item.UNIDADE = produto.UNIDADE;
                                                executarOpUpdate = true;
                                            }
                                            else
                                            {
                                                avisos += "Produto de código de barra = " + produto.CODBARRA + " está com o UNIDADE = null no cadastro de produtos.";
                                            }
                                        }
                                        // A missing gross total is rebuilt as QTDE × PRECOVENDA
                                        // passed through Trunc(2), with a warning naming whichever
                                        // factor is null.
                                        if (item.TOTALITEM == null)
                                        {
                                            if (item.QTDE != null)
                                            {
                                                if (item.PRECOVENDA != null)
                                                {
                                                    item.TOTALITEM = new decimal?(((item.QTDE ?? 0m) * (item.PRECOVENDA ?? 0m)).Trunc(2));
                                                    executarOpUpdate = true;
                                                }
                                                else
                                                {
                                                    avisos = avisos + "Item de idVdaPdv = " + item.IDVDAPDV.ToString() + " está com a PRECOVENDA = null e o TOTALITEM = null.";
                                                }
                                            }
                                            else
                                            {
                                                avisos = avisos + "Item de idVdaPdv = " + item.IDVDAPDV.ToString() + " está com a QTDE = null e o TOTALITEM = null.";
                                            }
                                        }
                                        // Revenue nature is filled from the product only when the
                                        // product has a nature and a COFINS CST id. That id is
                                        // resolved in FIS_CST_COFINS_BASE_CADASTRO to reach its
                                        // code.
                                        if (item.NAT_RECEITA_COFINS == null && produto.NAT_RECEITA_COFINS != null && produto.CODCSTCOFINS != null)
                                        {
                                            var cstCofins = Globals.DBSOLUSQueries.FIS_CST_COFINS_BASE_CADASTRO
                                                .FirstOrDefault(c => c.id_fis_cst_cofins == produto.CODCSTCOFINS);

                                            if (cstCofins != null)
                                            {
                                                if (!string.IsNullOrEmpty(cstCofins.cod_cst_cofins))
                                                {
                                                    // The code is parsed as an integer. "06" gives 6,
                                                    // inside the 4–9 range, so the product's nature is
                                                    // copied. "01" gives 1, so the item gets "". The
                                                    // update writes it because the check is only for
                                                    // null, and the item then no longer matches the null
                                                    // test in ConsultarVendasItem.
                                                    if (cstCofins.cod_cst_cofins.ToInt32() > 3 && cstCofins.cod_cst_cofins.ToInt32() < 10)
                                                    {
                                                        if (!string.IsNullOrEmpty(produto.NAT_RECEITA_COFINS))
                                                        {
                                                            item.NAT_RECEITA_COFINS = produto.NAT_RECEITA_COFINS;
                                                            executarOpUpdate = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        item.NAT_RECEITA_COFINS = "";
                                                        executarOpUpdate = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                avisos += "Produto de código de barra = " + produto.CODBARRA + " está com a CODCSTCOFINS = " + produto.CODCSTCOFINS + " e este id_fis_cst_cofins não foi localizado na tabela FIS_CST_COFINS.";
                                            }
                                        }
                                        // PIS mirror of the nature rule above, using the product's
                                        // PIS CST id and FIS_CST_PIS_BASE_CADASTRO.
                                        if (item.NAT_RECEITA_PIS == null && produto.NAT_RECEITA_PIS != null && produto.CODCSTPIS != null)
                                        {
                                            var cstPis = Globals.DBSOLUSQueries.FIS_CST_PIS_BASE_CADASTRO
                                                .FirstOrDefault(c => c.id_fis_cst_pis == produto.CODCSTPIS);

                                            if (cstPis != null)
                                            {
                                                if (!string.IsNullOrEmpty(cstPis.cod_cst_pis))
                                                {
                                                    if (cstPis.cod_cst_pis.ToInt32() > 3 && cstPis.cod_cst_pis.ToInt32() < 10)
                                                    {
                                                        if (!string.IsNullOrEmpty(produto.NAT_RECEITA_PIS))
                                                        {
                                                            item.NAT_RECEITA_PIS = produto.NAT_RECEITA_PIS;
                                                            executarOpUpdate = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        item.NAT_RECEITA_PIS = "";
                                                        executarOpUpdate = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                avisos += "Produto de código de barra = " + produto.CODBARRA + " está com a CODCSTPIS = " + produto.CODCSTPIS + " e este id_fis_cst_pis não foi localizado na tabela FIS_CST_PIS.";
                                            }
                                        }
                                        // One update per changed item, carrying every column that
                                        // now holds a value, whether or not it was changed in this
                                        // pass. Product ids and product types are written only
                                        // when positive.
                                        if (executarOpUpdate)
                                        {
                                            this.asa.Clear();
                                            this.asa.Table = "VDAPDVITEM";
                                            if (item.BASECOFINS != null)
                                            {
                                                this.asa.AddField("BASECOFINS", item.BASECOFINS.ToDecimal());
                                            }
                                            if (item.BASEPIS != null)
                                            {
                                                this.asa.AddField("BASEPIS", item.BASEPIS.ToDecimal());
                                            }
                                            if (item.CODPROD != null && item.CODPROD > 0)
                                            {
                                                this.asa.AddField("CODPROD", item.CODPROD.ToInt());
                                            }
                                            if (item.CODTIPOPRODUTO != null && item.CODTIPOPRODUTO > 0)
                                            {
                                                this.asa.AddField("CODTIPOPRODUTO", item.CODTIPOPRODUTO.ToInt());
                                            }
                                            if (item.CSTCOFINS != null)
                                            {
                                                this.asa.AddField("CSTCOFINS", item.CSTCOFINS.ToInt());
                                            }
                                            if (item.CSTPIS != null)
                                            {
                                                this.asa.AddField("CSTPIS", item.CSTPIS.ToInt());
                                            }
                                            if (!string.IsNullOrEmpty(item.EX_IPI))
                                            {
                                                this.asa.AddField("EX_IPI", item.EX_IPI);
                                            }
                                            if (item.PERCCOFINS != null)
                                            {
                                                this.asa.AddField("PERCCOFINS", item.PERCCOFINS.ToDecimal());
                                            }
                                            if (item.PERCPIS != null)
                                            {
                                                this.asa.AddField("PERCPIS", item.PERCPIS.ToDecimal());
                                            }
                                            if (item.VLRCOFINS != null)
                                            {
                                                this.asa.AddField("VLRCOFINS", item.VLRCOFINS.ToDecimal());
                                            }
                                            if (item.VLRPIS != null)
                                            {
                                                this.asa.AddField("VLRPIS", item.VLRPIS.ToDecimal());
                                            }
                                            if (!string.IsNullOrEmpty(item.UNIDADE))
                                            {
                                                this.asa.AddField("UNIDADE", item.UNIDADE);
                                            }
                                            if (item.TOTALITEM != null)
                                            {
                                                this.asa.AddField("TOTALITEM", item.TOTALITEM.GetValueOrDefault());
                                            }
                                            if (item.NAT_RECEITA_COFINS != null)
                                            {
                                                this.asa.AddField("NAT_RECEITA_COFINS", item.NAT_RECEITA_COFINS);
                                            }
                                            if (item.NAT_RECEITA_PIS != null)
                                            {
                                                this.asa.AddField("NAT_RECEITA_PIS", item.NAT_RECEITA_PIS);
                                            }
                                            if (item.TOTALITEM != null)
                                            {
                                                this.asa.AddField("TOTALITEM", item.TOTALITEM.GetValueOrDefault());
                                            }
                                            if (item.BASECOFINS_SEM_ICMS != null)
                                            {
                                                this.asa.AddField("BASECOFINS_SEM_ICMS", item.BASECOFINS_SEM_ICMS.ToDecimal());
                                            }
                                            if (item.BASEPIS_SEM_ICMS != null)
                                            {
                                                this.asa.AddField("BASEPIS_SEM_ICMS", item.BASEPIS_SEM_ICMS.ToDecimal());
                                            }
                                            if (item.VLRCOFINS_SEM_ICMS != null)
                                            {
                                                this.asa.AddField("VLRCOFINS_SEM_ICMS", item.VLRCOFINS_SEM_ICMS.ToDecimal());
                                            }
                                            if (item.VLRPIS_SEM_ICMS != null)
                                            {
                                                this.asa.AddField("VLRPIS_SEM_ICMS", item.VLRPIS_SEM_ICMS.ToDecimal());
                                            }
                                            // The update targets the item by IDVDAPDVITEM. A
                                            // failure raises ArgumentException, which the per-item
                                            // catch logs together with the warnings so far.
                                            if (!this.asa.Update("where IDVDAPDVITEM = " + item.IDVDAPDVITEM.ToString()))
                                            {
                                                throw new System.ArgumentException("- Houve uma falha ao atualizar o registro " + item.IDVDAPDVITEM.ToString() + " da tabela " + this.asa.Table);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // ArrayList.IndexOf compares with Equals, so the same
                                        // barcode text is reported only once per call.
                                        if (codBarrasNaoEncontrados.IndexOf(item.CODBARRA) < 0)
                                        {
                                            codBarrasNaoEncontrados.Add(item.CODBARRA);
                                            avisos = string.Concat(new string[]
                                            {
                                                avisos,
                                                "Registro IDVDAPDVITEM = ",
                                                item.IDVDAPDVITEM.ToString(),
                                                ", CODBARRA = ",
                                                item.CODBARRA.GetValueOrDefault(),
                                                " foi registrado, porém não foi encontrado no cadastro.\r\n"
                                            });
                                        }
                                    }
                                    // The callback runs for every item that reached the product
                                    // lookup, found or not, but not for null items or empty
                                    // barcodes.
                                    this.ExecutarRotinaExterna(1);
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Logs the warnings gathered so far with the exception message before
                            // rethrowing, so a crash still leaves the earlier warnings in the log.
                            Globals.log.Save(avisos + "\nException.Message = " + ex.Message);
                            throw ex;
                        }
                    }
                    // When anything was warned, the full text goes to the log, and the caller
                    // receives a fixed message pointing to the log in place of the detail.
                    if (avisos.Length > 0)
                    {
                        Globals.log.Save(avisos);
                        avisos = "Houveram algumas falhas no processo de preparação dos dados.Consulte o log dos eventos gerados.";
                    }
                }
                // Cleared only after the loop completes without an exception.
                this.vdapdvitemquery = null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

		/// <summary>
		/// Completes incoming invoice headers from their supplier, the default ICMS document type,
		/// the complementary-information table and sums of their items. Notes whose supplier cannot
		/// be found are left untouched and do not call the callback.
		/// </summary>
		public void PopularEntradaNotas(ref string avisos)
		{
			try
			{
				if (this.nfentradaquery.Any<NFENTRADA>())
				{
					// Sets the shared NFENTRADAITEMQuery property to null before the loop; the
					// totals below read item values from NFENTRADAITEM_BASE_CADASTRO instead.
					Globals.DBSOLUSQueries.NFENTRADAITEMQuery = null;
					foreach (var nota in this.nfentradaquery)
					{
						bool executarOpUpdate = false;
						// The supplier is matched on CODFORN in the supplier base-registry query.
						CDFORNECEDOR_BASE_CADASTRO_PIS forn = Globals.DBSOLUSQueries.CDFORNECEDORES_BASE_CADASTRO
							.FirstOrDefault(f => f.CODFORN == nota.CODFORN);

						System.Collections.Generic.IEnumerable<fis_doc_icms> icms = Globals.DBSOLUS.Tables.fis_doc_icms;
						if (forn != null)
						{
							if (string.IsNullOrEmpty(nota.CNPJFORN) && !string.IsNullOrEmpty(forn.CNPJ))
							{
								nota.CNPJFORN = forn.CNPJ;
								executarOpUpdate = true;
							}
							// A null grouping id copies the supplier's, which may itself be null.
							// The update below writes it only when non-null, but the flag is set
							// either way.
							if (nota.id_nf_agrupamento == null)
							{
								nota.id_nf_agrupamento = forn.id_nf_agrupamento;
								executarOpUpdate = true;
							}
							// A missing ICMS document type comes from the supplier when non-zero,
							// otherwise from the registry row with code "55". If neither exists it
							// stays null and is not written.
							if (nota.id_fis_doc_icms == null)
							{
								executarOpUpdate = true;
								if (forn.id_fis_doc_icms != null && forn.id_fis_doc_icms != 0)
								{
									nota.id_fis_doc_icms = forn.id_fis_doc_icms;
								}
								else
								{
									fis_doc_icms docPadrao = (
										from doc in icms
										where doc.cod_doc_icms.Equals("55")
										select doc).FirstOrDefault<fis_doc_icms>();
									if (docPadrao != null)
									{
										nota.id_fis_doc_icms = new int?(docPadrao.id_fis_doc_icms);
									}
								}
							}
							// An OBS text without a complement link is turned into a
							// CDINFOCOMPLEMENTAR id, reusing an existing row with the same text or
							// inserting a new one.
							if (!string.IsNullOrEmpty(nota.OBS) && (nota.IDINFOCOMPLEMENTAR == null || nota.IDINFOCOMPLEMENTAR == 0))
							{
								executarOpUpdate = true;
								string OBS = string.Empty;
								// Cuts the text to 255 characters, then strips leading and
								// trailing CR, LF and spaces. A 300-character OBS keeps its first
								// 255 before trimming, so the stored text may end up shorter than
								// 255.
								OBS = ((nota.OBS.Length <= 255) ? nota.OBS : nota.OBS.Substring(0, 255));
								OBS = ((OBS == null) ? null : OBS.TrimStart(new char[]
								{
									'\r',
									'\n',
									' '
								}).TrimEnd(new char[]
								{
									'\r',
									'\n',
									' '
								}));
								// Apostrophes are removed rather than escaped, so the lookup and
								// the insert both use the text without them; "client's" is stored
								// as "clients".
								string OBSFormatada = OBS.Replace("'", "");
								// An exact text match reuses the existing id. Otherwise the text
								// is inserted, and a failed insert aborts with ArgumentException.
								if (Globals.db.SQL("SELECT count(*) FROM CDINFOCOMPLEMENTAR WHERE INFO = " + OBSFormatada.AsQuoted()).ToInt() > 0)
								{
									nota.IDINFOCOMPLEMENTAR = new int?(Globals.db.SQL("SELECT IDINFOCOMPLEMENTAR FROM CDINFOCOMPLEMENTAR WHERE INFO = " + OBSFormatada.AsQuoted()).ToInt());
								}
								else if (Globals.db.ToModify("INSERT INTO CDINFOCOMPLEMENTAR (INFO) SELECT " + OBSFormatada.AsQuoted() + " "))
								{
									// The new row's id is read as the table's highest
									// IDINFOCOMPLEMENTAR, or 1 when the table is empty.
									nota.IDINFOCOMPLEMENTAR = new int?(Globals.db.SQL("SELECT ISNULL((SELECT Max(IDINFOCOMPLEMENTAR) FROM CDINFOCOMPLEMENTAR),1)").ToInt());
								}
								else
								{
									throw new System.ArgumentException("- Houve uma falha ao atualizar o registro " + nota.IDENF.ToString() + " da tabela NFENTRADA\r\n");
								}
							}
							// Each missing total is the sum of that value over the note's items.
							// Nullable Sum skips null item values and yields 0 rather than null
							// when nothing is summed, so a note without items gets a total of 0
							// and is marked for update.
							if (nota.TOTCOFINS == null)
							{
								nota.TOTCOFINS = new decimal?(
									(from item in 
										 (from item in Globals.DBSOLUSQueries.NFENTRADAITEM_BASE_CADASTRO
										  where item.IDENF == nota.IDENF
										  select item).AsEnumerable<NFENTRADAITEM_BASE_CADASTRO>()
									 select item.VLRCOFINS).Sum());

								// The summed total goes through Trunc(4) before being stored.
								nota.TOTCOFINS = new decimal?(nota.TOTCOFINS.ToDecimal().Trunc(4));
								executarOpUpdate = true;
							}
							if (nota.TOTPIS == null)
							{
								nota.TOTPIS = new decimal?(
									(from item in 
										 (from item in Globals.DBSOLUSQueries.NFENTRADAITEM_BASE_CADASTRO
										  where item.IDENF == nota.IDENF
										  select item).AsEnumerable<NFENTRADAITEM_BASE_CADASTRO>()
									 select item.VLRPIS).Sum());

								nota.TOTPIS = new decimal?(nota.TOTPIS.ToDecimal().Trunc(4));
								executarOpUpdate = true;
							}
							// The credit totals TOTPISCRED and TOTCOFINSCRED are filled the same
							// way from VLRPISCRED and VLRCOFINSCRED, though
							// ConsultarEntradaNotasCapa does not select notes for these alone.
							if (nota.TOTPISCRED == null)
							{
								nota.TOTPISCRED = new decimal?(
									(from item in 
										 (from item in Globals.DBSOLUSQueries.NFENTRADAITEM_BASE_CADASTRO
										  where item.IDENF == nota.IDENF
										  select item).AsEnumerable<NFENTRADAITEM_BASE_CADASTRO>()
									 select item.VLRPISCRED).Sum());

								nota.TOTPISCRED = new decimal?(nota.TOTPISCRED.ToDecimal().Trunc(4));
								executarOpUpdate = true;
							}
							if (nota.TOTCOFINSCRED == null)
							{
								nota.TOTCOFINSCRED = new decimal?(
									(from item in 
										 (from item in Globals.DBSOLUSQueries.NFENTRADAITEM_BASE_CADASTRO
										  where item.IDENF == nota.IDENF
										  select item).AsEnumerable<NFENTRADAITEM_BASE_CADASTRO>()
									 select item.VLRCOFINSCRED).Sum());

								nota.TOTCOFINSCRED = new decimal?(nota.TOTCOFINSCRED.ToDecimal().Trunc(4));
								executarOpUpdate = true;
							}
							// One update per changed note. The ICMS document type is written only
							// when positive, and the grouping id and totals only when non-null.
							if (executarOpUpdate)
							{
								this.asa.Clear();
								this.asa.Table = "NFENTRADA";
								if (!string.IsNullOrEmpty(nota.CNPJFORN))
								{
									this.asa.AddField("CNPJFORN", nota.CNPJFORN);
								}
								if (nota.id_nf_agrupamento != null)
								{
									this.asa.AddField("ID_NF_AGRUPAMENTO", nota.id_nf_agrupamento.ToInt());
								}
								if (nota.id_fis_doc_icms.ToInt() > 0)
								{
									this.asa.AddField("ID_FIS_DOC_ICMS", nota.id_fis_doc_icms.ToInt());
								}
								// The complement link is always sent. A missing or zero link is
								// written as null explicitly, so a stored 0 becomes null whenever
								// the note is updated.
								if (nota.IDINFOCOMPLEMENTAR != null && nota.IDINFOCOMPLEMENTAR > 0)
								{
									this.asa.AddField("IDINFOCOMPLEMENTAR", nota.IDINFOCOMPLEMENTAR.ToInt());
								}
								else
								{
									this.asa.AddField("IDINFOCOMPLEMENTAR", null);
								}
								if (nota.TOTCOFINS != null)
								{
									this.asa.AddField("TOTCOFINS", nota.TOTCOFINS.ToDecimal());
								}
								if (nota.TOTPIS != null)
								{
									this.asa.AddField("TOTPIS", nota.TOTPIS.ToDecimal());
								}
								if (nota.TOTCOFINSCRED != null)
								{
									this.asa.AddField("TOTCOFINSCRED", nota.TOTCOFINSCRED.ToDecimal());
								}
								if (nota.TOTPISCRED != null)
								{
									this.asa.AddField("TOTPISCRED", nota.TOTPISCRED.ToDecimal());
								}
								if (!this.asa.Update("where IDENF = " + nota.IDENF.ToString()))
								{
									throw new System.ArgumentException("- Houve uma falha ao atualizar o registro " + nota.IDENF.ToString() + " da tabela " + this.asa.Table);
								}
							}
							// The callback runs once per note with a registered supplier, whether
							// or not anything changed.
							this.ExecutarRotinaExterna(1);
						}
					}
				}
				// Clears both incoming queries. PopularEntradaNotasItem reads nfentradaitemquery
				// and nfentradaquery, so it has to run before this method.
				this.nfentradaitemquery = null;
				this.nfentradaquery = null;
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// Completes incoming invoice items from the product's entry-side registry data, computes
        /// normal and credit bases and values, and applies the exempt-CST rewrite before writing.
        /// Items whose barcode has no product are skipped without a callback. This method does not
        /// clear its query field.
        /// </summary>
        public void PopularEntradaNotasItem(ref string avisos)
        {
            try
            {
                if (this.nfentradaitemquery.Any<NFENTRADAITEM>())
                {
                    using (var enumer = this.nfentradaitemquery.GetEnumerator())
                    {
                    while (enumer.MoveNext())
                    {
                        var item = enumer.Current;
                        {
                            bool executarOpUpdate = false;
                            // The note comes from the loaded headers when present, otherwise from
                            // the shared NFENTRADAQuery. The note decides the freight, insurance
                            // and expense flags for the credit bases.
                            NFENTRADA nota = this.nfentradaquery.FirstOrDefault(n => n.IDENF == item.IDENF);
                            if (nota == null)
                            {
                                nota = Globals.DBSOLUSQueries.NFENTRADAQuery.FirstOrDefault(n => n.IDENF == item.IDENF);
                            }
                            // The supplier comes from CDFORNECEDOR, not the base-registry query
                            // used for headers, and stays null when no note is found.
                            CDFORNECEDOR forn = nota != null ? Globals.DBSOLUS.Tables.CDFORNECEDOR.FirstOrDefault(f => f.CODFORN == nota.CODFORN) : null;
                            // The product is matched by barcode in CDPRODUTOS.
                            CDPRODUTOS prod = Globals.DBSOLUS.Tables.CDPRODUTOS.FirstOrDefault(p => p.CODBARRA.Equals(item.CODBARRA));

                            System.Collections.Generic.IEnumerable<fis_cst_cofins> cofins = Globals.DBSOLUS.Tables.FIS_CST_COFINS;
                            System.Collections.Generic.IEnumerable<fis_cst_pis> pis = Globals.DBSOLUS.Tables.FIS_CST_PIS;

                            if (prod != null)
                            {
                                // Credit nature and credit type codes default to "0" when the
                                // product has none. This way every processed item ends with a
                                // non-empty value that the update writes.
                                if (string.IsNullOrEmpty(item.COD_NAT_BC_CRED_COFINS))
                                {
                                    executarOpUpdate = true;
                                    item.COD_NAT_BC_CRED_COFINS = !string.IsNullOrEmpty(prod.COD_NAT_BC_CRED_COFINS) ? prod.COD_NAT_BC_CRED_COFINS : "0";
                                }
                                if (string.IsNullOrEmpty(item.COD_NAT_BC_CRED_PIS))
                                {
                                    executarOpUpdate = true;
                                    item.COD_NAT_BC_CRED_PIS = !string.IsNullOrEmpty(prod.COD_NAT_BC_CRED_PIS) ? prod.COD_NAT_BC_CRED_PIS : "0";
                                }
                                if (string.IsNullOrEmpty(item.COD_TIPO_CREDITO_COFINS))
                                {
                                    executarOpUpdate = true;
                                    item.COD_TIPO_CREDITO_COFINS = !string.IsNullOrEmpty(prod.COD_TIPO_CREDITO_COFINS) ? prod.COD_TIPO_CREDITO_COFINS : "0";
                                }
                                if (string.IsNullOrEmpty(item.COD_TIPO_CREDITO_PIS))
                                {
                                    executarOpUpdate = true;
                                    item.COD_TIPO_CREDITO_PIS = !string.IsNullOrEmpty(prod.COD_TIPO_CREDITO_PIS) ? prod.COD_TIPO_CREDITO_PIS : "0";
                                }
                                // Product id and product type are copied even when the product's
                                // value is null; the update then writes them only when positive.
                                if (item.CODPROD == null || item.CODPROD <= 0)
                                {
                                    item.CODPROD = prod.CODPROD;
                                    executarOpUpdate = true;
                                }
                                if (item.CODTIPOPRODUTO == null || item.CODTIPOPRODUTO <= 0)
                                {
                                    item.CODTIPOPRODUTO = prod.CODTIPOPRODUTO;
                                    executarOpUpdate = true;
                                }
                                // Missing CSTs take the product's entry-side CSTs
                                // (CODCSTCOFINS_ENTRADA and CODCSTPIS_ENTRADA), which may be null.
                                if (item.CSTCOFINS == null)
                                {
                                    item.CSTCOFINS = prod.CODCSTCOFINS_ENTRADA;
                                    executarOpUpdate = true;
                                }
                                if (item.CSTPIS == null)
                                {
                                    item.CSTPIS = prod.CODCSTPIS_ENTRADA;
                                    executarOpUpdate = true;
                                }
                                if (string.IsNullOrEmpty(item.EX_IPI) && !string.IsNullOrEmpty(prod.EX_IPI))
                                {
                                    item.EX_IPI = prod.EX_IPI;
                                    executarOpUpdate = true;
                                }
                                // Missing normal bases are the unit price times the total quantity
                                // passed through Trunc(2). A price of 12.50 and a quantity of 4,
                                // for example, give 50.00.
                                if (item.BASECOFINS == null)
                                {
                                    executarOpUpdate = true;
                                    decimal basecofins = 0;
                                    basecofins = (item.PRECOVENDA.ToDecimal() * item.QTDETOTAL.ToDecimal());
                                    item.BASECOFINS = basecofins.Trunc(2);
                                }
                                if (item.BASEPIS == null)
                                {
                                    executarOpUpdate = true;
                                    decimal basepis = 0;
                                    basepis = (item.PRECOVENDA.ToDecimal() * item.QTDETOTAL.ToDecimal());
                                    item.BASEPIS = basepis.Trunc(2);
                                }
                                // A rate is copied from the product only when the product has one;
                                // otherwise it stays null.
                                if (item.PERCPIS == null && prod.PERCPIS != null)
                                {
                                    executarOpUpdate = true;
                                    item.PERCPIS = prod.PERCPIS;
                                }
                                if (item.PERCOFINS == null && prod.PERCCOFINS != null)
                                {
                                    executarOpUpdate = true;
                                    item.PERCOFINS = prod.PERCCOFINS;
                                }
                                // Missing values are computed from the base and rate now on the
                                // item and passed through Trunc(2). This happens even if the rate
                                // is still null, so the result depends on how ToDecimal treats
                                // null.
                                if (item.VLRCOFINS == null)
                                {
                                    executarOpUpdate = true;
                                    item.VLRCOFINS = new decimal?(COFINS.GetValorCOFINS(item.BASECOFINS.ToDecimal(), item.PERCOFINS.ToDecimal()));
                                    item.VLRCOFINS = new decimal?(item.VLRCOFINS.ToDecimal().Trunc(2));
                                }
                                if (item.VLRPIS == null)
                                {
                                    executarOpUpdate = true;
                                    item.VLRPIS = new decimal?(PIS.GetValorPIS(item.BASEPIS.ToDecimal(), item.PERCPIS.ToDecimal()));
                                    item.VLRPIS = new decimal?(item.VLRPIS.ToDecimal().Trunc(2));
                                }
                                // Credit bases are built only when the note was found. Freight,
                                // insurance, accessory and financial expenses enter only when the
                                // note's matching DEST flag is true, each multiplied by the total
                                // quantity, as is the IPI.
                                if (item.BASEPISCRED == null && nota != null)
                                {
                                    executarOpUpdate = true;
                                    decimal Basepiscred = 0;
                                    Basepiscred = PIS.GetValorBasePIS(
                                        item.VLRTOTAL.ToDecimal(),
                                        item.VLRDESC.ToDecimal(),
                                        nota.DESTFRETE.ToBool() ? item.VLRFRETE.ToDecimal() * item.QTDETOTAL.ToDecimal() : 0,
                                        nota.DESTSEGUR.ToBool() ? item.VLRSEGUR.ToDecimal() * item.QTDETOTAL.ToDecimal() : 0,
                                        nota.DESTACES.ToBool() ? item.VLRDESPACES.ToDecimal() * item.QTDETOTAL.ToDecimal() : 0,
                                        nota.DESTFIN.ToBool() ? item.VLRDESPFIN.ToDecimal() * item.QTDETOTAL.ToDecimal() : 0,
                                        item.VLRIPI.ToDecimal() * item.QTDETOTAL.ToDecimal());

                                    item.BASEPISCRED = Basepiscred.Trunc(2);
                                }
                                if (item.BASECOFINSCRED == null && nota != null)
                                {
                                    executarOpUpdate = true;
                                    decimal baseCofins = 0;
                                    baseCofins = COFINS.GetValorBaseCOFINS(
                                        item.VLRTOTAL.ToDecimal(),
                                        item.VLRDESC.ToDecimal(),
                                        nota.DESTFRETE.ToBool() ? item.VLRFRETE.ToDecimal() * item.QTDETOTAL.ToDecimal() : 0,
                                        nota.DESTSEGUR.ToBool() ? item.VLRSEGUR.ToDecimal() * item.QTDETOTAL.ToDecimal() : 0,
                                        nota.DESTACES.ToBool() ? item.VLRDESPACES.ToDecimal() * item.QTDETOTAL.ToDecimal() : 0,
                                        nota.DESTFIN.ToBool() ? item.VLRDESPFIN.ToDecimal() * item.QTDETOTAL.ToDecimal() : 0,
                                        item.VLRIPI.ToDecimal() * item.QTDETOTAL.ToDecimal());

                                    item.BASECOFINSCRED = baseCofins.Trunc(2);
                                }
                                // A credit rate is filled only when the product has an entry rate.
                                // A CST in the zero list gives 0, and a null CST never matches the
                                // list, so it takes the product's rate.
                                if (item.PERCPISCRED == null && prod.PERCPIS_ENTRADA != null)
                                {
                                    executarOpUpdate = true;
                                    if (this.CSTsPisZero.FindIndex((int aux) => item.CSTPIS == aux) == -1)
                                    {
                                        item.PERCPISCRED = prod.PERCPIS_ENTRADA;
                                    }
                                    else
                                    {
                                        item.PERCPISCRED = 0;
                                    }
                                }
                                if (item.PERCCOFINSCRED == null && prod.PERCCOFINS_ENTRADA != null)
                                {
                                    executarOpUpdate = true;
                                    if (this.CSTsCofinsZero.FindIndex((int aux) => item.CSTCOFINS == aux) == -1)
                                    {
                                        item.PERCCOFINSCRED = prod.PERCCOFINS_ENTRADA;
                                    }
                                    else
                                    {
                                        item.PERCCOFINSCRED = 0;
                                    }
                                }
                                // Credit values are computed even when the credit base was skipped
                                // for lack of a note, using whatever base and rate are on the
                                // item, and passed through Trunc(2).
                                if (item.VLRPISCRED == null)
                                {
                                    executarOpUpdate = true;
                                    item.VLRPISCRED = new decimal?(PIS.GetValorPIS(item.BASEPISCRED.ToDecimal(), item.PERCPISCRED.ToDecimal()));
                                    item.VLRPISCRED = new decimal?(item.VLRPISCRED.ToDecimal().Trunc(2));
                                }
                                if (item.VLRCOFINSCRED == null)
                                {
                                    executarOpUpdate = true;
                                    item.VLRCOFINSCRED = new decimal?(COFINS.GetValorCOFINS(item.BASECOFINSCRED.ToDecimal(), item.PERCCOFINSCRED.ToDecimal()));
                                    item.VLRCOFINSCRED = new decimal?(item.VLRCOFINSCRED.ToDecimal().Trunc(2));
                                }
                                // A missing entry CFOP comes from the product's CODCFOP_ENTRADA;
                                // it feeds the credit check just below.
                                if (item.CFOP_ENTRADA == null)
                                {
                                    executarOpUpdate = true;
                                    item.CFOP_ENTRADA = prod.CODCFOP_ENTRADA;
                                }
                                // The rewrite and the write happen only when some field was filled
                                // in this pass.
                                if (executarOpUpdate)
                                {
                                    bool destClienteIsento = false;
                                    // An item is treated as generating credit only when its entry
                                    // CFOP is set and CFOP.GetTipoReceita classifies it as
                                    // GeraCredito.
                                    bool recolheCofins = item.CFOP_ENTRADA != null && CFOP.GetTipoReceita(item.CFOP_ENTRADA.ToString()) == CFOPReceita.GeraCredito;
                                    // isentoCofins tests the PIS CST and isentoPis tests the
                                    // COFINS CST, each for the 11–17 range; the blocks below act
                                    // on the CST they tested.
                                    bool isentoCofins = item.CSTPIS.ToInt() >= 11 && item.CSTPIS.ToInt() <= 17;
                                    bool isentoPis = item.CSTCOFINS.ToInt() >= 11 && item.CSTCOFINS.ToInt() <= 17;
                                    // A PIS CST from 11 to 17 is rewritten to 26 with zero PIS
                                    // credit rate and value when the CFOP does not generate
                                    // credit, or when it does and the supplier's TIPOJURFIS is
                                    // "F". A CST of 15 with a non-credit CFOP, for instance,
                                    // becomes 26 with both credit fields 0.
                                    if (isentoCofins)
                                    {
                                        if (!destClienteIsento)
                                        {
                                            destClienteIsento = !recolheCofins;
                                        }

                                        // This second test is reached only when the CFOP generates
                                        // credit, so it marks the item only for suppliers whose
                                        // TIPOJURFIS is "F".
                                        if (!destClienteIsento && recolheCofins)
                                        {
                                            destClienteIsento = forn != null && forn.TIPOJURFIS == "F";
                                        }
                                        if (destClienteIsento)
                                        {
                                            item.CSTPIS = 26;
                                            item.PERCPISCRED = 0;
                                            item.VLRPISCRED = 0;
                                        }
                                    }
                                    // Same test and rewrite for the COFINS CST. The flag may carry
                                    // over from the PIS block, but it depends only on the CFOP and
                                    // the supplier, so both blocks reach the same answer.
                                    if (isentoPis)
                                    {
                                        if (!destClienteIsento)
                                        {
                                            destClienteIsento = !recolheCofins;
                                        }
                                        if (!destClienteIsento && recolheCofins)
                                        {
                                            destClienteIsento = forn != null && forn.TIPOJURFIS == "F";
                                        }
                                        if (destClienteIsento)
                                        {
                                            item.CSTCOFINS = 26;
                                            item.PERCCOFINSCRED = 0;
                                            item.VLRCOFINSCRED = 0;
                                        }
                                    }

                                    // The update carries every filled column of the item. Empty
                                    // code strings, null numbers and non-positive product ids or
                                    // types are left out.
                                    this.asa.Clear();

                                    this.asa.Table = "NFENTRADAITEM";

                                    if (!string.IsNullOrEmpty(item.COD_NAT_BC_CRED_COFINS))
                                    {
                                        this.asa.AddField("COD_NAT_BC_CRED_COFINS", item.COD_NAT_BC_CRED_COFINS);
                                    }

                                    if (!string.IsNullOrEmpty(item.COD_NAT_BC_CRED_PIS))
                                    {
                                        this.asa.AddField("COD_NAT_BC_CRED_PIS", item.COD_NAT_BC_CRED_PIS);
                                    }

                                    if (!string.IsNullOrEmpty(item.COD_TIPO_CREDITO_COFINS))
                                    {
                                        this.asa.AddField("COD_TIPO_CREDITO_COFINS", item.COD_TIPO_CREDITO_COFINS);
                                    }

                                    if (!string.IsNullOrEmpty(item.COD_TIPO_CREDITO_PIS))
                                    {
                                        this.asa.AddField("COD_TIPO_CREDITO_PIS", item.COD_TIPO_CREDITO_PIS);
                                    }

                                    if (item.CODPROD != null && item.CODPROD > 0)
                                    {
                                        this.asa.AddField("CODPROD", item.CODPROD.ToInt());
                                    }

                                    if (item.CODTIPOPRODUTO != null && item.CODTIPOPRODUTO > 0)
                                    {
                                        this.asa.AddField("CODTIPOPRODUTO", item.CODTIPOPRODUTO.ToInt());
                                    }

                                    if (item.CSTCOFINS != null)
                                    {
                                        this.asa.AddField("CSTCOFINS", item.CSTCOFINS.ToInt());
                                    }

                                    if (item.CSTPIS != null)
                                    {
                                        this.asa.AddField("CSTPIS", item.CSTPIS.ToInt());
                                    }

                                    if (!string.IsNullOrEmpty(item.EX_IPI))
                                    {
                                        this.asa.AddField("EX_IPI", item.EX_IPI);
                                    }

                                    if (item.PERCOFINS != null)
                                    {
                                        this.asa.AddField("PERCOFINS", item.PERCOFINS.ToDecimal());
                                    }

                                    if (item.PERCPIS != null)
                                    {
                                        this.asa.AddField("PERCPIS", item.PERCPIS.ToDecimal());
                                    }

                                    if (item.BASECOFINS != null)
                                    {
                                        this.asa.AddField("BASECOFINS", item.BASECOFINS.ToDecimal());
                                    }

                                    if (item.BASEPIS != null)
                                    {
                                        this.asa.AddField("BASEPIS", item.BASEPIS.ToDecimal());
                                    }

                                    if (item.VLRPIS != null)
                                    {
                                        this.asa.AddField("VLRPIS", item.VLRPIS.ToDecimal());
                                    }

                                    if (item.VLRCOFINS != null)
                                    {
                                        this.asa.AddField("VLRCOFINS", item.VLRCOFINS.ToDecimal());
                                    }

                                    if (item.BASEPISCRED != null)
                                    {
                                        this.asa.AddField("BASEPISCRED", item.BASEPISCRED.ToDecimal());
                                    }

                                    if (item.BASECOFINSCRED != null)
                                    {
                                        this.asa.AddField("BASECOFINSCRED", item.BASECOFINSCRED.ToDecimal());
                                    }

                                    if (item.VLRPISCRED != null)
                                    {
                                        this.asa.AddField("VLRPISCRED", item.VLRPISCRED.ToDecimal());
                                    }

                                    if (item.VLRCOFINSCRED != null)
                                    {
                                        this.asa.AddField("VLRCOFINSCRED", item.VLRCOFINSCRED.ToDecimal());
                                    }

                                    if (item.PERCCOFINSCRED != null)
                                    {
                                        this.asa.AddField("PERCCOFINSCRED", item.PERCCOFINSCRED.ToDecimal());
                                    }

                                    if (item.PERCPISCRED != null)
                                    {
                                        this.asa.AddField("PERCPISCRED", item.PERCPISCRED.ToDecimal());
                                    }

                                    // The update targets the item by IDENFITENS; a failure aborts
                                    // the method with ArgumentException.
                                    if (!this.asa.Update("where IDENFITENS = " + item.IDENFITENS.ToString()))
                                    {
                                        throw new System.ArgumentException("- Houve uma falha ao atualizar o registro " + item.IDENFITENS.ToString() + " da tabela " + this.asa.Table);
                                    }
                                }
                                // The callback runs for every item whose product was found,
                                // changed or not.
                                this.ExecutarRotinaExterna(1);
                            }
                        }
                    }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Completes outgoing invoice headers: access keys from the NFe web service,
        /// complementary-information links, PIS and COFINS totals, and missing entry or exit dates.
        /// </summary>
        public void PopularSaidaNotas(ref string avisos)
        {
            try
            {
                if (this.nffatquery.Count<NFFAT>() > 0)
                {
                    // Sets the shared NFFATITEMQuery property to null before the loop; the totals
                    // below read that property again.
                    Globals.DBSOLUSQueries.NFFATITEMQuery = null;
                    System.Collections.Generic.List<ralmefenDadosNFe> listaNFe = new System.Collections.Generic.List<ralmefenDadosNFe>();
                    // A web-service failure does not stop the method: its message is added to
                    // avisos and logged, and the loop runs with an empty key list, so no key is
                    // filled.
                    try
                    {
                        listaNFe = this.GetChavesAcessoNFe();
                    }
                    catch (System.Exception ex)
                    {
                        avisos += ex.Message;
                        Globals.log.Save(ex);
                    }
                    using (var enumer = this.nffatquery.GetEnumerator())
                    {
                    while (enumer.MoveNext())
                    {
                        var nota = enumer.Current;
                        {
                            bool executarOpUpdate = false;
                            // Repeats the first clause of the selection filter. Only notes with a
                            // missing or short key, the NFe form and status 7 or 10 look for a
                            // key, and they are marked for update even when none is found.
                            if ((string.IsNullOrEmpty(nota.CHAVEACESSO) || nota.CHAVEACESSO.Trim().Length < 44) && (Globals.par.Vendas.CodFormNfe == nota.CODFORM.ToInt() && (nota.CODSTATUSNFE.ToInt() == 7 || nota.CODSTATUSNFE.ToInt() == 10)))
                            {
                                executarOpUpdate = true;
                                // Matches on the note number as text, so CODNOTA 123 matches "123"
                                // but not "000123".
                                ralmefenDadosNFe dados = listaNFe.FirstOrDefault(n => n.numero_nota.Equals(nota.CODNOTA.ToString()));
                                if (dados != null)
                                {
                                    nota.CHAVEACESSO = dados.chave_acesso;
                                }
                            }

                            // Concatenating with null yields the other operand, so a note with
                            // only INFOADIC uses that text alone; with both null the text is
                            // empty.
                            string avisosNota = (nota.OBSNOTA + nota.INFOADIC);
                            // Longer texts keep their first 255 characters. Unlike incoming notes,
                            // the text is not trimmed.
                            avisosNota = avisosNota.Length > 255 ? avisosNota.Substring(0, 255) : avisosNota;
                            if (!(string.IsNullOrEmpty(avisosNota)) && (nota.IDINFOCOMPLEMENTAR == null || nota.IDINFOCOMPLEMENTAR == 0))
                            {
                                if (!(string.IsNullOrEmpty(avisosNota)))
                                {
                                    executarOpUpdate = true;
                                    // Apostrophes are removed and the complement row is reused or
                                    // inserted exactly as for incoming notes, with the same
                                    // MAX-based id read after an insert.
                                    string avisosNotaFormatada = avisosNota.Replace("'", "");
                                    if (Globals.db.SQL("SELECT count(*) FROM CDINFOCOMPLEMENTAR WHERE INFO = " + avisosNotaFormatada.AsQuoted()).ToInt() > 0)
                                    {
                                        nota.IDINFOCOMPLEMENTAR = new int?(Globals.db.SQL("SELECT IDINFOCOMPLEMENTAR FROM CDINFOCOMPLEMENTAR WHERE INFO = " + avisosNotaFormatada.AsQuoted()).ToInt());
                                    }
                                    else if (Globals.db.ToModify("INSERT INTO CDINFOCOMPLEMENTAR (INFO) SELECT " + avisosNotaFormatada.AsQuoted() + " "))
                                    {
                                        nota.IDINFOCOMPLEMENTAR = new int?(Globals.db.SQL("SELECT ISNULL((SELECT Max(IDINFOCOMPLEMENTAR) FROM CDINFOCOMPLEMENTAR),1)").ToInt());
                                    }
                                    else
                                    {
                                        throw new System.ArgumentException("- Houve uma falha ao atualizar o registro " + nota.IDNFFAT.ToString() + " da tabela NFFAT");
                                    }
                                }
                            }
                            // Missing totals are sums of the note's item values from
                            // NFFATITEMQuery, matched on IDNFFAT.
                            if (nota.TOTVLRPIS == null)
                            {
                                nota.TOTVLRPIS = Globals.DBSOLUSQueries.NFFATITEMQuery.FindAll((NFFATITEM item) => item.IDNFFAT == nota.IDNFFAT).AsQueryable<NFFATITEM>().Sum((NFFATITEM item) => item.VLRPIS);
                                executarOpUpdate = true;
                            }
                            if (nota.TOTVLRCOFINS == null)
                            {
                                nota.TOTVLRCOFINS = Globals.DBSOLUSQueries.NFFATITEMQuery.FindAll((NFFATITEM item) => item.IDNFFAT == nota.IDNFFAT).AsQueryable<NFFATITEM>().Sum((NFFATITEM item) => item.VLRCOFINS);
                                executarOpUpdate = true;
                            }
                            bool executarOpUpdateEntrada = false;
                            // E notes with no entry date, or the default DateTime, take the issue
                            // date, and S notes do the same for the exit date. The copied date is
                            // written only when DTEMISSAO has a value.
                            if (nota.TIPOES == "E" && (!nota.DTENTRADA.HasValue || nota.DTENTRADA.Value == default(System.DateTime) || !nota.DTENTRADA.HasValue))
                            {
                                nota.DTENTRADA = nota.DTEMISSAO;
                                executarOpUpdateEntrada = nota.DTEMISSAO.HasValue;
                                executarOpUpdate = executarOpUpdate || executarOpUpdateEntrada;
                            }
                            bool executarOpUpdateSaida = false;
                            if (nota.TIPOES == "S" && (!nota.DTSAIDA.HasValue || nota.DTSAIDA.Value == default(System.DateTime) || !nota.DTSAIDA.HasValue))
                            {
                                nota.DTSAIDA = nota.DTEMISSAO;
                                executarOpUpdateSaida = nota.DTEMISSAO.HasValue;
                                executarOpUpdate = executarOpUpdate || executarOpUpdateSaida;
                            }
                            if (executarOpUpdate)
                            {
                                this.asa.Clear();
                                this.asa.Table = "NFFAT";
                                if (!string.IsNullOrEmpty(nota.CHAVEACESSO))
                                {
                                    this.asa.AddField("CHAVEACESSO", nota.CHAVEACESSO);
                                }
                                if (nota.IDINFOCOMPLEMENTAR.ToInt() > 0)
                                {
                                    this.asa.AddField("IDINFOCOMPLEMENTAR", nota.IDINFOCOMPLEMENTAR.ToInt());
                                }
                                if (nota.TOTVLRPIS != null)
                                {
                                    this.asa.AddField("TOTVLRPIS", nota.TOTVLRPIS.ToDecimal());
                                }
                                if (nota.TOTVLRCOFINS != null)
                                {
                                    this.asa.AddField("TOTVLRCOFINS", nota.TOTVLRCOFINS.ToDecimal());
                                }
                                // Dates are added with enmTypeDateField.Date, and only for the
                                // direction that was filled.
                                if (executarOpUpdateEntrada && nota.DTEMISSAO != null)
                                {
                                    this.asa.AddField("DTENTRADA", enmTypeDateField.Date, nota.DTENTRADA.Value);
                                }
                                if (executarOpUpdateSaida && nota.DTEMISSAO != null)
                                {
                                    this.asa.AddField("DTSAIDA", enmTypeDateField.Date, nota.DTSAIDA.Value);
                                }
                                if (!this.asa.Update("where IDNFFAT = " + nota.IDNFFAT.ToString()))
                                {
                                    throw new System.ArgumentException("- Houve uma falha ao atualizar o registro " + nota.IDNFFAT.ToString() + " da tabela " + this.asa.Table);
                                }
                            }
                            // The callback runs once per loaded note, changed or not.
                            this.ExecutarRotinaExterna(1);
                        }
                    }
                    }
                }
                // Cleared only after the loop completes.
                this.nffatquery = null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Completes outgoing invoice items: spread freight and insurance, direction-dependent CSTs
        /// and codes, zero-rate CSTs, and bases and values, recomputing a value whenever its base
        /// was rebuilt.
        /// </summary>
        public void PopularSaidaNotasItem(ref string avisos)
        {
            try
            {
                if (this.nffatitemquery.Count<NFFATITEM>() > 0)
                {
                    // The spread freight and insurance for every note with such gaps are computed
                    // up front, so each item lookup below is a list search.
                    System.Collections.Generic.List<NFFATITEM> lista = this.GetItemsFromAveraged();
                    using (var enumer = this.nffatitemquery.GetEnumerator())
                    {
                    while (enumer.MoveNext())
                    {
                        var item = enumer.Current;
                        bool executarOpUpdate = false;
                        bool basePisChanged = false;
                        bool baseCofinsChanged = false;
                        // The product is matched here by CODPROD, not by barcode, and the note
                        // comes from the shared NFFATQuery.
                        CDPRODUTOS prod = Globals.DBSOLUS.Tables.CDPRODUTOS.FirstOrDefault(p => p.CODPROD == item.CODPROD);
                        NFFAT nota = Globals.DBSOLUSQueries.NFFATQuery.FirstOrDefault(nota2 => nota2.IDNFFAT == item.IDNFFAT);
                        // Items whose product or note is missing are skipped entirely and do not
                        // call the callback.
                        if (prod != null && nota != null)
                        {
                            NFFATITEM allItem = lista.FirstOrDefault(i => i.IDNFFATITEM == item.IDNFFATITEM);
                            if (allItem != null)
                            {
                                // A null freight or insurance is replaced by the spread value
                                // whenever that value is not null.
                                if (item.VLRFRETE == null && item.VLRFRETE != allItem.VLRFRETE)
                                {
                                    executarOpUpdate = true;
                                    item.VLRFRETE = allItem.VLRFRETE;
                                }
                                if (item.VLRSEGURO == null && item.VLRSEGURO != allItem.VLRSEGURO)
                                {
                                    executarOpUpdate = true;
                                    item.VLRSEGURO = allItem.VLRSEGURO;
                                }
                            }
                            // Credit nature and credit type are copied from the product only on E
                            // notes.
                            if (string.IsNullOrEmpty(item.COD_NAT_BC_CRED_COFINS) && !string.IsNullOrEmpty(prod.COD_NAT_BC_CRED_COFINS))
                            {
                                if (nota.TIPOES.Equals("E"))
                                {
                                    item.COD_NAT_BC_CRED_COFINS = prod.COD_NAT_BC_CRED_COFINS;
                                    executarOpUpdate = true;
                                }
                            }
                            if (string.IsNullOrEmpty(item.COD_NAT_BC_CRED_PIS) && !string.IsNullOrEmpty(prod.COD_NAT_BC_CRED_PIS))
                            {
                                if (nota.TIPOES.Equals("E"))
                                {
                                    item.COD_NAT_BC_CRED_PIS = prod.COD_NAT_BC_CRED_PIS;
                                    executarOpUpdate = true;
                                }
                            }
                            if (string.IsNullOrEmpty(item.COD_TIPO_CREDITO_COFINS) && !string.IsNullOrEmpty(prod.COD_TIPO_CREDITO_COFINS))
                            {
                                if (nota.TIPOES.Equals("E"))
                                {
                                    item.COD_TIPO_CREDITO_COFINS = prod.COD_TIPO_CREDITO_COFINS;
                                    executarOpUpdate = true;
                                }
                            }
                            if (string.IsNullOrEmpty(item.COD_TIPO_CREDITO_PIS) && !string.IsNullOrEmpty(prod.COD_TIPO_CREDITO_PIS))
                            {
                                if (nota.TIPOES.Equals("E"))
                                {
                                    item.COD_TIPO_CREDITO_PIS = prod.COD_TIPO_CREDITO_PIS;
                                    executarOpUpdate = true;
                                }
                            }
                            if (item.CODTIPOPRODUTO == null)
                            {
                                item.CODTIPOPRODUTO = prod.CODTIPOPRODUTO;
                                executarOpUpdate = true;
                            }
                            // The CST source depends on direction: E notes take the product's
                            // entry CSTs and other notes the normal ones. The flag is set even
                            // when the product value is null.
                            if (item.CSTCOFINS == null)
                            {
                                executarOpUpdate = true;
                                if (nota.TIPOES.Equals("E"))
                                {
                                    item.CSTCOFINS = prod.CODCSTCOFINS_ENTRADA;
                                }
                                else
                                {
                                    item.CSTCOFINS = prod.CODCSTCOFINS;
                                }
                            }
                            if (item.CSTPIS == null)
                            {
                                executarOpUpdate = true;
                                if (nota.TIPOES.Equals("E"))
                                {
                                    item.CSTPIS = prod.CODCSTPIS_ENTRADA;
                                }
                                else
                                {
                                    item.CSTPIS = prod.CODCSTPIS;
                                }
                            }
                            if (string.IsNullOrEmpty(item.EX_IPI) && !string.IsNullOrEmpty(prod.EX_IPI))
                            {
                                item.EX_IPI = prod.EX_IPI;
                                executarOpUpdate = true;
                            }
                            // Revenue nature is copied from the product only on S notes.
                            if (string.IsNullOrEmpty(item.NAT_RECEITA_COFINS) && !string.IsNullOrEmpty(prod.NAT_RECEITA_COFINS))
                            {
                                if (nota.TIPOES.Equals("S"))
                                {
                                    item.NAT_RECEITA_COFINS = prod.NAT_RECEITA_COFINS;
                                    executarOpUpdate = true;
                                }
                            }
                            if (string.IsNullOrEmpty(item.NAT_RECEITA_PIS) && !string.IsNullOrEmpty(prod.NAT_RECEITA_PIS))
                            {
                                if (nota.TIPOES.Equals("S"))
                                {
                                    item.NAT_RECEITA_PIS = prod.NAT_RECEITA_PIS;
                                    executarOpUpdate = true;
                                }
                            }
                            // A missing rate is 0 when the item's CST is in the zero list,
                            // otherwise the product's rate, which may be null.
                            if (item.PERCCOFINS == null)
                            {
                                executarOpUpdate = true;
                                if (CSTsCofinsZero.FindIndex((int aux) => item.CSTCOFINS == aux) == -1)
                                {
                                    item.PERCCOFINS = prod.PERCCOFINS;
                                }
                                else
                                {
                                    item.PERCCOFINS = 0;
                                }
                            }
                            if (item.PERCPIS == null)
                            {
                                executarOpUpdate = true;
                                if (CSTsPisZero.FindIndex((int aux) => item.CSTPIS == aux) == -1)
                                {
                                    item.PERCPIS = prod.PERCPIS;
                                }
                                else
                                {
                                    item.PERCPIS = 0;
                                }
                            }
                            // A rebuilt COFINS base is 0 when the COFINS CST is from 4 to 9 or the
                            // CFOP is 5929 or 6929. Otherwise it comes from the total, unit
                            // discount, freight, insurance, unit surcharge and IPI through
                            // PIS.GetValorBasePIS. It then goes through Trunc(2).
                            if (item.BASECOFINS == null)
                            {
                                executarOpUpdate = true;
                                decimal basecofins = 0;
                                int cst = Draberix.Class.ConvertValue.ToInt(item.CSTCOFINS);
                                // The CST is the raw stored value converted with
                                // ConvertValue.ToInt. A CST of 6 gives a base of 0, and so a value
                                // computed from 0.
                                if ((cst <= 3 || cst >= 10) && !Draberix.Class.ConvertValue.ToString(item.CODCFOP).Equals("5929") && !Draberix.Class.ConvertValue.ToString(item.CODCFOP).Equals("6929"))
                                {
                                    basecofins = PIS.GetValorBasePIS(
                                        item.VLRTOTAL.ToDecimal(),
                                        item.VLRDESCUNIT.ToDecimal(),
                                        item.VLRFRETE.ToDecimal(),
                                        item.VLRSEGURO.ToDecimal(),
                                        item.VLRACRESUNIT.ToDecimal(),
                                        0,
                                        item.VLRIPI.ToDecimal());
                                }
                                item.BASECOFINS = basecofins.Trunc(2);
                                // Marks the base as rebuilt, so the COFINS value below is
                                // recomputed even when one was already stored.
                                baseCofinsChanged = true;
                            }
                            // The PIS base follows the same rule using the PIS CST.
                            if (item.BASEPIS == null)
                            {
                                executarOpUpdate = true;
                                decimal basepis = 0;
                                int cst = Draberix.Class.ConvertValue.ToInt(item.CSTPIS);
                                if ((cst <= 3 || cst >= 10) && !Draberix.Class.ConvertValue.ToString(item.CODCFOP).Equals("5929") && !Draberix.Class.ConvertValue.ToString(item.CODCFOP).Equals("6929"))
                                {
                                    basepis = PIS.GetValorBasePIS(
                                        item.VLRTOTAL.ToDecimal(),
                                        item.VLRDESCUNIT.ToDecimal(),
                                        item.VLRFRETE.ToDecimal(),
                                        item.VLRSEGURO.ToDecimal(),
                                        item.VLRACRESUNIT.ToDecimal(),
                                        0,
                                        item.VLRIPI.ToDecimal());
                                }
                                item.BASEPIS = basepis.Trunc(2);
                                basePisChanged = true;
                            }
                            // The COFINS value comes from PIS.GetValorPIS on the COFINS base and
                            // rate, passed through Trunc(2), either because it is missing or
                            // because its base was just rebuilt.
                            if (item.VLRCOFINS == null)
                            {
                                executarOpUpdate = true;
                                item.VLRCOFINS = new decimal?(PIS.GetValorPIS(item.BASECOFINS.ToDecimal(), item.PERCCOFINS.ToDecimal()));
                                item.VLRCOFINS = new decimal?(item.VLRCOFINS.ToDecimal().Trunc(2));
                            }
                            else if (baseCofinsChanged)
                            {
                                executarOpUpdate = true;
                                item.VLRCOFINS = new decimal?(PIS.GetValorPIS(item.BASECOFINS.ToDecimal(), item.PERCCOFINS.ToDecimal()));
                                item.VLRCOFINS = new decimal?(item.VLRCOFINS.ToDecimal().Trunc(2));
                            }
                            // Same recomputation for the PIS value from the PIS base and rate.
                            if (item.VLRPIS == null)
                            {
                                executarOpUpdate = true;
                                item.VLRPIS = new decimal?(PIS.GetValorPIS(item.BASEPIS.ToDecimal(), item.PERCPIS.ToDecimal()));
                                item.VLRPIS = new decimal?(item.VLRPIS.ToDecimal().Trunc(2));
                            }
                            else if (basePisChanged)
                            {
                                executarOpUpdate = true;
                                item.VLRPIS = new decimal?(PIS.GetValorPIS(item.BASEPIS.ToDecimal(), item.PERCPIS.ToDecimal()));
                                item.VLRPIS = new decimal?(item.VLRPIS.ToDecimal().Trunc(2));
                            }
                            // One update per changed item, carrying every filled column. Code
                            // columns are written only when non-empty, so an empty nature is never
                            // written.
                            if (executarOpUpdate)
                            {
                                this.asa.Clear();
                                this.asa.Table = "NFFATITEM";
                                if (item.VLRFRETE != null)
                                {
                                    this.asa.AddField("VLRFRETE", item.VLRFRETE.ToDecimal());
                                }
                                if (item.VLRSEGURO != null)
                                {
                                    this.asa.AddField("VLRSEGURO", item.VLRSEGURO.ToDecimal());
                                }
                                if (!string.IsNullOrEmpty(item.COD_NAT_BC_CRED_COFINS))
                                {
                                    this.asa.AddField("COD_NAT_BC_CRED_COFINS", item.COD_NAT_BC_CRED_COFINS.ToString());
                                }
                                if (!string.IsNullOrEmpty(item.COD_NAT_BC_CRED_PIS))
                                {
                                    this.asa.AddField("COD_NAT_BC_CRED_PIS", item.COD_NAT_BC_CRED_PIS.ToString());
                                }
                                if (!string.IsNullOrEmpty(item.COD_TIPO_CREDITO_COFINS))
                                {
                                    this.asa.AddField("COD_TIPO_CREDITO_COFINS", item.COD_TIPO_CREDITO_COFINS.ToString());
                                }
                                if (!string.IsNullOrEmpty(item.COD_TIPO_CREDITO_PIS))
                                {
                                    this.asa.AddField("COD_TIPO_CREDITO_PIS", item.COD_TIPO_CREDITO_PIS.ToString());
                                }
                                if (item.CODTIPOPRODUTO != null)
                                {
                                    this.asa.AddField("CODTIPOPRODUTO", item.CODTIPOPRODUTO.ToInt());
                                }
                                if (item.CSTCOFINS != null)
                                {
                                    this.asa.AddField("CSTCOFINS", item.CSTCOFINS.ToInt());
                                }
                                if (item.CSTPIS != null)
                                {
                                    this.asa.AddField("CSTPIS", item.CSTPIS.ToInt());
                                }
                                if (!string.IsNullOrEmpty(item.EX_IPI))
                                {
                                    this.asa.AddField("EX_IPI", item.EX_IPI.ToString());
                                }
                                if (!string.IsNullOrEmpty(item.NAT_RECEITA_COFINS))
                                {
                                    this.asa.AddField("NAT_RECEITA_COFINS", item.NAT_RECEITA_COFINS.ToString());
                                }
                                if (!string.IsNullOrEmpty(item.NAT_RECEITA_PIS))
                                {
                                    this.asa.AddField("NAT_RECEITA_PIS", item.NAT_RECEITA_PIS.ToString());
                                }
                                if (item.PERCCOFINS != null)
                                {
                                    this.asa.AddField("PERCCOFINS", item.PERCCOFINS.ToDecimal());
                                }
                                if (item.PERCPIS != null)
                                {
                                    this.asa.AddField("PERCPIS", item.PERCPIS.ToDecimal());
                                }
                                if (item.BASECOFINS != null)
                                {
                                    this.asa.AddField("BASECOFINS", item.BASECOFINS.ToDecimal());
                                }
                                if (item.BASEPIS != null)
                                {
                                    this.asa.AddField("BASEPIS", item.BASEPIS.ToDecimal());
                                }
                                if (item.VLRCOFINS != null)
                                {
                                    this.asa.AddField("VLRCOFINS", item.VLRCOFINS.ToDecimal());
                                }
                                if (item.VLRPIS != null)
                                {
                                    this.asa.AddField("VLRPIS", item.VLRPIS.ToDecimal());
                                }
                                if (!this.asa.Update("where IDNFFATITEM = " + item.IDNFFATITEM.ToString()))
                                {
                                    throw new System.ArgumentException("- Houve uma falha ao atualizar o registro " + item.IDNFFATITEM.ToString() + " da tabela " + this.asa.Table);
                                }
                            }
                            // The callback runs for every item whose product and note were found.
                            this.ExecutarRotinaExterna(1);
                        }
                    }
                    }
                }
                // Cleared only after the loop completes.
                this.nffatitemquery = null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches the access keys for the company's NFe records from the configured web service.
        /// It returns an empty list when NFe generation is off; any error is raised to
        /// PopularSaidaNotas, which turns it into a warning.
        /// </summary>
        private System.Collections.Generic.List<ralmefenDadosNFe> GetChavesAcessoNFe()
        {
            System.Collections.Generic.List<ralmefenDadosNFe> list = new System.Collections.Generic.List<ralmefenDadosNFe>();
            try
            {
                Service1 wsnfe = new Service1();
                // With GeraNFE off, the service is never called.
                if (Globals.par.Vendas.GeraNFE)
                {
                    try
                    {
                        // Any error while setting the URL is replaced by a message saying the URL
                        // is invalid and keys cannot be synchronised.
                        wsnfe.Url = Globals.par.Vendas.UrlNFEWebService;
                    }
                    catch
                    {
                        throw new System.ArgumentException("- A url do web service da NFe é inválida.\n- Caso a mesma não seja corrigida não será possível sincronizar as chaves de acesso.\r\n");
                    }
                    // Reads the company CNPJ and strips dots, slash and hyphen, leaving its
                    // digits, before encrypting it with Criptografy.Crypto for the request.
                    string cnpj = Globals.db.SQL("SELECT CNPJ FROM EMPRESA").ToString().Replace(".", "").Replace("/", "").Replace("-", "");
                    string cnpjCriptografado = Draberix.Security.Criptografy.Crypto(cnpj);
                    ralmefenDadosNFe[] chaves = new ralmefenDadosNFe[0];
                    string mensagem;
                    // The service returns the keys and a message through out parameters; a
                    // non-empty message becomes an ArgumentException carrying that text.
                    wsnfe.getChavesAcesso(cnpjCriptografado, out chaves, out mensagem);
                    if (!string.IsNullOrEmpty(mensagem))
                    {
                        throw new System.ArgumentException(mensagem);
                    }
                    list = chaves.ToList<ralmefenDadosNFe>();
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            // An empty array from the service yields an empty list.
            return list;
        }

        /// <summary>
        /// Computes freight and insurance shares for the items of each note that has an item
        /// lacking either value. It returns clones of all of that note's items with VLRFRETE and
        /// VLRSEGURO set from the spread, leaving the originals untouched.
        /// </summary>
        public System.Collections.Generic.List<NFFATITEM> GetItemsFromAveraged()
        {
            var list = new System.Collections.Generic.List<NFFATITEM>();

            try
            {
                System.Collections.Generic.List<NFFATITEM> itens;
                System.Collections.Generic.List<Prod> prodsList;
                FindProd fProd;
                Prod prod;
                RateioBO rateio;
                enmCalcType calcType;
                // Walks every note of the shared NFFATQuery, not only the loaded ones, and calls
                // the callback once per note.
                foreach (var nota in Globals.DBSOLUSQueries.NFFATQuery)
                {
                    // Lets the Windows Forms message loop run during long passes, so the UI keeps
                    // repainting; it also means UI events can run in the middle of this loop.
                    System.Windows.Forms.Application.DoEvents();

                    // Only the loaded gap items decide whether a note needs spreading.
                    itens = nffatitemquery.FindAll(
                        item =>
                            item.IDNFFAT == nota.IDNFFAT &&
                            (item.VLRFRETE == null || item.VLRSEGURO == null)).ToList();

                    if (itens.Count > 0)
                    {
                        // Once a note qualifies, all of its items are reloaded, because the totals
                        // must be spread over every item, not only those with gaps.
                        itens = Globals.DBSOLUSQueries.NFFATITEMQuery.FindAll((NFFATITEM item) => item.IDNFFAT == nota.IDNFFAT).ToList();
                        var itensToAveraged = new System.Collections.Generic.List<NFFATITEM>();
                        // Works on clones so the spread values do not change the objects held by
                        // the shared query.
                        itens.ForEach(i => itensToAveraged.Add(i.Clone() as NFFATITEM));
                        prodsList = new System.Collections.Generic.List<Prod>();
                        // Builds a fresh product finder for each qualifying note over Globals.db
                        // and Globals.dbu.
                        fProd = new FindProd(Globals.db, Globals.dbu, true);
                        if (itensToAveraged.Count > 0)
                        {
                            foreach (var item in itensToAveraged)
                            {
                                System.Windows.Forms.Application.DoEvents();

                                prod = new Prod();
                                // Items whose barcode the finder cannot resolve are not added to
                                // the list and take no share.
                                if (fProd.BuscaProduto(ref prod, item.CODBARRA))
                                {
                                    prod.Qtde = Draberix.Class.ConvertValue.ToDecimal(item.QTDE);
                                    prod.VlrTotal = Draberix.Class.ConvertValue.ToDecimal(item.VLRTOTAL);
                                    prodsList.Add(prod);
                                }
                            }
                            rateio = new RateioBO();
                            // Truncar_Vlr_Prod chooses whether the shares are truncated or
                            // rounded.
                            calcType = Globals.par.Vendas.Truncar_Vlr_Prod ? enmCalcType.Truncate : enmCalcType.Round;
                            // Spreads the note's freight total, then its insurance total, over the
                            // products, using the quantity and total set above as inputs.
                            rateio.RatearValorItens(ref prodsList, tipoRateioItem.FRETE, Draberix.Class.ConvertValue.ToDecimal(nota.TOTVLRFRETE), calcType);
                            rateio.RatearValorItens(ref prodsList, tipoRateioItem.SEGURO, Draberix.Class.ConvertValue.ToDecimal(nota.TOTVLRSEGURO), calcType);
                            // Copies each product's freight and insurance back to the clone at the
                            // same position in the list.
                            for (int i = 0; i < prodsList.Count; i++)
                            {
                                itensToAveraged[i].VLRFRETE = prodsList[i].Frete.Value;
                                itensToAveraged[i].VLRSEGURO = prodsList[i].Seguro.Value;
                            }
                            list.AddRange(itensToAveraged);
                        }
                    }
                    this.ExecutarRotinaExterna(1);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return list;
        }

        /// <summary>
        /// Spreads each loaded sale's surcharge and discount over its active items. It then
        /// rewrites each item's net total, ICMS, PIS and COFINS bases, and their values from the
        /// stored rates. Cancelled items are reset to their gross total with no discount or
        /// surcharge.
        /// </summary>
        public void RaterDescAcrescVendasItem()
        {
            try
            {
                if (this.vdapdvRateioDescAcresquery.Count<VDAPDV>() > 0)
                {
                    foreach (var venda in this.vdapdvRateioDescAcresquery)
                    {
                        // Active items are those with CANCELADO "N" and cancelled ones those with
                        // "S"; items with any other value are not touched.
                        System.Collections.Generic.IEnumerable<VDAPDVITEMPIS> itens = Globals.DBSOLUSQueries.VDAPDVITEMQuery.FindAll((VDAPDVITEMPIS i) => i.IDVDAPDV == venda.IDVDAPDV && i.CANCELADO == "N");
                        System.Collections.Generic.IEnumerable<VDAPDVITEMPIS> itensCancelados = Globals.DBSOLUSQueries.VDAPDVITEMQuery.FindAll((VDAPDVITEMPIS i) => i.IDVDAPDV == venda.IDVDAPDV && i.CANCELADO == "S");
                        System.Collections.Generic.List<Prod> prodsList = new System.Collections.Generic.List<Prod>();
                        Prod prod;
                        foreach (var i in itens)
                        {
                            prod = new Prod();
                            prod.Qtde = System.Convert.ToDecimal(i.QTDE);
                            prod.VlrVenda = System.Convert.ToDecimal(i.PRECOVENDA);
                            prod.VlrTotal = System.Convert.ToDecimal(i.TOTALITEM);
                            prod.ICMS.Percent = System.Convert.ToDecimal(i.PERCICMS);
                            prod.PERCCOFINS = System.Convert.ToDecimal(i.PERCCOFINS);
                            prod.PERCPIS = System.Convert.ToDecimal(i.PERCPIS);
                            prod.idRef = i.IDVDAPDVITEM;
                            prod.Ativo = !i.CANCELADO.ToBool();
                            prodsList.Add(prod);
                        }
                        if (prodsList.Count > 0)
                        {
                            bsDescontoAcrescimo descAcres = new bsDescontoAcrescimo();
                            // A null or non-positive surcharge or discount is skipped, since a
                            // lifted comparison with null is false. The surcharge is spread before
                            // the discount.
                            if (venda.VLRACRES > 0)
                            {
                                descAcres.ratearAcrescimoItens(System.Convert.ToDecimal(venda.VLRACRES), tipoValorRateio.VALOR, ref prodsList);
                            }
                            if (venda.VLRDESC > 0)
                            {
                                descAcres.ratearDescontoItens(System.Convert.ToDecimal(venda.VLRDESC), tipoValorRateio.VALOR, ref prodsList);
                            }

                            foreach (var prodRat in prodsList)
                            {
                                // Net = gross − discount share + surcharge share, and all three
                                // bases take this net. With a gross of 50, a discount share of 5,
                                // no surcharge and a PIS rate of 1.65, the base is 45 and VLRPIS
                                // is 0.7425, stored without rounding here.
                                decimal valorTotal = prodRat.VlrTotal - prodRat.Desconto.Value + prodRat.Acrescimo.Value;
                                asa.Clear();
                                asa.Table = "VDAPDVITEM";
                                asa.AddField("TOTALITEMLIQ", valorTotal);
                                asa.AddField("VLRDESC", prodRat.Desconto.Value);
                                asa.AddField("VLRACRES", prodRat.Acrescimo.Value);
                                asa.AddField("BASEICMS", valorTotal);
                                asa.AddField("VLRICMS", valorTotal * prodRat.ICMS.Percent / 100);
                                asa.AddField("BASEPIS", valorTotal);
                                asa.AddField("VLRPIS", valorTotal * prodRat.PERCPIS / 100);
                                asa.AddField("BASECOFINS", valorTotal);
                                asa.AddField("VLRCOFINS", valorTotal * prodRat.PERCCOFINS / 100);
                                if (!asa.Update("where IDVDAPDVITEM = " + prodRat.idRef.ToString()))
                                {
                                    throw new System.ArgumentException("- Houve uma falha no rateio do desconto e acréscimo ao atualizar o registro " + prodRat.idRef.ToString() + " da tabela " + asa.Table);
                                }
                            }
                        }
                        // Cancelled items need TOTALITEM, PERCICMS, PERCPIS and PERCCOFINS set,
                        // since .Value on a null nullable throws InvalidOperationException. For
                        // example, a gross of 20 with ICMS at 18 gives VLRICMS 3.6.
                        foreach (var it in itensCancelados)
                        {
                            asa.Clear();
                            asa.Table = "VDAPDVITEM";
                            asa.AddField("TOTALITEMLIQ", it.TOTALITEM.Value);
                            asa.AddField("VLRDESC", 0);
                            asa.AddField("VLRACRES", 0);
                            asa.AddField("BASEICMS", it.TOTALITEM.Value);
                            asa.AddField("VLRICMS", (it.TOTALITEM.Value * it.PERCICMS.Value) / 100);
                            asa.AddField("BASEPIS", it.TOTALITEM.Value);
                            asa.AddField("VLRPIS", (it.TOTALITEM.Value * it.PERCPIS.Value) / 100);
                            asa.AddField("BASECOFINS", it.TOTALITEM.Value);
                            asa.AddField("VLRCOFINS", (it.TOTALITEM.Value * it.PERCCOFINS.Value) / 100);
                            if (!asa.Update("where IDVDAPDVITEM = " + it.IDVDAPDVITEM.ToString()))
                            {
                                throw new System.ArgumentException("- Houve uma falha no rateio do desconto e acréscimo ao atualizar o registro cancelado " + it.IDVDAPDVITEM.ToString() + " da tabela " + asa.Table);
                            }
                        }
                        // The callback runs once per sale, after all of its items are written.
                        this.ExecutarRotinaExterna(1);
                    }
                }
                // Cleared only after every sale is handled.
                this.vdapdvRateioDescAcresquery = null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills the ICMS-free PIS/COFINS bases and values of sales items with CODMOVIMENTO 100 in
        /// the period, in a single SQL update. avisos is only read for the log on failure.
        /// </summary>
        public void PopularVendasItemSemIcms(ref string avisos)
        {
            try
            {
                string sql = "";
                if (Globals.ExcluirIcmsBasePisCofins)
                {
                    // With exclusion on, every item in the period with ICMS and base above 0 gets
                    // base − ICMS and (base − ICMS) × rate / 100, each through SQL ROUND to two
                    // places. A base of 100, ICMS of 18 and COFINS rate of 7.6 give 82.00 and
                    // 6.23; items without ICMS copy the normal base and value.
                    sql = " update " +
                            "	I " +
                            "  " +
                            "set " +
                            "  I.BASECOFINS_SEM_ICMS = case when isnull(I.VLRICMS, 0) > 0 and isnull(I.BASECOFINS, 0) > 0 " +
                            "	then ROUND((I.BASECOFINS - isnull(I.VLRICMS, 0)), 2) else I.BASECOFINS end " +
                            "	, I.VLRCOFINS_SEM_ICMS" +
                            "	= case when isnull(I.VLRICMS, 0) > 0 and isnull(I.BASECOFINS, 0) > 0 " +
                            "	then ROUND(((I.BASECOFINS - isnull(I.VLRICMS, 0)) * I.PERCCOFINS / 100), 2) else I.VLRCOFINS end " +
                            "	, I.BASEPIS_SEM_ICMS" +
                            "	= case when isnull(I.VLRICMS, 0) > 0 and isnull(I.BASEPIS, 0) > 0 " +
                            "	then ROUND((I.BASEPIS - isnull(I.VLRICMS, 0)), 2) else I.BASEPIS end " +
                            "	, I.VLRPIS_SEM_ICMS		=  " +
                            "	case when isnull(I.VLRICMS, 0) > 0 and isnull(I.BASEPIS, 0) > 0 " +
                            "	then ROUND(((I.BASEPIS - isnull(I.VLRICMS, 0)) * I.PERCPIS / 100), 2) else I.VLRPIS end " +
                            "from " +
                            "	VDAPDVITEM I " +
                            "INNER " +
                            "	JOIN VDAPDV V ON V.IDVDAPDV = I.IDVDAPDV " +
                            "WHERE " +
                            "	V.CODMOVIMENTO = 100 " +
                            "AND " +
                            "	V.DTMOVTO >= " + Globals.DtInicial.ToDateString().AsQuoted() + " AND " +
                            "	V.DTMOVTO <= " + Globals.DtFinal.ToDateString().AsQuoted();
                }
                else
                {
                    // With exclusion off, the normal values are copied, but only where a base
                    // differs from its stored copy or a stored copy is missing.
                    sql = " update " +
                            "	I " +
                            "  " +
                            "set " +
                            "  	  I.BASECOFINS_SEM_ICMS = I.BASECOFINS " +
                            "	, I.VLRCOFINS_SEM_ICMS	= I.VLRCOFINS " +
                            "	, I.BASEPIS_SEM_ICMS	= I.BASEPIS " +
                            "	, I.VLRPIS_SEM_ICMS		= I.VLRPIS		 " +
                            "from " +
                            "	VDAPDVITEM I " +
                            "INNER " +
                            "	JOIN VDAPDV V ON V.IDVDAPDV = I.IDVDAPDV " +
                            "WHERE " +
                            "	V.CODMOVIMENTO = 100 " +
                            "AND " +
                            "	V.DTMOVTO >= " + Globals.DtInicial.ToDateString().AsQuoted() + " AND " +
                            "	V.DTMOVTO <= " + Globals.DtFinal.ToDateString().AsQuoted() +
                            " and" +
                            "	(i.BASECOFINS <> i.BASECOFINS_SEM_ICMS or i.BASEPIS <> i.BASEPIS_SEM_ICMS" +
                            "	or i.BASECOFINS_SEM_ICMS is null or i.BASEPIS_SEM_ICMS is null" +
                            "	or i.VLRCOFINS_SEM_ICMS is null or i.VLRPIS_SEM_ICMS is null) ";
                }


                // The whole period is updated in one statement, and the callback is called once
                // for it.
                Globals.DBSOLUS.ExecuteNonQuery(sql);
                this.ExecutarRotinaExterna(1);
            }
            catch (System.Exception ex)
            {
                Globals.log.Save(avisos + "\nException.Message = " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Does the same for outgoing invoice items, filtering on the item's own DTEMISSAO. There
        /// is no join with the header.
        /// </summary>
        public void PopularSaidaNotasItemSemIcms(ref string avisos)
        {
            try
            {
                string sql = "";
                if (Globals.ExcluirIcmsBasePisCofins)
                {
                    // Same formulas as the sales version: base minus ICMS and rate applied to it,
                    // rounded to two places, or a copy when ICMS or base is not positive.
                    sql = " update " +
                            "	I " +
                            "  " +
                            "set " +
                            "  I.BASECOFINS_SEM_ICMS = case when isnull(I.VLRICMS, 0) > 0 and isnull(I.BASECOFINS, 0) > 0 " +
                            "	then ROUND((I.BASECOFINS - isnull(I.VLRICMS, 0)), 2) else I.BASECOFINS end " +
                            "	, I.VLRCOFINS_SEM_ICMS" +
                            "	= case when isnull(I.VLRICMS, 0) > 0 and isnull(I.BASECOFINS, 0) > 0 " +
                            "	then ROUND(((I.BASECOFINS - isnull(I.VLRICMS, 0)) * I.PERCCOFINS / 100), 2) else I.VLRCOFINS end " +
                            "	, I.BASEPIS_SEM_ICMS" +
                            "	= case when isnull(I.VLRICMS, 0) > 0 and isnull(I.BASEPIS, 0) > 0 " +
                            "	then ROUND((I.BASEPIS - isnull(I.VLRICMS, 0)), 2) else I.BASEPIS end " +
                            "	, I.VLRPIS_SEM_ICMS		=  " +
                            "	case when isnull(I.VLRICMS, 0) > 0 and isnull(I.BASEPIS, 0) > 0 " +
                            "	then ROUND(((I.BASEPIS - isnull(I.VLRICMS, 0)) * I.PERCPIS / 100), 2) else I.VLRPIS end " +
                            "from " +
                            "	NFFATITEM I  " +
                            "WHERE " +
                            "	I.DTEMISSAO >= " + Globals.DtInicial.ToDateString().AsQuoted() + " AND " +
                            "	I.DTEMISSAO <= " + Globals.DtFinal.ToDateString().AsQuoted();
                }
                else
                {
                    // With exclusion off, every item issued in the period gets copies of its
                    // normal bases and values. Unlike the sales version, there is no test for rows
                    // that already match.
                    sql = " update " +
                            "	I " +
                            "  " +
                            "set " +
                            "  	  I.BASECOFINS_SEM_ICMS = I.BASECOFINS " +
                            "	, I.VLRCOFINS_SEM_ICMS	= I.VLRCOFINS " +
                            "	, I.BASEPIS_SEM_ICMS	= I.BASEPIS " +
                            "	, I.VLRPIS_SEM_ICMS		= I.VLRPIS		 " +
                            "from " +
                            "	NFFATITEM I  " +
                            "WHERE " +
                            "	I.DTEMISSAO >= " + Globals.DtInicial.ToDateString().AsQuoted() + " AND " +
                            "	I.DTEMISSAO <= " + Globals.DtFinal.ToDateString().AsQuoted();
                }

                // One statement for the whole period, followed by a single callback call.
                Globals.DBSOLUS.ExecuteNonQuery(sql);
                this.ExecutarRotinaExterna(1);
            }
            catch (System.Exception ex)
            {
                Globals.log.Save(avisos + "\nException.Message = " + ex.Message);
                throw ex;
            }
        }
    }
}
