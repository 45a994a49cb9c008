/*
 * Imports ICMS taxation codes, CFOP operation codes and NCM product codes from the legacy database
 * behind _dbConnExterno into fis_tributacao_icms, fis_cfop and fis_ncm, written through
 * _dbConnSolus, and starts an import of ICMS rates. Each import follows one sequence: a Preenche
 * method fills the shared _dtExterno, a Valida method walks its rows reporting progress, and a
 * per-row method writes one record, sending any error to TratarRelatorioErros so the remaining
 * rows still run. For taxation and CFOP, a left join to the target table (qualified by
 * BdSolusComplemento) yields -1 for rows not yet present, which selects insert over update. The
 * public Importar methods reset _errorCount and return false when it is above zero afterwards.
 * Because _dtExterno is shared, each load must be followed by its own validation before another
 * load replaces it.
 */
namespace Integrador.TiposServico.DBSolusAntigo
{
    using Draberix.Framework.Core;
    using Draberix.Framework.Data;
    using Draberix.Framework.Handling;
    using Draberix.Framework.IO;
    using System;
    using System.Data;
    using System.Text;
    using System.Linq;
    using System.ServiceModel;
    using Draberix.Framework.Windows.Management;

    public partial class ImportacaoSolusAntigo
    {
        #region Importacao Tributacao ICMS

        /// <summary>
        /// Reads the ICMS taxation rules from CDTRIBUTACAO changed within the inclusive window
        /// [dtUltimoImportacaoProduto, dtUltimoEnvioProduto] into _dtExterno, one row per target
        /// code. It returns true on success; any failure is wrapped and rethrown, so it does not
        /// return false.
        /// </summary>
        private bool PreencheDataTableTributacaoIcms(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            try
            {
                
                #region SQL

                // The outer query groups the inner rows by id, code, description and observation,
                // and each flag becomes 1 when any grouped row had it set (the SUM of 0/1 values
                // is above zero). Example: two legacy rows mapping to code '20', one with
                // REDDENTRO 'S' and one without, yield a single row with reducao_icms 1.
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("SELECT R.id_Solus, R.cod_tributacao_icms,  ");
                strSQL.Append("CASE WHEN SUM(cast(R.simples_nacional as int)) > 0 then 1 else 0 end as simples_nacional, ");
                strSQL.Append("CASE WHEN SUM(cast(R.destaca_icms as int)) > 0 then 1 else 0 end as destaca_icms, ");
                strSQL.Append("CASE WHEN SUM(cast(R.reducao_icms as int)) > 0 then 1 else 0 end as reducao_icms, ");
                strSQL.Append("CASE WHEN SUM(cast(R.substituicao_tributaria as int)) > 0 then 1 else 0 end as substituicao_tributaria, ");
                strSQL.Append("CASE WHEN SUM(cast(R.destaca_icms_st as int)) > 0 then 1 else 0 end as destaca_icms_st, ");
                strSQL.Append("CASE WHEN SUM(cast(R.reducao_icms_st as int)) > 0 then 1 else 0 end as reducao_icms_st, ");
                strSQL.Append("CASE WHEN SUM(cast(R.permite_credito_icms as int)) > 0 then 1 else 0 end as permite_credito_icms, ");
                strSQL.Append("CASE WHEN SUM(cast(R.permite_desoneracao_icms as int)) > 0 then 1 else 0 end as permite_desoneracao_icms, ");
                strSQL.Append("R.descricao_tributacao_icms, r.obs_tributacao_icms ");
                strSQL.Append("FROM( ");
                // id_Solus is the matching fis_tributacao_icms.cod_tributacao from the target
                // database, or -1 when the code has no row there yet; ValidaTributacaoIcms uses -1
                // to choose insert.
                strSQL.Append("select distinct isnull(o.cod_tributacao,-1) as id_Solus, CASE isnull(T.SIMPLESNACIONAL, 'N')  WHEN 'S' THEN ( ");
                // The code is derived from SITTRIB. For Simples Nacional, a 4-character value
                // loses its first character and shorter values are kept whole; otherwise the first
                // character is always dropped. Example: Simples '0101' gives '101', Simples '102'
                // stays '102', and non-Simples '020' gives '20'. The same expression is repeated
                // for the credit flag, the description and the join, and all copies must stay
                // identical.
                strSQL.Append("CASE WHEN LEN(T.SITTRIB)=4 THEN SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) ELSE T.SITTRIB END) ");
                strSQL.Append("ELSE SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) END AS cod_tributacao_icms, ");
                strSQL.Append("CASE isnull(T.SIMPLESNACIONAL, 'N') WHEN 'S' THEN 1 ELSE 0 END AS simples_nacional, ");
                strSQL.Append("CASE WHEN (isnull(T.ICMSDENTRO, 'N') = 'S' OR isnull(T.ICMSFORA, 'N') = 'S') THEN 1 ELSE 0 END AS destaca_icms, ");
                strSQL.Append("CASE WHEN (isnull(T.REDDENTRO, 'N') = 'S' OR isnull(T.REDFORA, 'N') = 'S') THEN 1 ELSE 0 END AS reducao_icms, ");
                // All three substitution flags (substituicao_tributaria, destaca_icms_st and
                // reducao_icms_st) come from the single SUBTRIB column.
                strSQL.Append("CASE isnull(T.SUBTRIB, 'N') WHEN 'S' THEN 1 ELSE 0 END AS substituicao_tributaria, ");
                strSQL.Append("CASE isnull(T.SUBTRIB, 'N') WHEN 'S' THEN 1 ELSE 0 END AS destaca_icms_st, ");
                strSQL.Append("CASE isnull(T.SUBTRIB, 'N') WHEN 'S' THEN 1 ELSE 0 END AS reducao_icms_st, ");
                // Credit is allowed only for the derived codes 00, 101, 20, 51, 90 and 900; every
                // other code gets 0.
                strSQL.Append("CASE (CASE isnull(T.SIMPLESNACIONAL, 'N')  WHEN 'S' THEN ( ");
                strSQL.Append("CASE WHEN LEN(T.SITTRIB)=4 THEN SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) ELSE T.SITTRIB END) ");
                strSQL.Append("ELSE SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) END) ");
                strSQL.Append("WHEN '00' THEN 1 ");
                strSQL.Append("WHEN '101' THEN 1 ");
                strSQL.Append("WHEN '20' THEN 1 ");
                strSQL.Append("WHEN '51' THEN 1 ");
                strSQL.Append("WHEN '90' THEN 1 ");
                strSQL.Append("WHEN '900' THEN 1 ");
                strSQL.Append("ELSE 0 END AS permite_credito_icms, ");
                // Listed codes get a fixed description; any code not listed falls back to the
                // legacy T.DESCRICAO.
                strSQL.Append("CASE (CASE isnull(T.SIMPLESNACIONAL, 'N')  WHEN 'S' THEN ( ");
                strSQL.Append("CASE WHEN LEN(T.SITTRIB)=4 THEN SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) ELSE T.SITTRIB END) ");
                strSQL.Append("ELSE SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) END) ");
                strSQL.Append("WHEN '00' THEN 'Tributada integralmente' ");
                strSQL.Append("WHEN '10' THEN 'Tributada e com cobrança do ICMS por substituição tributária' ");
                strSQL.Append("WHEN '101' THEN 'Tributada pelo Simples Nacional com Permissão de Crédito' ");
                strSQL.Append("WHEN '102' THEN 'Tributada pelo Simples Nacional sem Permissão de Crédito' ");
                strSQL.Append("WHEN '103' THEN 'Isenção do ICMS no Simples Nacional para a Faixa de Receita Bruta' ");
                strSQL.Append("WHEN '20' THEN 'Com redução de base de cálculo' ");
                strSQL.Append("WHEN '201' THEN 'Tributada pelo Simples Nacional com Permissão de Crédito e com Cobrança do ICMS por Substituição Tributária' ");
                strSQL.Append("WHEN '202' THEN 'Tributada pelo Simples Nacional sem Permissão de Crédito e com Cobrança do ICMS por Substituição Tributária' ");
                strSQL.Append("WHEN '203' THEN 'Isenção do ICMS no Simples Nacional para a Faixa de Receita Bruta e com cobrança do ICMS por Substituição Tributária' ");
                strSQL.Append("WHEN '30' THEN 'Isenta ou não tributada e com cobrança do ICMS por substituição tributária' ");
                strSQL.Append("WHEN '300' THEN 'Imune' ");
                strSQL.Append("WHEN '40' THEN 'Isenta' ");
                strSQL.Append("WHEN '400' THEN 'Não Tributada no Simples Nacional' ");
                strSQL.Append("WHEN '41' THEN 'Não tributada' ");
                strSQL.Append("WHEN '50' THEN 'Suspensão' ");
                strSQL.Append("WHEN '500' THEN 'ICMS Cobrado Anteriormente por Substituição Tributaria ou por Antecipação' ");
                strSQL.Append("WHEN '51' THEN 'Diferimento' ");
                strSQL.Append("WHEN '60' THEN 'ICMS cobrado anteriormente por substituição tributária' ");
                strSQL.Append("WHEN '70' THEN 'Com redução de base de cálculo e cobrança do ICMS por substituição tributária' ");
                strSQL.Append("WHEN '90' THEN 'Outros' ");
                strSQL.Append("WHEN '900' THEN 'Outros' ");
                strSQL.Append("ELSE T.DESCRICAO END AS descricao_tributacao_icms, ");
                strSQL.Append("CASE isnull(T.PERMITEDESONERACAO, 'N') WHEN 'S' THEN 1 ELSE 0 END AS permite_desoneracao_icms, ");
                strSQL.Append("isnull(T.OBS, '') as obs_tributacao_icms from CDTRIBUTACAO T ");
                // BdSolusComplemento is concatenated straight onto the table name, so it has to
                // supply its own trailing separator to qualify fis_tributacao_icms in the target
                // database.
                strSQL.Append("left join " + BdSolusComplemento);
                // The join reads T.SIMPLESNACIONAL without isnull, but a NULL there falls to the
                // ELSE branch, which gives the same code as the 'N' treatment above.
                strSQL.Append("fis_tributacao_icms o on CASE T.SIMPLESNACIONAL WHEN 'S' THEN ");
		        strSQL.Append("(CASE WHEN LEN(T.SITTRIB)=4 THEN SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) ELSE T.SITTRIB END) ");
		        strSQL.Append("ELSE SUBSTRING(T.SITTRIB,2,LEN(T.SITTRIB)-1) END = o.cod_tributacao ");
                strSQL.Append("WHERE " );
                // The change moment is DTALTER's date plus HRALTER's time: the day count since
                // 1900-01-01 is added to HRALTER cast onto that base date. Rows with no date count
                // as 1900-01-01 and pass only if the lower bound is that early.
                strSQL.Append(" isnull(DATEADD(day, DATEDIFF(day,'19000101',T.DTALTER), CAST(T.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= "); 
			    // The bound is written as a day-first text literal, so the comparison relies on
			    // the server session reading dates in day-month-year order.
			    strSQL.Append("'" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "'");
			    strSQL.Append(" and isnull(DATEADD(day, DATEDIFF(day,'19000101',T.DTALTER), CAST(T.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) <= ");
			    strSQL.Append("'" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "'");
                strSQL.Append(")R ");
                strSQL.Append("GROUP BY R.id_Solus, R.cod_tributacao_icms, R.descricao_tributacao_icms, r.obs_tributacao_icms ");
                #endregion
                
                // _dtExterno is shared by every import in this class; the next Valida call reads
                // whatever this assignment leaves.
                _dtExterno = null;
                // The dates travel inside the SQL text built above rather than as command
                // parameters.
                _dtExterno = _dbConnExterno.GetDataTable(strSQL.AsString());

                return true;
            }
            catch (Exception exc)
            {
                throw new Exception("Erro na consulta no banco de dados.", exc);
            }
        }

        /// <summary>
        /// Walks the loaded rows in order, reporting progress as i of total through EditarMsgEtapa.
        /// Each row goes to insert when id_Solus is -1 and to update otherwise; a null table is
        /// only logged.
        /// </summary>
        private void ValidaTributacaoIcms(string etapa)
        {
            if ((_dtExterno != null))
            {
                int i = 0; int total = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {                    
                    i++;
                    EditarMsgEtapa(etapa, i, total);
                    // -1 is the marker produced by the query's isnull when the target has no
                    // matching code.
                    int idAdm = ConvertType.ToInt32(dr["id_Solus"]);

                    if (idAdm != -1)
                    {
                        InserirAtualizarTributacaoIcms(dr, false);
                    }
                    else
                    {
                        InserirAtualizarTributacaoIcms(dr, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar a tributação de ICMS.");
            }
        }

        /// <summary>
        /// Writes one taxation row into fis_tributacao_icms through _dbConnSolus. Any failure is
        /// passed to TratarRelatorioErros instead of being thrown, so the caller's loop moves on to
        /// the next row.
        /// </summary>
        private void InserirAtualizarTributacaoIcms(DataRow drExt, bool insert)
        {
            try
            {
                string sQuery = string.Empty;

                if (insert)
                {
                    // New rows are created active (inativo 'False') and marked as coming from
                    // integration, with insertion and alteration times set to the server time.
                    sQuery = "insert into fis_tributacao_icms (cod_tributacao, simples_nacional, destaca_icms, reducao_icms, " +
                             "substituicao_tributaria, destaca_icms_st, reducao_icms_st, permite_credito_icms, descricao, obs, " +
                             "inativo, permite_desoneracao_icms, integracao, datahora_insercao, datahora_alteracao) values " +
                             "(@cod_tributacao, @simples_nacional, @destaca_icms, " +
                             "@reducao_icms, @substituicao_tributaria, @destaca_icms_st, @reducao_icms_st, @permite_credito_icms, @descricao, @obs," +
                             "'False', @permite_desoneracao_icms, 'True', sysdatetime(), sysdatetime())";
                }
                else
                {
                    // Updates leave inativo, integracao and datahora_insercao untouched and
                    // refresh only datahora_alteracao.
                    sQuery = "update fis_tributacao_icms set simples_nacional = @simples_nacional, destaca_icms = @destaca_icms, reducao_icms = @reducao_icms, " +
                              "substituicao_tributaria = @substituicao_tributaria, destaca_icms_st = @destaca_icms_st, reducao_icms_st = @reducao_icms_st, permite_credito_icms = @permite_credito_icms, " +
                              "descricao = @descricao, obs = @obs, permite_desoneracao_icms = @permite_desoneracao_icms, datahora_alteracao = sysdatetime() where cod_tributacao = @cod_tributacao ";
                }

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus)
                {
                    CommandText = sQuery
                };

                // The insert key is the derived legacy code text. The update key is id_Solus, the
                // code already stored in the target row that the join matched.
                if (insert)
                    cmd.Parameters["@cod_tributacao"] = drExt["cod_tributacao_icms"].AsString();
                else
                    cmd.Parameters["@cod_tributacao"] = ConvertType.ToInt32(drExt["id_Solus"]);
                // Flags arrive as 0/1 integers from the query and are bound as booleans.
                cmd.Parameters["@simples_nacional"] = ConvertType.ToBool(drExt["simples_nacional"]);
                cmd.Parameters["@destaca_icms"] = ConvertType.ToBool(drExt["destaca_icms"]);
                cmd.Parameters["@reducao_icms"] = ConvertType.ToBool(drExt["reducao_icms"]);
                cmd.Parameters["@substituicao_tributaria"] = ConvertType.ToBool(drExt["substituicao_tributaria"]);
                cmd.Parameters["@destaca_icms_st"] = ConvertType.ToBool(drExt["destaca_icms_st"]);
                cmd.Parameters["@reducao_icms_st"] = ConvertType.ToBool(drExt["reducao_icms_st"]);
                cmd.Parameters["@permite_credito_icms"] = ConvertType.ToBool(drExt["permite_credito_icms"]);
                cmd.Parameters["@permite_desoneracao_icms"] = ConvertType.ToBool(drExt["permite_desoneracao_icms"]);
                cmd.Parameters["@descricao"] = drExt["descricao_tributacao_icms"].AsString();
                cmd.Parameters["@obs"] = drExt["obs_tributacao_icms"].AsString();

                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                this.TratarRelatorioErros("Tributos", "", "Tributação ICMS", exc, "");
            }
        }

        #endregion 

        #region Importação NF (CFOP)
        /// <summary>
        /// Loads the CFOP rows changed in the window and inserts or updates each one. _errorCount
        /// is reset first, and any value above zero afterwards makes the result false; a failed
        /// query throws instead.
        /// </summary>
        public bool ImportarCfop(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            _errorCount = 0;

            if (this.PreencheDataTableCfop(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                ValidaCfop(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the CDCFOP rows whose combined DTALTER/HRALTER falls in the inclusive window into
        /// _dtExterno, using the same date construction and day-first literals as the taxation
        /// query.
        /// </summary>
        private bool PreencheDataTableCfop(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            try
            {

                #region SQL
                StringBuilder strSQL = new StringBuilder();
                // cod_cfop_banco_novo is -1 when no fis_cfop row in the target database has the
                // same code.
                strSQL.Append("select distinct isnull(fc.cod_cfop, -1) as cod_cfop_banco_novo, c.CODCFOP, ");
                strSQL.Append("C.INATIVO, ");
                strSQL.Append("C.NATUREZA as descricao, case C.BAIXAESTOQ when 'S' then 1 else 0 end as movimenta_estoque, ");
                strSQL.Append("case C.SERVICO when 'S' then 1 else 0 end as tributado_iss, ");
                strSQL.Append("case C.APURAR  when 'S' then 1 else 0 end as destaca_icms, ");
                strSQL.Append("case C.SUBSTRIB  when 'S' then 1 else 0 end as destaca_icms_st, ");
                strSQL.Append("case C.DEVOLUCAO  when 'S' then 1 else 0 end as devolucao, ");
                strSQL.Append("case C.VINC_FIN  when 'S' then 1 else 0 end as vincula_financeiro, ");
                strSQL.Append("case ISNULL(C.NF_USA_PRECO_COMPRA,0) when 'S' then 1 else 0 end AS usa_preco_entrada, ");
                // atualiza_preco_venda inverts the legacy column: NULL or any value other than 'S'
                // gives 1, and 'S' gives 0.
                strSQL.Append("CASE WHEN C.ENF_NAO_ATUALIZA_PRECO_VDA IS NULL THEN 1  ");
                strSQL.Append("ELSE (CASE C.ENF_NAO_ATUALIZA_PRECO_VDA WHEN 'S' THEN 0 WHEN 'N' THEN 1 ELSE 1 END) END AS atualiza_preco_venda, ");
                strSQL.Append("case C.CREDITOICMS when 'S' then 1 else 0 end AS permite_credito_icms, ");
                // The direction comes from the first digit of the code: 1, 2 or 3 mean entry
                // ('E'), and anything else means exit ('S'). Example: '1102' gives 'E', '5102'
                // gives 'S'.
                strSQL.Append("CASE SUBSTRING(C.CODCFOP, 1,1) WHEN '1' THEN 'E' WHEN '2' THEN 'E' WHEN '3' THEN 'E' ELSE 'S' END AS tipo_entrada_saida, ");
                strSQL.Append("C.TIPOOPERACAO AS tipo_operacao_pis_cofins, C.OBS AS obs, ");
                strSQL.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',C.DTALTER), CAST(C.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter ");
                strSQL.Append("from CDCFOP C ");
                strSQL.Append("LEFT JOIN " + BdSolusComplemento);
                strSQL.Append("fis_cfop FC on C.CODCFOP = fc.cod_cfop where ");
                strSQL.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',C.DTALTER), CAST(C.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= ");
                strSQL.Append("'" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "'");
                strSQL.Append(" and isnull(DATEADD(day, DATEDIFF(day,'19000101',C.DTALTER), CAST(C.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) <= ");
                strSQL.Append("'" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "'");
                #endregion
                
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(strSQL.AsString());

                return true;
            }
            catch (Exception exc)
            {
                throw new Exception("Erro na consulta no banco de dados.", exc);
            }
        }

        /// <summary>
        /// Uses the same row walk as for ICMS taxation, keyed on cod_cfop_banco_novo: -1 inserts
        /// and any other value updates.
        /// </summary>
        private void ValidaCfop(string etapa)
        {
            if ((_dtExterno != null))
            {
                int i = 0; int total = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {                    
                    i++;
                    EditarMsgEtapa(etapa, i, total);
                    int idAdm = ConvertType.ToInt32(dr["cod_cfop_banco_novo"]);

                    if (idAdm != -1)
                    {
                        InserirAtualizarCfop(dr, false);
                    }
                    else
                    {
                        InserirAtualizarCfop(dr, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar os registros de CFOP.");
            }
        }

        /// <summary>
        /// Writes one CFOP into fis_cfop. Errors are reported with the CFOP code as identifier and
        /// are not rethrown.
        /// </summary>
        private void InserirAtualizarCfop(DataRow drExt, bool insert)
        {
            try
            {
                string sQuery = string.Empty;

                if (insert)
                {
                    sQuery = "insert into fis_cfop (cod_cfop, descricao, movimenta_estoque, tributado_iss, destaca_icms, destaca_icms_st, " +
                        "devolucao, vincula_financeiro, usa_preco_entrada, atualiza_preco_venda, " +
                        "permite_credito_icms, tipo_entrada_saida, tipo_operacao_pis_cofins, obs, " +
                        "inativo, integracao, datahora_alteracao, datahora_insercao) values " +
                        "(@cod_cfop, @descricao, @movimenta_estoque, @tributado_iss, @destaca_icms, @destaca_icms_st, @devolucao, " +
                        "@vincula_financeiro, @usa_preco_entrada, @atualiza_preco_venda, @permite_credito_icms, @tipo_entrada_saida, @tipo_operacao_pis_cofins, @obs, " +
                        "@inativo, 'True', sysdatetime(), sysdatetime())";
                }
                else
                {
                    // The update keeps descricao and obs as they already are in the target. It
                    // changes only the flags, the direction, the PIS/COFINS operation type and
                    // inativo.
                    sQuery = "update fis_cfop set movimenta_estoque = @movimenta_estoque, tributado_iss = @tributado_iss, destaca_icms = @destaca_icms, " +
                            "destaca_icms_st = @destaca_icms_st, devolucao = @devolucao, vincula_financeiro = @vincula_financeiro, " +
                            "usa_preco_entrada = @usa_preco_entrada, atualiza_preco_venda = @atualiza_preco_venda, " +
                            "permite_credito_icms = @permite_credito_icms, " +
                            "tipo_entrada_saida = @tipo_entrada_saida, tipo_operacao_pis_cofins = @tipo_operacao_pis_cofins, inativo = @inativo, datahora_alteracao = sysdatetime() " +
                            "where cod_cfop= @cod_cfop ";
                }

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus)
                {
                    CommandText = sQuery
                };

                // @descricao appears only in the insert text, so it is bound only then; the query
                // exposes NATUREZA under the alias descricao.
                if (insert)
                {
                    cmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                }

                // The same CODCFOP value is the insert key and the update filter; on update the
                // join has already matched it to fc.cod_cfop.
                cmd.Parameters["@cod_cfop"] = drExt["CODCFOP"].AsString();
                // Unlike the ICMS taxation flags, these are converted to boolean and then to text
                // before binding; @inativo below stays a boolean.
                cmd.Parameters["@movimenta_estoque"] = ConvertType.ToBool(drExt["movimenta_estoque"]).AsString();
                cmd.Parameters["@tributado_iss"] = ConvertType.ToBool(drExt["tributado_iss"]).AsString();
                cmd.Parameters["@destaca_icms"] = ConvertType.ToBool(drExt["destaca_icms"]).AsString();
                cmd.Parameters["@destaca_icms_st"] = ConvertType.ToBool(drExt["destaca_icms_st"]).AsString();
                cmd.Parameters["@devolucao"] = ConvertType.ToBool(drExt["devolucao"]).AsString();
                cmd.Parameters["@vincula_financeiro"] = ConvertType.ToBool(drExt["vincula_financeiro"]).AsString();
                cmd.Parameters["@usa_preco_entrada"] = ConvertType.ToBool(drExt["usa_preco_entrada"]).AsString();
                cmd.Parameters["@atualiza_preco_venda"] = ConvertType.ToBool(drExt["atualiza_preco_venda"]).AsString();
                cmd.Parameters["@permite_credito_icms"] = ConvertType.ToBool(drExt["permite_credito_icms"]).AsString();
                cmd.Parameters["@tipo_entrada_saida"] = drExt["tipo_entrada_saida"].AsString();
                cmd.Parameters["@tipo_operacao_pis_cofins"] = drExt["tipo_operacao_pis_cofins"].AsString();
                cmd.Parameters["@obs"] = drExt["obs"].AsString();
                cmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["INATIVO"]);

                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                this.TratarRelatorioErros("Tributos", drExt["CODCFOP"].AsString(), "CFOP", exc, drExt["CODCFOP"].AsString());
            }
        }

        #endregion

        #region Importação NCM
        /// <summary>
        /// Loads every NCM referenced by a product, with no change-date window, and upserts each
        /// one. Returns false when _errorCount is above zero afterwards.
        /// </summary>
        public bool ImportarNcm(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTableNcm())
            {
                ValidaNcm(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }

            return true;
        }

        private bool PreencheDataTableNcm()
        {
            // With _integra set, NCMs used only by inactive products are left out. Products whose
            // INATIVO is NULL count as active.
            if (_integra)
            {
                // When _integra is not set, the inativo field keeps its existing value, and
                // whatever it holds is appended verbatim after the join.
                inativo = " where isnull(p.INATIVO, '') != 's' ";
            }
            try
            {

                #region SQL
                StringBuilder strSQL = new StringBuilder();
                // DISTINCT runs over the NCM columns and the product's exception. An NCM used by
                // products with different exceptions therefore gives one row per exception.
                strSQL.Append("select distinct nc.CODNCM, nc.DESCRICAO, nc.INATIVO, ");
                // Blank, ',' and '.' exceptions all become an empty string; any other value is
                // trimmed.
                strSQL.Append("case LTRIM(RTRIM(isnull(p.EX_IPI, ''))) when '' then '' ");
                strSQL.Append("when ',' then '' when '.' then '' else LTRIM(RTRIM(p.EX_IPI)) end as ex_tipi, ");
                strSQL.Append("nc.PERCIMPOSTONACIONAL_IBPT, nc.PERCIMPOSTOIMPORTADO_IBPT, ");
                strSQL.Append("nc.PERCIMPOSTOESTADUAL_IBPT, nc.PERCIMPOSTOMUNICIPAL_IBPT ");
                strSQL.Append("from CDPRODUTOS P ");
                strSQL.Append("inner join CDNCM nc on p.IDNCM = nc.IDNCM ");
                strSQL.Append(inativo);
                #endregion
                
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(strSQL.AsString());

                return true;
            }
            catch (Exception exc)
            {
                throw new Exception("Erro na consulta no banco de dados.", exc);
            }
        }

        /// <summary>
        /// Sends every loaded row to AtualizarNcm with progress reporting. There is no
        /// insert-or-update choice here, because the command itself checks for an existing row.
        /// </summary>
        private void ValidaNcm(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int i = 0; int total = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {                    
                    i++;
                    EditarMsgEtapa(etapa, i, total);                    
                    AtualizarNcm(dr);                    
                }
            }
            else
            {
                GravaLog("Não foi possível importar os registros de NCM.");
            }
        }

        /// <summary>
        /// Upserts one NCM into fis_ncm in a single batch: an IF EXISTS check on the server decides
        /// between update and insert.
        /// </summary>
        private void AtualizarNcm(DataRow drExt)
        {
            try
            {
                // Codes that are empty after trimming are skipped, with no write and no error
                // report.
                string cod_ncm = drExt["CODNCM"].AsString().TrimStart().TrimEnd();
				if(cod_ncm.IsNotNullOrEmpty()) {
					string ex_ipi = drExt["ex_tipi"].AsString();
					ex_ipi = ex_ipi.IsNullOrEmpty() ? "" : ex_ipi;
					// An empty exception matches target rows whose excecao_tipi is either '' or
					// NULL; a non-empty one must match exactly.
					string ex_ipi_where = ex_ipi.IsNullOrEmpty() ? "(excecao_tipi = '' or excecao_tipi is null)": "excecao_tipi = @excecao_tipi";
                    
					string sQuery = "if Exists( select * from fis_ncm where cod_ncm = @cod_ncm and " + ex_ipi_where + " ) \n Begin \n ";
					// The existence check looks at code and exception, but the update filters on
					// cod_ncm alone. It therefore rewrites the rates and inativo of every fis_ncm
					// row with that code, whatever its exception, and leaves the description
					// unchanged.
					sQuery += "update fis_ncm set perc_aliquota_nacional = @perc_aliquota_nacional, " +
								"perc_aliquota_importado = @perc_aliquota_importado, perc_aliquota_estadual =  " +
								"@perc_aliquota_estadual , perc_aliquota_municipal = @perc_aliquota_municipal, inativo = @inativo where cod_ncm = @cod_ncm";
					sQuery += "\n end \n else \n begin \n";				
					// Inserted NCMs are marked as usable (permite_utilizacao) and as coming from
					// integration.
					sQuery += "insert into fis_ncm (cod_ncm, excecao_tipi, descricao, perc_aliquota_nacional, perc_aliquota_importado, " +
								"perc_aliquota_estadual, perc_aliquota_municipal, permite_utilizacao, inativo, integracao, datahora_insercao, datahora_alteracao) values " +
								"(@cod_ncm, @excecao_tipi, @descricao, @perc_aliquota_nacional, @perc_aliquota_importado, @perc_aliquota_estadual, " +
								"@perc_aliquota_municipal, 'True', @inativo, 'True', sysdatetime(), sysdatetime())";
					sQuery += " \n end";
                                    
					DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus)
					{
						CommandText = sQuery
                    };
					
					// The IBPT percentages are bound as raw column values, without conversion.
					cmd.Parameters["@perc_aliquota_nacional"] = drExt["PERCIMPOSTONACIONAL_IBPT"];
					cmd.Parameters["@perc_aliquota_importado"] = drExt["PERCIMPOSTOIMPORTADO_IBPT"];
					cmd.Parameters["@perc_aliquota_estadual"] = drExt["PERCIMPOSTOESTADUAL_IBPT"];
					cmd.Parameters["@perc_aliquota_municipal"] = drExt["PERCIMPOSTOMUNICIPAL_IBPT"];				
					cmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["INATIVO"]);
					cmd.Parameters["@cod_ncm"] = cod_ncm;
					cmd.Parameters["@excecao_tipi"] = ex_ipi;
					cmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
					cmd.ExecuteNonQuery();
				}
            }
            catch (Exception exc)
            {
                // Failures are reported with the NCM code and not rethrown, so the loop continues
                // with the next row.
                this.TratarRelatorioErros("Tributos", drExt["CODNCM"].AsString(), "NCM", exc, drExt["CODNCM"].AsString());
            }
        }
        #endregion

        #region Importação Aliquotas de ICMS

        /// <summary>
        /// Follows the same sequence as the other imports: reset _errorCount, fill the shared
        /// table, validate it when the fill reports success, and return false if any error was
        /// counted.
        /// </summary>
        public bool ImportarAliquotasIcms(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTableAliquotasIcms())
            {                
                ValidaAliquotasIcms(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }

            return true;
        }

        #endregion 
    }
}
