/*
 * Copies reference data (address types, countries, states, the company's own address and contacts,
 * product closing types and product types) from the external connection into the Solus connection.
 * Each public Importar method resets _errorCount, runs a Preenche query into the shared _dtExterno
 * (and for some sections _dtSolus), then runs a Valida loop. That loop reports progress through
 * EditarMsgEtapa and chooses per row between an insert, an update or nothing. Inserir methods
 * build a parameterised DatabaseCommand on _dbConnSolus and report failures through
 * TratarRelatorioErros. Because the tables and the error counter are shared fields, one import
 * must finish before the next starts.
 */
using System;
using System.Linq;
using System.Data;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using System.Windows.Forms;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        #region Tipo Contato



        /// <summary>
        /// Makes sure the three address types PRINCIPAL, COBRANÇA and ENTREGA exist, judging from
        /// the nome column of whatever _dtSolus holds when called; _dtSolus must already be loaded
        /// with the existing address-type rows.
        /// </summary>
        private void ValidaTipoEndereco(string etapa)
        {

            // A null table means the data could not be read, so nothing is inserted and only a log
            // line is written.
            if (!_dtSolus.IsNull())
            {
                // With no rows at all, the three defaults are written in one statement with fixed
                // ids 1, 2 and 3 rather than generated ids.
                if (_dtSolus.Rows.Count <= 0)
                {
                    this.InserirTipoEnderecoPadrao();
                }
                else
                {
                    bool principal = false;
                    bool cobranca = false;
                    bool entrega = false;

                    int linha = 0;
                    var totalLinhas = _dtSolus.Rows.Count;

                    foreach (DataRow drSolus in _dtSolus.Rows)
                    {
                        linha++;
                        EditarMsgEtapa(etapa, linha, totalLinhas);

                        // The switch compares strings exactly, so names differing in case or
                        // accent (for example "COBRANCA") count as missing and a new row is added.
                        switch (drSolus["nome"].AsString())
                        {
                            case "PRINCIPAL":
                                principal = true;
                                break;
                            case "COBRANÇA":
                                cobranca = true;
                                break;
                            case  "ENTREGA":
                                entrega = true;
                                break;

                        }
                        
                        
                    }
                    // se nao tiver algum desses tipos inseri no banco
                    if (!(principal && cobranca && entrega))
                    {
                        // A single ID is generated and then advanced locally for each missing
                        // type. For example, if GenerateID returns 7 and PRINCIPAL and ENTREGA are
                        // missing, PRINCIPAL gets 7 and ENTREGA gets 8.
                        long id = this._dbConnSolus.GenerateID("cad_tipo_endereco", "id_tipo_endereco");

                        //informacoes para principal
                        if (!principal)
                        {
                           this.InserirTipoEndereco(id, "PRINCIPAL");
                            // The increment keeps the next missing type from reusing the id just
                            // written.
                            id++;
                        }

                        // informacoes para cobrança
                        if (!cobranca)
                        {
                            this.InserirTipoEndereco(id, "COBRANÇA");
                            id++;
                        }

                        //informacoes para a entrega
                        if (!entrega)
                        {
                            this.InserirTipoEndereco(id, "ENTREGA");
                        }
                    }
                }
            }
            else
            {
                this.GravaLog("Não foi possível importar dados de tipo de endereço.");
            }
        }
        /// <summary>
        /// Inserts one active address type with the given id and name for ID_Empresa; descricao is
        /// written as NULL and both timestamps come from the server clock.
        /// </summary>
        private void InserirTipoEndereco(long id, string tipo)
        {
            try
            {
                var cmd = @"insert into cad_tipo_endereco " +
                          "(id_empresa, id_tipo_endereco, nome, descricao, inativo, datahora_insercao, " +
                          "datahora_alteracao) " +
                          "values (@id_empresa, @id_tipo_endereco, @nome, NULL, 'False', SYSDATETIME(), " +
                          "SYSDATETIME()); ";
                var cmdRetorno = new DatabaseCommand(this._dbConnSolus)
                {
                    CommandText = cmd
                };
                // Only @id_empresa, @id_tipo_endereco and @nome appear in the SQL and receive
                // values; descricao, inativo and the timestamps are fixed in the statement text.
                cmdRetorno.Parameters.Add("@id_empresa", System.Data.SqlDbType.Int);
                cmdRetorno.Parameters.Add("@id_tipo_endereco", System.Data.SqlDbType.Int);
                cmdRetorno.Parameters.Add("@nome", System.Data.SqlDbType.VarChar);
                cmdRetorno.Parameters.Add("@descricao", System.Data.SqlDbType.VarChar);
                cmdRetorno.Parameters.Add("@inativo", System.Data.SqlDbType.Bit);
                cmdRetorno.Parameters.Add("@datahora_insercao", System.Data.SqlDbType.DateTime);
                cmdRetorno.Parameters.Add("@datahora_alteracao", System.Data.SqlDbType.DateTime);

                cmdRetorno.Parameters["@id_empresa"] = this.ID_Empresa;
                cmdRetorno.Parameters["@id_tipo_endereco"] = id;
                cmdRetorno.Parameters["@nome"] = tipo;

                cmdRetorno.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                // Failures are reported but _errorCount is not incremented here.
                this.TratarRelatorioErros("Tipo Endereço", "", "Erro ao tentar inserir um tipo de endereço padrão.",
                    ex);
            }
        }
        /// <summary>
        /// Writes all three default address types in a single multi-row INSERT, so SQL Server
        /// applies them together or rejects the whole statement.
        /// </summary>
        private void InserirTipoEnderecoPadrao()
        {
            try
            {
                var cmd = @"insert into cad_tipo_endereco (id_empresa, id_tipo_endereco, nome, descricao, inativo, datahora_insercao, datahora_alteracao) " +
                                     "values (@id_empresa, 1, 'PRINCIPAL', NULL, 'False', SYSDATETIME(), SYSDATETIME()), " +
                                     " (@id_empresa, 2, 'COBRANÇA', NULL, 'False', SYSDATETIME(), SYSDATETIME()), " +
                                     " (@id_empresa, 3, 'ENTREGA', NULL, 'False', SYSDATETIME(), SYSDATETIME())";

                var cmdRetorno = new DatabaseCommand(this._dbConnSolus)
                {
                    CommandText = cmd
                };
                cmdRetorno.Parameters["@id_empresa"] = this.ID_Empresa;
                cmdRetorno.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Counting the failure makes the surrounding import report false if its Importar
                // method checks _errorCount.
                this._errorCount++;
                this.TratarRelatorioErros("Tipo Endereço", "", "Erro ao tentar inserir um tipo de endereço padrão.",
                    ex);
            }

        }
        #endregion

        #region Paises


        /// <summary>
        /// Returns true when no country insert incremented _errorCount; a query failure is thrown
        /// to the caller instead of being counted.
        /// </summary>
        public bool ImportarPaises(string etapa)
        {
            _errorCount = 0;

            // PreencheDataTablePaises returns true or throws, so this branch runs whenever the
            // query succeeds.
            if (this.PreencheDataTablePaises())
            {
                this.ValidaPaises(etapa); 
            }

            if (_errorCount > 0)
                return false;
            else
                return true;
        }

        private bool PreencheDataTablePaises()
        {
            try
            {
                // Gathers the distinct countries used by clients and suppliers. A missing source
                // code becomes codbacen -1, and bacen is -1 when no cad_pais row with that code
                // exists. UNION removes duplicates between the two halves, and the WHERE drops
                // rows whose country could not be found at all.
                string cmd =
                    @"select distinct CODPAIS, isnull(p.CODBACEN, -1) as codbacen, p.NOME, isnull(pp.cod_bacen, -1) as bacen
                        from CDCLIENTES c
                        left join CDPAISES p on p.IDPAISES = c.CODPAIS
                        left join " + this.BdSolusComplemento +
                    @"cad_pais pp on pp.cod_bacen = p.CODBACEN
                        where p.NOME is not null or p.CODBACEN is not null
                        union
                        select distinct CODPAIS, isnull(p.CODBACEN, -1) as codbacen, p.NOME, isnull(pp.cod_bacen, -1) as bacen
                        from CDFORNECEDOR c
                        left join CDPAISES p on p.IDPAISES = c.CODPAIS
            left join " + this.BdSolusComplemento +
                    @"cad_pais pp on pp.cod_bacen = p.CODBACEN
                        where p.NOME is not null or p.CODBACEN is not null
            ";

                // The previous section's table is dropped first, so a later step never reads stale
                // rows from another query.
                this._dtExterno = null;
                _dtExterno = this._dbConnExterno.GetDataTable(cmd);
                return true;
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception and propagates out of
                // ImportarPaises.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Inserts only countries that have a source code and are absent from cad_pais; rows with
        /// codbacen -1 are skipped even if they have a name.
        /// </summary>
        private void ValidaPaises(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int linha = 0;
                var totalLinhas = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    linha++;
                    EditarMsgEtapa(etapa, linha, totalLinhas);

                    // Example: codbacen 1058 with bacen -1 is inserted; codbacen 1058 with bacen
                    // 1058 already exists and is left alone.
                    var codbacen = drExt["codbacen"].ToInt32();
                    var bacen = drExt["bacen"].ToInt32();

                    if (codbacen != -1)
                    {
                        if (bacen == -1)
                        {
                            this.InserirPaises(drExt);
                        }
                    }
                   

                }
            }
            else
            {
                this.GravaLog("Não foi possível importar dados de tipo de contato.");
            }
        }

        /// <summary>
        /// Inserts one country using the source code and name.
        /// </summary>
        private void InserirPaises(DataRow drExt)
        {
            try
            {
                string cmd = "insert into cad_pais " +
                             "(cod_bacen, nome, datahora_insercao, datahora_alteracao) " +
                             "values " +
                             "(@cod_bacen, @nome, sysdatetime(), sysdatetime())";

                var cmdRetorno = new DatabaseCommand(this._dbConnSolus)
                {
                    CommandText = cmd
                };

                // The column values go in as they are, with no conversion or trimming.
                cmdRetorno.Parameters["@cod_bacen"] = drExt["codbacen"];
                cmdRetorno.Parameters["@nome"] = drExt["nome"];
                bool execute = cmdRetorno.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // Each failed country adds to _errorCount, making ImportarPaises return false.
                this._errorCount++;
                this.TratarRelatorioErros("País", "", "Erro ao tentar inserir um país", ex);
            }
        }

        #endregion

        #region Estados

        /// <summary>
        /// Same flow as ImportarPaises. State inserts do not increment _errorCount themselves, so
        /// only a counter change made elsewhere makes this return false.
        /// </summary>
        public bool ImportarEstados(string etapa)
        {
            _errorCount = 0;

            if (this.PreencheDataTableEstados())
            {
                this.ValidaEstados(etapa);
            }

            if (_errorCount > 0)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Returns true or throws; it never returns false.
        /// </summary>
        private  bool PreencheDataTableEstados()
        {
            try
            {
                // Unions five sources of state codes: client main, billing and delivery states,
                // supplier states and collaborator uf. A missing country code defaults to '01058'
                // and a missing state to 'SP'. bacen is -1 when the country is not in cad_pais,
                // and uf is -1 when the state has no cad_estado row for that country. When pp
                // finds no match, pp.cod_bacen is null, so the cad_estado join also fails and uf
                // is -1 too. Collaborators are joined through cad_estado by uf alone, and their
                // country comes from ee.cod_bacen.
                string cmd =
                    "select distinct isnull(p.CODBACEN, '01058') as codbacen, isnull(pp.cod_bacen, -1) as bacen, " +
                    "isnull(c.estado, 'SP') as estado, isnull(ee.uf, -1) as uf, ee.cod_ibge " +
                    "from CDCLIENTES c " +
                    "left join CDPAISES p on p.IDPAISES = c.CODPAIS " +
                    "left join " + this.BdSolusComplemento + "cad_pais pp on pp.cod_bacen = isnull(p.CODBACEN, '01058') " +
                    "left join " + this.BdSolusComplemento + "cad_estado ee on ee.uf = isnull(c.estado, 'SP') and pp.cod_bacen = ee.cod_bacen " +
                    "union " +
                    "select distinct isnull(p.CODBACEN, '01058') as codbacen, isnull(pp.cod_bacen, -1) as bacen, " +
                    "isnull(c.ESTADOCOBR, 'SP') as estado, isnull(ee.uf, -1) as uf, ee.cod_ibge " +
                    "from CDCLIENTES c " +
                    "left join CDPAISES p on p.IDPAISES = c.CODPAIS " +
                    "left join " + this.BdSolusComplemento + "cad_pais pp on pp.cod_bacen = isnull(p.CODBACEN, '01058') " +
                    "left join " + this.BdSolusComplemento + "cad_estado ee on ee.uf = isnull(c.ESTADOCOBR, 'SP') and pp.cod_bacen = ee.cod_bacen " +
                    "union " +
                    "select distinct isnull(p.CODBACEN, '01058') as codbacen, isnull(pp.cod_bacen, -1) as bacen, " +
                    "isnull(c.ESTADOENTRG, 'SP') as estado, isnull(ee.uf, -1) as uf, ee.cod_ibge " +
                    "from CDCLIENTES c " +
                    "left join CDPAISES p on p.IDPAISES = c.CODPAIS " +
                    "left join " + this.BdSolusComplemento + "cad_pais pp on pp.cod_bacen = isnull(p.CODBACEN, '01058') " +
                    "left join " + this.BdSolusComplemento + "cad_estado ee on ee.uf = isnull(c.ESTADOENTRG, 'SP') and pp.cod_bacen = ee.cod_bacen " +
                    "union " +
                    "select distinct isnull(p.CODBACEN, '01058') as codbacen, isnull(pp.cod_bacen, -1) as bacen, " +
                    "isnull(c.estado, 'SP'), isnull(ee.uf, -1) as uf, ee.cod_ibge " +
                    "from CDFORNECEDOR c " +
                    "left join CDPAISES p on p.IDPAISES = c.CODPAIS " +
                    "left join " + this.BdSolusComplemento + "cad_pais pp on pp.cod_bacen = isnull(p.CODBACEN, '01058') " +
                    "left join " + this.BdSolusComplemento + "cad_estado ee on ee.uf = isnull(c.estado, 'SP') and pp.cod_bacen = ee.cod_bacen " +
                    "union " +
                     "select distinct isnull(p.CODBACEN, '01058') as codbacen, isnull(pp.cod_bacen, -1) as bacen, " +
                    "isnull(c.uf, 'SP') as estado, isnull(ee.uf, -1) as uf, ee.cod_ibge " +
                    "from CDCOLABORADORES c " +
                    "left join " + this.BdSolusComplemento + "cad_estado ee on ee.uf = isnull(c.uf, 'SP') " +
                    "left join CDPAISES p on p.CODBACEN = ee.cod_bacen " +
                    "left join " + this.BdSolusComplemento + "cad_pais pp on pp.cod_bacen = isnull(p.CODBACEN, '01058') and pp.cod_bacen = ee.cod_bacen " ;

                this._dtExterno = null;
                _dtExterno = this._dbConnExterno.GetDataTable(cmd);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
            
        }
        /// <summary>
        /// Inserts a state when either the state or its country is unknown to the target tables and
        /// the state code is not blank.
        /// </summary>
        private void ValidaEstados(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int linha = 0;
                var totalLinhas = _dtExterno.Rows.Count;
                foreach ( DataRow drExt in _dtExterno.Rows)
                {
                    linha++;
                    EditarMsgEtapa(etapa, linha, totalLinhas);
                    var uf = drExt["uf"].AsString();
                    var bacen = drExt["bacen"].AsString();
                    var estado = drExt["estado"].AsString();

                    // Example: estado 'MG', bacen '01058', uf '-1' is inserted; estado 'SP' with
                    // both codes found is skipped. Columns are compared as strings, so only the
                    // exact text "-1" counts as missing.
                    if ((uf == "-1" || (bacen.Trim() == "-1")) && estado.Trim().IsNotNullOrEmpty())
                    {
                        this.InserirEstados(drExt);
                    }
                    
                   

                }
            }
            else
            {
                this.GravaLog("Não foi possível importar dados de tipo de contato.");
            }
            
        }
        /// <summary>
        /// Inserts one state for the row's country code.
        /// </summary>
        private void InserirEstados(DataRow drExt)
        {

            try
            {
                string cmd = "insert into cad_estado " +
                             "(cod_bacen, uf, cod_ibge, nome, datahora_insercao, datahora_alteracao) " +
                             "values " +
                             "(@cod_bacen, @uf, @cod_ibge, @nome, sysdatetime(), sysdatetime())";

                var cmdRetorno = new DatabaseCommand(this._dbConnSolus)
                {
                    CommandText = cmd
                };

                cmdRetorno.Parameters["@cod_bacen"] = drExt["codbacen"];
                // The state code from the row is used for uf, cod_ibge and nome alike.
                cmdRetorno.Parameters["@uf"] = drExt["estado"];
                cmdRetorno.Parameters["@cod_ibge"] = drExt["estado"];
                cmdRetorno.Parameters["@nome"] = drExt["estado"];
                bool execute = cmdRetorno.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // Failures are reported without touching _errorCount.
                this.TratarRelatorioErros("Estados", "", "Erro ao tentar inserir um estado", ex);

            }
        }

        #endregion


        #region Endereco e Contato Empresa

        /// <summary>
        /// Both queries must succeed before validation runs; since each returns true or throws, a
        /// failure in the first throws before the second runs.
        /// </summary>
        public bool ImportarEnderecoContatoEmpresa(string etapa)
        {
            _errorCount = 0;


            // && short-circuits, so PreencheDataTableEnderecoContatoEmpresaSolus runs only after
            // the first query returns.
            if (this.PreencheDataTableEnderecoContatoEmpresa() && this.PreencheDataTableEnderecoContatoEmpresaSolus())
            {
                this.ValidaEnderecoContatoEmpresa(etapa);
            }

            if (_errorCount > 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Loads at most two rows for the company: a phone contact (tipo_contato 1) and a fax
        /// contact (tipo_contato 4).
        /// </summary>
        private bool PreencheDataTableEnderecoContatoEmpresa()
        {
            try
            {
                // Both halves carry the same address columns, with address type 1 and country
                // '01058'. id_empresa, id_ender and id_cont are -1 when the matching cad_empresa,
                // address or contact of that type is absent. The WHERE applies only to the fax
                // half and keeps it only when the fax has more than 3 characters after removing
                // spaces. Each half takes a single row with TOP 1.
                string cmd = "SELECT TOP 1 isnull(emp.id_empresa, -1) as id_empresa, ISNULL(ed.id_empresa_endereco, " +
                             "-1) as id_ender, ISNULL(ec.id_empresa_contato, -1) as id_cont, 1 as tipo_contato, " +
                             "'' as nome, e.FONE as fone, '' as obs, e.EMAIL, e.WEBSITE, 1 as tipo_endereco, '01058' as bacen, " +
                             "e.ESTADO, e.CIDADE, e.CEP, e.BAIRRO, e.ENDERECO, e.COMPLEMENTO, '' as ref, e.NRCASA " +
                             "FROM EMPRESA e " +
                             "LEFT JOIN " + this.BdSolusComplemento + "cad_empresa emp on emp.id_empresa = e.CODLOJA " +
                             "left JOIN " + this.BdSolusComplemento + "cad_empresa_endereco ed on ed.id_empresa = emp.id_empresa " +
                             "left JOIN " + this.BdSolusComplemento + "cad_empresa_contato ec on ec.id_empresa = emp.id_empresa and ec.id_tipo_contato = 1 " +
                             "UNION " +
                             "SELECT TOP 1 isnull(emp.id_empresa, -1) as id_empresa, ISNULL(ed.id_empresa_endereco, " +
                             "-1) as id_ender, ISNULL(ec.id_empresa_contato, -1) as id_cont, 4 as tipo_contato, " +
                             "'' as nome,  e.FAX as fone, '' as obs, e.EMAIL, e.WEBSITE, 1 as tipo_endereco, '01058' as bacen, " +
                             "e.ESTADO, e.CIDADE, e.CEP, e.BAIRRO, e.ENDERECO, e.COMPLEMENTO, '' as ref, e.NRCASA " +
                             "FROM EMPRESA e " +
                             "LEFT JOIN " + this.BdSolusComplemento + "cad_empresa emp on emp.id_empresa = e.CODLOJA " +
                             "left JOIN " + this.BdSolusComplemento + "cad_empresa_endereco ed on ed.id_empresa = emp.id_empresa " +
                             "left JOIN " + this.BdSolusComplemento + "cad_empresa_contato ec on ec.id_empresa = emp.id_empresa and ec.id_tipo_contato = 4 " +
                             " where len(replace(e.FAX, ' ', '')) > 3;";

                this._dtExterno = null;
                _dtExterno = this._dbConnExterno.GetDataTable(cmd);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Fills _dtSolus from the Solus connection with the company row joined to its addresses
        /// and contacts; the id_empresa, id_ender and id_cont aliases mirror those of the external
        /// query.
        /// </summary>
        private bool PreencheDataTableEnderecoContatoEmpresaSolus()
        {
            try
            {
                string cmd = "SELECT TOP 1 isnull(emp.id_empresa, -1) as id_empresa, ISNULL(ed.id_empresa_endereco, " +
                             "-1) as id_ender, ISNULL(ec.id_empresa_contato, -1) as id_cont, ec.id_tipo_contato, " +
                             "'' as nome, ec.numero, ec.obs, ec.email, ec.website, ed.id_tipo_endereco, ed.cod_bacen, ed.uf, " +
                             "ed.cidade, ed.cep, ed.bairro, ed.rua, ed.complemento, referencia, ed.numero " +
                             "from cad_empresa emp " +
                             "left JOIN cad_empresa_endereco ed on ed.id_empresa = emp.id_empresa " +
                             "left JOIN cad_empresa_contato ec on ec.id_empresa = emp.id_empresa ";

                this._dtSolus = null;
                _dtSolus = this._dbConnSolus.GetDataTable(cmd);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// For each external row, the contact is inserted when id_cont is -1, or updated when
        /// ProcurarAtualizacao approves. The address is handled only once.
        /// </summary>
        private void ValidaEnderecoContatoEmpresa(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                // Both rows carry the same address, so this flag limits the address insert or
                // update to the first row processed.
                bool execEndereco = false;
                int linha = 0;
                var totalLinhas = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    linha++;
                    EditarMsgEtapa(etapa, linha, totalLinhas);
                    var cont = drExt["id_cont"].ToInt32();
                    var ender = drExt["id_ender"].ToInt32();

                    // An existing contact is updated only when ProcurarAtualizacao returns true
                    // for this id; otherwise it is left as is.
                    if (cont != -1)
                    {
                        if (this.ProcurarAtualizacao(drExt, cont.AsString(), "id_cont"))
                        {
                            this.InserirAtualizarContatoEmpresa(drExt, false);
                        }
                    }
                    else
                    {
                        this.InserirAtualizarContatoEmpresa(drExt, true);
                    }
                    // Skipping after the first row prevents the phone and fax rows from writing
                    // the same address twice.
                    if (!execEndereco)
                    {
                        if (ender != -1)
                        {
                            if (this.ProcurarAtualizacao(drExt, ender.AsString(), "id_ender"))
                            {
                                this.InserirAtualizarEnderecoEmpresa(drExt, false);
                            }
                        }
                        else
                        {
                            this.InserirAtualizarEnderecoEmpresa(drExt, true);
                        }
                        execEndereco = true;
                    }
                }
            }
            else
            {
                this.GravaLog("Não foi possível importar dados de tipo de contato.");
            }
        }

        /// <summary>
        /// Writes one company contact. Inserts take a new ID and ID_Empresa, while updates locate
        /// the row by id_empresa_contato alone.
        /// </summary>
        private void InserirAtualizarContatoEmpresa(DataRow drExt, bool insert)
        {
            try
            {
                string cmd;

                if (insert)
                {
                    cmd = @"insert into cad_empresa_contato (id_empresa, id_empresa_contato, id_tipo_contato, nome, numero, obs, email, website, datahora_insercao, datahora_alteracao) values " +
                          "(@id_empresa, @id_empresa_contato, @id_tipo_contato, @nome, @numero, @obs, @email, @website, sysdatetime(), sysdatetime())";
                }
                else
                {
                    cmd = @"update cad_empresa_contato set id_tipo_contato = @id_tipo_contato, nome = @nome, numero = @numero, obs = @obs, email = @email, website = @website, datahora_alteracao = sysdatetime()" +
                          "where id_empresa_contato = @id_empresa_contato " ;
                }

                var cmdRetorno = new DatabaseCommand(this._dbConnSolus)
                {
                    CommandText = cmd
                };

                // Starts from the existing contact id; for inserts it is replaced below.
                long id = drExt["id_cont"].AsString().ToInt32();
                if (insert)
                {
                    // The generated id overrides the row's -1, and the company id comes from
                    // ID_Empresa rather than from the row.
                    id = this._dbConnSolus.GenerateID("cad_empresa_contato", "id_empresa_contato");
                    cmdRetorno.Parameters["@id_empresa"] = this.ID_Empresa;
                }

                cmdRetorno.Parameters["@id_empresa_contato"] = id;
                cmdRetorno.Parameters["@id_tipo_contato"] = drExt["tipo_contato"];
                cmdRetorno.Parameters["@nome"] = drExt["nome"].AsString();
                // The query's fone column, which holds either FONE or FAX, goes into numero.
                cmdRetorno.Parameters["@numero"] = drExt["fone"];
                cmdRetorno.Parameters["@obs"] = drExt["obs"];
                cmdRetorno.Parameters["@email"] = drExt["email"];
                cmdRetorno.Parameters["@website"] = drExt["website"];
               
                
                cmdRetorno.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                string msg = insert ? "inserir" : "atualizar";
                // msg fills the {} in the message so the report says whether the insert or the
                // update failed.
                this.TratarRelatorioErros("Empresa", "", "Erro ao {} informações de contato da empresa.".FormatString( msg),
                    ex);
            }
        }

        /// <summary>
        /// Writes the company address. Inserts always use id 1, and updates target the existing
        /// id_empresa_endereco taken from id_ender.
        /// </summary>
        private void InserirAtualizarEnderecoEmpresa(DataRow drExt, bool insert)
        {
            try
            {
                string cmd;

                if (insert)
                {
                    cmd =
                        "insert into cad_empresa_endereco (id_empresa, id_empresa_endereco, id_tipo_endereco, cod_bacen, uf, cidade, cep, " +
                        "bairro, rua, complemento, referencia, numero, datahora_alteracao, datahora_insercao) values " +
                        "(@id_empresa, @id_empresa_endereco, @id_tipo_endereco, @cod_bacen, @uf, @cidade, @cep, " +
                        "@bairro, @rua, @complemento, @referencia, @numero, sysdatetime(), sysdatetime())";
                }
                else
                {
                    cmd =
                        "update cad_empresa_endereco set id_tipo_endereco = @id_tipo_endereco, cod_bacen = @cod_bacen, uf = @uf, cidade = @cidade, " +
                        "cep = @cep, bairro = @bairro, rua =@rua, complemento = @complemento, referencia = @referencia, numero = @numero, " +
                        "datahora_alteracao = sysdatetime() where id_empresa_endereco = @id_empresa_endereco " ;
                }

                var cmdRetorno = new DatabaseCommand(this._dbConnSolus)
                {
                    CommandText = cmd
                };
                if (insert)
                {
                    cmdRetorno.Parameters["@id_empresa"] = this.ID_Empresa;
                    // The address id is fixed at 1 rather than generated.
                    cmdRetorno.Parameters["@id_empresa_endereco"] = 1;
                }
                else
                {
                    cmdRetorno.Parameters["@id_empresa_endereco"] = drExt["id_ender"];
                }
                cmdRetorno.Parameters["@id_tipo_endereco"] = drExt["tipo_endereco"];
                cmdRetorno.Parameters["@cod_bacen"] = drExt["bacen"];
                // External column names map to target ones: ESTADO to uf, ENDERECO to rua, ref to
                // referencia and NRCASA to numero.
                cmdRetorno.Parameters["@uf"] = drExt["ESTADO"];
                cmdRetorno.Parameters["@cidade"] = drExt["CIDADE"].AsString();
                cmdRetorno.Parameters["@cep"] = drExt["CEP"];
                cmdRetorno.Parameters["@bairro"] = drExt["BAIRRO"];
                cmdRetorno.Parameters["@rua"] = drExt["ENDERECO"];
                cmdRetorno.Parameters["@complemento"] = drExt["COMPLEMENTO"];
                cmdRetorno.Parameters["@referencia"] = drExt["ref"];
                cmdRetorno.Parameters["@numero"] = drExt["NRCASA"];

                cmdRetorno.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                string msg = insert ? "inserir" : "atualizar";
                this.TratarRelatorioErros("Empresa", "", "Erro ao {} informações de endereço da empresa.".FormatString(msg),
                    ex);
            }
        }
        #endregion

        #region Tipo Fechamento

        /// <summary>
        /// Imports closing types changed between the two given instants, inclusive at both ends.
        /// </summary>
        public bool ImportarTipoFechamento(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;

            if (this.PreencheDataTableTipoFechamento(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                this.ValidaTipoFechamento(etapa);
            }

            if (_errorCount > 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns true or throws; the two dates bound the source change timestamp.
        /// </summary>
        private bool PreencheDataTableTipoFechamento(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                // The change timestamp is DTALTER plus HRALTER, or the fallback timestamp when
                // null. nome is DESCRICAO cut to 20 characters by the CAST, and INATIVO 'N' gives
                // 'False' while any other value, null included, gives 'True'. id_tipo is -1 when
                // no cad_tipo_fech_produto row has that id. The dates are sent as quoted
                // dd/MM/yyyy HH:mm:ss literals, so the server session must read them day first.
                string cmd = "select isnull(tf.id_tipo_fech_produto, -1) as id_tipo, IDTIPOFECHAMENTO ,CAST(f.DESCRICAO AS VARCHAR(20)) as nome, " +
                             "f.descricao, case when f.INATIVO='N' then 'False' else 'True' end as inativo, " +
                             "isnull((cast(DTALTER as datetime) + cast(HRALTER as datetime)), cast('1900-01-01' as datetime)) as dtalter, " +
                             "isnull(tf.datahora_alteracao, '1900-01-01') as datahora_alteracao " +
                             "from CDTIPOFECHAMENTO f " +
                             "left join " + this.BdSolusComplemento + "cad_tipo_fech_produto tf on tf.id_tipo_fech_produto = f.IDTIPOFECHAMENTO " +
                             "where isnull((cast(DTALTER as datetime) + cast(HRALTER as datetime)), cast('1900-01-01' as datetime)) >= " +
                             dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() +
                             " and isnull((cast(DTALTER as datetime) + cast(HRALTER as datetime)), cast('1900-01-01' as datetime)) <= " +
                             dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted();

                this._dtExterno = null;
                _dtExterno = this._dbConnExterno.GetDataTable(cmd);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// A new type is inserted. An existing one is updated only when its source change timestamp
        /// is strictly later than the stored datahora_alteracao.
        /// </summary>
        private void ValidaTipoFechamento(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int linha = 0;
                var totalLinhas = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    linha++;
                    EditarMsgEtapa(etapa, linha, totalLinhas);

                    var idTipo = drExt["id_tipo"].ToInt32();
                    var dtAlter = drExt["dtalter"].ToDateTime();
                    var dataHoraAlteracao = drExt["datahora_alteracao"].ToDateTime();

                    if (idTipo != -1)
                    {
                        // Because inserts and updates store dtalter as datahora_alteracao, an
                        // unchanged source row compares equal on the next run and is skipped.
                        if (dtAlter > dataHoraAlteracao)
                        {
                            this.InserirAtualizarTipoFechamento(drExt, false);
                        }
                    }
                    else
                    {
                        this.InserirAtualizarTipoFechamento(drExt, true);
                    }
                }
            }
            else
            {
                this.GravaLog("Não foi possível importar tipos de fechamento de produto.");
            }
        }

        /// <summary>
        /// Writes one closing type, reusing the source IDTIPOFECHAMENTO as the target id so later
        /// joins on the id find it.
        /// </summary>
        private void InserirAtualizarTipoFechamento(DataRow drExt, bool insert)
        {
            try
            {
                string cmd;

                if (insert)
                {
                    cmd = "insert into cad_tipo_fech_produto (id_empresa, id_tipo_fech_produto, nome, descricao, inativo, datahora_insercao, datahora_alteracao) " +
                          "values (@id_empresa, @id_tipo_fech_produto, @nome, @descricao, @inativo, @datahora_insercao, @datahora_alteracao) ";
                }
                else
                {
                    cmd = "update cad_tipo_fech_produto set id_tipo_fech_produto = @id_tipo_fech_produto, nome = @nome, descricao = @descricao, " +
                          "inativo = @inativo, datahora_alteracao = @datahora_alteracao where id_tipo_fech_produto = @id_tipo_fech_produto ";
                }

                var cmdRetorno = new DatabaseCommand(this._dbConnSolus)
                {
                    CommandText = cmd
                };
                if (insert)
                {
                    cmdRetorno.Parameters["@id_empresa"] = this.ID_Empresa;
                    // Both timestamps come from the source change time rather than the server
                    // clock, which keeps the strict comparison in ValidaTipoFechamento stable.
                    cmdRetorno.Parameters["@datahora_insercao"] = drExt["dtalter"];
                    cmdRetorno.Parameters["@id_tipo_fech_produto"] = drExt["IDTIPOFECHAMENTO"].AsString();
                }
                else
                {
                    // id_tipo equals IDTIPOFECHAMENTO through the join, so the update rewrites the
                    // id with the same value.
                    cmdRetorno.Parameters["@id_tipo_fech_produto"] = drExt["id_tipo"];
                }
                cmdRetorno.Parameters["@nome"] = drExt["nome"].AsString();
                cmdRetorno.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                cmdRetorno.Parameters["@inativo"] = drExt["inativo"].ToBool();
                cmdRetorno.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                cmdRetorno.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The report carries the source id and name so the failing record can be
                // identified; _errorCount is not incremented here.
                this.TratarRelatorioErros("Tipo Fechamento", drExt["IDTIPOFECHAMENTO"].AsString(), drExt["nome"].AsString(),
                    ex, drExt["IDTIPOFECHAMENTO"].AsString());
            }
        }

        #endregion

        #region Tipo Produto

        /// <summary>
        /// Both queries must succeed. Each failed product type increments _errorCount, which makes
        /// this return false.
        /// </summary>
        public bool ImportarTipoProduto(string etapa)
        {
            _errorCount = 0;

            if (this.PreencheDataTableTipoProduto() && this.PreencheDataTableTipoProdutoSolus())
            {
                this.ValidaTipoProduto(etapa);
            }

            if (_errorCount > 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Reads every product type with no date filter. nome is DESCRICAO cut to 20 characters,
        /// and VENDE or Inativo equal to 'S' become true bits while anything else becomes false.
        /// id_tipo is -1 when the type is not yet in cad_tipo_produto.
        /// </summary>
        private bool PreencheDataTableTipoProduto()
        {
            try
            {
                string cmd = "select isnull(tp.id_tipo_produto,-1) as id_tipo, t.CODTIPOPRODUTO, CAST(t.DESCRICAO AS VARCHAR(20)) as nome, t.DESCRICAO, " +
                             "cast(case t.VENDE when 'S' then 'True' else 'False' end as bit) as vende, " +
                             "cast(case t.Inativo when 'S' then 'True' else 'False' end as bit) as inativo, " +
                             "cast(isnull(tp.datahora_alteracao, '1900-01-01') as datetime) as datahora_alteracao " +
                             "from CDTIPOPRODUTO t " +
                             "left join " + this.BdSolusComplemento + "cad_tipo_produto tp on tp.id_tipo_produto = t.CODTIPOPRODUTO ";

                this._dtExterno = null;
                _dtExterno = this._dbConnExterno.GetDataTable(cmd);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Fills _dtSolus with the current cad_tipo_produto rows, aliasing id_tipo the same way as
        /// the external query.
        /// </summary>
        private bool PreencheDataTableTipoProdutoSolus()
        {
            try
            {
                string cmd = "select isnull(id_tipo_produto,-1) as id_tipo, id_tipo_produto, nome, descricao, permite_venda, inativo, datahora_alteracao " +
                             "from cad_tipo_produto";

                this._dtSolus = null;
                _dtSolus = this._dbConnSolus.GetDataTable(cmd);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Inserts new product types. An existing one is updated only when ProcurarAtualizacao
        /// returns true for its id.
        /// </summary>
        private void ValidaTipoProduto(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int linha = 0;
                var totalLinhas = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    linha++;
                    EditarMsgEtapa(etapa, linha, totalLinhas);

                    var idTipo = drExt["id_tipo"].ToInt32();

                    if (idTipo != -1)
                    {
                        if (this.ProcurarAtualizacao(drExt, idTipo.AsString(), "id_tipo"))
                        {
                            this.InserirAtualizarTipoProduto(drExt, false);
                        }
                    }
                    else
                    {
                        this.InserirAtualizarTipoProduto(drExt, true);
                    }
                }
            }
            else
            {
                this.GravaLog("Não foi possível importar tipos de produtos.");
            }
        }

        /// <summary>
        /// Writes one product type keyed by the source CODTIPOPRODUTO. The update also resets
        /// datahora_insercao to the server time along with datahora_alteracao.
        /// </summary>
        private void InserirAtualizarTipoProduto(DataRow drExt, bool insert)
        {
            try
            {
                string cmd;

                if (insert)
                {
                    cmd = "insert into cad_tipo_produto (id_empresa, id_tipo_produto, nome, descricao, permite_venda, inativo, datahora_insercao, datahora_alteracao) " +
                          "values (@id_empresa, @id_tipo_produto, @nome, @descricao, @permite_venda, @inativo, sysdatetime(), sysdatetime())";
                }
                else
                {
                    cmd = "update cad_tipo_produto set nome = @nome, descricao = @descricao, permite_venda = @permite_venda, inativo =  @inativo, " +
                          "datahora_insercao = sysdatetime(), datahora_alteracao = sysdatetime() where  id_tipo_produto = @id_tipo_produto ";
                }

                var cmdRetorno = new DatabaseCommand(this._dbConnSolus)
                {
                    CommandText = cmd
                };
                if (insert)
                {
                    cmdRetorno.Parameters["@id_empresa"] = this.ID_Empresa;
                }
                // The source code is the key for both the insert and the update WHERE clause.
                cmdRetorno.Parameters["@id_tipo_produto"] = drExt["CODTIPOPRODUTO"];
                cmdRetorno.Parameters["@nome"] = drExt["nome"].AsString();
                cmdRetorno.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                cmdRetorno.Parameters["@inativo"] = drExt["inativo"].ToBool();
                cmdRetorno.Parameters["@permite_venda"] = drExt["vende"].ToBool();

                cmdRetorno.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Unlike the closing-type writer, this counts the failure, so ImportarTipoProduto
                // returns false.
                this._errorCount++;
                this.TratarRelatorioErros("Tipo Produto", drExt["CODTIPOPRODUTO"].AsString(), drExt["nome"].AsString(),
                    ex, drExt["CODTIPOPRODUTO"].AsString());
            }
        }

        #endregion

        #region Tipo Cliente

        /// <summary>
        /// Follows the same reset, fill and validate pattern as the other imports, with the two
        /// dates bounding which client types are read.
        /// </summary>
        public bool ImportarTipoCliente(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;

            if (this.PreencheDataTableTipoCliente(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                this.ValidaTipoCliente(etapa);
            }

            if (_errorCount > 0)
                return false;
            else
                return true;
        }

        #endregion

    }
}
