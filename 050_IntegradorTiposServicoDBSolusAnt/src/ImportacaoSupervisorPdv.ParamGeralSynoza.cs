/*
 * Copies POS settings from the external database into the Solus database. General and PDV
 * parameters go to imp_param_pdv, and the server folder goes to param_synoza. Solus products whose
 * codes are no longer active in the source are deleted. Each public Importar method resets
 * _errorCount, runs a Preenche step that loads the shared _dtExterno (and, for the folder,
 * _dtSolus), then a Valida step that uses only the first loaded row to choose between insert and
 * update. Each Preenche step returns true or throws a wrapped exception, so a new load replaces
 * the previous table. Insert and update failures go to TratarRelatorioErros instead of being
 * thrown, and an Importar method returns false only when _errorCount is above zero at its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Framework.IO;
using System.Net.Sockets;
using OBJ = ClsSerializar;
using System.Data;
using Draberix.Framework.Data;
using System.Data.SqlClient;
using Draberix.Framework.Log;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Management;
using System.Net.NetworkInformation;
using System.Web;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv
    {
        /// <summary>
        /// Inserts a complete imp_param_pdv row for the company, mixing PDV-specific columns with
        /// the general ones. The row passed in must carry every column read below (tipo_mont,
        /// pede_vendedor, fp1 to fp4 and the rest), because the DataRow indexer throws on a missing
        /// column and the insert is then reported instead of run.
        /// </summary>
        private void InserirParamPdv(DataRow drExt)
        {
            try
            {
                // Both id_empresa and id_param_pdv are bound to @id_empresa, so the PDV id equals
                // the company id. num_digito_balanca is the literal 5, and both timestamps come
                // from sysdatetime() on the Solus server, not from the source row.
                string comandSql = "insert into imp_param_pdv (id_empresa, id_param_pdv, cod_tipo_montagem_produto, vlr_max_sangria,vlr_max_peso_balanca,solicita_vendedor, msg_promo_ecf, msg_cabecalho_nf,msg_rodape_nf, msg_promo_emissao_lista, usa_mesa, define_limite_mesa, usa_consumacao, inclui_couvert_consumacao, dir_arq_nfp_local,dir_arq_local,imprime_valores_fech_dia, imprime_fech_caixa_cego,usa_tipo_fech_caixa_cego,verifica_fech_impressora, tipo_fech_caixa_cego,hora_min_fech_caixa, permite_red_z_caixa_aberto,imprime_mesa_lugar, nr_vias_comprovante_venda, rgb_formulario,rgb_componente, msg_adicional_sat, dir_arq_cfe_local, solicita_impressao_extrato_cfe, tipo_impressao_extrato_cfe, tam_min_descricao_item, ass_ac_sat, tipo_contingencia_nfce, just_contingencia_nfce, cod_seg_contribuinte_nfce, tipo_nfce, info_adic_nfce, dir_arq_nfce_local, id_tef, datahora_insercao,datahora_alteracao, regra_iat, num_digito_vlr, num_digito_qtde, num_digito_balanca, dir_arq_nfp, dir_arq_impressao, cod_barra_compl_consumacao, cod_barra_compl_couvert, id_forma_pgto_1, id_forma_pgto_2, id_forma_pgto_3, id_forma_pgto_4, dir_arq_cfe, senha_numero_digitos_pdv, senha_numero_digitos_senha, verifica_limite_saldo_cliente) values (@id_empresa, @id_empresa, @id_tipo_montagem_produto, @vlr_max_sangria,@vlr_max_peso_balanca,@solicita_vendedor, @msg_promo_ecf, @msg_cabecalho_nf,@msg_rodape_nf, @msg_promo_emissao_lista, @usa_mesa, @define_limite_mesa, @usa_consumacao, @inclui_couvert_consumacao, @dir_arq_nfp_local,@dir_arq_local,@imprime_valores_fech_dia, @imprime_fech_caixa_cego,@usa_tipo_fech_caixa_cego,@verifica_fech_impressora, @tipo_fech_caixa_cego,@hora_min_fech_caixa, @permite_red_z_caixa_aberto,@imprime_mesa_lugar, @nr_vias_comprovante_venda, @rgb_formulario,@rgb_componente, @msg_adicional_sat, @dir_arq_cfe_local, @solicita_impressao_extrato_cfe, @tipo_impressao_extrato_cfe, @tam_min_descricao_item, @ass_ac_sat, @tipo_contingencia_nfce, @just_contingencia_nfce, @cod_seg_contribuinte_nfce, @tipo_nfce, @info_adic_nfce, @dir_arq_nfce_local,@id_tef, sysdatetime(),sysdatetime(), @regra_iat, @num_digito_vlr, @num_digito_qtde, 5, @dir_arq_nfp, @dir_arq_impressao, @cod_barra_compl_consumacao, @cod_barra_compl_couvert, @id_forma_pgto_1, @id_forma_pgto_2, @id_forma_pgto_3, @id_forma_pgto_4, @dir_arq_cfe, @senha_numero_digitos_pdv, @senha_numero_digitos_senha, @verifica_limite_saldo_cliente);";

                DatabaseCommand command = new DatabaseCommand(_dbConnSolus) { CommandText = comandSql };
                command.Parameters["@id_empresa"] = ID_Empresa;
                // The parameter name here is @id_tipo_montagem_produto while the column is
                // cod_tipo_montagem_produto; the key must match the placeholder in the SQL text,
                // not the column name.
                command.Parameters["@id_tipo_montagem_produto"] = drExt["tipo_mont"];
                command.Parameters["@vlr_max_sangria"] = drExt["vlr_max_sangria"];
                command.Parameters["@vlr_max_peso_balanca"] = drExt["vlr_max_peso_balanca"];
                command.Parameters["@solicita_vendedor"] = drExt["pede_vendedor"];
                command.Parameters["@msg_promo_ecf"] = drExt["MSG_PROMO_ECF"];
                command.Parameters["@msg_cabecalho_nf"] = drExt["CABECALHO_NAO_FISCAL"];
                command.Parameters["@msg_rodape_nf"] = drExt["RODAPE_NAO_FISCAL"];
                command.Parameters["@msg_promo_emissao_lista"] = drExt["MSG_PROMO_EMISSAOLISTA"];
                command.Parameters["@usa_mesa"] = drExt["usa_mesa"];
                command.Parameters["@define_limite_mesa"] = drExt["define_limite_mesa"];
                command.Parameters["@usa_consumacao"] = drExt["usa_consumacao"];
                command.Parameters["@inclui_couvert_consumacao"] = drExt["inclui_couvert_consumacao"];
                // dir_arq_nfp_local takes PATH_ARQ_SINTEGRA, while dir_arq_nfp further down takes
                // PATH_SINTEGRA; these are two different source columns.
                command.Parameters["@dir_arq_nfp_local"] = drExt["PATH_ARQ_SINTEGRA"];
                command.Parameters["@dir_arq_local"] = drExt["PDV_PASTAVENDA"];
                command.Parameters["@imprime_valores_fech_dia"] = drExt["imprime_valores_fech_dia"];
                command.Parameters["@imprime_fech_caixa_cego"] = drExt["imprime_fech_caixa_cego"];
                command.Parameters["@usa_tipo_fech_caixa_cego"] = drExt["usa_tipo_fech_caixa_cego"];
                command.Parameters["@verifica_fech_impressora"] = drExt["verifica_fech_impressora"];
                // The closing type defaults to "P". A null TIPO_FECHAMENTO or the value "N" keeps
                // "P", and any other value is copied as is, so "N" is never written to
                // tipo_fech_caixa_cego.
                var ftt = "P";
                if (drExt["TIPO_FECHAMENTO"] != DBNull.Value && drExt["TIPO_FECHAMENTO"].AsString() != "N") 
                {
                    ftt = drExt["TIPO_FECHAMENTO"].AsString();
                }
                command.Parameters["@tipo_fech_caixa_cego"] = ftt;
                command.Parameters["@hora_min_fech_caixa"] = drExt["hora_min_fech_caixa"];
                command.Parameters["@permite_red_z_caixa_aberto"] = drExt["permite_red_z_caixa_aberto"];
                command.Parameters["@imprime_mesa_lugar"] = drExt["imprime_mesa_lugar"];
                command.Parameters["@nr_vias_comprovante_venda"] = drExt["nr_vias_comprovante_venda"];
                command.Parameters["@rgb_formulario"] = drExt["CODCORFORM"];
                command.Parameters["@rgb_componente"] = drExt["CODCORCAMPODADOS"];
                command.Parameters["@msg_adicional_sat"] = drExt["msg_adicional_sat"];
                command.Parameters["@dir_arq_cfe_local"] = drExt["dir_arq_cfe_local"];
                command.Parameters["@solicita_impressao_extrato_cfe"] = drExt["solicita_impressao_extrato_cfe"];
                command.Parameters["@tipo_impressao_extrato_cfe"] = drExt["tipo_impressao_extrato_cfe"];
                // From here on several values pass through AsString before binding, while the
                // earlier ones are bound as the raw column objects, including DBNull.
                command.Parameters["@tam_min_descricao_item"] = drExt["tam_min_descricao_item"].AsString();
                command.Parameters["@ass_ac_sat"] = drExt["ass_ac_sat"].AsString();
                command.Parameters["@tipo_contingencia_nfce"] = drExt["tipo_contingencia_nfce"];
                command.Parameters["@just_contingencia_nfce"] = drExt["just_contingencia_nfce"];
                command.Parameters["@cod_seg_contribuinte_nfce"] = drExt["cod_seg_contribuinte_nfce"];
                command.Parameters["@tipo_nfce"] = drExt["tipo_imp_nfce"];
                command.Parameters["@info_adic_nfce"] = drExt["info_adic_nfce"];
                command.Parameters["@dir_arq_nfce_local"] = drExt["dir_arq_nfce_local"];
                command.Parameters["@id_tef"] = drExt["idtef"];
                command.Parameters["@regra_iat"] = drExt["regra_iat"].AsString();
                command.Parameters["@num_digito_vlr"] = drExt["DIGITS_VENDA"].AsString();
                command.Parameters["@num_digito_qtde"] = drExt["DIGITS_QTDE"].AsString();
                command.Parameters["@dir_arq_nfp"] = drExt["PATH_SINTEGRA"].AsString();
                command.Parameters["@dir_arq_impressao"] = drExt["PATH_IMP_REMOTA"].AsString();
                command.Parameters["@cod_barra_compl_consumacao"] = drExt["CODBARRA_COMPLEM_CONSUMO"].AsString();
                command.Parameters["@cod_barra_compl_couvert"] = drExt["CODBARRA_COMPLEM_COUVERT"].AsString();
                command.Parameters["@id_forma_pgto_1"] = drExt["fp1"].AsString();
                command.Parameters["@id_forma_pgto_2"] = drExt["fp2"].AsString();
                command.Parameters["@id_forma_pgto_3"] = drExt["fp3"].AsString();
                command.Parameters["@id_forma_pgto_4"] = drExt["fp4"].AsString();
                command.Parameters["@dir_arq_cfe"] = drExt["dir_arq_cfe"];
                command.Parameters["@senha_numero_digitos_pdv"] = drExt["senha_nrdigitospdv"];
                command.Parameters["@senha_numero_digitos_senha"] = drExt["senha_nrdigitossenha"];
                command.Parameters["@verifica_limite_saldo_cliente"] = drExt["verifica_limite_saldo_cliente"];

                var aa = command.ExecuteNonQuery() > 0;

            }
            catch (Exception ex)
            {
                // Any exception from reading the row, binding or executing is reported under
                // "Parâmetros PDV" and not rethrown, so the caller carries on.
                TratarRelatorioErros("Parâmetros", "", "Parâmetros PDV", ex, "");
            }
        }

        #region Parâmetros Gerais

        /// <summary>
        /// Entry point for general parameters. It clears _errorCount, loads the source row changed
        /// inside the date window and applies it. A query failure is not counted; it is thrown by
        /// PreencheDataTableParamGeral and leaves this method as an exception.
        /// </summary>
        public bool ImportarParamGeral(string etapa, DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            _errorCount = 0;
            // PreencheDataTableParamGeral either returns true or throws, so ValidaParamGeral runs
            // whenever the query succeeds, even when it returned no row.
            if (PreencheDataTableParamGeral(dtUltimoImportacao, dtUltimoEnvio))
            {
                ValidaParamGeral(etapa);
            }
            if (_errorCount > 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one query for the external connection that yields at most one row, and only when
        /// PARAM_GERAL or PARAM_VENDAS changed between dtUltimoImportacao and dtUltimoEnvio, both
        /// ends inclusive.
        /// </summary>
        private bool PreencheDataTableParamGeral(DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                // CPF_ERRADO 'S' becomes bit 1, and any other value, null included, falls to the
                // else branch and becomes 0. CHECA_LIMITE_CLI below follows the same rule.
                sql.Append("select top 1 cast(case CPF_ERRADO when 'S' then 1 else 0 end as bit) as val_cpf, ");
                // When the left join finds no imp_param_pdv row for the company, isnull turns the
                // missing id into -1, which ValidaParamGeral reads as "insert".
                sql.Append("isnull(pger.id_param_geral, -1) as id_param_geral,");
                // regra_iat comes from the first PARAM_VENDAS row: truncar_vlr_prod 'N' gives 'A',
                // and any other value, null included, gives 'T'.
                sql.Append("cast((select top 1 case truncar_vlr_prod when 'N' then 'A' else 'T' end from PARAM_VENDAS) as char(1)) as regra_iat,");
                sql.Append("DIGITS_VENDA, DIGITS_QTDE, ");
                sql.Append("ger.PATH_IMP_REMOTA, CODBARRA_COMPLEM_CONSUMO, CODBARRA_COMPLEM_COUVERT, ger.PATH_SINTEGRA , ");
                sql.Append("f1.id_forma_pgto as fp1, f2.id_forma_pgto as fp2, f3.id_forma_pgto as fp3, f4.id_forma_pgto as fp4, ");
                sql.Append("cast(case pg.CHECA_LIMITE_CLI when 'S' then 1 else 0 end as bit) as verifica_limite_saldo_cliente, ");
                sql.Append("ger.DIR_ARQ_CFE as dir_arq_cfe, pg.senha_nrdigitospdv, pg.senha_nrdigitossenha, ");
                // GetStrSqlTableUpdateDateTime supplies SQL text for the table's change time. It
                // is selected as DHALTER, which AtualizarParamGeral later stores in
                // datahora_alteracao.
                var sqlDhAlter = GetStrSqlTableUpdateDateTime("PARAM_GERAL", true);
                sql.Append(sqlDhAlter).Append(" as DHALTER, pger.datahora_alteracao as dhalteracao ");
                // The comma between PARAM_PDV_GERAL and PARAM_GERAL forms a cross join, and top 1
                // keeps the first combination.
                sql.Append("from PARAM_PDV_GERAL pg, PARAM_GERAL ger ");
                // BdSolusComplemento prefixes the Solus tables so this query, run on the external
                // connection, can join them. The four inner joins require COD_FORMA_DINHEIRO,
                // COD_FORMA_TICKET, COD_FORMA_CHEQUE and COD_FORMA_CARTAO each to exist in
                // imp_cad_forma_pgto; if any is missing, no row comes back and nothing is
                // imported.
                sql.Append("join ").Append(BdSolusComplemento).Append("imp_cad_forma_pgto f1 on f1.id_forma_pgto=ger.COD_FORMA_DINHEIRO ");
                sql.Append("join ").Append(BdSolusComplemento).Append("imp_cad_forma_pgto f2 on f2.id_forma_pgto=ger.COD_FORMA_TICKET ");
                sql.Append("join ").Append(BdSolusComplemento).Append("imp_cad_forma_pgto f3 on f3.id_forma_pgto=ger.COD_FORMA_CHEQUE ");
                sql.Append("join ").Append(BdSolusComplemento).Append("imp_cad_forma_pgto f4 on f4.id_forma_pgto=ger.COD_FORMA_CARTAO ");
                // ID_Empresa is concatenated into the join condition, so pger can only match this
                // company's row.
                sql.Append("left join ").Append(BdSolusComplemento).Append("imp_param_pdv pger on pger.id_empresa = ").Append(ID_Empresa);
                sql.Append(" where ");
                // The same expression text is requested again for the where clause, once per
                // table, so each table's change time is tested on its own.
                var sqlTableParamGeral = GetStrSqlTableUpdateDateTime("PARAM_GERAL", true);
                var sqlTableParamVendas = GetStrSqlTableUpdateDateTime("PARAM_VENDAS", true);
                sql.Append("(").Append(sqlTableParamGeral);
                sql.Append(" >= ");
                // In a .NET custom format, '/' and ':' are replaced by the current culture's date
                // and time separators. The literal is always day-first, but its separators depend
                // on the machine's culture, and the server must parse it as day-month-year.
                sql.Append("'").Append(dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss")).Append("' and ");
                sql.Append(sqlTableParamGeral);
                sql.Append(" <= ");
                sql.Append("'").Append(dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss")).Append("') ");
                // The or returns the row when either table changed within the window; both windows
                // use the same two bounds.
                sql.Append(" or ");
                sql.Append("(").Append(sqlTableParamVendas);
                sql.Append(" >= ");
                sql.Append("'").Append(dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss")).Append("' and ");
                sql.Append(sqlTableParamVendas);
                sql.Append(" <= ");
                sql.Append("'").Append(dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss")).Append("') ");
                // Clearing the field first means a failed load leaves _dtExterno null instead of
                // holding the table from an earlier step.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException. This failure does not touch
                // _errorCount; it propagates to the Importar caller.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Applies only the first row. id and total feed the progress message, so it always reports
        /// item 1 of the row count. An empty table does nothing, and a null table is only logged.
        /// </summary>
        private void ValidaParamGeral(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int id = 0;
                var total = _dtExterno.Rows.Count;
                if (_dtExterno.Rows.Count > 0)
                {
                    id += 1;
                    EditarMsgEtapa(etapa, id, total);
                    int id_param_geral = _dtExterno.Rows[0]["id_param_geral"].ToInt32();
                    DateTime dataAlteracaoExt = _dtExterno.Rows[0]["DHALTER"].ToDateTime();
                    DateTime dtexistSolus = _dtExterno.Rows[0]["dhalteracao"].ToDateTime();
                    // For example, with no imp_param_pdv row for the company, the left join yields
                    // null and isnull makes it -1, so InserirParamGeral runs. An existing row with
                    // id 7 sends the row to AtualizarParamGeral instead.
                    if (id_param_geral != -1)
                    {
                        AtualizarParamGeral(_dtExterno.Rows[0]);
                    }
                    else
                    {
                        InserirParamGeral(_dtExterno.Rows[0]);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar os parâmetros gerais do sistema.");
            }
        }

        /// <summary>
        /// Changes only the general-parameter columns of the company's imp_param_pdv row, so
        /// PDV-specific columns written by InserirParamPdv keep their values. datahora_alteracao
        /// takes the source change time instead of the Solus clock.
        /// </summary>
        private void AtualizarParamGeral(DataRow drExt)
        {
            try
            {
                // ID_Empresa is concatenated into the where clause. If no row matches, the update
                // changes nothing and raises no error.
                string comandSql = "update imp_param_pdv set regra_iat = @regra_iat, num_digito_vlr = @num_digito_vlr, num_digito_qtde = @num_digito_qtde, dir_arq_nfp = @dir_arq_nfp, dir_arq_balanca = @dir_arq_balanca, dir_arq_impressao = @dir_arq_impressao, cod_barra_compl_consumacao = @cod_barra_compl_consumacao, cod_barra_compl_couvert = @cod_barra_compl_couvert, id_forma_pgto_1 = @id_forma_pgto_1, id_forma_pgto_2 = @id_forma_pgto_2, id_forma_pgto_3 = @id_forma_pgto_3, id_forma_pgto_4 = @id_forma_pgto_4, dir_arq_cfe = @dir_arq_cfe, senha_numero_digitos_pdv = @senha_numero_digitos_pdv, senha_numero_digitos_senha = @senha_numero_digitos_senha, datahora_alteracao = @datahora_alteracao, verifica_limite_saldo_cliente = @verifica_limite_saldo_cliente  where id_empresa = " + ID_Empresa.ToString();

                DatabaseCommand command = new DatabaseCommand(_dbConnSolus) { CommandText = comandSql };
                command.Parameters["@regra_iat"] = drExt["regra_iat"];
                // The digit counts and payment ids are converted to int here, while
                // InserirParamGeral binds the same values as strings. A value that cannot convert
                // throws and is reported below.
                command.Parameters["@num_digito_vlr"] = drExt["DIGITS_VENDA"].ConvertTo<int>();
                command.Parameters["@num_digito_qtde"] = drExt["DIGITS_QTDE"].ConvertTo<int>();
                command.Parameters["@dir_arq_nfp"] = drExt["PATH_SINTEGRA"];
                command.Parameters["@dir_arq_balanca"] = drExt["PATH_ARQ_DADOS_BALANCA"];
                command.Parameters["@dir_arq_impressao"] = drExt["PATH_IMP_REMOTA"];
                command.Parameters["@cod_barra_compl_consumacao"] = drExt["CODBARRA_COMPLEM_CONSUMO"];
                command.Parameters["@cod_barra_compl_couvert"] = drExt["CODBARRA_COMPLEM_COUVERT"];
                command.Parameters["@id_forma_pgto_1"] = drExt["fp1"].ConvertTo<int>();
                command.Parameters["@id_forma_pgto_2"] = drExt["fp2"].ConvertTo<int>();
                command.Parameters["@id_forma_pgto_3"] = drExt["fp3"].ConvertTo<int>();
                command.Parameters["@id_forma_pgto_4"] = drExt["fp4"].ConvertTo<int>();
                // DHALTER is the source change time selected by PreencheDataTableParamGeral, so
                // the stored alteration time follows the source, not this run.
                command.Parameters["@datahora_alteracao"] = drExt["DHALTER"];
                command.Parameters["@dir_arq_cfe"] = drExt["dir_arq_cfe"];
                command.Parameters["@senha_numero_digitos_pdv"] = drExt["senha_nrdigitospdv"];
                command.Parameters["@senha_numero_digitos_senha"] = drExt["senha_nrdigitossenha"];
                command.Parameters["@verifica_limite_saldo_cliente"] = drExt["verifica_limite_saldo_cliente"];

                var aa = command.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // Reported under "Parâmetros Gerais" and not rethrown, so a failed update does not
                // stop the caller.
                TratarRelatorioErros("Parâmetros", "", "Parâmetros Gerais", ex, "");
            }
        }
        
        /// <summary>
        /// Creates the company's imp_param_pdv row holding only the general columns; the
        /// PDV-specific columns are not set by this insert. num_digito_balanca is the literal 5,
        /// and both timestamps come from sysdatetime().
        /// </summary>
        private void InserirParamGeral(DataRow drExt)
        {
            try
            {
            string comandSql = "insert into imp_param_pdv (id_empresa, id_param_geral, regra_iat, num_digito_vlr, num_digito_qtde, num_digito_balanca, dir_arq_nfp, dir_arq_balanca, dir_arq_impressao, cod_barra_compl_consumacao, cod_barra_compl_couvert, id_forma_pgto_1, id_forma_pgto_2, id_forma_pgto_3, id_forma_pgto_4, dir_arq_cfe, senha_numero_digitos_pdv, senha_numero_digitos_senha, datahora_insercao, datahora_alteracao, verifica_limite_saldo_cliente) values (@id_empresa, @id_param_geral, @regra_iat, @num_digito_vlr, @num_digito_qtde, 5, @dir_arq_nfp, @dir_arq_balanca, @dir_arq_impressao, @cod_barra_compl_consumacao, @cod_barra_compl_couvert, @id_forma_pgto_1, @id_forma_pgto_2, @id_forma_pgto_3, @id_forma_pgto_4, @dir_arq_cfe, @senha_numero_digitos_pdv, @senha_numero_digitos_senha, sysdatetime(), sysdatetime(), @verifica_limite_saldo_cliente) ";

            DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
            command.CommandText = comandSql;
            command.Parameters["@id_empresa"] = ID_Empresa;
                // The new id comes from GetNextID over param_geral.id_param_geral. Because the
                // call sits inside the try, a failure to get it is reported like a failed insert.
                command.Parameters["@id_param_geral"] = _dbConnSolus.GetNextID("param_geral", "id_param_geral");
                command.Parameters["@regra_iat"] = drExt["regra_iat"].AsString();
                command.Parameters["@num_digito_vlr"] = drExt["DIGITS_VENDA"].AsString();
                command.Parameters["@num_digito_qtde"] = drExt["DIGITS_QTDE"].AsString();
                command.Parameters["@dir_arq_nfp"] = drExt["PATH_SINTEGRA"].AsString();
                command.Parameters["@dir_arq_balanca"] = drExt["PATH_ARQ_DADOS_BALANCA"].AsString();
                command.Parameters["@dir_arq_impressao"] = drExt["PATH_IMP_REMOTA"].AsString();
                command.Parameters["@cod_barra_compl_consumacao"] = drExt["CODBARRA_COMPLEM_CONSUMO"].AsString();
                command.Parameters["@cod_barra_compl_couvert"] = drExt["CODBARRA_COMPLEM_COUVERT"].AsString();
                command.Parameters["@id_forma_pgto_1"] = drExt["fp1"].AsString();
                command.Parameters["@id_forma_pgto_2"] = drExt["fp2"].AsString();
                command.Parameters["@id_forma_pgto_3"] = drExt["fp3"].AsString();
                command.Parameters["@id_forma_pgto_4"] = drExt["fp4"].AsString();
                command.Parameters["@dir_arq_cfe"] = drExt["dir_arq_cfe"];
                command.Parameters["@senha_numero_digitos_pdv"] = drExt["senha_nrdigitospdv"];
                command.Parameters["@senha_numero_digitos_senha"] = drExt["senha_nrdigitossenha"];
                command.Parameters["@verifica_limite_saldo_cliente"] = drExt["verifica_limite_saldo_cliente"];

                command.ExecuteNonQuery();
            }
            catch (Exception ex) {
                // Insert failures are reported under the same "Parâmetros Gerais" label as update
                // failures, so the report does not show which of the two ran.
                TratarRelatorioErros("Parâmetros", "", "Parâmetros Gerais", ex, "");
            }
        }

        #endregion

        #region Parâmetros Synoza

        /// <summary>
        /// Entry point for the server-folder setting. The &amp;&amp; runs the external load first,
        /// then the Solus load. Since both return true or throw, ValidaParamSynoza runs only when
        /// both queries succeeded.
        /// </summary>
        public bool ImportarParamSynoza(string etapa)
        {
            _errorCount = 0;
            if (PreencheDataTableParamSynoza() && PreencheDataTableParamSynozaSolus())
            {
                ValidaParamSynoza(etapa);
            }
            if (_errorCount > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the first CFG_SYNOZA row. pasta_server is renamed dir_arq_servidor so
        /// ValidaParamSynoza and AtualizarParamSynoza can use the same column name on both sides.
        /// </summary>
        private bool PreencheDataTableParamSynoza()
        {
            try
            {
                var sql = "select top 1 pasta_server as dir_arq_servidor " +
                                "from CFG_SYNOZA synoza ";
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Fills _dtSolus, a field separate from _dtExterno, so this load does not replace the
        /// external table just read.
        /// </summary>
        private bool PreencheDataTableParamSynozaSolus()
        {
            try
            {
                // The current param_synoza row is read only to compare its dir_arq_servidor with the
                // source folder.
                var sql = "select top 1 * from param_synoza";
                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// An existing param_synoza row is updated only when the server folder differs. string.Equals
        /// is ordinal and case-sensitive, so a change of letter case alone counts as a difference.
        /// </summary>
        private void ValidaParamSynoza(string etapa)
        {
            // Both tables must be loaded, otherwise only a log line is written. An empty external
            // table writes nothing.
            if (!_dtExterno.IsNull() && !_dtSolus.IsNull())
            {
                int id = 0;
                var total = _dtExterno.Rows.Count;
                if (_dtExterno.Rows.Count > 0)
                {
                    id += 1;
                    EditarMsgEtapa(etapa, id, total);
                    string dir_arq_servidor = _dtExterno.Rows[0]["dir_arq_servidor"].AsString();
                    if (_dtSolus.Rows.Count >0)
                    {
                        var pathServidor = _dtSolus.Rows[0]["dir_arq_servidor"].AsString();
                        if (!dir_arq_servidor.Equals(pathServidor))
                        {
                            AtualizarParamSynoza(_dtExterno.Rows[0]);
                        }
                    }
                    else {
                        // With no param_synoza row yet, a new one is inserted with fixed settings
                        // plus the source folder. This insert is outside any try, so a failure
                        // here propagates out of ImportarParamSynoza instead of going through
                        // TratarRelatorioErros.
                        var commandSqlSynoza = "insert into param_synoza " +
                                                  "(id_empresa, tempo_espera_processo, tempo_maximo_processo, refazer_carga_dados, " +
                                                  " envia_carga_parametro, envia_carga_produto, envia_carga_dado, ativo, url_srv_synoza, " +
                                                  " datahora_insercao, datahora_alteracao, processo_automatico, dir_arq_servidor) " +
                                              "values " +
                                                  "(@id_empresa, @tempo_espera_processo, @tempo_maximo_processo, @refazer_carga_dados, " +
                                                  " @envia_carga_parametro, @envia_carga_produto, @envia_carga_dado, @ativo, @url_srv_synoza, " +
                                                  " @datahora_insercao, @datahora_alteracao, @processo_automatico, @dir_arq_servidor) ";
                        DatabaseCommand commandSolus = new DatabaseCommand(_dbConnSolus) { CommandText = commandSqlSynoza };
                        // The server time is read once, so the insertion and alteration timestamps
                        // of the new row are identical.
                        DateTime datehoraServ = _dbConnSolus.GetDateTimeServer();
                        commandSolus.Parameters["@id_empresa"] = ID_Empresa;
                        // The new row starts active with the three envia_carga flags on, automatic
                        // processing and refazer_carga_dados off, and the two wait times bound as
                        // the strings "30" and "3600".
                        commandSolus.Parameters["@tempo_espera_processo"] = "30";
                        commandSolus.Parameters["@tempo_maximo_processo"] = "3600";
                        commandSolus.Parameters["@ativo"] = 1;
                        commandSolus.Parameters["@datahora_alteracao"] = datehoraServ;
                        commandSolus.Parameters["@datahora_insercao"] = datehoraServ;
                        commandSolus.Parameters["@url_srv_synoza"] = "net.tcp://localhost:8986";
                        commandSolus.Parameters["@processo_automatico"] = 0;
                        commandSolus.Parameters["@refazer_carga_dados"] = 0;
                        commandSolus.Parameters["@envia_carga_parametro"] = 1;
                        commandSolus.Parameters["@envia_carga_produto"] = 1;
                        commandSolus.Parameters["@envia_carga_dado"] = 1;
                        commandSolus.Parameters["@dir_arq_servidor"] = dir_arq_servidor;

                        commandSolus.ExecuteNonQuery();
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar os parâmetros do SYNOZA.");
            }
        }

        /// <summary>
        /// Writes only the folder and a Solus-side timestamp to the row whose id_empresa is
        /// ID_Empresa. Errors are reported under "Parâmetros SYNOZA" and not rethrown.
        /// </summary>
        private void AtualizarParamSynoza(DataRow drExt)
        {
            try
            {
                var commandSqlSynoza = "update param_synoza set dir_arq_servidor = @dir_arq_servidor , datahora_alteracao = sysdatetime() where id_empresa = @id_empresa ";
                DatabaseCommand commandSolus = new DatabaseCommand(_dbConnSolus) { CommandText = commandSqlSynoza };
                commandSolus.Parameters["@id_empresa"] = ID_Empresa;
                commandSolus.Parameters["@dir_arq_servidor"] = drExt["dir_arq_servidor"].AsString();

                var aa = commandSolus.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Parâmetros", "", "Parâmetros SYNOZA", ex, "");
            }
        }

        #endregion

        #region Produtos

        /// <summary>
        /// Deletes from the Solus product tables every product id that no longer appears among the
        /// source's active products. Failures are only logged.
        /// </summary>
        private void TratamentoImportarProduto()
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                // Only rows with inativo = 'n' count as present, so a product with any other value
                // in the source is treated as gone and deleted on the Solus side.
                sql.Append("select CODPROD from CDPRODUTOS where inativo = 'n'");
                DataTable _dtInterno = _dbConnSolus.GetDataTable("select id_produto from imp_cad_produto");
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());

                // Field<int> throws when a value is null or not an int. That exception is caught
                // below, so no delete runs at all.
                List<int> interno = _dtInterno.AsEnumerable().Select(c => c.Field<int>("id_produto")).ToList();
                List<int> externo = _dtExterno.AsEnumerable().Select(c => c.Field<int>("CODPROD")).ToList();

                // Except yields the distinct ids present in Solus but missing from the source. For
                // example, interno {10, 11, 12} and externo {11, 12, 13} give {10}; 13 is not
                // added here.
                List<int> listCodProd = interno.Except(externo).ToList();
                if (listCodProd.Count() > 0)
                {
                    // The tributacao, embalagem and codbarra rows for each product are deleted
                    // before the imp_cad_produto row itself.
                    sql = new StringBuilder();
                    sql.Append("delete from imp_cad_produto_tributacao where id_produto in(");
                    // Each SQL prefix stops at the open "in(" and is passed with listCodProd to
                    // ExecutaComandoSqlGrande, which builds and runs the statement for those ids.
                    ExecutaComandoSqlGrande(listCodProd, sql.ToString());
                    sql = new StringBuilder();
                    sql.Append("delete from imp_cad_produto_embalagem where id_produto in(");
                    ExecutaComandoSqlGrande(listCodProd, sql.ToString());
                    sql = new StringBuilder();
                    sql.Append("delete from imp_cad_produto_codbarra where id_produto in(");
                    ExecutaComandoSqlGrande(listCodProd, sql.ToString());
                    sql = new StringBuilder();
                    sql.Append("delete from imp_cad_produto where id_produto in(");
                    ExecutaComandoSqlGrande(listCodProd, sql.ToString());
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to the log message. _errorCount is not raised
                // here, so ImportarProduto can still return true after a failed pruning.
                GravaLog("Erro na consulta no banco de dados."+ex);
            }
        }

        /// <summary>
        /// Entry point for products. _errorCount is cleared, pruning runs first and independently,
        /// and only then are the changed products in the date window loaded and validated. A
        /// pruning failure does not stop the load.
        /// </summary>
        public bool ImportarProduto(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            _errorCount = 0;
            TratamentoImportarProduto();

            // The pruning step above has already reloaded _dtExterno, so the product load must
            // replace it before ValidaProduto reads it.
            if (PreencheDataTableProduto(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                ValidaProduto(etapa);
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
