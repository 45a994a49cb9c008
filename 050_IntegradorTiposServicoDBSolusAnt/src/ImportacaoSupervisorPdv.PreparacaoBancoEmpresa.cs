/*
 * Prepares the integration databases and copies company and TEF registration data from the
 * external database into the imp_cad_* tables reached through _dbConnSolus. TentarExecutarScript
 * applies the numbered SQL scripts from script.xml that sit above the version stored in param_db.
 * PrepararBancoIntegracao drops a fixed set of constraints and tables and clamps or fills values
 * on the external side. Each import runs a Preenche* query that loads the shared _dtExterno field
 * (and _dtSolus for the company), then a Valida* loop that reports progress and picks insert or
 * update for each row. The Importar* entry point returns false when _errorCount is above zero
 * afterwards; because both tables are shared fields, each fill must run right before the
 * validation that reads it.
 */
using System;
using System.Linq;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv
    {
        /// <summary>
        /// Returns true when every pending script ran or none was pending, and false when
        /// script.xml is missing or unreadable, a script failed, or any other step threw; erro
        /// carries the reason. On an empty script list the result is true and nothing is written.
        /// </summary>
        public bool TentarExecutarScript(out string erro)
        {
            erro = "";
            // The file is looked up in the process's current working directory, not beside the
            // executable.
            var arqScripts = System.IO.Directory.GetCurrentDirectory() + "\\script.xml";
            var retorno = false;
            var comSolus = new Draberix.Framework.Data.DatabaseCommand(_dbConnSolus);
            try
            {
                if (System.IO.File.Exists(arqScripts))
                {
                    // A null result, such as from an unparsable file, takes the else branch with
                    // the same message as a missing file.
                    var scripts = Draberix.Framework.IO.XmlFileHelper.TryDeserialize<ArqScript>(arqScripts);

                    if (scripts != null)
                    {
                        System.Data.DataSet versaoDS = null;
                        // A failing version query is swallowed, so the version stays 0 and every
                        // script with a number above 0 is treated as pending.
                        try
                        {
                            versaoDS = _dbConnSolus.GetDataSet("select NUM_VERSAO_DB versao from param_db");
                        }
                        catch { }

                        var versao = 0;
                        if (!versaoDS.IsNull() && versaoDS.Tables.Count > 0)
                        {
                            if (versaoDS.Tables.Count > 0)
                            {
                                if (versaoDS.Tables[0].Rows.Count > 0)
                                {
                                    // Only the first row of param_db is read.
                                    versao = versaoDS.GetRowCell<int>(0, "versao");
                                }
                            }
                        }

                        // novaVersao starts at the stored version, so the update further down runs
                        // only if at least one script succeeds.
                        var ultimoNumero = 1;
                        var novaVersao = versao;
                        var listaScript = scripts.Scripts;
                        var scriptOk = true;
                        if ((listaScript != null) && (listaScript.Count > 0))
                        {
                            // The highest number is taken from the last list entry, and scripts
                            // run in list order, so script.xml is expected to list its scripts by
                            // ascending Numero. With stored version 6 and a last entry numbered 6,
                            // nothing runs.
                            ultimoNumero = listaScript.LastOrDefault().Numero;
                            var scriptTxt = "Erros em script: ";
                            var i = 0;
                            if (versao < ultimoNumero)
                            {
                                for (var x = 0; x < listaScript.Count && scriptOk; x++)
                                {
                                    var item = listaScript[x];
                                    // Scripts at or below the stored version were applied on an
                                    // earlier call and are skipped; null entries are skipped
                                    // without stopping the loop.
                                    if ((item != null) && (item.Numero > versao))
                                    {
                                        var sql = item.SQL;
                                        // An empty script is skipped and does not move novaVersao.
                                        // With version 3 and scripts 4 (empty) and 5, the stored
                                        // version becomes 5; if the empty one is last, the version
                                        // stays below it and the loop runs again on every call.
                                        if (!string.IsNullOrEmpty(sql))
                                        {
                                            sql = sql.Trim();
                                            try
                                            {
                                                // A failing script ends the loop; later scripts
                                                // wait for the next call.
                                                comSolus.ExecuteNonQuery(sql);
                                                // novaVersao follows the last script that succeeded
                                                // before any failure. With version 3 and scripts 4,
                                                // 5, 6 where 5 fails, version 4 is stored, 6 does
                                                // not run, and 5 runs again on the next call.
                                                novaVersao = item.Numero;
                                            }
                                            catch (System.Exception ex)
                                            {
                                                // The loop ends on the first failure, so the message
                                                // holds a single number, for example "Erros em
                                                // script: 5".
                                                i++;
                                                if (i > 1)
                                                {
                                                    scriptTxt += ", ";
                                                }
                                                scriptTxt += item.Numero.ToString();
                                                scriptOk = false;
                                                TrataExcecao(ex, "Erro na preparação do banco de dados.");
                                            }
                                        }
                                    }
                                }
                            }

                            // If this update throws, the scripts already executed stay applied
                            // while the version is not stored, and the outer catch returns false;
                            // those scripts run again on the next call.
                            if (novaVersao > versao)
                            {
                                comSolus.ExecuteNonQuery("update param_db set NUM_VERSAO_DB=" + novaVersao.ToString());
                            }

                            if (!scriptOk)
                            {
                                erro = scriptTxt;
                            }
                        }
                        // A failed script still lets novaVersao be stored first, so the result is
                        // false and the next call resumes from the failed script.
                        retorno = scriptOk;
                    }
                    else
                    {
                        erro = "Não foi possível carregar o arquivo de script \"script.xml\".";
                    }
                }
                else
                {
                    erro = "Não foi possível carregar o arquivo de script \"script.xml\".";
                }
            }
            catch (System.Exception ex)
            {
                // Failures outside a single script, such as reading the file or storing the
                // version, are logged here and their message is returned through erro.
                TrataExcecao(ex, "Erro na preparação do banco de dados.");
                erro = ex.Message;
            }
            return retorno;
        }

        /// <summary>
        /// Runs two batches in turn: the first on _dbConnSolus, the second on _dbConnExterno. An
        /// exception in the first skips the second, and true is returned only when both finish; the
        /// databaseConnection argument is not read.
        /// </summary>
        private bool PrepararBancoIntegracao(Draberix.Framework.Data.DatabaseConnection databaseConnection, out string msgErroReqBd)
        {
            bool retorno = false;
            msgErroReqBd = "";
            try
            {
                // Each drop is guarded by a lookup in the SQL Server catalog views, so running the
                // batch again after the objects are gone does nothing. The foreign keys that point
                // at cad_produto_codbarra are dropped before its primary key
                // pk_cad_produto_codbarra, because SQL Server refuses to drop a key that a foreign
                // key still references. The child pdv_venda_nfce_* tables go before pdv_venda_nfce
                // itself for the same reason.
                var cmdCrm = "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id " +
                    "where OBJECT_NAME(f.parent_object_id) = 'pdv_rz' and f.name = 'fk_pdv_rz_ref_cad_operador_caixa') " +
                    "ALTER TABLE pdv_rz DROP CONSTRAINT fk_pdv_rz_ref_cad_operador_caixa; " +
                    "if exists(SELECT 1 FROM sys.key_constraints AS f " +
                    "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id " +
                    "where t.name = 'cad_operador_caixa' and f.name = 'uk_cad_operador_caixa') " +
                    "ALTER TABLE cad_operador_caixa DROP CONSTRAINT uk_cad_operador_caixa; " +
                    "if exists(SELECT 1 FROM sys.key_constraints AS f " +
                    "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id " +
                    "where t.name = 'lanc_fin_titulo' and f.name = 'uk_lanc_fin_titulo') " +
                    "ALTER TABLE lanc_fin_titulo DROP CONSTRAINT uk_lanc_fin_titulo; " +
                    "if exists(SELECT 1 FROM sys.key_constraints AS f " +
                    "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id " +
                    "where t.name = 'cad_conta_corrente' and f.name = 'uk_cad_conta_corrente') " +
                    "ALTER TABLE cad_conta_corrente DROP CONSTRAINT uk_cad_conta_corrente; " +
                    "if exists(SELECT 1 FROM sys.key_constraints AS f " +
                    "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id " +
                    "where t.name = 'cad_vendedor' and f.name = 'uk_cad_vendedor' ) " +
                    "ALTER TABLE cad_vendedor DROP CONSTRAINT uk_cad_vendedor; " +
                    " if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id " +
                    "where OBJECT_NAME(f.parent_object_id) = 'pdv_venda_cf_item' and f.name = 'fk_pdv_venda_cf_item_ref_cad_produto_codbarra') " +
                    "ALTER TABLE pdv_venda_cf_item DROP CONSTRAINT fk_pdv_venda_cf_item_ref_cad_produto_codbarra; " +
                    "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id " +
                    "where OBJECT_NAME(f.parent_object_id) = 'pdv_venda_cf_item' and f.name = 'fk_pdv_venda_cf_item_ref_cad_produto_codbarra2') " +
                    "ALTER TABLE pdv_venda_cf_item DROP CONSTRAINT fk_pdv_venda_cf_item_ref_cad_produto_codbarra2; " +
                    "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id " +
                    "where OBJECT_NAME(f.parent_object_id) = 'cad_conta_corrente' and f.name = 'fk_cad_conta_corrente_ref_cad_banco') " +
                    "ALTER TABLE cad_conta_corrente DROP CONSTRAINT fk_cad_conta_corrente_ref_cad_banco; " +
                    "if exists(SELECT 1 FROM sys.key_constraints AS f  " +
                    "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id " +
                    "where t.name = 'cad_produto_codbarra' and f.name = 'uk_cad_produto_codbarra' )  " +
                    "ALTER TABLE cad_produto_codbarra DROP CONSTRAINT uk_cad_produto_codbarra; " +
                    "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_transportadora')  " +
                    "DROP TABLE pdv_venda_nfce_transportadora;  " +
                    "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_retirada')  " +
                    "DROP TABLE pdv_venda_nfce_retirada;  " +
                    "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_pgto_cond')  " +
                    "DROP TABLE pdv_venda_nfce_pgto_cond;  " +
                    "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_pgto')  " +
                    "DROP TABLE pdv_venda_nfce_pgto;  " +
                    "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_item_tributacao')  " +
                    "DROP TABLE pdv_venda_nfce_item_tributacao;  " +
                    "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_item')  " +
                    "DROP TABLE pdv_venda_nfce_item;  " +
                    "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_entrega')  " +
                    "DROP TABLE pdv_venda_nfce_entrega;  " +
                    "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_emitente')  " +
                    "DROP TABLE pdv_venda_nfce_emitente;  " +
                    "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_destinatario')  " +
                    "DROP TABLE pdv_venda_nfce_destinatario;  " +
                    "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce')  " +
                    "DROP TABLE pdv_venda_nfce;  " +
                    "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  " +
                    "where OBJECT_NAME(f.parent_object_id) = 'cotacao_compra_item' and f.name = 'fk_cotacao_compra_item_ref_cad_produto_codbarra')  " +
                    "ALTER TABLE cotacao_compra_item DROP CONSTRAINT fk_cotacao_compra_item_ref_cad_produto_codbarra;  " +

                    "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  " +
                    "where OBJECT_NAME(f.parent_object_id) = 'cotacao_compra_fornecedor_item' and f.name = 'fk_cotacao_compra_fornecedor_item_ref_cad_produto_codbarra')  " +
                    "ALTER TABLE cotacao_compra_fornecedor_item DROP CONSTRAINT fk_cotacao_compra_fornecedor_item_ref_cad_produto_codbarra;  " +

                    "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  " +
                    "where OBJECT_NAME(f.parent_object_id) = 'pedido_venda_item' and f.name = 'fk_pedido_venda_item_ref_cad_produto_codbarra')  " +
                    "ALTER TABLE pedido_venda_item DROP CONSTRAINT fk_pedido_venda_item_ref_cad_produto_codbarra;  " +

                    "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  " +
                    "where OBJECT_NAME(f.parent_object_id) = 'apuracao_produto' and f.name = 'fk_apuracao_produto_ref_cad_produto_codbarra')  " +
                    "ALTER TABLE apuracao_produto DROP CONSTRAINT fk_apuracao_produto_ref_cad_produto_codbarra;  " +

                    "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  " +
                    "where OBJECT_NAME(f.parent_object_id) = 'proposta_venda_item' and f.name = 'fk_proposta_venda_item_ref_cad_produto_codbarra')  " +
                    "ALTER TABLE proposta_venda_item DROP CONSTRAINT fk_proposta_venda_item_ref_cad_produto_codbarra;  " +

                    "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  " +
                    "where OBJECT_NAME(f.parent_object_id) = 'coleta_produto' and f.name = 'fk_coleta_produto_ref_cad_produto_codbarra')  " +
                    "ALTER TABLE coleta_produto DROP CONSTRAINT fk_coleta_produto_ref_cad_produto_codbarra;  " +

                    "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  " +
                    "where OBJECT_NAME(f.parent_object_id) = 'cad_produto_fornecedor' and f.name = 'fk_produto_fornecedor_ref_cad_produto_codbarra')  " +
                    "ALTER TABLE cad_produto_fornecedor DROP CONSTRAINT fk_produto_fornecedor_ref_cad_produto_codbarra;  " +

                    "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  " +
                    "where OBJECT_NAME(f.parent_object_id) = 'pedido_compra_item' and f.name = 'fk_pedido_compra_item_ref_cad_produto_codbarra')  " +
                    "ALTER TABLE pedido_compra_item DROP CONSTRAINT fk_pedido_compra_item_ref_cad_produto_codbarra;  " +

                    "if exists(SELECT 1 FROM sys.key_constraints AS f  " +
                    "where OBJECT_NAME(f.parent_object_id) = 'cad_produto_codbarra' and f.name = 'pk_cad_produto_codbarra')  " +
                    "ALTER TABLE cad_produto_codbarra DROP CONSTRAINT pk_cad_produto_codbarra;  " +

                    "if exists(SELECT 1 FROM sys.key_constraints AS f  " +
                    "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id " +
                    "where t.name = 'cad_tipo_cliente' and f.name = 'uk_cad_tipo_cliente' )  " +
                    "ALTER TABLE cad_tipo_cliente DROP CONSTRAINT uk_cad_tipo_cliente; " +
                    "";

                // The command carries its text in CommandText and is executed without arguments,
                // unlike the script runner, which passes the SQL to ExecuteNonQuery.
                var comCrm = new Draberix.Framework.Data.DatabaseCommand(_dbConnSolus)
                {
                    CommandText = cmdCrm
                };
                comCrm.ExecuteNonQuery();

				// The CDPRODUTOS updates clamp each column into a fixed range: margin and
				// service-fee percentages to ±99999.9999, dimensions, weights and packing quantity
				// to ±99999999.9999. For example, MARGPARAM 123456.5 becomes 99999.9999 and
				// PESO_BRUTO -100000000 becomes -99999999.9999.
				var cmdCorrecao = "update CDPRODUTOS set MARGPARAM = -99999.9999 where MARGPARAM < -99999.9999; " +
					"update CDPRODUTOS set MARGPARAM = 99999.9999 where MARGPARAM > 99999.9999; " +
					"update CDPRODUTOS set PERCTAXA_SERV = -99999.9999 where PERCTAXA_SERV < -99999.9999 " +
					"update CDPRODUTOS set PERCTAXA_SERV = 99999.9999 where PERCTAXA_SERV > 99999.9999 " +
					"update CDPRODUTOS set MARGBRUT = -99999.9999 where MARGBRUT < -99999.9999 " +
					"update CDPRODUTOS set MARGBRUT = 99999.9999 where MARGBRUT > 99999.9999 " +
					"update CDPRODUTOS set DIMENSAO_PROFUND = -99999999.9999 where DIMENSAO_PROFUND < -99999999.9999; " +
					"update CDPRODUTOS set DIMENSAO_PROFUND = 99999999.9999 where DIMENSAO_PROFUND > 99999999.9999; " +
					"update CDPRODUTOS set DIMENSAO_ALTURA = -99999999.9999 where DIMENSAO_ALTURA < -99999999.9999; " +
					"update CDPRODUTOS set DIMENSAO_ALTURA = 99999999.9999 where DIMENSAO_ALTURA > 99999999.9999; " +
					"update CDPRODUTOS set DIMENSAO_LARGURA = -99999999.9999 where DIMENSAO_LARGURA < -99999999.9999; " +
					"update CDPRODUTOS set DIMENSAO_LARGURA = 99999999.9999 where DIMENSAO_LARGURA > 99999999.9999; " +
					"update CDPRODUTOS set PESO_BRUTO = -99999999.9999 where PESO_BRUTO < -99999999.9999; " +
					"update CDPRODUTOS set PESO_BRUTO = 99999999.9999 where PESO_BRUTO > 99999999.9999; " +
					"update CDPRODUTOS set PESO_LIQUIDO = -99999999.9999 where PESO_LIQUIDO < -99999999.9999; " +
					"update CDPRODUTOS set PESO_LIQUIDO = 99999999.9999 where PESO_LIQUIDO > 99999999.9999; " +
					"update CDPRODUTOS set QTDEMBALCPR = -99999999.9999 where QTDEMBALCPR < -99999999.9999; " +
					"update CDPRODUTOS set QTDEMBALCPR = 99999999.9999 where QTDEMBALCPR > 99999999.9999; " +
					"if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi " +
					"JOIN sys.tables syst ON (syst.object_id = dmi.object_id) " +
					"where database_id = db_id() and syst.name = 'PARAM_PDV_GERAL') " +
					"update PARAM_PDV_GERAL set PROD_SEM_PRECO = PROD_SEM_PRECO " +
					"if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi " +
					"JOIN sys.tables syst ON (syst.object_id = dmi.object_id) " +
					"where database_id = db_id() and syst.name = 'CDECFS') " +
					"update CDECFS set NUMECF = NUMECF " +
					"if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi " +
					"JOIN sys.tables syst ON (syst.object_id = dmi.object_id) " +
					"where database_id = db_id() and syst.name = 'PARAM_PDV') " +
					"update PARAM_PDV set PDV_LOJA = PDV_LOJA " +
					"if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi " +
					"JOIN sys.tables syst ON (syst.object_id = dmi.object_id) " +
					"where database_id = db_id() and syst.name = 'PARAM_GERAL') " +
					"update PARAM_GERAL set USA_PRECO_OFFLINE = USA_PRECO_OFFLINE " +
					"if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi " +
					"JOIN sys.tables syst ON (syst.object_id = dmi.object_id) " +
					" where database_id = db_id() and syst.name = 'PARAM_FINANCEIRO') " +
					"update PARAM_FINANCEIRO set PERC_DESC = PERC_DESC " +
					"UPDATE CDTRIBUTACAO SET ORIGEM = (CASE SIMPLESNACIONAL WHEN 'S' THEN (CASE WHEN LEN(SITTRIB)=4 " +
					"THEN SUBSTRING(SITTRIB,1,1) ELSE 0 END) ELSE SUBSTRING(SITTRIB,1,1) END), DTALTER = GETDATE(), " +
					"HRALTER = GETDATE() WHERE ORIGEM IS NULL AND SITTRIB IS NOT NULL; " +
					"";

				// The same variable is reused, but this command runs against the external
				// connection, not the Solus one used above.
				comCrm = new Draberix.Framework.Data.DatabaseCommand(_dbConnExterno)
				{
					CommandText = cmdCorrecao
				};
				comCrm.ExecuteNonQuery();

				// Reached only when both batches completed without an exception.
				retorno = true;
            }
            catch (System.Exception ex)
            {
                TrataExcecao(ex, "Erro na preparação do banco de dados.");
                msgErroReqBd = ex.Message;
            }
            return retorno;
        }

        /// <summary>
        /// Compares an external row with the _dtSolus row whose id_column equals id, so _dtSolus
        /// must already be loaded. Every value is converted to text and concatenated without a
        /// separator, and the two strings are compared, so the result depends on both tables having
        /// the same columns in the same order. Returns true only when a matching row exists and the
        /// strings differ; a missing row, equal text or any exception gives false.
        /// </summary>
        private bool ProcurarAtualizacao(System.Data.DataRow drExt, string id, string id_column)
        {
            try
            {
                System.Collections.Generic.List<string> listaValorExt = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> listaValorSolus = new System.Collections.Generic.List<string>();
                foreach (var v in drExt.ItemArray)
                {
                    listaValorExt.Add(v.AsString());
                }

                // The filter is built by plain concatenation, for example "id_empresa = 12", so id
                // must be a number or text the DataTable expression parser accepts.
                System.Data.DataRow drSelected = _dtSolus.Select(id_column + " = " + id).FirstOrDefault();
                if (drSelected != null)
                {
                    foreach (var v in drSelected.ItemArray)
                    {
                        listaValorSolus.Add(v.AsString());
                    }

                    var extJoin = Draberix.Framework.Core.StringFormatter.Join(listaValorExt, "");
                    var solusJoin = Draberix.Framework.Core.StringFormatter.Join(listaValorSolus, "");
                    if (extJoin != solusJoin)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        #region Empresa

        public bool ImportarEmpresa(string etapa)
        {
            _errorCount = 0;
            // Both fill methods either return true or throw, so validation runs whenever no
            // exception occurs, and exceptions from the queries reach the caller unhandled.
            if (PreencheDataTableEmpresa() && PreencheDataTableEmpresaSolus())
            {
                ValidaEmpresa(etapa);
            }
            // The result depends only on _errorCount after validation; a missing external table
            // only writes to the log inside ValidaEmpresa.
            if (_errorCount > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Loads one company row from EMPRESA into _dtExterno, left-joined to imp_cad_empresa on
        /// CODLOJA, so id_empresa is -1 when the company has not been imported yet.
        /// </summary>
        private bool PreencheDataTableEmpresa()
        {
            try
            {
                // The regime variable maps REGIME_TRIBUTACAO 1 and 2 to Simples Nacional texts and
                // 3 to Lucro Presumido when REGIME_INCIDENCIA is 'LP', or to Lucro Real otherwise.
                // Any other value gives NULL. BdExternoComplemento and BdSolusComplemento are
                // prefixed to the table names so the query can reach tables in the other database.
                var sql = "DECLARE @id_tributacao varchar(60);" +
                    " SET @id_tributacao = (SELECT top 1 case isnull(REGIME_TRIBUTACAO, ' ') when 1 then ('Simples Nacional') when 2 then ('Simples Nacional - excesso sublimite de receita bruta') when 3 then (case REGIME_INCIDENCIA when 'LP' then ('Lucro Presumido') else ('Lucro Real') end) else NULL end as reg_trib FROM " + BdExternoComplemento + "EMPRESA);\n" +
                    "select " +
                    "top 1 " +
                    "isnull(emp.id_empresa, -1) as id_empresa, " +
                    "@id_tributacao as regime_tributacao, " +
                    "e.RAZAOSOCIAL, " +
                    "e.FANTASIA, " +
                    "e.CNPJ, " +
                    "e.IE, " +
                    "e.IM, " +
                    "e.IBPT_OPCAO_LAYOUT, " +
                    "e.IBPT_CHAVE, " +
                    "e.FONE as fone, " +
                    "e.EMAIL, " +
                    "'01058' as bacen, " +
                    "e.ESTADO, " +
                    "e.CIDADE, " +
                    "e.CEP, " +
                    "e.BAIRRO, " +
                    "e.ENDERECO, " +
                    "e.COMPLEMENTO, " +
                    "e.NRCASA, " +
                    "e.CODIBGE_MUNICIPIO, " +
                    "e.IBPT_OPCAO_LAYOUT, " +
                    "e.IBPT_CHAVE " +
                    "from EMPRESA e left " +
                    "join " + BdSolusComplemento + "imp_cad_empresa emp on emp.id_empresa = e.CODLOJA";
                // Clearing first means that if GetDataTable throws, _dtExterno stays null instead
                // of keeping rows from an earlier import.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql);
                return true;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Loads the first row of imp_cad_empresa into _dtSolus; ProcurarAtualizacao later compares
        /// external rows against this row.
        /// </summary>
        private bool PreencheDataTableEmpresaSolus()
        {
            try
            {
                var sql = "select top 1 " +
                    "isnull(id_empresa, -1) as id_empresa, " +
                    "id_empresa,  " +
                    "razao_social,  " +
                    "fantasia,  " +
                    "cnpj,  " +
                    "ie,  " +
                    "im,  " +
                    "ibpt_opcao_layout,  " +
                    "ibpt_chave  " +
                    "from imp_cad_empresa ";
                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                return true;
            }
            catch (System.Exception ex)
            {
                // Wrapping the error sends it to ImportarEmpresa's caller with the database
                // exception kept as the inner exception.
                throw new System.Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Because the external query uses top 1, this loop handles at most one company. A -1 id
        /// leads to an insert, and any other id leads to an update only when ProcurarAtualizacao
        /// reports a difference.
        /// </summary>
        private void ValidaEmpresa(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                var contador = 0;
                var qtdDtExt = _dtExterno.Rows.Count;

                foreach (System.Data.DataRow drExt in _dtExterno.Rows)
                {
                    contador++;
                    EditarMsgEtapa(etapa, contador, qtdDtExt);

                    var id_empresa = Draberix.Framework.Core.ConvertType.ToInt32(drExt["id_empresa"]);

                    if (id_empresa != -1)
                    {
                        // An unchanged row is skipped, so datahora_alteracao moves only when some
                        // column differs.
                        if (ProcurarAtualizacao(drExt, id_empresa.AsString(), "id_empresa"))
                        {
                            InserirAtualizarEmpresa(drExt, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarEmpresa(drExt, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar dados da empresa.");
            }
        }

        /// <summary>
        /// insert picks between the INSERT and the UPDATE text; both take the same parameters. The
        /// key for both comes from the ID_Empresa member, not from the row's id_empresa column, and
        /// datahora_alteracao is stamped by the server.
        /// </summary>
        private void InserirAtualizarEmpresa(System.Data.DataRow drExt, bool insert)
        {
            try
            {
                var sql = "";
                if (insert)
                {
                    sql = "insert into imp_cad_empresa " +
                        "(id_empresa, razao_social, fantasia, cnpj, ie, im, email, numero_contato, cod_bacen, uf, municipio, cep, bairro, logradouro, complemento, " +
                        "numero_endereco, datahora_alteracao, cod_ibge, regime_tributacao, ibpt_opcao_layout, ibpt_chave) values" +
                        "(@id_empresa, @razao_social, @fantasia, @cnpj, @ie, @im, @email, @numero_contato, @cod_bacen, @uf, @municipio, @cep, @bairro, @logradouro, @complemento, " +
                        "@numero_endereco, sysdatetime(), @cod_ibge, @regime_tributacao, @ibpt_opcao_layout, @ibpt_chave)";
                }
                else
                {
                    sql = "update imp_cad_empresa set " +
                        "razao_social = @razao_social , " +
                        "fantasia = @fantasia," +
                        "cnpj = @cnpj , " +
                        "ie = @ie, " +
                        "im = @im, " +
                        "email = @email, " +
                        "numero_contato = @numero_contato, " +
                        "cod_bacen = @cod_bacen, " +
                        "uf = @uf, " +
                        "municipio = @municipio, " +
                        "cep = @cep, " +
                        "bairro = @bairro, " +
                        "logradouro =@logradouro, " +
                        "complemento = @complemento, " +
                        "numero_endereco = @numero_endereco, " +
                        "datahora_alteracao = sysdatetime(), " +
                        "cod_ibge = @cod_ibge, " +
                        "regime_tributacao = @regime_tributacao, " +
                        "ibpt_opcao_layout = @ibpt_opcao_layout, " +
                        "ibpt_chave = @ibpt_chave where id_empresa = @id_empresa ";
                }
                var com = new Draberix.Framework.Data.DatabaseCommand(_dbConnSolus);
                com.CommandText = sql;
                // The UPDATE matches on this value in its WHERE clause, so it must equal the
                // existing imp_cad_empresa id for the update to touch a row.
                com.Parameters["@id_empresa"] = ID_Empresa;
                com.Parameters["@razao_social"] = drExt["RAZAOSOCIAL"].AsString();
                com.Parameters["@fantasia"] = drExt["FANTASIA"].AsString();
                com.Parameters["@cnpj"] = drExt["CNPJ"].AsString();
                com.Parameters["@ie"] = drExt["IE"].AsString();
                // Columns from here on are passed as raw row values without AsString, so a
                // database null reaches the command as DBNull.
                com.Parameters["@im"] = drExt["IM"];
                com.Parameters["@cod_bacen"] = drExt["bacen"];
                com.Parameters["@uf"] = drExt["ESTADO"];
                com.Parameters["@municipio"] = drExt["CIDADE"].AsString();
                com.Parameters["@cep"] = drExt["CEP"];
                com.Parameters["@bairro"] = drExt["BAIRRO"];
                com.Parameters["@logradouro"] = drExt["ENDERECO"];
                com.Parameters["@complemento"] = drExt["COMPLEMENTO"];
                com.Parameters["@numero_endereco"] = drExt["NRCASA"];
                com.Parameters["@numero_contato"] = drExt["fone"];
                com.Parameters["@email"] = drExt["email"];
                com.Parameters["@cod_ibge"] = drExt["CODIBGE_MUNICIPIO"];
                com.Parameters["@regime_tributacao"] = drExt["regime_tributacao"];
                com.Parameters["@ibpt_opcao_layout"] = drExt["ibpt_opcao_layout"];
                com.Parameters["@ibpt_chave"] = drExt["ibpt_chave"];
                com.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                // Failures are reported through TratarRelatorioErros under the CNPJ and company
                // name instead of being rethrown, so the import loop continues.
                TratarRelatorioErros(
                    "Empresa",
                    drExt["CNPJ"].AsString(), drExt["RAZAOSOCIAL"].AsString(), ex, drExt["CNPJ"].AsString());
            }
        }

        #endregion

        #region TEF

        /// <summary>
        /// The two dates bound the change window for CDTEF rows. Stale rows are deleted from
        /// imp_cad_tef before the window query runs; the order matters because both steps overwrite
        /// _dtExterno.
        /// </summary>
        public bool ImportarTef(string etapa, System.DateTime dtUltimoImportacaoDado, System.DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            TratamentoDataTableTef();
            // PreencheDataTableTef returns true or throws, so validation runs whenever the query
            // succeeds.
            if (PreencheDataTableTef(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaTef(etapa);
            }

            if (_errorCount > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Selects installed CDTEF rows whose change time, DTALTER plus HRALTER, lies within the
        /// inclusive window from the last import date to the last send date. A null change time
        /// counts as 1900-01-01, so such rows appear only when the window starts at or before that
        /// date.
        /// </summary>
        private bool PreencheDataTableTef(System.DateTime dtUltimoImportacaoDado, System.DateTime dtUltimoEnvioDado)
        {
            try
            {
                var sbSql = new System.Text.StringBuilder();
                sbSql.Append("select " +
                             "t.IDTEF," +
                             "t.DESCRICAO, " +
                             "t.servidor_ip, " +
                             "t.cod_loja," +
                             "t.msg_pinpad," +
                             "isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter, " +
                             "isnull(tf.datahora_alteracao, '01-01-1900') as datahora_alteracao, " +
                             "isnull(tf.id_tef, -1) as id_tef from CDTEF t " +
                             "left join ");
                sbSql.Append(BdSolusComplemento);
                sbSql.Append(
                             "imp_cad_tef tf on tf.id_tef = t.IDTEF where instalado = 's' and " +
                             "isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The dates are written as day-first text literals, so the server's date settings
                // must read dd/MM/yyyy for the comparison to match the intended window.
                sbSql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sbSql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sbSql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sbSql.AsString());
                return true;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Deletes imp_cad_tef rows whose id is not an installed CDTEF id. With installed ids 1, 2
        /// and 3, the command is "delete from imp_cad_tef where id_tef not in(1, 2, 3)".
        /// </summary>
        private void TratamentoDataTableTef()
        {
            try
            {
                var sbSql = new System.Text.StringBuilder();
                sbSql.Append("select IDTEF from CDTEF where instalado = 's'");
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sbSql.AsString());

                // With no installed TEF the delete is skipped entirely, so imp_cad_tef is left as
                // it is rather than emptied.
                if (_dtExterno.Rows.Count > 0)
                {
                    sbSql = new System.Text.StringBuilder();
                    sbSql.Append("delete from imp_cad_tef where id_tef not in(");
                    for (var i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        // The last id is appended without a trailing separator, so the list stays
                        // valid SQL.
                        if (i + 1 == _dtExterno.Rows.Count)
                        {
                            sbSql.Append(Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.GetRowCell(i, "idtef")));
                        }
                        else
                        {
                            sbSql.Append(Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.GetRowCell(i, "idtef")) + ", ");
                        }
                    }
                    sbSql.Append(")");
                    var com = new Draberix.Framework.Data.DatabaseCommand(_dbConnSolus);
                    com.CommandText = sbSql.ToString();
                    com.ExecuteNonQuery();
                }
            }
            catch (System.Exception ex)
            {
                // Errors are only logged and do not raise _errorCount, so ImportarTef goes on to
                // the window query.
                GravaLog("Erro na consulta no banco de dados." + ex);
            }
        }

        /// <summary>
        /// Decides each row by id and timestamps: -1 leads to an insert, and an existing record is
        /// updated only when the CDTEF change time is newer than imp_cad_tef's datahora_alteracao.
        /// </summary>
        private void ValidaTef(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                var contador = 0;
                var qtdDtExt = _dtExterno.Rows.Count;

                foreach (System.Data.DataRow drExt in _dtExterno.Rows)
                {
                    contador++;
                    EditarMsgEtapa(etapa, contador, qtdDtExt);

                    var id_tef = Draberix.Framework.Core.ConvertType.ToInt32(drExt["id_tef"]);
                    var dtAlter = Draberix.Framework.Core.ConvertType.ToDateTime(drExt["dtalter"]);
                    var datahoraAlterCrm = Draberix.Framework.Core.ConvertType.ToDateTime(drExt["datahora_alteracao"]);

                    if (id_tef != -1)
                    {
                        // A strict comparison: a CDTEF change at 10:05 against a stored 10:00
                        // updates, while equal times skip the row.
                        if (dtAlter > datahoraAlterCrm)
                        {
                            InserirAtualizarTef(drExt, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarTef(drExt, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de TEF.");
            }
        }
        #endregion
    }
}
