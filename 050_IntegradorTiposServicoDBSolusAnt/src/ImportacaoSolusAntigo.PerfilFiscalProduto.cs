/*
 * Moves one product's fiscal profile from the legacy database into the complement tables. A single
 * query on the external connection maps each legacy tax field to its complement record. Anything
 * not found comes back as -1, or as 'S' or 0 for types and percentages. ImportarPerfil reads that
 * row, skips products already saved with the same profile, NCM and TIPI exception, and otherwise
 * reuses a profile, creates new profile rows, or adds error labels to erros. The insert methods
 * write through _dbConnSolus, take keys from GenerateID, and log and count their own failures
 * without throwing, while the query method rethrows after logging.
 */
using Draberix.Framework.Data;
using Draberix.Framework.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Draberix.Framework.Core;
using System.Data.Odbc;
using System.Data.SqlClient;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        #region Import Perfil Fiscal

        /// <summary>
        /// Returns at most one row showing how the product's legacy tax data maps onto complement
        /// records. ID_Empresa and id_produto are spliced in as integer text, and every complement
        /// table is prefixed with BdSolusComplemento. PIS and COFINS revenue natures match on the
        /// CST and on the last three characters of '000' plus the legacy code, so a text '5'
        /// becomes '005'. The cad_perfil_fiscal_icms join requires both origin and destination to
        /// equal the company's own bacen and uf, plus the found CFOP, ICMS, ICMS ST and fiscal
        /// profiles.
        /// </summary>
        private DataTable PreencheDataTablePerfilProduto(int id_produto)
        {
            try
            {
                // The batch first sets three variables. @venda_pdv is the first fiscal operation
                // flagged venda_pdv, and @id_simples_nacional is found by description.
                // @id_tributacao_empresa comes from EMPRESA.REGIME_TRIBUTACAO: 1 gives Simples
                // Nacional, 2 the sublimit-excess regime, and 3 Lucro Presumido when
                // REGIME_INCIDENCIA is 'LP', else Lucro Real; any other value gives NULL. The
                // CDTRIBUTACAO row is then taken through CODTRIBSN when the company regime equals
                // the Simples Nacional id, and through CODTRIB otherwise.
                string sql =
                    // Recupera id do simples nacional e da tributacao da empresa
@"declare @id_simples_nacional integer, @id_tributacao_empresa integer, @venda_pdv int;
set @venda_pdv = (select top 1 id_operacao_fiscal from " + BdSolusComplemento + @"cad_operacao_fiscal where venda_pdv = 1);
 set @id_simples_nacional = (select id_regime_tributacao from " + BdSolusComplemento + @"fis_regime_tributacao where descricao='Simples Nacional');
set @id_tributacao_empresa = (select top 1 case isnull(REGIME_TRIBUTACAO, 0)
when 1 then @id_simples_nacional
 when 2 then (select id_regime_tributacao from " + BdSolusComplemento + @"fis_regime_tributacao where descricao='Simples Nacional - excesso sublimite de receita bruta')
 when 3 then (case REGIME_INCIDENCIA
 when 'LP' then (select id_regime_tributacao from " + BdSolusComplemento + @"fis_regime_tributacao where descricao='Lucro Presumido')
 else (select id_regime_tributacao from " + BdSolusComplemento + @"fis_regime_tributacao where descricao='Lucro Real')
 end)
 else NULL end as reg_trib FROM EMPRESA);

select top 1
@id_simples_nacional as id_simples_nacional,
@id_tributacao_empresa as id_regime,
ps.id_produto,
isnull(pfs.id_produto, -1) as produto_fiscal,
p.CODPROD,
p.CODBARRA,
isnull(fncm.cod_ncm, -1) as ncm,
isnull(fncm.excecao_tipi, -1) as ex_tipi,
isnull(pfs.cod_ncm, -1) as ncm_salvo,
isnull(pfs.excecao_tipi, -1) as tipi_salvo,
isnull(@venda_pdv, -1) as oper_fis,
isnull(cp.cod_cst_pis, -1) as cst_pis,
isnull(cp.TIPOES, 'S') as tipo_entrada_saida_pis,
isnull(ap.id_aliquota_pis, -1) as id_aliquota_pis,
isnull(npn.id_fis_natureza_receita_pis_cofins, -1) as id_natureza_receita_pis,
isnull(pp.id_perfil_pis,-1) as perfil_pis,
isnull(cc.cod_cst_cofins, -1) as cst_cofins,
isnull(cc.TIPOES, 'S') as tipo_entrada_saida_cofins,
isnull(ac.id_aliquota_cofins, -1) as id_aliquota_cofins,
isnull(ncn.id_fis_natureza_receita_pis_cofins, -1) as id_natureza_receita_cofins, 
isnull(pc.id_perfil_cofins,-1) as perfil_cofins,
isnull(pf.id_perfil_fiscal, -1) as perfil_fiscal,
isnull(pfs.id_perfil_fiscal_integracao_pdv, -1) as perfil_salvo,
isnull(ee.cod_bacen, -1) as bacen,
isnull(ee.uf, -1) as uf,
isnull(fc.cod_cfop, -1) as cfop,
isnull(p.PERCALIQSUBTRIBNF, 0) as perc_aliquota_icms_st,
isnull(p.PERCREDUCST, 0) as perc_aliquota_reducao_bc_icms_st,
isnull(p.PERCALIQSUBTRIB, 0) as perc_aliquota_mva,
isnull(st.id_perfil_icms_st,-1) as perfil_st,isnull(ai_ent.id_aliquota_icms, -1) as id_aliquota_icms_entrada,
isnull(ai_sai.id_aliquota_icms, -1) as id_aliquota_icms_saida,
isnull(ai_ecf.id_aliquota_icms, -1) as id_aliquota_icms_ecf,
isnull(T.ORIGEM, -1) as cod_origem_icms,
isnull(case T.SIMPLESNACIONAL when 'S' then (case when len(t.SITTRIB) = 4 then substring(t.SITTRIB, 2, len(t.SITTRIB)-1) else t.SITTRIB end) else substring(t.SITTRIB, 2, len(t.SITTRIB)-1) end, -1) as cod_tributacao_icms, case when(t.REDDENTRO = 'S' OR t.REDFORA = 'S') then isnull(p.PERCREDUC, 0) else 0 end as aliquota_reducao_bc_icms,
isnull(pic.id_perfil_icms, -1) as perfil_icms,
isnull(pfi.id_perfil_fiscal, -1) as perfil_fiscal_ref,
isnull(pfi.id_perfil_fiscal_icms, -1) as perfil_fiscal_icms
from CDPRODUTOS p
left join " + BdSolusComplemento + @"cad_produto ps on ps.id_produto = p.CODPROD
left join " + BdSolusComplemento + @"cad_produto_fiscal pfs on pfs.id_produto = ps.id_produto

join " + BdSolusComplemento + @"cad_empresa_endereco ee on ee.id_empresa = " + ID_Empresa.ToString() + @"
left join CDNCM ncm on p.IDNCM = ncm.IDNCM
left join " + BdSolusComplemento + @"fis_ncm fncm on
fncm.cod_ncm = ncm.CODNCM
and case ltrim(rtrim(isnull(p.EX_IPI, ''))) when '' then 0 when ',' then 0 when '.' then 0 else cast(ltrim(rtrim(isnull(p.EX_IPI, 0))) as int) end = case ltrim(rtrim(isnull(fncm.excecao_tipi, ''))) when '' then 0 else cast(isnull(fncm.excecao_tipi, 0) as int) end

left join " + BdSolusComplemento + @"fis_cfop fc on isnull(p.CODCFOP, -1) = isnull(fc.cod_cfop, -1)

left join FIS_CST_PIS cp ON p.CODCSTPIS = cp.id_fis_cst_pis
left join fis_natureza_receita_pis_cofins np ON p.NAT_RECEITA_PIS = np.id_fis_natureza_receita_pis_cofins
left join " + BdSolusComplemento + @"fis_aliquota_pis ap ON isnull(p.PERCPIS, 0) = isnull(ap.perc_aliquota_pis, 0)
left join " + BdSolusComplemento + @"fis_natureza_receita_pis_cofins npn on ltrim(rtrim(right('000' + np.COD_FIS_NATUREZA_RECEITA_PIS_COFINS, 3))) = ltrim(rtrim(npn.cod_natureza_receita_pis_cofins))
 and ltrim(rtrim(np.cst_fis_natureza_receita_pis_cofins)) = ltrim(rtrim(npn.cod_cst_pis))
left join " + BdSolusComplemento + @"cad_perfil_pis pp on pp.cod_cst_pis_saida = cp.cod_cst_pis and pp.tipo_entrada_saida = isnull(cp.TIPOES, 'S') and pp.id_aliquota_pis_saida = ap.id_aliquota_pis
 and isnull(pp.id_fis_natureza_receita_pis,-1) = isnull(npn.id_fis_natureza_receita_pis_cofins, -1)

left join FIS_CST_COFINS cc ON p.CODCSTCOFINS = cc.id_fis_cst_cofins
left join fis_natureza_receita_pis_cofins nc ON p.NAT_RECEITA_COFINS = nc.id_fis_natureza_receita_pis_cofins
left join " + BdSolusComplemento + @"fis_aliquota_cofins ac ON isnull(p.PERCCOFINS, 0) = isnull(ac.perc_aliquota_cofins, 0)
left join " + BdSolusComplemento + @"fis_natureza_receita_pis_cofins ncn on ltrim(rtrim(right('000' + nc.COD_FIS_NATUREZA_RECEITA_PIS_COFINS, 3))) = ltrim(rtrim(ncn.cod_natureza_receita_pis_cofins))
 and ltrim(rtrim(nc.cst_fis_natureza_receita_pis_cofins)) = ltrim(rtrim(ncn.cod_cst_cofins))
left join " + BdSolusComplemento + @"cad_perfil_cofins pc on pc.cod_cst_cofins_saida = cc.COD_CST_COFINS and pc.tipo_entrada_saida = isnull(cc.TIPOES, 'S') and pc.id_aliquota_cofins_saida = ac.id_aliquota_cofins
 and isnull(pc.id_fis_natureza_receita_cofins,-1) = isnull(ncn.id_fis_natureza_receita_pis_cofins,-1)

left join CDTRIBUTACAO t ON (case isnull(@id_tributacao_empresa, 0) when @id_simples_nacional then p.CODTRIBSN else p.CODTRIB end) = t.CODTRIB

left join CDALIQUOTA a_ent on p.CODALIQ = a_ent.CODALIQ
left join " + BdSolusComplemento + @"fis_aliquota_icms ai_ent ON
CASE a_ent.DESCRECF when 'TA' then 'TI01' when 'TB' then 'TI02' when 'TC' then 'TI03' when 'TD' then 'TI04' when 'TE' then 'TI05' when 'TF' then 'TI06' when 'TG' then 'TI07' when 'TH' then 'TI08' when 'TI' then 'TI09' when 'TJ' then 'TI10' when 'TK' then 'TI11' when 'TL' then 'TI12' when 'TM' then 'TI13' when 'TN' then 'TI14' when 'TO' then 'TI15' when 'TP' then 'TI16' when 'I' then 'II01' when 'N' then 'NI01' when 'F' then 'FI01' else null end = ai_ent.cod_tot_parcial

left join CDALIQUOTA a_sai on p.CODALIQNF = a_sai.CODALIQ
left join " + BdSolusComplemento + @"fis_aliquota_icms ai_sai ON
CASE a_sai.DESCRECF when 'TA' then 'TI01' when 'TB' then 'TI02' when 'TC' then 'TI03' when 'TD' then 'TI04' when 'TE' then 'TI05' when 'TF' then 'TI06' when 'TG' then 'TI07' when 'TH' then 'TI08' when 'TI' then 'TI09' when 'TJ' then 'TI10' when 'TK' then 'TI11' when 'TL' then 'TI12' when 'TM' then 'TI13' when 'TN' then 'TI14' when 'TO' then 'TI15' when 'TP' then 'TI16' when 'I' then 'II01' when 'N' then 'NI01' when 'F' then 'FI01' else null end = ai_sai.cod_tot_parcial

left join CDALIQUOTA a_ecf on p.CODALIQECF = a_ecf.CODALIQ

left join " + BdSolusComplemento + @"fis_aliquota_icms ai_ecf ON
CASE a_ecf.DESCRECF when 'TA' then 'TI01' when 'TB' then 'TI02' when 'TC' then 'TI03' when 'TD' then 'TI04' when 'TE' then 'TI05' when 'TF' then 'TI06' when 'TG' then 'TI07' when 'TH' then 'TI08' when 'TI' then 'TI09' when 'TJ' then 'TI10' when 'TK' then 'TI11' when 'TL' then 'TI12' when 'TM' then 'TI13' when 'TN' then 'TI14' when 'TO' then 'TI15' when 'TP' then 'TI16' when 'I' then 'II01' when 'N' then 'NI01' when 'F' then 'FI01' else null end =  ai_ecf.cod_tot_parcial

left join " + BdSolusComplemento + @"cad_perfil_icms_st st on
isnull(p.PERCALIQSUBTRIBNF,0) = st.perc_aliquota_icms_st
and isnull(p.PERCREDUCST,0) = st.perc_aliquota_reducao_bc_icms_st
and isnull(p.PERCALIQSUBTRIB,0) = st.perc_aliquota_mva

left join " + BdSolusComplemento + @"cad_perfil_icms pic on
 pic.cod_origem_icms = t.origem
 and pic.id_aliquota_icms_entrada = ai_ent.id_aliquota_icms
 and pic.id_aliquota_icms_saida = ai_sai.id_aliquota_icms
 and pic.id_aliquota_icms_ecf = ai_ecf.id_aliquota_icms
 and case when (t.REDDENTRO = 'S' or t.REDFORA = 'S') then isnull(p.PERCREDUC, 0) else 0 end = pic.perc_aliquota_reducao_bc_icms
 and case t.SIMPLESNACIONAL when 'S' then (case when len(t.SITTRIB) = 4 then substring(t.SITTRIB, 2, len(t.SITTRIB)-1) else t.SITTRIB end) else substring(t.SITTRIB, 2, len(t.SITTRIB)-1) end = pic.cod_tributacao_icms

left join " + BdSolusComplemento + @"cad_perfil_fiscal pf on pf.id_perfil_cofins = pc.id_perfil_cofins and pf.id_perfil_pis = pp.id_perfil_pis
 and isnull(pf.id_operacao_fiscal, -1) = isnull(@venda_pdv, -1)

left join " + BdSolusComplemento + @"cad_perfil_fiscal_icms pfi on pfi.cod_bacen_destino = ee.cod_bacen
 and pfi.cod_bacen_origem = ee.cod_bacen
 and pfi.uf_destino = ee.uf
 and pfi.uf_origem = ee.uf
 and pfi.id_perfil_icms_saida = pic.id_perfil_icms
 and pfi.id_perfil_icms_st_saida = st.id_perfil_icms_st
 and pfi.cod_cfop_saida = fc.cod_cfop
 and pfi.id_perfil_fiscal = pf.id_perfil_fiscal

where ps.id_produto = " + id_produto.ToString() + @"
order by perfil_fiscal_icms desc, perfil_fiscal desc;";

                // Several derived keys drive the joins. An EX_IPI that is blank, ',' or '.' counts
                // as 0 and is otherwise cast to int, so ' 01 ' matches an excecao_tipi of '01'.
                // Legacy ECF codes TA to TP map to TI01 to TI16, and I, N, F map to II01, NI01,
                // FI01; any other code finds no ICMS rate. The ICMS tax code drops SITTRIB's first
                // character, unless the row is Simples Nacional and the code isn't four long:
                // '0102' gives '102', and a non-Simples '000' gives '00'. PERCREDUC counts only
                // when REDDENTRO or REDFORA is 'S'.
                DataTable dt = _dbConnExterno.GetDataTable(sql);
                // Profile joins and the inner company-address join can yield several rows. Top 1,
                // ordered by perfil_fiscal_icms and then perfil_fiscal descending, keeps the
                // highest matched ids, so any positive id wins over the -1 marker. With no
                // cad_produto row for the product, or no cad_empresa_endereco row for the company,
                // the table comes back empty.
                return dt;
            }
            catch (Exception ex)
            {
                // Counts and logs the failure, then rethrows, so ImportarPerfil never works on a
                // partial result and its caller must handle the exception.
                _errorCount++;
                TratarErro(strErroProdutos, "", "Perfil Fiscal de Produto", "Erro na consulta no banco de dados.", "");
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when the product is already imported unchanged, when profile rows were
        /// written, or when the query found no rows. Returns false after adding error labels to
        /// erros. The insert methods catch their own exceptions, so true does not show that the
        /// write reached the database.
        /// </summary>
        private bool ImportarPerfil(int id_produto, ref List<string> erros)
        {
            DataTable dt = PreencheDataTablePerfilProduto(id_produto);
            // caso tenha encontrado perfis e dados fiscais na base de dados
            if (dt != null)
            {
                // The query is top 1, so this loop runs at most once: each branch either returns
                // or writes and then falls through to the final return true.
                foreach (DataRow row in dt.Rows)
                {
                    // Convert.ToInt32 throws on DBNull; every column read this way is wrapped in
                    // isnull or a case with a default in the query.
                    int perfil_fiscal = Convert.ToInt32(row["perfil_fiscal"]);
                    int perfil_fiscal_ref = Convert.ToInt32(row["perfil_fiscal_ref"]);
                    string ncm = Convert.ToString(row["ncm"]).Trim();
                    string exTipi = Convert.ToString(row["ex_tipi"]).Trim();
                    int perfil_salvo = Convert.ToInt32(row["perfil_salvo"]);
                    string ncm_salvo = Convert.ToString(row["ncm_salvo"]).Trim();
                    string exTipi_salvo = Convert.ToString(row["tipi_salvo"]).Trim();
                    int produto_fiscal = Convert.ToInt32(row["produto_fiscal"]);

                    // caso o produto já esteja importado com estes dados, ignora a importação e marca como importado
                    if (produto_fiscal == id_produto && perfil_fiscal_ref == perfil_salvo && ncm == ncm_salvo && exTipi == exTipi_salvo)
                    {
                        // The saved cad_produto_fiscal row must belong to this product and match
                        // the profile reached through cad_perfil_fiscal_icms, the NCM and the TIPI
                        // exception. For example, ncm "-1" equals ncm_salvo "-1" when no NCM was
                        // found and null was stored earlier.
                        return true;
                    }
                    // caso encontre algum vazio, já muda a mensagem do CST dependendo do regime tributário
                    int id_simples = row.IsNull("id_simples_nacional") ? -1 : Convert.ToInt32(row["id_simples_nacional"]);
                    // Neither this value nor id_simples_nacional is wrapped in isnull. A NULL in
                    // either one, such as a missing regime description or a REGIME_TRIBUTACAO
                    // outside 1 to 3, is read as a value that never matches, as in the query.
                    int id_regime = row.IsNull("id_regime") ? 0 : Convert.ToInt32(row["id_regime"]);
                    // The ICMS label depends on the regime: a Simples Nacional company sees
                    // "CSOSN; ", any other regime "CST de ICMS; ". Each label ends with "; " and
                    // is appended to erros as found.
                    string st_erro = (id_simples == id_regime ? "CSOSN; " : "CST de ICMS; ");
                    string cfop_erro = "CFOP; ";
                    string per_aliq_erro = "Alíquotas de ICMS; ";
                    string per_icms_st = "ICMS ST; ";
                    string per_pis = "PIS; ";
                    string per_cofins = "COFINS; ";

                    // Both come from the company address and fall back to the text "-1" when null,
                    // so they are compared as strings below.
                    string bacen = Convert.ToString(row["bacen"]).Trim();
                    string uf = Convert.ToString(row["uf"]).Trim();

                    // variáveis com os dados da nota fiscal de entrada
                    string cst_pis = Convert.ToString(row["cst_pis"]).Trim();
                    // The CST, type and rate values of PIS and COFINS are used only to choose
                    // error labels in the final branch.
                    string tipo_entrada_saida_pis = Convert.ToString(row["tipo_entrada_saida_pis"]).Trim();
                    int id_aliquota_pis = Convert.ToInt32(row["id_aliquota_pis"]);
                    int id_natureza_receita_pis = Convert.ToInt32(row["id_natureza_receita_pis"]);
                    string cst_cofins = Convert.ToString(row["cst_cofins"]).Trim();
                    string tipo_entrada_saida_cofins = Convert.ToString(row["tipo_entrada_saida_cofins"]).Trim();
                    int id_aliquota_cofins = Convert.ToInt32(row["id_aliquota_cofins"]);
                    int id_natureza_receita_cofins = Convert.ToInt32(row["id_natureza_receita_cofins"]);
                    // These three are the inputs of every insert that creates a cad_perfil_fiscal
                    // row.
                    int oper_fis = Convert.ToInt32(row["oper_fis"]);
                    int perfil_pis = Convert.ToInt32(row["perfil_pis"]);
                    int perfil_cofins = Convert.ToInt32(row["perfil_cofins"]);

                    string cfop = Convert.ToString(row["cfop"]).Trim();
                    decimal perc_aliquota_icms_st = Convert.ToDecimal(row["perc_aliquota_icms_st"]);
                    decimal perc_aliquota_reducao_bc_icms_st = Convert.ToDecimal(row["perc_aliquota_reducao_bc_icms_st"]);
                    decimal perc_aliquota_mva = Convert.ToDecimal(row["perc_aliquota_mva"]);
                    int id_aliquota_icms_entrada = Convert.ToInt32(row["id_aliquota_icms_entrada"]);
                    int id_aliquota_icms_saida = Convert.ToInt32(row["id_aliquota_icms_saida"]);
                    int id_aliquota_icms_ecf = Convert.ToInt32(row["id_aliquota_icms_ecf"]);
                    int cod_origem_icms = Convert.ToInt32(row["cod_origem_icms"]);
                    // Read as text, so a missing code is "-1" and a found one keeps its leading
                    // zeros, e.g. "00".
                    string cod_tributacao_icms = Convert.ToString(row["cod_tributacao_icms"]);
                    decimal aliquota_reducao_bc_icms = Convert.ToDecimal(row["aliquota_reducao_bc_icms"]);
                    int perfil_st = Convert.ToInt32(row["perfil_st"]);
                    int perfil_icms = Convert.ToInt32(row["perfil_icms"]);
                    // Differs from -1 only when an ICMS fiscal profile matched every join,
                    // including the found perfil_fiscal; that selects the first branch below.
                    int perfil_fiscal_icms = Convert.ToInt32(row["perfil_fiscal_icms"]);

                    // Three cases follow: an existing ICMS fiscal profile, a sales profile without
                    // one, or no sales profile at all.
                    if (perfil_fiscal_icms != -1 && perfil_fiscal != -1)
                    {
                        // If the ids differ, a new fiscal and ICMS fiscal profile pair is created
                        // from the found pieces. If they agree, only cad_produto_fiscal is
                        // rewritten to point at perfil_fiscal_ref.
                        if (perfil_fiscal != perfil_fiscal_ref)
                        {
                            InserirPerfilFiscalCompletoProdutoFiscal(id_produto, ncm, exTipi, oper_fis, perfil_pis, perfil_cofins, bacen, uf, cfop, perfil_icms, perfil_st);
                        }
                        else InserirProdutoFiscal(id_produto, ncm, exTipi, perfil_fiscal_ref);
                    }
                    else
                    {
                        // caso exista pelo menos uma referência de algum perfil na base de dados
                        if (perfil_fiscal != -1)
                        {
                            // A sales profile exists but no ICMS fiscal profile matched. When
                            // address, ICMS and ICMS ST profiles are all known, a complete new
                            // pair is inserted rather than an ICMS row attached to the found
                            // perfil_fiscal, and a missing CFOP is the only error left.
                            if (bacen != "-1" && uf != "-1" && perfil_icms != -1 && perfil_st != -1)
                            {
                                if (cfop != "-1") InserirPerfilFiscalCompletoProdutoFiscal(id_produto, ncm, exTipi, oper_fis, perfil_pis, perfil_cofins, bacen, uf, cfop, perfil_icms, perfil_st);
                                else { erros.Add(cfop_erro); return false; }
                            }
                            else
                            {
                                // Reached when bacen, uf, perfil_icms or perfil_st is unknown.
                                // ICMS errors are split by cause, so the caller sees whether the
                                // CST/CSOSN or the rates are missing.
                                if (perfil_st == -1) erros.Add(per_icms_st);
                                if (cod_origem_icms == -1 || cod_tributacao_icms.Equals("-1") || id_aliquota_icms_entrada == -1 || id_aliquota_icms_saida == -1 || id_aliquota_icms_ecf == -1)
                                {
                                    // caso hajam valores desconhecidos nos campos de dados fiscais de venda na cst de ICMS
                                    if (cod_origem_icms == -1 || cod_tributacao_icms == "-1") erros.Add(st_erro);
                                    //caso hajam valores desconhecidos nas alíquotas de ICMS
                                    if (id_aliquota_icms_entrada == -1 || id_aliquota_icms_saida == -1 || id_aliquota_icms_ecf == -1) erros.Add(per_aliq_erro);
                                }
                                // Returns false even if no label was added, e.g. when only bacen
                                // or uf is unknown.
                                return false;
                            }
                        }
                        else
                        {
                            // caso hajam dados fiscais de venda preenchidos
                            if (oper_fis != -1 && perfil_pis != -1 && perfil_cofins != -1)
                            {
                                // caso hajam encontrado bacen, UF, perfil_icms, perfil_st e cfop, salva o produto, caso ainda assim algum erro padrão tenha sido encontrado, chama a rotina de mensagem de erro
                                if (bacen != "-1" && uf != "-1" && perfil_icms != -1 && perfil_st != -1)
                                {
                                    // Same rule as the sales-profile branch: the complete pair is
                                    // written, or a missing CFOP is reported.
                                    if (cfop != "-1") InserirPerfilFiscalCompletoProdutoFiscal(id_produto, ncm, exTipi, oper_fis, perfil_pis, perfil_cofins, bacen, uf, cfop, perfil_icms, perfil_st);
                                    else { erros.Add(cfop_erro); return false; }
                                }
                                else
                                {
                                    // caso os perfis de ICMS e/ou ICMS_ST nao sejam encontrados
                                    if (perfil_st == -1) erros.Add(per_icms_st);
                                    if (cod_origem_icms == -1 || cod_tributacao_icms.Equals("-1") || id_aliquota_icms_entrada == -1 || id_aliquota_icms_saida == -1 || id_aliquota_icms_ecf == -1)
                                    {
                                        // caso hajam valores desconhecidos nos campos de dados fiscais de venda na cst de ICMS
                                        if (cod_origem_icms == -1 || cod_tributacao_icms == "-1") erros.Add(st_erro);
                                        //caso hajam valores desconhecidos nas alíquotas de ICMS
                                        if (id_aliquota_icms_entrada == -1 || id_aliquota_icms_saida == -1 || id_aliquota_icms_ecf == -1) erros.Add(per_aliq_erro);
                                    }
                                    // os dados fiscais de venda encontrados são inseridos em um novo perfil fiscal
                                    InserirPerfilFiscal(oper_fis, perfil_pis, perfil_cofins);
                                    // The method still returns false, but the bare
                                    // cad_perfil_fiscal inserted above carries the same operation,
                                    // PIS and COFINS profiles that the query's pf join matches on.
                                    // A later run can therefore find it and take the perfil_fiscal
                                    // != -1 path.
                                    return false;
                                }
                            }
                            else
                            {
                                // caso falte operação fiscal, perfil pis ou perfil cofins, adiciona os erros encontrados
                                // caso o cst do pis seja desconhecido, adiciona um erro a ser mostrado
                                if (cst_pis.Equals("-1") || tipo_entrada_saida_pis.Equals("E") || id_aliquota_pis == -1) erros.Add(per_pis);
                                // caso o cst da cofins seja desconhecido, adiciona um erro a ser mostrado
                                if (cst_cofins.Equals("-1") || tipo_entrada_saida_cofins.Equals("E") || id_aliquota_cofins == -1) erros.Add(per_cofins);
                                // caso hajam valores desconhecidos nos campos de dados fiscais de venda na cst de ICMS
                                if (cod_origem_icms == -1 || cod_tributacao_icms.Equals("-1") || id_aliquota_icms_entrada == -1 || id_aliquota_icms_saida == -1 || id_aliquota_icms_ecf == -1)
                                {
                                    // caso hajam valores desconhecidos nos campos de dados fiscais de venda na cst de ICMS
                                    if (cod_origem_icms == -1 || cod_tributacao_icms == "-1") erros.Add(st_erro);
                                    //caso hajam valores desconhecidos nas alíquotas de ICMS
                                    if (id_aliquota_icms_entrada == -1 || id_aliquota_icms_saida == -1 || id_aliquota_icms_ecf == -1) erros.Add(per_aliq_erro);
                                }
                                // caso o valores do campo icms_st esteja errado, adiciona um erro a ser mostrado
                                if (perfil_st == -1) erros.Add(per_icms_st);
                                //caso o campo CFOP esteja errado, adiciona um erro a ser mostrado
                                if (cfop.Equals("-1")) erros.Add(cfop_erro);
                                // Every missing piece adds its own label, so erros may receive
                                // PIS, COFINS, CST/CSOSN, ICMS rates, ICMS ST and CFOP together;
                                // nothing is written.
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Only a null table reaches this message; an empty table skips the loop and ends
                // in the return true below.
                erros.Add("Erro na verificação de dados fiscais.");
                return false;
            }
            // Reached after a write, or when the query returned no rows.
            return true;
        }

        /// <summary>
        /// Creates a standalone fiscal profile for ID_Empresa, marked active and flagged as an
        /// integration record, with both timestamps from the server clock. Failures go to
        /// _errorCount and are logged under "Tributos" without being thrown, so ImportarPerfil
        /// cannot tell whether the row exists.
        /// </summary>
        private void InserirPerfilFiscal(int oper_fis, int perfil_pis, int perfil_cofins)
        {
            try
            {
                long id_perfil = _dbConnSolus.GenerateID("cad_perfil_fiscal", "id_perfil_fiscal");

                // insere o novo perfil fiscal
                string sql = "insert into cad_perfil_fiscal(id_empresa,id_perfil_fiscal,id_operacao_fiscal,id_perfil_pis,id_perfil_cofins,descricao,inativo,integracao,datahora_insercao,datahora_alteracao) values(@id_empresa,@id_perfil_fiscal,@id_operacao_fiscal,@id_perfil_pis,@id_perfil_cofins,'Perfil gerado automaticamente','False','True', sysdatetime(), sysdatetime())";
                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);

                cmd.CommandText = sql;
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_perfil_fiscal"] = id_perfil;
                cmd.Parameters["@id_operacao_fiscal"] = oper_fis;
                cmd.Parameters["@id_perfil_pis"] = perfil_pis;
                cmd.Parameters["@id_perfil_cofins"] = perfil_cofins;
                bool result = (cmd.ExecuteNonQuery() > 0);
            }
            catch (Exception ex)
            {
                _errorCount++;
                TratarErro("Tributos", "", "Perfil Fiscal", ex.Message, "");
            }
        }

        /// <summary>
        /// Replaces the product's cad_produto_fiscal row with one pointing at an existing fiscal
        /// profile. Deleting by id_produto first leaves exactly one row, however many existed
        /// before.
        /// </summary>
        private void InserirProdutoFiscal(int id_produto, string ncm, string tipi, int perfil_fiscal_ref)
        {
            try
            {
                // deleta o antigo produto fiscal
                string sql = "delete from cad_produto_fiscal where id_produto = @id_produto ; \n";
                // Delete and insert run as two separate commands. An exception from either is
                // counted, logged under "Produtos" with the product id, and not rethrown.
                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);
                cmd.CommandText = sql;
                cmd.Parameters["@id_produto"] = id_produto;
                bool result = (cmd.ExecuteNonQuery() > 0);

                // insere o novo produto fiscal
                sql = "insert into cad_produto_fiscal(id_empresa, id_produto, cod_ncm, excecao_tipi, id_perfil_fiscal_integracao_pdv, datahora_inserido, datahora_alterado) values (@id_empresa, @id_produto, @cod_ncm, @excecao_tipi, @id_perfil_fiscal_integracao_pdv, sysdatetime(), sysdatetime());";

                cmd = new DatabaseCommand(_dbConnSolus);

                cmd.CommandText = sql;
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_produto"] = id_produto;
                // "-1" is the query's not-found marker. Storing null makes the next query read it
                // back as -1 through isnull, so the skip check in ImportarPerfil still compares
                // equal.
                cmd.Parameters["@cod_ncm"] = (ncm == "-1" ? null : ncm);
                cmd.Parameters["@excecao_tipi"] = (tipi == "-1" ? null : tipi);
                cmd.Parameters["@id_perfil_fiscal_integracao_pdv"] = perfil_fiscal_ref;

                result = (cmd.ExecuteNonQuery() > 0);
            }
            catch (Exception ex)
            {
                _errorCount++;
                TratarErro("Produtos", id_produto.ToString(), "Erro ao importar dados fiscais do produto.", ex.Message, id_produto.ToString());
            }
        }

        private void InserirPerfilFiscalIcmsProdutoFiscal(int id_produto, string ncm, string tipi, int perfil_fiscal, string bacen, string uf, string cfop, int perfil_icms, int perfil_st)
        {
            try
            {

                // The key is fetched by a separate call before the batch runs.
                long id_perfil_fiscal_icms = _dbConnSolus.GenerateID("cad_perfil_fiscal_icms", "id_perfil_fiscal_icms");

                // insere o novo perfil fiscal
                string sql = "insert into cad_perfil_fiscal_icms (id_empresa, id_perfil_fiscal_icms, id_perfil_fiscal, cod_bacen_origem, uf_origem, cod_bacen_destino, uf_destino, cod_cfop_saida, id_perfil_icms_saida, id_perfil_icms_st_saida, operacao_interna, descricao, inativo, integracao, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_perfil_fiscal_icms, @id_perfil, @cod_bacen_origem, @uf_origem, @cod_bacen_destino, @uf_destino, @cod_cfop_saida, @id_perfil_icms_saida, @id_perfil_icms_st_saida, 0, 'Perfil gerado automaticamente', 'False', 'True', sysdatetime(), sysdatetime()); delete from cad_produto_fiscal where id_produto = @id_produto ; insert into cad_produto_fiscal(id_empresa, id_produto, cod_ncm, excecao_tipi, id_perfil_fiscal_integracao_pdv, datahora_inserido, datahora_alterado) values (@id_empresa, @id_produto, @cod_ncm, @excecao_tipi, @id_perfil, sysdatetime(), sysdatetime());";
                // One batch carries the insert, the delete and the product insert, so a single
                // parameter set serves them all; @id_empresa and @id_perfil are each used twice.
                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);

                cmd.CommandText = sql;
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_perfil_fiscal_icms"] = id_perfil_fiscal_icms;
                cmd.Parameters["@id_perfil"] = perfil_fiscal;
                // Destination repeats the origin values, matching the query's join, which requires
                // both to equal the company address.
                cmd.Parameters["@cod_bacen_origem"] = bacen;
                cmd.Parameters["@uf_origem"] = uf;
                cmd.Parameters["@cod_bacen_destino"] = bacen;
                cmd.Parameters["@uf_destino"] = uf;
                cmd.Parameters["@cod_cfop_saida"] = cfop;
                cmd.Parameters["@id_perfil_icms_saida"] = perfil_icms;
                cmd.Parameters["@id_perfil_icms_st_saida"] = perfil_st;

                cmd.Parameters["@id_produto"] = id_produto;
                // Same "-1" to null mapping as InserirProdutoFiscal.
                cmd.Parameters["@cod_ncm"] = (ncm == "-1" ? null : ncm);
                cmd.Parameters["@excecao_tipi"] = (tipi == "-1" ? null : tipi);

                bool result = (cmd.ExecuteNonQuery() > 0);
            }
            catch (Exception ex)
            {
                _errorCount++;
                // Counted and logged with the product id; not rethrown.
                TratarErro(strErroProdutos, id_produto.ToString(), "Erro ao importar dados fiscais do produto.", ex.Message, id_produto.ToString());
            }
        }

        /// <summary>
        /// In one batch, creates a fiscal profile from the operation, PIS and COFINS profiles and
        /// an ICMS fiscal profile bound to it, then repoints the product's cad_produto_fiscal at
        /// the new fiscal profile. The new rows carry the values the lookup query joins on, so a
        /// later import can find them and skip the product when perfil_fiscal_ref equals the saved
        /// id.
        /// </summary>
        private void InserirPerfilFiscalCompletoProdutoFiscal(int id_produto, string ncm, string tipi, int oper_fis, int perfil_pis, int perfil_cofins, string bacen, string uf, string cfop, int perfil_icms, int perfil_st)
        {
            try
            {
                // gera os ids dos perfis a serem inseridos
                long id_perfil = _dbConnSolus.GenerateID("cad_perfil_fiscal", "id_perfil_fiscal");
                // Both keys are generated up front because the ICMS row and the product row must
                // reference the new fiscal profile's id inside the same SQL text.
                long id_perfil_fiscal_icms = _dbConnSolus.GenerateID("cad_perfil_fiscal_icms", "id_perfil_fiscal_icms");

                // insere o novo perfil fiscal e o novo perfil fiscal icms
                string sql = "insert into cad_perfil_fiscal(id_empresa, id_perfil_fiscal,id_operacao_fiscal, id_perfil_pis, id_perfil_cofins, descricao, inativo, integracao, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_perfil_fiscal, @id_operacao_fiscal, @id_perfil_pis, @id_perfil_cofins, 'Perfil gerado automaticamente', 'False', 'True', sysdatetime(), sysdatetime()); \ninsert into cad_perfil_fiscal_icms (id_empresa, id_perfil_fiscal_icms, id_perfil_fiscal, cod_bacen_origem, uf_origem, cod_bacen_destino, uf_destino, cod_cfop_saida, id_perfil_icms_saida, id_perfil_icms_st_saida, operacao_interna, descricao, inativo, integracao, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_perfil_fiscal_icms, @id_perfil_fiscal, @cod_bacen_origem, @uf_origem, @cod_bacen_destino, @uf_destino, @cod_cfop_saida, @id_perfil_icms_saida, @id_perfil_icms_st_saida, 0, 'Perfil gerado automaticamente', 'False', 'True', sysdatetime(), sysdatetime()); \ndelete from cad_produto_fiscal where id_produto = @id_produto ; \ninsert into cad_produto_fiscal(id_empresa, id_produto, cod_ncm, excecao_tipi, id_perfil_fiscal_integracao_pdv, datahora_inserido, datahora_alterado) values (@id_empresa, @id_produto, @cod_ncm, @excecao_tipi, @id_perfil_fiscal, sysdatetime(), sysdatetime()); ";
                // Order inside the batch: cad_perfil_fiscal first, then cad_perfil_fiscal_icms
                // referencing @id_perfil_fiscal, then the delete and insert of cad_produto_fiscal
                // using the same @id_perfil_fiscal.
                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);

                cmd.CommandText = sql;
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_perfil_fiscal_icms"] = id_perfil_fiscal_icms;
                cmd.Parameters["@id_perfil_fiscal"] = id_perfil;
                cmd.Parameters["@id_operacao_fiscal"] = oper_fis;
                cmd.Parameters["@id_perfil_pis"] = perfil_pis;
                cmd.Parameters["@id_perfil_cofins"] = perfil_cofins;
                // Origin and destination receive the same bacen and uf, as the query's
                // cad_perfil_fiscal_icms join expects.
                cmd.Parameters["@cod_bacen_origem"] = bacen;
                cmd.Parameters["@uf_origem"] = uf;
                cmd.Parameters["@cod_bacen_destino"] = bacen;
                cmd.Parameters["@uf_destino"] = uf;
                cmd.Parameters["@cod_cfop_saida"] = cfop;
                cmd.Parameters["@id_perfil_icms_saida"] = perfil_icms;
                cmd.Parameters["@id_perfil_icms_st_saida"] = perfil_st;

                cmd.Parameters["@id_produto"] = id_produto;
                // "-1" becomes null, as in InserirProdutoFiscal, so the next skip check reads it
                // back as -1.
                cmd.Parameters["@cod_ncm"] = (ncm == "-1" ? null : ncm);
                cmd.Parameters["@excecao_tipi"] = (tipi == "-1" ? null : tipi);

                bool result = (cmd.ExecuteNonQuery() > 0);
            }
            catch (Exception ex)
            {
                // Counted and logged with the product id; the exception is not rethrown, so
                // ImportarPerfil still returns true after this call.
                _errorCount++;
                TratarErro(strErroProdutos, id_produto.ToString(), "Erro ao importar dados fiscais do produto.", ex.Message, id_produto.ToString());
            }
        }

        #endregion

    }
}
