/*
 * Imports product tax settings from the external database into the local product-tax table in two
 * steps that share the `_dtExterno` field. `PreencheDataTablePerfisProdutos` runs one SQL batch
 * that resolves each product's CFOP, NCM, ICMS, PIS and COFINS data and its matching profiles,
 * keeping only rows changed inside a date window. `ValidaPerfisFiscais` must run after it: it
 * walks the loaded rows, reports each product whose required fields came back as the -1 sentinel,
 * and passes complete rows to `InserirProdutoTributacao`. That method replaces the product's row
 * in `cad_produto_tributacao` on `_dbConnSolus`, and any failure there is reported and the next
 * row is still processed.
 */
using Draberix.Framework.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Fills `_dtExterno` with one row per product and tax combination whose change time falls
        /// between the two dates. Both dates are written into the SQL as invariant
        /// "yyyy-MM-dd'T'HH:mm:ss" text, so the comparison does not depend on the machine's
        /// culture. The batch first computes two variables: the id of the 'Simples Nacional'
        /// regime, and the company's regime taken from EMPRESA.REGIME_TRIBUTACAO. In that mapping 1
        /// gives Simples Nacional, 2 gives the sublimit-excess regime, and 3 gives Lucro Presumido
        /// when REGIME_INCIDENCIA is 'LP' and Lucro Real otherwise. Any other value gives NULL.
        /// </summary>
        private bool PreencheDataTablePerfisProdutos(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // When `_integra` is set, inactive products are left out of the result; otherwise the
            // `inativo` field is used with whatever value it already holds.
            if (_integra)
            {
                // The trailing "and" is required because this text is placed directly in front of
                // the parenthesised date-window conditions in the WHERE clause.
                inativo = "isnull(p.INATIVO, '') != 's' and";
            }

            // Join rules in the batch: NCM matches on code plus TIPI exception, with a blank, ','
            // or '.' EX_IPI counted as 0. The tax row comes from CODTRIBSN when the company regime
            // equals Simples and from CODTRIB otherwise. The ICMS rate letters are translated to
            // totalizer codes, for example 'TB' to 'TI02' and 'I' to 'II01'. This is done
            // separately for the entry, exit and ECF rates, and only the ECF values are selected.
            // Revenue-nature codes are left-padded to three digits, so '5' becomes '005'.
            try
            {
                // Missing ids and codes come back as -1 and missing percentages as 0, and
                // `ValidaPerfisFiscais` checks these sentinels. The ICMS code drops the first
                // character of SITTRIB, except for Simples codes shorter than four characters. For
                // example '0102' becomes '102', while a non-Simples '000' becomes '00'. The PIS
                // and COFINS revenue-nature codes are kept only for CST 4 to 9 and are -1
                // otherwise. `dtalter` combines the DTALTER day with the HRALTER time, and a
                // missing value becomes 1900-01-01.
                string mySql = "declare @id_simples_nacional integer, @id_tributacao_empresa integer;\n" +
                "set @id_simples_nacional = (select top 1 id_regime_tributacao from " + BdSolusComplemento + "fis_regime_tributacao where descricao='Simples Nacional');\n" +
                "set @id_tributacao_empresa = (select top 1 case isnull(REGIME_TRIBUTACAO, 0)" +
                "when 1 then @id_simples_nacional \n" +
                "when 2 then (select id_regime_tributacao from " + BdSolusComplemento + "fis_regime_tributacao where descricao='Simples Nacional - excesso sublimite de receita bruta')\n" +
                "when 3 then (case REGIME_INCIDENCIA\n" +
                "when 'LP' then (select id_regime_tributacao from " + BdSolusComplemento + "fis_regime_tributacao where descricao='Lucro Presumido')\n" +
                "else (select id_regime_tributacao from " + BdSolusComplemento + "fis_regime_tributacao where descricao='Lucro Real')\n" +
                "end)\n" +
                "else NULL end as reg_trib FROM EMPRESA);\n" +
                "select distinct \n" +
                "@id_simples_nacional as id_simples_nacional, @id_tributacao_empresa as id_regime, \n" +
                "isnull(p1.id_produto, -1) as id_produto, p.CODBARRA, p.DESCRICAO, \n" +
                "isnull(fc.cod_cfop, -1) as cfop, \n" +
                "isnull(fncm.cod_ncm, -1) as ncm, \n" +
                "isnull(fncm.excecao_tipi, -1) as ex_tipi, \n" +
                "isnull(fncm.perc_aliquota_nacional, 0) as perc_aliquota_nacional, \n" +
                "isnull(fncm.perc_aliquota_importado, 0) as perc_aliquota_importado,  \n" +
                "isnull(fncm.perc_aliquota_estadual, 0) as perc_aliquota_estadual, \n" +
                "isnull(fncm.perc_aliquota_municipal, 0) as perc_aliquota_municipal,  \n" +
                "isnull(pic.id_perfil_icms, -1) as perfil_icms, \n" +
                "isnull(T.ORIGEM, -1) as cod_origem_icms, \n" +
                "isnull(case T.SIMPLESNACIONAL when 'S' then \n" +
                "(case when len(t.SITTRIB) = 4 then substring(t.SITTRIB, 2, len(t.SITTRIB)-1) \n" +
                "else t.SITTRIB end) \n" +
                "else substring(t.SITTRIB, 2, len(t.SITTRIB)-1) end, -1) as cod_tributacao_icms, \n" +
                "isnull(ai_ecf.id_aliquota_icms, -1) as id_aliquota_icms, \n" +
                "isnull(ai_ecf.perc_aliquota_icms, 0) as perc_aliquota_icms, \n" +
                "isnull(ai_ecf.cod_tot_parcial, -1) as cod_tot_parcial, \n" +
                "isnull(pp.id_perfil_pis,-1) as perfil_pis, \n" +
                "isnull(cp.cod_cst_pis, -1) as cst_pis, \n" +
                "isnull(ap.id_aliquota_pis, -1) as id_aliquota_pis, \n" +
                "isnull(ap.perc_aliquota_pis, 0) as perc_aliquota_pis, \n" +
                "case  when cp.cod_cst_pis between 4 and 9 then npn.cod_natureza_receita_pis_cofins else -1 end as cod_natureza_receita_pis, \n" +
                "isnull(pc.id_perfil_cofins,-1) as perfil_cofins, \n" +
                "isnull(cc.cod_cst_cofins, -1) as cst_cofins, \n" +
                "isnull(ac.id_aliquota_cofins, -1) as id_aliquota_cofins, \n" +
                "isnull(ac.perc_aliquota_cofins, 0) as perc_aliquota_cofins,  \n" +
                "case  when cc.cod_cst_cofins between 4 and 9 then ncn.cod_natureza_receita_pis_cofins else -1 end as cod_natureza_receita_cofins, \n" +
                "isnull(DATEADD(day, DATEDIFF(day,'19000101',p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter, \n" +
                "p.modbcicms as mod_bc_icms, p.modbcicmsst as mod_bc_icms_st, p.motivodesonicms as motivo_deson_icms, p.percaliqsubtribnf as perc_aliquota_icms_st, p.percaliqsubtrib as perc_aliquota_mva, p.percreduc as perc_aliquota_reducao_bc_icms, p.percicmsdeson as perc_aliquota_icms_deson \n" +
                "from CDPRODUTOS p \n" +
                "left join " + BdSolusComplemento + "cad_produto p1 on p1.id_produto = p.CODPROD \n" +
                "left join CDNCM ncm on p.IDNCM = ncm.IDNCM \n" +
                "left join " + BdSolusComplemento + "fis_ncm fncm on \n" +
                "fncm.cod_ncm = ncm.CODNCM \n" +
                "and case ltrim(rtrim(isnull(p.EX_IPI, ''))) \n" +
                "when '' then 0 when ',' then 0 when '.' then 0 \n" +
                "else cast(ltrim(rtrim(isnull(p.EX_IPI, 0))) as int) end = \n" +
                "case ltrim(rtrim(isnull(fncm.excecao_tipi, ''))) when '' then 0 else cast(isnull(fncm.excecao_tipi, 0) as int) end \n" +
                "left join CDALIQUOTA a ON P.CODALIQ = a.CODALIQ or P.CODALIQNF = a.CODALIQ or P.CODALIQECF = a.CODALIQ \n" +
                "left join CDTRIBUTACAO T ON (case isnull(@id_tributacao_empresa, 0) \n" +
                "when @id_simples_nacional then p.CODTRIBSN else p.CODTRIB end) = T.CODTRIB \n" +
                "left join CDCFOP c on isnull(P.CODCFOP, -1) = isnull(c.CODCFOP, -1) \n" +
                "left join " + BdSolusComplemento + "fis_cfop fc on isnull(p.CODCFOP, -1) = isnull(fc.cod_cfop, -1) \n" +
                "left join FIS_CST_PIS cp ON p.CODCSTPIS = cp.id_fis_cst_pis \n" +
                "left join fis_natureza_receita_pis_cofins np ON p.NAT_RECEITA_PIS = np.id_fis_natureza_receita_pis_cofins \n" +
                "left join " + BdSolusComplemento + "fis_aliquota_pis ap ON isnull(p.PERCPIS, 0) = isnull(ap.perc_aliquota_pis, 0) \n" +
                "left join " + BdSolusComplemento + "fis_natureza_receita_pis_cofins npn \n" +
                "on ltrim(rtrim(right('000' + np.COD_FIS_NATUREZA_RECEITA_PIS_COFINS, 3))) = ltrim(rtrim(npn.cod_natureza_receita_pis_cofins)) \n" +
                "and ltrim(rtrim(np.cst_fis_natureza_receita_pis_cofins)) = ltrim(rtrim(npn.cod_cst_pis)) \n" +
                "left join " + BdSolusComplemento + "cad_perfil_pis pp on \n" +
                "pp.cod_cst_pis_saida = cp.cod_cst_pis \n" +
                "and pp.tipo_entrada_saida = isnull(cp.TIPOES, 'S') \n" +
                "and pp.id_aliquota_pis_saida = ap.id_aliquota_pis \n" +
                "and isnull(pp.id_fis_natureza_receita_pis,-1) = isnull(npn.id_fis_natureza_receita_pis_cofins, -1) \n" +
                "left join FIS_CST_COFINS cc ON p.CODCSTCOFINS = cc.id_fis_cst_cofins \n" +
                "left join fis_natureza_receita_pis_cofins nc ON p.NAT_RECEITA_COFINS = nc.id_fis_natureza_receita_pis_cofins \n" +
                "left join " + BdSolusComplemento + "fis_aliquota_cofins ac ON isnull(p.PERCCOFINS, 0) = isnull(ac.perc_aliquota_cofins, 0) \n" +
                "left join " + BdSolusComplemento + "fis_natureza_receita_pis_cofins ncn \n" +
                "on ltrim(rtrim(right('000' + nc.COD_FIS_NATUREZA_RECEITA_PIS_COFINS, 3))) = ltrim(rtrim(ncn.cod_natureza_receita_pis_cofins)) \n" +
                "and ltrim(rtrim(nc.cst_fis_natureza_receita_pis_cofins)) = ltrim(rtrim(ncn.cod_cst_cofins)) \n" +
                "left join " + BdSolusComplemento + "cad_perfil_cofins pc on \n" +
                "pc.cod_cst_cofins_saida = cc.COD_CST_COFINS \n" +
                "and pc.tipo_entrada_saida = isnull(cc.TIPOES, 'S') \n" +
                "and pc.id_aliquota_cofins_saida = ac.id_aliquota_cofins \n" +
                "and isnull(pc.id_fis_natureza_receita_cofins,-1) = isnull(ncn.id_fis_natureza_receita_pis_cofins,-1) \n" +
                "left join CDALIQUOTA a_ent on p.CODALIQ = a_ent.CODALIQ \n" +
                "left join " + BdSolusComplemento + "fis_aliquota_icms ai_ent ON CASE a_ent.DESCRECF \n" +
                "when 'TA' then 'TI01' when 'TB' then 'TI02' when 'TC' then 'TI03' when 'TD' then 'TI04' \n" +
                "when 'TE' then 'TI05' when 'TF' then 'TI06' when 'TG' then 'TI07' when 'TH' then 'TI08' \n" +
                "when 'TI' then 'TI09' when 'TJ' then 'TI10' when 'TK' then 'TI11' when 'TL' then 'TI12' \n" +
                "when 'TM' then 'TI13' when 'TN' then 'TI14' when 'TO' then 'TI15' when 'TP' then 'TI16' \n" +
                "when 'I' then 'II01' when 'N' then 'NI01' when 'F' then 'FI01' else null end = ai_ent.cod_tot_parcial \n" +
                "left join CDALIQUOTA a_sai on p.CODALIQNF = a_sai.CODALIQ \n" +
                "left join " + BdSolusComplemento + "fis_aliquota_icms ai_sai ON CASE a_sai.DESCRECF \n" +
                "when 'TA' then 'TI01' when 'TB' then 'TI02' when 'TC' then 'TI03' when 'TD' then 'TI04' \n" +
                "when 'TE' then 'TI05' when 'TF' then 'TI06' when 'TG' then 'TI07' when 'TH' then 'TI08' \n" +
                "when 'TI' then 'TI09' when 'TJ' then 'TI10' when 'TK' then 'TI11' when 'TL' then 'TI12' \n" +
                "when 'TM' then 'TI13' when 'TN' then 'TI14' when 'TO' then 'TI15' when 'TP' then 'TI16' \n" +
                "when 'I' then 'II01' when 'N' then 'NI01' when 'F' then 'FI01' else null end = ai_sai.cod_tot_parcial \n" +
                "left join CDALIQUOTA a_ecf on p.CODALIQECF = a_ecf.CODALIQ \n" +
                "left join " + BdSolusComplemento + "fis_aliquota_icms ai_ecf ON CASE a_ecf.DESCRECF \n" +
                "when 'TA' then 'TI01' when 'TB' then 'TI02' when 'TC' then 'TI03' when 'TD' then 'TI04' \n" +
                "when 'TE' then 'TI05' when 'TF' then 'TI06' when 'TG' then 'TI07' when 'TH' then 'TI08' \n" +
                "when 'TI' then 'TI09' when 'TJ' then 'TI10' when 'TK' then 'TI11' when 'TL' then 'TI12' \n" +
                "when 'TM' then 'TI13' when 'TN' then 'TI14' when 'TO' then 'TI15' when 'TP' then 'TI16' \n" +
                "when 'I' then 'II01' when 'N' then 'NI01' when 'F' then 'FI01' else null end =  ai_ecf.cod_tot_parcial \n" +
                "left join " + BdSolusComplemento + "cad_perfil_icms_st st on \n" +
                "isnull(p.PERCALIQSUBTRIBNF,0) = st.perc_aliquota_icms_st \n" +
                "and isnull(p.PERCREDUCST,0) = st.perc_aliquota_reducao_bc_icms_st \n" +
                "and isnull(p.PERCALIQSUBTRIB,0) = st.perc_aliquota_mva \n" +
                "left join " + BdSolusComplemento + "cad_perfil_icms pic on \n" +
                "pic.cod_origem_icms = t.origem and pic.id_aliquota_icms_entrada = ai_ent.id_aliquota_icms \n" +
                "and pic.id_aliquota_icms_saida = ai_sai.id_aliquota_icms \n" +
                "and pic.id_aliquota_icms_ecf = ai_ecf.id_aliquota_icms \n" +
                "and case when (t.REDDENTRO = 'S' or t.REDFORA = 'S') then isnull(p.PERCREDUC, 0) \n" +
                "else 0 end = pic.perc_aliquota_reducao_bc_icms \n" +
                "and case t.SIMPLESNACIONAL \n" +
                "when 'S' then (case \n" +
                "when len(t.SITTRIB) = 4 then substring(t.SITTRIB, 2, len(t.SITTRIB)-1) \n" +
                "else t.SITTRIB end) \n" +
                "else substring(t.SITTRIB, 2, len(t.SITTRIB)-1) end = pic.cod_tributacao_icms \n" +
                "where " + inativo + "((isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between \n" +
                "'" + dtUltimoImportacaoProduto.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "' and '" + dtUltimoEnvioProduto.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "') \n" +
                "or (isnull(dateadd(day, datediff(day,'19000101',a.DTALTER), cast(a.hralter as datetime2(7))), cast('01-01-1900' as datetime))  between \n" +
                "'" + dtUltimoImportacaoProduto.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "' and '" + dtUltimoEnvioProduto.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "') \n" +
                "or (isnull(dateadd(day, datediff(day,'19000101',t.DTALTER), cast(t.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between \n" +
                "'" + dtUltimoImportacaoProduto.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "' and '" + dtUltimoEnvioProduto.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "') \n" +
                "or (isnull(dateadd(day, datediff(day,'19000101',ncm.DTALTER), cast(ncm.HALTER as datetime2(7))), cast('01-01-1900' as datetime)) between \n" +
                "'" + dtUltimoImportacaoProduto.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "' and '" + dtUltimoEnvioProduto.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "') \n" +
                "or (isnull(dateadd(day, datediff(day,'19000101',c.DTALTER), cast(c.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between \n" +
                "'" + dtUltimoImportacaoProduto.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "' and '" + dtUltimoEnvioProduto.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "')) \n";

                // Clearing the field first means a failed query leaves it null instead of holding
                // the previous result, and `ValidaPerfisFiscais` reports a null table as a general
                // failure.
                _dtExterno = null;
                // A product passes the window if its own change time falls inside it, or if that
                // of its rate, tax, NCM or CFOP row does; BETWEEN includes both ends. The rate
                // table joins on any of three codes, so DISTINCT collapses the repeated rows this
                // produces.
                _dtExterno = _dbConnExterno.GetDataTable(mySql);

                return true;
            }
            catch (Exception e)
            {
                // Every failure is rethrown with a generic message and the original exception as
                // the inner exception, so the method never returns false.
                throw new Exception("Erro na consulta no banco de dados.", e);
            }
        }
        /// <summary>
        /// `etapa` is the progress label shown for each row. Each row is checked for sentinel
        /// values, and then either reported as an error or written to the local table.
        /// </summary>
        private void ValidaPerfisFiscais(string etapa)
        {
            if (_dtExterno != null)
            {
                int i = 0;
                // `mim` is the total row count, used as the denominator in the "i of mim" progress
                // message.
                int mim = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    i++;
                    EditarMsgEtapa(etapa, i, mim);
                    var camposFaltantes = new List<string>();

                    int id_simples_nacional = Convert.ToInt32(dr["id_simples_nacional"]);
                    // A company with no matching regime yields NULL here, which becomes 0. That
                    // cannot equal the Simples id, so the ICMS label falls back to CST.
                    int id_regime = dr["id_regime"] == DBNull.Value ? 0 : Convert.ToInt32(dr["id_regime"]);
                    int id_produto = Convert.ToInt32(dr["id_produto"]);
                    string codBarra = Convert.ToString(dr["CODBARRA"]);
                    string produtoDescricao = Convert.ToString(dr["DESCRICAO"]);

                    // The label for a missing ICMS code depends on the company regime. For
                    // example, if both ids are 5 the message says "CSOSN; ", and otherwise it says
                    // "CST de ICMS; ".
                    string csosn = id_simples_nacional == id_regime ? "CSOSN; " : "CST de ICMS; ";
                    string cfop = "CFOP; ";
                    string ncm = "NCM; ";
                    string alqIcms = "Alíquotas de ICMS; ";
                    string pis = "PIS; ";
                    string cofins = "COFINS; ";

                    // The query returns -1 when no CFOP, NCM, rate or CST row matched, so each
                    // value is compared against that sentinel below, as text or as a number
                    // depending on how it was read.
                    string _cfop = dr["cfop"].AsString().Trim();
                    string _ncm = dr["ncm"].AsString().Trim();
                    int _origemICMS = Convert.ToInt32(dr["cod_origem_icms"]);
                    string _csosn_cstICMS = Convert.ToString(dr["cod_tributacao_icms"]);
                    int _alqIcms = Convert.ToInt32(dr["id_aliquota_icms"]);
                    string _alqIcms2 = dr["cod_tot_parcial"].AsString();
                    string _pis = Convert.ToString(dr["cst_pis"]).Trim();
                    int _alqPIS = Convert.ToInt32(dr["id_aliquota_pis"]);
                    string _cofins = Convert.ToString(dr["cst_cofins"]).Trim();
                    int _alqCofins = Convert.ToInt32(dr["id_aliquota_cofins"]);

                    if (_cfop.Equals("-1"))
                    {
                        camposFaltantes.Add(cfop);
                    }
                    // The ICMS tax situation is incomplete when either the origin or the tax code
                    // failed to resolve.
                    if (_origemICMS == -1 || _csosn_cstICMS == "-1")
                    {
                        camposFaltantes.Add(csosn);
                    }
                    // The ICMS rate needs both the rate id and its totalizer code, and those come
                    // from the same ECF rate row.
                    if (_alqIcms == -1 || _alqIcms2.Equals("-1"))
                    {
                        camposFaltantes.Add(alqIcms);
                    }
                    // PIS needs both its CST and a rate whose percentage matched the product's
                    // PERCPIS; COFINS below follows the same rule.
                    if (_pis.Equals("-1") || _alqPIS == -1)
                    {
                        camposFaltantes.Add(pis);
                    }
                    if (_cofins.Equals("-1") || _alqCofins == -1)
                    {
                        camposFaltantes.Add(cofins);
                    }

                    // An id of -1 means the product has no row in the complement database's
                    // `cad_produto`. Such rows are skipped silently, with neither an error nor an
                    // insert.
                    if (id_produto != -1)
                    {
                        if (camposFaltantes.Count > 0)
                        {
                            // The error count grows once per product row, not once per missing
                            // field.
                            _errorCount++;
                            // The labels are joined in check order, so a row missing CFOP and PIS
                            // produces "CFOP; PIS; ".
                            string camposFaltantesStr = "";
                            foreach (string campo in camposFaltantes)
                            {
                                camposFaltantesStr += campo;
                            }

                            TratarErro(strErroProdutos, id_produto.ToString(), produtoDescricao, camposFaltantesStr, codBarra);
                        }
                        else if (validarErroProduto(id_produto))
                        {
                            InserirProdutoTributacao(dr);
                        }
                    }
                }
            }
            else
            {
                // A null table, from a query that never loaded, produces a single general error
                // entry instead of per-product messages.
                TratarErro(strErroProdutos, "", "Produto Fiscal", "Não foi possível importar os perfis fiscais de produtos.", "");
            }
        }

        /// <summary>
        /// Replaces the product's entry in `cad_produto_tributacao` by running the delete and the
        /// insert in one command, so the product ends with exactly the values of this row. Every
        /// column is copied from the query row by alias. An exception is reported without being
        /// rethrown, so one bad product does not stop the loop in `ValidaPerfisFiscais`.
        /// </summary>
        private void InserirProdutoTributacao(DataRow dr)
        {
            try
            {
                // The insert uses `@datahora_alteracao` for both `datahora_insercao` and
                // `datahora_alteracao`, so both columns receive the source change time.
                string commandText = "delete from cad_produto_tributacao where id_produto = @id_produto; \n" +
                "insert into cad_produto_tributacao \n" +
                "(id_empresa,id_produto,cod_cfop,cod_ncm,excecao_tipi,id_perfil_fiscal,id_perfil_icms ,cod_origem_icms ,cod_tributacao ,id_aliquota_icms,perc_aliquota_icms,cod_tot_parcial,id_perfil_pis,cod_cst_pis,id_aliquota_pis,perc_aliquota_pis,cod_natureza_receita_pis,id_perfil_cofins,cod_cst_cofins,id_aliquota_cofins,perc_aliquota_cofins,cod_natureza_receita_cofins,perc_aliquota_nacional,perc_aliquota_importado,perc_aliquota_estadual,perc_aliquota_municipal,datahora_insercao,datahora_alteracao, mod_bc_icms, mod_bc_icms_st, motivo_deson_icms, perc_aliquota_icms_st, perc_aliquota_mva, perc_aliquota_reducao_bc_icms, perc_aliquota_icms_deson, vlr_icms_deson, vlr_icms_st) values \n" +
                "(@id_empresa, @id_produto, @cod_cfop, @cod_ncm, @excecao_tipi, @id_perfil_fiscal, @id_perfil_icms, @cod_origem_icms , @cod_tributacao , @id_aliquota_icms, @perc_aliquota_icms, @cod_tot_parcial, @id_perfil_pis, @cod_cst_pis, @id_aliquota_pis, @perc_aliquota_pis, @cod_natureza_receita_pis, @id_perfil_cofins, @cod_cst_cofins, @id_aliquota_cofins, @perc_aliquota_cofins, @cod_natureza_receita_cofins, @perc_aliquota_nacional, @perc_aliquota_importado, @perc_aliquota_estadual, @perc_aliquota_municipal, @datahora_alteracao, @datahora_alteracao, @mod_bc_icms, @mod_bc_icms_st, @motivo_deson_icms, @perc_aliquota_icms_st, @perc_aliquota_mva, @perc_aliquota_reducao_bc_icms, @perc_aliquota_icms_deson, @vlr_icms_deson, @vlr_icms_st)  \n";

                DatabaseCommand c = new DatabaseCommand(_dbConnSolus)
                {
                    CommandText = commandText
                };

                // The company id comes from the class field, not from the query row.
                c.Parameters["@id_empresa"] = ID_Empresa;
                // The same `@id_produto` drives both the delete and the insert.
                c.Parameters["@id_produto"] = dr["id_produto"];
                c.Parameters["@cod_cfop"] = dr["cfop"];
                c.Parameters["@cod_ncm"] = dr["ncm"];
                c.Parameters["@excecao_tipi"] = dr["ex_tipi"];
                // The fiscal profile is always stored as -1; only the ICMS, PIS and COFINS
                // profiles are resolved by the query.
                c.Parameters["@id_perfil_fiscal"] = -1;
                c.Parameters["@id_perfil_icms"] = dr["perfil_icms"];
                c.Parameters["@cod_origem_icms"] = dr["cod_origem_icms"];
                c.Parameters["@cod_tributacao"] = dr["cod_tributacao_icms"];
                c.Parameters["@id_aliquota_icms"] = dr["id_aliquota_icms"];
                c.Parameters["@perc_aliquota_icms"] = dr["perc_aliquota_icms"];
                // This is the ECF totalizer code produced by the translation of rate letters in
                // the query, such as 'TI02'.
                c.Parameters["@cod_tot_parcial"] = dr["cod_tot_parcial"];
                c.Parameters["@id_perfil_pis"] = dr["perfil_pis"];
                c.Parameters["@cod_cst_pis"] = dr["cst_pis"];
                c.Parameters["@id_aliquota_pis"] = dr["id_aliquota_pis"];
                c.Parameters["@perc_aliquota_pis"] = dr["perc_aliquota_pis"];
                // This holds -1 unless the PIS CST is between 4 and 9, as decided in the query.
                c.Parameters["@cod_natureza_receita_pis"] = dr["cod_natureza_receita_pis"];
                c.Parameters["@id_perfil_cofins"] = dr["perfil_cofins"];
                c.Parameters["@cod_cst_cofins"] = dr["cst_cofins"];
                c.Parameters["@id_aliquota_cofins"] = dr["id_aliquota_cofins"];
                c.Parameters["@perc_aliquota_cofins"] = dr["perc_aliquota_cofins"];
                c.Parameters["@cod_natureza_receita_cofins"] = dr["cod_natureza_receita_cofins"];
                c.Parameters["@perc_aliquota_nacional"] = dr["perc_aliquota_nacional"];
                c.Parameters["@perc_aliquota_importado"] = dr["perc_aliquota_importado"];
                c.Parameters["@perc_aliquota_estadual"] = dr["perc_aliquota_estadual"];
                c.Parameters["@perc_aliquota_municipal"] = dr["perc_aliquota_municipal"];
                // `dtalter` is already the combined day and time, or 1900-01-01 when the source
                // had none.
                c.Parameters["@datahora_alteracao"] = dr["dtalter"];
                // The base-calculation modes, exemption reason and ST percentages below are passed
                // straight from the product columns, without the -1 or 0 defaults the other fields
                // get.
                c.Parameters["@mod_bc_icms"] = dr["mod_bc_icms"];
                c.Parameters["@mod_bc_icms_st"] = dr["mod_bc_icms_st"];
                c.Parameters["@motivo_deson_icms"] = dr["motivo_deson_icms"];
                c.Parameters["@perc_aliquota_icms_st"] = dr["perc_aliquota_icms_st"];
                c.Parameters["@perc_aliquota_mva"] = dr["perc_aliquota_mva"];
                c.Parameters["@perc_aliquota_reducao_bc_icms"] = dr["perc_aliquota_reducao_bc_icms"];
                c.Parameters["@perc_aliquota_icms_deson"] = dr["perc_aliquota_icms_deson"];
                c.Parameters["@vlr_icms_deson"] = "0"; //Totalizador desonerado
                c.Parameters["@vlr_icms_st"] = "0"; //Totalizador substituição tributária

                // The result is treated as failed only when the command reports zero affected
                // rows; in that case a log line is written instead of an error report.
                bool ok = (c.ExecuteNonQuery() > 0);
                if (!ok)
                    GravaLog("A tabela tributação do produto id = " + dr["id_produto"]?.ToString() + " não foi inserida corretamente.");
            }
            catch (Exception e)
            {
                // Both the key and the identifier passed to the report are the product id, read
                // with `AsString`.
                TratarRelatorioErros(strErroProdutos, dr["id_produto"].AsString(), "Erro ao importar dados fiscais do produto.", e, dr["id_produto"].AsString());

            }
        }
    }
}
