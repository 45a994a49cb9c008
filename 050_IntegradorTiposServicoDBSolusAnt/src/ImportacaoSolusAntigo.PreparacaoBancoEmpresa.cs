/*
 * Prepares the Solus and external SQL Server databases and imports company and contact-type data.
 * TentarExecutarScript applies numbered SQL scripts from script.xml above the version stored in
 * param_geral. PrepararBancoIntegracao drops legacy constraints and tables in Solus and normalizes
 * product and tax data in the external database. Each Importar method resets _errorCount, fills
 * the shared tables _dtExterno and _dtSolus, and then validates them, so the fill must come before
 * the validation that reads those tables. Errors go through TrataExcecao or TratarRelatorioErros,
 * and an import reports success only when _errorCount is still zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Framework.Data;
using Draberix.Class;
using System.IO;
using ClsSerializar;
using Draberix.Framework.IO;
using Draberix.Framework.Core;
using System.Data;
using System.Data.SqlClient;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Reports a stopping error: it sends the message built from _errorCount with the extra
        /// true flag, sends the dsErros data set, and sets the caller's parar flag. It always
        /// returns false, so a caller can return its result directly to end the import.
        /// </summary>
        private bool RetornarErroImportacao(ref bool parar)
        {
            EnviarMensagem(MontaMsgErroEtapa(_errorCount), true);
            EnviarDataSet(dsErros);
            parar = true;
            return false;
        }

        /// <summary>
        /// Reports an error without stopping. It sends the same message and data set as
        /// RetornarErroImportacao, then marks which load failed. Only Dados and Produtos set a
        /// flag; any other tipoCarga value just sends the message.
        /// </summary>
        private void AdicionarErroImportacao(tipoCarga tpCarga)
        {
            EnviarMensagem(MontaMsgErroEtapa(_errorCount));
            EnviarDataSet(dsErros);
            switch (tpCarga)
            {
                case tipoCarga.Dados:
                    cargaDadosComErro = true;
                    break;
                case tipoCarga.Produtos:
                    cargaProdutosComErro = true;
                    break;
            }
        }

        /// <summary>
        /// Writes the collected msgErros lines to a timestamped log file, one message per line. It
        /// does nothing when the list is empty.
        /// </summary>
        private void GravarLogIntegracao()
        {
            string fName;

            if (msgErros.Count > 0)
            {
                StringBuilder texto = new StringBuilder();

                foreach (string s in msgErros)
                    texto.Append(s + "\n");

                // The file name comes from the current date and time, so each flush gets its own
                // file unless two run within the same clock tick.
                fName = DateTime.Now.ToString().ToNumericString() + ".txt";

                // The list is cleared only after this write returns. If the write throws, the
                // messages stay in msgErros and are written again on the next call.
                FileHelper.Write("log_integracao_" + fName, texto.ToString(), true, true);

                // limpar lista de erros
                msgErros.Clear();
            }
        }

        /// <summary>
        /// Upgrades the Solus schema from script.xml. It returns true when every applicable script
        /// ran, or when there were none to run. Otherwise it returns false and erro holds the
        /// failing script number or the exception message.
        /// </summary>
        public bool TentarExecutarScript(out string erro)
        {
            erro = "";

            // The script file is looked up in the process's current working directory, which can
            // differ from the folder of the executable.
            string file = Directory.GetCurrentDirectory() + @"\script.xml";

            bool retorno = false;

            DatabaseCommand dbCmd = new DatabaseCommand(_dbConnSolus);

            try
            {
                if (File.Exists(file))
                {
                    ArqScript scripts;

                    // A null result means the XML could not be read as ArqScript. It leads to the
                    // same message as a missing file.
                    scripts = XmlFileHelper.TryDeserialize<ArqScript>(file);

                    if (scripts != null)
                    {
                        DataSet ds = null;

                        try
                        {
                            // Any failure here, such as a missing table or column, is swallowed.
                            // ds then stays null, and the stored version is treated as 0 below.
                            ds = _dbConnSolus.GetDataSet(@"select NUM_VERSAO_DB versao from param_geral");
                        }
                        catch
                        {
                        }

                        // Stays 0 unless param_geral returns a row. With 0, every script numbered
                        // above 0 is run.
                        Int32 NUM_VERSAO_DB = 0;
                        if (!ds.IsNull() && ds.Tables.Count > 0)
                        {
                            if (ds.Tables.Count > 0)
                            {
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    NUM_VERSAO_DB = ds.GetRowCell<Int32>(0, "versao");
                                }
                            }
                        }
                        Int32 MaiorVersao = 1;
                        Int32 versaoAtual = NUM_VERSAO_DB;

                        var listScript = scripts.Scripts;

                        bool scriptCorreto = true;
                        if (listScript != null && listScript.Count > 0)
                        {

                            MaiorVersao = listScript.LastOrDefault().Numero;
                            string listaScriptErro = "Erros em script: ";
                            Int32 erroCount = 0;

                            // Scripts run in file order, not sorted by Numero. Only those numbered
                            // above the stored version run, and empty SQL is skipped without
                            // counting as an error. The first failing script stops the run.
                            for (int i = 0; i < listScript.Count && scriptCorreto; i++)
                            {
                                // Null entries in the deserialized list are skipped without
                                // affecting the result.
                                Script t = listScript[i];
                                if (t != null)
                                {
                                    // Example: with a stored version of 10 and scripts 9, 11 and
                                    // 12 in the file, 9 is skipped and 11 and 12 are executed.
                                    if (t.Numero > NUM_VERSAO_DB)
                                    {
                                        string sql = t.SQL;
                                        if (!String.IsNullOrEmpty(sql))
                                        {
                                            // Trimming happens after the empty check, so SQL made
                                            // only of whitespace is still sent to the server.
                                            sql = sql.Trim();
                                            try
                                            {
                                                dbCmd.ExecuteNonQuery(sql);
                                                // versaoAtual follows file order, so it ends as the
                                                // number of the last script before any failure.
                                                versaoAtual = t.Numero;
                                            }
                                            catch (Exception ex)
                                            {
                                                // A failing script ends the loop, so it runs again
                                                // on the next call. Its number is given in the
                                                // message, e.g. "Erros em script: 12".
                                                erroCount++;
                                                if (erroCount > 1)
                                                {
                                                    listaScriptErro += ", ";
                                                }
                                                listaScriptErro += t.Numero.ToString();
                                                scriptCorreto = false;
                                                // TrataExcecao logs the failure here. The loop
                                                // condition then ends the run because scriptCorreto
                                                // is now false.
                                                TrataExcecao(ex, "Erro na preparação do banco de dados.");
                                            }
                                        }
                                    }
                                }
                            }

                            // Example: stored version 10, scripts 11, 12 and 13 in order, with 12
                            // failing. Script 11 runs, versaoAtual becomes 11, and param_geral is
                            // set to 11. Script 12 is then retried next time, and erro is "Erros
                            // em script: 12". When no script runs, no update is issued.
                            if (versaoAtual > NUM_VERSAO_DB)
                            {
                                dbCmd.ExecuteNonQuery(@"update param_geral set NUM_VERSAO_DB=" + versaoAtual.ToString());
                            }

                            if (!scriptCorreto)
                            {
                                erro = listaScriptErro;
                            }

                        }
                        // When the file has no scripts, scriptCorreto keeps its initial true
                        // value, so the method succeeds without touching param_geral.
                        retorno = scriptCorreto;
                    }
                    else
                    {
                        erro = @"Não foi possível carregar o arquivo de script ""script.xml"".";
                    }
                }
                else
                {
                    // A missing file gives the same text as a file that failed to deserialize, so
                    // callers cannot tell the two apart.
                    erro = @"Não foi possível carregar o arquivo de script ""script.xml"".";
                }
            }
            catch (Exception ex)
            {
                // This catches failures outside the per-script handler, such as the version update
                // or reading the file. retorno stays false and erro gets the exception text.
                TrataExcecao(ex, "Erro na preparação do banco de dados.");
                erro = ex.Message;
            }

            return retorno;
        }

        /// <summary>
        /// Runs two batches in order: structural cleanup on the Solus connection, then data
        /// normalization on the external connection. If the first batch throws, the second is
        /// skipped. It returns false with the exception message in msgErroReqBd, and returns true
        /// only when both batches complete.
        /// </summary>
        private bool PrepararBancoIntegracao(DatabaseConnection databaseConnection, out string msgErroReqBd)
        {
            bool sucesso = false;
            msgErroReqBd = "";

            try
            {

                string comandoTemp;
                // Each DROP is guarded by an existence check against the system catalog, so
                // running the batch again after a success does not fail on objects already
                // removed. The foreign keys that point at cad_produto_codbarra are dropped before
                // its uk and pk constraints, and SQL Server refuses to drop a key that a foreign
                // key still references. The pdv_venda_nfce child tables are dropped before
                // pdv_venda_nfce itself.
                comandoTemp = "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id "
                                + "where OBJECT_NAME(f.parent_object_id) = 'pdv_rz' and f.name = 'fk_pdv_rz_ref_cad_operador_caixa') "
                                + "ALTER TABLE pdv_rz DROP CONSTRAINT fk_pdv_rz_ref_cad_operador_caixa; "
                                + "if exists(SELECT 1 FROM sys.key_constraints AS f "
                                + "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id "
                                + "where t.name = 'cad_operador_caixa' and f.name = 'uk_cad_operador_caixa') "
                                + "ALTER TABLE cad_operador_caixa DROP CONSTRAINT uk_cad_operador_caixa; "
                    //-------------------------------------------------------------------------------------------------------
                                + "if exists(SELECT 1 FROM sys.key_constraints AS f "
                                + "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id "
                                + "where t.name = 'lanc_fin_titulo' and f.name = 'uk_lanc_fin_titulo') "
                                + "ALTER TABLE lanc_fin_titulo DROP CONSTRAINT uk_lanc_fin_titulo; "
                    //-------------------------------------------------------------------------------------------------------
                                + "if exists(SELECT 1 FROM sys.key_constraints AS f "
                                + "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id "
                                + "where t.name = 'cad_conta_corrente' and f.name = 'uk_cad_conta_corrente') "
                                + "ALTER TABLE cad_conta_corrente DROP CONSTRAINT uk_cad_conta_corrente; "
                                + "if exists(SELECT 1 FROM sys.key_constraints AS f "
                                + "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id "
                                + "where t.name = 'cad_vendedor' and f.name = 'uk_cad_vendedor' ) "
                                + "ALTER TABLE cad_vendedor DROP CONSTRAINT uk_cad_vendedor; " // erro de versão anterior do banco de dados.
                    //-------------------------------------------------------------------------------------------------------
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id "
                                + "where OBJECT_NAME(f.parent_object_id) = 'pdv_venda_cf_item' and f.name = 'fk_pdv_venda_cf_item_ref_cad_produto_codbarra') "
                                + "ALTER TABLE pdv_venda_cf_item DROP CONSTRAINT fk_pdv_venda_cf_item_ref_cad_produto_codbarra; "
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id "
                                + "where OBJECT_NAME(f.parent_object_id) = 'pdv_venda_cf_item' and f.name = 'fk_pdv_venda_cf_item_ref_cad_produto_codbarra2') "
                                + "ALTER TABLE pdv_venda_cf_item DROP CONSTRAINT fk_pdv_venda_cf_item_ref_cad_produto_codbarra2; "
                    //-------------------------------------------------------------------------------------------------------
                    //-------------------------------------------------------------------------------------------------------
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id "
                                + "where OBJECT_NAME(f.parent_object_id) = 'cad_conta_corrente' and f.name = 'fk_cad_conta_corrente_ref_cad_banco') "
                                + "ALTER TABLE cad_conta_corrente DROP CONSTRAINT fk_cad_conta_corrente_ref_cad_banco; "
                    //-------------------------------------------------------------------------------------------------------
                                + "if exists(SELECT 1 FROM sys.key_constraints AS f  "
                                + "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id "
                                + "where t.name = 'cad_produto_codbarra' and f.name = 'uk_cad_produto_codbarra' ) " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE cad_produto_codbarra DROP CONSTRAINT uk_cad_produto_codbarra; " // erro de versão anterior do banco de dados.
                    //-------------------------------------------------------------------------------------------------------
                                + "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_transportadora') "
                                + "DROP TABLE pdv_venda_nfce_transportadora; "
                                + "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_retirada') "
                                + "DROP TABLE pdv_venda_nfce_retirada; "
                                + "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_pgto_cond') "
                                + "DROP TABLE pdv_venda_nfce_pgto_cond; "
                                + "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_pgto') "
                                + "DROP TABLE pdv_venda_nfce_pgto; "
                                + "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_item_tributacao') "
                                + "DROP TABLE pdv_venda_nfce_item_tributacao; "
                                + "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_item') "
                                + "DROP TABLE pdv_venda_nfce_item; "
                                + "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_entrega') "
                                + "DROP TABLE pdv_venda_nfce_entrega; "
                                + "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_emitente') "
                                + "DROP TABLE pdv_venda_nfce_emitente; "
                                + "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_destinatario') "
                                + "DROP TABLE pdv_venda_nfce_destinatario; "
                                + "if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce') "
                                + "DROP TABLE pdv_venda_nfce; "
                    //-------------------------------------------------------------------------------------------------------
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  "
                                + "where OBJECT_NAME(f.parent_object_id) = 'cotacao_compra_item' and f.name = 'fk_cotacao_compra_item_ref_cad_produto_codbarra') " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE cotacao_compra_item DROP CONSTRAINT fk_cotacao_compra_item_ref_cad_produto_codbarra; " // erro de versão anterior do banco de dados.
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  "
                                + "where OBJECT_NAME(f.parent_object_id) = 'cotacao_compra_fornecedor_item' and f.name = 'fk_cotacao_compra_fornecedor_item_ref_cad_produto_codbarra') " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE cotacao_compra_fornecedor_item DROP CONSTRAINT fk_cotacao_compra_fornecedor_item_ref_cad_produto_codbarra; " // erro de versão anterior do banco de dados.
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  "
                                + "where OBJECT_NAME(f.parent_object_id) = 'pedido_venda_item' and f.name = 'fk_pedido_venda_item_ref_cad_produto_codbarra') " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE pedido_venda_item DROP CONSTRAINT fk_pedido_venda_item_ref_cad_produto_codbarra; " // erro de versão anterior do banco de dados.
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  "
                                + "where OBJECT_NAME(f.parent_object_id) = 'apuracao_produto' and f.name = 'fk_apuracao_produto_ref_cad_produto_codbarra') " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE apuracao_produto DROP CONSTRAINT fk_apuracao_produto_ref_cad_produto_codbarra; " // erro de versão anterior do banco de dados.
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  "
                                + "where OBJECT_NAME(f.parent_object_id) = 'proposta_venda_item' and f.name = 'fk_proposta_venda_item_ref_cad_produto_codbarra') " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE proposta_venda_item DROP CONSTRAINT fk_proposta_venda_item_ref_cad_produto_codbarra; " // erro de versão anterior do banco de dados.
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  "
                                + "where OBJECT_NAME(f.parent_object_id) = 'coleta_produto' and f.name = 'fk_coleta_produto_ref_cad_produto_codbarra') " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE coleta_produto DROP CONSTRAINT fk_coleta_produto_ref_cad_produto_codbarra; " // erro de versão anterior do banco de dados.
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  "
                                + "where OBJECT_NAME(f.parent_object_id) = 'cad_produto_fornecedor' and f.name = 'fk_produto_fornecedor_ref_cad_produto_codbarra') " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE cad_produto_fornecedor DROP CONSTRAINT fk_produto_fornecedor_ref_cad_produto_codbarra; " // erro de versão anterior do banco de dados.
                                + "if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id  "
                                + "where OBJECT_NAME(f.parent_object_id) = 'pedido_compra_item' and f.name = 'fk_pedido_compra_item_ref_cad_produto_codbarra') " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE pedido_compra_item DROP CONSTRAINT fk_pedido_compra_item_ref_cad_produto_codbarra; " // erro de versão anterior do banco de dados.
                    //-------------------------------------------------------------------------------------------------------
                                + "if exists(SELECT 1 FROM sys.key_constraints AS f  "
                                + "where OBJECT_NAME(f.parent_object_id) = 'cad_produto_codbarra' and f.name = 'pk_cad_produto_codbarra') " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE cad_produto_codbarra DROP CONSTRAINT pk_cad_produto_codbarra; " // erro de versão anterior do banco de dados.
                    //-------------------------------------------------------------------------------------------------------
                                + "if exists(SELECT 1 FROM sys.key_constraints AS f  "
                                + "INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id  "
                                + "where t.name = 'cad_tipo_cliente' and f.name = 'uk_cad_tipo_cliente' ) " // erro de versão anterior do banco de dados.
                                + "ALTER TABLE cad_tipo_cliente DROP CONSTRAINT uk_cad_tipo_cliente; ";// erro de versão anterior do banco de dados.
                // The batch runs on the Solus connection. The databaseConnection parameter is not
                // used for either batch.
                DatabaseCommand cmdDB = new DatabaseCommand(_dbConnSolus);
                cmdDB.CommandText = comandoTemp;
                cmdDB.ExecuteNonQuery();

                // The CDPRODUTOS updates clamp out-of-range decimals to fixed bounds. Margin and
                // service-rate columns are held to ±99999.9999, while dimensions, weights and
                // packing quantity are held to ±99999999.9999. For example, MARGPARAM 123456.5
                // becomes 99999.9999, and PESO_BRUTO -100000000 becomes -99999999.9999. Each "if
                // not exists" block checks sys.dm_db_index_usage_stats. When no usage row is
                // recorded for a parameter table, it runs a self-assignment update that changes no
                // values but makes SQL Server record a user update. That DMV is reset when the
                // server restarts.
                comandoTemp = "update CDPRODUTOS set MARGPARAM = -99999.9999 where MARGPARAM < -99999.9999 "
                               + "update CDPRODUTOS set MARGPARAM = 99999.9999 where MARGPARAM > 99999.9999 "
                               + "update CDPRODUTOS set PERCTAXA_SERV = -99999.9999 where PERCTAXA_SERV < -99999.9999 "
                               + "update CDPRODUTOS set PERCTAXA_SERV = 99999.9999 where PERCTAXA_SERV > 99999.9999 "
                               + "update CDPRODUTOS set MARGBRUT = -99999.9999 where MARGBRUT < -99999.9999 "
                               + "update CDPRODUTOS set MARGBRUT = 99999.9999 where MARGBRUT > 99999.9999 "
                               + "update CDPRODUTOS set DIMENSAO_PROFUND = -99999999.9999 where DIMENSAO_PROFUND < -99999999.9999 "
                               + "update CDPRODUTOS set DIMENSAO_PROFUND = 99999999.9999 where DIMENSAO_PROFUND > 99999999.9999 "
                               + "update CDPRODUTOS set DIMENSAO_ALTURA = -99999999.9999 where DIMENSAO_ALTURA < -99999999.9999 "
                               + "update CDPRODUTOS set DIMENSAO_ALTURA = 99999999.9999 where DIMENSAO_ALTURA > 99999999.9999 "
                               + "update CDPRODUTOS set DIMENSAO_LARGURA = -99999999.9999 where DIMENSAO_LARGURA < -99999999.9999 "
                               + "update CDPRODUTOS set DIMENSAO_LARGURA = 99999999.9999 where DIMENSAO_LARGURA > 99999999.9999 "
                               + "update CDPRODUTOS set PESO_BRUTO = -99999999.9999 where PESO_BRUTO < -99999999.9999 "
                               + "update CDPRODUTOS set PESO_BRUTO = 99999999.9999 where PESO_BRUTO > 99999999.9999 "
                               + "update CDPRODUTOS set PESO_LIQUIDO = -99999999.9999 where PESO_LIQUIDO < -99999999.9999 "
                               + "update CDPRODUTOS set PESO_LIQUIDO = 99999999.9999 where PESO_LIQUIDO > 99999999.9999 "
                               + "update CDPRODUTOS set QTDEMBALCPR = -99999999.9999 where QTDEMBALCPR < -99999999.9999 "
                               + "update CDPRODUTOS set QTDEMBALCPR = 99999999.9999 where QTDEMBALCPR > 99999999.9999 "
                               + "if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi "
                               + "JOIN sys.tables syst ON (syst.object_id = dmi.object_id) "
                               + "where database_id = db_id() and syst.name = 'PARAM_PDV_GERAL') "
                               + "update PARAM_PDV_GERAL set PROD_SEM_PRECO = PROD_SEM_PRECO "
                               + "if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi "
                               + "JOIN sys.tables syst ON (syst.object_id = dmi.object_id) "
                               + "where database_id = db_id() and syst.name = 'CDECFS') "
                               + "update CDECFS set NUMECF = NUMECF "
                               + "if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi "
                               + "JOIN sys.tables syst ON (syst.object_id = dmi.object_id) "
                               + "where database_id = db_id() and syst.name = 'PARAM_PDV') "
                               + "update PARAM_PDV set PDV_LOJA = PDV_LOJA "
                               + "if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi "
                               + "JOIN sys.tables syst ON (syst.object_id = dmi.object_id) "
                               + "where database_id = db_id() and syst.name = 'PARAM_GERAL') "
                               + "update PARAM_GERAL set USA_PRECO_OFFLINE = USA_PRECO_OFFLINE "
                               + "if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi "
                               + "JOIN sys.tables syst ON (syst.object_id = dmi.object_id) "
                               + "where database_id = db_id() and syst.name = 'PARAM_FINANCEIRO') "
                               + "update PARAM_FINANCEIRO set PERC_DESC = PERC_DESC "
                               + "UPDATE CDTRIBUTACAO SET ORIGEM = (CASE SIMPLESNACIONAL WHEN 'S' THEN (CASE WHEN LEN(SITTRIB)=4 "
                               + "THEN SUBSTRING(SITTRIB,1,1) ELSE 0 END) ELSE SUBSTRING(SITTRIB,1,1) END), DTALTER = GETDATE(), "
                               + "HRALTER = GETDATE() WHERE ORIGEM IS NULL AND SITTRIB IS NOT NULL; ";
                // The final CDTRIBUTACAO update fills ORIGEM only where it is null and SITTRIB is
                // set. For Simples Nacional ('S') rows, a four-character SITTRIB gives its first
                // character, e.g. '2102' gives '2', and any other length gives 0. Other rows take
                // the first character, e.g. '240' gives '2'. This batch runs on the external
                // connection, unlike the first.
                cmdDB = new DatabaseCommand(_dbConnExterno);
                cmdDB.CommandText = comandoTemp;
                cmdDB.ExecuteNonQuery();

                sucesso = true;
            }
            catch (Exception ex)
            {
                TrataExcecao(ex, "Erro na preparação do banco de dados.");
                msgErroReqBd = ex.Message;
            }
            return sucesso;
        }

        /// <summary>
        /// Decides whether an external row differs from the Solus row with the same id. Each row's
        /// values are turned into strings and joined with no separator, and the two strings are
        /// compared. The result is true only when a matching Solus row exists and the strings
        /// differ. It is false when there is no match or on any exception, such as an invalid
        /// filter expression.
        /// </summary>
        private bool ProcurarAtualizacao(DataRow drExt, string id, string id_column)
        {
            try
            {
                List<string> lstExt = new List<string>();
                List<string> lstSolus = new List<string>();

                foreach (object item in drExt.ItemArray)
                {
                    lstExt.Add(item.AsString());
                }

                // The filter is built by concatenation, so id must be a valid literal for the
                // column's type. Only the first match in _dtSolus, filled beforehand by the
                // caller's step, is used.
                var drSolus = _dtSolus.Select(id_column + " = " + id).FirstOrDefault();
                if (drSolus != null)
                {
                    foreach (object item in drSolus.ItemArray)
                    {
                        lstSolus.Add(item.AsString());
                    }

                    // The comparison is by position, so it depends on both queries listing their
                    // columns in the same order and number. Joining without a separator also means
                    // values split differently across columns, such as "ab"+"c" and "a"+"bc",
                    // compare equal.
                    var str1 = StringFormatter.Join(lstExt, "");
                    var str2 = StringFormatter.Join(lstSolus, "");

                    if (str1 != str2)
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

        #region "Empresa"

        /// <summary>
        /// Imports company data. It fills the external and Solus tables, then validates. Both fill
        /// methods either return true or throw, so a query failure propagates out of this method
        /// rather than returning false.
        /// </summary>
        public bool ImportarEmpresa(string etapa)
        {
            _errorCount = 0;

            // The external fill must run first: ValidaEmpresa loops over _dtExterno and looks up
            // matches in _dtSolus.
            if (PreencheDataTableEmpresa())
            {
                if (PreencheDataTableEmpresaSolus())
                {
                    ValidaEmpresa(etapa);
                }
            }

            // _errorCount was reset at the start, so only errors counted during this import's
            // validation make it fail.
            if (_errorCount > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads at most one company row from the external EMPRESA table, left-joined to the Solus
        /// cad_empresa through the BdSolusComplemento prefix on CODLOJA. id_empresa is -1 when no
        /// Solus company matches, which ValidaEmpresa uses to choose the insert path.
        /// </summary>
        private bool PreencheDataTableEmpresa()
        {
            try
            {
                string sqlSelect = @"select top 1 isnull(emp.id_empresa, -1) as id_empresa, e.CODLOJA, e.NRREGISTRO, e.RAZAOSOCIAL, e.FANTASIA, e.CNPJ, e.IE, e.FAX " +
                                   @", e.IM, e.IBPT_OPCAO_LAYOUT, e.IBPT_CHAVE from EMPRESA e left join " + BdSolusComplemento + "cad_empresa emp on emp.id_empresa = e.CODLOJA";
                // The old table is dropped before the query, so if the query throws, _dtExterno is
                // left null rather than holding stale data.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sqlSelect);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        private bool PreencheDataTableEmpresaSolus()
        {
            try
            {
                // Reads at most one Solus company. id_empresa is selected twice, once wrapped in
                // isnull so it yields -1 for a null id, which changes the column list
                // ProcurarAtualizacao compares.
                string sqlSelect = "select top 1 isnull(id_empresa, -1) as id_empresa, id_empresa, cod_registro, razao_social, fantasia, cnpj, ie, im, " +
                                    "ibpt_opcao_layout, ibpt_chave from cad_empresa ";
                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sqlSelect);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        private void ValidaEmpresa(string etapa)
        {
            // A null table leads only to a log line, so this path does not raise _errorCount.
            if (!_dtExterno.IsNull())
            {
                Int32 i = 0;
                Int32 count = _dtExterno.Rows.Count;

                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    i++;
                    // Progress is reported before each row as position i of count, e.g. 1 of 1 for
                    // the single company row.
                    EditarMsgEtapa(etapa, i, count);

                    // -1 comes from the isnull in the external query and means no matching Solus
                    // company.
                    int id = drExt["id_empresa"].ToInt32();

                    // se não tiver a empresa, então  insere qualquer coisa ai
                    if (id != -1)
                    {
                        // An existing company is rewritten only when its concatenated values
                        // differ from the Solus row. Identical rows produce no database call.
                        if (ProcurarAtualizacao(drExt, id.AsString(), "id_empresa"))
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
        /// For both values of insert, the command is an UPDATE of cad_empresa keyed by ID_Empresa
        /// rather than by the row's own id. The insert flag only decides whether the company's
        /// cad_empresa_contato rows are deleted, which happens when updating an existing company.
        /// Any failure is passed to TratarRelatorioErros with CODLOJA and RAZAOSOCIAL, so the error
        /// is reported instead of thrown.
        /// </summary>
        private void InserirAtualizarEmpresa(DataRow drExt, bool insert)
        {
            try
            {
                string comando =
                    "update cad_empresa set cod_registro= @cod_registro, razao_social =@razao_social , " +
                    @"fantasia = @fantasia,cnpj = @cnpj , ie = @ie, im = @im , ibpt_opcao_layout = @ibpt_opcao_layout,ibpt_chave = @ibpt_chave," +
                    @" datahora_alteracao = sysdatetime()" +
                    @"where  id_empresa= @id_empresa ";
                // The DELETE is appended to the same batch, so it runs after the UPDATE in one
                // command, and @codloja is bound only in this case.
                if (!insert)
                    comando += " delete from cad_empresa_contato where id_empresa = @codloja";

                DatabaseCommand cmdInsert = new DatabaseCommand(_dbConnSolus);
                cmdInsert.CommandText = comando;
                cmdInsert.Parameters["@id_empresa"] = ID_Empresa;
                cmdInsert.Parameters["@cod_registro"] = drExt["NRREGISTRO"].AsString();
                cmdInsert.Parameters["@razao_social"] = drExt["RAZAOSOCIAL"].AsString();
                cmdInsert.Parameters["@fantasia"] = drExt["FANTASIA"].AsString();
                cmdInsert.Parameters["@cnpj"] = drExt["CNPJ"].AsString();
                cmdInsert.Parameters["@ie"] = drExt["IE"].AsString();
                // These three values are passed as raw column values, not converted with AsString
                // like the fields above, so database nulls reach the command unchanged.
                cmdInsert.Parameters["@im"] = drExt["IM"];
                cmdInsert.Parameters["@ibpt_opcao_layout"] = drExt["IBPT_OPCAO_LAYOUT"];
                cmdInsert.Parameters["@ibpt_chave"] = drExt["IBPT_CHAVE"];
                if (!insert)
                    cmdInsert.Parameters["@codloja"] = drExt["CODLOJA"];

                cmdInsert.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                this.TratarRelatorioErros("Empresa", drExt["CODLOJA"].AsString(), drExt["RAZAOSOCIAL"].AsString(), ex, drExt["CODLOJA"].AsString());
            }

        }
        #endregion

        #region "Tipo de Contato"

        /// <summary>
        /// Ensures the four standard contact types exist in Solus. It returns false only if errors
        /// were counted into _errorCount during validation.
        /// </summary>
        public bool ImportarTipoContato(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTableTipoContato())
            {
                ValidaTipoContato(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }

            return true;
        }

        private bool PreencheDataTableTipoContato()
        {
            try
            {
                // Only the four standard names are read, so other contact types in the table do
                // not affect which ones are treated as missing.
                string sqlSelect = "select * from cad_tipo_contato where nome = 'PRINCIPAL' or nome = 'SECUNDARIO' or nome = 'CELULAR' or nome = 'FAX' ";

                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sqlSelect.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        private void ValidaTipoContato(string etapa)
        {
            // A non-null table with rows inserts only the names that are missing. An empty table
            // takes the fixed-id default insert instead. A null table is only logged.
            if (!_dtSolus.IsNull())
            {
                if (_dtSolus.Rows.Count > 0)
                {
                    bool pri = false, sec = false, cel = false, fax = false;

                    Int32 i = 0;
                    Int32 count = _dtSolus.Rows.Count;
                    foreach (DataRow drSolus in _dtSolus.Rows)
                    {
                        i++;
                        EditarMsgEtapa(etapa, i, count);

                        // Matching is exact and case-sensitive on the string form of nome. A
                        // duplicate name only sets its flag again.
                        switch (drSolus["nome"].AsString())
                        {
                            case "PRINCIPAL":
                                pri = true;
                                break;
                            case "SECUNDARIO":
                                sec = true;
                                break;
                            case "CELULAR":
                                cel = true;
                                break;
                            case "FAX":
                                fax = true;
                                break;
                        }
                    }

                    if (!pri || !sec || !cel || !fax)
                    {
                        // Missing names get consecutive ids starting from the value GenerateID
                        // returns. Example: if only PRINCIPAL and FAX exist and GenerateID returns
                        // 7, SECUNDARIO gets 7 and CELULAR gets 8. The id is advanced only after
                        // an insert, so skipped names use no number.
                        long MaiorCodigo = _dbConnSolus.GenerateID("cad_tipo_contato", "id_tipo_contato");

                        if (!pri)
                        {
                            // INSERE CONTATO PRINCIPAL
                            InserirTipoContato(MaiorCodigo, "PRINCIPAL");
                            MaiorCodigo++;
                        }

                        if (!sec)
                        {
                            // INSERE CONTATO SECUNDARIO
                            InserirTipoContato(MaiorCodigo, "SECUNDARIO");
                            MaiorCodigo++;
                        }

                        if (!cel)
                        {
                            // INSERE CONTATO CELULAR
                            InserirTipoContato(MaiorCodigo, "CELULAR");
                            MaiorCodigo++;
                        }

                        if (!fax)
                        {
                            // INSERE CONTATO FAX
                            InserirTipoContato(MaiorCodigo, "FAX");
                            MaiorCodigo++;
                        }
                    }
                }
                else
                {
                    InserirTipoContatoPadrao();
                }
            }
            else
            {
                GravaLog("Não foi possível importar dados de tipo de contato.");
            }
        }

        /// <summary>
        /// Inserts one contact type for ID_Empresa with the given id and name. Only three
        /// parameters get values. descricao, inativo and both timestamps are written as literals in
        /// the SQL, so their declared parameters are never referenced. Failures go to
        /// TratarRelatorioErros and are not rethrown.
        /// </summary>
        private void InserirTipoContato(long id, string nome)
        {
            try
            {
                string comando = "insert into cad_tipo_contato (id_empresa, id_tipo_contato, nome, descricao, inativo, datahora_insercao, datahora_alteracao) " +
                                         "values (@id_empresa, @id_tipo_contato, @nome, NULL, 'False', SYSDATETIME(), SYSDATETIME()); ";

                DatabaseCommand cmdSelect = new DatabaseCommand(_dbConnSolus);
                cmdSelect.CommandText = comando;
                cmdSelect.Parameters.Add("@id_empresa", SqlDbType.Int);
                cmdSelect.Parameters.Add("@id_tipo_contato", SqlDbType.Int);
                cmdSelect.Parameters.Add("@nome", SqlDbType.VarChar);
                cmdSelect.Parameters.Add("@descricao", SqlDbType.VarChar);
                cmdSelect.Parameters.Add("@inativo", SqlDbType.Bit);
                cmdSelect.Parameters.Add("@datahora_insercao", SqlDbType.DateTime);
                cmdSelect.Parameters.Add("@datahora_alteracao", SqlDbType.DateTime);
                cmdSelect.Parameters["@id_empresa"] = ID_Empresa;
                cmdSelect.Parameters["@id_tipo_contato"] = id;
                cmdSelect.Parameters["@nome"] = nome;
                cmdSelect.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Tipo Contato", "", "Erro ao tentar inserir um tipo de contato padrão.", ex, "");
            }

        }

        /// <summary>
        /// Used when none of the four names exist. It inserts them with fixed ids 1 to 4 in one
        /// batch, each guarded by a name check. ID_Empresa is placed into the SQL text with
        /// string.Format rather than as a parameter. If a fixed id is already taken by another
        /// name, the batch fails and the error is reported through TratarRelatorioErros.
        /// </summary>
        private void InserirTipoContatoPadrao()
        {
            try
            {
                string comando = "";
                string comandoFormatado = "";

                comando = "if not exists(select 1 from cad_tipo_contato where nome = 'PRINCIPAL') insert into cad_tipo_contato (id_empresa,id_tipo_contato,nome,descricao,inativo,datahora_insercao,datahora_alteracao) values " +
                          "({0}, 1, 'PRINCIPAL', NULL, 'False', SYSDATETIME(), SYSDATETIME()); " +
                          "if not exists(select 1 from cad_tipo_contato where nome = 'SECUNDARIO') insert into cad_tipo_contato (id_empresa,id_tipo_contato,nome,descricao,inativo,datahora_insercao,datahora_alteracao) values " +
                          "({0}, 2, 'SECUNDARIO', NULL, 'False', SYSDATETIME(), SYSDATETIME()); " +
                          "if not exists(select 1 from cad_tipo_contato where nome = 'CELULAR') insert into cad_tipo_contato (id_empresa,id_tipo_contato,nome,descricao,inativo,datahora_insercao,datahora_alteracao) values " +
                          "({0}, 3, 'CELULAR', NULL, 'False', SYSDATETIME(), SYSDATETIME()); " +
                          "if not exists(select 1 from cad_tipo_contato where nome = 'FAX') insert into cad_tipo_contato (id_empresa,id_tipo_contato,nome,descricao,inativo,datahora_insercao,datahora_alteracao) values " +
                          "({0}, 4, 'FAX', NULL, 'False', SYSDATETIME(), SYSDATETIME()); ";

                comandoFormatado = string.Format(comando, ID_Empresa);
                _dbConnSolus.ExecuteNonQuery(comandoFormatado);
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Tipo Contato", "", "Erro ao tentar inserir um tipo de contato padrão.", ex, "");
            }
        }

        #endregion

        #region "Tipo de endereco"
        /// <summary>
        /// Follows the same reset, fill, validate and error-count pattern as the other imports,
        /// using the address-type names read by PreencheDataTableTipoEndereco.
        /// </summary>
        public bool ImportarTipoEndereco(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTableTipoEndereco())
            {
                ValidaTipoEndereco(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }

            return true;
        }

        private bool PreencheDataTableTipoEndereco()
        {
            try
            {
                // Only the three standard address names are read into _dtSolus, replacing whatever
                // the previous step left there.
                string sqlSelect = "select * from cad_tipo_endereco where nome='PRINCIPAL' or nome='COBRANÇA' or nome='ENTREGA'; ";

                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sqlSelect.AsString());
                return true;
            }
            catch (Exception ex)
            {
                // Wraps the query failure with a generic message and the original as the inner
                // exception, so ImportarTipoEndereco does not return false on this failure; the
                // exception propagates instead.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }
        #endregion
    }
}
