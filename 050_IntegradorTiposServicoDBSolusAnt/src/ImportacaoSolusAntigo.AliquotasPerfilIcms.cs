/*
 * Imports ICMS rates and ICMS profiles from the old Solus product tables, read through
 * _dbConnExterno, into fis_aliquota_icms and cad_perfil_icms, written through _dbConnSolus. Each
 * import has two steps: a PreencheDataTable method runs a SQL query and stores the result in the
 * shared _dtExterno field, then a Valida method walks those rows, reports progress and inserts or
 * updates one row at a time. New keys come from one GenerateID call per run and are then
 * incremented locally. The profile query keeps only products whose three rates already exist in
 * fis_aliquota_icms, so the rate import must run first. Row failures go to TratarRelatorioErros
 * instead of stopping the loop.
 */
using System;
using System.Data;
using System.Text;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Management;
using Draberix.Framework.Handling;
using ClsSerializar;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        #region [MÉTODOS ALIQUOTAS ICMS IMPORTAÇÃO][PRIMEIRA ETAPA]

        /// <summary>
        /// Builds a UNION of three near-identical selects over CDPRODUTOS, one each for the rate
        /// columns CODALIQ, CODALIQNF and CODALIQECF. This yields every distinct rate used by any
        /// product, with its matching fis_aliquota_icms id or -1. The method either returns true or
        /// throws, so callers never see false.
        /// </summary>
        private bool PreencheDataTableAliquotasIcms()
        {
            // When _integra is set, a filter on the product's INATIVO flag is spliced into all
            // three WHERE clauses. Otherwise inativo keeps whatever value the field already holds.
            if (_integra) { inativo = " isnull(p.INATIVO, '') != 's' and "; }
            try
            {
                var sbSQLConsulta = new StringBuilder();
                //Alíquotas de Entrada
                sbSQLConsulta.Append("select distinct isnull(A_ENT.PERCENTUAL, 0) AS perc_aliquota,");
                sbSQLConsulta.Append("A_ENT.INATIVO ,");
                // Translates the DESCRECF letter code into the cod_tot_parcial form stored in
                // fis_aliquota_icms, as shown: 'TA'..'TP' become 'TI01'..'TI16', and 'I', 'N', 'F'
                // become 'II01', 'NI01', 'FI01'. The WHERE clause admits only these codes, so each
                // returned row has a mapped value.
                sbSQLConsulta.Append("isnull(CASE A_ENT.DESCRECF WHEN 'TA' THEN 'TI01' ");
                sbSQLConsulta.Append("WHEN 'TB' THEN 'TI02'  WHEN 'TC' THEN 'TI03' ");
                sbSQLConsulta.Append("WHEN 'TD' THEN 'TI04'  WHEN 'TE' THEN 'TI05' ");
                sbSQLConsulta.Append("WHEN 'TF' THEN 'TI06'  WHEN 'TG' THEN 'TI07' ");
                sbSQLConsulta.Append("WHEN 'TH' THEN 'TI08'  WHEN 'TI' THEN 'TI09' ");
                sbSQLConsulta.Append("WHEN 'TJ' THEN 'TI10'  WHEN 'TK' THEN 'TI11' ");
                sbSQLConsulta.Append("WHEN 'TL' THEN 'TI12' WHEN 'TM' THEN 'TI13' ");
                sbSQLConsulta.Append("WHEN 'TN' THEN 'TI14'  WHEN 'TO' THEN 'TI15' ");
                sbSQLConsulta.Append("WHEN 'TP' THEN 'TI16'  WHEN 'I' THEN 'II01' ");
                sbSQLConsulta.Append("WHEN 'N' THEN 'NI01'  WHEN 'F' THEN 'FI01' ");
                sbSQLConsulta.Append("END, -1) AS cod_tot_parcial, ");
                // Yields -1 when the mapped code has no fis_aliquota_icms row yet.
                // ValidaAliquotasIcms uses this -1 to choose insert over update.
                sbSQLConsulta.Append("isnull(AI_ENT.id_aliquota_icms, -1) AS id_aliquota, ");
                sbSQLConsulta.Append("A_ENT.DESCRCAD AS descricao ");
                sbSQLConsulta.Append("from CDPRODUTOS P ");
                // A rate code of 0 is turned into NULL so it matches no CDALIQUOTA row. The IN
                // filter on DESCRECF then discards the product for this branch.
                sbSQLConsulta.Append("left JOIN CDALIQUOTA A_ENT ON case P.CODALIQ when 0 then null else p.CODALIQ end = A_ENT.CODALIQ ");
                // The target table is read through the external connection, with
                // BdSolusComplemento prefixed to its name. The join key repeats the same CASE
                // mapping, so both sides compare in the 'TI01' form.
                sbSQLConsulta.Append("LEFT JOIN " + BdSolusComplemento + "fis_aliquota_icms AI_ENT ON ");
                sbSQLConsulta.Append("CASE A_ENT.DESCRECF WHEN 'TA' THEN 'TI01' WHEN 'TB' THEN 'TI02' WHEN 'TC' THEN 'TI03' WHEN 'TD' THEN 'TI04' WHEN 'TE' THEN 'TI05' ");
                sbSQLConsulta.Append("WHEN 'TF' THEN 'TI06' WHEN 'TG' THEN 'TI07' WHEN 'TH' THEN 'TI08' WHEN 'TI' THEN 'TI09' WHEN 'TJ' THEN 'TI10' WHEN 'TK' THEN 'TI11' WHEN 'TL' THEN 'TI12' ");
                sbSQLConsulta.Append("WHEN 'TM' THEN 'TI13' WHEN 'TN' THEN 'TI14' WHEN 'TO' THEN 'TI15' WHEN 'TP' THEN 'TI16' WHEN 'I' THEN 'II01' WHEN 'N' THEN 'NI01' WHEN 'F' THEN 'FI01' ");
                sbSQLConsulta.Append("ELSE NULL END = AI_ENT.cod_tot_parcial ");
                sbSQLConsulta.Append("where " + inativo + " DESCRECF!='S' AND A_ENT.DESCRECF IN ('TA','TB','TC','TD','TE','TF','TG','TH','TI','TJ','TK','TL','TM','TN','TO','TP','I','N','F') ");
                // The output branch is the same as the entry branch, except that it joins on
                // CODALIQNF.
                sbSQLConsulta.Append("union ");
                //Aliquotas de Saída
                sbSQLConsulta.Append("select distinct isnull(A_SAI.PERCENTUAL, 0) AS perc_aliquota,");
                sbSQLConsulta.Append("A_SAI.INATIVO ,");
                sbSQLConsulta.Append("isnull(CASE A_SAI.DESCRECF WHEN 'TA' THEN 'TI01' ");
                sbSQLConsulta.Append("WHEN 'TB' THEN 'TI02'  WHEN 'TC' THEN 'TI03' ");
                sbSQLConsulta.Append("WHEN 'TD' THEN 'TI04'  WHEN 'TE' THEN 'TI05' ");
                sbSQLConsulta.Append("WHEN 'TF' THEN 'TI06'  WHEN 'TG' THEN 'TI07' ");
                sbSQLConsulta.Append("WHEN 'TH' THEN 'TI08'  WHEN 'TI' THEN 'TI09' ");
                sbSQLConsulta.Append("WHEN 'TJ' THEN 'TI10'  WHEN 'TK' THEN 'TI11' ");
                sbSQLConsulta.Append("WHEN 'TL' THEN 'TI12' WHEN 'TM' THEN 'TI13' ");
                sbSQLConsulta.Append("WHEN 'TN' THEN 'TI14'  WHEN 'TO' THEN 'TI15' ");
                sbSQLConsulta.Append("WHEN 'TP' THEN 'TI16'  WHEN 'I' THEN 'II01' ");
                sbSQLConsulta.Append("WHEN 'N' THEN 'NI01'  WHEN 'F' THEN 'FI01' ");
                sbSQLConsulta.Append("END, -1) AS cod_tot_parcial, ");
                sbSQLConsulta.Append("isnull(AI_SAI.id_aliquota_icms,-1) AS id_aliquota, ");
                sbSQLConsulta.Append("A_SAI.DESCRCAD AS descricao ");
                sbSQLConsulta.Append("from CDPRODUTOS P ");
                sbSQLConsulta.Append("left JOIN CDALIQUOTA A_SAI ON case P.CODALIQNF when 0 then null else p.CODALIQNF end = A_SAI.CODALIQ ");
                sbSQLConsulta.Append("LEFT JOIN " + BdSolusComplemento + "fis_aliquota_icms AI_SAI ON ");
                sbSQLConsulta.Append("CASE A_SAI.DESCRECF WHEN 'TA' THEN 'TI01' WHEN 'TB' THEN 'TI02' WHEN 'TC' THEN 'TI03' WHEN 'TD' THEN 'TI04' WHEN 'TE' THEN 'TI05' ");
                sbSQLConsulta.Append("WHEN 'TF' THEN 'TI06' WHEN 'TG' THEN 'TI07' WHEN 'TH' THEN 'TI08' WHEN 'TI' THEN 'TI09' WHEN 'TJ' THEN 'TI10' WHEN 'TK' THEN 'TI11' WHEN 'TL' THEN 'TI12' ");
                sbSQLConsulta.Append("WHEN 'TM' THEN 'TI13' WHEN 'TN' THEN 'TI14' WHEN 'TO' THEN 'TI15' WHEN 'TP' THEN 'TI16' WHEN 'I' THEN 'II01' WHEN 'N' THEN 'NI01' WHEN 'F' THEN 'FI01' ");
                sbSQLConsulta.Append("ELSE NULL END = AI_SAI.cod_tot_parcial ");
                sbSQLConsulta.Append("where " + inativo + " DESCRECF!='S' AND A_SAI.DESCRECF IN ('TA','TB','TC','TD','TE','TF','TG','TH','TI','TJ','TK','TL','TM','TN','TO','TP','I','N','F') ");
                // The ECF branch is the same again, joining on CODALIQECF. Any change to the CASE
                // mapping has to be repeated in all six places, and in PreencheDataTablePerfilIcms
                // as well.
                sbSQLConsulta.Append("union ");
                //Aliquotas ECF
                sbSQLConsulta.Append("select distinct isnull(A_ECF.PERCENTUAL, 0) AS perc_aliquota, ");
                sbSQLConsulta.Append("A_ECF.INATIVO ,");
                sbSQLConsulta.Append("isnull(CASE A_ECF.DESCRECF WHEN 'TA' THEN 'TI01' ");
                sbSQLConsulta.Append("WHEN 'TB' THEN 'TI02'  WHEN 'TC' THEN 'TI03' ");
                sbSQLConsulta.Append("WHEN 'TD' THEN 'TI04'  WHEN 'TE' THEN 'TI05' ");
                sbSQLConsulta.Append("WHEN 'TF' THEN 'TI06'  WHEN 'TG' THEN 'TI07' ");
                sbSQLConsulta.Append("WHEN 'TH' THEN 'TI08'  WHEN 'TI' THEN 'TI09' ");
                sbSQLConsulta.Append("WHEN 'TJ' THEN 'TI10'  WHEN 'TK' THEN 'TI11' ");
                sbSQLConsulta.Append("WHEN 'TL' THEN 'TI12' WHEN 'TM' THEN 'TI13' ");
                sbSQLConsulta.Append("WHEN 'TN' THEN 'TI14'  WHEN 'TO' THEN 'TI15' ");
                sbSQLConsulta.Append("WHEN 'TP' THEN 'TI16'  WHEN 'I' THEN 'II01' ");
                sbSQLConsulta.Append("WHEN 'N' THEN 'NI01'  WHEN 'F' THEN 'FI01' ");
                sbSQLConsulta.Append("END, -1) AS cod_tot_parcial, ");
                sbSQLConsulta.Append("isnull(AI_ECF.id_aliquota_icms, -1) AS id_aliquota, ");
                sbSQLConsulta.Append("A_ECF.DESCRCAD AS descricao ");
                sbSQLConsulta.Append("from CDPRODUTOS P ");
                sbSQLConsulta.Append("left JOIN CDALIQUOTA A_ECF ON case P.CODALIQECF when 0 then null else p.CODALIQECF end = A_ECF.CODALIQ ");
                sbSQLConsulta.Append("LEFT JOIN " + BdSolusComplemento + "fis_aliquota_icms AI_ECF ON ");
                sbSQLConsulta.Append("CASE A_ECF.DESCRECF WHEN 'TA' THEN 'TI01' WHEN 'TB' THEN 'TI02' WHEN 'TC' THEN 'TI03' WHEN 'TD' THEN 'TI04' WHEN 'TE' THEN 'TI05' ");
                sbSQLConsulta.Append("WHEN 'TF' THEN 'TI06' WHEN 'TG' THEN 'TI07' WHEN 'TH' THEN 'TI08' WHEN 'TI' THEN 'TI09' WHEN 'TJ' THEN 'TI10' WHEN 'TK' THEN 'TI11' WHEN 'TL' THEN 'TI12' ");
                sbSQLConsulta.Append("WHEN 'TM' THEN 'TI13' WHEN 'TN' THEN 'TI14' WHEN 'TO' THEN 'TI15' WHEN 'TP' THEN 'TI16' WHEN 'I' THEN 'II01' WHEN 'N' THEN 'NI01' WHEN 'F' THEN 'FI01' ");
                sbSQLConsulta.Append("ELSE NULL END = AI_ECF.cod_tot_parcial ");
                sbSQLConsulta.Append("where " + inativo + "DESCRECF!='S' AND A_ECF.DESCRECF IN ('TA','TB','TC','TD','TE','TF','TG','TH','TI','TJ','TK','TL','TM','TN','TO','TP','I','N','F') ");

                string strSQLConsulta = sbSQLConsulta.ToString();
                // Clearing the table first means a failed query leaves _dtExterno null instead of
                // holding the rows of an earlier step.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(strSQLConsulta);
                return true;
            }
            catch (Exception ex)
            {
                // Wraps the failure with a generic message and keeps the database error as the
                // inner exception.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Upserts every row from PreencheDataTableAliquotasIcms, so it must run after that method
        /// fills _dtExterno. If _dtExterno is null, it only writes a log line.
        /// </summary>
        private void ValidaAliquotasIcms(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                // Gets one starting key for the whole run. Example: if GenerateID gives 10 and the
                // rows carry id_aliquota -1, 5 and -1, the first and third rows are inserted as 10
                // and 11, and the second is updated.
                long ID = _dbConnSolus.GenerateID("fis_aliquota_icms", "id_aliquota_icms");
                int linha = 0;
                int linhasTesteSelecao = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    linha++;
                    // Passes the 1-based row number and the row total for the progress message of
                    // this step.
                    EditarMsgEtapa(etapa, linha, linhasTesteSelecao);
                    int id_Aliquota = ConvertType.ToInt32(drExt["id_aliquota"]);
                    if (id_Aliquota == -1)
                    {
                        InserirAtualizarAliquotasIcms(drExt, true, ID);
                        // The key advances after every insert call, even when the insert failed,
                        // because InserirAtualizarAliquotasIcms catches its own exceptions.
                        ID++;
                    }
                    else
                    {
                        InserirAtualizarAliquotasIcms(drExt, false, 0);
                    }

                }
            }
            else
            {
                GravaLog("Não foi possível importar as alíquotas de ICMS.");
            }
        }

        /// <summary>
        /// Builds either an insert with the supplied id, or an update that finds the existing row
        /// by cod_tot_parcial rather than by id. The id argument is ignored when insert is false.
        /// </summary>
        private void InserirAtualizarAliquotasIcms(DataRow drExt, bool insert, long id)
        {
            try
            {
                string strcmd;
                if (insert)
                {
                    strcmd = "insert into fis_aliquota_icms (id_empresa, id_aliquota_icms, descricao, perc_aliquota_icms, cod_tot_parcial, inativo, datahora_alteracao, datahora_insercao) values (@id_empresa, @id_aliquota_icms, @descricao, @perc_aliquota_icms, @cod_tot_parcial, @inativo, sysdatetime(), sysdatetime())";
                }
                else
                {
                    // The update never touches id_empresa, id_aliquota_icms or datahora_insercao.
                    // Only the description, percentage, inactive flag and change time are
                    // refreshed.
                    strcmd = "update fis_aliquota_icms set descricao = @descricao, perc_aliquota_icms = @perc_aliquota_icms, inativo = @inativo, datahora_alteracao = sysdatetime() where cod_tot_parcial = @cod_tot_parcial ";
                }
                var dbCmd = new DatabaseCommand(_dbConnSolus) { CommandText = strcmd };
                if (insert)
                {
                    // The company and key parameters are set only for the insert, because the
                    // update text has no such placeholders.
                    dbCmd.Parameters["@id_empresa"] = ID_Empresa;
                    dbCmd.Parameters["@id_aliquota_icms"] = id;
                }
                dbCmd.Parameters["@cod_tot_parcial"] = drExt["cod_tot_parcial"].AsString();
                dbCmd.Parameters["@descricao"] = drExt["descricao"].AsString();
                dbCmd.Parameters["@perc_aliquota_icms"] = drExt["perc_aliquota"];
                // The source INATIVO value is converted to bool with ConvertType.ToBool before it
                // is written.
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["INATIVO"]);
                dbCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Errors are handed to the error report under "Tributos"/"Alíquotas ICMS" and are
                // not rethrown, so the loop in ValidaAliquotasIcms goes on with the next row.
                TratarRelatorioErros("Tributos", "", "Alíquotas ICMS", ex, "");
            }
        }

        #endregion [MÉTODOS ALIQUOTAS ICMS IMPORTAÇÃO]

        #region [MÉTODOS PERFIS ICMS IMPORTAÇÃO]

        /// <summary>
        /// Runs the profile query and then inserts the missing profiles. It resets _errorCount at
        /// the start, so errors counted by earlier steps do not affect this result, and it returns
        /// false if the count is non-zero afterwards.
        /// </summary>
        public bool ImportarPerfilIcms(string etapa)
        {
            _errorCount = 0;
            // The query method returns true or throws, so an exception skips validation and
            // propagates out of this method.
            if (PreencheDataTablePerfilIcms()) { ValidaPerfilIcms(etapa); }
            if (_errorCount > 0) { return false; }
            return true;
        }

        /// <summary>
        /// Produces one row per distinct combination of origin, tax code, the three rate ids and
        /// reduction percentage found on products. Each row carries the id of an equal
        /// cad_perfil_icms row, or -1.
        /// </summary>
        private bool PreencheDataTablePerfilIcms()
        {
            try
            {
                var sbSQLConsulta = new StringBuilder();
                //Perfil ICMS
                sbSQLConsulta.AppendLine("DECLARE @id_tributacao_empresa INTEGER, @id_simples_nacional INTEGER; ");
                // Resolves the company's tax regime into a fis_regime_tributacao id, matched by
                // description, using the first EMPRESA row. REGIME_TRIBUTACAO 1 maps to Simples
                // Nacional and 2 to the sublimit variant. 3 maps to Lucro Presumido when
                // REGIME_INCIDENCIA is 'LP', and to Lucro Real otherwise. Any other value gives
                // NULL.
                sbSQLConsulta.AppendLine("SET @id_simples_nacional = (select id_regime_tributacao from " + BdSolusComplemento + "fis_regime_tributacao where descricao='Simples Nacional'); ");
                sbSQLConsulta.Append("SET @id_tributacao_empresa = (");
                sbSQLConsulta.Append("SELECT top 1 case isnull(REGIME_TRIBUTACAO, 0) ");
                sbSQLConsulta.Append("when 1 then @id_simples_nacional ");
                sbSQLConsulta.Append("when 2 then (select id_regime_tributacao from " + BdSolusComplemento + "fis_regime_tributacao where descricao='Simples Nacional - excesso sublimite de receita bruta') ");
                sbSQLConsulta.Append("when 3 then ( ");
                sbSQLConsulta.Append("case REGIME_INCIDENCIA ");
                sbSQLConsulta.Append("when 'LP' then (select id_regime_tributacao from " + BdSolusComplemento + "fis_regime_tributacao where descricao='Lucro Presumido') ");
                sbSQLConsulta.Append("else (select id_regime_tributacao from " + BdSolusComplemento + "fis_regime_tributacao where descricao='Lucro Real') ");
                sbSQLConsulta.Append("end) ");
                sbSQLConsulta.AppendLine("else NULL end as reg_trib FROM EMPRESA); ");
                sbSQLConsulta.Append("SELECT DISTINCT isnull(pp.id_perfil_icms, -1) as id_perfil, ");
                // Derives cod_tributacao_icms from SITTRIB. For Simples Nacional rows, a
                // 4-character code loses its first character ('0101' becomes '101') and any other
                // length is kept whole. For other rows the first character is always dropped
                // ('040' becomes '40').
                sbSQLConsulta.Append("T.ORIGEM AS cod_origem_icms, CASE T.SIMPLESNACIONAL WHEN 'S' THEN ( ");
                sbSQLConsulta.Append("CASE WHEN LEN(T.SITTRIB)=4 THEN SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) ELSE T.SITTRIB END) ");
                sbSQLConsulta.Append("ELSE SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) END AS cod_tributacao_icms, ");
                sbSQLConsulta.Append("AI_ENT.id_aliquota_icms AS id_aliquota_icms_entrada, ");
                sbSQLConsulta.Append("AI_SAI.id_aliquota_icms AS id_aliquota_icms_saida, ");
                sbSQLConsulta.Append("AI_ECF.id_aliquota_icms AS id_aliquota_icms_ecf, ");
                // PERCREDUC is used only when REDDENTRO or REDFORA is 'S', and a missing value
                // counts as 0. Otherwise the reduction is 0.
                sbSQLConsulta.Append("CASE WHEN (T.REDDENTRO = 'S' OR T.REDFORA = 'S') THEN isnull(P.PERCREDUC, 0) ELSE 0 END AS aliquota_reducao_bc_icms ");
                sbSQLConsulta.Append("from CDPRODUTOS P ");
                // Products use CODTRIBSN when the company regime equals the Simples Nacional id,
                // and CODTRIB otherwise. A NULL regime becomes 0 and so takes the CODTRIB path,
                // unless the Simples Nacional id is itself 0.
                sbSQLConsulta.Append("JOIN CDTRIBUTACAO T ON (case isnull(@id_tributacao_empresa, 0) when @id_simples_nacional then p.CODTRIBSN else p.CODTRIB end) = T.CODTRIB ");
                // These inner joins drop every product whose entry, output or ECF rate code has no
                // CDALIQUOTA row.
                sbSQLConsulta.Append("JOIN CDALIQUOTA A_ENT ON P.CODALIQ = A_ENT.CODALIQ ");
                sbSQLConsulta.Append("JOIN CDALIQUOTA A_SAI ON P.CODALIQNF = A_SAI.CODALIQ ");
                sbSQLConsulta.Append("JOIN CDALIQUOTA A_ECF ON P.CODALIQECF = A_ECF.CODALIQ ");
                // Each of the three joins maps DESCRECF to cod_tot_parcial with the same CASE used
                // by the rate import, so the ids found here are the ones that import created or
                // updated.
                sbSQLConsulta.Append("LEFT JOIN " + BdSolusComplemento + "fis_aliquota_icms AI_ENT ON CASE A_ENT.DESCRECF WHEN 'TA' THEN 'TI01' ");
                sbSQLConsulta.Append("WHEN 'TB' THEN 'TI02' WHEN 'TC' THEN 'TI03' WHEN 'TD' THEN 'TI04' ");
                sbSQLConsulta.Append("WHEN 'TE' THEN 'TI05'WHEN 'TF' THEN 'TI06' WHEN 'TG' THEN 'TI07' ");
                sbSQLConsulta.Append("WHEN 'TH' THEN 'TI08' WHEN 'TI' THEN 'TI09' WHEN 'TJ' THEN 'TI10' ");
                sbSQLConsulta.Append("WHEN 'TK' THEN 'TI11' WHEN 'TL' THEN 'TI12' WHEN 'TM' THEN 'TI13' ");
                sbSQLConsulta.Append("WHEN 'TN' THEN 'TI14' WHEN 'TO' THEN 'TI15' WHEN 'TP' THEN 'TI16' ");
                sbSQLConsulta.Append("WHEN 'I' THEN 'II01' WHEN 'N' THEN 'NI01' WHEN 'F' THEN 'FI01' ");
                sbSQLConsulta.Append("ELSE NULL END = AI_ENT.cod_tot_parcial ");
                sbSQLConsulta.Append("LEFT JOIN " + BdSolusComplemento + "fis_aliquota_icms AI_SAI ON CASE A_SAI.DESCRECF WHEN 'TA' THEN 'TI01' ");
                sbSQLConsulta.Append("WHEN 'TB' THEN 'TI02' WHEN 'TC' THEN 'TI03' WHEN 'TD' THEN 'TI04' ");
                sbSQLConsulta.Append("WHEN 'TE' THEN 'TI05'WHEN 'TF' THEN 'TI06' WHEN 'TG' THEN 'TI07' ");
                sbSQLConsulta.Append("WHEN 'TH' THEN 'TI08' WHEN 'TI' THEN 'TI09' WHEN 'TJ' THEN 'TI10' ");
                sbSQLConsulta.Append("WHEN 'TK' THEN 'TI11' WHEN 'TL' THEN 'TI12' WHEN 'TM' THEN 'TI13' ");
                sbSQLConsulta.Append("WHEN 'TN' THEN 'TI14' WHEN 'TO' THEN 'TI15' WHEN 'TP' THEN 'TI16' ");
                sbSQLConsulta.Append("WHEN 'I' THEN 'II01' WHEN 'N' THEN 'NI01' WHEN 'F' THEN 'FI01' ");
                sbSQLConsulta.Append("ELSE NULL END = AI_SAI.cod_tot_parcial ");
                sbSQLConsulta.Append("LEFT JOIN " + BdSolusComplemento + "fis_aliquota_icms AI_ECF ON CASE A_ECF.DESCRECF WHEN 'TA' THEN 'TI01' ");
                sbSQLConsulta.Append("WHEN 'TB' THEN 'TI02' WHEN 'TC' THEN 'TI03' WHEN 'TD' THEN 'TI04' ");
                sbSQLConsulta.Append("WHEN 'TE' THEN 'TI05'WHEN 'TF' THEN 'TI06' WHEN 'TG' THEN 'TI07' ");
                sbSQLConsulta.Append("WHEN 'TH' THEN 'TI08' WHEN 'TI' THEN 'TI09' WHEN 'TJ' THEN 'TI10' ");
                sbSQLConsulta.Append("WHEN 'TK' THEN 'TI11' WHEN 'TL' THEN 'TI12' WHEN 'TM' THEN 'TI13' ");
                sbSQLConsulta.Append("WHEN 'TN' THEN 'TI14' WHEN 'TO' THEN 'TI15' WHEN 'TP' THEN 'TI16' ");
                sbSQLConsulta.Append("WHEN 'I' THEN 'II01' WHEN 'N' THEN 'NI01' WHEN 'F' THEN 'FI01' ");
                sbSQLConsulta.Append("ELSE NULL END = AI_ECF.cod_tot_parcial ");
                // An existing profile matches only when all six columns are equal: origin, tax
                // code, the three rate ids and the reduction. The reduction and tax-code
                // expressions are repeated here because a SELECT alias cannot be used in a join.
                sbSQLConsulta.Append("LEFT JOIN " + BdSolusComplemento + "cad_perfil_icms pp on pp.cod_origem_icms = t.origem ");
                sbSQLConsulta.Append("and pp.id_aliquota_icms_entrada = AI_ENT.id_aliquota_icms ");
                sbSQLConsulta.Append("and pp.id_aliquota_icms_saida = AI_SAI.id_aliquota_icms  ");
                sbSQLConsulta.Append("and pp.id_aliquota_icms_ecf = AI_ECF.id_aliquota_icms ");
                sbSQLConsulta.Append("and CASE WHEN (T.REDDENTRO = 'S' OR T.REDFORA = 'S') THEN isnull(P.PERCREDUC, 0) ELSE 0 END = pp.perc_aliquota_reducao_bc_icms ");
                sbSQLConsulta.Append("and CASE T.SIMPLESNACIONAL WHEN 'S' THEN ( ");
                sbSQLConsulta.Append("CASE WHEN LEN(T.SITTRIB)=4 THEN SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) ELSE T.SITTRIB END) ");
                sbSQLConsulta.Append("ELSE SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) END = pp.cod_tributacao_icms ");
                // Products whose rates are not yet in fis_aliquota_icms are excluded, so the rate
                // import must have completed first for those profiles to appear.
                sbSQLConsulta.Append("where isnull(AI_ENT.id_aliquota_icms, -1) != -1 AND ");
                sbSQLConsulta.Append("isnull(AI_SAI.id_aliquota_icms, -1) != -1 AND ");
                sbSQLConsulta.Append("isnull(AI_ECF.id_aliquota_icms, -1) != -1");
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sbSQLConsulta.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }

        }

        /// <summary>
        /// Inserts only rows with id_perfil -1. Rows that already match a profile are counted for
        /// progress but are not written.
        /// </summary>
        private void ValidaPerfilIcms(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                // One GenerateID call seeds the keys for this run. Each insert attempt uses the
                // current value and then increments it.
                long ID = _dbConnSolus.GenerateID("cad_perfil_icms", "id_perfil_icms");
                int linha = 0;
                int linhasTesteSelecao = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    linha++;
                    EditarMsgEtapa(etapa, linha, linhasTesteSelecao);
                    int id_Perfil = ConvertType.ToInt32(drExt["id_perfil"]);
                    if (id_Perfil == -1)
                    {
                        InserirPerfilIcms(drExt, ID);
                        ID++;
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar perfis de ICMS.");
            }
        }

        /// <summary>
        /// Every new profile gets the fixed description 'Perfil gerado automaticamente' and inativo
        /// 'False'. The other values are copied straight from the query row.
        /// </summary>
        private void InserirPerfilIcms(DataRow drExt, long ID)
        {
            try
            {
                var strcmd = "insert into cad_perfil_icms (id_empresa,id_perfil_icms,cod_origem_icms,cod_tributacao_icms,id_aliquota_icms_entrada,id_aliquota_icms_saida,id_aliquota_icms_ecf,perc_aliquota_reducao_bc_icms,descricao,inativo,datahora_insercao,datahora_alteracao) values (@id_empresa,@id_perfil_icms,@cod_origem_icms,@cod_tributacao_icms,@id_aliquota_icms_entrada,@id_aliquota_icms_saida,@id_aliquota_icms_ecf,@perc_aliquota_reducao_bc_icms,'Perfil gerado automaticamente','False', sysdatetime(), sysdatetime())";
                var dbCmd = new DatabaseCommand(_dbConnSolus) { CommandText = strcmd };
                dbCmd.Parameters["@id_empresa"] = ID_Empresa;
                dbCmd.Parameters["@id_perfil_icms"] = ID;
                dbCmd.Parameters["@cod_origem_icms"] = drExt["cod_origem_icms"];
                dbCmd.Parameters["@cod_tributacao_icms"] = drExt["cod_tributacao_icms"];
                dbCmd.Parameters["@id_aliquota_icms_entrada"] = drExt["id_aliquota_icms_entrada"];
                dbCmd.Parameters["@id_aliquota_icms_saida"] = drExt["id_aliquota_icms_saida"];
                dbCmd.Parameters["@id_aliquota_icms_ecf"] = drExt["id_aliquota_icms_ecf"];
                dbCmd.Parameters["@perc_aliquota_reducao_bc_icms"] = drExt["aliquota_reducao_bc_icms"];
                // The affected-row count is compared but never used. Success or failure is
                // signalled only through the catch below.
                bool result = dbCmd.ExecuteNonQuery() > 0;

            }
            catch (Exception ex)
            {
                // Failures are reported under "Tributos"/"Perfil ICMS" without stopping
                // ValidaPerfilIcms.
                TratarRelatorioErros("Tributos", "", "Perfil ICMS", ex, "");
            }
        }

        #endregion [MÉTODOS PERFIS ICMS SOLUSANTIGO]

        #region [MÉTODOS PERFIS FISCAIS SOLUSANTIGO]

        /// <summary>
        /// Follows the same pattern as ImportarPerfilIcms. It passes the two dates to the
        /// product-profile query, validates only when that query returns true, and reports failure
        /// when _errorCount is non-zero.
        /// </summary>
        public bool ImportarPerfisFiscais(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            _errorCount = 0;
            if (PreencheDataTablePerfisProdutos(dtUltimoImportacaoProduto, dtUltimoEnvioProduto)) { ValidaPerfisFiscais(etapa); }
            if (_errorCount > 0) { return false; }
            return true;
        }

        #endregion [MÉTODOS PERFIS FISCAIS SOLUSANTIGO]

        
    }
}
