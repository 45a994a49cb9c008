/*
 * Prepares and updates the SQL Server databases for a point-of-sale concentrator. ArqScript and
 * Script hold a list of numbered SQL steps read from XML, and TentarExecutarScript runs the steps
 * whose number is above the version stored in param_db. VerificaSurpevisorPDV reads dbconfig.xml
 * through RetornarArquivoDB and restores supervisor_pdv from a backup through CriarBancoSqlServer
 * when that database is absent. PrepararBancoIntegracao first checks that supervisor_pdv exists,
 * then reads the external database settings from param_integrador. It drops old keys and tables in
 * the configured database and normalises data in the external one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Framework.IO;
using Draberix.Solus.GB;
using Draberix.Framework.Data;
using System.Data;

namespace Concentrador.BL
{
    /// <summary>
    /// Root object deserialised by XmlFileHelper in TentarExecutarScript; a null or empty Scripts
    /// list means nothing is run and the call still reports success.
    /// </summary>
    [Serializable]
    public class ArqScript
    {
        /// <summary>
        /// Read in list order; the Numero of the last entry decides whether any step runs at all.
        /// </summary>
        public List<Script> Scripts { get; set; }
    }

    /// <summary>
    /// A single migration step: SQL is run when Numero is greater than the version read from
    /// param_db.
    /// </summary>
    [Serializable]
    public class Script
    {
        /// <summary>
        /// Compared with NUM_VERSAO_DB and written back to it after a successful run, so it acts as
        /// a schema version number.
        /// </summary>
        public int Numero { get; set; }
        /// <summary>
        /// Run as a single batch after trimming; null or empty text is skipped without counting as
        /// an error or advancing the version.
        /// </summary>
        public string SQL { get; set; }
    }

    /// <summary>
    /// Static helpers; no shared state, each method builds its own connections from the config file
    /// or from its arguments.
    /// </summary>
    public class FNC
    {

        /// <summary>
        /// Returns false with a null exception when supervisor_pdv is absent or param_integrador
        /// has no rows, false with the exception on any throw, and otherwise the result of the
        /// two-connection overload.
        /// </summary>
        public static bool PrepararBancoIntegracao(DbConfigFile config, out Exception msgErroReqBd)
        {
            try
            {
                // Connection to the configured database, which is later passed to the overload as
                // its dbConnSupervisor argument.
                DatabaseConnection dbConn = new DatabaseConnection(
                    config.DbProvider
                    , config.DbServerName
                    , config.DbName
                    , config.DbUserName
                    , bsSeguranca.Decriptar(config.DbPassword));

                // Same server and credentials but the master database, used only to look up
                // sys.databases.
                DatabaseConnection dbConnSupervisor = new DatabaseConnection(
                    config.DbProvider
                    , config.DbServerName
                    , "master"
                    , config.DbUserName
                    , bsSeguranca.Decriptar(config.DbPassword));

                // Returns one row only when a database named supervisor_pdv exists on that server.
                string sqlScriptSupervisorBd = "select 1 as achou from sys.databases where name = 'supervisor_pdv'";
                DataTable dtBaseAchada = dbConnSupervisor.GetDataTable(sqlScriptSupervisorBd);

                // Without supervisor_pdv there is nothing to prepare, so this is reported as false
                // with no error rather than as a failure.
                if (dtBaseAchada.Rows.Count < 1)
                {
                    msgErroReqBd = null;
                    return false;
                }

                // Apagar as constraints antigas do novo supervisor
                DataSet ds = dbConn.GetDataSet("select * from param_integrador");
                // The query result is checked step by step so an empty result falls through to the
                // plain false below instead of throwing.
                if (!ds.IsNull())
                {
                    if (!ds.Tables.IsNull())
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // Connection settings for the external database come from
                            // param_integrador columns, with its stored password passed through
                            // bsSeguranca.Decriptar like the config file's.
                            DatabaseConnection dbConnSolusExterno = new DatabaseConnection(
                                      ds.GetCell<string>("tipo_bd_externo"),
                                      ds.GetCell<string>("servidor_bd_externo"),
                                      ds.GetCell<string>("nome_bd_externo"),
                                      ds.GetCell<string>("usuario_bd_externo"),
                                      bsSeguranca.Decriptar(ds.GetCell<string>("senha_bd_externo")));

                            // The external database becomes dbConnSolus and the configured
                            // database becomes dbConnSupervisor in the overload.
                            return PrepararBancoIntegracao(dbConnSolusExterno, dbConn, out msgErroReqBd);
                        }
                    }
                }
                // Reached when param_integrador yields no tables or no rows.
                msgErroReqBd = null;
                return false;
            }
            catch (Exception ex)
            {
                // Any failure, including a bad password value or an unreachable server, is
                // returned through the out parameter instead of being thrown.
                msgErroReqBd = ex;
                return false;
            }
        }

        /// <summary>
        /// Runs two scripts in order, the first on dbConnSupervisor and the second on dbConnSolus;
        /// returns true only when both complete, otherwise false with the exception in
        /// msgErroReqBd.
        /// </summary>
        public static bool PrepararBancoIntegracao(DatabaseConnection dbConnSolus, DatabaseConnection dbConnSupervisor, out Exception msgErroReqBd)
        {
            // Despite the name, this flag is set to true only after both scripts have run, so it
            // carries the success result.
            bool teveErro = false;
            msgErroReqBd = null;
            try
            {
                // Every drop is guarded by an existence check, so the batch can be run again on a
                // database that was already cleaned. The foreign keys on pdv_rz and
                // pdv_venda_cf_item are dropped before the unique and primary keys they reference,
                // because SQL Server refuses to drop a key that a foreign key still points to.
                string sscriptremocaoconstraint = @"if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id 
where OBJECT_NAME(f.parent_object_id) = 'pdv_rz' and f.name = 'fk_pdv_rz_ref_cad_operador_caixa') 
ALTER TABLE pdv_rz DROP CONSTRAINT fk_pdv_rz_ref_cad_operador_caixa; 
if exists(SELECT 1 FROM sys.key_constraints AS f 
INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id 
where t.name = 'cad_operador_caixa' and f.name = 'uk_cad_operador_caixa') 
ALTER TABLE cad_operador_caixa DROP CONSTRAINT uk_cad_operador_caixa; 
if exists(SELECT 1 FROM sys.key_constraints AS f 
INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id 
where t.name = 'cad_vendedor' and f.name = 'uk_cad_vendedor' ) 
ALTER TABLE cad_vendedor DROP CONSTRAINT uk_cad_vendedor;  
if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id 
where OBJECT_NAME(f.parent_object_id) = 'pdv_venda_cf_item' and f.name = 'fk_pdv_venda_cf_item_ref_cad_produto_codbarra') 
ALTER TABLE pdv_venda_cf_item DROP CONSTRAINT fk_pdv_venda_cf_item_ref_cad_produto_codbarra; 
if exists(SELECT 1 FROM sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id 
where OBJECT_NAME(f.parent_object_id) = 'pdv_venda_cf_item' and f.name = 'fk_pdv_venda_cf_item_ref_cad_produto_codbarra2') 
ALTER TABLE pdv_venda_cf_item DROP CONSTRAINT fk_pdv_venda_cf_item_ref_cad_produto_codbarra2; 
if exists(SELECT 1 FROM sys.key_constraints AS f  
INNER JOIN sys.tables AS t ON f.parent_object_id = t.object_id 
where t.name = 'cad_produto_codbarra' and f.name = 'uk_cad_produto_codbarra' )  
ALTER TABLE cad_produto_codbarra DROP CONSTRAINT uk_cad_produto_codbarra; 
if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_transportadora')  
DROP TABLE pdv_venda_nfce_transportadora;  
if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_retirada')  
DROP TABLE pdv_venda_nfce_retirada;  
if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_pgto_cond')  
DROP TABLE pdv_venda_nfce_pgto_cond;  
if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_pgto')  
DROP TABLE pdv_venda_nfce_pgto;  
if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_item_tributacao')  
DROP TABLE pdv_venda_nfce_item_tributacao;  
if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_item')  
DROP TABLE pdv_venda_nfce_item;  
if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_entrega')  
DROP TABLE pdv_venda_nfce_entrega;  
if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_emitente')  
DROP TABLE pdv_venda_nfce_emitente;  
if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce_destinatario')  
DROP TABLE pdv_venda_nfce_destinatario;  
if exists(SELECT 1 FROM SYS.tables WHERE name = 'pdv_venda_nfce')  
DROP TABLE pdv_venda_nfce;  
if exists(SELECT 1 FROM sys.key_constraints AS f   
where OBJECT_NAME(f.parent_object_id) = 'cad_produto_codbarra' and f.name = 'pk_cad_produto_codbarra')  
ALTER TABLE cad_produto_codbarra DROP CONSTRAINT pk_cad_produto_codbarra;  
";

                // Runs against the configured database; if it throws, the second script is never
                // attempted.
                DatabaseCommand dbCmdSupervisor = new DatabaseCommand(dbConnSupervisor)
                {
                    CommandText = sscriptremocaoconstraint
                };

                dbCmdSupervisor.ExecuteNonQuery();

                // Clamps CDPRODUTOS numeric columns into fixed ranges, e.g. a MARGPARAM of
                // 123456.5 becomes 99999.9999. Where sys.dm_db_index_usage_stats has no row for a
                // parameter table, a self-assignment update makes the table show a user update
                // there. Finally, CDTRIBUTACAO rows with a null ORIGEM get one derived from
                // SITTRIB: for SIMPLESNACIONAL 'S', SITTRIB '1102' gives '1' and '102' gives 0;
                // for other rows the first character is always used.
                string sscriptatualizacaobanco01 = @"if exists (select top 1 1 from CDPRODUTOS where MARGPARAM < -99999.9999 )   update CDPRODUTOS set MARGPARAM = -99999.9999 where MARGPARAM < -99999.9999; 
if exists (select top 1 1 from CDPRODUTOS where MARGPARAM > 99999.9999 )   update CDPRODUTOS set MARGPARAM = 99999.9999 where MARGPARAM > 99999.9999; 
if exists (select top 1 1 from CDPRODUTOS where PERCTAXA_SERV < -99999.9999 )   update CDPRODUTOS set PERCTAXA_SERV = -99999.9999 where PERCTAXA_SERV < -99999.9999 
if exists (select top 1 1 from CDPRODUTOS where PERCTAXA_SERV > 99999.9999 )   update CDPRODUTOS set PERCTAXA_SERV = 99999.9999 where PERCTAXA_SERV > 99999.9999 
if exists (select top 1 1 from CDPRODUTOS where MARGBRUT < -99999.9999 )   update CDPRODUTOS set MARGBRUT = -99999.9999 where MARGBRUT < -99999.9999 
if exists (select top 1 1 from CDPRODUTOS where MARGBRUT > 99999.9999 )   update CDPRODUTOS set MARGBRUT = 99999.9999 where MARGBRUT > 99999.9999 
if exists (select top 1 1 from CDPRODUTOS where DIMENSAO_PROFUND < -99999999.9999 )   update CDPRODUTOS set DIMENSAO_PROFUND = -99999999.9999 where DIMENSAO_PROFUND < -99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where DIMENSAO_PROFUND > 99999999.9999 )   update CDPRODUTOS set DIMENSAO_PROFUND = 99999999.9999 where DIMENSAO_PROFUND > 99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where DIMENSAO_ALTURA < -99999999.9999 )   update CDPRODUTOS set DIMENSAO_ALTURA = -99999999.9999 where DIMENSAO_ALTURA < -99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where DIMENSAO_ALTURA > 99999999.9999 )   update CDPRODUTOS set DIMENSAO_ALTURA = 99999999.9999 where DIMENSAO_ALTURA > 99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where DIMENSAO_LARGURA < -99999999.9999 )   update CDPRODUTOS set DIMENSAO_LARGURA = -99999999.9999 where DIMENSAO_LARGURA < -99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where DIMENSAO_LARGURA > 99999999.9999 )   update CDPRODUTOS set DIMENSAO_LARGURA = 99999999.9999 where DIMENSAO_LARGURA > 99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where PESO_BRUTO < -99999999.9999 )   update CDPRODUTOS set PESO_BRUTO = -99999999.9999 where PESO_BRUTO < -99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where PESO_BRUTO > 99999999.9999 )   update CDPRODUTOS set PESO_BRUTO = 99999999.9999 where PESO_BRUTO > 99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where PESO_LIQUIDO < -99999999.9999 )   update CDPRODUTOS set PESO_LIQUIDO = -99999999.9999 where PESO_LIQUIDO < -99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where PESO_LIQUIDO > 99999999.9999 )   update CDPRODUTOS set PESO_LIQUIDO = 99999999.9999 where PESO_LIQUIDO > 99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where QTDEMBALCPR < -99999999.9999 )   update CDPRODUTOS set QTDEMBALCPR = -99999999.9999 where QTDEMBALCPR < -99999999.9999; 
if exists (select top 1 1 from CDPRODUTOS where QTDEMBALCPR > 99999999.9999 )   update CDPRODUTOS set QTDEMBALCPR = 99999999.9999 where QTDEMBALCPR > 99999999.9999; 
if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi 
JOIN sys.tables syst ON (syst.object_id = dmi.object_id) 
where database_id = db_id() and syst.name = 'PARAM_PDV_GERAL') 
update PARAM_PDV_GERAL set PROD_SEM_PRECO = PROD_SEM_PRECO 
if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi 
JOIN sys.tables syst ON (syst.object_id = dmi.object_id) 
where database_id = db_id() and syst.name = 'CDECFS') 
update CDECFS set NUMECF = NUMECF 
if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi 
JOIN sys.tables syst ON (syst.object_id = dmi.object_id) 
where database_id = db_id() and syst.name = 'PARAM_PDV') 
update PARAM_PDV set PDV_LOJA = PDV_LOJA 
if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi 
JOIN sys.tables syst ON (syst.object_id = dmi.object_id) 
where database_id = db_id() and syst.name = 'PARAM_GERAL') 
update PARAM_GERAL set USA_PRECO_OFFLINE = USA_PRECO_OFFLINE 
if not exists (select last_user_update from sys.dm_db_index_usage_stats dmi 
JOIN sys.tables syst ON (syst.object_id = dmi.object_id)  
where database_id = db_id() and syst.name = 'PARAM_FINANCEIRO') 
update PARAM_FINANCEIRO set PERC_DESC = PERC_DESC 
UPDATE CDTRIBUTACAO SET ORIGEM = (CASE SIMPLESNACIONAL WHEN 'S' THEN (CASE WHEN LEN(SITTRIB)=4 
THEN SUBSTRING(SITTRIB,1,1) ELSE 0 END) ELSE SUBSTRING(SITTRIB,1,1) END), DTALTER = GETDATE(), 
HRALTER = GETDATE() WHERE ORIGEM IS NULL AND SITTRIB IS NOT NULL; 
";
                // The second script goes to the external database, not to the one the constraints
                // were dropped from.
                dbCmdSupervisor = new DatabaseCommand(dbConnSolus)
                {
                    CommandText = sscriptatualizacaobanco01
                };

                dbCmdSupervisor.ExecuteNonQuery();
                // Set only after both ExecuteNonQuery calls return, so a failure in either leaves
                // the result false.
                teveErro = true;
            }
            catch (Exception ex)
            {
                msgErroReqBd = ex;
            }
            // True means both scripts ran; false means msgErroReqBd holds the cause.
            return teveErro;
        }

        /// <summary>
        /// Returns false only when connecting, querying or restoring throws; a missing server name
        /// returns true without doing anything, as does any failure in loading the config, for
        /// example a null config, which the outer catch turns into true.
        /// </summary>
        public static bool VerificaSurpevisorPDV(out Exception msgErro, string pastaInstalacao)
        {
            msgErro = null;
            try
            {
                // Filled by RetornarArquivoDB with the config path, which is needed to write the
                // file back below.
                string path = "";
                DbConfigFile dbConfigFile = FNC.RetornarArquivoDB(out path);
                if (!dbConfigFile.DbServerName.IsNullOrEmpty())
                {
                    try
                    {
                        string password = bsSeguranca.Decriptar(dbConfigFile.DbPassword);
                        // An empty database name is passed so the sys.databases lookup does not
                        // depend on the configured database existing.
                        DatabaseConnection dbConn = new DatabaseConnection(dbConfigFile.DbProvider
                                                         , dbConfigFile.DbServerName
                                                         , ""
                                                         , dbConfigFile.DbUserName
                                                         , password);
                        string sqlScriptSupervisorBd = "select 1 as achou from sys.databases where name = 'supervisor_pdv'";
                        DataTable dtBaseAchada = dbConn.GetDataTable(sqlScriptSupervisorBd);
                        // The DbName test ignores case because of ToLower, so "DBSOLUS_CLOUD" also
                        // matches.
                        if (dtBaseAchada.Rows.Count < 1 || dbConfigFile.DbName.ToLower() == "dbsolus_cloud")
                        {
                            if (dbConfigFile.DbName.ToLower() == "dbsolus_cloud")
                            {
                                // The config is redirected to supervisor_pdv and saved back to the
                                // same file, so later reads of dbconfig.xml use the new name.
                                dbConfigFile.DbName = "supervisor_pdv";
                                XmlFileHelper.Serialize<Draberix.Solus.GB.DbConfigFile>(path, dbConfigFile);
                            }

                            // Plain concatenation, so pastaInstalacao must already end with a path
                            // separator.
                            string pathDB = pastaInstalacao + "supervisor_pdv.bak";
                            // The restore runs only when the database is really absent; a config
                            // that was merely renamed keeps the existing database.
                            if (dtBaseAchada.Rows.Count < 1) CriarBancoSqlServer(pathDB, dbConn);

                        }
                    }
                    catch (Exception)
                    {
                        // Connection, query, file-write and restore errors all end up here and are
                        // not passed on.
                        return false;
                    }

                }
                return true;
            }
            catch
            {
                // Any failure before the inner try, such as a missing config file, is reported as
                // success.
                return true;
            }
        }

        /// <summary>
        /// Builds a connection to the configured database with the decrypted password and hands off
        /// to the overload.
        /// </summary>
        public static bool TentarExecutarScript(DbConfigFile config, string caminhoArquivo, out Exception erro)
        {
            DatabaseConnection dbConn = new DatabaseConnection(
                        config.DbProvider
                        , config.DbServerName
                        , config.DbName
                        , config.DbUserName
                        , bsSeguranca.Decriptar(config.DbPassword));

            return TentarExecutarScript(dbConn, caminhoArquivo, out erro);
        }

        /// <summary>
        /// Returns true when the file loads and every pending step succeeds, or when there are no
        /// pending steps; otherwise false with erro set.
        /// </summary>
        public static bool TentarExecutarScript(DatabaseConnection dbConn, string caminhoArquivo, out Exception erro)
        {
            erro = null;
            bool executou = false;
            try
            {
                // A missing file and a file that does not deserialise produce the same error
                // message.
                if (System.IO.File.Exists(caminhoArquivo))
                {
                    ArqScript arq = XmlFileHelper.TryDeserialize<ArqScript>(caminhoArquivo);

                    if (arq != null)
                    {
                        // A failing version query is swallowed, leaving ds null and the version at
                        // 0, so every step in the file will be attempted.
                        System.Data.DataSet ds = null;
                        try
                        {
                            ds = dbConn.GetDataSet("select NUM_VERSAO_DB versao from param_db");
                        }
                        catch
                        {
                        }

                        // Stays 0 when param_db is empty; in that case a row with version 0 is
                        // inserted so the later update has a row to change.
                        int versaoDb = 0;
                        if (!ds.IsNull() && ds.Tables.Count > 0)
                        {
                            if (ds.Tables.Count > 0)
                            {
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    versaoDb = ds.GetRowCell<int>(0, "versao");
                                }
                                else
                                {
                                    dbConn.ExecuteNonQuery("insert into param_db (NUM_VERSAO_DB) values(0)");
                                }
                            }
                        }

                        // The starting value is never used when the list is empty, because nothing
                        // below reads it then.
                        int ultimoScript = 1;
                        int versaoDbAtualizada = versaoDb;
                        List<Script> scripts = arq.Scripts;
                        bool sucesso = true;
                        if (scripts != null && scripts.Count > 0)
                        {
                            // Only the last entry's Numero is checked here, e.g. a stored version
                            // of 6 with a last entry numbered 6 skips the loop entirely.
                            ultimoScript = scripts.LastOrDefault().Numero;
                            string msgErros = "Erros em script: ";
                            int erros = 0;
                            // Steps run in list order and each one's failure is recorded without
                            // stopping the loop, so later steps still run.
                            if (versaoDb < ultimoScript)
                            {
                                for (int i = 0; i < scripts.Count; i++)
                                {
                                    Script scriptObj = scripts[i];
                                    // Null entries and steps at or below the stored version are
                                    // skipped.
                                    if (scriptObj != null && scriptObj.Numero > versaoDb)
                                    {
                                        string script = scriptObj.SQL;
                                        if (!string.IsNullOrEmpty(script))
                                        {
                                            script = script.Trim();
                                            try
                                            {
                                                dbConn.ExecuteNonQuery(script);
                                                // Holds the Numero of the most recent step to
                                                // succeed, so with stored version 3, steps 4 to 6,
                                                // and step 5 failing, it ends at 6.
                                                versaoDbAtualizada = scriptObj.Numero;
                                            }
                                            catch (Exception ex)
                                            {
                                                // Failed numbers are collected as "Erros em script:
                                                // 5" or "Erros em script: 5, 7", with a comma before
                                                // every number after the first.
                                                erros++;
                                                if (erros > 1)
                                                {
                                                    msgErros += ", ";
                                                }

                                                msgErros += scriptObj.Numero.ToString();
                                                sucesso = false;
                                                erro = ex;
                                            }
                                        }
                                    }   
                                }
                            }
                            // The version is written even when some steps failed, but only if it
                            // is above the stored one; in the example above param_db becomes 6 and
                            // the call still returns false.
                            if (versaoDbAtualizada > versaoDb)
                            {
                                dbConn.ExecuteNonQuery("update param_db set NUM_VERSAO_DB=" + versaoDbAtualizada.ToString());
                            }

                            // Replaces the last caught exception with one that lists every failed
                            // step number.
                            if (!sucesso)
                            {
                                erro = new Exception(msgErros);
                            }
                        }
                        // Also true when the list is null or empty, because sucesso starts as
                        // true.
                        executou = sucesso;
                    }
                    else
                    {
                        // Same message as a missing file, so callers cannot tell the two cases
                        // apart.
                        erro = new Exception("Não foi possível carregar o arquivo de script \"script.xml\".");
                    }
                }
                else
                {
                    erro = new Exception("Não foi possível carregar o arquivo de script \"script.xml\".");
                }
            }
            catch (Exception ex)
            {
                erro = ex;
            }
            return executou;
        }


        /// <summary>
        /// Restores the backup at pathDb as supervisor_pdv, placing the files under Dados\Db on D:\
        /// when that drive exists, otherwise on C:\.
        /// </summary>
        public static void CriarBancoSqlServer(String pathDb, DatabaseConnection conn)
        {
            // Only the existence of the drive root is tested; the Dados\Db folder is created below
            // if needed.
            string pathBancoInstalacao = "D:\\";
            System.IO.DirectoryInfo dirD = new System.IO.DirectoryInfo(pathBancoInstalacao);
            if (!dirD.Exists)
            {
                pathBancoInstalacao = "C:\\";
            }

            // Restaura o banco como supervisor_pdv
            string sqlLoadLogicalNames = "RESTORE FILELISTONLY FROM DISK = '" + EscaparSql(pathDb) + "'";

            // Lists the logical files inside the backup; the code expects at least two rows,
            // otherwise indexing Rows[1] throws.
            DataTable dtLoadLogicalNames = conn.GetDataTable(sqlLoadLogicalNames);

            // The first row is used for the data file and the second for the log file.
            string logicalName1 = dtLoadLogicalNames.Rows[0]["LogicalName"].AsString();
            string logicalName2 = dtLoadLogicalNames.Rows[1]["LogicalName"].AsString();

            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(pathBancoInstalacao + @"Dados\Db");
            if (!dir.Exists)
            {
                System.IO.Directory.CreateDirectory(pathBancoInstalacao + @"Dados\Db");
            }

            // The files are named after the logical names here, then renamed inside the restore
            // statement.
            string mdfName = pathBancoInstalacao + @"Dados\Db\" + logicalName1 + ".mdf";
            string ldfName = pathBancoInstalacao + @"Dados\Db\" + logicalName2 + ".ldf";

            // Builds a dynamic statement run by sp_executesql. EscaparSql doubles quotes for the
            // outer literal and QUOTENAME with a single quote wraps each value for the inner one.
            // REPLACE swaps logicalName1 for supervisor_pdv in both paths, so with logical names
            // base and base_log the files become supervisor_pdv.mdf and supervisor_pdv_log.ldf.
            string sqlRestore = string.Concat(
                "DECLARE @SQL NVARCHAR(MAX); SET @SQL = 'USE MASTER; RESTORE DATABASE supervisor_pdv ",
                "FROM DISK = ' + QUOTENAME('", EscaparSql(pathDb), "','''') + ' ",
                "WITH MOVE ' + QUOTENAME('", EscaparSql(logicalName1), "','''') + ' TO ' + QUOTENAME(REPLACE('", EscaparSql(mdfName), "', '", EscaparSql(logicalName1), "', 'supervisor_pdv'),'''') + ', ",
                "MOVE ' + QUOTENAME('", EscaparSql(logicalName2), "','''') + ' TO ' + QUOTENAME(REPLACE('", EscaparSql(ldfName), "', '", EscaparSql(logicalName1), "', 'supervisor_pdv'),'''') + ';' ",
                "EXEC sp_executesql @SQL");

            // Runs on the connection passed in; errors are thrown to the caller, which in
            // VerificaSurpevisorPDV turns them into false.
            conn.ExecuteNonQuery(sqlRestore);
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a T-SQL string literal; null is returned
        /// as null.
        /// </summary>
        private static string EscaparSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Reads the connection config from a fixed path and sets current to that path even when
        /// loading fails.
        /// </summary>
        public static DbConfigFile RetornarArquivoDB(out string current)
        {
            current = "";
            try
            {
                // The path is fixed, so a different install folder is not picked up.
                current = "C:\\Program Files\\DRABERIX\\Concentrador\\dbconfig.xml";
                DbConfigFile cf = XmlFileHelper.Deserialize<DbConfigFile>(current);
                return cf;
            }
            catch
            {
                // Any read or deserialise failure gives null; callers that use the result without
                // checking will throw.
                return null;
            }
        }
    }
}
