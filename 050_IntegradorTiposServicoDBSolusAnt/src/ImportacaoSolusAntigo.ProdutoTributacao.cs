/*
 * Holds tax-related helpers of the import class that run against the _dbConnSolus connection.
 * InserirProdutoTributacao calls a stored procedure for one product of the current ID_Empresa,
 * declaring more than thirty output parameters, and routes any failure to TrataExcecao.
 * ImportarPerfilContribuinte seeds cad_perfil_contribuinte with one 'F' and one 'J' profile when
 * none of that tipo_pessoa exists, deriving the 'J' profile's regime columns from the external
 * EMPRESA table. Two lookup helpers decide whether a product or promotion id may be exported by
 * checking it against lists of ids with errors, and TratamentoMemoriaSQL hands the connection to
 * an optional callback.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Management;
using Draberix.Framework.IO;
using Draberix.Framework.Handling;
using ClsSerializar;
using System.Security.Cryptography;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Runs FIS_SP_RECUPERA_PRODUTO_TRIBUTACAO_PDV_INTEGRADO for id_produto under the current
        /// ID_Empresa. Inputs are added through Parameters.Add and then typed as Int; outputs are
        /// registered by name and then retrieved as SqlParameter to set direction, type and, for
        /// strings, size. Errors of any kind, including a failed cast or a SQL error, end in
        /// TrataExcecao rather than propagating to the caller.
        /// </summary>
        private void InserirProdutoTributacao(int id_produto)
        {
            try
            {
                // The command uses the class's shared _dbConnSolus connection;
                // CommandType.StoredProcedure makes CommandText the procedure name rather than SQL
                // text.
                DatabaseCommand externoCmd = new DatabaseCommand(_dbConnSolus);
                externoCmd.CommandType = CommandType.StoredProcedure;
                externoCmd.CommandText = "FIS_SP_RECUPERA_PRODUTO_TRIBUTACAO_PDV_INTEGRADO";
             
                externoCmd.Parameters.Add("@id_empresa", ID_Empresa);
                // Every cast in this method relies on DatabaseCommand holding SqlParameter
                // instances; otherwise the as-cast gives null, the next property set throws, and
                // control goes to the catch below.
                SqlParameter param_id_empresa = externoCmd.Parameters["@id_empresa"] as SqlParameter;
                param_id_empresa.Direction = ParameterDirection.Input;
                // Setting SqlDbType explicitly replaces whatever type the provider inferred from
                // the boxed value.
                param_id_empresa.SqlDbType = SqlDbType.Int;

                // Same pattern as @id_empresa: the value is added first, then direction and Int
                // type are set on the retrieved parameter.
                externoCmd.Parameters.Add("@id_produto", id_produto);
                SqlParameter param_id_produto = externoCmd.Parameters["@id_produto"] as SqlParameter;
                param_id_produto.Direction = ParameterDirection.Input;
                param_id_produto.SqlDbType = SqlDbType.Int;

                // Parâmetros de resposta
                externoCmd.Parameters["@tributado_iss"] = null;
                // Outputs are created by assigning null through the indexer, and the retrieval on
                // this line depends on that entry existing; the block repeats for each output with
                // only name, type and size changing.
                SqlParameter param_tributado_iss = externoCmd.Parameters["@tributado_iss"] as SqlParameter;
                // Output direction means no value is sent in; the procedure writes the value back
                // into this parameter when the command executes.
                param_tributado_iss.Direction = ParameterDirection.Output;
                // Bit comes back as a .NET bool.
                param_tributado_iss.SqlDbType = SqlDbType.Bit;

                externoCmd.Parameters["@cod_cfop"] = null;
                SqlParameter param_cod_cfop = externoCmd.Parameters["@cod_cfop"] as SqlParameter;
                param_cod_cfop.Direction = ParameterDirection.Output;
                param_cod_cfop.SqlDbType = SqlDbType.Char;
                // For string outputs Size is the maximum number of characters returned, so the
                // CFOP code comes back as at most 5 characters.
                param_cod_cfop.Size = 5;

                externoCmd.Parameters["@cod_ncm"] = null;
                SqlParameter param_cod_ncm = externoCmd.Parameters["@cod_ncm"] as SqlParameter;
                param_cod_ncm.Direction = ParameterDirection.Output;
                param_cod_ncm.SqlDbType = SqlDbType.Char;
                // The NCM code is limited to 8 characters, the widest string output declared in
                // this method.
                param_cod_ncm.Size = 8;

                externoCmd.Parameters["@excecao_tipi"] = null;
                SqlParameter param_excecao_tipi = externoCmd.Parameters["@excecao_tipi"] as SqlParameter;
                param_excecao_tipi.Direction = ParameterDirection.Output;
                param_excecao_tipi.SqlDbType = SqlDbType.Char;
                param_excecao_tipi.Size = 3;

                externoCmd.Parameters["@id_perfil_fiscal"] = null;
                SqlParameter param_id_perfil_fiscal = externoCmd.Parameters["@id_perfil_fiscal"] as SqlParameter;
                param_id_perfil_fiscal.Direction = ParameterDirection.Output;
                // Profile ids are returned as Int, like every other id_* output here.
                param_id_perfil_fiscal.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@id_perfil_icms"] = null;
                SqlParameter param_id_perfil_icms = externoCmd.Parameters["@id_perfil_icms"] as SqlParameter;
                param_id_perfil_icms.Direction = ParameterDirection.Output;
                param_id_perfil_icms.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@cod_origem_icms"] = null;
                SqlParameter param_cod_origem_icms = externoCmd.Parameters["@cod_origem_icms"] as SqlParameter;
                param_cod_origem_icms.Direction = ParameterDirection.Output;
                param_cod_origem_icms.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@cod_tributacao"] = null;
                SqlParameter param_cod_tributacao = externoCmd.Parameters["@cod_tributacao"] as SqlParameter;
                param_cod_tributacao.Direction = ParameterDirection.Output;
                param_cod_tributacao.SqlDbType = SqlDbType.Char;
                param_cod_tributacao.Size = 5;

                externoCmd.Parameters["@id_aliquota_icms"] = null;
                SqlParameter param_id_aliquota_icms = externoCmd.Parameters["@id_aliquota_icms"] as SqlParameter;
                param_id_aliquota_icms.Direction = ParameterDirection.Output;
                param_id_aliquota_icms.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@perc_aliquota_icms"] = null;
                SqlParameter param_perc_aliquota_icms = externoCmd.Parameters["@perc_aliquota_icms"] as SqlParameter;
                param_perc_aliquota_icms.Direction = ParameterDirection.Output;
                // Decimal outputs come back as System.Decimal.
                param_perc_aliquota_icms.SqlDbType = SqlDbType.Decimal;

                externoCmd.Parameters["@vlr_pauta_icms"] = null;
                SqlParameter param_vlr_pauta_icms = externoCmd.Parameters["@vlr_pauta_icms"] as SqlParameter;
                param_vlr_pauta_icms.Direction = ParameterDirection.Output;
                param_vlr_pauta_icms.SqlDbType = SqlDbType.Decimal;

                externoCmd.Parameters["@cod_tot_parcial"] = null;
                SqlParameter param_cod_tot_parcial = externoCmd.Parameters["@cod_tot_parcial"] as SqlParameter;
                param_cod_tot_parcial.Direction = ParameterDirection.Output;
                // VarChar rather than Char: unlike the fixed-length outputs, a shorter value is
                // not padded with trailing spaces.
                param_cod_tot_parcial.SqlDbType = SqlDbType.VarChar;
                param_cod_tot_parcial.Size = 5;

                externoCmd.Parameters["@id_perfil_pis"] = null;
                SqlParameter param_id_perfil_pis = externoCmd.Parameters["@id_perfil_pis"] as SqlParameter;
                param_id_perfil_pis.Direction = ParameterDirection.Output;
                param_id_perfil_pis.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@cod_cst_pis"] = null;
                SqlParameter param_cod_cst_pis = externoCmd.Parameters["@cod_cst_pis"] as SqlParameter;
                param_cod_cst_pis.Direction = ParameterDirection.Output;
                param_cod_cst_pis.SqlDbType = SqlDbType.Char;
                param_cod_cst_pis.Size = 3;

                externoCmd.Parameters["@id_aliquota_pis"] = null;
                SqlParameter param_id_aliquota_pis = externoCmd.Parameters["@id_aliquota_pis"] as SqlParameter;
                param_id_aliquota_pis.Direction = ParameterDirection.Output;
                param_id_aliquota_pis.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@perc_aliquota_pis"] = null;
                SqlParameter param_perc_aliquota_pis = externoCmd.Parameters["@perc_aliquota_pis"] as SqlParameter;
                param_perc_aliquota_pis.Direction = ParameterDirection.Output;
                param_perc_aliquota_pis.SqlDbType = SqlDbType.Decimal;

                externoCmd.Parameters["@cod_natureza_receita_pis"] = null;
                SqlParameter param_cod_natureza_receita_pis = externoCmd.Parameters["@cod_natureza_receita_pis"] as SqlParameter;
                param_cod_natureza_receita_pis.Direction = ParameterDirection.Output;
                param_cod_natureza_receita_pis.SqlDbType = SqlDbType.Char;
                param_cod_natureza_receita_pis.Size = 5;

                externoCmd.Parameters["@id_perfil_cofins"] = null;
                SqlParameter param_id_perfil_cofins = externoCmd.Parameters["@id_perfil_cofins"] as SqlParameter;
                param_id_perfil_cofins.Direction = ParameterDirection.Output;
                param_id_perfil_cofins.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@cod_cst_cofins"] = null;
                SqlParameter param_cod_cst_cofins = externoCmd.Parameters["@cod_cst_cofins"] as SqlParameter;
                param_cod_cst_cofins.Direction = ParameterDirection.Output;
                param_cod_cst_cofins.SqlDbType = SqlDbType.Char;
                param_cod_cst_cofins.Size = 3;

                externoCmd.Parameters["@id_aliquota_cofins"] = null;
                SqlParameter param_id_aliquota_cofins = externoCmd.Parameters["@id_aliquota_cofins"] as SqlParameter;
                param_id_aliquota_cofins.Direction = ParameterDirection.Output;
                param_id_aliquota_cofins.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@perc_aliquota_cofins"] = null;
                SqlParameter param_perc_aliquota_cofins = externoCmd.Parameters["@perc_aliquota_cofins"] as SqlParameter;
                param_perc_aliquota_cofins.Direction = ParameterDirection.Output;
                param_perc_aliquota_cofins.SqlDbType = SqlDbType.Decimal;

                externoCmd.Parameters["@cod_natureza_receita_cofins"] = null;
                SqlParameter param_cod_natureza_receita_cofins = externoCmd.Parameters["@cod_natureza_receita_cofins"] as SqlParameter;
                param_cod_natureza_receita_cofins.Direction = ParameterDirection.Output;
                param_cod_natureza_receita_cofins.SqlDbType = SqlDbType.Char;
                param_cod_natureza_receita_cofins.Size = 5;

                externoCmd.Parameters["@id_perfil_iss"] = null;
                SqlParameter param_id_perfil_iss = externoCmd.Parameters["@id_perfil_iss"] as SqlParameter;
                param_id_perfil_iss.Direction = ParameterDirection.Output;
                param_id_perfil_iss.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@vlr_base_iss"] = null;
                SqlParameter param_vlr_base_iss = externoCmd.Parameters["@vlr_base_iss"] as SqlParameter;
                param_vlr_base_iss.Direction = ParameterDirection.Output;
                param_vlr_base_iss.SqlDbType = SqlDbType.Decimal;

                externoCmd.Parameters["@id_aliquota_iss"] = null;
                SqlParameter param_id_aliquota_iss = externoCmd.Parameters["@id_aliquota_iss"] as SqlParameter;
                param_id_aliquota_iss.Direction = ParameterDirection.Output;
                param_id_aliquota_iss.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@perc_aliquota_iss"] = null;
                SqlParameter param_perc_aliquota_iss = externoCmd.Parameters["@perc_aliquota_iss"] as SqlParameter;
                param_perc_aliquota_iss.Direction = ParameterDirection.Output;
                param_perc_aliquota_iss.SqlDbType = SqlDbType.Decimal;

                externoCmd.Parameters["@id_perfil_ipi"] = null;
                SqlParameter param_id_perfil_ipi = externoCmd.Parameters["@id_perfil_ipi"] as SqlParameter;
                param_id_perfil_ipi.Direction = ParameterDirection.Output;
                param_id_perfil_ipi.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@cod_cst_ipi"] = null;
                SqlParameter param_cod_cst_ipi = externoCmd.Parameters["@cod_cst_ipi"] as SqlParameter;
                param_cod_cst_ipi.Direction = ParameterDirection.Output;
                param_cod_cst_ipi.SqlDbType = SqlDbType.Char;
                param_cod_cst_ipi.Size = 3;

                externoCmd.Parameters["@id_aliquota_ipi"] = null;
                SqlParameter param_id_aliquota_ipi = externoCmd.Parameters["@id_aliquota_ipi"] as SqlParameter;
                param_id_aliquota_ipi.Direction = ParameterDirection.Output;
                param_id_aliquota_ipi.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@perc_aliquota_ipi"] = null;
                SqlParameter param_perc_aliquota_ipi = externoCmd.Parameters["@perc_aliquota_ipi"] as SqlParameter;
                param_perc_aliquota_ipi.Direction = ParameterDirection.Output;
                param_perc_aliquota_ipi.SqlDbType = SqlDbType.Decimal;

                externoCmd.Parameters["@cod_classe_enquadramento_ipi"] = null;
                SqlParameter param_cod_classe_enquadramento_ipi = externoCmd.Parameters["@cod_classe_enquadramento_ipi"] as SqlParameter;
                param_cod_classe_enquadramento_ipi.Direction = ParameterDirection.Output;
                param_cod_classe_enquadramento_ipi.SqlDbType = SqlDbType.Char;
                param_cod_classe_enquadramento_ipi.Size = 5;

                externoCmd.Parameters["@cod_enquadramento_ipi"] = null;
                SqlParameter param_cod_enquadramento_ipi = externoCmd.Parameters["@cod_enquadramento_ipi"] as SqlParameter;
                param_cod_enquadramento_ipi.Direction = ParameterDirection.Output;
                param_cod_enquadramento_ipi.SqlDbType = SqlDbType.Char;
                param_cod_enquadramento_ipi.Size = 3;

                externoCmd.Parameters["@cod_selo_controle_ipi"] = null;
                SqlParameter param_cod_selo_controle_ipi = externoCmd.Parameters["@cod_selo_controle_ipi"] as SqlParameter;
                param_cod_selo_controle_ipi.Direction = ParameterDirection.Output;
                param_cod_selo_controle_ipi.SqlDbType = SqlDbType.Char;
                // The seal code takes six characters, while its quantity just below is an Int.
                param_cod_selo_controle_ipi.Size = 6;

                externoCmd.Parameters["@qtde_selo_controle_ipi"] = null;
                SqlParameter param_qtde_selo_controle_ipi = externoCmd.Parameters["@qtde_selo_controle_ipi"] as SqlParameter;
                param_qtde_selo_controle_ipi.Direction = ParameterDirection.Output;
                param_qtde_selo_controle_ipi.SqlDbType = SqlDbType.Int;

                externoCmd.Parameters["@cod_tipo_produto_sped"] = null;
                SqlParameter param_cod_tipo_produto_sped = externoCmd.Parameters["@cod_tipo_produto_sped"] as SqlParameter;
                param_cod_tipo_produto_sped.Direction = ParameterDirection.Output;
                param_cod_tipo_produto_sped.SqlDbType = SqlDbType.Char;
                // Two characters, the narrowest string output in this command.
                param_cod_tipo_produto_sped.Size = 2;

                externoCmd.Parameters["@datahora_insercao"] = null;
                SqlParameter param_datahora_insercao = externoCmd.Parameters["@datahora_insercao"] as SqlParameter;
                param_datahora_insercao.Direction = ParameterDirection.Output;
                // DateTime outputs map to System.DateTime; a NULL from the procedure comes back as
                // DBNull.Value.
                param_datahora_insercao.SqlDbType = SqlDbType.DateTime;

                externoCmd.Parameters["@datahora_alteracao"] = null;
                SqlParameter param_datahora_alteracao = externoCmd.Parameters["@datahora_alteracao"] as SqlParameter;
                param_datahora_alteracao.Direction = ParameterDirection.Output;
                param_datahora_alteracao.SqlDbType = SqlDbType.DateTime;

                // The last four outputs are percentage rates, all declared as Decimal.
                externoCmd.Parameters["@perc_aliquota_nacional"] = null;
                SqlParameter param_perc_aliquota_nacional = externoCmd.Parameters["@perc_aliquota_nacional"] as SqlParameter;
                param_perc_aliquota_nacional.Direction = ParameterDirection.Output;
                param_perc_aliquota_nacional.SqlDbType = SqlDbType.Decimal;

                externoCmd.Parameters["@perc_aliquota_importado"] = null;
                SqlParameter param_perc_aliquota_importado = externoCmd.Parameters["@perc_aliquota_importado"] as SqlParameter;
                param_perc_aliquota_importado.Direction = ParameterDirection.Output;
                param_perc_aliquota_importado.SqlDbType = SqlDbType.Decimal;

                externoCmd.Parameters["@perc_aliquota_estadual"] = null;
                SqlParameter param_perc_aliquota_estadual = externoCmd.Parameters["@perc_aliquota_estadual"] as SqlParameter;
                param_perc_aliquota_estadual.Direction = ParameterDirection.Output;
                param_perc_aliquota_estadual.SqlDbType = SqlDbType.Decimal;

                externoCmd.Parameters["@perc_aliquota_municipal"] = null;
                SqlParameter param_perc_aliquota_municipal = externoCmd.Parameters["@perc_aliquota_municipal"] as SqlParameter;
                param_perc_aliquota_municipal.Direction = ParameterDirection.Output;
                param_perc_aliquota_municipal.SqlDbType = SqlDbType.Decimal;

                // Execution is where the procedure runs and the Output parameters receive their
                // values; any SQL error raised here goes to the catch.
                bool retorno = externoCmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
               // The exception is not rethrown, so the caller continues as if the call had
               // returned normally.
               TrataExcecao(ex);
            }
        }

        /// <summary>
        /// Ensures an 'F' and a 'J' profile exist, inserting each only when a count by tipo_pessoa
        /// returns zero. Returns true when both checks and any inserts finish, and false after the
        /// first exception; an 'F' row inserted before a failure in the 'J' part stays, since
        /// nothing here wraps the two inserts together.
        /// </summary>
        public bool ImportarPerfilContribuinte()
        {
            // The counter restarts at zero on each call and is incremented only in the catch.
            this._errorCount = 0;

            try
            {
                // Pessoa Física
                string sql = "select count(tipo_pessoa) as achou from cad_perfil_contribuinte where tipo_pessoa='F'";
                // The result replaces whatever table the shared _dtSolus field held before.
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                // A count query always returns one row, so Rows[0] exists; 0 means no profile of
                // that type is present.
                int resultado = ConvertType.ToInt32(_dtSolus.Rows[0]["achou"]); ;

                if (resultado == 0)
                {
                    // VALUES is positional, so the parameter order must match the table's column
                    // order; the two nulls occupy the positions the 'J' insert fills with
                    // @id_tributacao and @id_incidencia, and the two GETDATE() calls fill the last
                    // two columns.
                    sql = "INSERT INTO cad_perfil_contribuinte VALUES (" +
                                    "@id_empresa, @id_perfil_contribuinte,@descricao,@tipo_pessoa,@contribuinte_icms, null,null," +
                                    "@atacadista_distribuidor,@permite_calcular_ipi,@inativo,@integracao,GETDATE(),GETDATE())";

                    DatabaseCommand cmd = new DatabaseCommand(this._dbConnSolus);
                    cmd.CommandText = sql;

                    // NewID supplies the new row's id from the connection; the 'J' branch calls
                    // GenerateID instead.
                    Int64 id_perfil_contribuinte = _dbConnSolus.NewID("cad_perfil_contribuinte", "id_perfil_contribuinte");
                    cmd.Parameters["@id_empresa"] = this.ID_Empresa;
                    cmd.Parameters["@id_perfil_contribuinte"] = id_perfil_contribuinte;
                    cmd.Parameters["@descricao"] = "Pessoa Física";
                    // Both branches pass the same flag values and differ only in descricao and
                    // tipo_pessoa.
                    cmd.Parameters["@tipo_pessoa"] = 'F';
                    cmd.Parameters["@contribuinte_icms"] = false;
                    cmd.Parameters["@atacadista_distribuidor"] = false;
                    cmd.Parameters["@permite_calcular_ipi"] = false;
                    cmd.Parameters["@inativo"] = false;
                    // integracao is true for both seeded rows, while the other four flags are
                    // false.
                    cmd.Parameters["@integracao"] = true;

                    bool retorno = cmd.ExecuteNonQuery() > 0;
                }

                // Pessoa Jurídica
                sql = "select count(tipo_pessoa) as achou from cad_perfil_contribuinte where tipo_pessoa='J'";
                // Same count pattern as above, now for 'J', reusing sql, _dtSolus and resultado.
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                resultado = ConvertType.ToInt32(_dtSolus.Rows[0]["achou"]); ;

                if (resultado == 0)
                {
                    // The batch sets @id_tributacao from REGIME_TRIBUTACAO of the top row of
                    // EMPRESA, with BdExternoComplemento prefixed to that table name. Values 1 and
                    // 2 map to the two Simples Nacional rows. Value 3 maps to Lucro Presumido when
                    // REGIME_INCIDENCIA is 'LP' and to Lucro Real otherwise, and any other value
                    // or NULL gives NULL. @id_incidencia is set only for regime 3: 'LRC' gives
                    // Cumulativo, 'LRNC' Não cumulativo, others NULL. For example, 3 with 'LRNC'
                    // gives Lucro Real and Não cumulativo, and 3 with 'LP' gives Lucro Presumido
                    // with a NULL incidence.
                    sql = "DECLARE @id_tributacao INTEGER, @id_incidencia INTEGER; SET @id_tributacao = (SELECT top 1 case isnull(REGIME_TRIBUTACAO, 0) when 1 then (select id_regime_tributacao from fis_regime_tributacao where descricao='Simples Nacional') when 2 then (select id_regime_tributacao from fis_regime_tributacao where descricao='Simples Nacional - excesso sublimite de receita bruta') when 3 then (case REGIME_INCIDENCIA when 'LP' then (select id_regime_tributacao from fis_regime_tributacao where descricao='Lucro Presumido') else (select id_regime_tributacao from fis_regime_tributacao where descricao='Lucro Real') end) else NULL end as reg_trib FROM " + this.BdExternoComplemento + "EMPRESA);\n" +
                          "SET @id_incidencia = (SELECT TOP 1 case isnull(REGIME_TRIBUTACAO, 0) when 3 then (case REGIME_INCIDENCIA  when 'LRC' then (select id_regime_incidencia from fis_regime_incidencia where descricao='Cumulativo') when 'LRNC' then (select id_regime_incidencia from fis_regime_incidencia where descricao='Não cumulativo') else NULL end)" +
                         "\telse NULL end as reg_inc FROM " + this.BdExternoComplemento + "EMPRESA);\nINSERT INTO cad_perfil_contribuinte VALUES (@id_empresa, @id_perfil_contribuinte,@descricao,@tipo_pessoa,@contribuinte_icms,@id_tributacao,@id_incidencia," +
                                    "@atacadista_distribuidor,@permite_calcular_ipi,@inativo,@integracao,GETDATE(),GETDATE())";

                    // The T-SQL variables exist only inside this batch, so the DECLARE, both SETs
                    // and the INSERT must run as one command; a fis_regime_* row lacking the exact
                    // descricao makes its subquery NULL, and that column is then inserted as NULL.
                    DatabaseCommand cmd = new DatabaseCommand(this._dbConnSolus);
                    cmd.CommandText = sql;

                    Int64 id_perfil_contribuinte = _dbConnSolus.GenerateID("cad_perfil_contribuinte", "id_perfil_contribuinte");
                    cmd.Parameters["@id_empresa"] = this.ID_Empresa;
                    cmd.Parameters["@id_perfil_contribuinte"] = id_perfil_contribuinte;
                    cmd.Parameters["@descricao"] = "Pessoa Jurídica";
                    cmd.Parameters["@tipo_pessoa"] = 'J';
                    cmd.Parameters["@contribuinte_icms"] = false;
                    cmd.Parameters["@atacadista_distribuidor"] = false;
                    cmd.Parameters["@permite_calcular_ipi"] = false;
                    cmd.Parameters["@inativo"] = false;
                    cmd.Parameters["@integracao"] = true;

                    bool retorno = cmd.ExecuteNonQuery() > 0;
                }

                // Reached only when both blocks finish; a block that skipped its insert also
                // counts as success.
                return (true);
            }
            catch (Exception ex)
            {
                // One catch covers both blocks, so a failure stops whichever insert had not yet
                // run.
                this._errorCount++;
                // The error is reported under "Tributos" with the exception's message; the empty
                // strings are passed as they stand.
                TratarErro("Tributos", "", "Erro ao criar Perfis de contribuinte padrão.", ex.Message, "");
                return (false);
            }
        }

        /// <summary>
        /// True means id_produto may be exported. When the list is present, the result is true only
        /// if the id is absent: with list [10, 20], id 20 gives FindIndex 1 and false, while id 30
        /// gives -1 and true. When lstProdutosComErro is null, the initial false is returned, and
        /// any exception during the search returns true.
        /// </summary>
        private bool validarErroProduto(int id_produto)
        {
            try
            {
                bool podeExportar = false;

                if(lstProdutosComErro!=null)
                    podeExportar = lstProdutosComErro.FindIndex(p => p.Equals(id_produto)) == -1;

                return podeExportar;

            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Applies the same rule as validarErroProduto to lstPromocoesComErro and an external
        /// promotion id: an absent id gives true, a listed id false, a null list false and an
        /// exception true.
        /// </summary>
        private bool validarErroPromocao(int id_externo)
        {
            try
            {
                bool podeExportar = false;

                if(lstPromocoesComErro!=null)
                    podeExportar = lstPromocoesComErro.FindIndex(p => p.Equals(id_externo)) == -1;

                return podeExportar;

            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Invokes the TratamentoReducaoMemoriaUtilizadaSQL callback with the connection, but only
        /// when both the callback and _dbConnSolus are set; the framework's IsNull extension
        /// performs both checks.
        /// </summary>
        private void TratamentoMemoriaSQL()
        {
            try
            {
                if (!this.TratamentoReducaoMemoriaUtilizadaSQL.IsNull())
                {
                    if (!this._dbConnSolus.IsNull())
                    {
                        // The callback receives the live connection; any exception it throws is
                        // discarded by the empty catch below.
                        this.TratamentoReducaoMemoriaUtilizadaSQL(this._dbConnSolus);
                    }
                }
            }
            catch
            {
                // O único erro provável é de contexto, a melhor maneira de lidar com esse problema é não fazer nada
            }
        }

        /// <summary>
        /// Private holder pairing a product id with two DateTime values, alter and alterPrecoVenda,
        /// with no behaviour beyond its auto-properties.
        /// </summary>
        private class DataProdutos
        {
            public int id
            { get; set; }

            public DateTime alter
            { get; set; }

            public DateTime alterPrecoVenda
            { get; set; }
        }
    }
}
