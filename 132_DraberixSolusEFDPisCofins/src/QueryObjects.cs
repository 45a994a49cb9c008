/*
 * Builds and caches raw SQL queries against Globals.DBSOLUS for sales, entry and outgoing notes,
 * CFOPs, products, clients, suppliers and summary records, most of them limited to the inclusive
 * range from Globals.DtInicial to Globals.DtFinal. Each query property builds its SQL only when
 * its backing field is null, passes it to Globals.DBSOLUS.CreateQueryableObject, and keeps the
 * returned IQueryable until a setter, RefreshProdutosMovimentados, Refresh or Dispose replaces or
 * clears it. Several item, product, client and supplier queries splice in a CDCFOP.TIPOOPERACAO
 * filter chosen by tipoOperacao, which is worked out once from the first EMPRESA row. Dates and
 * tipoOperacao are read when the SQL text is built, so changing them later does not alter a cached
 * query until its field is cleared.
 */
using System;

using System.Linq;
using Draberix.Database;
using Draberix.ExtensionMethods;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Sql_Assistant.Extensions;

namespace Draberix.Solus.EFD.PisCofins
{
    using SAF = Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
    /// <summary>
    /// Holds one lazily built query per dataset. Once a getter has stored its IQueryable, every
    /// later read returns that same instance, so all callers share it until the field is cleared.
    /// </summary>
    public class QueryObjects : IDisposable
    {
        /// <summary>
        /// Selects which CDCFOP.TIPOOPERACAO values the filtered queries accept: AMBOS admits 'C'
        /// or 'D', DEBITO admits only 'D', and NENHUM marks that the value has not been worked out
        /// yet.
        /// </summary>
        public enum enmTipoOperacao
        {
            NENHUM = 0,
            AMBOS  = 1,
            DEBITO = 2
        }

        /// <summary>
        /// Starts at NENHUM so the first read of tipoOperacao derives it from EMPRESA. Dispose does
        /// not touch this field, so the derived value survives Refresh.
        /// </summary>
        private enmTipoOperacao _tipoOperacao = enmTipoOperacao.NENHUM;
        public enmTipoOperacao tipoOperacao 
        {
            get 
            {
                // NENHUM acts as the not-yet-computed marker. Once AMBOS or DEBITO is stored,
                // EMPRESA is not read again unless the setter puts NENHUM back.
                if ((_tipoOperacao == enmTipoOperacao.NENHUM) )
                {
                    // Only the first EMPRESA row is consulted, so with several companies the
                    // choice follows whichever row FirstOrDefault yields. The test below needs
                    // that row to exist.
                    EMPRESA empresa = BLOCO_C.EMPRESA.FirstOrDefault();
                    // Both conditions must hold for AMBOS. For example, REGIME_TRIBUTACAO 3 with
                    // REGIME_INCIDENCIA "LRNC" gives AMBOS. REGIME_TRIBUTACAO 3 with any other
                    // incidence, or any other regime, gives DEBITO.
                    if ((empresa.REGIME_TRIBUTACAO.Equals(3) && empresa.REGIME_INCIDENCIA.Equals("LRNC")))
                    {
                        _tipoOperacao = enmTipoOperacao.AMBOS;    
                    }
                    else
                    {
                        _tipoOperacao = enmTipoOperacao.DEBITO;
                    }
                }

                return _tipoOperacao;    
            }
            // An assigned value replaces the derived one, but queries already built keep the
            // filter text they were built with, so Refresh or Dispose is needed before it takes
            // effect. Assigning NENHUM makes the next read recompute from EMPRESA.
            set {_tipoOperacao = value; }
        }

        #region VDAPDVQuery
        private IQueryable<VDAPDV> _VDAPDVQuery;
        /// <summary>
        /// Sales headers with CODMOVIMENTO 100 and TIPO 1 whose DTMOVTO lies in the period,
        /// whatever their MODELO_DOC. VDAPDVQuery59 bounds by DTEMISSAO instead.
        /// </summary>
        public IQueryable<VDAPDV> VDAPDVQuery
        {
            get
            {
                if (_VDAPDVQuery == null)
                {
                    // Both bounds are inclusive, so a header dated exactly DtFinal is included. A
                    // DtInicial later than DtFinal yields no rows.
                    string STRSql =
                        " select  IDVDAPDV, CODLOJA, CODPDV, CODOPER, CODVENDEDOR, CODMOVIMENTO, COO, " +
                        " DTEMISSAO, CANCELADO, TIPO, VLRCOMPRA, VLRDESC, VLRACRES, VLRTOTAL, DTMOVTO, " +
                        " CLI_DOC, CLI_NOME, MODELOECF, NUMSERIEECF, IDPDV_FEC_COMANDA, MODELO_DOC, " +
                        " CHAVE_ACESSO, CHAVE_ACESSO_CANC, DATAHORA_CANC " +
                        " from VDAPDV " +
                        " where CODMOVIMENTO = 100 AND TIPO = 1 AND " +
                        " DTMOVTO >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " and DTMOVTO <= " + Globals.DtFinal.ToDateString().AsQuoted();

                    // The dates were concatenated into the SQL text above. The cached query
                    // therefore keeps the period in force at this moment, even if
                    // Globals.DtInicial or DtFinal change later.
                    _VDAPDVQuery = Globals.DBSOLUS.CreateQueryableObject<VDAPDV>(STRSql);
                }
                return _VDAPDVQuery;
            }
            set
            {
                // Assigning null makes the next get rebuild the SQL from the current period; any
                // other value is returned as is. The other setters in this class work the same
                // way.
                _VDAPDVQuery = value;
            }
        }
        #endregion

        #region VDAPDVQuery
        private IQueryable<VDAPDV> _VDAPDVQuery59;
        /// <summary>
        /// Same columns and header tests as VDAPDVQuery, narrowed to MODELO_DOC '59' and bounded by
        /// DTEMISSAO rather than DTMOVTO. A header whose DTMOVTO and DTEMISSAO fall in different
        /// periods can therefore appear in one query and not the other.
        /// </summary>
        public IQueryable<VDAPDV> VDAPDVQuery59
        {
            get
            {
                if (_VDAPDVQuery59 == null)
                {
                    string STRSql =
                        " select  IDVDAPDV, CODLOJA, CODPDV, CODOPER, CODVENDEDOR, CODMOVIMENTO, COO, " +
                        " DTEMISSAO, CANCELADO, TIPO, VLRCOMPRA, VLRDESC, VLRACRES, VLRTOTAL, DTMOVTO, " +
                        " CLI_DOC, CLI_NOME, MODELOECF, NUMSERIEECF, IDPDV_FEC_COMANDA, MODELO_DOC, " +
                        " CHAVE_ACESSO, CHAVE_ACESSO_CANC, DATAHORA_CANC " +
                        " from VDAPDV " +
                        " where CODMOVIMENTO = 100 AND TIPO = 1 AND MODELO_DOC = '59' AND " +
                        " DTEMISSAO >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " and DTEMISSAO <= " + Globals.DtFinal.ToDateString().AsQuoted();

                    _VDAPDVQuery59 = Globals.DBSOLUS.CreateQueryableObject<VDAPDV>(STRSql);
                }
                return _VDAPDVQuery59;
            }
            set
            {
                _VDAPDVQuery59 = value;
            }
        }
        #endregion

        #region VDAPDVITEMQuery
        private IQueryable<VDAPDVITEMPIS> _VDAPDVITEMQuery;
        /// <summary>
        /// Items of every header that meets VDAPDVQuery's CODMOVIMENTO, TIPO and DTMOVTO tests,
        /// joined by INNER JOIN so items without a header are skipped. Cancelled items are
        /// included, since I.CANCELADO is not tested.
        /// </summary>
        public IQueryable<VDAPDVITEMPIS> VDAPDVITEMQuery
        {
            get
            {
                if (_VDAPDVITEMQuery == null)
                {
                    // CSTPIS and CSTCOFINS come back as the id columns of fis_cst_pis and
                    // fis_cst_cofins, matched through the item's code, not as the item's own code.
                    // With no matching code row, the LEFT JOIN yields null in that column.
                    string STRSql =
                        " SELECT " +
                        " I.IDVDAPDVITEM, I.IDVDAPDV, I.QTDE, I.PRECOVENDA, I.TOTALITEM, I.PERCPIS, " +
                        " I.PERCCOFINS, I.PERCICMS, I.CANCELADO, I.DESCRICAO, I.UNIDADE, I.BASECOFINS, " +
                        " I.BASEPIS, I.CODPROD, I.CODTIPOPRODUTO, CP.id_fis_cst_pis as CSTPIS," +
                        " CF.id_fis_cst_cofins as CSTCOFINS, I.NAT_RECEITA_COFINS, " +
                        " I.NAT_RECEITA_PIS, I.VLRCOFINS, I.VLRPIS, I.CSTICMS, I.CODCFOP, I.VLRDESC, I.TOTALITEMLIQ," +
                        " I.BASECOFINS_SEM_ICMS, I.VLRCOFINS_SEM_ICMS, I.BASEPIS_SEM_ICMS, I.VLRPIS_SEM_ICMS " +
                        " FROM VDAPDVITEM I " +
                        " INNER JOIN VDAPDV V " +
                        " ON I.IDVDAPDV = V.IDVDAPDV" +
                        " LEFT  JOIN fis_cst_pis CP on CP.cod_cst_pis = i.CSTPIS " +
                        "  LEFT JOIN fis_cst_cofins CF on CF.cod_cst_cofins = i.CSTCOFINS " +
                        " WHERE V.CODMOVIMENTO = 100 AND V.TIPO = 1 AND " +
                        " V.DTMOVTO >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " AND V.DTMOVTO <= " + Globals.DtFinal.ToDateString().AsQuoted();

                    _VDAPDVITEMQuery = Globals.DBSOLUS.CreateQueryableObject<VDAPDVITEMPIS>(STRSql);
                }
                return _VDAPDVITEMQuery;
            }
            set
            {
                _VDAPDVITEMQuery = value;
            }
        }
        #endregion

        #region VDAPDVITEM_MODELO_59_Query
        private IQueryable<VDAPDVITEMPIS> _VDAPDVITEM59Query;
        /// <summary>
        /// Item counterpart of VDAPDVQuery59: it takes MODELO_DOC '59' headers bounded by DTEMISSAO
        /// and keeps only items with CANCELADO = 'N'. It also returns I.VLRICMS, which
        /// VDAPDVITEMQuery does not select.
        /// </summary>
        public IQueryable<VDAPDVITEMPIS> VDAPDVITEM59Query
        {
            get
            {
                if (_VDAPDVITEM59Query == null)
                {
                    string STRSql =
                        " SELECT " +
                        " I.IDVDAPDVITEM, I.IDVDAPDV, I.QTDE, I.PRECOVENDA, I.TOTALITEM, I.PERCPIS, " +
                        " I.PERCCOFINS, I.PERCICMS, I.CANCELADO, I.DESCRICAO, I.UNIDADE, I.BASECOFINS, " +
                        " I.BASEPIS, I.CODPROD, I.CODTIPOPRODUTO, CP.id_fis_cst_pis as CSTPIS, " +
                        " CF.id_fis_cst_cofins as CSTCOFINS, I.NAT_RECEITA_COFINS, " +
                        " I.NAT_RECEITA_PIS, I.VLRCOFINS, I.VLRPIS, I.CSTICMS, I.CODCFOP, I.VLRDESC, I.TOTALITEMLIQ, " +
                        " I.VLRICMS, I.BASECOFINS_SEM_ICMS, I.VLRCOFINS_SEM_ICMS, I.BASEPIS_SEM_ICMS, I.VLRPIS_SEM_ICMS " +
                        " FROM VDAPDVITEM I " +
                        " INNER JOIN VDAPDV V " +
                        " ON I.IDVDAPDV = V.IDVDAPDV" +
                        " LEFT  JOIN fis_cst_pis CP on CP.cod_cst_pis = i.CSTPIS " +
                        "  LEFT JOIN fis_cst_cofins CF on CF.cod_cst_cofins = i.CSTCOFINS " +
                        " WHERE V.CODMOVIMENTO = 100 AND V.TIPO = 1 AND V.MODELO_DOC = '59'" +
                        "AND I.CANCELADO = 'N' AND " +
                        " V.DTEMISSAO >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " AND V.DTEMISSAO <= " + Globals.DtFinal.ToDateString().AsQuoted();

                    _VDAPDVITEM59Query = Globals.DBSOLUS.CreateQueryableObject<VDAPDVITEMPIS>(STRSql);
                }
                return _VDAPDVITEM59Query;
            }
            set
            {
                _VDAPDVITEM59Query = value;
            }
        }
        #endregion

        #region NFENTRADAQuery

        private IQueryable<SAF.NFENTRADA> _NFENTRADAQuery;
        /// <summary>
        /// Entry notes whose DTENTRADA lies in the period, with no CFOP operation filter at note
        /// level. The INNER JOIN on EMPRESA drops notes whose CODLOJA has no EMPRESA row.
        /// C.TIPOOPERACAO and D.COD_DOC_ICMS are null when the note's CODCFOP or id_fis_doc_icms
        /// has no match.
        /// </summary>
        public IQueryable<SAF.NFENTRADA> NFENTRADAQuery
        {
            get
            {
                if (_NFENTRADAQuery == null)
                {
                    string STRSql =
                        " SELECT " +
                        " E.IDENF, E.CODNOTA, E.CODFORN, E.CODLOJA, E.CODCFOP, " +
                        " E.DTEMISSAO, E.DTENTRADA, E.DESTACES, E.DESTFIN, E.DESTFRETE, " +
                        " E.DESTSEGUR, E.TOTBASEICMS, E.TOTICMS, E.TOTIPI, E.TOTNOTA, " +
                        " E.TOTSERVICO, E.TOTSUBSTRIB, E.VLRDESC, E.VLRDESPACES, E.VLRDESPFIN, " +
                        " E.VLRFRETE, E.VLRSEGURO, E.VLRISS, E.SERIE, E.SUBSERIE, E.STATUS_NF, " +
                        " E.OBS, E.CNPJFORN, E.TOTBASESUBST, E.CODFORM, E.CHAVEACESSO, " +
                        " E.id_fis_doc_icms, E.IDINFOCOMPLEMENTAR, E.TOTCOFINS, E.TOTPIS, " +
                        " E.id_nf_agrupamento, E.bloco_efd_pis_cofins, E.TOTPISCRED, E.TOTCOFINSCRED, " +
                        " E.CONTAFRETE, E.CODCLASSE_CONSUMO_AGUA, " +
                        " C.TIPOOPERACAO, D.COD_DOC_ICMS " +
                        " FROM NFENTRADA E " +
                        " INNER JOIN EMPRESA EMP ON E.CODLOJA = EMP.CODLOJA " +
                        " LEFT JOIN CDCFOP C ON E.CODCFOP = C.CODCFOP " +
                        " LEFT JOIN fis_doc_icms D ON E.id_fis_doc_icms = D.id_fis_doc_icms " +
                        " WHERE DTENTRADA >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " AND DTENTRADA <= " + Globals.DtFinal.ToDateString().AsQuoted();

                    _NFENTRADAQuery = Globals.DBSOLUS.CreateQueryableObject<SAF.NFENTRADA>(STRSql);
                }
                return _NFENTRADAQuery;
            }
            set
            {
                _NFENTRADAQuery = value;
            }
        }
        #endregion

        #region NFENTRADAITEMQuery
        private IQueryable<SAF.NFENTRADAITEM> _NFENTRADAITEMQuery;
        /// <summary>
        /// Entry note items in the period, joined to their note and company. CDCFOP is matched on
        /// the item's CFOP_ENTRADA rather than on the note's CODCFOP.
        /// </summary>
        public IQueryable<SAF.NFENTRADAITEM> NFENTRADAITEMQuery
        {
            get
            {
                if (_NFENTRADAITEMQuery == null)
                {
                    // The TIPOOPERACAO test runs on a LEFT JOINed column, so an item whose
                    // CFOP_ENTRADA has no CDCFOP row has null there and fails both branches,
                    // exactly as with an inner join. Reading tipoOperacao here may trigger its
                    // EMPRESA lookup.
                    string STRSql =
                        " SELECT " +
                        " I.IDENFITENS, I.IDENF, I.CODBARRA, I.DESCRNF, I.ALIQICMS, I.BASEICMS, " +
                        " I.BASESUBS, I.PERCICMSCR, I.PERCOFINS, I.PERCPIS, I.PERCSEGUR, I.QTDE, I.PRECOVENDA, I.QTDETOTAL, " +
                        " I.UNIDADE, I.VLRCOFINS, I.VLRDESC, I.VLRDESPACES, I.VLRDESPFIN, I.VLRFRETE, I.VLRICMS, I.VLRIPI, " +
                        " I.VLRPIS, I.VLRSEGUR, I.VLRTOTAL, I.VLRUNCAIXA, I.VLRTOTIPI, I.VLRTOTSUBS, I.CFOP, I.SITTRIB, " +
                        " I.CODNCM, I.BASECOFINS, I.BASEPIS, I.COD_NAT_BC_CRED_COFINS, I.COD_NAT_BC_CRED_PIS, " +
                        " I.COD_TIPO_CREDITO_COFINS, I.COD_TIPO_CREDITO_PIS, I.CODPROD, I.CODTIPOPRODUTO, I.CSTCOFINS, " +
                        " I.CSTPIS, I.EX_IPI, I.CFOP_ENTRADA, I.PERCICMSREDUC, I.BASEPISCRED, I.VLRPISCRED, " +
                        " I.BASECOFINSCRED, I.VLRCOFINSCRED, I.PERCCOFINSCRED, I.PERCPISCRED, I.VL_OPR, I.VLRTOTDESPACES, " +
                        " I.VLRTOTDESPFIN, I.VLRTOTFRETE, I.VLRTOTSEGUR, I.PERCSUBSNF, I.CODTRIBSAIDA, I.SITTRIBSAIDA, " +
                        " C.TIPOOPERACAO " +
                        " FROM NFENTRADAITEM I " +
                        " INNER JOIN NFENTRADA N ON I.IDENF = N.IDENF " +
                        " INNER JOIN EMPRESA EMP ON N.CODLOJA = EMP.CODLOJA " +
                        " LEFT JOIN CDCFOP C ON I.CFOP_ENTRADA = C.CODCFOP " +
                        " WHERE N.DTENTRADA >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " AND N.DTENTRADA <= " + Globals.DtFinal.ToDateString().AsQuoted() + 
                        " AND " + 
                        (
                            tipoOperacao == enmTipoOperacao.AMBOS ?
                            "(C.TIPOOPERACAO = 'C' OR C.TIPOOPERACAO = 'D')" : 
                            "C.TIPOOPERACAO = 'D'"
                        );

                    _NFENTRADAITEMQuery = Globals.DBSOLUS.CreateQueryableObject<SAF.NFENTRADAITEM>(STRSql);
                }
                return _NFENTRADAITEMQuery;
            }
            set
            {
                _NFENTRADAITEMQuery = value;
            }
        }
        #endregion

        #region NFFATQuery
        private IQueryable<SAF.NFFAT> _NFFATQuery;
        /// <summary>
        /// Outgoing notes with GEROUNFE = 'S' and DTEMISSAO in the period. No tipoOperacao filter
        /// applies, so notes are listed whatever their CFOP. C.TIPOOPERACAO is null when the note's
        /// CODCFOP is not in CDCFOP.
        /// </summary>
        public IQueryable<SAF.NFFAT> NFFATQuery
        {
            get
            {
                if (_NFFATQuery == null)
                {
                    string STRSql =
                        " SELECT " +
                        " N.IDNFFAT, N.CODNOTA, N.CODFORM, N.SERIE, N.SUBSERIE, N.TIPOES, N.TIPONF, N.DTEMISSAO, " +
                        " N.DTSAIDA, N.CODCLI, N.NOMECLI, N.OBSNOTA, N.ENDENTRG, N.CIDADEENTRG, N.PLACATRANS, " +
                        " N.CONTAFRETE, N.TOTVLRFRETE, N.PESOBRUTOFRETE, N.PESOLIQFRETE, N.QTDEFRETE, N.CODLOJASAIDA, " +
                        " N.ENDSAIDA, N.CIDADESAIDA, N.CNPJSAIDA, N.IESAIDA, N.TOTVLRSEGURO, N.TOTVLROUTRASDESP, " +
                        " N.TOTBASEICMS, N.TOTVLRICMS, N.TOTBASEICMSSUBST, N.TOTVLRICMSSUBST, N.TOTVLRIPI, N.TOTVLRACRES, " +
                        " N.TOTVLRDESC, N.TOTVLRSERVICOS, N.TOTVLRMERCADORIAS, N.TOTVLRNOTA, N.STATUS, N.CLI_CNPJ, " +
                        " N.CLI_CPF, N.DTENTRADA, N.NRCASAENTRG, N.NRCASASAIDA, N.CODSTATUSNFE, N.CODFINALIDADENFE, " +
                        " N.CODCFOP, N.UFPLACATRANS, N.INFOADIC, N.CHAVEACESSO, N.IDINFOCOMPLEMENTAR, N.TOTVLRCOFINS, " +
                        " N.TOTVLRPIS, N.PRODUTOR_RURAL, N.CNPJENTRG, N.IEENTRG, N.CPFENTRG, N.COD_MUN_ENTRG, " +
                        " N.IND_CARGA, N.COD_MUN_COL, N.VLRTOTIMPOSTOS, N.PERCIBPT, N.DOCESTRANGEIRO, N.INDIE, " +
                        " N.INDFINAL, N.INDPRES, N.EMPENHO, N.PEDIDO, N.CONTRATO, N.TOTVLRICMSDESON, N.VAGAO, N.BALSA, " +
                        " N.VLRTOTIMPOSTOSFED, N.VLRTOTIMPOSTOSEST, N.VLRTOTIMPOSTOSMUN, N.IDDEST, N.VFCPUFDEST, " +
                        " N.VICMSUFDEST, N.VICMSUFREMET, " +
                        " C.TIPOOPERACAO " +
                        " FROM NFFAT N LEFT JOIN CDCFOP C ON N.CODCFOP = C.CODCFOP WHERE " +
                        " GEROUNFE = 'S' AND " +
                        " DTEMISSAO >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " AND DTEMISSAO <= " + Globals.DtFinal.ToDateString().AsQuoted();

                    _NFFATQuery = Globals.DBSOLUS.CreateQueryableObject<SAF.NFFAT>(STRSql);
                }
                return _NFFATQuery;
            }
            set
            {
                _NFFATQuery = value;
            }
        }
        #endregion

        #region NFFATITEMQuery
        private IQueryable<SAF.NFFATITEM> _NFFATITEMQuery;
        /// <summary>
        /// Items of NFFAT notes with DTEMISSAO in the period, filtered by the CDCFOP operation of
        /// each item's own CODCFOP. GEROUNFE and STATUS are not tested, so the item set is not tied
        /// to the notes NFFATQuery returns. N.TIPOES is copied from the note onto each row.
        /// </summary>
        public IQueryable<SAF.NFFATITEM> NFFATITEMQuery
        {
            get
            {
                if (_NFFATITEMQuery == null)
                {
                    string STRSql =
                         " SELECT " +
                         " I.IDNFFATITEM, I.IDNFFAT, I.CODBARRA, I.DESCRICAO, I.UNIDADE, I.QTDE, I.PRECOVEND, " +
                         " I.VLRTOTAL, I.SITTRIB, I.CODCFOP, I.CODCLI, I.CODPROD, I.ALIQICMS, I.BASEICMS, I.VLRICMS, " +
                         " I.ALIQIPI, I.BASEIPI, I.VLRIPI, I.ALIQSUBST, I.BASESUBST, I.VLRSUBST, I.VLRACRESUNIT, " +
                         " I.VLRDESCUNIT, I.VLRLIQUNIT, I.PERCREDUC, I.STATUS, I.CODNCM, I.BASECOFINS, I.BASEPIS, " +
                         " I.COD_NAT_BC_CRED_COFINS, I.COD_NAT_BC_CRED_PIS, I.COD_TIPO_CREDITO_COFINS, I.COD_TIPO_CREDITO_PIS, " +
                         " I.CODTIPOPRODUTO, I.CSTCOFINS, I.CSTPIS, I.EX_IPI, I.NAT_RECEITA_COFINS, I.NAT_RECEITA_PIS, " +
                         " I.PERCCOFINS, I.PERCPIS, I.VLRCOFINS, I.VLRPIS, I.VLRFRETE, I.VLRSEGURO, I.SETA_TRIB_DIFERIMENTO, " +
                         " I.IND_MOV, I.VL_OPR, I.VLRTOTIMPOSTOS, I.PERCIBPT, I.VLRICMSOP, I.PERCDIF, I.VLRICMSDIF, " +
                         " I.VLRICMSDESON, I.CSTREPASSE, I.VLRTOTIMPOSTOSFED, I.VLRTOTIMPOSTOSEST, I.VLRTOTIMPOSTOSMUN, " +
                         " I.CODCEST, I.ALIQ_FCP, I.OBS, " +
                         " N.TIPOES, C.TIPOOPERACAO, I.BASECOFINS_SEM_ICMS, I.VLRCOFINS_SEM_ICMS, I.BASEPIS_SEM_ICMS, I.VLRPIS_SEM_ICMS " +
                         " FROM NFFATITEM I " +
                         " INNER JOIN NFFAT N ON I.IDNFFAT = N.IDNFFAT " +
                         " LEFT JOIN CDCFOP C ON I.CODCFOP = C.CODCFOP " +
                         " WHERE N.DTEMISSAO >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                         " AND N.DTEMISSAO <= " + Globals.DtFinal.ToDateString().AsQuoted() +
                         " AND " +
                        (
                            tipoOperacao == enmTipoOperacao.AMBOS ?
                            "(C.TIPOOPERACAO = 'C' OR C.TIPOOPERACAO = 'D')" :
                            "C.TIPOOPERACAO = 'D'"
                        );

                    _NFFATITEMQuery = Globals.DBSOLUS.CreateQueryableObject<SAF.NFFATITEM>(STRSql);
                }
                return _NFFATITEMQuery;
            }
            set
            {
                _NFFATITEMQuery = value;
            }
        }
        #endregion

        #region CDCFOPQuery
        private IQueryable<SAF.CDCFOP> _CDCFOPQuery;
        /// <summary>
        /// Distinct CFOP rows used in the period. The first half takes codes from entry items via
        /// CFOP_ENTRADA, bounded by the notes' DTENTRADA. The second takes them from outgoing items
        /// via CODCFOP, bounded by DTEMISSAO. UNION drops a code found in both halves, and neither
        /// half applies the tipoOperacao filter or a status test.
        /// </summary>
        public IQueryable<SAF.CDCFOP> CDCFOPQuery
        {
            get
            {
                if (_CDCFOPQuery == null)
                {
                    _CDCFOPQuery = Globals.DBSOLUS.CreateQueryableObject<SAF.CDCFOP>(
                        " select distinct " +
                        " cfop.CODCFOP, cfop.NATUREZA, cfop.TIPOES, cfop.TIPOOPERACAO " +
                        " from cdcfop cfop " +
                        " inner join nfentradaitem eItem " +
                        " on eItem.CFOP_ENTRADA = cfop.CODCFOP " +
                        " inner join nfentrada eNota " +
                        " on eNota.IDENF = eItem.IDENF " +
                        " where eNota.dtentrada >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " and eNota.dtentrada <= " + Globals.DtFinal.ToDateString().AsQuoted() +
                        " union " +
                        " select distinct " +
                        " cfop.CODCFOP, cfop.NATUREZA, cfop.TIPOES, cfop.TIPOOPERACAO" +
                        " from cdcfop cfop " +
                        " inner join nffatitem fItem " +
                        " on fItem.CODCFOP = cfop.CODCFOP " +
                        " inner join nffat fNota " +
                        " on fNota.IDNFFAT = fItem.IDNFFAT " +
                        " where fNota.dtemissao >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " and fNota.dtemissao <= " + Globals.DtFinal.ToDateString().AsQuoted()
                    );
                }
                return _CDCFOPQuery;
            }
            set
            {
                _CDCFOPQuery = value;
            }
        }
        #endregion

        #region CDPRODUTOS_BASE_CADASTRO
        private IQueryable<SAF.CDPRODUTOS_BASE_CADASTRO_PIS> _CDPRODUTOS_BASE_CADASTRO;
        /// <summary>
        /// This property has no setter, so only Refresh or Dispose can make it rebuild.
        /// </summary>
        public IQueryable<SAF.CDPRODUTOS_BASE_CADASTRO_PIS> CDPRODUTOS_BASE_CADASTRO
        {
            get
            {
                if (_CDPRODUTOS_BASE_CADASTRO == null)
                {
                    // Products are matched to sale items by CODBARRA, not CODPROD. A sale counts
                    // when MODELO_DOC is '2D' with DTMOVTO in the period, or '59' with DTEMISSAO
                    // in the period; other models are ignored. GROUP BY over every selected column
                    // returns each distinct product row once, however many items sold it. Here the
                    // dates are wrapped in literal quotes instead of going through AsQuoted.
                    string strCommand =
                        "SELECT PRODUTO.CODBARRA, PRODUTO.UNIDADE, PRODUTO.CODPROD, " +
                        " PRODUTO.CODTIPOPRODUTO, PRODUTO.CODCSTPIS, PRODUTO.CODCSTCOFINS, " +
                        " PRODUTO.EX_IPI, PRODUTO.NAT_RECEITA_COFINS, PRODUTO.NAT_RECEITA_PIS, " +
                        " PRODUTO.PERCCOFINS, PRODUTO.PERCPIS " +
                        "FROM CDPRODUTOS PRODUTO " +
                        "INNER JOIN VDAPDVITEM VDAITEM ON VDAITEM.CODBARRA = PRODUTO.CODBARRA " +
                        "INNER JOIN VDAPDV VDA ON VDA.IDVDAPDV = VDAITEM.IDVDAPDV " +
                        "WHERE ((VDA.MODELO_DOC = '2D' AND " +
                        "VDA.DTMOVTO BETWEEN '" + Globals.DtInicial.ToDateString() + "' AND '" + Globals.DtFinal.ToDateString() + "' ) OR " +
                        "(VDA.MODELO_DOC = '59' AND " +
                        "VDA.DTEMISSAO BETWEEN '" + Globals.DtInicial.ToDateString() + "' AND '" + Globals.DtFinal.ToDateString() + "' )) AND " +
                        "VDA.TIPO = 1 AND VDA.CODMOVIMENTO = 100 " +
                        "GROUP BY PRODUTO.CODBARRA, PRODUTO.UNIDADE, PRODUTO.CODPROD, " +
                        "PRODUTO.CODTIPOPRODUTO, PRODUTO.CODCSTPIS, PRODUTO.CODCSTCOFINS, " +
                        "PRODUTO.EX_IPI, PRODUTO.NAT_RECEITA_COFINS, PRODUTO.NAT_RECEITA_PIS, " +
                        "PRODUTO.PERCCOFINS, PRODUTO.PERCPIS "; 
                        
                    _CDPRODUTOS_BASE_CADASTRO = Globals.DBSOLUS.CreateQueryableObject<SAF.CDPRODUTOS_BASE_CADASTRO_PIS>(strCommand);                  
                }
                return _CDPRODUTOS_BASE_CADASTRO;
            }            
        }
        #endregion

        #region FIS_CST_COFINS_BASE_CADASTRO
        private IQueryable<SAF.fis_cst_cofins_base_cadastro> _FIS_CST_COFINS_BASE_CADASTRO;
        /// <summary>
        /// Reads the whole fis_cst_cofins table with no date filter, so the result does not depend
        /// on the period. There is no setter; only Refresh or Dispose clear it.
        /// </summary>
        public IQueryable<SAF.fis_cst_cofins_base_cadastro> FIS_CST_COFINS_BASE_CADASTRO
        {
            get
            {
                if (_FIS_CST_COFINS_BASE_CADASTRO == null)
                {
                    string strCommand =
                        "select id_fis_cst_cofins, cod_cst_cofins from fis_cst_cofins";

                    _FIS_CST_COFINS_BASE_CADASTRO = Globals.DBSOLUS.CreateQueryableObject<SAF.fis_cst_cofins_base_cadastro>(strCommand);
                }
                return _FIS_CST_COFINS_BASE_CADASTRO;
            }
        }
        #endregion

        #region FIS_CST_PIS_BASE_CADASTRO
        private IQueryable<SAF.fis_cst_pis_base_cadastro> _FIS_CST_PIS_BASE_CADASTRO;
        /// <summary>
        /// Reads the whole fis_cst_pis table with no date filter, mirroring
        /// FIS_CST_COFINS_BASE_CADASTRO, and likewise only Refresh or Dispose clear it.
        /// </summary>
        public IQueryable<SAF.fis_cst_pis_base_cadastro> FIS_CST_PIS_BASE_CADASTRO
        {
            get
            {
                if (_FIS_CST_PIS_BASE_CADASTRO == null)
                {
                    string strCommand =
                        "select id_fis_cst_pis, cod_cst_pis from fis_cst_pis";

                    _FIS_CST_PIS_BASE_CADASTRO = Globals.DBSOLUS.CreateQueryableObject<SAF.fis_cst_pis_base_cadastro>(strCommand);
                }
                return _FIS_CST_PIS_BASE_CADASTRO;
            }
        }
        #endregion

        #region CDFORNECEDORES_BASE_CADASTRO
        private IQueryable<SAF.CDFORNECEDOR_BASE_CADASTRO_PIS> _CDFORNECEDORES_BASE_CADASTRO;
        /// <summary>
        /// Every CDFORNECEDOR row, with no date or movement filter. CDFORNECEDORESMOVIMENTADOSQuery
        /// is the variant that limits suppliers to those with entry notes in the period.
        /// </summary>
        public IQueryable<SAF.CDFORNECEDOR_BASE_CADASTRO_PIS> CDFORNECEDORES_BASE_CADASTRO
        {
            get
            {
                if (_CDFORNECEDORES_BASE_CADASTRO == null)
                {
                    string STRSql =
                        "SELECT CODFORN, CNPJ, id_fis_doc_icms, id_nf_agrupamento FROM CDFORNECEDOR ";

                    _CDFORNECEDORES_BASE_CADASTRO = Globals.DBSOLUS.CreateQueryableObject<SAF.CDFORNECEDOR_BASE_CADASTRO_PIS>(STRSql);
                }

                return _CDFORNECEDORES_BASE_CADASTRO;
            }

            set
            {
                _CDFORNECEDORES_BASE_CADASTRO = value;
            }
        }
        #endregion

        #region NFENTRADAITEM_BASE_CADASTRO
        private IQueryable<SAF.NFENTRADAITEM_BASE_CADASTRO> _NFENTRADAITEM_BASE_CADASTRO;
        /// <summary>
        /// Same joins, period and tipoOperacao filter as NFENTRADAITEMQuery, but it selects only
        /// the note id and four value columns. The result has one row per qualifying item with no
        /// aggregation, so per-note totals need grouping on IDENF.
        /// </summary>
        public IQueryable<SAF.NFENTRADAITEM_BASE_CADASTRO> NFENTRADAITEM_BASE_CADASTRO
        {
            get
            {
                if (_NFENTRADAITEM_BASE_CADASTRO == null)
                {
                    string STRSql =
                         " SELECT " +
                         " I.IDENF, I.VLRCOFINS, I.VLRPIS, I.VLRPISCRED, I.VLRCOFINSCRED " +
                         " FROM NFENTRADAITEM I " +
                         " INNER JOIN NFENTRADA N ON I.IDENF = N.IDENF " +
                         " INNER JOIN EMPRESA EMP ON N.CODLOJA = EMP.CODLOJA " +
                         " LEFT JOIN CDCFOP C ON I.CFOP_ENTRADA = C.CODCFOP " +
                         " WHERE N.DTENTRADA >= " + Globals.DtInicial.ToDateString().AsQuoted() +
                         " AND N.DTENTRADA <= " + Globals.DtFinal.ToDateString().AsQuoted() +
                         " AND " +
                        (
                            tipoOperacao == enmTipoOperacao.AMBOS ?
                            "(C.TIPOOPERACAO = 'C' OR C.TIPOOPERACAO = 'D')" :
                            "C.TIPOOPERACAO = 'D'"
                        );

                    _NFENTRADAITEM_BASE_CADASTRO = Globals.DBSOLUS.CreateQueryableObject<SAF.NFENTRADAITEM_BASE_CADASTRO>(STRSql);
                }
                return _NFENTRADAITEM_BASE_CADASTRO;
            }
            set
            {
                _NFENTRADAITEM_BASE_CADASTRO = value;
            }
        }
        #endregion

        #region CDPRODUTOSMOVIMENTADOSQuery
        private IQueryable<CDPRODUTOS> _CDPRODUTOSMOVIMENTADOSQuery;
        /// <summary>
        /// Products that moved in the period through any of three sources. Each source is reduced
        /// to a set of CODPROD values, and the combined set is then expanded into full CDPRODUTOS
        /// rows.
        /// </summary>
        public IQueryable<CDPRODUTOS> CDPRODUTOSMOVIMENTADOSQuery
        {
            get
            {
                if (_CDPRODUTOSMOVIMENTADOSQuery == null)
                {
                    // Codes from sale items with CANCELADO = 'N', TIPO 1, CODMOVIMENTO 100 and
                    // DTMOVTO in the period. There is no MODELO_DOC test, and '59' headers are
                    // bounded here by DTMOVTO, unlike the '59' queries above.
                    string STRSqlVDA =
                        " SELECT DISTINCT(I.CODPROD) " +
                        " FROM VDAPDVITEM I " +
                        " INNER JOIN VDAPDV V ON I.IDVDAPDV = V.IDVDAPDV " +
                        " WHERE V.TIPO = 1 AND " +
                        " V.DTMOVTO BETWEEN " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " AND " + Globals.DtFinal.ToDateString().AsQuoted() +
                        " AND " +
                        " V.CODMOVIMENTO = 100 AND I.CANCELADO='N' ";

                    // The inner query picks notes that have at least one item whose CFOP passes
                    // the tipoOperacao filter and whose STATUS is not 'CA'. The outer query then
                    // takes every item's CODPROD on those notes. For example, under DEBITO a note
                    // with item A on a 'D' CFOP and item B on a 'C' CFOP qualifies through A, so
                    // both A's and B's codes are returned. GEROUNFE is not tested here.
                    string STRSqlNFF =
                        " SELECT DISTINCT CODPROD " +
                        " FROM NFFATITEM " +
                        " WHERE IDNFFAT IN ( " +
                        " SELECT DISTINCT(I.IDNFFAT) " +
                        " FROM	NFFATITEM I	" +
                        " INNER JOIN NFFAT N ON I.IDNFFAT = N.IDNFFAT " +
                        " LEFT JOIN CDCFOP C ON I.CODCFOP = C.CODCFOP" +
                        " WHERE N.DTEMISSAO BETWEEN " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " AND " + Globals.DtFinal.ToDateString().AsQuoted() +
                        " AND " +
                        (
                            tipoOperacao == enmTipoOperacao.AMBOS ?
                            "(C.TIPOOPERACAO = 'C' OR C.TIPOOPERACAO = 'D')" :
                            "C.TIPOOPERACAO = 'D'"
                        ) +
                        " AND " +
                        " N.STATUS != 'CA')";

                    // Mirrors STRSqlNFF for entry notes: a note qualifies through any item whose
                    // CFOP_ENTRADA passes the filter, STATUS_NF must differ from 'CA', and every
                    // product on a qualifying note is returned. A null status fails the != test in
                    // SQL, so such notes are left out here and in STRSqlNFF.
                    string STRSqlNFE =
                        " SELECT DISTINCT CODPROD " +
                        " FROM NFENTRADAITEM " +
                        " WHERE IDENF IN ( " +
                        " SELECT DISTINCT(I.IDENF) " +
                        " FROM	NFENTRADAITEM I	" +
                        " INNER JOIN NFENTRADA N ON I.IDENF = N.IDENF " +
                         " LEFT JOIN CDCFOP C ON I.CFOP_ENTRADA = C.CODCFOP" +
                        " WHERE N.DTENTRADA BETWEEN " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " AND " + Globals.DtFinal.ToDateString().AsQuoted() +
                        " AND " +
                        (
                            tipoOperacao == enmTipoOperacao.AMBOS ?
                            "(C.TIPOOPERACAO = 'C' OR C.TIPOOPERACAO = 'D')" :
                            "C.TIPOOPERACAO = 'D'"
                        ) +
                        " AND " +
                        " N.STATUS_NF != 'CA')";

                    // UNION removes codes repeated across the three sources, and the outer
                    // DISTINCT keeps each code once in the derived table CODIGOS.
                    string STRSql =
                        " SELECT DISTINCT(CODIGOS.CODPROD) FROM (" +
                        STRSqlVDA + " UNION " +
                        STRSqlNFF + " UNION " +
                        STRSqlNFE + ") AS CODIGOS ";

                    // Expands the codes into P.* plus the CDALIQUOTA PERCENTUAL as PERCICMS and
                    // the CDNCM code as NCM. The LEFT OUTER JOINs keep a product whose CODALIQ or
                    // IDNCM has no match, with null in those columns. Rows are ordered by CODPROD.
                    string STRSqlFinal =
                        " SELECT P.*, A.PERCENTUAL AS PERCICMS, N.CODNCM AS NCM " +
                        " FROM CDPRODUTOS P " +
                        " LEFT OUTER JOIN CDALIQUOTA A ON P.CODALIQ = A.CODALIQ" +
                        " LEFT OUTER JOIN CDNCM N ON P.IDNCM = N.IDNCM" +
                        " WHERE CODPROD IN (" + STRSql + ") " +
                        " ORDER BY CODPROD";

                    _CDPRODUTOSMOVIMENTADOSQuery = Globals.DBSOLUS.CreateQueryableObject<CDPRODUTOS>(STRSqlFinal);
                }
                return _CDPRODUTOSMOVIMENTADOSQuery;
            }
            set
            {
                _CDPRODUTOSMOVIMENTADOSQuery = value;
            }
        }
        #endregion

        #region CDCLIENTESMOVIMENTADOSQuery
        private IQueryable<SAF.CDCLIENTES> _CDCLIENTESMOVIMENTADOSQuery;
        /// <summary>
        /// Clients of outgoing notes in the period that have at least one item passing the
        /// tipoOperacao filter.
        /// </summary>
        public IQueryable<SAF.CDCLIENTES> CDCLIENTESMOVIMENTADOSQuery
        {
            get
            {
                if (_CDCLIENTESMOVIMENTADOSQuery == null)
                {
                    // A note with TIPOES 'E' must not have STATUS 'CA', while an 'S' note counts
                    // whatever its status. A note with any other or a null TIPOES is excluded.
                    // GEROUNFE is not tested.
                    string STRSqlNFF =
                        " SELECT DISTINCT(N.CODCLI) " +
                        " FROM NFFATITEM I	" +
                        " INNER JOIN NFFAT N ON I.IDNFFAT = N.IDNFFAT " +
                        " LEFT JOIN CDCFOP C ON I.CODCFOP = C.CODCFOP" +
                        " WHERE N.DTEMISSAO BETWEEN " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " AND " + Globals.DtFinal.ToDateString().AsQuoted() +
                        " AND " +
                        (
                            tipoOperacao == enmTipoOperacao.AMBOS ?
                            "(C.TIPOOPERACAO = 'C' OR C.TIPOOPERACAO = 'D')" :
                            "C.TIPOOPERACAO = 'D'"
                        ) +
                        " AND " +
                        " ((N.TIPOES = 'E' AND N.STATUS != 'CA') OR N.TIPOES = 'S')";

                    // The movement list feeds an IN subquery, so each client appears once however
                    // many notes it has. Rows are ordered by CODCLI.
                    string STRSql =
                        " SELECT " +
                        " CODCLI, TIPOJURFIS, RAZAOSOCIAL, FANTASIA, CNPJ, IE, CPF, RG, ENDERECO, " +
                        " COMPLEMENTO, BAIRRO, CIDADE, ESTADO, INATIVO, NRCASA, CODIBGE_MUNICIPIO, " +
                        " CODPAIS, INSCRICAO_SUFRAMA, CODBACEN, PRODUTOR_RURAL " +
                        " FROM CDCLIENTES WHERE CODCLI IN (" + STRSqlNFF + ") ORDER BY CODCLI";

                    _CDCLIENTESMOVIMENTADOSQuery = Globals.DBSOLUS.CreateQueryableObject<SAF.CDCLIENTES>(STRSql);
                }
                return _CDCLIENTESMOVIMENTADOSQuery;
            }
            set
            {
                _CDCLIENTESMOVIMENTADOSQuery = value;
            }
        }
        #endregion

        #region CDFORNECEDORESMOVIMENTADOSQuery
        private IQueryable<SAF.CDFORNECEDOR> _CDFORNECEDORESMOVIMENTADOSQuery;
        /// <summary>
        /// Suppliers of entry notes in the period that have STATUS_NF other than 'CA' and at least
        /// one item whose CFOP_ENTRADA passes the tipoOperacao filter. Each supplier appears once
        /// because the list feeds an IN subquery, and rows are ordered by CODFORN.
        /// </summary>
        public IQueryable<SAF.CDFORNECEDOR> CDFORNECEDORESMOVIMENTADOSQuery
        {
            get
            {
                if (_CDFORNECEDORESMOVIMENTADOSQuery == null)
                {
                    string STRSqlNFE =
                        " SELECT DISTINCT(N.CODFORN) " +
                        " FROM NFENTRADAITEM I	" +
                        " INNER JOIN NFENTRADA N ON I.IDENF = N.IDENF " +
                        " LEFT JOIN CDCFOP C ON I.CFOP_ENTRADA = C.CODCFOP" +
                        " WHERE N.DTENTRADA BETWEEN " + Globals.DtInicial.ToDateString().AsQuoted() +
                        " AND " + Globals.DtFinal.ToDateString().AsQuoted() +
                        " AND " +
                        (
                            tipoOperacao == enmTipoOperacao.AMBOS ?
                            "(C.TIPOOPERACAO = 'C' OR C.TIPOOPERACAO = 'D')" :
                            "C.TIPOOPERACAO = 'D'"
                        ) +
                        " AND " +
                        " N.STATUS_NF != 'CA'";

                    string STRSql =
                        " SELECT " +
                        " CODFORN, TIPOJURFIS, RAZAOSOCIAL, FANTASIA, CNPJ, IE, CPF, RG, ENDERECO, BAIRRO, " +
                        " ESTADO, INATIVO, NRCASA, CODIBGE_MUNICIPIO, CODPAIS, id_fis_doc_icms, INSCRICAO_SUFRAMA, " +
                        " CODBACEN, id_nf_agrupamento " +
                        " FROM CDFORNECEDOR WHERE CODFORN IN (" + STRSqlNFE + ") ORDER BY CODFORN";

                    _CDFORNECEDORESMOVIMENTADOSQuery = Globals.DBSOLUS.CreateQueryableObject<SAF.CDFORNECEDOR>(STRSql);
                }
                return _CDFORNECEDORESMOVIMENTADOSQuery;
            }
            set
            {
                _CDFORNECEDORESMOVIMENTADOSQuery = value;
            }
        }
        #endregion

        #region MAPARESUMOFALTANTEQuery
        private IQueryable<MAPARESUMO_FALTANTE> _MAPARESUMOFALTANTEQuery;
        /// <summary>
        /// One row per PDV, movement date and ECF number found among the period's sales, with the
        /// matching CDMAPARESUMO data alongside.
        /// </summary>
        public IQueryable<MAPARESUMO_FALTANTE> MAPARESUMOFALTANTEQuery
        {
            get
            {
                if (_MAPARESUMOFALTANTEQuery == null)
                {
                    // CDECFS is matched by both serial number and model, and the INNER JOIN drops
                    // sales with no such ECF row. The LEFT JOIN leaves M's columns null when no
                    // summary exists for that PDV, date and ECF number. Rows with and without a
                    // summary are both returned, so a null IDMAPA is what marks the unmatched
                    // ones. GROUP BY collapses a day's many sales into one row.
                    string STRSQL =
                        "SELECT " +
                        " V.CODPDV AS PDV, V.DTMOVTO AS DTMAPA, E.NUMECF AS NRECF, M.ID AS IDMAPA, M.COOFINAL, M.COREINICIO, " +
                        " M.GTTOTAL, M.NRREDUC, M.TOTBRUTO " +
                        " FROM VDAPDV V " +
                        " INNER JOIN CDECFS E ON (V.NUMSERIEECF = E.NUMSERIE AND V.MODELOECF = E.MODELO) " +
                        " LEFT JOIN CDMAPARESUMO M ON (V.CODPDV = M.PDV AND V.DTMOVTO = M.DTMAPA AND E.NUMECF = M.NRECF) " +
                        " WHERE	V.DTMOVTO BETWEEN " + Globals.DtInicial.ToDateString().AsQuoted() + " AND " + Globals.DtFinal.ToDateString().AsQuoted() +
                        " AND " +
                        " V.TIPO = 1 AND V.CODMOVIMENTO = 100 " +
                        " GROUP BY V.CODPDV, V.DTMOVTO, E.NUMECF, M.ID, M.COOFINAL, M.COREINICIO, M.GTTOTAL, M.NRREDUC, M.TOTBRUTO " +
                        " ORDER BY V.CODPDV, V.DTMOVTO ";

                    _MAPARESUMOFALTANTEQuery = Globals.DBSOLUS.CreateQueryableObject<MAPARESUMO_FALTANTE>(STRSQL);
                }
                return _MAPARESUMOFALTANTEQuery;
            }
            set
            {
                _MAPARESUMOFALTANTEQuery = value;
            }
        }
        #endregion

        #region MAPARESUMOQuery
        private IQueryable<MAPARESUMO> _MAPARESUMOQuery;
        /// <summary>
        /// Summary rows dated in the period with TOTLIQ above zero, ordered by date and then PDV.
        /// CDECFS is matched on NUMECF alone, so if several ECF rows share a number the summary row
        /// repeats once per match. A summary keeps null ECF columns when none matches.
        /// </summary>
        public IQueryable<MAPARESUMO> MAPARESUMOQuery
        {
            get
            {
                if (_MAPARESUMOQuery == null)
                {
                    string STRSQL =
                         "SELECT M.*, E.NUMSERIE, E.MARCA, E.MODELO FROM CDMAPARESUMO M " +
                         " LEFT JOIN CDECFS E ON M.NRECF = E.NUMECF " +
                         " WHERE	M.DTMAPA BETWEEN " + Globals.DtInicial.ToDateString().AsQuoted() +
                         " AND " + Globals.DtFinal.ToDateString().AsQuoted() +
                         " AND M.TOTLIQ > 0 " +
                         " ORDER BY M.DTMAPA, M.PDV";

                    _MAPARESUMOQuery = Globals.DBSOLUS.CreateQueryableObject<MAPARESUMO>(STRSQL);
                }
                return _MAPARESUMOQuery;
            }
            set
            {
                _MAPARESUMOQuery = value;
            }
        }
        #endregion

        /// <summary>
        /// Clears every cached query by delegating to Dispose. The instance stays usable, because
        /// each getter rebuilds its SQL from the current period and tipoOperacao on its next read.
        /// </summary>
        public void Refresh()
        {
            this.Dispose();
        }

        /// <summary>
        /// Clears only the moved-products cache. A later read of that query picks up new dates or a
        /// new tipoOperacao, while every other query keeps its cached instance.
        /// </summary>
        public void RefreshProdutosMovimentados()
        {
            _CDPRODUTOSMOVIMENTADOSQuery = null;
        }

        /// <summary>
        /// Calls Dispose on nothing. It only nulls every query field so that the next read of any
        /// property rebuilds it, and _tipoOperacao keeps its value. The object can still be read
        /// after this call, since each getter rebuilds on null.
        /// </summary>
        public void Dispose()
        {
            _VDAPDVQuery = null;
            _VDAPDVQuery59 = null;
            _VDAPDVITEMQuery = null;
            _VDAPDVITEM59Query = null;
            _NFENTRADAQuery = null;
            _NFENTRADAITEMQuery = null;
            _NFFATQuery = null;
            _NFFATITEMQuery = null;
            _CDCFOPQuery = null;
            _CDPRODUTOSMOVIMENTADOSQuery = null;
            _CDCLIENTESMOVIMENTADOSQuery = null;
            _CDFORNECEDORESMOVIMENTADOSQuery = null;
            _MAPARESUMOFALTANTEQuery = null;
            _MAPARESUMOQuery = null;

            // The five base-registry caches are cleared too. CDPRODUTOS_BASE_CADASTRO and the two
            // fis_cst queries have no setters, so this method and Refresh, which calls it, are the
            // only way to force them to rebuild.
            _CDPRODUTOS_BASE_CADASTRO = null;
            _FIS_CST_COFINS_BASE_CADASTRO = null;
            _FIS_CST_PIS_BASE_CADASTRO = null;
            _CDFORNECEDORES_BASE_CADASTRO = null;
            _NFENTRADAITEM_BASE_CADASTRO = null;
        }
    }
}
