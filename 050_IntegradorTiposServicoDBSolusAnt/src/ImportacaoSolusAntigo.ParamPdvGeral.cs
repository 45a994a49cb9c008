/*
 * Copies parameter settings from an external database into the store database for the company in
 * ID_Empresa. For the general parameters, ImportarParamGeral resets _errorCount and fills the
 * shared _dtExterno with at most one row read through _dbConnExterno. ValidaParamGeral then
 * inserts or updates param_geral through _dbConnSolus, depending on whether the store already has
 * a row for the company. The PDV methods take a row supplied by their caller and write param_pdv
 * in the same way. Insert and update failures are caught and passed to TratarRelatorioErros, while
 * failures of the fill queries are wrapped and rethrown to the caller. The SYNOZA import first
 * fills _dtExterno from CFG_SYNOZA and runs its later steps only when the fills succeed.
 */
namespace Integrador.TiposServico.DBSolusAntigo
{
    #region Using

    using System;
    using System.Text;
    using Draberix.Framework.Data;
    using System.Data;

    #endregion

    /// <summary>
    /// Define métodos para integração entre o Solus (loja) e o Solus antigo
    /// </summary>
    public partial class ImportacaoSolusAntigo
    {
        #region Métodos

        #region Parametros PDV

        /// <summary>
        /// Atualiza o registro dos parametros PDV
        /// </summary>
        /// <param name="drExt">Registro a ser atualizado</param>
        private void AtualizarParamPdv(DataRow drExt)
        {
            // Any failure while binding or running the update is caught below and reported, and
            // the method then returns normally. This includes a column name missing from drExt.
            try
            {
                // Only the param_pdv row matching the current company is targeted. If the store
                // has no such row, the update matches zero rows and nothing is written.
                string strSql = "update param_pdv set cod_tipo_montagem_produto = @cod_tipo_montagem_produto, vlr_max_sangria = @vlr_max_sangria,vlr_max_peso_balanca = @vlr_max_peso_balanca,solicita_vendedor = @solicita_vendedor, imprime_texto_rodape_cupom = @imprime_texto_rodape_cupom,";
                strSql += "msg_promo_ecf = @msg_promo_ecf, msg_cabecalho_nf = @msg_cabecalho_nf,msg_rodape_nf = @msg_rodape_nf,msg_promo_emissao_lista = @msg_promo_emissao_lista,imprime_logotipo_emissao_lista = @imprime_logotipo_emissao_lista, usa_mesa = @usa_mesa,mesa_fecha_padrao = @mesa_fecha_padrao, ";
                strSql += "dir_arq_nfp_local = @dir_arq_nfp_local,dir_arq_local = @dir_arq_local,imprime_valores_fech_dia = @imprime_valores_fech_dia, imprime_fech_caixa_cego = @imprime_fech_caixa_cego,usa_tipo_fech_caixa_cego = @usa_tipo_fech_caixa_cego,verifica_fech_impressora = @verifica_fech_impressora, tipo_fech_caixa_cego = @tipo_fech_caixa_cego,";
                strSql += "hora_min_fech_caixa = @hora_min_fech_caixa, ";
                strSql += "permite_red_z_caixa_aberto = @permite_red_z_caixa_aberto,imprime_mesa_lugar = @imprime_mesa_lugar, nr_vias_comprovante_venda = @nr_vias_comprovante_venda, define_limite_mesa = @define_limite_mesa, usa_consumacao = @usa_consumacao, inclui_couvert_consumacao = @inclui_couvert_consumacao, rgb_formulario = @rgb_formulario,rgb_componente = @rgb_componente, ";
                strSql += "msg_adicional_sat = @msg_adicional_sat, dir_arq_cfe_local = @dir_arq_cfe_local, solicita_impressao_extrato_cfe = @solicita_impressao_extrato_cfe, tipo_impressao_extrato_cfe = @tipo_impressao_extrato_cfe, tam_min_descricao_item = @tam_min_descricao_item, ass_ac_sat = @ass_ac_sat, ";
                strSql += "tipo_contingencia_nfce = @tipo_contingencia_nfce, just_contingencia_nfce = @just_contingencia_nfce, cod_seg_contribuinte_nfce = @cod_seg_contribuinte_nfce, tipo_imp_nfce = @tipo_imp_nfce, info_adic_nfce = @info_adic_nfce, dir_arq_nfce_local = @dir_arq_nfce_local, id_tef = @id_tef, datahora_alteracao = @datahora_alteracao where id_empresa = @id_empresa";

                // The command runs on the store connection _dbConnSolus. The values come from
                // drExt, whose column names often differ from the targets: tipo_mont feeds
                // cod_tipo_montagem_produto and pede_vendedor feeds solicita_vendedor.
                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };
                // The company key is taken from the instance, not from drExt, so the row written
                // is always the current company's, whatever company the source row describes.
                cmd.Parameters["@id_empresa"] = this.ID_Empresa;
                cmd.Parameters["@cod_tipo_montagem_produto"] = drExt["tipo_mont"];
                cmd.Parameters["@vlr_max_sangria"] = drExt["vlr_max_sangria"];
                cmd.Parameters["@vlr_max_peso_balanca"] = drExt["vlr_max_peso_balanca"];
                cmd.Parameters["@solicita_vendedor"] = drExt["pede_vendedor"];               
                cmd.Parameters["@imprime_texto_rodape_cupom"] = drExt["imprime_texto_rodape_cupom"];
                cmd.Parameters["@msg_promo_ecf"] = drExt["MSG_PROMO_ECF"];
                cmd.Parameters["@msg_cabecalho_nf"] = drExt["CABECALHO_NAO_FISCAL"];
                cmd.Parameters["@msg_rodape_nf"] = drExt["RODAPE_NAO_FISCAL"];
                cmd.Parameters["@msg_promo_emissao_lista"] = drExt["MSG_PROMO_EMISSAOLISTA"];
                cmd.Parameters["@imprime_logotipo_emissao_lista"] = drExt["imprime_logotipo_emissao_lista"];
                cmd.Parameters["@usa_mesa"] = drExt["usa_mesa"];
                cmd.Parameters["@mesa_fecha_padrao"] = drExt["mesa_fecha_padrao"];
                // Source path columns are renamed on the way in: PATH_ARQ_SINTEGRA goes to
                // dir_arq_nfp_local and PDV_PASTAVENDA goes to dir_arq_local.
                cmd.Parameters["@dir_arq_nfp_local"] = drExt["PATH_ARQ_SINTEGRA"];
                cmd.Parameters["@dir_arq_local"] = drExt["PDV_PASTAVENDA"];
                cmd.Parameters["@imprime_valores_fech_dia"] = drExt["imprime_valores_fech_dia"];
                cmd.Parameters["@imprime_fech_caixa_cego"] = drExt["imprime_fech_caixa_cego"];
                cmd.Parameters["@usa_tipo_fech_caixa_cego"] = drExt["usa_tipo_fech_caixa_cego"];
                cmd.Parameters["@verifica_fech_impressora"] = drExt["verifica_fech_impressora"];
                // TIPO_FECHAMENTO is copied here as it is read, including "N" and null values. The
                // insert path instead replaces those two cases with "P".
                cmd.Parameters["@tipo_fech_caixa_cego"] = drExt["TIPO_FECHAMENTO"];
                cmd.Parameters["@hora_min_fech_caixa"] = drExt["hora_min_fech_caixa"];
                cmd.Parameters["@permite_red_z_caixa_aberto"] = drExt["permite_red_z_caixa_aberto"];
                cmd.Parameters["@imprime_mesa_lugar"] = drExt["imprime_mesa_lugar"];
                cmd.Parameters["@nr_vias_comprovante_venda"] = drExt["nr_vias_comprovante_venda"];
                cmd.Parameters["@define_limite_mesa"] = drExt["define_limite_mesa"];
                cmd.Parameters["@usa_consumacao"] = drExt["usa_consumacao"];
                cmd.Parameters["@inclui_couvert_consumacao"] = drExt["inclui_couvert_consumacao"];
                // CODCORFORM and CODCORCAMPODADOS feed the two rgb_ columns without any
                // conversion.
                cmd.Parameters["@rgb_formulario"] = drExt["CODCORFORM"];
                cmd.Parameters["@rgb_componente"] = drExt["CODCORCAMPODADOS"];
                // The change time comes from the source's DHALTER, not from the database clock, so
                // the store row keeps the source's own modification time.
                cmd.Parameters["@datahora_alteracao"] = drExt["DHALTER"];
                cmd.Parameters["@msg_adicional_sat"] = drExt["msg_adicional_sat"];
                cmd.Parameters["@dir_arq_cfe_local"] = drExt["dir_arq_cfe_local"];
                cmd.Parameters["@solicita_impressao_extrato_cfe"] = drExt["solicita_impressao_extrato_cfe"];
                cmd.Parameters["@tipo_impressao_extrato_cfe"] = drExt["tipo_impressao_extrato_cfe"];
                // In this update, only tam_min_descricao_item is converted to int before binding.
                // Every other value is bound as the DataRow object, including DBNull values as
                // they are read.
                cmd.Parameters["@tam_min_descricao_item"] = drExt["tam_min_descricao_item"].ConvertTo<int>();
                cmd.Parameters["@ass_ac_sat"] = drExt["ass_ac_sat"];
                cmd.Parameters["@tipo_contingencia_nfce"] = drExt["tipo_contingencia_nfce"];
                cmd.Parameters["@just_contingencia_nfce"] = drExt["just_contingencia_nfce"];
                cmd.Parameters["@cod_seg_contribuinte_nfce"] = drExt["cod_seg_contribuinte_nfce"];
                cmd.Parameters["@tipo_imp_nfce"] = drExt["tipo_imp_nfce"];
                cmd.Parameters["@info_adic_nfce"] = drExt["info_adic_nfce"];
                cmd.Parameters["@dir_arq_nfce_local"] = drExt["dir_arq_nfce_local"];
                // The source column idtef feeds id_tef.
                cmd.Parameters["@id_tef"] = drExt["idtef"];

                // If no param_pdv row exists for the company, the update matches zero rows and
                // leaves the table unchanged.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Errors are reported under "Parâmetros" / "Parâmetros PDV". The insert below uses
                // the same labels, so the report does not show which of the two failed.
                this.TratarRelatorioErros("Parâmetros", "", "Parâmetros PDV", ex, "");
            }
        }

        /// <summary>
        /// Insere o registro dos parametros PDV
        /// </summary>
        /// <param name="drExt">Registro a ser inserido</param>
        private void InserirParamPdv(DataRow drExt)
        {
            // As in the update, any failure while binding or inserting is caught and reported, not
            // thrown.
            try
            {
                // id_param_pdv receives the same @id_empresa value as id_empresa, so the PDV
                // parameter id equals the company id. Both timestamp columns are set from
                // sysdatetime() at insert time, not from the source DHALTER.
                string strSql = "insert into param_pdv (id_empresa, id_param_pdv, cod_tipo_montagem_produto, vlr_max_sangria,vlr_max_peso_balanca,solicita_vendedor, imprime_texto_rodape_cupom,msg_promo_ecf, msg_cabecalho_nf,msg_rodape_nf, msg_promo_emissao_lista,imprime_logotipo_emissao_lista, usa_mesa,mesa_fecha_padrao, define_limite_mesa, usa_consumacao, inclui_couvert_consumacao, dir_arq_nfp_local,dir_arq_local,imprime_valores_fech_dia, imprime_fech_caixa_cego,usa_tipo_fech_caixa_cego,verifica_fech_impressora, tipo_fech_caixa_cego,hora_min_fech_caixa, permite_red_z_caixa_aberto,imprime_mesa_lugar, nr_vias_comprovante_venda, rgb_formulario,rgb_componente, msg_adicional_sat, dir_arq_cfe_local, solicita_impressao_extrato_cfe, tipo_impressao_extrato_cfe, tam_min_descricao_item, ass_ac_sat, tipo_contingencia_nfce, just_contingencia_nfce, cod_seg_contribuinte_nfce, tipo_imp_nfce, info_adic_nfce, dir_arq_nfce_local, id_tef, datahora_insercao,datahora_alteracao) ";
                // Two parameter names differ from their columns: @id_tipo_montagem_produto fills
                // cod_tipo_montagem_produto and @dir_arq_nfp fills dir_arq_nfp_local. Values map
                // to columns by position, so both lists must change together.
                strSql += "values (@id_empresa, @id_empresa, @id_tipo_montagem_produto, @vlr_max_sangria,@vlr_max_peso_balanca,@solicita_vendedor, @imprime_texto_rodape_cupom,@msg_promo_ecf, @msg_cabecalho_nf,@msg_rodape_nf, @msg_promo_emissao_lista,@imprime_logotipo_emissao_lista, @usa_mesa,@mesa_fecha_padrao, @define_limite_mesa, @usa_consumacao, @inclui_couvert_consumacao, @dir_arq_nfp,@dir_arq_local,@imprime_valores_fech_dia, @imprime_fech_caixa_cego,@usa_tipo_fech_caixa_cego,@verifica_fech_impressora, @tipo_fech_caixa_cego,@hora_min_fech_caixa, @permite_red_z_caixa_aberto,@imprime_mesa_lugar, @nr_vias_comprovante_venda, @rgb_formulario,@rgb_componente, @msg_adicional_sat, @dir_arq_cfe_local, @solicita_impressao_extrato_cfe, @tipo_impressao_extrato_cfe, @tam_min_descricao_item, @ass_ac_sat, @tipo_contingencia_nfce, @just_contingencia_nfce, @cod_seg_contribuinte_nfce, @tipo_imp_nfce, @info_adic_nfce, @dir_arq_nfce_local,@id_tef, sysdatetime(),sysdatetime());";                

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };
                cmd.Parameters["@id_empresa"] = this.ID_Empresa;
                cmd.Parameters["@id_tipo_montagem_produto"] = drExt["tipo_mont"];
                cmd.Parameters["@vlr_max_sangria"] = drExt["vlr_max_sangria"];
                cmd.Parameters["@vlr_max_peso_balanca"] = drExt["vlr_max_peso_balanca"];
                cmd.Parameters["@solicita_vendedor"] = drExt["pede_vendedor"];
                cmd.Parameters["@imprime_texto_rodape_cupom"] = drExt["imprime_texto_rodape_cupom"];
                cmd.Parameters["@msg_promo_ecf"] = drExt["MSG_PROMO_ECF"];
                cmd.Parameters["@msg_cabecalho_nf"] = drExt["CABECALHO_NAO_FISCAL"];
                cmd.Parameters["@msg_rodape_nf"] = drExt["RODAPE_NAO_FISCAL"];
                cmd.Parameters["@msg_promo_emissao_lista"] = drExt["MSG_PROMO_EMISSAOLISTA"];
                cmd.Parameters["@imprime_logotipo_emissao_lista"] = drExt["imprime_logotipo_emissao_lista"];
                cmd.Parameters["@usa_mesa"] = drExt["usa_mesa"];
                cmd.Parameters["@mesa_fecha_padrao"] = drExt["mesa_fecha_padrao"];
                cmd.Parameters["@define_limite_mesa"] = drExt["define_limite_mesa"];
                cmd.Parameters["@usa_consumacao"] = drExt["usa_consumacao"];
                cmd.Parameters["@inclui_couvert_consumacao"] = drExt["inclui_couvert_consumacao"];
                cmd.Parameters["@dir_arq_nfp"] = drExt["PATH_ARQ_SINTEGRA"];
                cmd.Parameters["@dir_arq_local"] = drExt["PDV_PASTAVENDA"];
                cmd.Parameters["@imprime_valores_fech_dia"] = drExt["imprime_valores_fech_dia"];
                cmd.Parameters["@imprime_fech_caixa_cego"] = drExt["imprime_fech_caixa_cego"];
                cmd.Parameters["@usa_tipo_fech_caixa_cego"] = drExt["usa_tipo_fech_caixa_cego"];
                cmd.Parameters["@verifica_fech_impressora"] = drExt["verifica_fech_impressora"];
                // "P" is the value stored when the source gives no usable closing type.
                string tipoFechCaixaCego = "P";
                // Because of short-circuit evaluation, the DBNull check runs before AsString.
                // Worked cases: null gives "P", "N" gives "P", and any other value such as "C" is
                // stored unchanged.
                if (drExt["TIPO_FECHAMENTO"] != System.DBNull.Value && drExt["TIPO_FECHAMENTO"].AsString() != "N")
                {
                    tipoFechCaixaCego = drExt["TIPO_FECHAMENTO"].AsString();
                }
                cmd.Parameters["@tipo_fech_caixa_cego"] = tipoFechCaixaCego;
                cmd.Parameters["@hora_min_fech_caixa"] = drExt["hora_min_fech_caixa"];
                cmd.Parameters["@permite_red_z_caixa_aberto"] = drExt["permite_red_z_caixa_aberto"];
                cmd.Parameters["@imprime_mesa_lugar"] = drExt["imprime_mesa_lugar"];
                cmd.Parameters["@nr_vias_comprovante_venda"] = drExt["nr_vias_comprovante_venda"];
                cmd.Parameters["@rgb_formulario"] = drExt["CODCORFORM"];
                cmd.Parameters["@rgb_componente"] = drExt["CODCORCAMPODADOS"];
                cmd.Parameters["@msg_adicional_sat"] = drExt["msg_adicional_sat"];
                cmd.Parameters["@dir_arq_cfe_local"] = drExt["dir_arq_cfe_local"];
                cmd.Parameters["@solicita_impressao_extrato_cfe"] = drExt["solicita_impressao_extrato_cfe"];
                cmd.Parameters["@tipo_impressao_extrato_cfe"] = drExt["tipo_impressao_extrato_cfe"];
                // Here tam_min_descricao_item and ass_ac_sat are bound as strings, whereas the
                // update converts tam_min_descricao_item to int.
                cmd.Parameters["@tam_min_descricao_item"] = drExt["tam_min_descricao_item"].AsString();
                cmd.Parameters["@ass_ac_sat"] = drExt["ass_ac_sat"].AsString();
                cmd.Parameters["@tipo_contingencia_nfce"] = drExt["tipo_contingencia_nfce"];
                cmd.Parameters["@just_contingencia_nfce"] = drExt["just_contingencia_nfce"];
                cmd.Parameters["@cod_seg_contribuinte_nfce"] = drExt["cod_seg_contribuinte_nfce"];
                cmd.Parameters["@tipo_imp_nfce"] = drExt["tipo_imp_nfce"];
                cmd.Parameters["@info_adic_nfce"] = drExt["info_adic_nfce"];
                cmd.Parameters["@dir_arq_nfce_local"] = drExt["dir_arq_nfce_local"];
                cmd.Parameters["@id_tef"] = drExt["idtef"];

                // A failure here, for example a duplicate key when a row for the company already
                // exists, is handled by the catch below.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // This uses the same error labels as the PDV update.
                this.TratarRelatorioErros("Parâmetros", "", "Parâmetros PDV", ex, "");
            }
        }

        #endregion

        #region Param Geral

        /// <summary>
        /// Runs the general parameter import for the current company over the window
        /// dtUltimoImportacao to dtUltimoEnvio. etapa is used only for progress messages.
        /// Exceptions from the fill query are not caught here and reach the caller.
        /// </summary>
        public bool ImportarParamGeral(string etapa, DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            // Resetting the counter makes the result below reflect only errors counted during this
            // call.
            _errorCount = 0;            

            // The fill method returns true or throws, so validation runs whenever the query
            // succeeds.
            if (this.PreencheDataTableParamGeral(dtUltimoImportacao, dtUltimoEnvio))
            {
                this.ValidaParamGeral(etapa);
            }

            // Returns false when _errorCount is above zero after the steps. The insert and update
            // methods send their failures to TratarRelatorioErros instead of throwing.
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Preenche o DataTable com os dados para serem validados e serem atualizados para a empresa em específico
        /// </summary>
        /// <param name="dtUltimoImportacao">Data da última atualização dos parâmetros</param>
        /// <param name="dtUltimoEnvio">Data do processo de atualização</param>
        /// <returns>Se o preenchimento do DataTable ocorreu com sucesso</returns>
        private bool PreencheDataTableParamGeral(DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            try
            {
                // The query is built as text. The company id and the window dates are concatenated
                // in as literals rather than bound as parameters.
                StringBuilder strBld = new StringBuilder();

                // top 1 limits the result to at most one row. Each 'S' flag becomes bit 1, and any
                // other value, including null, becomes 0. For example, CPF_ERRADO 'S' gives
                // val_cpf 1 and 'N' gives 0.
                strBld.Append("select top 1 cast(case CPF_ERRADO when 'S' then 1 else 0 end as bit) as val_cpf, ");
                // The value is -1 when the left join finds no store param_geral row for the
                // company. ValidaParamGeral uses this -1 to choose an insert.
                strBld.Append("isnull(pger.id_param_geral, -1) as id_param_geral,");
                // regra_iat comes from the first PARAM_VENDAS row: truncar_vlr_prod 'N' gives 'A',
                // and any other value, null included, gives 'T'. If PARAM_VENDAS has no rows, the
                // subquery yields null.
                strBld.Append("cast((select top 1 case truncar_vlr_prod when 'N' then 'A' else 'T' end from PARAM_VENDAS) as char(1)) as regra_iat,");
                strBld.Append("cast(case CNPJ_ERRADO when 'S' then 1 else 0 end as bit) as val_cnpj, ");
                strBld.Append("cast(case ger.VALIDA_IE when 'S' then 1 else 0 end as bit) as val_ie, ");
                strBld.Append("cast(case CNPJ_CPF_OBRIG when'S' then 1 else 0 end as bit) as obriga_cpf, ");
                strBld.Append("cast(case USA_PRECO_OFFLINE when 'S' then 1 else 0 end as bit) as usa_preco_off, ");
                // This reads CNPJ_CPF_OBRIG, the same column as obriga_cpf, so obriga_cpf and
                // obriga_cnpj always carry the same value.
                strBld.Append("cast(case CNPJ_CPF_OBRIG when 'S' then 1 else 0 end as bit) as obriga_cnpj, ");
                strBld.Append("DIGITS_VENDA, DIGITS_QTDE, PATH_IMG_CLIENTES, PATH_IMG_PRODUTOS, PATH_ARQ_DADOS_BALANCA, ");
                strBld.Append("ger.PATH_IMP_REMOTA, SERVER_MANUAL, CODBARRA_COMPLEM_CONSUMO, CODBARRA_COMPLEM_COUVERT, ger.PATH_SINTEGRA , ");
                // These are the ids of the cad_forma_pgto rows matched by the four COD_FORMA_*
                // joins below. They fill id_forma_pgto_1 to id_forma_pgto_4.
                strBld.Append("f1.id_forma_pgto as fp1, f2.id_forma_pgto as fp2, f3.id_forma_pgto as fp3, f4.id_forma_pgto as fp4, ");
                strBld.Append("ger.DIR_ARQ_CFE as dir_arq_cfe, pg.senha_nrdigitospdv, pg.senha_nrdigitossenha, ");
                // GetStrSqlTableUpdateDateTime returns SQL text that is appended as an expression.
                // Its result, aliased DHALTER, later becomes datahora_alteracao on update.
                string dhalteracao = GetStrSqlTableUpdateDateTime("PARAM_GERAL", true);
                strBld.Append(dhalteracao);
                // dhalteracao is the store row's current change time. It is null when the left
                // join finds no store row.
                strBld.Append(" as DHALTER, pger.datahora_alteracao as dhalteracao ");
                // PARAM_PDV_GERAL and PARAM_GERAL are listed with a comma, so every pairing of
                // their rows is formed before top 1 keeps one.
                strBld.Append("from PARAM_PDV_GERAL pg, PARAM_GERAL ger ");
                // These are inner joins: if any of the four COD_FORMA_* values has no matching
                // cad_forma_pgto row, the query returns nothing and nothing is imported.
                // BdSolusComplemento is prepended directly to each table name.
                strBld.Append("join ").Append(BdSolusComplemento);
                strBld.Append("cad_forma_pgto f1 on f1.id_forma_pgto=ger.COD_FORMA_DINHEIRO ");
                strBld.Append("join ").Append(BdSolusComplemento);
                strBld.Append("cad_forma_pgto f2 on f2.id_forma_pgto=ger.COD_FORMA_TICKET ");
                strBld.Append("join ").Append(BdSolusComplemento);
                strBld.Append("cad_forma_pgto f3 on f3.id_forma_pgto=ger.COD_FORMA_CHEQUE ");
                strBld.Append("join ").Append(BdSolusComplemento);
                strBld.Append("cad_forma_pgto f4 on f4.id_forma_pgto=ger.COD_FORMA_CARTAO ");
                // The left join keeps the source row even when the store has no param_geral row
                // for the company. The company id is concatenated directly into the join
                // condition.
                strBld.Append("left join ").Append(BdSolusComplemento);
                strBld.Append("param_geral pger on pger.id_empresa = ").Append(this.ID_Empresa);
                strBld.Append(" where (");

                // The same update-time expression is built again for PARAM_GERAL, and once more
                // for PARAM_VENDAS, for use in the filter.
                string dhalterGeral = GetStrSqlTableUpdateDateTime("PARAM_GERAL", true);
                string dhalterVenda = GetStrSqlTableUpdateDateTime("PARAM_VENDAS", true);

                // The window is inclusive at both ends. For example, with a 10:00:00 to 12:00:00
                // window, a change at 11:00 matches and so does one at exactly 12:00:00.
                strBld.Append(dhalterGeral);
                strBld.Append(" >= ");
                // Dates are written as dd/MM/yyyy HH:mm:ss text. The server must read this text as
                // day-month-year for the comparison to hold.
                strBld.Append("'" + dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss") + "'");
                strBld.Append(" and ");
                strBld.Append(dhalterGeral);
                strBld.Append(" <= ");
                strBld.Append("'" + dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss") + "')");
                // A row qualifies when either PARAM_GERAL or PARAM_VENDAS changed inside the
                // window, so a change to sales settings alone still triggers the import.
                strBld.Append("  or (");
                strBld.Append(dhalterVenda);
                strBld.Append(" >= ");
                strBld.Append("'" + dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss") + "'");
                strBld.Append(" and ");
                strBld.Append(dhalterVenda);
                strBld.Append(" <= ");
                strBld.Append("'" + dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss") + "') ");

                // The table is cleared before the query so that, if GetDataTable throws, no table
                // from an earlier step remains in _dtExterno.
                _dtExterno = null;               

                _dtExterno = _dbConnExterno.GetDataTable(strBld.AsString());
                return true;
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception. ImportarParamGeral does
                // not catch it, so it reaches that method's caller.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Verifica a necessidade de INSERT ou UPDATE na base de dados
        /// </summary>
        /// <param name="etapa">Descrição da etapa de processamento</param>
        private void ValidaParamGeral(string etapa)
        {
            // A null table is logged and nothing is written. This branch does not touch
            // _errorCount.
            if (!_dtExterno.IsNull())
            {
                // rowIndex serves only the progress message and becomes 1 before it is shown.
                int rowIndex = 0;
                int rowsCount = _dtExterno.Rows.Count;

                // An empty table means nothing changed in the window, or the joins matched
                // nothing. In that case nothing is written and no error is counted here.
                if (rowsCount > 0)
                {
                    rowIndex++;
                    // Progress is reported as row 1 of rowsCount. Because of top 1, rowsCount is 1
                    // whenever this runs.
                    this.EditarMsgEtapa(etapa, rowIndex, rowsCount);

                    // Only the first row is used, which matches the single row the query can
                    // return.
                    int id_param_geral = Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.Rows[0]["id_param_geral"]);

                    DateTime dhalteracao_ext = Draberix.Framework.Core.ConvertType.ToDateTime(_dtExterno.Rows[0]["DHALTER"]);
                    DateTime dhalteracao_loja = Draberix.Framework.Core.ConvertType.ToDateTime(_dtExterno.Rows[0]["dhalteracao"]);

                    // -1 is the value the query gives through isnull when the store has no row for
                    // the company. Any other id means a row exists and is updated.
                    if (id_param_geral != -1)
                    {
                        this.AtualizarParamGeral(_dtExterno.Rows[0]);
                    }
                    else
                    {
                        this.InserirParamGeral(_dtExterno.Rows[0]);
                    }
                }
            }
            else
            {
                // The message is written through GravaLog. This branch does not count an error.
                GravaLog("Não foi possível importar os parâmetros gerais do sistema.");
            }
        }

        /// <summary>
        /// Atualiza o registro dos parametros gerais
        /// </summary>
        /// <param name="drExt">Registro a ser atualizado</param>
        private void AtualizarParamGeral(DataRow drExt)
        {
            // Any failure while binding or updating is caught and reported, not thrown.
            try
            {
                // The company id is concatenated into the WHERE text rather than bound.
                // datahora_alteracao receives the source DHALTER, so the store keeps the source's
                // change time.
                string strSql = "update param_geral set valida_cpf = @valida_cpf, valida_cnpj = @valida_cnpj, valida_ie = @valida_ie, permite_altera_preco_offline = @permite_altera_preco_offline,obriga_preenchimento_cpf = @obriga_preenchimento_cpf, obriga_preenchimento_cnpj = @obriga_preenchimento_cnpj, regra_iat = @regra_iat, num_digito_vlr = @num_digito_vlr, num_digito_qtde = @num_digito_qtde, dir_img_cliente = @dir_img_cliente, dir_img_produto = @dir_img_produto, dir_arq_nfp = @dir_arq_nfp, dir_arq_balanca = @dir_arq_balanca, dir_arq_impressao = @dir_arq_impressao, url_srv_help = @url_srv_help, cod_barra_compl_consumacao = @cod_barra_compl_consumacao, cod_barra_compl_couvert = @cod_barra_compl_couvert, id_forma_pgto_1 = @id_forma_pgto_1, id_forma_pgto_2 = @id_forma_pgto_2, id_forma_pgto_3 = @id_forma_pgto_3, id_forma_pgto_4 = @id_forma_pgto_4, dir_arq_cfe = @dir_arq_cfe, senha_numero_digitos_pdv = @senha_numero_digitos_pdv, senha_numero_digitos_senha = @senha_numero_digitos_senha, datahora_alteracao = @datahora_alteracao  where id_empresa = " + this.ID_Empresa.ToString();

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };
                // val_cpf is bound as read from the row, while the other flags pass through
                // ConvertTo<bool>.
                cmd.Parameters["@valida_cpf"] = drExt["val_cpf"];
                cmd.Parameters["@valida_cnpj"] = drExt["val_cnpj"].ConvertTo<bool>();
                cmd.Parameters["@valida_ie"] = drExt["val_ie"].ConvertTo<bool>();
                cmd.Parameters["@permite_altera_preco_offline"] = drExt["usa_preco_off"].ConvertTo<bool>();
                cmd.Parameters["@obriga_preenchimento_cpf"] = drExt["obriga_cpf"].ConvertTo<bool>();
                cmd.Parameters["@obriga_preenchimento_cnpj"] = drExt["obriga_cnpj"].ConvertTo<bool>();
                cmd.Parameters["@regra_iat"] = drExt["regra_iat"];
                // Digit counts and the four payment form ids are converted to int before binding.
                cmd.Parameters["@num_digito_vlr"] = drExt["DIGITS_VENDA"].ConvertTo<int>();
                cmd.Parameters["@num_digito_qtde"] = drExt["DIGITS_QTDE"].ConvertTo<int>();
                cmd.Parameters["@dir_img_cliente"] = drExt["PATH_IMG_CLIENTES"];
                cmd.Parameters["@dir_img_produto"] = drExt["PATH_IMG_PRODUTOS"];
                // Column names change here: PATH_SINTEGRA feeds dir_arq_nfp, PATH_IMP_REMOTA feeds
                // dir_arq_impressao and SERVER_MANUAL feeds url_srv_help.
                cmd.Parameters["@dir_arq_nfp"] = drExt["PATH_SINTEGRA"];
                cmd.Parameters["@dir_arq_balanca"] = drExt["PATH_ARQ_DADOS_BALANCA"];
                cmd.Parameters["@dir_arq_impressao"] = drExt["PATH_IMP_REMOTA"];
                cmd.Parameters["@url_srv_help"] = drExt["SERVER_MANUAL"];
                cmd.Parameters["@cod_barra_compl_consumacao"] = drExt["CODBARRA_COMPLEM_CONSUMO"];
                cmd.Parameters["@cod_barra_compl_couvert"] = drExt["CODBARRA_COMPLEM_COUVERT"];
                cmd.Parameters["@id_forma_pgto_1"] = drExt["fp1"].ConvertTo<int>();
                cmd.Parameters["@id_forma_pgto_2"] = drExt["fp2"].ConvertTo<int>();
                cmd.Parameters["@id_forma_pgto_3"] = drExt["fp3"].ConvertTo<int>();
                cmd.Parameters["@id_forma_pgto_4"] = drExt["fp4"].ConvertTo<int>();
                cmd.Parameters["@datahora_alteracao"] = drExt["DHALTER"];
                cmd.Parameters["@dir_arq_cfe"] = drExt["dir_arq_cfe"];
                cmd.Parameters["@senha_numero_digitos_pdv"] = drExt["senha_nrdigitospdv"];
                cmd.Parameters["@senha_numero_digitos_senha"] = drExt["senha_nrdigitossenha"];

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Errors are reported under "Parâmetros" / "Parâmetros Gerais". The insert below
                // uses the same labels.
                this.TratarRelatorioErros("Parâmetros", "", "Parâmetros Gerais", ex, "");
            }
        }

        /// <summary>
        /// Insere o registro dos parametros gerais
        /// </summary>
        /// <param name="drExt">Registro a ser inserido</param>
        private void InserirParamGeral(DataRow drExt)
        {
            try
            {
                // num_digito_balanca is fixed at the literal 5 and does not come from the source.
                // Both timestamps come from sysdatetime(), so the source DHALTER is not stored on
                // insert, unlike on update.
                string strSql = "insert into param_geral (id_empresa, id_param_geral, valida_cpf, valida_cnpj, valida_ie, permite_altera_preco_offline, obriga_preenchimento_cpf, obriga_preenchimento_cnpj, regra_iat, num_digito_vlr, num_digito_qtde, num_digito_balanca, dir_img_cliente, dir_img_produto, dir_arq_nfp, dir_arq_balanca, dir_arq_impressao, url_srv_help, cod_barra_compl_consumacao, cod_barra_compl_couvert, id_forma_pgto_1, id_forma_pgto_2, id_forma_pgto_3, id_forma_pgto_4, dir_arq_cfe, senha_numero_digitos_pdv, senha_numero_digitos_senha, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_param_geral, @valida_cpf, @valida_cnpj, @valida_ie, @permite_altera_preco_offline, @obriga_preenchimento_cpf, @obriga_preenchimento_cnpj, @regra_iat, @num_digito_vlr, @num_digito_qtde, 5, @dir_img_cliente, @dir_img_produto, @dir_arq_nfp, @dir_arq_balanca, @dir_arq_impressao, @url_srv_help, @cod_barra_compl_consumacao, @cod_barra_compl_couvert, @id_forma_pgto_1, @id_forma_pgto_2, @id_forma_pgto_3, @id_forma_pgto_4, @dir_arq_cfe, @senha_numero_digitos_pdv, @senha_numero_digitos_senha, sysdatetime(), sysdatetime()) ";

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };
                cmd.Parameters["@id_empresa"] = this.ID_Empresa;
                // The next id is fetched from the store in a separate call before the insert runs.
                cmd.Parameters["@id_param_geral"] = _dbConnSolus.GetNextID("param_geral", "id_param_geral");
                // Each flag is converted to bool and then to text, whereas the update binds the
                // flags as bool values.
                cmd.Parameters["@valida_cpf"] = Draberix.Framework.Core.ConvertType.ToBool(drExt["val_cpf"]).AsString();
                cmd.Parameters["@valida_cnpj"] = Draberix.Framework.Core.ConvertType.ToBool(drExt["val_cnpj"]).AsString();
                cmd.Parameters["@valida_ie"] = Draberix.Framework.Core.ConvertType.ToBool(drExt["val_ie"]).AsString();
                cmd.Parameters["@permite_altera_preco_offline"] = Draberix.Framework.Core.ConvertType.ToBool(drExt["usa_preco_off"]).AsString();
                cmd.Parameters["@obriga_preenchimento_cpf"] = Draberix.Framework.Core.ConvertType.ToBool(drExt["obriga_cpf"]).AsString();
                cmd.Parameters["@obriga_preenchimento_cnpj"] = Draberix.Framework.Core.ConvertType.ToBool(drExt["obriga_cnpj"]).AsString();
                cmd.Parameters["@regra_iat"] = drExt["regra_iat"].AsString();
                // Digit counts and payment form ids are bound as strings here, while the update
                // converts them to int.
                cmd.Parameters["@num_digito_vlr"] = drExt["DIGITS_VENDA"].AsString();
                cmd.Parameters["@num_digito_qtde"] = drExt["DIGITS_QTDE"].AsString();
                cmd.Parameters["@dir_img_cliente"] = drExt["PATH_IMG_CLIENTES"].AsString();
                cmd.Parameters["@dir_img_produto"] = drExt["PATH_IMG_PRODUTOS"].AsString();
                cmd.Parameters["@dir_arq_nfp"] = drExt["PATH_SINTEGRA"].AsString();
                cmd.Parameters["@dir_arq_balanca"] = drExt["PATH_ARQ_DADOS_BALANCA"].AsString();
                cmd.Parameters["@dir_arq_impressao"] = drExt["PATH_IMP_REMOTA"].AsString();
                cmd.Parameters["@url_srv_help"] = drExt["SERVER_MANUAL"].AsString();
                cmd.Parameters["@cod_barra_compl_consumacao"] = drExt["CODBARRA_COMPLEM_CONSUMO"].AsString();
                cmd.Parameters["@cod_barra_compl_couvert"] = drExt["CODBARRA_COMPLEM_COUVERT"].AsString();
                cmd.Parameters["@id_forma_pgto_1"] = drExt["fp1"].AsString();
                cmd.Parameters["@id_forma_pgto_2"] = drExt["fp2"].AsString();
                cmd.Parameters["@id_forma_pgto_3"] = drExt["fp3"].AsString();
                cmd.Parameters["@id_forma_pgto_4"] = drExt["fp4"].AsString();
                // dir_arq_cfe and the two senha digit values are passed through without
                // conversion, as in the update.
                cmd.Parameters["@dir_arq_cfe"] = drExt["dir_arq_cfe"];                
                cmd.Parameters["@senha_numero_digitos_pdv"] = drExt["senha_nrdigitospdv"];
                cmd.Parameters["@senha_numero_digitos_senha"] = drExt["senha_nrdigitossenha"];

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Any failure, including one from GetNextID above, lands here and is reported like
                // the update's failures.
                this.TratarRelatorioErros("Parâmetros", "", "Parâmetros Gerais", ex, "");
            }
        }

        #endregion

        #region Param SYNOZA

        /// <summary>
        /// Imports the SYNOZA settings for this company. Returns false when errors were counted during
        /// this call.
        /// </summary>
        public bool ImportarParamSynoza(string etapa)
        {
            // Resetting the counter makes the result reflect only errors counted during this
            // SYNOZA import.
            _errorCount = 0;

            // The store-side table is read only after the external query.
            // PreencheDataTableParamSynoza returns true or throws.
            if (this.PreencheDataTableParamSynoza())
            {
                // Validation runs only when both fill methods return true.
                if (this.PreencheDataTableParamSynozaSolus())
                {
                    this.ValidaParamSynoza(etapa);
                }
            }

            // Returns false when _errorCount is above zero after the steps, the same rule as
            // ImportarParamGeral.
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Preenche o DataTable com os dados para serem validados e serem atualizados para a empresa em específico
        /// </summary>
        /// <returns>Se o preenchimento do DataTable ocorreu com sucesso</returns>
        private bool PreencheDataTableParamSynoza()
        {
            try
            {
                // Only the server folder of one CFG_SYNOZA row is read, with no ordering.
                string strSql = "select top 1 pasta_server as dir_arq_servidor from CFG_SYNOZA synoza ";

                // The table is cleared first so that a failed query leaves no earlier table in
                // _dtExterno.
                _dtExterno = null;

                _dtExterno = _dbConnExterno.GetDataTable(strSql);
                return true;
            }
            catch (Exception ex)
            {
                // The failure is wrapped with the original as inner exception. ImportarParamSynoza
                // does not catch it, so the later steps there are skipped and the exception
                // reaches that method's caller.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        #endregion

        #endregion
    }
}
