/*
 * Copies point-of-sale terminal settings from the external PARAM_PDV table into imp_cad_pdv.
 * PreencheDataTablePdv runs one query over the external connection and stores the rows in the
 * shared field _dtExterno. The query turns 'S'/other flag columns into bits and maps device codes
 * to the codes the target table expects. ValidaPdv must run after it and reads that field row by
 * row. Rows the left join did not match (id_pdv -1) go to InserirPdv on the Solus connection;
 * matched rows go to AtualizarPdv only when the source change time is newer than the stored one.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Draberix.Framework.Data;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv
    {
        /// <summary>
        /// Builds one SELECT over PARAM_PDV for the rows changed inside the window from
        /// dtUltimoImportacao to dtUltimoEnvio and loads the result into _dtExterno. It returns
        /// true when the query succeeds; any failure is rethrown, so callers never receive false
        /// from this method.
        /// </summary>
        private bool PreencheDataTablePdv(DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // isnull(p.cod_pdv, -1) gives -1 when the left join to imp_cad_pdv finds no row
                // for this terminal, and ValidaPdv uses that -1 to choose insert over update.
                // char(5) pads the code with trailing spaces, so a terminal 7 comes out as '7'
                // plus four spaces.
                sb.Append(@"select isnull(p.cod_pdv, -1) as id_pdv,cast(pdv.pdv as char(5)) as pdv,tec.id_teclado, pdv.TEMPO_ESPERA, pdv.LETREIRO_ESPERA, pdv.DIRETORIO_IMAGEM, ");
                // Each flag uses the same pattern: 'S' gives bit 1, and any other value, NULL
                // included, falls to the else branch and gives 0.
                sb.Append(@"cast(case pdv.INSTAL_GAVETA when 'S' then 1 else 0 end as bit) as usa_gaveta, ");
                sb.Append(@"cast(case pdv.INSTAL_LEITOR when 'S' then 1 else 0 end as bit) as usa_leitor, ");
                sb.Append(@"cast(case pdv.INSTAL_TEF when 'S' then 1 else 0 end as bit) as usa_tef, ");
                sb.Append(@"cast(case pdv.INSTAL_IMPRESSAO when 'S' then 1 else 0 end as bit) as usa_ecf, ");
                sb.Append(@"cast(case pdv.INSTAL_BALANCA when 'S' then 1 else 0 end as bit) as usa_balanca, ");
                sb.Append(@"cast(case pdv.INSTAL_IMPRESSAO_NF when 'S' then 1 else 0 end as bit) as usa_dual, ");
                // HAB_IMP_REMOTA is read here and again for usa_impressao_remota_venda further
                // down, so both output columns always carry the same value.
                sb.Append(@"cast(case pdv.HAB_IMP_REMOTA when 'S' then 1 else 0 end as bit) as usa_impressora_remota, ");
                sb.Append(@"cast(case pdv.EXIBIR_TELA_PESAGEM when 'S' then 1 else 0 end as bit) as usa_tela_pesagem, ");
                sb.Append(@"cast(case pdv.EXIBIR_PRECO_TELA_PESAGEM when 'S' then 1 else 0 end as bit) as usa_preco_tela_pesagem, ");
                sb.Append(@"cast(pdv.COMANDODUAL as varchar(40)) as comando_inicia_dual, ");
                // The expression from GetStrSqlTableUpdateDateTime becomes the source change time
                // DHALTER, and the stored p.datahora_alteracao becomes dhalteracao. ValidaPdv
                // compares the two. The same expression also bounds the WHERE window below.
                sb.Append(GetStrSqlTableUpdateDateTime("PARAM_PDV", true)).Append(" as DHALTER, p.datahora_alteracao as dhalteracao,");
                sb.Append(@"cast(case pdv.CMD_MAPA_MESAS when 'S' then 1 else 0 end as bit) as usa_mapa_mesa, ");
                sb.Append(@"cast(case pdv.USA_INDICADORES when 'S' then 1 else 0 end as bit) as usa_indicador_mapa_mesa, ");
                sb.Append(@"cast(case pdv.PEDE_NRPESSOAS when 'S' then 1 else 0 end as bit) as obriga_num_pessoa_mesa, ");
                sb.Append(@"cast(case pdv.CMD_PEDE_JUSTIFICATIVA_CANCELAMENTOITEM when 'S' then 1 else 0 end as bit) as obriga_motivo_canc_item_mesa, ");
                sb.Append(@"cast(case pdv.FECHA_PDV_CMD_ABERTA when 'S' then 1 else 0 end as bit) as fecha_pdv_mesa_aberta, ");
                sb.Append(@"cast(case pdv.HABILITA_COMANDA when 'S' then 1 else 0 end as bit) as usa_mesa, ");
                sb.Append(@"cast(case pdv.CMD_IMP_LISTA_LOCAL when 'S' then 1 else 0 end as bit) as mesa_imprime_lista_local, ");
                sb.Append(@"cast(case pdv.CMD_GERAR when 'S' then 1 else 0 end as bit) as gera_mesa, ");
                sb.Append(@"cast(case pdv.CMD_FECHAR when 'S' then 1 else 0 end as bit) as fecha_mesa, ");
                sb.Append(@"cast(case pdv.CMD_TRANSFERIR when 'S' then 1 else 0 end as bit) as transfere_mesa, ");
                sb.Append(@"cast(case pdv.CMD_CONSULTAR when 'S' then 1 else 0 end as bit) as consulta_mesa, ");
                sb.Append(@"cast(case pdv.CMD_CANCELAR when 'S' then 1 else 0 end as bit) as cancela_mesa, ");
                sb.Append(@"cast(case pdv.CMD_EMITIR when 'S' then 1 else 0 end as bit) as emite_lista_mesa, ");
                sb.Append(@"cast(case pdv.CMD_AUX_GERAR when 'S' then 1 else 0 end as bit) as gera_mesa_aux, ");
                sb.Append(@"cast(case pdv.CMD_AUX_CONSULTAR when 'S' then 1 else 0 end as bit) as consulta_mesa_aux, ");
                sb.Append(@"cast(case pdv.CMD_AUX_EMITIR when 'S' then 1 else 0 end as bit) as emite_lista_mesa_aux, ");
                sb.Append(@"cast(case pdv.BLOQ_COMANDA_FECHAR when 'S' then 1 else 0 end as bit) as bloqueia_mesa_fechar, ");
                sb.Append(@"cast(case pdv.CMD_BLOQUEAR when 'S' then 1 else 0 end as bit) as bloqueia_mesa, ");
                sb.Append(@"cast(case pdv.CMD_HAB_IMP_REMOTA when 'S' then 1 else 0 end as bit) as mesa_imprime_remoto, ");
                sb.Append(@"cast(case pdv.CMD_PEDE_SENHA_VENDEDOR when 'S' then 1 else 0 end as bit) as mesa_obriga_senha_vendedor, ");
                sb.Append(@"cast(case pdv.EMITE_TOT_FECHA_DUAL when 'S' then 1 else 0 end as bit) as emite_resumo_venda_itens, ");
                sb.Append(@"cast(case pdv.HAB_IMP_REMOTA when 'S' then 1 else 0 end as bit) as usa_impressao_remota_venda, ");
                sb.Append(@"cast(case pdv.USA_RECARGA_TEF when 'S' then 1 else 0 end as bit) as usa_recarga_tef, ");
                sb.Append(@"cast(case pdv.USA_ELSAVO when 'S' then 1 else 0 end as bit) as usa_elsavo, ");
                sb.Append(@"cast(case pdv.USA_REDE_CIELO_PREMIA_TEF when 'S' then 1 else 0 end as bit) as usa_tef_rede_cielo_premia, ");
                sb.Append(@"cast(case pdv.USA_TAXA_EMBARQUE_TEF when 'S' then 1 else 0 end as bit) as usa_taxa_embarque_tef, ");
                sb.Append(@"cast(case pdv.USA_TAXA_SERVICO_TEF when 'S' then 1 else 0 end as bit) as usa_taxa_servico_tef, ");
                sb.Append(@"cast(case pdv.USA_SAQUE_TEF when 'S' then 1 else 0 end as bit) as usa_saque_tef, ");
                sb.Append(@"cast(case pdv.USA_ECOPAG when 'S' then 1 else 0 end as bit) as usa_ecopag, ");
                sb.Append(@"cast(case pdv.alter_status_cmd_vda when 'S' then 1 else 0 end as bit) as altera_status_mesa, ");
                sb.Append(@"cast(case pdv.alter_status_cmd_aux when 'S' then 1 else 0 end as bit) as altera_status_mesa_aux, ");

                // Maps the fiscal printer code in IT_IMPRESSAO to a driver family. For example,
                // IT_SW71 and IT_SW200 both give SWGEN. Any code not listed, NULL included, gives
                // EMULADOR.
                sb.Append(@"case pdv.IT_IMPRESSAO ");
                sb.Append(@"when 'IT_SW7I6' then 'SWGEN' ");
                sb.Append(@"when 'IT_SW71' then 'SWGEN' ");
                sb.Append(@"when 'IT_SW73' then 'SWGEN' ");
                sb.Append(@"when 'IT_SW75' then 'SWGEN' ");
                sb.Append(@"when 'IT_SW76' then 'SWGEN' ");
                sb.Append(@"when 'IT_SW91' then 'SWGEN' ");
                sb.Append(@"when 'IT_SW200' then 'SWGEN' ");
                sb.Append(@"when 'IT_SWST100' then 'SWGEN' ");
                sb.Append(@"when 'IT_ELG1E' then 'EGGEN' ");
                sb.Append(@"when 'IT_ELG2E' then 'EGGEN' ");
                sb.Append(@"when 'IT_DRFR' then 'DRGEN' ");
                sb.Append(@"when 'IT_DR32' then 'DRGEN' ");
                sb.Append(@"when 'IT_BM20' then 'BMGEN' ");
                sb.Append(@"when 'IT_EPFBII' then 'EPGEN' ");
                sb.Append(@"else 'EMULADOR' end as it_ecf, ");

                // Same mapping idea for the second printer in IT_IMPRESSAO_NF. Some distinct
                // source codes share a target (IT_BMNF and IT_BM2500NF both give BMMP2500).
                // Unlisted codes give EMULADOR.
                sb.Append(@"case pdv.IT_IMPRESSAO_NF ");
                sb.Append(@"when 'IT_BMNF' then 'BMMP2500' ");
                sb.Append(@"when 'IT_BM2500NF' then 'BMMP2500' ");
                sb.Append(@"when 'IT_BM4000NF' then 'BMMP4000' ");
                sb.Append(@"when 'IT_BM4200NF' then 'BMMP4200' ");
                sb.Append(@"when 'IT_DR7NF' then 'DRGEN' ");
                sb.Append(@"when 'IT_DRNF' then 'DRGEN' ");
                sb.Append(@"when 'IT_DSNF' then 'DSGEN' ");
                sb.Append(@"when 'IT_EPNF' then 'DSGEN' ");
                sb.Append(@"when 'IT_ELVOXNF' then 'EGVOX' ");
                sb.Append(@"when 'IT_ELVOXPNF' then 'EGVOX+' ");
                sb.Append(@"when 'IT_ELI9NF' then 'EGI9' ");
                sb.Append(@"when 'IT_HPRTNF' then 'HPRGEN' ");
                sb.Append(@"when 'IT_SWNF' then 'SWGEN' ");
                sb.Append(@"else 'EMULADOR' end as it_dual, ");

                // Known keyboard names map to short codes, and any other non-null name gives an
                // empty string. A NULL name makes every comparison unknown, and with no else
                // branch the result is NULL rather than empty. SMAK and SMAK44 both give SK44.
                sb.Append(@"case when pdv.NOME_TECLADO<>'FOURTH44' and pdv.nome_teclado<>'GERTEC44' and ");
                sb.Append(@"pdv.NOME_TECLADO<>'SMAK44' and pdv.NOME_TECLADO<>'SMAK' then '' ");
                sb.Append(@"when pdv.NOME_TECLADO='FOURTH44' then 'FH44' ");
                sb.Append(@"when pdv.NOME_TECLADO='GERTEC44' then 'GT44' ");
                sb.Append(@"when pdv.NOME_TECLADO='SMAK44' or pdv.NOME_TECLADO='SMAK' then 'SK44' end as it_teclado, ");

                // The reader code is the same constant for every row and is not read from
                // PARAM_PDV.
                sb.Append(@"'MLMS7320L' as it_leitor, ");
                // TIPO_BALANCA -1 and 5 share TLGEN, and 0 to 4 each have their own code. Any
                // other value, such as 6, or NULL matches no branch, and with no else it yields
                // NULL.
                sb.Append(@"case when pdv.TIPO_BALANCA=-1 or pdv.TIPO_BALANCA=5 then 'TLGEN' ");
                sb.Append(@"when pdv.TIPO_BALANCA=0 then 'TL8217' ");
                sb.Append(@"when pdv.TIPO_BALANCA=1 then 'TLPRIX3' ");
                sb.Append(@"when pdv.TIPO_BALANCA=2 then 'FZGEN' ");
                sb.Append(@"when pdv.TIPO_BALANCA=3 then 'FZCS' ");
                sb.Append(@"when pdv.TIPO_BALANCA=4 then 'FZMFC' end as it_balanca, ");

                sb.Append(@"cast(case pdv.GERA_ARQ_NFP_AUTO when 'S' then 1 else 0 end as bit) AS gera_arq_nfp_auto, ");

                // The reader and scale ports are cast to char(5), so they arrive padded to five
                // characters. The other port and dual-printer columns are passed through with
                // their source types.
                sb.Append(@"pdv.PORTA_IMPRESSAO, cast(pdv.PORTA_LEITOR as char(5)) as PORTA_LEITOR, cast(pdv.PORTA_BALANCA as char(5)) as PORTA_BALANCA, pdv.PORTA_IMPRESSAO_NF,pdv.IMPDUAL_TIPO, pdv.PORTA_PINPAD,");
                sb.Append(@"pdv.IMPDUAL_TIMER,pdv.NR_LINHA_ESP_DUAL as num_linha_esp_dual,pdv.IMPDUAL_CODGAVETA, pdv.IMPDUAL_LINVENDA, pdv.IMPDUAL_VELOCIDADE,IMPECF_VELOCIDADE, ");
                sb.Append(@"cast(case pdv.IMPDUAL_IMPRIMECOMPROVANTE when 'S' then 1 else 0 end as bit) as imprime_comprovante_dual, ");
                // numeric(15,4) keeps four decimal places on the maximum item value before it is
                // copied into vlr_max_item.
                sb.Append(@"pdv.TIPO_GAVETA, cast(pdv.VLR_MAX_ITEM_VENDA as numeric(15,4)) as VLR_MAX_ITEM_VENDA, ");
                sb.Append(@"cast(case pdv.IMPFISCAL_CONTRAVALEAPENASDUAL when 'S' then 1 else 0 end as bit) as imprime_contra_vale_dual, ");
                sb.Append(@"pdv.IMPFISCAL_ORDEMRESUMOVENDA, pdv.DESCRICAO, pdv.TX_UPD_DISPLAY, ");
                sb.Append(@"cast(case pdv.USA_NFCE when 'S' then 1 else 0 end as bit) as USA_NFCE, ");
                sb.Append(@"cast(case pdv.USA_SAT when 'S' then 1 else 0 end as bit) as USA_SAT, pdv.ID_SAT, pdv.ambiente_nfce ");
                sb.Append(@"from PARAM_PDV pdv ");
                // BdSolusComplemento is prepended directly to the complement table names. Joining
                // on the keyboard description fills id_teclado, which is NULL when no description
                // matches.
                sb.Append(@"left join ").Append(BdSolusComplemento).Append(@"imp_cad_teclado tec on tec.descricao = pdv.NOME_TECLADO ");
                sb.Append(@"left join ").Append(BdSolusComplemento).Append(@"imp_cad_pdv p on p.cod_pdv = pdv.pdv ");
                // Both bounds are inclusive (>= and <=). A row whose change time equals
                // dtUltimoEnvio is read now, and it is read again on a later run if that run
                // starts from the same instant.
                sb.Append(" where ");
                sb.Append(GetStrSqlTableUpdateDateTime("PARAM_PDV", true));
                sb.Append(" >= ");
                // The dates are written as quoted text in day-first, 24-hour form, so the database
                // must read literals in that order for the window to hold.
                sb.Append("'").Append(dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss")).Append("' and ");
                sb.Append(GetStrSqlTableUpdateDateTime("PARAM_PDV", true));
                sb.Append(" <= ");
                sb.Append("'").Append(dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");

                string sql = sb.ToString();
                // Clearing the field before the call means a query that throws leaves _dtExterno
                // null instead of holding the previous run's rows.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql);
                return true;
            }
            catch (Exception ex)
            {
                // The original error stays as the inner exception, so its detail survives the
                // generic message.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks the rows loaded by PreencheDataTablePdv and sends each one to insert or update.
        /// The value of etapa is only passed on to the progress messages.
        /// </summary>
        private void ValidaPdv(string etapa)
        {
            // When IsNull reports no table, nothing is imported and only a log line is written.
            if (!this._dtExterno.IsNull())
            {
                int indexAtual = 0;
                // indexMax is read once before the loop. With three rows, EditarMsgEtapa receives
                // 1/3, 2/3 and 3/3.
                int indexMax = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    indexAtual++;
                    EditarMsgEtapa(etapa, indexAtual, indexMax);

                    // These columns are the ones aliased in the query. id_pdv is -1 for terminals
                    // not yet in imp_cad_pdv.
                    int idPdv = Draberix.Framework.Core.ConvertType.ToInt32(drExt["id_pdv"]);
                    DateTime DHAlter = Draberix.Framework.Core.ConvertType.ToDateTime(drExt["DHALTER"]);
                    DateTime dhalteracao = Draberix.Framework.Core.ConvertType.ToDateTime(drExt["dhalteracao"]);

                    // The -1 comes from the isnull in the query, so a terminal with no imp_cad_pdv
                    // row is inserted rather than updated.
                    if (idPdv == -1)
                    {
                        InserirPdv(drExt);
                    }
                    else
                    {
                        // Matched rows are sent to AtualizarPdv only when the source changed after
                        // the stored stamp. A row stored at the same instant or later is skipped,
                        // which keeps an overlapping window from writing twice.
                        if (DHAlter > dhalteracao)
                        {
                            AtualizarPdv(drExt);
                        }
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de PDVs.");
            }
        }

        /// <summary>
        /// Inserts one imp_cad_pdv row built from a query row, under the current ID_Empresa. Errors
        /// are reported per terminal and not rethrown, so ValidaPdv moves on to the next row.
        /// </summary>
        private void InserirPdv(DataRow drExt)
        {
            try
            {
                // Both datahora_insercao and datahora_alteracao come from the database clock at
                // insert time. A later run updates this terminal only if its PARAM_PDV change time
                // is after that moment. The column list and the values list must stay in the same
                // order and count.
                string sql = "insert into imp_cad_pdv " +
                    "(id_empresa,cod_pdv,id_teclado,tempo_espera,letreiro_espera,dir_img " +
                    ",usa_recarga_tef, usa_elsavo, gera_arq_nfp_auto, usa_tef_rede_cielo_premia, porta_pinpad" +
                    ",usa_taxa_embarque_tef, usa_taxa_servico_tef, usa_saque_tef, usa_ecopag" +
                    ", usa_gaveta,usa_leitor,usa_tef,usa_ecf,usa_balanca,usa_dual" +
                    ",usa_tela_pesagem,usa_preco_tela_pesagem,usa_mapa_mesa, comando_inicia_dual" +
                    ", mesa_imprime_lista_local ,usa_indicador_mapa_mesa, obriga_num_pessoa_mesa" +
                    ", fecha_pdv_mesa_aberta, usa_mesa, gera_mesa, fecha_mesa, transfere_mesa" +
                    ", consulta_mesa, cancela_mesa, emite_lista_mesa , bloqueia_mesa_fechar" +
                    ", bloqueia_mesa, mesa_imprime_remoto, mesa_obriga_senha_vendedor ,it_ecf" +
                    ",it_dual,it_teclado,it_leitor,it_balanca" +
                    ",porta_ecf,porta_leitor,porta_balanca,porta_dual,velocidade_dual,velocidade_ecf" +
                    ", emite_resumo_venda_itens,imprime_comprovante_dual, tipo_gaveta" +
                    ",vlr_max_item,ordem_resumo_venda_itens,descricao,taxa_atu_display" +
                    ", usa_sat, usa_nfce" +
                    ", datahora_insercao,datahora_alteracao, num_linha_esp_dual, ambiente_nfce, altera_status_mesa, altera_status_mesa_aux)" +
                    " values(@id_empresa,@cod_pdv,@id_teclado,@tempo_espera,@letreiro_espera,@dir_img" +
                    ",@usa_recarga_tef, @usa_elsavo, @gera_arq_nfp_auto, @usa_tef_rede_cielo_premia, @porta_pinpad" +
                    ",@usa_taxa_embarque_tef, @usa_taxa_servico_tef, @usa_saque_tef, @usa_ecopag" +
                    ",@usa_gaveta,@usa_leitor,@usa_tef,@usa_ecf,@usa_balanca,@usa_dual" +
                    ",@usa_tela_pesagem,@usa_preco_tela_pesagem,@usa_mapa_mesa, @comando_inicia_dual" +
                    ", @mesa_imprime_lista_local ,@usa_indicador_mapa_mesa, @obriga_num_pessoa_mesa" +
                    ",@fecha_pdv_mesa_aberta, @usa_mesa ,@gera_mesa, @fecha_mesa, @transfere_mesa" +
                    ", @consulta_mesa, @cancela_mesa, @emite_lista_mesa , @bloqueia_mesa_fechar" +
                    ", @bloqueia_mesa, @mesa_imprime_remoto, @mesa_obriga_senha_vendedor ,@it_ecf" +
                    ",@it_dual,@it_teclado,@it_leitor,@it_balanca" +
                    ",@porta_ecf,@porta_leitor,@porta_balanca,@porta_dual,@velocidade_dual, @velocidade_ecf" +
                    ",@emite_resumo_venda_itens,@imprime_comprovante_dual,@tipo_gaveta" +
                    ",@vlr_max_item,@ordem_resumo_venda_itens,@descricao,@taxa_atu_display" +
                    ", @usa_sat, @usa_nfce" +
                    ", sysdatetime(), sysdatetime(), @num_linha_esp_dual, @ambiente_nfce, @altera_status_mesa, @altera_status_mesa_aux)";

                // The command runs on _dbConnSolus, the target connection, not the external one
                // the rows were read from.
                DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
                command.CommandText = sql;
                command.Parameters["@id_empresa"] = ID_Empresa;
                // cod_pdv takes the padded char(5) pdv column, not the integer id_pdv, which is -1
                // on this path.
                command.Parameters["@cod_pdv"] = drExt["pdv"];
                command.Parameters["@cod_pdv"] = drExt["pdv"];
                command.Parameters["@id_teclado"] = drExt["id_teclado"];
                command.Parameters["@tempo_espera"] = drExt["TEMPO_ESPERA"];
                command.Parameters["@letreiro_espera"] = drExt["LETREIRO_ESPERA"];
                command.Parameters["@dir_img"] = drExt["DIRETORIO_IMAGEM"];
                command.Parameters["@usa_recarga_tef"] = drExt["usa_recarga_tef"];
                command.Parameters["@usa_elsavo"] = drExt["usa_elsavo"];
                command.Parameters["@gera_arq_nfp_auto"] = drExt["gera_arq_nfp_auto"];
                command.Parameters["@usa_tef_rede_cielo_premia"] = drExt["usa_tef_rede_cielo_premia"];
                command.Parameters["@usa_taxa_embarque_tef"] = drExt["usa_taxa_embarque_tef"];
                command.Parameters["@usa_taxa_servico_tef"] = drExt["usa_taxa_servico_tef"];
                command.Parameters["@usa_saque_tef"] = drExt["usa_saque_tef"];
                command.Parameters["@usa_ecopag"] = drExt["usa_ecopag"];
                command.Parameters["@porta_pinpad"] = drExt["PORTA_PINPAD"];
                command.Parameters["@usa_gaveta"] = drExt["usa_gaveta"];
                command.Parameters["@usa_leitor"] = drExt["usa_leitor"];
                command.Parameters["@usa_tef"] = drExt["usa_tef"];
                command.Parameters["@usa_ecf"] = drExt["usa_ecf"];
                command.Parameters["@usa_balanca"] = drExt["usa_balanca"];
                command.Parameters["@usa_dual"] = drExt["usa_dual"];
                command.Parameters["@usa_impressora_remota"] = drExt["usa_impressora_remota"];
                command.Parameters["@usa_tela_pesagem"] = drExt["usa_tela_pesagem"];
                command.Parameters["@usa_preco_tela_pesagem"] = drExt["usa_preco_tela_pesagem"];
                command.Parameters["@comando_inicia_dual"] = drExt["comando_inicia_dual"];
                command.Parameters["@mesa_imprime_lista_local"] = drExt["mesa_imprime_lista_local"];
                command.Parameters["@usa_mapa_mesa"] = drExt["usa_mapa_mesa"];
                command.Parameters["@usa_indicador_mapa_mesa"] = drExt["usa_indicador_mapa_mesa"];
                command.Parameters["@obriga_num_pessoa_mesa"] = drExt["obriga_num_pessoa_mesa"];
                command.Parameters["@fecha_pdv_mesa_aberta"] = drExt["fecha_pdv_mesa_aberta"];
                command.Parameters["@usa_mesa"] = drExt["usa_mesa"];
                command.Parameters["@gera_mesa"] = drExt["gera_mesa"];
                command.Parameters["@fecha_mesa"] = drExt["fecha_mesa"];
                command.Parameters["@transfere_mesa"] = drExt["transfere_mesa"];
                command.Parameters["@consulta_mesa"] = drExt["consulta_mesa"];
                command.Parameters["@cancela_mesa"] = drExt["cancela_mesa"];
                command.Parameters["@emite_lista_mesa"] = drExt["emite_lista_mesa"];
                command.Parameters["@bloqueia_mesa_fechar"] = drExt["bloqueia_mesa_fechar"];
                command.Parameters["@bloqueia_mesa"] = drExt["bloqueia_mesa"];
                command.Parameters["@mesa_imprime_remoto"] = drExt["mesa_imprime_remoto"];
                command.Parameters["@mesa_obriga_senha_vendedor"] = drExt["mesa_obriga_senha_vendedor"];
                command.Parameters["@it_ecf"] = drExt["it_ecf"];
                command.Parameters["@it_dual"] = drExt["it_dual"];
                command.Parameters["@it_teclado"] = drExt["it_teclado"];
                command.Parameters["@it_leitor"] = drExt["it_leitor"];
                command.Parameters["@it_balanca"] = drExt["it_balanca"];
                command.Parameters["@porta_ecf"] = drExt["PORTA_IMPRESSAO"];
                command.Parameters["@porta_leitor"] = drExt["PORTA_LEITOR"];
                command.Parameters["@porta_balanca"] = drExt["PORTA_BALANCA"];
                command.Parameters["@porta_dual"] = drExt["PORTA_IMPRESSAO_NF"];
                command.Parameters["@velocidade_dual"] = drExt["IMPDUAL_VELOCIDADE"];
                command.Parameters["@velocidade_ecf"] = drExt["IMPECF_VELOCIDADE"];
                command.Parameters["@porta_pinpad"] = drExt["porta_pinpad"];
                command.Parameters["@imprime_comprovante_dual"] = drExt["imprime_comprovante_dual"];
                command.Parameters["@tipo_gaveta"] = drExt["TIPO_GAVETA"];
                command.Parameters["@vlr_max_item"] = drExt["VLR_MAX_ITEM_VENDA"];
                command.Parameters["@ordem_resumo_venda_itens"] = drExt["IMPFISCAL_ORDEMRESUMOVENDA"];
                command.Parameters["@descricao"] = drExt["DESCRICAO"];
                command.Parameters["@taxa_atu_display"] = drExt["TX_UPD_DISPLAY"];
                command.Parameters["@emite_resumo_venda_itens"] = drExt["emite_resumo_venda_itens"];
                command.Parameters["@usa_sat"] = drExt["usa_sat"];
                command.Parameters["@usa_nfce"] = drExt["usa_nfce"];
                command.Parameters["@ambiente_nfce"] = drExt["ambiente_nfce"];
                command.Parameters["@num_linha_esp_dual"] = drExt["num_linha_esp_dual"];
                command.Parameters["@altera_status_mesa"] = drExt["altera_status_mesa"];
                command.Parameters["@altera_status_mesa_aux"] = drExt["altera_status_mesa_aux"];

                // The affected-row count is turned into a bool and not used any further.
                bool res = command.ExecuteNonQuery() > 0;
            }
            catch (Exception e)
            {
                // The terminal code is used as the key, label and detail of the error entry, so a
                // failing row is reported and the loop in ValidaPdv continues.
                TratarRelatorioErros("PDV", drExt["pdv"].AsString(), "PDV " + drExt["pdv"].AsString(),
                    e, drExt["pdv"].AsString());
            }
        }
    }
}
