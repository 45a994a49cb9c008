/*
 * Copies cancellation justifications and PDV parameter rows from the source database (dbConn) into
 * tables on the Supervisor connection (conSupervisor), and updates administradora rows there. Each
 * import runs a select that left-joins the source table to its copy in BdSolusComplemento and
 * stores the result in the shared _dtExterno field. A validation method then walks those rows,
 * inserting when the join found no copy (id -1) and updating when the source change time is not
 * older than the stored one. Failures show a warning, set MsgErro and increment _errorCount. PDV
 * import ends by deleting copies of PDVs that are no longer installed or are self-service.
 */
using Draberix.Database;
using Draberix.Framework.Data;
using Draberix.Class;
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;
using Draberix.Dialog;
using Draberix.CertificadoDigital;
using Draberix.Serialization;
using Draberix.Log_Events;
using Draberix.DataManager.Estrutura;
using Draberix.Framework.Core;
using Draberix.Models;
using Draberix.Dialog.Shell;
using Draberix.Installer;
using Draberix.Dialog.Questions;
using System.Windows.Forms;

namespace Draberix.Solus.EnviaCargaPDV
{
    public partial class EnviaCargaPDV
    {
        /// <summary>
        /// Atualiza a Administradora
        /// </summary>
        /// <param name="drExt">DataRow de administradoras</param>
        private void AtualizarAdministradora(DataRow drExt)
        {
            // Only updates the existing row whose id_administradora equals CODADMINISTRADORA and
            // never inserts. Any exception is caught, reported and counted here, so the method
            // always returns normally.
            try
            {
                string cmdText = "update imp_cad_administradora set descricao = @descricao, id_forma_pgto = @id_forma_pgto, id_tef = @id_tef," +
                    " id_fornecedor = @id_fornecedor, lanca_titulo_pagar_baixado = @lanca_titulo_pagar_baixado, lanca_titulo_receber_baixado = @lanca_titulo_receber_baixado," +
                    " imprime_contra_vale = @imprime_contra_vale, cnpj_fornecedor = @cnpj_fornecedor, verifica_dados_cliente = @verifica_dados_cliente," +
                    " perc_taxa_adm = @perc_taxa_adm, pega_venc_cli = @pega_venc_cli, codigo_bandeira = @codigo_bandeira, tipo_cartao = @tipo_cartao, datahora_alteracao = @datahora_alteracao where id_administradora = @id_administradora";

                // Writes go through conSupervisor, while the select methods in this class read
                // from dbConn.
                DatabaseCommand cmd = new DatabaseCommand(conSupervisor) { CommandText = cmdText };

                cmd.Parameters["@id_empresa"] = this.ID_Empresa;

                // This is the key of the where clause; the remaining parameters are the values in
                // the set list.
                cmd.Parameters["@id_administradora"] = drExt["CODADMINISTRADORA"];
                cmd.Parameters["@descricao"] = drExt["nome"];
                cmd.Parameters["@id_forma_pgto"] = drExt["id_forma_pgto"];
                cmd.Parameters["@id_tef"] = drExt["id_tef"];
                cmd.Parameters["@lanca_titulo_pagar_baixado"] = drExt["LANC_BT_FINANC_PAGAR"];
                cmd.Parameters["@lanca_titulo_receber_baixado"] = drExt["LANC_BT_FINANC_RECEBER"];
                cmd.Parameters["@imprime_contra_vale"] = drExt["IMP_CONTRA_VALE"];
                cmd.Parameters["@id_fornecedor"] = drExt["codforn"];
                cmd.Parameters["@cnpj_fornecedor"] = drExt["CNPJ"];
                cmd.Parameters["@perc_taxa_adm"] = drExt["perctaxaadm"];
                cmd.Parameters["@verifica_dados_cliente"] = drExt["checa_cli"];
                // The source change time dtalter becomes the stored datahora_alteracao.
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                cmd.Parameters["@codigo_bandeira"] = drExt["codigo_bandeira"];
                cmd.Parameters["@tipo_cartao"] = drExt["tipo_cartao"];
                cmd.Parameters["@pega_venc_cli"] = drExt["pega_venc_cli"];
                // The result is true only when at least one row matched the id. When no row
                // matches, nothing changes and no error is raised.
                bool success = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // The warning shows only ex.Message, while MsgErro keeps the full exception text.
                // Each failure overwrites MsgErro, so it holds only the latest one.
                Msg.Warning("Não foi possível importar os dados de Administradoras." + drExt["CODADMINISTRADORA"].ToString() + ". " + ex.Message);
                MsgErro = "Não foi possível importar os dados de Administradoras." + drExt["CODADMINISTRADORA"].ToString() + ". " + ex;
                _errorCount++;
            }
        }

        /// <summary>
        /// Metodo para importar justificativas cancelamento
        /// </summary>
        /// <param name="dtUltimoImportacaoDado"></param>
        public void ImportarJustificativasCancelamento(DateTime dtUltimoImportacaoDado)
        {
            //Preenchendo datatable
            if (PreencheDataTableJustificativasCancelamento(dtUltimoImportacaoDado))
            {
                // Validation runs only when the query succeeded and _dtExterno holds its rows.
                // This method does not reset _errorCount, so the count adds to whatever earlier
                // imports left.
                ValidaJustificativasCancelamento();
            }
            else
            {
                // The failed query already incremented _errorCount in its own catch block, so a
                // query failure adds two in total.
                _errorCount++;
            }
        }

        /// <summary>
        /// Fills _dtExterno with every source justification changed at or after the given time,
        /// together with the stored copy's id and change time when a copy exists.
        /// </summary>
        private bool PreencheDataTableJustificativasCancelamento(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                StringBuilder strBParam = new StringBuilder();

                strBParam.Append("select ");
                strBParam.Append(" IDCMTCOMANDAJUSTIFICATIVAS,");
                strBParam.Append(" JUSTCANC.DESCRICAO,");
                // Rows with no stored copy get 1900-01-01, so the later date comparison always has
                // a value.
                strBParam.Append("isnull(just_can.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // Joins the DTALTER day to the HRALTER time. DATEDIFF counts the days from
                // 1900-01-01 to DTALTER, and DATEADD adds that many days to HRALTER cast to
                // datetime2, whose date part is 1900-01-01. For example, a DTALTER 10 days after
                // the base with HRALTER 14:30 gives that tenth day at 14:30. A null result falls
                // back to 1900-01-01.
                strBParam.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',JUSTCANC.DTALTER), CAST(JUSTCANC.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter, ");
                strBParam.Append(" HRALTER,");
                strBParam.Append(" CODUSUARIO,");
                // A -1 here marks a source row with no copy yet, and the validation step inserts
                // it.
                strBParam.Append(" isnull(just_can.id_justificativa_cancelamento,-1) as id_justificativa_cancelamento from CMTCOMANDAJUSTIFICATIVAS JUSTCANC ");
                // BdSolusComplemento is placed in front of the table name, so the copy table is
                // reached through that prefix.
                strBParam.Append(" left join " + BdSolusComplemento + " imp_cad_justificativas_cancelamento just_can on just_can.id_justificativa_cancelamento = JUSTCANC.IDCMTCOMANDAJUSTIFICATIVAS");
                // This is the incremental filter. The cutoff is formatted with the invariant
                // culture as yyyyMMdd HH:mm:ss, quoted, and concatenated into the SQL. Because the
                // test is >=, a row changed exactly at the cutoff is read again.
                strBParam.Append(" where isnull(DATEADD(day, DATEDIFF(day,'19000101',JUSTCANC.DTALTER), CAST(JUSTCANC.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= " + dtUltimoImportacaoDado.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted());

                var ds = dbConn.AsDataset(strBParam.AsString());
                // When the query returns no table, _dtExterno gets an empty table, which
                // ValidaJustificativasCancelamento treats as nothing to do rather than as an
                // error.
                _dtExterno = (ds.Tables.Count > 0) ? _dtExterno = ds.Tables[0] : new DataTable();
                return true;
            }
            catch (Exception ex)
            {
                // ex.Message goes to the user and the full exception text goes to MsgErro.
                Msg.Warning("Não foi possível importar os dados de justificativas de cancelamento. " + ex.Message);
                MsgErro = "Não foi possível importar os dados de justificativas de cancelamento." + ex;
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Decides, row by row, whether each justification in _dtExterno is inserted, updated or
        /// skipped.
        /// </summary>
        private void ValidaJustificativasCancelamento()
        {
            // A null table counts as an error, but an empty table passes silently.
            if (!_dtExterno.IsNull())
            {
                if (_dtExterno.Rows.Count > 0)
                {
                    foreach (DataRow drExt in _dtExterno.Rows)
                    {
                        int id_justificativa = Convert.ToInt32(drExt["id_justificativa_cancelamento"]);
                        DateTime dataAlteracaoExterno = Convert.ToDateTime(drExt["dtalter"]);
                        // For rows with no copy this is the 1900-01-01 fallback from the query.
                        DateTime dataAlteracaoInterno = Convert.ToDateTime(drExt["datahora_alteracao"]);

                        // The id came from the left join, so -1 means the Supervisor table has no
                        // row for this justification.
                        if (id_justificativa != -1)
                        {
                            // Equal times still update. For example, if both sides read the same
                            // instant, the row is rewritten; if the source is older than the copy,
                            // it is skipped.
                            if (dataAlteracaoExterno >= dataAlteracaoInterno)
                            {
                                InserirAtualizarJustificativasCancelamento(drExt, false);
                            }
                        }
                        else
                        {
                            // New rows are inserted without any date check.
                            InserirAtualizarJustificativasCancelamento(drExt, true);
                        }
                    }
                }
            }
            else
            {
                Msg.Warning("Não foi possível importar os dados de justificativas_cancelamento. ");
                MsgErro = "Não foi possível importar os dados de justificativas_cancelamento.";
                _errorCount++;
            }
        }


        /// <summary>
        /// Insere ou atualiza justificativas de cancelamento
        /// </summary>
        /// <param name="drExt"></param>
        private void InserirAtualizarJustificativasCancelamento(DataRow drExt, bool insert)
        {
            // The insert flag chooses the statement, and both statements share the same five
            // parameters. A failure affects only this row, and the caller's loop continues.
            try
            {
                string cmdText;

                if (insert)
                {
                    cmdText = "insert into imp_cad_justificativas_cancelamento (id_empresa, id_justificativa_cancelamento, justificativa_descricao, " +
                        "datahora_alteracao, cod_usuario) values (@id_empresa, @id_justificativa_cancelamento, @justificativa_descricao, @datahora_alteracao, " +
                        "@cod_usuario) ";
                }
                else
                {
                    // The update is keyed by id_justificativa_cancelamento and also rewrites
                    // id_empresa with this instance's company.
                    cmdText = "update imp_cad_justificativas_cancelamento set " +
                        " id_empresa = @id_empresa, justificativa_descricao = @justificativa_descricao, datahora_alteracao = @datahora_alteracao, " +
                        "cod_usuario = @cod_usuario " +
                        "  where id_justificativa_cancelamento = @id_justificativa_cancelamento";
                }

                DatabaseCommand cmd = new DatabaseCommand(conSupervisor) { CommandText = cmdText };

                cmd.Parameters["@id_empresa"] = this.ID_Empresa;
                // Every value is passed as a string, and the database converts it to the column
                // types.
                cmd.Parameters["@id_justificativa_cancelamento"] = drExt["IDCMTCOMANDAJUSTIFICATIVAS"].AsString();
                cmd.Parameters["@justificativa_descricao"] = drExt["DESCRICAO"].AsString();
                // The query has no raw DTALTER column, so this name resolves through DataTable's
                // case-insensitive lookup to the dtalter alias, which is the combined date and
                // time.
                cmd.Parameters["@datahora_alteracao"] = drExt["DTALTER"].AsString();
                cmd.Parameters["@cod_usuario"] = drExt["CODUSUARIO"].AsString();

                // The affected-row count is not checked, so an update matching no row passes
                // silently.
                cmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                // The message includes the source id so the failing justification can be found.
                Msg.Warning("Não foi possível importar os dados de justificativas_cancelamento IDCMTCOMANDAJUSTIFICATIVAS:" + drExt["IDCMTCOMANDAJUSTIFICATIVAS"].AsString() + ". " + ex.Message);
                MsgErro = "Não foi possível importar os dados justificativas_cancelamento IDCMTCOMANDAJUSTIFICATIVAS:" + drExt["IDCMTCOMANDAJUSTIFICATIVAS"].AsString() + ". " + ex;
                _errorCount++;
            }
        }

        public void ImportarPdv()
        {
            // _errorCount is reset here, so after ImportarPdv it counts only failures from this
            // PDV run.
            _errorCount = 0;

            //Preenchendo datatable
            if (PreencheDataTablePdv())
            {
                ValidaPdv();
            }
            else
            {
                _errorCount++;
            }
        }


        /// <summary>
        /// Fills _dtExterno with one row per installed PDV. Flags are mapped to bits and device
        /// codes to driver names, and the stored copy's id and change time are added.
        /// </summary>
        private bool PreencheDataTablePdv()
        {
            try
            {
                StringBuilder strBParam = new StringBuilder();

                // id_pdv is -1 when imp_cad_pdv has no row for this PDV, which ValidaPdv reads as
                // "insert". The pdv code is cast to char(5).
                strBParam.Append("select isnull(p.cod_pdv, -1) as id_pdv,cast(pdv.pdv as char(5)) as pdv,tec.id_teclado, pdv.TEMPO_ESPERA, pdv.LETREIRO_ESPERA, pdv.DIRETORIO_IMAGEM, ");
                strBParam.Append("pdv.idcdorigem as id_origem, isnull(ori.descricao, pdv.descricao) as descricao_origem, ");
                // Every flag uses this pattern: 'S' gives 1, and any other value, null included,
                // gives 0.
                strBParam.Append("cast(case pdv.INSTAL_GAVETA when 'S' then 1 else 0 end as bit) as usa_gaveta, ");
                strBParam.Append("cast(case pdv.INSTAL_LEITOR when 'S' then 1 else 0 end as bit) as usa_leitor, ");
                strBParam.Append("cast(case pdv.INSTAL_TEF when 'S' then 1 else 0 end as bit) as usa_tef, ");
                strBParam.Append("cast(case pdv.INSTAL_IMPRESSAO when 'S' then 1 else 0 end as bit) as usa_ecf, ");
                strBParam.Append("cast(case pdv.INSTAL_BALANCA when 'S' then 1 else 0 end as bit) as usa_balanca, ");
                strBParam.Append("cast(case pdv.INSTAL_IMPRESSAO_NF when 'S' then 1 else 0 end as bit) as usa_dual, ");
                strBParam.Append("cast(case pdv.HAB_IMP_REMOTA when 'S' then 1 else 0 end as bit) as usa_impressora_remota, ");
                strBParam.Append("cast(case pdv.EXIBIR_TELA_PESAGEM when 'S' then 1 else 0 end as bit) as usa_tela_pesagem, ");
                strBParam.Append("cast(case pdv.EXIBIR_PRECO_TELA_PESAGEM when 'S' then 1 else 0 end as bit) as usa_preco_tela_pesagem, ");
                strBParam.Append("cast(pdv.COMANDODUAL as varchar(40)) as comando_inicia_dual, ");

                // The fragment returned for PARAM_PDV becomes the DHALTER column, the source
                // change time that ValidaPdv compares with dhalteracao.
                string strColAlterar = GetStrSqlTableUpdateDateTime("PARAM_PDV", true);
                strBParam.Append(strColAlterar);
                // dhalteracao has no isnull fallback, so it is null for PDVs without a copy. Those
                // rows take the insert branch, which does not use it.
                strBParam.Append(" as DHALTER, p.datahora_alteracao as dhalteracao,");

                /*Diretivas de mesas*/
                strBParam.Append("cast(case pdv.CMD_MAPA_MESAS when 'S' then 1 else 0 end as bit) as usa_mapa_mesa, ");
                strBParam.Append("cast(case pdv.PEDE_NRPESSOAS when 'S' then 1 else 0 end as bit) as obriga_num_pessoa_mesa, ");
                strBParam.Append("cast(case pdv.CMD_PEDE_JUSTIFICATIVA_CANCELAMENTOITEM when 'S' then 1 else 0 end as bit) as obriga_motivo_canc_item_mesa, ");
                strBParam.Append("cast(case pdv.FECHA_PDV_CMD_ABERTA when 'S' then 1 else 0 end as bit) as fecha_pdv_mesa_aberta, ");
                strBParam.Append("cast(case pdv.HABILITA_COMANDA when 'S' then 1 else 0 end as bit) as usa_mesa, ");
                strBParam.Append("cast(case pdv.CMD_IMP_LISTA_LOCAL when 'S' then 1 else 0 end as bit) as mesa_imprime_lista_local, ");
                strBParam.Append("cast(case pdv.CMD_GERAR when 'S' then 1 else 0 end as bit) as gera_mesa, ");
                strBParam.Append("cast(case pdv.CMD_FECHAR when 'S' then 1 else 0 end as bit) as fecha_mesa, ");
                strBParam.Append("cast(case pdv.CMD_TRANSFERIR when 'S' then 1 else 0 end as bit) as transfere_mesa, ");
                strBParam.Append("cast(case pdv.CMD_CONSULTAR when 'S' then 1 else 0 end as bit) as consulta_mesa, ");
                strBParam.Append("cast(case pdv.CMD_CANCELAR when 'S' then 1 else 0 end as bit) as cancela_mesa, ");
                strBParam.Append("cast(case pdv.CMD_EMITIR when 'S' then 1 else 0 end as bit) as emite_lista_mesa, ");
                strBParam.Append("cast(case pdv.CMD_AUX_GERAR when 'S' then 1 else 0 end as bit) as gera_mesa_aux, ");
                strBParam.Append("cast(case pdv.CMD_AUX_CONSULTAR when 'S' then 1 else 0 end as bit) as consulta_mesa_aux, ");
                strBParam.Append("cast(case pdv.CMD_AUX_EMITIR when 'S' then 1 else 0 end as bit) as emite_lista_mesa_aux, ");
                strBParam.Append("cast(case pdv.BLOQ_COMANDA_FECHAR when 'S' then 1 else 0 end as bit) as bloqueia_mesa_fechar, ");
                strBParam.Append("cast(case pdv.CMD_BLOQUEAR when 'S' then 1 else 0 end as bit) as bloqueia_mesa, ");
                strBParam.Append("cast(case pdv.CMD_PERMITE_PGTO_PARCIAL when 'S' then 1 else 0 end as bit) as permite_pgto_parcial_mesa, ");
                strBParam.Append("cast(case pdv.CMD_HAB_IMP_REMOTA when 'S' then 1 else 0 end as bit) as mesa_imprime_remoto, ");
                strBParam.Append("cast(case pdv.CMD_PEDE_SENHA_VENDEDOR when 'S' then 1 else 0 end as bit) as mesa_obriga_senha_vendedor, ");
                strBParam.Append("cast(case pdv.EMITE_TOT_FECHA_DUAL when 'S' then 1 else 0 end as bit) as emite_resumo_venda_itens, ");
                // HAB_IMP_REMOTA also feeds usa_impressora_remota above, so both output columns
                // always carry the same value.
                strBParam.Append("cast(case pdv.HAB_IMP_REMOTA when 'S' then 1 else 0 end as bit) as usa_impressao_remota_venda, ");
                strBParam.Append("cast(case pdv.USA_RECARGA_TEF when 'S' then 1 else 0 end as bit) as usa_recarga_tef, ");
                strBParam.Append("cast(case pdv.USA_ELSAVO when 'S' then 1 else 0 end as bit) as usa_elsavo, ");
                strBParam.Append("cast(case pdv.USA_REDE_CIELO_PREMIA_TEF when 'S' then 1 else 0 end as bit) as usa_tef_rede_cielo_premia, ");
                strBParam.Append("cast(case pdv.USA_TAXA_EMBARQUE_TEF when 'S' then 1 else 0 end as bit) as usa_taxa_embarque_tef, ");
                strBParam.Append("cast(case pdv.USA_TAXA_SERVICO_TEF when 'S' then 1 else 0 end as bit) as usa_taxa_servico_tef, ");
                strBParam.Append("cast(case pdv.USA_SAQUE_TEF when 'S' then 1 else 0 end as bit) as usa_saque_tef, ");
                strBParam.Append("cast(case pdv.USA_ECOPAG when 'S' then 1 else 0 end as bit) as usa_ecopag, ");
                strBParam.Append("cast(case pdv.alter_status_cmd_vda when 'S' then 1 else 0 end as bit) as altera_status_mesa, ");
                strBParam.Append("cast(case pdv.alter_status_cmd_aux when 'S' then 1 else 0 end as bit) as altera_status_mesa_aux, ");

                /*Impressora fiscal*/
                strBParam.Append("case pdv.IT_IMPRESSAO ");
                strBParam.Append("when 'IT_SW120' then 'SWGEN' ");
                strBParam.Append("when 'IT_SW200' then 'SWGEN' ");
                strBParam.Append("when 'IT_ELG1E' then 'EGGEN' ");
                strBParam.Append("when 'IT_DRFR' then 'DRGEN' ");
                strBParam.Append("when 'IT_BM20' then 'BM2100' ");
                strBParam.Append("when 'IT_EPFBII' then 'EPGEN' ");
                strBParam.Append("when 'IT_BM40' then 'BMGEN' ");
                strBParam.Append("else 'EMULADOR' end as it_ecf, ");
                /*impressora não fiscal*/
                strBParam.Append("case pdv.IT_IMPRESSAO_NF ");
                strBParam.Append("when 'IT_BMNF' then 'BMMP2500' ");
                strBParam.Append("when 'IT_BM100NF' then 'BMMP100' ");
                strBParam.Append("when 'IT_BM2100NF' then 'BMMP2100' ");
                strBParam.Append("when 'IT_BM2500NF' then 'BMMP2500' ");
                strBParam.Append("when 'IT_BM4000NF' then 'BMMP4000' ");
                strBParam.Append("when 'IT_BM4200NF' then 'BMMP4200' ");
                strBParam.Append("when 'IT_DR7NF' then 'DRGEN' ");
                strBParam.Append("when 'IT_DR7NFESCPOS' then 'DR7NFESCPOS' ");
                strBParam.Append("when 'IT_DR8NF' then 'DRGEN' ");
                strBParam.Append("when 'IT_DRNF' then 'DRGEN' ");
                strBParam.Append("when 'IT_DMPNF' then 'DMPGEN' ");
                strBParam.Append("when 'IT_DSNF' then 'DSGEN' ");
                strBParam.Append("when 'IT_EPNF' then 'EPGEN' ");
                strBParam.Append("when 'IT_EPT88IVNF' then 'EPT88IVGEN' ");
                strBParam.Append("when 'IT_EPT88VNF' then 'EPT88VGEN' ");
                strBParam.Append("when 'IT_EPT20NF' then 'EPT20GEN' ");
                strBParam.Append("when 'IT_ELVOXNF' then 'EGVOX' ");
                strBParam.Append("when 'IT_ELVOXPNF' then 'EGVOX+' ");
                strBParam.Append("when 'IT_ELI7NF' then 'EGI7' ");
                strBParam.Append("when 'IT_ELI9NF' then 'EGI9' ");
                strBParam.Append("when 'IT_HPRTNF' then 'HPRGEN' ");
                strBParam.Append("when 'IT_SWNF' then 'SWGEN' ");
                strBParam.Append("when 'IT_PRTNF' then 'PRTGEN' ");
                strBParam.Append("when 'IT_TP650' then 'TC650' ");
                strBParam.Append("when 'IT_TP825' then 'TC825' ");
                strBParam.Append("when 'MELRANIA' then 'ESCPOS' ");
                strBParam.Append("else 'EMULADOR' end as it_dual, ");
                /*teclado*/
                strBParam.Append("case when pdv.NOME_TECLADO<>'FOURTH44' and pdv.nome_teclado<>'GERTEC44' and ");
                strBParam.Append("pdv.NOME_TECLADO<>'SMAK44' and pdv.NOME_TECLADO<>'SMAK' then '' ");
                strBParam.Append("when pdv.NOME_TECLADO='FOURTH44' then 'FH44' ");
                strBParam.Append("when pdv.NOME_TECLADO='GERTEC44' then 'GT44' ");
                strBParam.Append("when pdv.NOME_TECLADO='SMAK44' or pdv.NOME_TECLADO='SMAK' then 'SK44' end as it_teclado, ");
                /*leitor */
                strBParam.Append("'MLMS7320L' as it_leitor, ");
                /*balança */
                strBParam.Append("case when pdv.TIPO_BALANCA=-1 or pdv.TIPO_BALANCA=5 then 'TLGEN' ");
                strBParam.Append("when pdv.TIPO_BALANCA=0 then 'TL8217' ");
                strBParam.Append("when pdv.TIPO_BALANCA=1 then 'TLPRIX3' ");
                strBParam.Append("when pdv.TIPO_BALANCA=2 then 'FZGEN' ");
                strBParam.Append("when pdv.TIPO_BALANCA=3 then 'FZCS' ");
                strBParam.Append("when pdv.TIPO_BALANCA=6 then 'FZCS155G' ");
                strBParam.Append("when pdv.TIPO_BALANCA=7 then 'TLEXE' ");
                strBParam.Append("when pdv.TIPO_BALANCA=4 then 'FZMFC' end as it_balanca, ");
                /*Gera arquivo de nfp automático*/
                strBParam.Append("cast(case pdv.GERA_ARQ_NFP_AUTO when 'S' then 1 else 0 end as bit) AS gera_arq_nfp_auto, ");

                /*Infra Info*/
                strBParam.Append("pdv.PORTA_IMPRESSAO, cast(pdv.PORTA_LEITOR as char(5)) as PORTA_LEITOR, cast(pdv.PORTA_BALANCA as char(5)) as PORTA_BALANCA, pdv.PORTA_IMPRESSAO_NF,pdv.IMPDUAL_TIPO, pdv.PORTA_PINPAD,");
                strBParam.Append("pdv.IMPDUAL_TIMER,pdv.NR_LINHA_ESP_DUAL as num_linha_esp_dual,pdv.IMPDUAL_CODGAVETA, pdv.IMPDUAL_LINVENDA, pdv.IMPDUAL_VELOCIDADE,IMPECF_VELOCIDADE, ");
                strBParam.Append("cast(case pdv.IMPDUAL_IMPRIMECOMPROVANTE when 'S' then 1 else 0 end as bit) as imprime_comprovante_dual, ");
                strBParam.Append("pdv.TIPO_GAVETA, cast(pdv.VLR_MAX_ITEM_VENDA as numeric(15,4)) as VLR_MAX_ITEM_VENDA, ");
                strBParam.Append("cast(case pdv.IMPFISCAL_CONTRAVALEAPENASDUAL when 'S' then 1 else 0 end as bit) as imprime_contra_vale_dual, ");
                strBParam.Append("pdv.IMPFISCAL_ORDEMRESUMOVENDA, pdv.DESCRICAO, pdv.TX_UPD_DISPLAY, ");
                strBParam.Append("cast(case pdv.USA_NFCE when 'S' then 1 else 0 end as bit) as USA_NFCE, ");
                strBParam.Append("cast(case pdv.USA_SAT when 'S' then 1 else 0 end as bit) as USA_SAT, pdv.ID_SAT, pdv.ambiente_nfce, ");
                strBParam.Append("sat.it_sat, sat.cod_ativacao as cod_ativacao_sat, sat.num_serie as num_serie_sat, sat.assinatura_ac ");
                strBParam.Append(",ecf.NUMSERIE as num_serie_ecf, ecf.NUMECF as num_ecf, pdv.DELAY_LEITOR_PS2, pdv.modulo ");
                strBParam.Append("from PARAM_PDV pdv ");
                // The keyboard is matched by its description. When nothing matches, id_teclado is
                // null.
                strBParam.Append("left join " + BdSolusComplemento + "imp_cad_teclado tec on tec.descricao = pdv.NOME_TECLADO ");
                // This join supplies the id_pdv and dhalteracao used to choose between insert and
                // update.
                strBParam.Append("left join " + BdSolusComplemento + "imp_cad_pdv p on p.cod_pdv = pdv.pdv ");
                strBParam.Append("left join ");
                strBParam.Append("cad_sat sat on sat.id_sat = pdv.id_sat ");
                strBParam.Append("left join ");
                strBParam.Append("cdorigem ori on ori.idcdorigem = pdv.idcdorigem ");
                strBParam.Append("left join ");
                strBParam.Append(" CDECFS ecf on ecf.IDECF = pdv.IDECF");
                // Only installed PDVs are read. PDVs that are not installed are handled by
                // ExcluiPDV_Supervisor after validation.
                strBParam.Append(" where pdv.INSTALADO = 'S' ");

                string cmdExecut = strBParam.ToString();

                // Clearing the field first means a failing query leaves no table from an earlier
                // import behind.
                _dtExterno = null;

                var ds = dbConn.AsDataset(strBParam.AsString());
                // A result with no table becomes an empty table, which ValidaPdv counts as an
                // error.
                _dtExterno = (ds.Tables.Count > 0) ? _dtExterno = ds.Tables[0] : new DataTable();

                return true;
            }
            catch (Exception ex)
            {
                Msg.Warning("Não foi possível importar os dados de PDV. " + ex.Message);
                MsgErro = "Não foi possível importar os dados de PDV." + ex;
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Inserts or updates each PDV row, then removes copies of PDVs that no longer qualify.
        /// </summary>
        private void ValidaPdv()
        {
            if (!_dtExterno.IsNull())
            {
                if (_dtExterno.Rows.Count > 0)
                {
                    foreach (DataRow drExt in _dtExterno.Rows)
                    {
                        //modulo 0 = pdv ; 1 = autoatendimento        
                        if (drExt["modulo"].ToInt32() == 0)
                        {
                            int ID_PDV = drExt["id_pdv"].ToInt32();
                            DateTime dataAlteracaoExterno = drExt["DHALTER"].ToDateTime();
                            DateTime dataAlteracaoInterno = drExt["dhalteracao"].ToDateTime();

                            // A -1 id means imp_cad_pdv has no copy, so the row is inserted
                            // without comparing dates.
                            if (ID_PDV != -1)
                            {
                                // Equal change times still update, and a source older than the
                                // copy is skipped.
                                if (dataAlteracaoExterno >= dataAlteracaoInterno)
                                {
                                    AtualizarPdv(drExt);
                                }
                            }
                            else
                            {
                                InserirPdv(drExt);
                            }

                        }

                    }
                }
                else
                {
                    // Unlike the justifications import, an empty PDV result counts as an error,
                    // yet the exclusion step below still runs.
                    Msg.Warning("Não foi possível importar os dados de PDV. ");
                    MsgErro = "Não foi possível importar os dados de PDV.";
                    _errorCount++;
                }

                // Runs whenever the table is not null, including when it has no rows.
                ExcluiPDV_Supervisor();
            }
            else
            {
                Msg.Warning("Não foi possível importar os dados de PDV. ");
                MsgErro = "Não foi possível importar os dados de PDV.";
                _errorCount++;
            }


        }


        /// <summary>
        /// Método para excluir pdvs desabilitados
        /// </summary>
        private void ExcluiPDV_Supervisor()
        {

            // Every failure in this method is only logged. It does not touch _errorCount, MsgErro
            // or the user warning.
            try
            {

                StringBuilder strBParam = new StringBuilder();

                // The left join does not filter anything. Every PARAM_PDV row that is not
                // installed or is self-service is returned, whether or not a copy exists.
                strBParam.Append("select p.PDV as codPdv FROM PARAM_PDV p  ");
                strBParam.Append("LEFT join " + BdSolusComplemento + " imp_cad_pdv i on p.PDV = I.COD_PDV ");
                // The enum value is cast to its integer and written into the SQL as a number.
                strBParam.Append(" WHERE p.INSTALADO = 'N' or p.modulo = " + (int)EXT_TipoAtendimento.AutoAtendimento );

                string cmdExecut = strBParam.ToString();
                var ds = dbConn.AsDataset(strBParam.AsString());
                string codigos = "";


                if (!ds.IsNull())
                {
                    if (!ds.Tables.IsNull())
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                            {
                                // Builds a comma-separated list. For example, rows 3, 7 and 12
                                // give "3,7,12", with no comma before the first code.
                                codigos = codigos.IsNullOrEmpty() ? ds.Tables[0].Rows[x][0].ToString() : (codigos + "," + ds.Tables[0].Rows[x][0].ToString());
                            }
                        }
                    }
                }




                // The delete runs only when at least one code was found, so an empty in() list is
                // never sent.
                if (codigos.IsNotNullOrEmpty())
                {
                    StringBuilder strBExclusao = new StringBuilder();

                    strBExclusao.Append(" delete from imp_cad_pdv ");
                    // The codes are written straight into the IN list as text taken from the PDV
                    // column.
                    strBExclusao.Append(" where cod_pdv in(" + codigos + ")");

                    string cmdExecut_Exc = strBExclusao.ToString();

                    // Runs on the Supervisor connection, and the outcome of TryExecuteNonQuery is
                    // not checked.
                    conSupervisor.TryExecuteNonQuery(cmdExecut_Exc);
                }

            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, and the import carries on as if the cleanup had
                // succeeded.
                log.Save("Erro ao tentar excluir pdvs não habilitados do banco Supervisor. exceção : " + ex.Message);
            }
        }


    }
}
