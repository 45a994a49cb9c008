/*
 * Imports master-data records (delivery zones, gêneros, grupos, subgrupos, product families,
 * financial operations and cost centres) from a legacy database into Solus tables. Each section
 * follows one path. A legacy query left-joins the matching Solus table into _dtExterno, where a
 * key of -1 means no Solus row exists yet. A Solus query may fill _dtSolus. A Valida loop then
 * inserts rows keyed -1 and updates the rest when ProcurarAtualizacao, or for cost centres a
 * timestamp comparison, allows it. _dtExterno and _dtSolus are shared fields that every section
 * overwrites, so a section's load and validation must run together, and subgrupos only appear once
 * their gêneros and grupos have been imported.
 */
using System;
using System.Text;
using System.Data;
using Draberix.Framework.Data;
using Draberix.Framework.Core;

namespace Integrador.TiposServico.DBSolusAntigo {
    public partial class ImportacaoSolusAntigo {

        #region ZONA ENTREGA
        /// <summary>
        /// Loads legacy delivery zones into _dtExterno, left-joined to the Solus cad_zona_entrega
        /// by CODZONA, so id_zona is the Solus key or -1 when the zone has not been imported yet.
        /// It returns true or throws with the error wrapped, and never returns false.
        /// </summary>
        private bool PreencheDataTableZonaEntrega() {
            try {
                StringBuilder sqlComand = new StringBuilder();
                sqlComand.Append("select z.CODZONA, z.DESCRICAO, z.VLR_TXENTREGA, ");
                // Only 'S' marks a zone inactive; 'N', null or any other value gives 0, the
                // opposite default to the gênero, grupo and subgrupo queries.
                sqlComand.Append("cast(case z.inativo when 'S' then 1 else 0 end as bit) as inativo, ");
                sqlComand.Append("isnull(zn.id_zona_entrega, -1) as id_zona from CDZONAS z ");
                // BdSolusComplemento is placed directly in front of the table name with no
                // separator added, so it must carry its own trailing qualifier dot.
                sqlComand.Append("left join ").Append(this.BdSolusComplemento);
                sqlComand.Append("cad_zona_entrega zn on zn.id_zona_entrega = z.CODZONA ");

                // Clearing the field first means a failed query leaves _dtExterno null instead of
                // still holding the previous section's rows.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sqlComand.AsString());
                return true;
            } catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Loads the Solus zones into _dtSolus, with the key also exposed as id_zona, the same
        /// column name the legacy query uses and the one passed to ProcurarAtualizacao.
        /// </summary>
        private bool PreencheDataTableZonaEntregaSolus() {
            try {
                string sqlComand = "select id_zona_entrega, descricao, vlr_taxa, inativo, isnull(id_zona_entrega, -1) as id_zona from cad_zona_entrega ";

                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sqlComand.AsString());
                return true;
            } catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        /// <summary>
        /// Walks every legacy zone. A key of -1 leads to an insert, and any other key leads to an
        /// update only when ProcurarAtualizacao returns true. If _dtExterno is null, only a log
        /// line is written.
        /// </summary>
        private void ValidaZonaEntrega(string etapa) {
            if (!_dtExterno.IsNull()) {
                int i = 0;
                int count = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows) {
                    // i runs from 1 to count, so progress is reported as, for example, 3 of 10.
                    i++; EditarMsgEtapa(etapa, i, count);
                    int id_zona = ConvertType.ToInt32(dr["id_zona"]);
                    if (id_zona != -1) {
                        if (ProcurarAtualizacao(dr, id_zona.AsString(), "id_zona")) {
                            AtualizarZonaEntrega(dr);
                        }
                    } else {
                        InserirZonaEntrega(dr);
                    }
                }


            } else {
                GravaLog("Não foi possível importar zonas de entrega.");
            }
        }
        /// <summary>
        /// Inserts one zone under the current ID_Empresa and reuses CODZONA as the Solus
        /// id_zona_entrega, which is what lets later runs find it through the join; both timestamps
        /// come from the server clock.
        /// </summary>
        private void InserirZonaEntrega(DataRow drExt) {
            try {
                string sql = " insert into cad_zona_entrega (id_empresa, id_zona_entrega, descricao, vlr_taxa, inativo, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_zona_entrega, @descricao, @vlr_taxa, @inativo, sysdatetime(), sysdatetime())";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = sql;
                dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                dbCmd.Parameters["@vlr_taxa"] = drExt["VLR_TXENTREGA"].ConvertTo<Decimal>();
                // inativo arrives as a bit from the legacy query and is converted to bool before
                // binding.
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["inativo"]);
                dbCmd.Parameters["@id_zona_entrega"] = drExt["CODZONA"].ConvertTo<int>();

                int linhas = dbCmd.ExecuteNonQuery();
            } catch (Exception ex) {
                // A failed insert is reported with the zone code and description and does not stop
                // the loop in ValidaZonaEntrega.
                TratarRelatorioErros("Zona de Entrega", drExt["CODZONA"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODZONA"].AsString());
            }
        }

        /// <summary>
        /// Updates the description, fee and status keyed on CODZONA, and leaves id_empresa and
        /// datahora_insercao as they were inserted.
        /// </summary>
        private void AtualizarZonaEntrega(DataRow drExt) {
            try {
                string sql = " update cad_zona_entrega set descricao = @descricao, vlr_taxa = @vlr_taxa, inativo = @inativo, datahora_alteracao = sysdatetime() where id_zona_entrega = @id_zona_entrega";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = sql;
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                dbCmd.Parameters["@vlr_taxa"] = drExt["VLR_TXENTREGA"].ConvertTo<Decimal>();
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["inativo"]);
                dbCmd.Parameters["@id_zona_entrega"] = drExt["CODZONA"].ConvertTo<int>();

                int linhas = dbCmd.ExecuteNonQuery();
            } catch (Exception ex) {

                TratarRelatorioErros("Zona de Entrega", drExt["CODZONA"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODZONA"].AsString());
            }
        }
        #endregion ZONA ENTREGA

        #region GENEROS

        /// <summary>
        /// Runs the gênero import: load legacy, load Solus, then validate. Both loaders return true
        /// or throw, so the condition only fixes their order, and a load failure reaches the caller
        /// as an exception rather than as false.
        /// </summary>
        public bool ImportarGenero(string etapa) {

            // Reset for each import. None of the methods here raises it directly, so the return
            // value reflects whatever the helpers they call record during the pass.
            this._errorCount = 0;

            if (this.PreencheDataTableGenero() && this.PreencheDataTableGeneroSolus()) {
                this.ValidaGeneros(etapa);
            }

            if (this._errorCount > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Loads legacy gêneros ordered by CODGENERO, left-joined to the Solus cad_genero so that
        /// id_genero is -1 for new ones.
        /// </summary>
        private bool PreencheDataTableGenero() {
            try {
                // 'N' maps to 0 and anything else, including null, maps to 1, so a null INATIVO
                // makes the gênero inactive and a null USA_NO_PDA makes it visible.
                // perc_desconto_max is one PARAM_GERAL value repeated on every row; because isnull
                // is applied inside the subquery, an empty PARAM_GERAL yields null.
                string sql = "select g.CODGENERO, g.DESCRICAO, g.IMAGEM, isnull(ge.id_genero, -1) as id_genero, cast(case g.INATIVO when 'N' then 0 else 1 end as bit) as inativo, cast(case g.USA_NO_PRILANO when 'N' then 0 else 1 end as bit) as usa_prilano, cast(case g.USA_NO_PDA when 'N' then 0 else 1 end as bit) as usa_pda, (select top 1 isnull(DESC_MAX_PERMITIDO,0) from PARAM_GERAL) as perc_desconto_max from CDGENEROS g " +
                    " left join " + this.BdSolusComplemento + "cad_genero ge on ge.id_genero = g.CODGENERO order by CODGENERO";

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql);
                return true;
            }
            catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        private bool PreencheDataTableGeneroSolus() {
            try {
                // Columns are aliased to the legacy query's names (CODGENERO, usa_prilano, usa_pda),
                // so both tables share the same column names.
                string sql = "select id_genero as CODGENERO, descricao, dir_arq_img, isnull(id_genero, -1) as id_genero, inativo, visivel_prilano as usa_prilano, visivel_pda as usa_pda, perc_desconto_max from cad_genero order by id_genero ";

                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                return true;
            }
            catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Same insert-or-update walk as for zones, keyed on id_genero, except that a single method
        /// performs both writes through its insert flag.
        /// </summary>
        private void ValidaGeneros(string etapa) {
            if (!_dtExterno.IsNull()) {
                int i = 0;
                int count = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows) {
                    i++; EditarMsgEtapa(etapa, i, count);
                    int id_genero = ConvertType.ToInt32(dr["id_genero"]);
                    if (id_genero != -1) {
                        // ProcurarAtualizacao receives the row, its Solus key as text and the key
                        // column name. Only a true result leads to an update; a false one leaves
                        // the existing Solus row untouched.
                        if (this.ProcurarAtualizacao(dr, id_genero.AsString(), "id_genero"))
                            this.InserirAtualizarGenero(dr, false);
                    } else
                        this.InserirAtualizarGenero(dr, true);
                }
            } else {
                this.GravaLog("Não foi possível importar o cadastro de gêneros.");
            }
        }

        /// <summary>
        /// Builds either statement and binds only what it needs: id_empresa and the two timestamps
        /// are bound only for inserts.
        /// </summary>
        private void InserirAtualizarGenero(DataRow drExt, bool insert) {
            try {
                string sql;

                // Inserts stamp both timestamps with _dtUltimoEnvioProdCfg, while updates set
                // datahora_alteracao from the server clock.
                if (insert)
                    sql = "insert into cad_genero (id_empresa, id_genero, descricao, dir_arq_img, perc_desconto_max, inativo, visivel_prilano, visivel_pda, datahora_insercao,  datahora_alteracao) values (@id_empresa, @id_genero, @descricao, @dir_arq_img, @perc_desconto_max, @inativo, @visivel_prilano, @visivel_pda, @datahora_insercao, @datahora_alteracao)";
                else
                    sql = "update cad_genero set descricao = @descricao, dir_arq_img =@dir_arq_img, perc_desconto_max = @perc_desconto_max, inativo =@inativo, visivel_prilano = @visivel_prilano, visivel_pda = @visivel_pda, datahora_alteracao = sysdatetime() where id_genero = @id_genero ";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = sql;
                if (insert) {
                    dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                    dbCmd.Parameters["@datahora_insercao"] = _dtUltimoEnvioProdCfg;
                    dbCmd.Parameters["@datahora_alteracao"] = _dtUltimoEnvioProdCfg;
                }

                // CODGENERO, IMAGEM and perc_desconto_max are bound as raw column values, whereas
                // the description goes through AsString.
                dbCmd.Parameters["@id_genero"] = drExt["CODGENERO"];
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                dbCmd.Parameters["@dir_arq_img"] = drExt["IMAGEM"];
                // Unlike for grupos, the update also rewrites perc_desconto_max from the legacy
                // parameter on every run.
                dbCmd.Parameters["@perc_desconto_max"] = drExt["perc_desconto_max"];
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["inativo"]);
                dbCmd.Parameters["@visivel_prilano"] = ConvertType.ToBool(drExt["usa_prilano"]);
                dbCmd.Parameters["@visivel_pda"] = ConvertType.ToBool(drExt["usa_pda"]);
                dbCmd.ExecuteNonQuery();

            }
            catch (Exception ex) {
                TratarRelatorioErros("Gênero", drExt["CODGENERO"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODGENERO"].AsString());
            }
        }
        #endregion GENEROS

        #region GRUPOS

        /// <summary>
        /// Same flow as ImportarGenero, for grupos. It should run after the gênero import so that
        /// the join can resolve each grupo's id_genero.
        /// </summary>
        public bool ImportarGrupos(string etapa) {

            this._errorCount = 0;

            if (this.PreencheDataTableGrupo() && this.PreencheDataTableGrupoSolus()) {
                this.ValidaGrupos(etapa);
            }

            if (this._errorCount > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Joins legacy grupos twice: to cad_genero on codgenero, giving the imported id_genero,
        /// and to cad_grupo on IDGRUPO, giving id_grupo or -1. A grupo whose gênero is not yet in
        /// cad_genero still appears, but with a null id_genero.
        /// </summary>
        private bool PreencheDataTableGrupo() {
            try {
                string sql = "select gr.IDGRUPO, ge.id_genero, gr.codgrupo, gr.grupo, isnull(g.id_grupo, -1) as id_grupo, cast(case gr.INATIVO when 'N' then 0 else 1 end as bit) as inativo, cast(case gr.USA_NO_PRILANO when 'N' then 0 else 1 end as bit) as usa_prilano, cast(case gr.USA_NO_PDA when 'N' then 0 else 1 end as bit) as usa_pda from CDGRUPOS gr left join " + this.BdSolusComplemento + "cad_genero ge on ge.id_genero = gr.codgenero left join " + this.BdSolusComplemento + "cad_grupo g on g.id_grupo = gr.IDGRUPO ";

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql);
                return true;
            }
            catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Solus columns are aliased to the legacy names grupo, usa_prilano and usa_pda so both
        /// tables share names; id_grupo is selected twice, once raw and once through isnull.
        /// </summary>
        private bool PreencheDataTableGrupoSolus() {
            try {
                string  sql = "select id_grupo, id_genero, cod_grupo,  descricao as grupo, isnull(id_grupo, -1) as id_grupo, inativo, visivel_prilano as usa_prilano, visivel_pda as usa_pda from cad_grupo ";

                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                return true;
            }
            catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        private void ValidaGrupos(string etapa) {
            if (!_dtExterno.IsNull()) {
                int i = 0;
                int count = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows) {
                    i++; this.EditarMsgEtapa(etapa, i, count);
                    int id_grupo = ConvertType.ToInt32(dr["id_grupo"]);
                    if (id_grupo != -1) {
                        if (this.ProcurarAtualizacao(dr, id_grupo.AsString(), "id_grupo"))
                            this.InserirAtualizarGrupo(dr, false);
                    } else
                        this.InserirAtualizarGrupo(dr, true);
                }
            } else {
                this.GravaLog("Não foi possível importar o cadastro de grupos.");
            }
        }

        /// <summary>
        /// Inserts or updates one grupo, keyed on IDGRUPO in both statements.
        /// </summary>
        private void InserirAtualizarGrupo(DataRow drExt, bool insert) {
            try {
                string sql;

                if (insert)
                    sql = "insert into cad_grupo (id_empresa, perc_desconto_max, id_grupo, id_genero, cod_grupo, descricao, inativo, visivel_prilano, visivel_pda, datahora_insercao, datahora_alteracao) values (@id_empresa, @perc_desconto_max, @id_grupo, @id_genero, @cod_grupo, @descricao, @inativo, @visivel_prilano, @visivel_pda, @datahora_insercao, @datahora_alteracao)";
                else
                    sql = "update cad_grupo set id_genero = @id_genero, cod_grupo = @cod_grupo, descricao = @descricao, inativo = @inativo, visivel_prilano = @visivel_prilano, visivel_pda = @visivel_pda, datahora_alteracao = sysdatetime() where id_grupo = @id_grupo ";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = sql;
                if (insert) {
                    dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                    // New grupos get perc_desconto_max -1. The update statement never touches that
                    // column, so a value set later in Solus survives re-imports.
                    dbCmd.Parameters["@perc_desconto_max"] = -1;
                    dbCmd.Parameters["@datahora_insercao"] = _dtUltimoEnvioProdCfg;
                    dbCmd.Parameters["@datahora_alteracao"] = _dtUltimoEnvioProdCfg;
                }

                // Values are bound as strings, leaving conversion to the column types to the
                // database; on update, id_genero and cod_grupo are rewritten as well.
                dbCmd.Parameters["@id_grupo"] = drExt["IDGRUPO"].AsString(); ;
                dbCmd.Parameters["@id_genero"] = drExt["id_genero"].AsString();
                dbCmd.Parameters["@cod_grupo"] = drExt["codgrupo"].AsString();
                dbCmd.Parameters["@descricao"] = drExt["grupo"].AsString();
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["inativo"]);
                dbCmd.Parameters["@visivel_prilano"] = ConvertType.ToBool(drExt["usa_prilano"]);
                dbCmd.Parameters["@visivel_pda"] = ConvertType.ToBool(drExt["usa_pda"]);
                dbCmd.ExecuteNonQuery();

            }
            catch (Exception ex) {
                // The error report identifies the grupo by codgrupo and its name, while the row
                // itself is keyed on IDGRUPO.
                TratarRelatorioErros("Grupo", drExt["codgrupo"].AsString(), drExt["grupo"].AsString(), ex, drExt["codgrupo"].AsString());
            }
        }

        #endregion GRUPOS

        #region SUBGRUPOS

        /// <summary>
        /// Same flow for subgrupos. Rows only reach the loop for gêneros and grupos that are
        /// already in the Solus tables.
        /// </summary>
        public bool ImportarSubgrupos(string etapa) {

            this._errorCount = 0;

            if (this.PreencheDataTableSubgrupo() && this.PreencheDataTableSubgrupoSolus()) {
                this.ValidaSubgrupos(etapa);
            }

            if (this._errorCount > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Inner joins drop any subgrupo whose gênero or grupo has not been imported: CODGENERO
        /// must exist in cad_genero, and the pair of CODGRUPO and gênero must match a cad_grupo
        /// row. For example, CODGENERO 3 with CODGRUPO 10 picks the cad_grupo row with id_genero 3
        /// and cod_grupo 10, and that row's ids are carried into the result.
        /// </summary>
        private bool PreencheDataTableSubgrupo() {
            try {
                string sql = "select sg.IDSUBGRUPO, gr.id_genero, gr.id_grupo, sg.CODSUBGRUPO, isnull(s.id_subgrupo, -1) as id_subgrupo, sg.DESCRICAO, cast(case sg.INATIVO when 'N' then 0 else 1 end as bit) as inativo, cast(case sg.USA_NO_PDA when 'N' then 0 else 1 end as bit) as usa_pda " +
                    "from CDSUBGRUPOS sg join " + this.BdSolusComplemento + "cad_genero g ON g.id_genero = sg.CODGENERO " +
                    "join " + this.BdSolusComplemento + "cad_grupo gr ON gr.cod_grupo = sg.CODGRUPO and g.id_genero = gr.id_genero " +
                    "left join " + this.BdSolusComplemento + "cad_subgrupo s on s.id_subgrupo = sg.IDSUBGRUPO ";

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql);
                return true;
            }
            catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Loads Solus subgrupos into _dtSolus. Here visivel_pda keeps its own name instead of
        /// being aliased to usa_pda as in the gênero and grupo queries.
        /// </summary>
        private bool PreencheDataTableSubgrupoSolus() {
            try {
                string sql = "select id_subgrupo, id_genero, id_grupo, cod_subgrupo, isnull(id_subgrupo, -1) as id_subgrupo, descricao, inativo, visivel_pda from cad_subgrupo";

                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                return true;
            }
            catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Same walk keyed on id_subgrupo, with -1 meaning the subgrupo is not yet in cad_subgrupo.
        /// </summary>
        private void ValidaSubgrupos(string etapa) {
            if (!_dtExterno.IsNull()) {
                int i = 0;
                int count = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows) {
                    i++; this.EditarMsgEtapa(etapa, i, count);
                    int id_subgrupo = ConvertType.ToInt32(dr["id_subgrupo"]);
                    if (id_subgrupo != -1) {
                        if (this.ProcurarAtualizacao(dr, id_subgrupo.AsString(), "id_subgrupo"))
                            this.InserirAtualizarSubgrupo(dr, false);
                    } else
                        this.InserirAtualizarSubgrupo(dr, true);
                }
            } else {
                this.GravaLog("Não foi possível importar o cadastro de subgrupos.");
            }
        }

        /// <summary>
        /// An insert binds the Solus gênero and grupo ids resolved by the join, plus a literal -1
        /// for perc_desconto_max. An update sets only description, code, status and PDA flag, so a
        /// subgrupo keeps its original parent ids even if the legacy record later points elsewhere.
        /// </summary>
        private void InserirAtualizarSubgrupo(DataRow drExt, bool insert) {
            try {
                string sql;

                if (insert)
                    sql = "insert into cad_subgrupo (id_empresa, perc_desconto_max, id_subgrupo, id_genero, id_grupo, cod_subgrupo, descricao, inativo, visivel_pda, datahora_insercao, datahora_alteracao) values (@id_empresa, -1, @id_subgrupo, @id_genero, @id_grupo, @cod_subgrupo, @descricao, @inativo, @visivel_pda, @datahora_insercao, @datahora_alteracao)";
                else
                    sql = "update cad_subgrupo set descricao = @descricao, cod_subgrupo = @cod_subgrupo, inativo = @inativo,visivel_pda = @visivel_pda, datahora_alteracao = sysdatetime() where id_subgrupo = @id_subgrupo ";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = sql;
                if (insert) {
                    dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                    dbCmd.Parameters["@id_genero"] = drExt["id_genero"];
                    dbCmd.Parameters["@id_grupo"] = drExt["id_grupo"];
                    dbCmd.Parameters["@datahora_insercao"] = _dtUltimoEnvioProdCfg;
                    dbCmd.Parameters["@datahora_alteracao"] = _dtUltimoEnvioProdCfg;
                }

                // IDSUBGRUPO is the key in both statements and becomes the Solus id_subgrupo on
                // insert.
                dbCmd.Parameters["@id_subgrupo"] = drExt["IDSUBGRUPO"];
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                dbCmd.Parameters["@cod_subgrupo"] = drExt["CODSUBGRUPO"].AsString();
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["inativo"]);
                dbCmd.Parameters["@visivel_pda"] = ConvertType.ToBool(drExt["usa_pda"]);
                dbCmd.ExecuteNonQuery();

            }
            catch (Exception ex) {
                TratarRelatorioErros("Subgrupo", drExt["CODSUBGRUPO"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODSUBGRUPO"].AsString());
            }
        }

        #endregion SUBGRUPOS

        #region FAMILIA PRODUTO

        /// <summary>
        /// Same load-then-validate flow for product families, with the result taken from
        /// _errorCount.
        /// </summary>
        public bool ImportarFamiliaProduto(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto) {

            this._errorCount = 0;

            if (this.PreencheDataTableFamiliaProduto() && this.PreencheDataTableFamiliaProdutoSolus()) {
                this.ValidaFamiliaProduto(etapa);
            }

            if (this._errorCount > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Loads legacy families by CODFAMILIA, left-joined to cad_familia_produto, with id_fam -1
        /// for new ones. inativo is not cast to bit here, so it arrives as an integer 0 or 1, and
        /// null or anything other than 'N' counts as 1.
        /// </summary>
        private bool PreencheDataTableFamiliaProduto() {
            try {
                string sql = "select  f.CODFAMILIA, f.DESCRICAO, isnull(fam.id_familia_produto, -1) as id_fam, case f.INATIVO when 'N' then 0 else 1 end as inativo from CDFAMILIAS f " +
                    " left join " + this.BdSolusComplemento + "cad_familia_produto fam on fam.id_familia_produto = f.CODFAMILIA order by CODFAMILIA ";

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql);
                return true;
            }
            catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Loads the Solus families into _dtSolus, exposing the key as id_fam to match the legacy
        /// column name.
        /// </summary>
        private bool PreencheDataTableFamiliaProdutoSolus() {
            try {
                string sql = "select id_familia_produto, descricao, isnull(id_familia_produto, -1) as id_fam , inativo from cad_familia_produto order by id_familia_produto ";

                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                return true;
            }
            catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Same walk, keyed on the id_fam column and split into separate insert and update methods.
        /// </summary>
        private void ValidaFamiliaProduto(string etapa) {
            if (!_dtExterno.IsNull()) {
                int i = 0;
                int count = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows) {
                    i++; EditarMsgEtapa(etapa, i, count);
                    int id_familia_produto = ConvertType.ToInt32(dr["id_fam"]);
                    if (id_familia_produto != -1) {
                        if (ProcurarAtualizacao(dr, id_familia_produto.AsString(), "id_fam"))
                            AtualizarFamiliaProduto(dr);
                    } else
                        InserirFamiliaProduto(dr);
                }
            } else {
                GravaLog("Não foi possível importar o cadastro de família de produtos.");
            }
        }

        /// <summary>
        /// Values are bound straight from the row, without the AsString or ToBool conversions used
        /// elsewhere, so inativo is sent as the integer produced by the query.
        /// </summary>
        private void InserirFamiliaProduto(DataRow drExt) {
            try {
                string sql = "insert into cad_familia_produto(id_empresa,id_familia_produto,descricao,inativo,datahora_insercao,datahora_alteracao) values (@id_empresa,@id_familia_produto,@descricao,@inativo,sysdatetime(),sysdatetime())";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = sql;
                dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                dbCmd.Parameters["@id_familia_produto"] = drExt["CODFAMILIA"];
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"];
                dbCmd.Parameters["@inativo"] = drExt["inativo"];
                bool retorno = dbCmd.ExecuteNonQuery() > 0;

            } catch (Exception ex) {
                TratarRelatorioErros("Familia Produto", drExt["CODFAMILIA"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODFAMILIA"].AsString());
            }
        }

        /// <summary>
        /// Update keyed on CODFAMILIA; id_empresa and datahora_insercao keep their inserted values.
        /// </summary>
        private void AtualizarFamiliaProduto(DataRow drExt) {
            try {
                string sql = "update cad_familia_produto set descricao = @descricao, inativo = @inativo,datahora_alteracao = sysdatetime() where id_familia_produto = @id_familia_produto";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = sql;
                dbCmd.Parameters["@id_familia_produto"] = drExt["CODFAMILIA"];
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"];
                dbCmd.Parameters["@inativo"] = drExt["inativo"];
                bool retorno = dbCmd.ExecuteNonQuery() > 0;

            } catch (Exception ex) {
                TratarRelatorioErros("Familia Produto", drExt["CODFAMILIA"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODFAMILIA"].AsString());
            }
        }

        #endregion FAMILIA PRODUTO

        #region OPER FIN

        /// <summary>
        /// Same flow for financial operations, with the result taken from _errorCount.
        /// </summary>
        public bool ImportarOperFin(string etapa) {

            this._errorCount = 0;

            if (this.PreencheDataTableOperFin() && this.PreencheDataTableOperFinSolus()) {
                this.ValidaOperFin(etapa);
            }

            if (this._errorCount > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Here the legacy code is matched against the Solus id_externo column rather than the
        /// Solus key. id_oper is the Solus id_opera_fin, or -1 when no row has that id_externo.
        /// </summary>
        private bool PreencheDataTableOperFin() {
            try {
                string sql = "select f.CODOPERACAO, f.DESCRICAO, isnull(fin.id_opera_fin, -1) as id_oper, cast(case f.INATIVO when 'S' then 1 else 0 end as bit) as inativo from CDOPERACAOFIN f left join " + this.BdSolusComplemento + "cad_opera_fin fin on fin.id_externo = f.CODOPERACAO ";

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql);
                return true;
            }
            catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Loads the Solus operations into _dtSolus, exposing id_opera_fin as id_oper to match the
        /// legacy column name.
        /// </summary>
        private bool PreencheDataTableOperFinSolus() {
            try {
                string sql = "select id_externo, descricao, isnull(id_opera_fin, -1) as id_oper, inativo from cad_opera_fin ";

                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                return true;
            }
            catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        private void ValidaOperFin(string etapa) {
            if (!_dtExterno.IsNull()) {
                int i = 0;
                int count = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows) {
                    i++; this.EditarMsgEtapa(etapa, i, count);
                    int id_oper = ConvertType.ToInt32(dr["id_oper"]);
                    if (id_oper != -1) {
                        if (this.ProcurarAtualizacao(dr, id_oper.AsString(), "id_oper"))
                            this.InserirAtualizarOperFin(dr, false);
                    } else
                        this.InserirAtualizarOperFin(dr, true);
                }
            } else {
                this.GravaLog("Não foi possível importar o cadastro de operações financeiras.");
            }
        }

        /// <summary>
        /// Both statements address the row through id_externo = CODOPERACAO, and the insert never
        /// supplies id_opera_fin.
        /// </summary>
        private void InserirAtualizarOperFin(DataRow drExt, bool insert) {
            try {
                string sql;

                if (insert)
                    sql = "insert into cad_opera_fin (id_empresa, id_externo, descricao, inativo, datahora_alteracao, datahora_insercao) values (@id_empresa, @id_externo, @descricao, @inativo, sysdatetime(), sysdatetime())";
                else
                    sql = "update cad_opera_fin set descricao = @descricao, inativo = @inativo, datahora_alteracao = sysdatetime() where id_externo = @id_externo ";

                DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

                dbCmd.CommandText = sql;
                if (insert) {
                    dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                }

                dbCmd.Parameters["@id_externo"] = drExt["CODOPERACAO"];
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["inativo"]);
                dbCmd.ExecuteNonQuery();

            }
            catch (Exception ex) {
                TratarRelatorioErros("Operação Financeira", drExt["CODOPERACAO"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODOPERACAO"].AsString());
            }
        }

        #endregion OPER FIN

        #region Centro de custo

        /// <summary>
        /// Cost centres take a different path: no Solus table is loaded, and only legacy rows
        /// changed within the given date window are considered.
        /// </summary>
        public bool ImportarCentroCusto(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado) {
            this._errorCount = 0;
            if (PreencheDataTableCentroCusto(dtUltimoImportacaoDado, dtUltimoEnvioDado))
                ValidaCentroCustos(etapa);

            if (this._errorCount > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Left-joins cad_centro_custo by IDCENTROCUSTO and returns the Solus datahora_alteracao
        /// (1900-01-01 when absent) alongside dtalter, the legacy DTALTER date combined with the
        /// HRALTER time.
        /// </summary>
        private bool PreencheDataTableCentroCusto(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado) {
            try {
                StringBuilder sql = new StringBuilder();
                sql.Append("select c.IDCENTROCUSTO, c.DESCRICAO, isnull(cc.id_centro_custo,-1) as id_centro, ");
                sql.Append("isnull(cc.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // Adding the two casts combines the date of DTALTER with the time of day of
                // HRALTER; a null in either gives 01-01-1900.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCENTROCUSTO c ");
                sql.Append("left join ").Append(this.BdSolusComplemento);
                sql.Append("cad_centro_custo cc on cc.id_centro_custo = c.IDCENTROCUSTO where ");
                // The window is inclusive at both ends. Rows without a change stamp fall at
                // 1900-01-01 and are included only if the window starts at or before that date.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // Both bounds are embedded as quoted day-first text, so day 5 of month 3 at 14:30
                // becomes '05/03/yyyy 14:30:00' with the year filled in. The server parses this
                // under its own date format setting, so that setting must read day before month.
                sql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            } catch (Exception ex) {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Inserts cost centres whose id_centro is -1. For existing ones it updates only when
        /// dtAlter_Solus, which holds the legacy dtalter column, is later than dtAlter_Externo,
        /// which holds the Solus datahora_alteracao. For example, a legacy stamp of 10:00 against a
        /// Solus stamp of 09:00 on the same day triggers an update, while equal stamps do not.
        /// </summary>
        private void ValidaCentroCustos(string etapa) {
            if (!_dtExterno.IsNull()) {
                int i = 0;
                int count = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows) {
                    i++; EditarMsgEtapa(etapa, i, count);
                    int id_centro = ConvertType.ToInt32(dr["id_centro"]);
                    DateTime dtAlter_Solus = ConvertType.ToDateTime(dr["dtalter"]);
                    DateTime dtAlter_Externo = ConvertType.ToDateTime(dr["datahora_alteracao"]);
                    if (id_centro != -1) {
                        if (dtAlter_Solus > dtAlter_Externo)
                            InserirAtualizarCentroCusto(dr, false);
                    } else
                        InserirAtualizarCentroCusto(dr, true);
                }
            } else {
                GravaLog("Não foi possível importar o cadastro de centro de custos.");
            }
        }

        #endregion Centro de custo
        
    }
}
