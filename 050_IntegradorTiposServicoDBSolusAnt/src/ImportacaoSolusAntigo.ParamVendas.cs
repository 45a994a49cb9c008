/*
 * Imports point-of-sale and sales configuration from the external database (`_dbConnExterno`) into
 * the Solus database (`_dbConnSolus`). For sales and PDV parameters, an `Importar*` method first
 * sets `_errorCount` to zero. It then calls a `PreencheDataTable*` method that loads `_dtExterno`,
 * and a `Valida*` method that picks an update or an insert for the loaded data. The fill methods
 * either return true or throw, so a query failure escapes the `Importar*` call as an exception.
 * Write failures go to `TratarRelatorioErros` and are not rethrown. The `Importar*` result is
 * false only when `_errorCount` is above zero after validation. `AtualizarPdv` works on its own:
 * it takes one source row and writes it over the matching `cad_pdv` row.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using Draberix.Framework.Data;
using System.Xml.Serialization;
using Draberix.Solus.GB;
using Draberix.Framework.Core;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Management;
using System.Data.SqlClient;
using System.ServiceModel;


namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        #region [ Metodos ]

        

        #region PDV
        /// <summary>
        /// Atualiza os dados de pdv na tabela CAD_PDV.
        /// </summary>
        /// <param name="drExt">contém os valores de origem para a inserção.</param>
        private void AtualizarPdv(DataRow drExt)
        {
            // Any exception from building or running the update is caught below and reported with
            // the PDV code, so one failing PDV does not stop a caller that processes many rows.
            try
            {
                // A single UPDATE rewrites every mapped column of the `cad_pdv` row whose
                // `cod_pdv` equals the source `pdv` value. If no row has that code, the statement
                // affects zero rows and no exception is raised, so nothing is inserted here.
                string cmd = "update cad_pdv set " +
                         "id_empresa = @id_empresa," +
                         "id_teclado = @id_teclado," +
                         "id_ecf = @id_ecf," +
                         "datahora_alteracao = @datahora_alteracao," +
                         "tempo_espera = @tempo_espera," +
                         "letreiro_espera = @letreiro_espera," +
                         "dir_img = @dir_img," +
                         "usa_gaveta = @usa_gaveta," +
                         "usa_leitor = @usa_leitor," +
                         "usa_tef = @usa_tef," +
                         "usa_ecf = @usa_ecf," +
                         "usa_balanca = @usa_balanca," +
                         "usa_dual = @usa_dual," +
                         "usa_impressao_remota_venda = @usa_impressao_remota_venda," +
                         "usa_tela_pesagem = @usa_tela_pesagem," +
                         "usa_preco_tela_pesagem = @usa_preco_tela_pesagem," +
                         "inativo = @inativo, " +
                         "comando_inicia_dual = @comando_inicia_dual , " +
                        "mesa_imprime_lista_local = @mesa_imprime_lista_local ," +
                        "usa_mapa_mesa = @usa_mapa_mesa," +
                        "usa_indicador_mapa_mesa = @usa_indicador_mapa_mesa," +
                        "obriga_num_pessoa_mesa = @obriga_num_pessoa_mesa," +
                        "obriga_motivo_canc_item_mesa = @obriga_motivo_canc_item_mesa," +
                        "fecha_pdv_mesa_aberta = @fecha_pdv_mesa_aberta," +
                        "usa_mesa = @usa_mesa," +
                        "gera_mesa = @gera_mesa," +
                        "fecha_mesa = @fecha_mesa," +
                        "transfere_mesa = @transfere_mesa," +
                        "consulta_mesa = @consulta_mesa," +
                        "cancela_mesa = @cancela_mesa," +
                        "emite_lista_mesa = @emite_lista_mesa," +
                        "gera_mesa_aux = @gera_mesa_aux," +
                        "consulta_mesa_aux = @consulta_mesa_aux," +
                        "emite_lista_mesa_aux = @emite_lista_mesa_aux," +
                        "bloqueia_mesa_fechar = @bloqueia_mesa_fechar," +
                        "bloqueia_mesa = @bloqueia_mesa," +
                        "mesa_imprime_remoto = @mesa_imprime_remoto," +
                        "mesa_obriga_senha_vendedor = @mesa_obriga_senha_vendedor," +
                        " altera_status_mesa = @altera_status_mesa," +
                        " altera_status_mesa_aux = @altera_status_mesa_aux," +
                         "it_ecf = @it_ecf," +
                         "it_dual = @it_dual," +
                         "it_leitor = @it_leitor," +
                         "it_balanca = @it_balanca," +
                         "it_teclado = @it_teclado," +
                         "porta_ecf = @porta_ecf," +
                         "porta_leitor = @porta_leitor," +
                         "porta_balanca = @porta_balanca," +
                         "porta_pinpad = @porta_pinpad," +
                         "porta_dual = @porta_dual," +
                         "velocidade_dual = @velocidade_dual," +
                         "velocidade_ecf = @velocidade_ecf," +
                         "tipo_etiqueta_dual = @tipo_etiqueta_dual," +
                         "imprime_comprovante_dual = @imprime_comprovante_dual," +
                         "usa_recarga_tef = @usa_recarga_tef," +
                         "usa_elsavo = @usa_elsavo," +
                         "gera_arq_nfp_auto = @gera_arq_nfp_auto," +
                         "usa_tef_rede_cielo_premia = @usa_tef_rede_cielo_premia," +
                         "usa_taxa_embarque_tef = @usa_taxa_embarque_tef," +
                         "usa_taxa_servico_tef = @usa_taxa_servico_tef," +
                         "usa_saque_tef = @usa_saque_tef," +
                         "usa_ecopag = @usa_ecopag," +
                         "tipo_gaveta = @tipo_gaveta," +
                         "vlr_max_item = @vlr_max_item," +
                         "emite_resumo_venda_itens = @emite_resumo_venda_itens," +
                         "imprime_contra_vale_dual = @imprime_contra_vale_dual," +
                         "ordem_resumo_venda_itens = @ordem_resumo_venda_itens," +
                         "descricao = @descricao," +
                         "taxa_atu_display = @taxa_atu_display," +
                         "usa_sat = @usa_sat," +
                         "usa_nfce = @usa_nfce ," +
                         "id_sat = @id_sat, " +
                         "num_linha_esp_dual = @num_linha_esp_dual, " +
                         "ambiente_nfce = @ambiente_nfce " +

                    " where cod_pdv = @cod_pdv";


                // The command is bound to the Solus connection, so this method writes to the
                // destination database. Parameters are then filled by name through the indexer,
                // which makes the order of the assignments below irrelevant.
                DatabaseCommand dbCmd =
                        new DatabaseCommand(_dbConnSolus)
                            {
                                CommandText = cmd
                            };
                // `id_empresa` comes from this instance and not from the source row, so every
                // updated PDV is assigned to the company being imported.
                dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                // `cod_pdv` feeds only the WHERE clause and is the key that selects the row; its
                // value is the source `pdv` column.
                dbCmd.Parameters["@cod_pdv"] = drExt["pdv"];
                dbCmd.Parameters["@id_teclado"] = drExt["id_teclado"];
                dbCmd.Parameters["@id_ecf"] = drExt["id_ecf"];
                // Upper-case source names mark columns whose legacy name differs from the
                // destination column, such as `DIRETORIO_IMAGEM` feeding `dir_img`.
                dbCmd.Parameters["@tempo_espera"] = drExt["TEMPO_ESPERA"];
                dbCmd.Parameters["@letreiro_espera"] = drExt["LETREIRO_ESPERA"];
                dbCmd.Parameters["@dir_img"] = drExt["DIRETORIO_IMAGEM"];
                dbCmd.Parameters["@usa_gaveta"] = drExt["usa_gaveta"];
                dbCmd.Parameters["@usa_leitor"] = drExt["usa_leitor"];
                dbCmd.Parameters["@usa_tef"] = drExt["usa_tef"];
                dbCmd.Parameters["@usa_ecf"] = drExt["usa_ecf"];
                dbCmd.Parameters["@usa_balanca"] = drExt["usa_balanca"];
                dbCmd.Parameters["@usa_dual"] = drExt["usa_dual"];
                dbCmd.Parameters["@usa_impressao_remota_venda"] = drExt["usa_impressao_remota_venda"];
                dbCmd.Parameters["@usa_tela_pesagem"] = drExt["usa_tela_pesagem"];
                dbCmd.Parameters["@usa_preco_tela_pesagem"] = drExt["usa_preco_tela_pesagem"];
                dbCmd.Parameters["@inativo"] = drExt["inativo"];
                // The `mesa` block below copies table-service flags one to one; each source column
                // has the same name as its parameter.
                dbCmd.Parameters["@comando_inicia_dual"] = drExt["comando_inicia_dual"];

                                        dbCmd.Parameters["@mesa_imprime_lista_local"] = drExt["mesa_imprime_lista_local"];
                                        dbCmd.Parameters["@usa_mapa_mesa"] = drExt["usa_mapa_mesa"];
                                        dbCmd.Parameters["@usa_indicador_mapa_mesa"] = drExt["usa_indicador_mapa_mesa"];
                                        dbCmd.Parameters["@obriga_num_pessoa_mesa"] = drExt["obriga_num_pessoa_mesa"];
                                        dbCmd.Parameters["@obriga_motivo_canc_item_mesa"] = drExt["obriga_motivo_canc_item_mesa"];
                                        dbCmd.Parameters["@fecha_pdv_mesa_aberta"] = drExt["fecha_pdv_mesa_aberta"];
                                        dbCmd.Parameters["@usa_mesa"] = drExt["usa_mesa"];
                                        dbCmd.Parameters["@gera_mesa"] = drExt["gera_mesa"];
                                        dbCmd.Parameters["@fecha_mesa"] = drExt["fecha_mesa"];
                                        dbCmd.Parameters["@transfere_mesa"] = drExt["transfere_mesa"];
                                        dbCmd.Parameters["@consulta_mesa"] = drExt["consulta_mesa"];
                                        dbCmd.Parameters["@cancela_mesa"] = drExt["cancela_mesa"];
                                        dbCmd.Parameters["@emite_lista_mesa"] = drExt["emite_lista_mesa"];
                                        dbCmd.Parameters["@gera_mesa_aux"] = drExt["gera_mesa_aux"];
                                        dbCmd.Parameters["@consulta_mesa_aux"] = drExt["consulta_mesa_aux"];
                                        dbCmd.Parameters["@emite_lista_mesa_aux"] = drExt["emite_lista_mesa_aux"];
                                        dbCmd.Parameters["@bloqueia_mesa_fechar"] = drExt["bloqueia_mesa_fechar"];
                                        dbCmd.Parameters["@bloqueia_mesa"] = drExt["bloqueia_mesa"];
                                        dbCmd.Parameters["@mesa_imprime_remoto"] = drExt["mesa_imprime_remoto"];
                                        dbCmd.Parameters["@mesa_obriga_senha_vendedor"] = drExt["mesa_obriga_senha_vendedor"];

                // The `it_*` values are copied unchanged; their meaning is defined by the source
                // columns of the same name.
                dbCmd.Parameters["@it_ecf"] = drExt["it_ecf"];
                dbCmd.Parameters["@it_dual"] = drExt["it_dual"];
                dbCmd.Parameters["@it_teclado"] = drExt["it_teclado"];
                dbCmd.Parameters["@it_leitor"] = drExt["it_leitor"];
                dbCmd.Parameters["@it_balanca"] = drExt["it_balanca"];
                // Port and speed settings are renamed on the way in: `PORTA_IMPRESSAO` becomes
                // `porta_ecf`, `PORTA_IMPRESSAO_NF` becomes `porta_dual`, and the
                // `IMPDUAL_`/`IMPECF_` columns feed the dual and ECF speed and label type.
                dbCmd.Parameters["@porta_ecf"] = drExt["PORTA_IMPRESSAO"];
                dbCmd.Parameters["@porta_leitor"] = drExt["PORTA_LEITOR"];
                dbCmd.Parameters["@porta_pinpad"] = drExt["porta_pinpad"];
                dbCmd.Parameters["@porta_balanca"] = drExt["PORTA_BALANCA"];
                dbCmd.Parameters["@porta_dual"] = drExt["PORTA_IMPRESSAO_NF"];
                dbCmd.Parameters["@velocidade_dual"] = drExt["IMPDUAL_VELOCIDADE"];
                dbCmd.Parameters["@velocidade_ecf"] = drExt["IMPECF_VELOCIDADE"];
                dbCmd.Parameters["@tipo_etiqueta_dual"] = drExt["IMPDUAL_TIPO"];
                dbCmd.Parameters["@imprime_comprovante_dual"] = drExt["imprime_comprovante_dual"];
                dbCmd.Parameters["@usa_recarga_tef"] = drExt["usa_recarga_tef"];
                dbCmd.Parameters["@usa_elsavo"] = drExt["usa_elsavo"];
                dbCmd.Parameters["@gera_arq_nfp_auto"] = drExt["gera_arq_nfp_auto"];
                dbCmd.Parameters["@usa_tef_rede_cielo_premia"] = drExt["usa_tef_rede_cielo_premia"];
                dbCmd.Parameters["@usa_taxa_embarque_tef"] = drExt["usa_taxa_embarque_tef"];
                dbCmd.Parameters["@usa_taxa_servico_tef"] = drExt["usa_taxa_servico_tef"];
                dbCmd.Parameters["@usa_saque_tef"] = drExt["usa_saque_tef"];
                dbCmd.Parameters["@usa_ecopag"] = drExt["usa_ecopag"];
                
                // The drawer type is reduced to a 0/1 flag: any source value above zero gives 1,
                // and zero or a negative value gives 0. For example, a source value of 2 is stored
                // as 1.
                if (drExt["TIPO_GAVETA"].ToString().ToInt32() > 0)
                    dbCmd.Parameters["@tipo_gaveta"] = 1;
                else
                    dbCmd.Parameters["@tipo_gaveta"] = 0;
                    


                // The maximum item value, summary order, description and display rate also come
                // from differently named source columns.
                dbCmd.Parameters["@vlr_max_item"] = drExt["VLR_MAX_ITEM_VENDA"];
                dbCmd.Parameters["@imprime_contra_vale_dual"] = drExt["imprime_contra_vale_dual"];
                dbCmd.Parameters["@ordem_resumo_venda_itens"] = drExt["IMPFISCAL_ORDEMRESUMOVENDA"];
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"];
                dbCmd.Parameters["@taxa_atu_display"] = drExt["TX_UPD_DISPLAY"];
                dbCmd.Parameters["@emite_resumo_venda_itens"] = drExt["emite_resumo_venda_itens"];
                // The change timestamp is copied from the source `DHALTER`, so the destination
                // keeps the time the legacy system recorded and not the time of this import.
                dbCmd.Parameters["@datahora_alteracao"] = drExt["DHALTER"];
                dbCmd.Parameters["@usa_sat"] = drExt["usa_sat"];
                dbCmd.Parameters["@id_sat"] = drExt["id_sat"];
                dbCmd.Parameters["@usa_nfce"] = drExt["usa_nfce"];
                dbCmd.Parameters["@ambiente_nfce"] = drExt["ambiente_nfce"];
                dbCmd.Parameters["@num_linha_esp_dual"] = drExt["num_linha_esp_dual"];
                // These two status parameters are assigned last but appear earlier in the SQL;
                // binding by name makes that harmless.
                dbCmd.Parameters["@altera_status_mesa"] = drExt["altera_status_mesa"];
                dbCmd.Parameters["@altera_status_mesa_aux"] = drExt["altera_status_mesa_aux"];

                bool resultado = dbCmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // Errors are reported under the "PDV" group, with the PDV code as both the
                // identifier and part of the description, and are not rethrown.
                TratarRelatorioErros("PDV", drExt["pdv"].AsString(), "PDV " + drExt["pdv"].AsString(), ex, drExt["pdv"].AsString());
            }
        }

        #endregion

        #region PARAM VENDAS

        /// <summary>
        /// Reloads `_dtSolus` with the sales-parameter columns read through the Solus connection.
        /// It returns true on success and throws after recording the error on failure.
        /// </summary>
        private bool PreencheDataTableParamVendasSolus()
        {
            try
            {
                string cmd;
                cmd = "select checa_limite_cli , perm_cadcli, ped_lanc_fin, ped_install_balanca,"+
                        "ped_porta_balanca, ped_tipo_balanca, ped_tipo_mont_item, ped_itnf, ped_itporta, "+ 
                       "tipo_comissao, "+
                       "ped_bloqitem_semestoq, checar_estoque, "+
                       "ped_path_imprime_remota, dual_qtde_linha, report_ped_corp, report_ped_delivery,"+ 
                       "mostrar_custo_margem, usatabprecos, fat_nritenspagina, nffat_mostra_custo, "+
                       "truncar_vlr_prod, idcdtipoestoque, nffat_nf_local, nffat_lanc_fin, "+
                       "qtde_pda, dual_qtde_avanco, gera_nf_auto, cred_preco_vigente," +
                       "cred_dias_validade " +
                       "from param_vendas";

                // `_dtSolus` is cleared first, so if the query throws the field is left null and
                // does not hold rows from an earlier load.
                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(cmd);
                return true;
            }
            catch (Exception ex)
            {
                // The failure is counted and logged under "Parâmetros"/"Vendas" before the
                // exception is passed on, so both the counter and the caller see it.
                _errorCount++;
                TratarErro("Parâmetros", "", "Vendas", "Erro na consulta no banco de dados.", "");
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when the Solus `param_venda` table has at least one row.
        /// `ValidaParamVendas` uses this answer to choose between update and insert.
        /// </summary>
        public bool VerificaParamVendas()
        {
            DataTable _dtSolus1 = new DataTable();

                bool flag = false;

                // All rows are read only so they can be counted; the query result does nothing
                // else.
                string strSql = "select * from param_venda";
                _dtSolus1 = _dbConnSolus.GetDataTable(strSql);
                

                if (_dtSolus1.Rows.Count > 0)
                {
                    flag = true;

                }
                return flag;
        }

        /// <summary>
        /// Runs the sales-parameter import: it zeroes the error counter, loads the source row into
        /// `_dtExterno`, then writes it to Solus. It returns false when any error was counted on
        /// the way.
        /// </summary>
        public bool ImportarParamVendas(string etapa, DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            _errorCount = 0;

            // `PreencheDataTableParamVendas` either returns true or throws, so validation always
            // runs when the method gets past this call.
            if (PreencheDataTableParamVendas(dtUltimoImportacao, dtUltimoEnvio))
            {
                ValidaParamVendas(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Builds a query over the external `param_vendas` table that converts its 'S'/'N' text
        /// flags into bit columns. The aliases are the names that `AtualizarParamVendas` and
        /// `InserirParamVendas` read from the row.
        /// </summary>
        private bool PreencheDataTableParamVendas(DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {

            try
            {
                StringBuilder cmd = new StringBuilder();
                cmd.Append("select ");

                // Each CASE maps exactly 'S' to 1 and every other value, including NULL and
                // lower-case 's', to 0. The CAST to bit makes the column arrive as a boolean in
                // the DataTable.
                cmd.Append("cast(case PED_PEDSENHAVENDEDOR when 'S' then 1 else 0 end as bit) as obriga_senha_vendedor, ");
                cmd.Append("cast(case CHECA_LIMITE_CLI when 'S' then 1 else 0 end as bit) as verifica_limite_cliente, ");
                cmd.Append("HRMOVTO,");
                cmd.Append("cast(case CHECAR_ESTOQUE_PED_VENDA when 'S' then 1 else 0 end as bit) as atualiza_estoque_ped_corp, ");
                cmd.Append("cast(case CHECAR_ESTOQUE when 'S' then 1 else 0 end as bit) as verifica_estoque_prod_menor_igual_zero_ped_corp, ");
                cmd.Append("cast(case PED_BLOQITEM_SEMESTOQ when 'S' then 1 else 0 end as bit) as bloqueia_prod_estoque_menor_igual_zero_ped_corp, ");
                cmd.Append("cast(case USATABPRECOS when 'S' then 1 else 0 end as bit) as usa_tabela_preco, ");
                cmd.Append("cast(case USA_IDENTIFICADOR_CHAMADA when 'S' then 1 else 0 end as bit) as usa_bina_ped_delivery, ");
                cmd.Append("cast(case PED_INSTALL_BALANCA when 'S' then 1 else 0 end as bit) as usa_balanca_ped_corp, ");
                // The assembly type and commission type pass through unconverted. The NF-e web
                // service URL is renamed to the destination column name.
                cmd.Append("ped_tipo_mont_item, tipo_comissao, URL_NFE_WEBSERVICE as url_webservice_nfce ");

                cmd.Append("from  param_vendas ");


                string strSql = cmd.ToString();
                // `_dtExterno` is shared with `ValidaParamVendas`, which reads it right after this
                // returns.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(strSql);

                return true;
            }
            catch (Exception ex)
            {
                // The database error is wrapped with a generic message and kept as the inner
                // exception for diagnosis.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Writes only the first loaded source row to Solus. It updates when `param_venda` already
        /// has rows and inserts otherwise.
        /// </summary>
        private void ValidaParamVendas(string etapa)
        {


            // A null table is logged as an import failure; an empty table passes this check but is
            // stopped by the row-count test below.
            if (!_dtExterno.IsNull())
            {
                int count = 0;
                int max = _dtExterno.Rows.Count;

                // With at least one row, progress is reported once as step 1 of the total row
                // count. For example, with 3 source rows the message shows 1 of 3.
                if (max > 0)
                {
                    count++;
                    EditarMsgEtapa(etapa, count, max);

                       
                    // A second query against Solus decides the write: any existing `param_venda`
                    // row means update, and an empty table means insert.
                    if (VerificaParamVendas() == true)
                    {
                        AtualizarParamVendas(_dtExterno.Rows[0]);
                    }

                    
                    else
                    {
                        InserirParamVendas(_dtExterno.Rows[0]);
                    }
                    
                    
                }
            }
            else
            {
                GravaLog("Não foi possível importar os parâmetros de venda do sistema.");
            }

        }

        /// <summary>
        /// Overwrites the sales parameters of the `param_venda` row with `id_param_venda` '1' using
        /// the converted columns of the source row.
        /// </summary>
        private void AtualizarParamVendas(DataRow drExt)
        {
            try
            {
                // The WHERE clause is fixed to the key '1', so only that row is changed. If it
                // does not exist, nothing is updated and no error is raised.
                string cmd = "UPDATE param_venda SET cod_tipo_montagem_produto = @cod_tipo_montagem_produto," +
                            "cod_tipo_comissao = @cod_tipo_comissao, " +
                            "obriga_senha_vendedor = @obriga_senha_vendedor, " +
                            "verifica_limite_cliente = @verifica_limite_cliente, " +
                            "atualiza_estoque_ped_corp = @atualiza_estoque_ped_corp, " +
                            "verifica_estoque_prod_menor_igual_zero_ped_corp = @verifica_estoque_prod_menor_igual_zero_ped_corp, " +
                            "bloqueia_prod_estoque_menor_igual_zero_ped_corp = @bloqueia_prod_estoque_menor_igual_zero_ped_corp, " +
                            "usa_tabela_preco = @usa_tabela_preco, " +
                            "usa_bina_ped_delivery = @usa_bina_ped_delivery, " +
                            "usa_balanca_ped_corp = @usa_balanca_ped_corp, " +
                            "datahora_alteracao = @datahora_alteracao, " +
                            "url_webservice_nfce = @url_webservice_nfce " +

                            " WHERE id_param_venda = '1' ";
                                   
                DatabaseCommand dbCmd =
                    new DatabaseCommand(_dbConnSolus)
                    {
                        CommandText = cmd
                    };

                dbCmd.Parameters["@cod_tipo_montagem_produto"] = drExt["ped_tipo_mont_item"];
                dbCmd.Parameters["@cod_tipo_comissao"] = drExt["tipo_comissao"];
                dbCmd.Parameters["@obriga_senha_vendedor"] = drExt["obriga_senha_vendedor"];
                dbCmd.Parameters["@verifica_limite_cliente"] = drExt["verifica_limite_cliente"];
                dbCmd.Parameters["@atualiza_estoque_ped_corp"] = drExt["atualiza_estoque_ped_corp"];
                dbCmd.Parameters["@verifica_estoque_prod_menor_igual_zero_ped_corp"] = drExt["verifica_estoque_prod_menor_igual_zero_ped_corp"];
                dbCmd.Parameters["@bloqueia_prod_estoque_menor_igual_zero_ped_corp"] = drExt["bloqueia_prod_estoque_menor_igual_zero_ped_corp"];
                dbCmd.Parameters["@usa_tabela_preco"] = drExt["usa_tabela_preco"];
                dbCmd.Parameters["@usa_bina_ped_delivery"] = drExt["usa_bina_ped_delivery"];
                dbCmd.Parameters["@usa_balanca_ped_corp"] = drExt["usa_balanca_ped_corp"];
                // Unlike `AtualizarPdv`, the change time here is the local clock at import time,
                // not a source timestamp.
                dbCmd.Parameters["@datahora_alteracao"] = DateTime.Now;
                dbCmd.Parameters["@url_webservice_nfce"] = drExt["url_webservice_nfce"];


                dbCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Failures are reported under "Parâmetros Vendas" and swallowed, so the import
                // goes on.
                TratarRelatorioErros("Parâmetros", "", "Parâmetros Vendas", ex, "");
            }
        }

        /// <summary>
        /// Creates the single sales-parameter row in Solus from the converted source row when
        /// `param_venda` is empty.
        /// </summary>
        private void InserirParamVendas(DataRow drExt)
        {
            try
            {
                // The column list and the values list must stay in the same order, because the
                // INSERT maps them by position.
                string cmd = "insert into param_venda(id_empresa, id_param_venda "
                + ",cod_tipo_montagem_produto,cod_tipo_comissao "
                + ",obriga_senha_vendedor "
                + ",verifica_limite_cliente "
                + ",atualiza_estoque_ped_corp "
                + ",verifica_estoque_prod_menor_igual_zero_ped_corp "
                + ",bloqueia_prod_estoque_menor_igual_zero_ped_corp "
                + ", usa_tabela_preco "
                + ", usa_bina_ped_delivery "
                + ", usa_balanca_ped_corp "
                + ", datahora_insercao "
                + ", datahora_alteracao "
                + ", url_webservice_nfce "
                + " ) values (@id_empresa, @id_param_venda "
                + ",@cod_tipo_montagem_produto, @cod_tipo_comissao "
                + ", @obriga_senha_vendedor, @verifica_limite_cliente"
                + ",@atualiza_estoque_ped_corp, @verifica_estoque_prod_menor_igual_zero_ped_corp "
                + ", @bloqueia_prod_estoque_menor_igual_zero_ped_corp "
                + ", @usa_tabela_preco, @usa_bina_ped_delivery, @usa_balanca_ped_corp "
                + " , @datahora_insercao, @datahora_alteracao "
                + ", @url_webservice_nfce )";
                         

                DatabaseCommand dbCmd =
                    new DatabaseCommand(_dbConnSolus)
                    {
                        CommandText = cmd
                    };

                // Both the company and the parameter key are the literal "1", not
                // `this.ID_Empresa`, so the inserted row always gets those two keys. A second
                // insert with the same key would fail and be reported below.
                dbCmd.Parameters["@id_empresa"] = "1";
                dbCmd.Parameters["@id_param_venda"] = "1";
                // `DataRow` column lookup by name ignores case when there is only one match, so
                // `PED_TIPO_MONT_ITEM` finds the lower-case alias produced by the query.
                dbCmd.Parameters["@cod_tipo_montagem_produto"] = drExt["PED_TIPO_MONT_ITEM"]; ;
                dbCmd.Parameters["@cod_tipo_comissao"] = drExt["TIPO_COMISSAO"];
                dbCmd.Parameters["@obriga_senha_vendedor"] = drExt["obriga_senha_vendedor"];
                dbCmd.Parameters["@verifica_limite_cliente"] = drExt["verifica_limite_cliente"];
                dbCmd.Parameters["@atualiza_estoque_ped_corp"] = drExt["atualiza_estoque_ped_corp"];
                dbCmd.Parameters["@verifica_estoque_prod_menor_igual_zero_ped_corp"] = drExt["verifica_estoque_prod_menor_igual_zero_ped_corp"];
                dbCmd.Parameters["@bloqueia_prod_estoque_menor_igual_zero_ped_corp"] = drExt["bloqueia_prod_estoque_menor_igual_zero_ped_corp"];
                dbCmd.Parameters["@usa_tabela_preco"] = drExt["usa_tabela_preco"];
                dbCmd.Parameters["@usa_bina_ped_delivery"] = drExt["usa_bina_ped_delivery"];
                dbCmd.Parameters["@usa_balanca_ped_corp"] = drExt["usa_balanca_ped_corp"];
                // Insertion and change time both take the local clock, read in two separate calls.
                dbCmd.Parameters["@datahora_insercao"] = DateTime.Now;
                dbCmd.Parameters["@datahora_alteracao"] = DateTime.Now;
                dbCmd.Parameters["@url_webservice_nfce"] = drExt["url_webservice_nfce"];


                dbCmd.ExecuteNonQuery();
            }

            catch (Exception ex)
            {
                // Insert failures are reported the same way as update failures and are not
                // rethrown.
                TratarRelatorioErros("Parâmetros", "", "Parâmetros Vendas", ex, "");
            }
        }

        #endregion

        #region PARAM PDV

        /// <summary>
        /// Runs the PDV general-parameter import with the same pattern as the sales import. It
        /// zeroes `_errorCount`, loads the changed source row, writes it, and returns false if any
        /// error was counted.
        /// </summary>
        public bool ImportarParamPdv(string etapa, DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            _errorCount = 0;

            if (PreencheDataTableParamPdv(dtUltimoImportacao, dtUltimoEnvio))
            {
                ValidaParamPdv(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Reads at most one row of `PARAM_PDV_GERAL` whose change time falls inside the import
        /// window. It joins Solus lookup tables so that chart-of-accounts and cost-centre ids, and
        /// the existing `param_pdv` id, come back in the same row.
        /// </summary>
        private bool PreencheDataTableParamPdv(DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            try
            {
                StringBuilder cmd = new StringBuilder();
                cmd.Append("select top 1 pc1.id_plano_conta as pc_1, pc2.id_plano_conta as pc_2 , ");
                cmd.Append("pc3.id_plano_conta as pc_3, pc4.id_plano_conta as pc_4, ");
                // When the current company has no `param_pdv` row, the left join yields NULL and
                // `isnull` turns it into -1. `ValidaParamPdv` treats -1 as "insert".
                cmd.Append("isnull(p_pdv.id_param_pdv, -1) as id_param_pdv, ");
                // A missing assembly type defaults to 'C'; the CAST fixes it to a single
                // character.
                cmd.Append("cc1.id_centro_custo, cast(isnull(pdv.TIPO_MONT_ITEM, 'C') as char(1)) as tipo_mont, ");
                // Sangria and scale limits are cast to numeric(15,4), so they arrive with four
                // decimal places.
                cmd.Append("cast(pdv.VALOR_MAXIMO_SANGRIA as numeric(15,4)) as vlr_max_sangria, ");
                cmd.Append("cast(pdv.PESO_MAXIMO_BALANCA as numeric(15,4)) as vlr_max_peso_balanca, ");
                cmd.Append("cast(case pdv.PEDE_VENDEDOR when 'S' then 1 else 0 end as bit) as pede_vendedor, ");
                cmd.Append("cast(case pdv.IMPRIMIR_DADOS_RODAPE_CUPOM when 'S' then 1 else 0 end as bit) as imprime_texto_rodape_cupom, ");
                cmd.Append("pdv.MSG_PROMO_ECF, pdv.CABECALHO_NAO_FISCAL, pdv.RODAPE_NAO_FISCAL, pdv.MSG_PROMO_EMISSAOLISTA, ");
                cmd.Append("cast(case pdv.IMPRIME_LOGOTIPO when 'S' then 1 else 0 end as bit) as imprime_logotipo_emissao_lista, ");
                cmd.Append("cast(case pdv.USA_MESA when 'S' then 1 else 0 end as bit) as usa_mesa, ");
                cmd.Append("cast(case pdv.CMD_FECHAR_DEFAULT when 'S' then 1 else 0 end as bit) as mesa_fecha_padrao, ");
                cmd.Append("pdv.PDVSRV_NFPSERVER, pdv.PATH_ARQ_SINTEGRA, pdv.PDV_PASTAVENDA,  ");
                cmd.Append("cast(case pdv.FECHAMENTO_CAIXA_IMPR_VALORES when 'S' then 1 else 0 end as bit) as imprime_valores_fech_dia, ");
                cmd.Append("cast(case pdv.IMPRIME_FEC_CEGO when 'S' then 1 else 0 end as bit) as imprime_fech_caixa_cego, ");
                cmd.Append("cast(case pdv.IMPRIME_FEC_CEGO when 'S' then 1 else 0 end as bit) as usa_tipo_fech_caixa_cego, ");
                cmd.Append("cast(case pdv.VER_IMP_FECHAMENTO when 'S' then 1 else 0 end as bit) as verifica_fech_impressora, ");
                // A NULL or 'N' closing type becomes 'P', and any other value is kept. For
                // example, NULL gives 'P', and 'C' stays 'C'.
                cmd.Append("cast(case isnull(pdv.TIPO_FECHAMENTO,'N') when 'N' then 'P' else pdv.TIPO_FECHAMENTO end as char(1)) as TIPO_FECHAMENTO, ");
                // The minimum closing hour is cast to char(8), a text time of eight characters.
                cmd.Append("cast(pdv.HR_MIN_FECHAMENTO as char(8)) as hora_min_fech_caixa, ");
                cmd.Append("cast(case pdv.PERM_Z_CAIXA_ABERTO when 'S' then 1 else 0 end as bit) as permite_red_z_caixa_aberto, ");
                cmd.Append("cast(case pdv.CMD_IMPRIME_LUGAR_MESA when 'S' then 1 else 0 end as bit) as imprime_mesa_lugar, ");
                cmd.Append("pdv.tam_min_descricao_item as tam_min_descricao_item, pdv.ass_ac_sat, ");
                cmd.Append("cast(case pdv.USA_CONSUMACAO when 'S' then 1 else 0 end as bit) as usa_consumacao, ");
                cmd.Append("cast(case pdv.INCLUIR_COUVERT_CONSUMACAO when 'S' then 1 else 0 end as bit) as inclui_couvert_consumacao, ");
                cmd.Append("cast(case pdv.CMD_DEFINELIMITE when 'S' then 1 else 0 end as bit) as define_limite_mesa, ");

                // The SQL expression returned for `PARAM_PDV_GERAL` is inserted as the `DHALTER`
                // column. The same kind of expression is used again in the WHERE filter.
                string strNameFieldVersion = GetStrSqlTableUpdateDateTime("PARAM_PDV_GERAL", true);
                cmd.Append(strNameFieldVersion);
                // `p_pdv.datahora_alteracao` is the change time of the Solus `param_pdv` row, read
                // next to the source time as `dhalteracao`.
                cmd.Append(" as DHALTER, p_pdv.datahora_alteracao as dhalteracao, pdv.CODCORFORM,pdv.CODCORCAMPODADOS, pdv.nr_via_np as nr_vias_comprovante_venda, ");
                cmd.Append(" pdv.MSG_ADICIONAL_SAT as msg_adicional_sat, pdv.DIR_ARQ_CFE_LOCAL as dir_arq_cfe_local, ");
                cmd.Append("cast(case pdv.SOLICITA_IMPRESSAO_EXTRATO_CFE when 'S' then 1 else 0 end as bit) as solicita_impressao_extrato_cfe, ");
                // The CF-e print type defaults to 'R', the NFC-e contingency type to 'SAT', and
                // the NFC-e print type to 'N' when the source is NULL.
                cmd.Append("isnull(pdv.TIPO_IMPRESSAO_EXTRATO_CFE, 'R') as tipo_impressao_extrato_cfe, ");
                cmd.Append("isnull(pdv.Tipo_Contingencia_NFCe, 'SAT') as Tipo_Contingencia_NFCe, ");
                cmd.Append("isnull(pdv.Tipo_Imp_NFCe, 'N') as Tipo_Imp_NFCe, ");
                cmd.Append("pdv.Just_Contingencia_NFCe, pdv.Cod_Seg_Contribuinte_NFCe, pdv.info_Adic_NFCe, pdv.DIR_ARQ_NFCe_LOCAL, ");
                cmd.Append("pdv.idtef ");

                cmd.Append("from PARAM_PDV_GERAL pdv ");
                // `BdSolusComplemento` is prepended to every Solus table name so that this query,
                // run on the external connection, can reach those tables. Left joins keep the
                // source row even when a referenced account or cost centre is missing, and leave
                // that id NULL.
                cmd.Append("left join ").Append(BdSolusComplemento);
                cmd.Append("cad_plano_conta pc1 on pc1.id_plano_conta = pdv.PLANO_CONTA_SUPRIMENTO ");
                cmd.Append("left join ").Append(BdSolusComplemento);
                cmd.Append("cad_plano_conta pc2 on pc2.id_plano_conta = pdv.PLANO_CONTA_SANGRIA ");
                cmd.Append("left join ").Append(BdSolusComplemento);
                cmd.Append("cad_plano_conta pc3 on pc3.id_plano_conta = pdv.PLANO_CONTA_ABERTURA ");
                cmd.Append("left join ").Append(BdSolusComplemento);
                cmd.Append("cad_plano_conta pc4 on pc4.id_plano_conta = pdv.PLANO_CONTA_FECHAMENTO ");
                cmd.Append("left join ").Append(BdSolusComplemento);
                cmd.Append("cad_centro_custo cc1 on cc1.id_centro_custo = pdv.CENTRO_CUSTO_FECHAMENTO ");
                cmd.Append("left join ").Append(BdSolusComplemento);
                // `param_pdv` is joined only on the company id, placed into the SQL text directly.
                // Every source row pairs with that company's parameter row, whatever the PDV
                // fields hold.
                cmd.Append("param_pdv p_pdv on p_pdv.id_empresa = ").Append(this.ID_Empresa);
                cmd.Append(" where ");

                // The window is inclusive at both ends and runs from the last import time to the
                // last send time.
                string strNameFieldVersionFiltro = GetStrSqlTableUpdateDateTime("PARAM_PDV_GERAL", true);
                cmd.Append(strNameFieldVersionFiltro);
                cmd.Append(" >= ");
                // Dates are written as 'dd/MM/yyyy HH:mm:ss' text literals, so the server must
                // read them day-first for the filter to match.
                cmd.Append("'").Append(dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss")).Append("' and ");
                cmd.Append(strNameFieldVersionFiltro);
                cmd.Append(" <= ");
                cmd.Append("'").Append(dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");

                string strSql = cmd.ToString();

                    // When no source row changed inside the window, `_dtExterno` is an empty table
                    // and `ValidaParamPdv` writes nothing.
                    _dtExterno = null;
                    _dtExterno = _dbConnExterno.GetDataTable(strSql);
                
                return true;

            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Loads the current Solus `param_pdv` columns into `_dtSolus`, clearing the field first.
        /// Query errors are wrapped and rethrown.
        /// </summary>
        private bool PreencheDataTableParamPdvSolus()
        {
            try
            {
                StringBuilder cmd = new StringBuilder();
                cmd.Append("select ");
                cmd.Append("id_param_pdv, cod_tipo_montagem_produto, vlr_max_sangria, vlr_max_peso_balanca, ");
                cmd.Append("solicita_vendedor,imprime_texto_rodape_cupom,msg_promo_ecf, msg_cabecalho_nf, msg_rodape_nf, ");
                cmd.Append("msg_promo_emissao_lista, imprime_logotipo_emissao_lista, usa_mesa, mesa_fecha_padrao, ");
                cmd.Append("dir_arq_nfp_local, dir_arq_local, imprime_valores_fech_dia, imprime_fech_caixa_cego, ");
                cmd.Append("usa_tipo_fech_caixa_cego, verifica_fech_impressora, tipo_fech_caixa_cego, hora_min_fech_caixa, ");
                cmd.Append("define_limite_mesa, usa_consumacao, inclui_couvert_consumacao, ");
                cmd.Append("permite_red_z_caixa_aberto, imprime_mesa_lugar, rgb_formulario, rgb_componente ");
                cmd.Append("from param_pdv");
                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(cmd.ToString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Reports progress over the loaded source rows and writes the PDV parameters to Solus. It
        /// updates when the query found an existing `param_pdv` row and inserts otherwise.
        /// </summary>
        private void ValidaParamPdv(string etapa)
        {

            // A null table means the load produced nothing usable; that is logged and no write is
            // attempted.
            if (!_dtExterno.IsNull())
            {
                int count = 0;
                int max = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    EditarMsgEtapa(etapa, count, max);

                    // The id arrives as -1 when the left join found no `param_pdv` row for the
                    // company, so -1 is the only value that leads to an insert.
                    int id_param_pdv = ConvertType.ToInt32(_dtExterno.Rows[0]["id_param_pdv"]);

                    DateTime dhAlterPerfil = ConvertType.ToDateTime(_dtExterno.Rows[0]["DHALTER"]);
                    DateTime dhAlterServidor = ConvertType.ToDateTime(_dtExterno.Rows[0]["dhalteracao"]);                    

                    // Any id other than -1 is an existing row, which `AtualizarParamPdv`
                    // overwrites.
                    if (id_param_pdv != -1)
	                {
                        AtualizarParamPdv(_dtExterno.Rows[0]);
	                }
                    else
                    {
                        InserirParamPdv(_dtExterno.Rows[0]);                        
                    }
                }
            }
            else
            {
                // The failure is only logged here; `_errorCount` is not changed, so the import can
                // still return true.
                GravaLog("Não foi possível importar os parametros gerais do PDV.");
            }          
            
        }



        #endregion
        #endregion
    }
}
