/*
 * Imports changed point-of-sale terminal settings from an external parameter table into the local
 * terminal register. PreencheDataTablePdv builds one SELECT that turns each source row's 'S'/'N'
 * flags into bits and its device codes into driver names, keeps rows whose change time falls
 * inside the given window, and stores the result in the shared field _dtExterno. ValidaPdv then
 * walks that table: terminals without a local match are inserted through InserirPdv, and matched
 * ones go to AtualizarPdv only when the source change is newer. PreencheDataTablePdv must run
 * before ValidaPdv, because ValidaPdv reads only what the query left in _dtExterno.
 */
#region usings

using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Text;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using Draberix.Framework.Windows.Management;
using Draberix.Solus.GB;

#endregion

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        #region SELECTS - EXTERNO

        /// <summary>
        /// Fills _dtExterno with the source terminals whose change time lies between
        /// dtUltimoImportacao and dtUltimoEnvio, both bounds inclusive. It returns true on success;
        /// on any failure it throws instead of returning false.
        /// </summary>
        private bool PreencheDataTablePdv(DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            // Any error from building or running the query is rethrown wrapped, with the original
            // exception kept as the inner one.
            try
            {
                //Select
                StringBuilder strSql = new StringBuilder();
                // id_pdv falls back to -1 when the left join finds no local cad_pdv row; ValidaPdv
                // relies on this -1 to choose insert over update. char(5) pads the terminal code
                // to five characters, so a code of 3 comes back as "3" followed by four spaces.
                strSql.Append("select isnull(p.cod_pdv, -1) as id_pdv,cast(pdv.pdv as char(5)) as pdv,tec.id_teclado, ecf.id_ecf, pdv.TEMPO_ESPERA, pdv.LETREIRO_ESPERA, pdv.DIRETORIO_IMAGEM, ");
                // inativo is the inverse of INSTALADO: 'S' gives 0 (active), and any other value,
                // null included, gives 1.
                strSql.Append("cast(case pdv.INSTALADO when 'S' then 0 else 1 end as bit) as inativo, ");
                // Each flag from here on follows the same rule: exactly 'S' gives 1, while 'N',
                // other text or null all give 0.
                strSql.Append("cast(case pdv.INSTAL_GAVETA when 'S' then 1 else 0 end as bit) as usa_gaveta, ");
                strSql.Append("cast(case pdv.INSTAL_LEITOR when 'S' then 1 else 0 end as bit) as usa_leitor, ");
                strSql.Append("cast(case pdv.INSTAL_TEF when 'S' then 1 else 0 end as bit) as usa_tef, ");
                strSql.Append("cast(case pdv.INSTAL_IMPRESSAO when 'S' then 1 else 0 end as bit) as usa_ecf, ");
                strSql.Append("cast(case pdv.INSTAL_BALANCA when 'S' then 1 else 0 end as bit) as usa_balanca, ");
                strSql.Append("cast(case pdv.INSTAL_IMPRESSAO_NF when 'S' then 1 else 0 end as bit) as usa_dual, ");
                strSql.Append("cast(case pdv.HAB_IMP_REMOTA when 'S' then 1 else 0 end as bit) as usa_impressora_remota, ");
                strSql.Append("cast(case pdv.EXIBIR_TELA_PESAGEM when 'S' then 1 else 0 end as bit) as usa_tela_pesagem, ");
                strSql.Append("cast(case pdv.EXIBIR_PRECO_TELA_PESAGEM when 'S' then 1 else 0 end as bit) as usa_preco_tela_pesagem, ");
                // The start command for the dual printer is cut or padded to a varchar(40).
                strSql.Append("cast(pdv.COMANDODUAL as varchar(40)) as comando_inicia_dual, ");
                // The change-time expression comes from GetStrSqlTableUpdateDateTime and is
                // selected as DHALTER. The same expression is built again for the WHERE clause
                // below, so the column ValidaPdv compares and the column the window filters on are
                // the same value.
                var strDHAlteracao = GetStrSqlTableUpdateDateTime("PARAM_PDV", true);
                strSql.Append(strDHAlteracao);
                // dhalteracao is the change time of the matching local cad_pdv row. It is null
                // when there is no match, and that case is handled as an insert.
                strSql.Append(" as DHALTER, p.datahora_alteracao as dhalteracao,");
                strSql.Append("cast(case pdv.CMD_MAPA_MESAS when 'S' then 1 else 0 end as bit) as usa_mapa_mesa, ");
                strSql.Append("cast(case pdv.USA_INDICADORES when 'S' then 1 else 0 end as bit) as usa_indicador_mapa_mesa, ");
                strSql.Append("cast(case pdv.PEDE_NRPESSOAS when 'S' then 1 else 0 end as bit) as obriga_num_pessoa_mesa, ");
                strSql.Append("cast(case pdv.CMD_PEDE_JUSTIFICATIVA_CANCELAMENTOITEM when 'S' then 1 else 0 end as bit) as obriga_motivo_canc_item_mesa, ");
                strSql.Append("cast(case pdv.FECHA_PDV_CMD_ABERTA when 'S' then 1 else 0 end as bit) as fecha_pdv_mesa_aberta, ");
                strSql.Append("cast(case pdv.HABILITA_COMANDA when 'S' then 1 else 0 end as bit) as usa_mesa, ");
                strSql.Append("cast(case pdv.CMD_IMP_LISTA_LOCAL when 'S' then 1 else 0 end as bit) as mesa_imprime_lista_local, ");
                strSql.Append("cast(case pdv.CMD_GERAR when 'S' then 1 else 0 end as bit) as gera_mesa, ");
                strSql.Append("cast(case pdv.CMD_FECHAR when 'S' then 1 else 0 end as bit) as fecha_mesa, ");
                strSql.Append("cast(case pdv.CMD_TRANSFERIR when 'S' then 1 else 0 end as bit) as transfere_mesa, ");
                strSql.Append("cast(case pdv.CMD_CONSULTAR when 'S' then 1 else 0 end as bit) as consulta_mesa, ");
                strSql.Append("cast(case pdv.CMD_CANCELAR when 'S' then 1 else 0 end as bit) as cancela_mesa, ");
                strSql.Append("cast(case pdv.CMD_EMITIR when 'S' then 1 else 0 end as bit) as emite_lista_mesa, ");
                strSql.Append("cast(case pdv.CMD_AUX_GERAR when 'S' then 1 else 0 end as bit) as gera_mesa_aux, ");
                strSql.Append("cast(case pdv.CMD_AUX_CONSULTAR when 'S' then 1 else 0 end as bit) as consulta_mesa_aux, ");
                strSql.Append("cast(case pdv.CMD_AUX_EMITIR when 'S' then 1 else 0 end as bit) as emite_lista_mesa_aux, ");
                strSql.Append("cast(case pdv.BLOQ_COMANDA_FECHAR when 'S' then 1 else 0 end as bit) as bloqueia_mesa_fechar, ");
                strSql.Append("cast(case pdv.CMD_BLOQUEAR when 'S' then 1 else 0 end as bit) as bloqueia_mesa, ");
                strSql.Append("cast(case pdv.CMD_HAB_IMP_REMOTA when 'S' then 1 else 0 end as bit) as mesa_imprime_remoto, ");
                strSql.Append("cast(case pdv.CMD_PEDE_SENHA_VENDEDOR when 'S' then 1 else 0 end as bit) as mesa_obriga_senha_vendedor, ");
                // usa_impressao_remota_venda reads the same HAB_IMP_REMOTA source column as
                // usa_impressora_remota above, so the two always hold equal values.
                strSql.Append("cast(case pdv.EMITE_TOT_FECHA_DUAL when 'S' then 1 else 0 end as bit) as emite_resumo_venda_itens, ");
                strSql.Append("cast(case pdv.HAB_IMP_REMOTA when 'S' then 1 else 0 end as bit) as usa_impressao_remota_venda, ");
                strSql.Append("cast(case pdv.USA_RECARGA_TEF when 'S' then 1 else 0 end as bit) as usa_recarga_tef, ");
                strSql.Append("cast(case pdv.USA_ELSAVO when 'S' then 1 else 0 end as bit) as usa_elsavo, ");
                strSql.Append("cast(case pdv.USA_REDE_CIELO_PREMIA_TEF when 'S' then 1 else 0 end as bit) as usa_tef_rede_cielo_premia, ");
                strSql.Append("cast(case pdv.USA_TAXA_EMBARQUE_TEF when 'S' then 1 else 0 end as bit) as usa_taxa_embarque_tef, ");
                strSql.Append("cast(case pdv.USA_TAXA_SERVICO_TEF when 'S' then 1 else 0 end as bit) as usa_taxa_servico_tef, ");
                strSql.Append("cast(case pdv.USA_SAQUE_TEF when 'S' then 1 else 0 end as bit) as usa_saque_tef, ");
                strSql.Append("cast(case pdv.USA_ECOPAG when 'S' then 1 else 0 end as bit) as usa_ecopag, ");
                // These two are the last flag columns before the device-name mappings that follow.
                strSql.Append("cast(case pdv.alter_status_cmd_vda when 'S' then 1 else 0 end as bit) as altera_status_mesa, ");
                strSql.Append("cast(case pdv.alter_status_cmd_aux when 'S' then 1 else 0 end as bit) as altera_status_mesa_aux, ");
                //INICIO - SWGEN INFO
                strSql.Append("case pdv.IT_IMPRESSAO ");
                // Maps the fiscal printer code IT_IMPRESSAO to a driver family. The listed codes
                // fall into their groups, and any other code or a null falls to the ELSE and
                // yields 'EMULADOR'. For example, 'IT_SW73' gives 'SWGEN', while an unlisted code
                // gives 'EMULADOR'.
                strSql.Append("when 'IT_SW7I6' then 'SWGEN' ");
                strSql.Append("when 'IT_SW71' then 'SWGEN' ");

                strSql.Append("when 'IT_SW73' then 'SWGEN' ");
                strSql.Append("when 'IT_SW75' then 'SWGEN' ");
                strSql.Append("when 'IT_SW76' then 'SWGEN' ");
                strSql.Append("when 'IT_SW91' then 'SWGEN' ");
                strSql.Append("when 'IT_SW200' then 'SWGEN' ");
                strSql.Append("when 'IT_SWST100' then 'SWGEN' ");

                //FIM - SWGEN INFO

                //INICIO - EGGEN INFO
                strSql.Append("when 'IT_ELG1E' then 'EGGEN' ");
                strSql.Append("when 'IT_ELG2E' then 'EGGEN' ");

                //FIM - EGGEN INFO

                //INICIO - DRGEN INFO
                strSql.Append("when 'IT_DRFR' then 'DRGEN' ");
                strSql.Append("when 'IT_DR32' then 'DRGEN' ");

                //FIM - DRGEN INFO

                //INICIO - BM2100 INFO
                strSql.Append("when 'IT_BM20' then 'BM2100' ");
                //FIM - BM2100 INFO
                //INICIO - EPGEN INFO
                strSql.Append("when 'IT_EPFBII' then 'EPGEN' ");
                //FIM - EPGEN INFO
                //INICIO - BMGEN INFO
                strSql.Append("when 'IT_BM40' then 'BMGEN' ");
                //FIM - BMGEN INFO
                strSql.Append("else 'EMULADOR' end as it_ecf, ");

                //INICIO - BMMP2500 NF
                strSql.Append("case pdv.IT_IMPRESSAO_NF ");
                // The same kind of mapping for the second printer code IT_IMPRESSAO_NF, which
                // produces it_dual. Several codes share one family here too, and anything unlisted
                // gives 'EMULADOR'.
                strSql.Append("when 'IT_BMNF' then 'BMMP2500' ");
                strSql.Append("when 'IT_BM2500NF' then 'BMMP2500' ");

                //FIM - BMMP2500 NF
                //INICIO - BMMP4000 NF
                strSql.Append("when 'IT_BM4000NF' then 'BMMP4000' ");
                //FIM - BMMP4000 NF
                //INICIO - BMMP4200 NF
                strSql.Append("when 'IT_BM4200NF' then 'BMMP4200' ");
                //FIM - BMMP4200 NF

                //INICIO - DRGEN NF
                strSql.Append("when 'IT_DR7NF' then 'DRGEN' ");
                strSql.Append("when 'IT_DRNF' then 'DRGEN' ");

                //FIM - DRGEN NF
                //INICIO - DSGEN NF
                strSql.Append("when 'IT_DSNF' then 'DSGEN' ");
                //FIM - DSGEN NF
                //INICIO - EPGEN NF
                strSql.Append("when 'IT_EPNF' then 'EPGEN' ");
                //FIM - EPGEN NF
                //INICIO - EGVOX NF
                strSql.Append("when 'IT_ELVOXNF' then 'EGVOX' ");
                //FIM - EGVOX NF

                //INICIO - EGVOX+ NF
                strSql.Append("when 'IT_ELVOXPNF' then 'EGVOX+' ");
                //FIM - EGVOX+ NF
                //INICIO - EGI9 NF
                strSql.Append("when 'IT_ELI9NF' then 'EGI9' ");
                //FIM - EGI9 NF
                //INICIO - HPRGEN NF
                strSql.Append("when 'IT_HPRTNF' then 'HPRGEN' ");
                //FIM - HPRGEN NF

                //INICIO - SWGEN NF
                strSql.Append("when 'IT_SWNF' then 'SWGEN' ");
                //FIM - SWGEN NF
                strSql.Append("else 'EMULADOR' end as it_dual, ");

                //INICIO - TECLADO FOURTH 44
                strSql.Append("case when pdv.NOME_TECLADO<>'FOURTH44' and pdv.nome_teclado<>'GERTEC44' and ");
                // Keyboard names other than the four listed give an empty string. A null
                // NOME_TECLADO fails both the <> tests and every = test, and the CASE has no ELSE,
                // so the result is null rather than ''. Both SMAK44 and SMAK map to the same
                // value.
                strSql.Append("pdv.NOME_TECLADO<>'SMAK44' and pdv.NOME_TECLADO<>'SMAK' then '' ");
                strSql.Append("when pdv.NOME_TECLADO='FOURTH44' then 'FH44' ");
                //FIM - TECLADO FOURTH44
                //INICIO - TECLADO GERTEC 44
                strSql.Append("when pdv.NOME_TECLADO='GERTEC44' then 'GT44' ");
                //FIM - TECLADO GERTEC44
                //INICIO - TECLADO SK44 e SMAK
                strSql.Append("when pdv.NOME_TECLADO='SMAK44' or pdv.NOME_TECLADO='SMAK' then 'SK44' end as it_teclado, ");
                //FIM - TECLADO SK44 e SMAK

                //INICIO - LEITOR MLMS7320L
                strSql.Append("'MLMS7320L' as it_leitor, ");
                //FIM LEITOR MLMS7320L

                //INICIO - BALANCA TLGEN
                strSql.Append("case when pdv.TIPO_BALANCA=-1 or pdv.TIPO_BALANCA=5 then 'TLGEN' ");
                //FIM - BALANCA TLGEN
                //INICIO - BALANCA TL8217
                strSql.Append("when pdv.TIPO_BALANCA=0 then 'TL8217' ");
                //FIM - BALANCA TL8217
                //INICIO - BALANCA TLPRIX3
                strSql.Append("when pdv.TIPO_BALANCA=1 then 'TLPRIX3' ");
                //FIM - BALANCA TLPRIX3
                //INICIO - BALANCA FZGEN
                strSql.Append("when pdv.TIPO_BALANCA=2 then 'FZGEN' ");
                //FIM - BALANCA FZGEN
                //INICIO - BALANCA FZCS
                strSql.Append("when pdv.TIPO_BALANCA=3 then 'FZCS' ");
                //FIM - BALANCA FZCS
                //INICIO - BALANCA FZMFC
                strSql.Append("when pdv.TIPO_BALANCA=4 then 'FZMFC' end as it_balanca, ");
                //FIM - BALANCA FZMFC

                strSql.Append("cast(case pdv.GERA_ARQ_NFP_AUTO when 'S' then 1 else 0 end as bit) AS gera_arq_nfp_auto, ");
                // Just before these columns, the scale CASE maps TIPO_BALANCA: -1 and 5 give
                // 'TLGEN', and 0 to 4 each give their own name. Any other number or a null yields
                // null, because that CASE has no ELSE. The port, speed and type columns from here
                // are copied as stored, except for the char(5) casts on the reader and scale
                // ports.
                strSql.Append("pdv.PORTA_IMPRESSAO, cast(pdv.PORTA_LEITOR as char(5)) as PORTA_LEITOR, cast(pdv.PORTA_BALANCA as char(5)) as PORTA_BALANCA, pdv.PORTA_IMPRESSAO_NF,pdv.IMPDUAL_TIPO, pdv.PORTA_PINPAD,");
                strSql.Append("pdv.IMPDUAL_TIMER,pdv.NR_LINHA_ESP_DUAL as num_linha_esp_dual,pdv.IMPDUAL_CODGAVETA, pdv.IMPDUAL_LINVENDA, pdv.IMPDUAL_VELOCIDADE,IMPECF_VELOCIDADE, ");
                strSql.Append("cast(case pdv.IMPDUAL_IMPRIMECOMPROVANTE when 'S' then 1 else 0 end as bit) as imprime_comprovante_dual, ");
                // The maximum item value is cast to numeric(15,4), so it keeps four decimal
                // places.
                strSql.Append("pdv.TIPO_GAVETA, cast(pdv.VLR_MAX_ITEM_VENDA as numeric(15,4)) as VLR_MAX_ITEM_VENDA, ");
                strSql.Append("cast(case pdv.IMPFISCAL_CONTRAVALEAPENASDUAL when 'S' then 1 else 0 end as bit) as imprime_contra_vale_dual, ");
                strSql.Append("pdv.IMPFISCAL_ORDEMRESUMOVENDA, pdv.DESCRICAO, pdv.TX_UPD_DISPLAY, ");
                strSql.Append("cast(case pdv.USA_NFCE when 'S' then 1 else 0 end as bit) as USA_NFCE, ");
                // The SELECT list ends here with no trailing comma, so the FROM clause must come
                // directly after it.
                strSql.Append("cast(case pdv.USA_SAT when 'S' then 1 else 0 end as bit) as USA_SAT, pdv.ID_SAT, pdv.ambiente_nfce ");

                // PARAM_PDV drives the query. The three joins are left joins, so a source row with
                // no matching printer, keyboard or local terminal still comes back, with null ids
                // or -1 for id_pdv.
                strSql.Append("from PARAM_PDV pdv ");
                // BdSolusComplemento is put in front of each joined table name, so cad_ecf,
                // cad_teclado and cad_pdv are read through that prefix rather than from the
                // source's own schema.
                strSql.Append("left join ").Append(BdSolusComplemento);
                strSql.Append("cad_ecf ecf on ecf.id_ecf = pdv.IDECF ");

                strSql.Append("left join ").Append(BdSolusComplemento);
                // The keyboard is matched by its description text, not by an id, so a name that
                // differs in the register leaves id_teclado null.
                strSql.Append("cad_teclado tec on tec.descricao = pdv.NOME_TECLADO ");

                strSql.Append("left join ").Append(BdSolusComplemento);
                strSql.Append("cad_pdv p on p.cod_pdv = pdv.pdv ");

                // The window bounds are written into the SQL as day-first text, so the comparison
                // depends on the database reading that text as a date in that order.
                strSql.Append(" where ");
                var strSqlDHAlt = GetStrSqlTableUpdateDateTime("PARAM_PDV", true);
                strSql.Append(strSqlDHAlt);
                strSql.Append(" >= ");
                strSql.Append("'").Append(dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss")).Append("' and ");
                strSql.Append(strSqlDHAlt);
                strSql.Append(" <= ");
                strSql.Append("'").Append(dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");

                string strSqlSer = strSql.ToString();

                // Clearing the field first means that if GetDataTable throws, _dtExterno stays
                // null instead of keeping an earlier run's rows, and ValidaPdv then logs instead
                // of re-importing them.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(strSqlSer);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        #endregion SELECTS - EXTERNO

        #region INSERTS E UPDATE

        /// <summary>
        /// Applies each row of _dtExterno to the local register, reporting progress as the step
        /// name with a running count. Rows are handled in table order, and one row's failure inside
        /// InserirPdv does not stop the loop.
        /// </summary>
        private void ValidaPdv(string etapa)
        {
            // When IsNull reports no table, for example after a failed query, nothing is imported
            // and only a log line is written.
            if (!_dtExterno.IsNull())
            {
                int cont = 0;
                var qtde = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    // cont starts at 1 for the first row, so progress runs from 1 to qtde.
                    cont++;
                    //Setaresultado
                    EditarMsgEtapa(etapa, cont, qtde);
                    var bIdPdv = ConvertType.ToInt32(dr["id_pdv"]);
                    var dtDataAlteracaoLocal = ConvertType.ToDateTime(dr["DHALTER"]);
                    var dtDataAlteracaoExterno = ConvertType.ToDateTime(dr["dhalteracao"]);
                    // -1 is the fallback from isnull(p.cod_pdv, -1), meaning the source terminal
                    // has no local row yet.
                    if (bIdPdv != -1)
                    {
                        // Only a strictly newer source change updates the local row. For example,
                        // DHALTER 10:05 against dhalteracao 10:00 updates, while equal times skip
                        // the row, so a row whose stamps match is not rewritten.
                        if (dtDataAlteracaoLocal > dtDataAlteracaoExterno)
                        {
                            AtualizarPdv(dr);
                        }
                    }
                    else
                    {
                        // Inserts stamp the local change time with sysdatetime(), so a later
                        // source change beats that time in the comparison above on a following
                        // run.
                        InserirPdv(dr);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de PDVs.");
            }
        }

        /// <summary>
        /// Inserts one local terminal from a row of the query result, passing values as command
        /// parameters rather than concatenating them into the SQL. Errors are not thrown to
        /// ValidaPdv; they are reported per terminal, so the remaining rows still import.
        /// </summary>
        private void InserirPdv(DataRow drExt)
        {
            try
            {
                //Insert
                var strSql = "insert into cad_pdv (id_empresa,cod_pdv,id_teclado,id_ecf,tempo_espera,letreiro_espera,dir_img ,usa_recarga_tef, usa_elsavo, gera_arq_nfp_auto, usa_tef_rede_cielo_premia, porta_pinpad,usa_taxa_embarque_tef, usa_taxa_servico_tef, usa_saque_tef, usa_ecopag, usa_gaveta,usa_leitor,usa_tef,usa_ecf,usa_balanca,usa_dual,usa_tela_pesagem,usa_preco_tela_pesagem,usa_mapa_mesa, inativo, comando_inicia_dual, mesa_imprime_lista_local ,usa_indicador_mapa_mesa, obriga_num_pessoa_mesa, obriga_motivo_canc_item_mesa, fecha_pdv_mesa_aberta, usa_mesa, gera_mesa, fecha_mesa, transfere_mesa, consulta_mesa, cancela_mesa, emite_lista_mesa, gera_mesa_aux , consulta_mesa_aux, emite_lista_mesa_aux, bloqueia_mesa_fechar, bloqueia_mesa, mesa_imprime_remoto, mesa_obriga_senha_vendedor ,it_ecf,it_dual,it_teclado,it_leitor,it_balanca,porta_ecf,porta_leitor,porta_balanca,porta_dual,velocidade_dual,velocidade_ecf, tipo_etiqueta_dual,emite_resumo_venda_itens,imprime_comprovante_dual, tipo_gaveta,vlr_max_item,imprime_contra_vale_dual,ordem_resumo_venda_itens,descricao,taxa_atu_display, usa_sat, id_sat, usa_nfce,  datahora_insercao,datahora_alteracao, num_linha_esp_dual, ambiente_nfce, altera_status_mesa, altera_status_mesa_aux) values (@id_empresa,@cod_pdv,@id_teclado,@id_ecf,@tempo_espera,@letreiro_espera,@dir_img,@usa_recarga_tef, @usa_elsavo, @gera_arq_nfp_auto, @usa_tef_rede_cielo_premia, @porta_pinpad,@usa_taxa_embarque_tef, @usa_taxa_servico_tef, @usa_saque_tef, @usa_ecopag,@usa_gaveta,@usa_leitor,@usa_tef,@usa_ecf,@usa_balanca,@usa_dual,@usa_tela_pesagem,@usa_preco_tela_pesagem,@usa_mapa_mesa, @inativo, @comando_inicia_dual, @mesa_imprime_lista_local ,@usa_indicador_mapa_mesa, @obriga_num_pessoa_mesa, @obriga_motivo_canc_item_mesa,@fecha_pdv_mesa_aberta, @usa_mesa ,@gera_mesa, @fecha_mesa, @transfere_mesa, @consulta_mesa, @cancela_mesa, @emite_lista_mesa, @gera_mesa_aux ,@consulta_mesa_aux, @emite_lista_mesa_aux, @bloqueia_mesa_fechar, @bloqueia_mesa, @mesa_imprime_remoto, @mesa_obriga_senha_vendedor ,@it_ecf,@it_dual,@it_teclado,@it_leitor,@it_balanca,@porta_ecf,@porta_leitor,@porta_balanca,@porta_dual,@velocidade_dual, @velocidade_ecf, @tipo_etiqueta_dual,@emite_resumo_venda_itens,@imprime_comprovante_dual,@tipo_gaveta,@vlr_max_item,@imprime_contra_vale_dual,@ordem_resumo_venda_itens,@descricao,@taxa_atu_display, @usa_sat, @id_sat, @usa_nfce, sysdatetime(), sysdatetime(), @num_linha_esp_dual, @ambiente_nfce, @altera_status_mesa, @altera_status_mesa_aux)";

                // The command runs on _dbConnSolus, the local connection, while the rows came from
                // _dbConnExterno.
                var cmd = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };
                // id_empresa comes from the instance's ID_Empresa, not from the source row, so
                // every imported terminal belongs to the current company.
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                // The terminal code is the char(5) value from the query, so it is stored
                // space-padded as selected.
                cmd.Parameters["@cod_pdv"] = drExt["pdv"];
                cmd.Parameters["@cod_pdv"] = drExt["pdv"];
                cmd.Parameters["@id_teclado"] = drExt["id_teclado"];
                cmd.Parameters["@id_ecf"] = drExt["id_ecf"];
                cmd.Parameters["@tempo_espera"] = drExt["TEMPO_ESPERA"];
                cmd.Parameters["@letreiro_espera"] = drExt["LETREIRO_ESPERA"];
                cmd.Parameters["@dir_img"] = drExt["DIRETORIO_IMAGEM"];
                cmd.Parameters["@usa_recarga_tef"] = drExt["usa_recarga_tef"];
                cmd.Parameters["@usa_elsavo"] = drExt["usa_elsavo"];
                cmd.Parameters["@gera_arq_nfp_auto"] = drExt["gera_arq_nfp_auto"];
                cmd.Parameters["@usa_tef_rede_cielo_premia"] = drExt["usa_tef_rede_cielo_premia"];
                cmd.Parameters["@usa_taxa_embarque_tef"] = drExt["usa_taxa_embarque_tef"];
                cmd.Parameters["@usa_taxa_servico_tef"] = drExt["usa_taxa_servico_tef"];
                cmd.Parameters["@usa_saque_tef"] = drExt["usa_saque_tef"];
                cmd.Parameters["@usa_ecopag"] = drExt["usa_ecopag"];
                cmd.Parameters["@porta_pinpad"] = drExt["PORTA_PINPAD"];
                cmd.Parameters["@usa_gaveta"] = drExt["usa_gaveta"];
                cmd.Parameters["@usa_leitor"] = drExt["usa_leitor"];
                cmd.Parameters["@usa_tef"] = drExt["usa_tef"];
                cmd.Parameters["@usa_ecf"] = drExt["usa_ecf"];
                cmd.Parameters["@usa_balanca"] = drExt["usa_balanca"];
                cmd.Parameters["@usa_dual"] = drExt["usa_dual"];
                cmd.Parameters["@usa_impressora_remota"] = drExt["usa_impressora_remota"];
                cmd.Parameters["@usa_tela_pesagem"] = drExt["usa_tela_pesagem"];
                cmd.Parameters["@usa_preco_tela_pesagem"] = drExt["usa_preco_tela_pesagem"];
                cmd.Parameters["@inativo"] = drExt["inativo"];
                cmd.Parameters["@comando_inicia_dual"] = drExt["comando_inicia_dual"];
                cmd.Parameters["@mesa_imprime_lista_local"] = drExt["mesa_imprime_lista_local"];
                cmd.Parameters["@usa_mapa_mesa"] = drExt["usa_mapa_mesa"];
                cmd.Parameters["@usa_indicador_mapa_mesa"] = drExt["usa_indicador_mapa_mesa"];
                cmd.Parameters["@obriga_num_pessoa_mesa"] = drExt["obriga_num_pessoa_mesa"];
                cmd.Parameters["@obriga_motivo_canc_item_mesa"] = drExt["obriga_motivo_canc_item_mesa"];
                cmd.Parameters["@fecha_pdv_mesa_aberta"] = drExt["fecha_pdv_mesa_aberta"];
                cmd.Parameters["@usa_mesa"] = drExt["usa_mesa"];
                cmd.Parameters["@gera_mesa"] = drExt["gera_mesa"];
                cmd.Parameters["@fecha_mesa"] = drExt["fecha_mesa"];
                cmd.Parameters["@transfere_mesa"] = drExt["transfere_mesa"];
                cmd.Parameters["@consulta_mesa"] = drExt["consulta_mesa"];
                cmd.Parameters["@cancela_mesa"] = drExt["cancela_mesa"];
                cmd.Parameters["@emite_lista_mesa"] = drExt["emite_lista_mesa"];
                cmd.Parameters["@gera_mesa_aux"] = drExt["gera_mesa_aux"];
                cmd.Parameters["@consulta_mesa_aux"] = drExt["consulta_mesa_aux"];
                cmd.Parameters["@emite_lista_mesa_aux"] = drExt["emite_lista_mesa_aux"];
                cmd.Parameters["@bloqueia_mesa_fechar"] = drExt["bloqueia_mesa_fechar"];
                cmd.Parameters["@bloqueia_mesa"] = drExt["bloqueia_mesa"];
                cmd.Parameters["@mesa_imprime_remoto"] = drExt["mesa_imprime_remoto"];
                cmd.Parameters["@mesa_obriga_senha_vendedor"] = drExt["mesa_obriga_senha_vendedor"];
                cmd.Parameters["@it_ecf"] = drExt["it_ecf"];
                cmd.Parameters["@it_dual"] = drExt["it_dual"];
                cmd.Parameters["@it_teclado"] = drExt["it_teclado"];
                cmd.Parameters["@it_leitor"] = drExt["it_leitor"];
                cmd.Parameters["@it_balanca"] = drExt["it_balanca"];
                // The source port and speed columns are renamed here: PORTA_IMPRESSAO becomes
                // porta_ecf, PORTA_IMPRESSAO_NF becomes porta_dual, and IMPDUAL_TIPO becomes
                // tipo_etiqueta_dual.
                cmd.Parameters["@porta_ecf"] = drExt["PORTA_IMPRESSAO"];
                cmd.Parameters["@porta_leitor"] = drExt["PORTA_LEITOR"];
                cmd.Parameters["@porta_balanca"] = drExt["PORTA_BALANCA"];
                cmd.Parameters["@porta_dual"] = drExt["PORTA_IMPRESSAO_NF"];
                cmd.Parameters["@velocidade_dual"] = drExt["IMPDUAL_VELOCIDADE"];
                cmd.Parameters["@velocidade_ecf"] = drExt["IMPECF_VELOCIDADE"];
                cmd.Parameters["@tipo_etiqueta_dual"] = drExt["IMPDUAL_TIPO"];
                cmd.Parameters["@porta_pinpad"] = drExt["porta_pinpad"];
                cmd.Parameters["@imprime_comprovante_dual"] = drExt["imprime_comprovante_dual"];
                cmd.Parameters["@tipo_gaveta"] = drExt["TIPO_GAVETA"];
                // The value arrives already cast to numeric(15,4) by the query.
                cmd.Parameters["@vlr_max_item"] = drExt["VLR_MAX_ITEM_VENDA"];
                cmd.Parameters["@imprime_contra_vale_dual"] = drExt["imprime_contra_vale_dual"];
                cmd.Parameters["@ordem_resumo_venda_itens"] = drExt["IMPFISCAL_ORDEMRESUMOVENDA"];
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"];
                cmd.Parameters["@taxa_atu_display"] = drExt["TX_UPD_DISPLAY"];
                cmd.Parameters["@emite_resumo_venda_itens"] = drExt["emite_resumo_venda_itens"];
                cmd.Parameters["@usa_sat"] = drExt["usa_sat"];
                cmd.Parameters["@id_sat"] = null;
                cmd.Parameters["@usa_nfce"] = drExt["usa_nfce"];
                // ambiente_nfce and num_linha_esp_dual are copied without conversion, so a null in
                // the source is passed through as given.
                cmd.Parameters["@ambiente_nfce"] = drExt["ambiente_nfce"];
                cmd.Parameters["@num_linha_esp_dual"] = drExt["num_linha_esp_dual"];
                cmd.Parameters["@altera_status_mesa"] = drExt["altera_status_mesa"];
                cmd.Parameters["@altera_status_mesa_aux"] = drExt["altera_status_mesa_aux"];
                var bOk = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // The terminal code is passed as the key, the display name and the identifier of
                // the failing record, with "PDV" as the entity type. Catching here keeps one bad
                // terminal from aborting the loop in ValidaPdv.
                TratarRelatorioErros("PDV", drExt["pdv"].AsString(), "PDV " + drExt["pdv"].AsString(), ex, drExt["pdv"].AsString());
            }
        }

        #endregion INSERTS E UPDATE
    }
}
