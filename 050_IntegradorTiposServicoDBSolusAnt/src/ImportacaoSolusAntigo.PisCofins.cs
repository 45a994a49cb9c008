/*
 * Reads PIS/COFINS CSTs, PIS rates, revenue natures, PIS, COFINS and ICMS ST profiles and ICMS
 * origins from the external connection, and inserts into the target connection the entries it does
 * not yet hold. Most public Importar methods reset _errorCount, run a Preenche step that loads
 * rows from _dbConnExterno into the shared _dtExterno table, and then run a Valida step that walks
 * those rows, reports progress and calls an Inserir method on _dbConnSolus for each row. Target
 * tables are reached through the BdSolusComplemento prefix. Each query either drops rows that
 * already match in SQL or returns -1 for a missing match, which Valida then filters. Insert
 * failures go to TratarRelatorioErros and the loop goes on, while query failures are rethrown.
 */
using System;
using System.Text;
using System.Data;
using System.Globalization;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Inserts one COFINS CST row, built from a DataRow with the same column shape that the PIS
        /// CST query produces, into fis_cst_cofins on the target connection. inativo and integracao
        /// are fixed text values and both timestamps come from the server clock. The code is passed
        /// as a string through a named parameter, so no value is spliced into the SQL.
        /// </summary>
        private void InserirCstCofins(DataRow drExt)
        {
            try
            {
                string sqlInsert = "insert into fis_cst_cofins (cod_cst_cofins, descricao, destaca_cofins, tipo_entrada_saida, tipo_operacao, substituicao_tributaria, inativo, integracao, datahora_alteracao, datahora_insercao) values (@cod_cst_cofins, @descricao, @destaca_cofins, @tipo_entrada_saida, @tipo_operacao, @substituicao_tributaria, 'False', 'True', sysdatetime(), sysdatetime())";

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlInsert };
                // The row must carry cod_cst_cofins_saida, descricao, destaca_cofins,
                // tipo_entrada_saida, tipo_operacao and substituicao_tributaria. A missing column
                // makes the DataRow indexer throw ArgumentException, which the catch below
                // reports.
                cmd.Parameters["@cod_cst_cofins"] = drExt["cod_cst_cofins_saida"].AsString();
                cmd.Parameters["@descricao"] = drExt["descricao"].AsString();
                cmd.Parameters["@destaca_cofins"] = drExt["destaca_cofins"].ToBool();
                cmd.Parameters["@tipo_entrada_saida"] = drExt["tipo_entrada_saida"].AsString();
                cmd.Parameters["@tipo_operacao"] = drExt["tipo_operacao"].AsString();
                cmd.Parameters["@substituicao_tributaria"] = drExt["substituicao_tributaria"].ToBool();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The error is reported and swallowed, so a loop calling this method moves on to
                // the next row instead of stopping.
                TratarRelatorioErros("Tributos", "", "CSTs COFINS", ex, "");
            }
        }

        /* Rotina para atualizar a aliquota de Pis */
        public bool ImportarAliquotasPis(string etapa)
        {
            // The counter is cleared before the run and read after it, so only errors recorded
            // during this import decide the false result.
            _errorCount = 0;

            // The fill step returns true or throws a wrapped exception, so a failed query leaves
            // this method as an exception rather than as a false result.
            if (PreencheDataTableAliquotasPis())
            {
                ValidaAliquotasPis(etapa);
            }
            if (_errorCount > 0)
                return false;

            return true;
        }
        /// <summary>
        /// Lists the distinct PIS percentages found on external products that have no matching
        /// perc_aliquota_pis row in the target fis_aliquota_pis yet. The result goes into
        /// _dtExterno.
        /// </summary>
        private Boolean PreencheDataTableAliquotasPis()
        {
            // When _integra is set, the shared inativo field gets a filter that skips products
            // whose INATIVO is 's'. This text starts with a space and ends with "and ", so it fits
            // between "where" and the existing condition.
            if (_integra)
            {
                inativo = " isnull(p.INATIVO, '') != 's' and ";
            }

            try
            {
                StringBuilder sqlAliquotaPis = new StringBuilder();
                sqlAliquotaPis.Append("select distinct isnull(P.PERCPIS,0) as perc_pis from CDPRODUTOS P ");
                // BdSolusComplemento is joined straight onto the table name with no separator, so
                // it must already end in whatever qualifier the table reference needs.
                sqlAliquotaPis.Append("left join ").Append(BdSolusComplemento);
                sqlAliquotaPis.Append("fis_aliquota_pis AC ON isnull(P.PERCPIS,0) = AC.perc_aliquota_pis ");
                // A left-join miss gives a NULL id, which isnull turns into -1, so only
                // percentages absent from the target survive. For example, 1.65 with no target row
                // is kept, and 0.65 already present is dropped. Null percentages are treated as 0
                // on both sides of the join.
                sqlAliquotaPis.Append("where" + inativo +" isnull(AC.id_aliquota_pis, -1) = -1");
                // Clearing the field first means that when GetDataTable throws, no table from an
                // earlier import step is left behind for a later Valida to read.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sqlAliquotaPis.AsString());
                return true;
            }
            catch (Exception ex)
            {
                // The database error stays available as the inner exception of this wrapper.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        /// <summary>
        /// Inserts every row that the fill step returned; the query has already removed percentages
        /// that exist. When _dtExterno is null, it only writes a log line and leaves _errorCount
        /// unchanged.
        /// </summary>
        private void ValidaAliquotasPis(string etapa)
        {
            if (!_dtExterno.IsNull())
            {

                // One id is fetched for the whole batch and then raised locally. For example, a
                // start of 10 with three rows gives 10, 11 and 12. The batch therefore assumes
                // nothing else takes ids in this table while the loop runs.
                Int64 ID = _dbConnSolus.GenerateID("fis_aliquota_pis", "id_aliquota_pis");

                int count = 0;
                int rowsCount = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count += 1;
                    // The position passed is 1-based, so three rows report 1/3, 2/3 and 3/3.
                    EditarMsgEtapa(etapa, count, rowsCount);

                    InserirAliquotasPis(drExt, ID);
                    // The id is raised even when the insert failed and was only reported, because
                    // InserirAliquotasPis catches its own errors.
                    ID += 1;
                }
            }
            else
            {
                GravaLog("Não foi possível importar as alíquotas de PIS.");
            }
        }
        /// <summary>
        /// Writes one fis_aliquota_pis row with the given id, the current ID_Empresa and a fixed
        /// description. The percentage is placed in the SQL text as a literal.
        /// </summary>
        private void InserirAliquotasPis(DataRow drExt, Int64 ID)
        {
            try
            {
                // The en-US number format gives a '.' decimal separator, which a SQL numeric
                // literal needs. For example, 1.65 is written as 1.65; a comma would split the
                // value into two items of the VALUES list.
                string sqlInsert =
                    "insert into fis_aliquota_pis (id_empresa,id_aliquota_pis, descricao,perc_aliquota_pis,inativo,datahora_alteracao,datahora_insercao) values (" + ID_Empresa.ToString() +
                    ", "+ ID.ToString() + ", 'Alíquota importada do cadastro atual', " + drExt["perc_pis"].ToDecimal().ToDecimalCultureFormat(CultureInfo.GetCultureInfo("en-US").NumberFormat) + ", 'False', sysdatetime(), sysdatetime())";

                _dbConnSolus.ExecuteNonQuery(sqlInsert.AsString());
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Tributos", "", "Alíquotas PIS", ex, "");
            }
        }

        /// <summary>
        /// Same reset, fill, validate and check sequence as the PIS rate import, applied to PIS
        /// CSTs.
        /// </summary>
        public bool ImportarCstPis(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTableCstPis())
            {
                ValidaCstPis(etapa);
            }
            if (_errorCount > 0)
                return false;

            return true;
        }
        /// <summary>
        /// Lists the external PIS CSTs used by products whose cod_cst_pis is not yet in the target
        /// fis_cst_pis. It links each product's CODCSTPIS to the external FIS_CST_PIS id to get the
        /// code, E/S type, description and operation type.
        /// </summary>
        private Boolean PreencheDataTableCstPis()
        {
            if (_integra)
            {
                inativo = " isnull(p.INATIVO, '') != 's' and ";
            }

            try
            {
                StringBuilder sqlCodCstPis = new StringBuilder();
                sqlCodCstPis.Append("select distinct CP.COD_CST_PIS AS cod_cst_pis_saida, ");
                sqlCodCstPis.Append("CP.TIPOES AS tipo_entrada_saida, CP.descricao, ");
                // destaca_pis is always 1 and substituicao_tributaria always 0 here. The external
                // table does not supply them.
                sqlCodCstPis.Append("1 AS destaca_pis, CP.tipooperacao AS tipo_operacao, 0 AS substituicao_tributaria ");
                sqlCodCstPis.Append("from CDPRODUTOS P ");
                sqlCodCstPis.Append("INNER JOIN FIS_CST_PIS CP ON P.CODCSTPIS = CP.ID_FIS_CST_PIS ");
                sqlCodCstPis.Append("left join ").Append(BdSolusComplemento);
                sqlCodCstPis.Append("fis_cst_pis c on cp.cod_cst_pis = c.cod_cst_pis ");
                // The filter keeps only codes that found no target row. Because DISTINCT spans
                // every selected column, a code appears once for each distinct combination of
                // type, description and operation.
                sqlCodCstPis.Append("where" + inativo +" isnull(c.cod_cst_pis, -1)=-1");

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sqlCodCstPis.AsString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        /// <summary>
        /// Inserts each returned row with no generated id, since the CST code itself is what
        /// fis_cst_pis receives. A null table only writes a log line.
        /// </summary>
        private void ValidaCstPis(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int count = 0;
                int rowsCount = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count += 1;
                    EditarMsgEtapa(etapa, count, rowsCount);

                    InserirCstPis(drExt);
                }
            }
            else
            {
                GravaLog("Não foi possível importar os CSTs de PIS.");
            }
        }
        /// <summary>
        /// Writes one fis_cst_pis row through named parameters. tipo_entrada_saida and
        /// tipo_operacao are passed as the raw column values rather than converted to strings.
        /// </summary>
        private void InserirCstPis(DataRow drExt)
        {
            try
            {
                string sqlInsert =
                    "insert into fis_cst_pis (cod_cst_pis, descricao, destaca_pis, tipo_entrada_saida, tipo_operacao, substituicao_tributaria, inativo, integracao, datahora_alteracao, datahora_insercao) values (@cod_cst_pis, @descricao, @destaca_pis, @tipo_entrada_saida, @tipo_operacao, @substituicao_tributaria, 'False', 'True',sysdatetime(), sysdatetime())";

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlInsert };
                cmd.Parameters["@cod_cst_pis"] = drExt["cod_cst_pis_saida"].AsString();
                cmd.Parameters["@descricao"] = drExt["descricao"].AsString();
                cmd.Parameters["@destaca_pis"] = drExt["destaca_pis"].ToBool();
                cmd.Parameters["@tipo_entrada_saida"] = drExt["tipo_entrada_saida"];
                cmd.Parameters["@tipo_operacao"] = drExt["tipo_operacao"];
                cmd.Parameters["@substituicao_tributaria"] = drExt["substituicao_tributaria"].ToBool();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Tributos", "", "CSTs PIS", ex, "");
            }
        }

        /// <summary>
        /// Same reset, fill, validate and check sequence, applied to revenue natures keyed by
        /// COFINS CST.
        /// </summary>
        public bool ImportarNaturezaReceita(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTableNaturezaReceita())
            {
                ValidaNaturezaReceita(etapa);
            }
            if (_errorCount > 0)
                return false;

            return true;
        }
        /// <summary>
        /// Lists the distinct COFINS CST and revenue-nature pairs used by external products. For
        /// each pair it gives the matching target id, or -1 when the target has none, plus a
        /// 3-digit nature code. Rows that already exist are filtered later in
        /// ValidaNaturezaReceita, not in this SQL.
        /// </summary>
        private Boolean PreencheDataTableNaturezaReceita()
        {
            if (_integra)
            {
                // This form of the shared inativo field carries its own "where", because it is
                // appended after the last join condition and not inside an existing WHERE.
                inativo = "where  isnull(p.INATIVO, '') != 's' ";
            }

            try
            {
                StringBuilder sqlExterno = new StringBuilder();
                sqlExterno.Append("select distinct CC.COD_CST_COFINS AS cod_cst_cofins, NC.descricao, ");
                sqlExterno.Append("isnull(NCN.id_fis_natureza_receita_pis_cofins, -1) AS id_natureza_receita, ");
                // Only CSTs 04 to 09 get a padded nature code; any other CST yields NULL. For a
                // text code '5', '000'+'5' gives '0005', and RIGHT(...,3) gives '005'.
                sqlExterno.Append("CASE CC.COD_CST_COFINS WHEN '04' THEN RIGHT('000'+ NC.COD_FIS_NATUREZA_RECEITA_PIS_COFINS,3) ");
                sqlExterno.Append("WHEN '05' THEN RIGHT('000'+ NC.COD_FIS_NATUREZA_RECEITA_PIS_COFINS,3) ");
                sqlExterno.Append("WHEN '06' THEN RIGHT('000'+ NC.COD_FIS_NATUREZA_RECEITA_PIS_COFINS,3) ");
                sqlExterno.Append("WHEN '07' THEN RIGHT('000'+ NC.COD_FIS_NATUREZA_RECEITA_PIS_COFINS,3) ");
                sqlExterno.Append("WHEN '08' THEN RIGHT('000'+ NC.COD_FIS_NATUREZA_RECEITA_PIS_COFINS,3) ");
                sqlExterno.Append("WHEN '09' THEN RIGHT('000'+ NC.COD_FIS_NATUREZA_RECEITA_PIS_COFINS,3) ");
                sqlExterno.Append("ELSE NULL END AS cod_natureza_receita_cofins ");
                sqlExterno.Append("from CDPRODUTOS P ");
                sqlExterno.Append("INNER JOIN FIS_CST_COFINS CC ON P.CODCSTCOFINS = CC.ID_FIS_CST_COFINS ");
                sqlExterno.Append("INNER JOIN fis_natureza_receita_pis_cofins NC ON P.NAT_RECEITA_COFINS = NC.id_fis_natureza_receita_pis_cofins ");
                sqlExterno.Append("LEFT JOIN ").Append(BdSolusComplemento); 
                sqlExterno.Append("fis_natureza_receita_pis_cofins NCN ON ");
                // Both sides are padded the same way and trimmed, so '5' in the external table
                // matches '005' or ' 005 ' in the target.
                sqlExterno.Append("LTRIM(RTRIM(RIGHT('000'+ NC.COD_FIS_NATUREZA_RECEITA_PIS_COFINS,3))) = LTRIM(RTRIM(NCN.cod_natureza_receita_pis_cofins)) ");
                sqlExterno.Append("AND LTRIM(RTRIM(NC.cst_fis_natureza_receita_pis_cofins)) = LTRIM(RTRIM(NCN.cod_cst_cofins))" + inativo);
                var sqlNatuPisCofins=sqlExterno.ToString();

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sqlNatuPisCofins);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        private void ValidaNaturezaReceita(string etapa)
        {
            if (!_dtExterno.IsNull())
            {

                Int64 ID = _dbConnSolus.GenerateID("fis_natureza_receita_pis_cofins", "id_fis_natureza_receita_pis_cofins");

                int count = 0;
                int rowsCount = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count += 1;
                    EditarMsgEtapa(etapa, count, rowsCount);
                    // The sentinel -1 from the isnull in the query marks pairs that have no target
                    // row yet.
                    Int32 x = drExt["id_natureza_receita"].AsString().ToInt32();
                    var cod = drExt["cod_cst_cofins"].AsString();
                    if (x == -1)
                    {
                        // These codes are the same set the CASE pads, so every inserted row has a
                        // non-null nature code. For example, CST '04' with -1 is inserted, CST
                        // '01' with -1 is skipped, and CST '05' with id 7 is skipped because it
                        // exists.
                        if ((cod == "04") || (cod == "05") || (cod == "06") || (cod == "07") || (cod == "08") || (cod == "09"))
                        {
                            InserirNaturezaReceita(drExt, ID);
                            // The id is raised only for rows actually sent to the insert, so
                            // skipped rows use no id.
                            ID += 1;
                        }
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de natureza da receita.");
            }
        }
        /// <summary>
        /// Writes one fis_natureza_receita_pis_cofins row with the id chosen by
        /// ValidaNaturezaReceita and the padded nature code from the query.
        /// </summary>
        private void InserirNaturezaReceita(DataRow drExt, Int64 ID)
        {
            try
            {
                string sqlInsert =
                    "insert into fis_natureza_receita_pis_cofins (id_fis_natureza_receita_pis_cofins, cod_natureza_receita_pis_cofins, cod_cst_pis, cod_cst_cofins, descricao, inativo, integracao, datahora_alteracao, datahora_insercao) values (@id_fis_natureza_receita_pis_cofins, @cod_natureza_receita_pis_cofins, @cod_cst_pis, @cod_cst_cofins, @descricao, 'False', 'True', sysdatetime(), sysdatetime())";

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlInsert };
                cmd.Parameters["@id_fis_natureza_receita_pis_cofins"] = ID;
                cmd.Parameters["@cod_natureza_receita_pis_cofins"] = drExt["cod_natureza_receita_cofins"].AsString();
                // The COFINS CST fills both CST columns, because the query reads no PIS code. The
                // PIS profile query, which matches on cod_cst_pis, can then find these rows too.
                cmd.Parameters["@cod_cst_pis"] = drExt["cod_cst_cofins"].AsString();
                cmd.Parameters["@cod_cst_cofins"] = drExt["cod_cst_cofins"].AsString();
                cmd.Parameters["@descricao"] = drExt["descricao"].AsString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Tributos", "", "Natureza Receita PIS/COFINS", ex, "");
            }
        }

        /// <summary>
        /// Same reset, fill, validate and check sequence, applied to COFINS profiles.
        /// </summary>
        public bool ImportarPerfilCofins(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTablePerfilCofins())
            {
                ValidaPerfilCofins(etapa);
            }
            if (_errorCount > 0)
                return false;

            return true;
        }
        /// <summary>
        /// Builds one row for each distinct combination of COFINS CST, E/S type, target rate id and
        /// target nature id that external products use. id_perfil is the matching cad_perfil_cofins
        /// id, or -1 when none exists. The rate and nature ids are read from target tables, so they
        /// are only found if those tables were filled first, for example by
        /// ImportarNaturezaReceita.
        /// </summary>
        private Boolean PreencheDataTablePerfilCofins()
        {
            try
            {
                StringBuilder sqlPerfCofins = new StringBuilder();
                sqlPerfCofins.Append("SELECT DISTINCT isnull(pc.id_perfil_cofins, -1) as id_perfil, ");
                // A missing TIPOES defaults to 'S'. The profile join below uses the same default,
                // so the two sides agree.
                sqlPerfCofins.Append("CC.COD_CST_COFINS AS cod_cst_cofins_saida,isnull(CC.TIPOES, 'S') AS tipo_entrada_saida, ");
                sqlPerfCofins.Append("AC.id_aliquota_cofins AS id_aliquota_cofins_saida, ");
                sqlPerfCofins.Append("NCN.id_fis_natureza_receita_pis_cofins AS id_natureza_receita_cofins "); 
                sqlPerfCofins.Append("from CDPRODUTOS P ");
                sqlPerfCofins.Append("INNER JOIN FIS_CST_COFINS CC ON P.CODCSTCOFINS = CC.ID_FIS_CST_COFINS ");
                sqlPerfCofins.Append("left JOIN fis_natureza_receita_pis_cofins NC ON P.NAT_RECEITA_COFINS = NC.id_fis_natureza_receita_pis_cofins ");
                sqlPerfCofins.Append("left join ").Append(BdSolusComplemento);
                // A product with no COFINS percentage is matched against a 0 rate. When the target
                // has no rate with that percentage, id_aliquota_cofins_saida comes back NULL.
                sqlPerfCofins.Append("fis_aliquota_cofins AC ON isnull(P.PERCCOFINS, 0) = AC.perc_aliquota_cofins ");
                sqlPerfCofins.Append("left join ").Append(BdSolusComplemento);
                sqlPerfCofins.Append("fis_natureza_receita_pis_cofins NCN ON ");
                sqlPerfCofins.Append("LTRIM(RTRIM(RIGHT('000'+ NC.COD_FIS_NATUREZA_RECEITA_PIS_COFINS,3))) = LTRIM(RTRIM(NCN.cod_natureza_receita_pis_cofins)) ");
                sqlPerfCofins.Append("AND LTRIM(RTRIM(NC.cst_fis_natureza_receita_pis_cofins)) = LTRIM(RTRIM(NCN.cod_cst_cofins)) ");
                sqlPerfCofins.Append("left join ").Append(BdSolusComplemento);
                sqlPerfCofins.Append("cad_perfil_cofins pc on pc.cod_cst_cofins_saida = CC.COD_CST_COFINS ");
                sqlPerfCofins.Append("and pc.tipo_entrada_saida = isnull(CC.TIPOES, 'S') ");
                sqlPerfCofins.Append("and pc.id_aliquota_cofins_saida=AC.id_aliquota_cofins  ");
                // Wrapping both sides in isnull(-1) lets a profile with no nature match a product
                // with no nature; a plain "=" never matches NULL to NULL.
                sqlPerfCofins.Append("and isnull(pc.id_fis_natureza_receita_cofins, -1) = isnull(NCN.id_fis_natureza_receita_pis_cofins, -1) ");

                var sqlPerfil = sqlPerfCofins.AsString();

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sqlPerfil);

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        /// <summary>
        /// Inserts only the combinations flagged -1 and raises the generated id once per insert. A
        /// null table only writes a log line.
        /// </summary>
        private void ValidaPerfilCofins(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                Int64 ID = _dbConnSolus.GenerateID("cad_perfil_cofins", "id_perfil_cofins");

                int count = 0;
                int rowsCount = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count += 1;
                    EditarMsgEtapa(etapa, count, rowsCount);

                    if (drExt["id_perfil"].ToInt32() == -1) // -1 significa que registro ainda não existe na base.
                    {
                        InserirPerfilCofins(drExt, ID);
                        ID += 1;
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar perfis de COFINS.");
            }
        }
        /// <summary>
        /// Writes one cad_perfil_cofins row from the query columns with a fixed description. The
        /// values are passed as raw column values, so a NULL rate or nature id reaches the
        /// parameter as DBNull.
        /// </summary>
        private void InserirPerfilCofins(DataRow drExt, Int64 ID)
        {
            try
            {
                string sqlInsert =
                    "insert into cad_perfil_cofins (id_empresa,id_perfil_cofins,tipo_entrada_saida,cod_cst_cofins_saida,id_aliquota_cofins_saida,id_fis_natureza_receita_cofins,descricao,inativo,integracao,datahora_insercao,datahora_alteracao) values (@id_empresa,@id_perfil_cofins,@tipo_entrada_saida,@cod_cst_cofins_saida,@id_aliquota_cofins_saida,@id_fis_natureza_receita_cofins,'Perfil gerado automaticamente','False','True',sysdatetime(),sysdatetime())";

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlInsert };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_perfil_cofins"] = ID;
                cmd.Parameters["@tipo_entrada_saida"] = drExt["tipo_entrada_saida"];
                cmd.Parameters["@cod_cst_cofins_saida"] = drExt["cod_cst_cofins_saida"];
                cmd.Parameters["@id_aliquota_cofins_saida"] = drExt["id_aliquota_cofins_saida"];
                cmd.Parameters["@id_fis_natureza_receita_cofins"] = drExt["id_natureza_receita_cofins"];
                bool resultado = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Tributos", "", "Perfil COFINS", ex, "");
            }
        }

        /// <summary>
        /// Same reset, fill, validate and check sequence, applied to PIS profiles.
        /// </summary>
        public bool ImportarPerfilPis(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTablePerfilPis())
            {
                ValidaPerfilPis(etapa);
            }
            if (_errorCount > 0)
                return false;

            return true;
        }
        /// <summary>
        /// Mirror of the COFINS profile query, built from PIS columns: CODCSTPIS, PERCPIS,
        /// NAT_RECEITA_PIS and cad_perfil_pis. The E/S type is aliased tipo_entrada_saida_pis, and
        /// InserirPerfilPis reads it under that name.
        /// </summary>
        private Boolean PreencheDataTablePerfilPis()
        {
            try
            {
                StringBuilder sqlPerfPis = new StringBuilder();
                sqlPerfPis.Append("SELECT DISTINCT isnull(pp.id_perfil_pis, -1) as id_perfil, ");
                sqlPerfPis.Append("CP.COD_CST_PIS AS cod_cst_pis_saida, isnull(CP.TIPOES, 'S') AS tipo_entrada_saida_pis,  ");
                sqlPerfPis.Append("AC.id_aliquota_pis AS id_aliquota_pis_saida, ");
                sqlPerfPis.Append("NCN.id_fis_natureza_receita_pis_cofins AS id_natureza_receita_pis "); 
                sqlPerfPis.Append("from CDPRODUTOS P ");
                sqlPerfPis.Append("INNER JOIN FIS_CST_PIS CP ON P.CODCSTPIS = CP.ID_FIS_CST_PIS ");
                sqlPerfPis.Append("left JOIN fis_natureza_receita_pis_cofins NP ON P.NAT_RECEITA_PIS = NP.id_fis_natureza_receita_pis_cofins ");
                sqlPerfPis.Append("left join ").Append(BdSolusComplemento);
                sqlPerfPis.Append("fis_aliquota_pis AC ON isnull(P.PERCPIS, 0) = AC.perc_aliquota_pis ");
                sqlPerfPis.Append("left join ").Append(BdSolusComplemento);
                sqlPerfPis.Append("fis_natureza_receita_pis_cofins NCN ON ");
                sqlPerfPis.Append("LTRIM(RTRIM(RIGHT('000'+ NP.COD_FIS_NATUREZA_RECEITA_PIS_COFINS,3))) = LTRIM(RTRIM(NCN.cod_natureza_receita_pis_cofins)) AND ");
                // Here the target nature is matched on cod_cst_pis. Revenue natures inserted by
                // this file hold the COFINS CST in that column as well.
                sqlPerfPis.Append("LTRIM(RTRIM(NP.cst_fis_natureza_receita_pis_cofins)) = LTRIM(RTRIM(NCN.cod_cst_pis)) ");
                sqlPerfPis.Append("left join ").Append(BdSolusComplemento);
                sqlPerfPis.Append("cad_perfil_pis pp on pp.cod_cst_pis_saida = CP.cod_cst_pis ");
                sqlPerfPis.Append("and pp.tipo_entrada_saida = isnull(CP.TIPOES, 'S') ");
                sqlPerfPis.Append("and pp.id_aliquota_pis_saida=AC.id_aliquota_pis ");
                // As in the COFINS query, -1 stands in for NULL on both sides, so a profile with
                // no nature matches a product with no nature.
                sqlPerfPis.Append("and isnull(pp.id_fis_natureza_receita_pis, -1) = isnull(NCN.id_fis_natureza_receita_pis_cofins,-1) "); 

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sqlPerfPis.AsString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        /// <summary>
        /// Inserts only the rows flagged -1. The id starts from GenerateID and is raised once per
        /// insert.
        /// </summary>
        private void ValidaPerfilPis(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                Int64 ID = _dbConnSolus.GenerateID("cad_perfil_pis", "id_perfil_pis");

                int count = 0;
                int rowsCount = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count += 1;
                    EditarMsgEtapa(etapa, count, rowsCount);

                    if (drExt["id_perfil"].ToInt32() == -1) // -1 significa que registro ainda não existe na base.
                    {
                        InserirPerfilPis(drExt, ID);
                        ID += 1;
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar perfis de PIS.");
            }
        }
        private void InserirPerfilPis(DataRow drExt, Int64 ID)
        {
            try
            {
                string sqlInsert =
                    "insert into cad_perfil_pis (id_empresa,id_perfil_pis,tipo_entrada_saida,cod_cst_pis_saida,id_aliquota_pis_saida,id_fis_natureza_receita_pis,descricao,inativo,integracao,datahora_insercao,datahora_alteracao) values (@id_empresa,@id_perfil_pis,@tipo_entrada_saida,@cod_cst_pis_saida,@id_aliquota_pis_saida,@id_fis_natureza_receita_pis,'Perfil gerado automaticamente','False','True',sysdatetime(),sysdatetime())";

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlInsert };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_perfil_pis"] = ID;
                // The column name differs from the COFINS profile row; it must match the alias in
                // PreencheDataTablePerfilPis.
                cmd.Parameters["@tipo_entrada_saida"] = drExt["tipo_entrada_saida_pis"];
                cmd.Parameters["@cod_cst_pis_saida"] = drExt["cod_cst_pis_saida"];
                cmd.Parameters["@id_aliquota_pis_saida"] = drExt["id_aliquota_pis_saida"];
                cmd.Parameters["@id_fis_natureza_receita_pis"] = drExt["id_natureza_receita_pis"];
                bool resultado = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Tributos", "", "Perfil PIS", ex, "");
            }
        }

        /// <summary>
        /// Makes sure the target holds at least one fiscal operation marked venda_pdv. When none
        /// exists, it inserts a default outgoing "Venda PDV" operation. It returns true when one
        /// already exists or the insert ran without throwing, and false when any step threw.
        /// </summary>
        public bool ImportarOperacaoFiscal()
        {
            _errorCount = 0;
            try
            {
                String sqlBusca = "select count(id_operacao_fiscal) as achou from cad_operacao_fiscal where venda_pdv='true'";
                _dtSolus = _dbConnSolus.GetDataTable(sqlBusca);
                // COUNT always returns exactly one row, so Rows[0] exists even when the table is
                // empty.
                int achou = ConvertType.ToInt32(_dtSolus.Rows[0]["achou"]);
                if (achou == 0)
                {

                    Int64 ID = _dbConnSolus.GenerateID("cad_operacao_fiscal", "id_operacao_fiscal");
                    // The INSERT has no column list, so it depends on the table's column order:
                    // company, id, description, type, devolucao, venda_pdv, complementar, inativo,
                    // integracao and two timestamps. A change to the table layout breaks or
                    // misassigns this insert.
                    sqlBusca = "INSERT INTO cad_operacao_fiscal VALUES (@id_empresa,@id_operacao_fiscal,@descricao,@tipo_entrada_saida,@devolucao,@venda_pdv,@complementar,@inativo,@integracao,GETDATE(),GETDATE())";
                    DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlBusca };
                    cmd.Parameters["@id_empresa"] = ID_Empresa;
                    cmd.Parameters["@id_operacao_fiscal"] = ID;
                    cmd.Parameters["@descricao"] = "Venda PDV";
                    cmd.Parameters["@tipo_entrada_saida"] = 'S';
                    cmd.Parameters["@devolucao"] = false;
                    cmd.Parameters["@venda_pdv"] = true;
                    cmd.Parameters["@complementar"] = false;
                    cmd.Parameters["@inativo"] = false;
                    cmd.Parameters["@integracao"] = true;
                    bool resultado = cmd.ExecuteNonQuery() > 0;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the Preenche methods, this method catches its own query and insert
                // errors, reports them and turns them into a false result.
                TratarRelatorioErros("Tributos", "", "Erro ao criar Operação Fiscal padrão", ex, "");
                return false;
            }

        }

        /// <summary>
        /// Same reset, fill, validate and check sequence, applied to ICMS ST profiles.
        /// </summary>
        public bool ImportarPerfilIcmsSt(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTablePerfilIcmsSt())
            {
                ValidaPerfilIcmsSt(etapa);
            }
            if (_errorCount > 0)
                return false;

            return true;
        }
        /// <summary>
        /// Builds one row for each distinct triple of ST rate, BC reduction and MVA used by
        /// external products, with NULLs read as 0. id_perfil is the matching cad_perfil_icms_st
        /// id, or -1 when none exists. The query has no WHERE, so existing profiles are filtered in
        /// ValidaPerfilIcmsSt.
        /// </summary>
        private Boolean PreencheDataTablePerfilIcmsSt()
        {
            try
            {
                StringBuilder sqlPerfCofins = new StringBuilder();
                // Source-to-target mapping: PERCALIQSUBTRIBNF becomes the ST rate, PERCREDUCST the
                // BC reduction and PERCALIQSUBTRIB the MVA.
                sqlPerfCofins.Append("SELECT DISTINCT ISNULL(P.PERCALIQSUBTRIBNF,0) AS perc_aliquota_icms_st, ");
                sqlPerfCofins.Append("ISNULL(P.PERCREDUCST,0) AS perc_aliquota_reducao_bc_icms_st, ");
                sqlPerfCofins.Append("ISNULL(P.PERCALIQSUBTRIB,0) AS perc_aliquota_mva, ");
                sqlPerfCofins.Append("isnull(st.id_perfil_icms_st, -1) as id_perfil "); 
                sqlPerfCofins.Append("from CDPRODUTOS P ");
                sqlPerfCofins.Append("left join ").Append(BdSolusComplemento);
                sqlPerfCofins.Append("cad_perfil_icms_st st on ");
                // All three values must be equal for a match. For example, (18, 0, 40) matches an
                // existing profile (18, 0, 40), but (18, 0, 35) gets -1 and becomes a new profile.
                sqlPerfCofins.Append("st.perc_aliquota_icms_st = ISNULL(P.PERCALIQSUBTRIBNF,0) and ");
                sqlPerfCofins.Append("st.perc_aliquota_reducao_bc_icms_st = ISNULL(P.PERCREDUCST,0) AND ");
                sqlPerfCofins.Append("st.perc_aliquota_mva = ISNULL(P.PERCALIQSUBTRIB,0) "); 

                var sqlPerfil = sqlPerfCofins.AsString();

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sqlPerfil);

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        /// <summary>
        /// Inserts only the rows flagged -1, numbering them from GenerateID upward. A null table
        /// only writes a log line.
        /// </summary>
        private void ValidaPerfilIcmsSt(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                Int64 ID = _dbConnSolus.GenerateID("cad_perfil_icms_st", "id_perfil_icms_st");

                int count = 0;
                int rowsCount = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count += 1;
                    EditarMsgEtapa(etapa, count, rowsCount);
                    
                    if (drExt["id_perfil"].ToInt32() == -1) // -1 significa que registro ainda não existe na base.
                    {
                        InserirPerfilIcmsSt(drExt, ID);
                        ID += 1;
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar perfis de ICMS ST.");
            }
        }
        /// <summary>
        /// Writes one cad_perfil_icms_st row with the three percentages taken from the query row
        /// and a fixed description.
        /// </summary>
        private void InserirPerfilIcmsSt(DataRow drExt, Int64 ID)
        {
            try
            {
                string sqlInsert =
                    "insert into cad_perfil_icms_st (id_empresa,id_perfil_icms_st,perc_aliquota_mva,perc_aliquota_icms_st,perc_aliquota_reducao_bc_icms_st,descricao,inativo,integracao,datahora_insercao,datahora_alteracao) values (@id_empresa,@id_perfil_icms_st,@perc_aliquota_mva,@perc_aliquota_icms_st,@perc_aliquota_reducao_bc_icms_st,'Perfil gerado automaticamente','False','True',sysdatetime(),sysdatetime())";

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlInsert };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_perfil_icms_st"] = ID;
                cmd.Parameters["@perc_aliquota_mva"] = drExt["perc_aliquota_mva"];
                cmd.Parameters["@perc_aliquota_icms_st"] = drExt["perc_aliquota_icms_st"];
                cmd.Parameters["@perc_aliquota_reducao_bc_icms_st"] = drExt["perc_aliquota_reducao_bc_icms_st"]; 
                bool resultado = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Tributos", "", "Perfil ICMS ST", ex, "");
            }
        }
         
        /// <summary>
        /// Same reset, fill, validate and check sequence, applied to ICMS origins.
        /// </summary>
        public bool ImportarOrigemIcms(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTableOrigemIcms())
            {
                ValidaOrigemIcms(etapa);
            }
            if (_errorCount > 0)
                return false;

            return true;
        }
        /// <summary>
        /// Lists the distinct Origem values from the external CDTRIBUTACAO table that have no
        /// cod_origem_icms row in the target yet.
        /// </summary>
        private Boolean PreencheDataTableOrigemIcms()
        {
            try
            {
                StringBuilder sqlOrigem = new StringBuilder();
                sqlOrigem.Append("select distinct T.Origem from CDTRIBUTACAO T ");
                sqlOrigem.Append("left join ").Append(BdSolusComplemento);
                sqlOrigem.Append("fis_origem_icms o on o.cod_origem_icms = T.Origem ");
                sqlOrigem.Append("where isnull(o.cod_origem_icms,-1)=-1"); 

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sqlOrigem.AsString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        /// <summary>
        /// Inserts every returned origin with no generated id, since the origin code itself is the
        /// value stored. A null table only writes a log line.
        /// </summary>
        private void ValidaOrigemIcms(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int count = 0;
                int rowsCount = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count += 1;
                    EditarMsgEtapa(etapa, count, rowsCount);

                    InserirOrigemIcms(drExt);
                }
            }
            else
            {
                GravaLog("Não foi possível importar origens de ICMS.");
            }
        }
        /// <summary>
        /// Writes one fis_origem_icms row with a fixed description for the given origin code.
        /// </summary>
        private void InserirOrigemIcms(DataRow drExt)
        {
            try
            {
                string sqlInsert =
                    "insert into fis_origem_icms (cod_origem_icms, descricao, inativo, integracao, datahora_insercao, datahora_alteracao) values (@cod_origem_icms, 'Origem de ICMS Importada', 'False', 'True', sysdatetime(), sysdatetime())";

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sqlInsert };
                // This parameter name has no leading '@', unlike the others; it is paired with
                // @cod_origem_icms in the SQL.
                cmd.Parameters["cod_origem_icms"] = drExt["Origem"];
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Tributos", "", "Origem ICMS", ex, "");
            }
        }

        /// <summary>
        /// Follows the same reset, fill, validate and check sequence. The two dates go only to the
        /// fill step, and the result is false when _errorCount is above zero after validation.
        /// </summary>
        public bool ImportarTributacaoIcms(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            _errorCount = 0;

            if (PreencheDataTableTributacaoIcms(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                ValidaTributacaoIcms(etapa);
            }
            if (_errorCount > 0)
                return false;

            return true;
        }
    }
}
