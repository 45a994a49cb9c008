/*
 * Writes point-of-sale terminal settings from a source DataRow into the imp_cad_pdv table over the
 * conSupervisor connection. It either inserts a new row or updates the row whose cod_pdv matches
 * the source's pdv column. Both writers bind source columns to named SQL parameters, renaming
 * several along the way, and stamp each row with the class's ID_Empresa. Neither writer lets an
 * exception escape: each catches it, shows a warning, stores the full exception text in MsgErro
 * and increments _errorCount, so the caller keeps going. ImportarParamPdv resets that counter and
 * runs ValidaParamPdv only when PreencheDataTableParamPdv returns true.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Draberix.Dialog;
using Draberix.Controls;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Serialization;
using Draberix.Log_Events;

namespace Draberix.Solus.EnviaCargaPDV {
	public partial class EnviaCargaPDV	{
		#region InserirPdv
		/// <summary>
		/// Inserts one imp_cad_pdv row built from drExt. Every source column read below must exist
		/// in drExt's table, because the DataRow string indexer throws for an unknown column. That
		/// exception is caught below, so the row is not written and counts as an error. Null
		/// database values pass through as DBNull.
		/// </summary>
		private void InserirPdv( DataRow drExt ) {
			try{
				// datahora_insercao and datahora_alteracao are not parameters. Both take
				// sysdatetime() on the database server, so a new row gets the server clock at
				// insert time rather than any timestamp from the source. The column list and the
				// values list are positional, so a new column must go at the same position in both
				// lists and also be bound below.
				string strSQL = @"insert into imp_cad_pdv (id_empresa,cod_pdv,id_teclado,tempo_espera,letreiro_espera,dir_img ,usa_recarga_tef, usa_elsavo,
																gera_arq_nfp_auto, usa_impressao_remota_venda, usa_tef_rede_cielo_premia, porta_pinpad,usa_taxa_embarque_tef, usa_taxa_servico_tef, usa_saque_tef,
																usa_ecopag, usa_gaveta,usa_leitor,usa_tef,usa_ecf,usa_balanca,usa_dual,usa_tela_pesagem,usa_preco_tela_pesagem,usa_mapa_mesa, comando_inicia_dual, mesa_imprime_lista_local ,
																obriga_num_pessoa_mesa, fecha_pdv_mesa_aberta, usa_mesa, gera_mesa, fecha_mesa, transfere_mesa, consulta_mesa, cancela_mesa, emite_lista_mesa , bloqueia_mesa_fechar, bloqueia_mesa,
																mesa_imprime_remoto, mesa_obriga_senha_vendedor, permite_pgto_parcial_mesa ,it_ecf,it_dual,it_teclado,it_leitor,it_balanca,porta_ecf,porta_leitor,porta_balanca,porta_dual,velocidade_dual,velocidade_ecf,
																emite_resumo_venda_itens,imprime_comprovante_dual, tipo_gaveta,vlr_max_item,ordem_resumo_venda_itens,descricao,taxa_atu_display, usa_sat, usa_nfce, it_sat, cod_ativacao_sat, num_serie_sat, assinatura_ac,
																datahora_insercao,datahora_alteracao, num_linha_esp_dual, ambiente_nfce,  altera_status_mesa, altera_status_mesa_aux, num_serie_ecf, num_ecf, id_origem, descricao_origem, delay_leitor_ps2
																) values
																(@id_empresa,@cod_pdv,@id_teclado,@tempo_espera,@letreiro_espera,@dir_img,@usa_recarga_tef, @usa_elsavo,
																 @gera_arq_nfp_auto, @usa_impressao_remota_venda, @usa_tef_rede_cielo_premia, @porta_pinpad,@usa_taxa_embarque_tef, @usa_taxa_servico_tef, @usa_saque_tef, @usa_ecopag,@usa_gaveta,@usa_leitor,@usa_tef,
																 @usa_ecf,@usa_balanca,@usa_dual,@usa_tela_pesagem,@usa_preco_tela_pesagem,@usa_mapa_mesa, @comando_inicia_dual, @mesa_imprime_lista_local ,
																 @obriga_num_pessoa_mesa,@fecha_pdv_mesa_aberta, @usa_mesa ,@gera_mesa, @fecha_mesa, @transfere_mesa, @consulta_mesa, @cancela_mesa, @emite_lista_mesa , @bloqueia_mesa_fechar, @bloqueia_mesa,
																 @mesa_imprime_remoto, @mesa_obriga_senha_vendedor,@permite_pgto_parcial_mesa ,@it_ecf,@it_dual,@it_teclado,@it_leitor,@it_balanca,@porta_ecf,@porta_leitor,@porta_balanca,@porta_dual,@velocidade_dual,
																 @velocidade_ecf,@emite_resumo_venda_itens,@imprime_comprovante_dual,@tipo_gaveta,@vlr_max_item,@ordem_resumo_venda_itens,@descricao,@taxa_atu_display,
																 @usa_sat, @usa_nfce, @it_sat, @cod_ativacao_sat, @num_serie_sat, 
																@assinatura_ac, sysdatetime(), sysdatetime(), @num_linha_esp_dual, @ambiente_nfce, 
																@altera_status_mesa, @altera_status_mesa_aux, @num_serie_ecf, @num_ecf, @id_origem, @descricao_origem, @delay_leitor_ps2)";
				// Each insert runs as its own statement on the shared conSupervisor connection.
				// This method does not open, close or wrap that connection in a transaction.
				DatabaseCommand dbCmd = new DatabaseCommand(conSupervisor);
				dbCmd.CommandText = strSQL;

				// id_empresa comes from the class's ID_Empresa, not from the source row, so every
				// imported terminal is attributed to the current company.
				dbCmd.Parameters ["@id_empresa"] = ID_Empresa;
				// The source key column is pdv. It becomes cod_pdv, which is the column
				// AtualizarPdv matches on.
				dbCmd.Parameters ["@cod_pdv"] = drExt["pdv"];
				dbCmd.Parameters ["@id_teclado"] = drExt["id_teclado"];
				dbCmd.Parameters ["@tempo_espera"] = drExt["TEMPO_ESPERA"];
				dbCmd.Parameters ["@letreiro_espera"] = drExt["LETREIRO_ESPERA"];
				// Some source columns have different names from their targets. DIRETORIO_IMAGEM
				// feeds dir_img here, and further down PORTA_IMPRESSAO feeds porta_ecf,
				// PORTA_IMPRESSAO_NF feeds porta_dual, and IMPDUAL_VELOCIDADE and
				// IMPECF_VELOCIDADE feed the two speeds. AtualizarPdv repeats the same mapping, so
				// a rename must be made in both methods.
				dbCmd.Parameters ["@dir_img"] = drExt["DIRETORIO_IMAGEM"];
				dbCmd.Parameters ["@usa_recarga_tef"] = drExt["usa_recarga_tef"];
				dbCmd.Parameters ["@usa_elsavo"] = drExt["usa_elsavo"]; 
				dbCmd.Parameters ["@gera_arq_nfp_auto"] = drExt["gera_arq_nfp_auto"]; 
				
				dbCmd.Parameters ["@usa_impressao_remota_venda"] = drExt["usa_impressao_remota_venda"];
				dbCmd.Parameters ["@usa_tef_rede_cielo_premia"] = drExt["usa_tef_rede_cielo_premia"];

				dbCmd.Parameters ["@usa_taxa_embarque_tef"] = drExt["usa_taxa_embarque_tef"];
				dbCmd.Parameters ["@usa_taxa_servico_tef"] = drExt["usa_taxa_servico_tef"];
				dbCmd.Parameters ["@usa_saque_tef"] = drExt["usa_saque_tef"];
				dbCmd.Parameters ["@usa_ecopag"] = drExt["usa_ecopag"];
				dbCmd.Parameters ["@porta_pinpad"] = drExt["PORTA_PINPAD"];
				dbCmd.Parameters ["@usa_gaveta"] = drExt["usa_gaveta"];
				dbCmd.Parameters ["@usa_leitor"] = drExt["usa_leitor"];
				dbCmd.Parameters ["@usa_tef"] = drExt["usa_tef"];
				dbCmd.Parameters ["@usa_ecf"] = drExt["usa_ecf"];
				dbCmd.Parameters ["@usa_balanca"] = drExt["usa_balanca"];
				dbCmd.Parameters ["@usa_dual"] = drExt["usa_dual"];
				dbCmd.Parameters ["@usa_impressora_remota"] = drExt["usa_impressora_remota"];
				dbCmd.Parameters ["@usa_tela_pesagem"] = drExt["usa_tela_pesagem"];
				dbCmd.Parameters ["@usa_preco_tela_pesagem"] = drExt["usa_preco_tela_pesagem"];
				dbCmd.Parameters ["@comando_inicia_dual"] = drExt["comando_inicia_dual"];
				dbCmd.Parameters ["@mesa_imprime_lista_local"] = drExt["mesa_imprime_lista_local"];
				dbCmd.Parameters ["@usa_mapa_mesa"] = drExt["usa_mapa_mesa"];
				dbCmd.Parameters ["@obriga_num_pessoa_mesa"] = drExt["obriga_num_pessoa_mesa"];
				dbCmd.Parameters ["@fecha_pdv_mesa_aberta"] = drExt["fecha_pdv_mesa_aberta"];
				dbCmd.Parameters ["@usa_mesa"] = drExt["usa_mesa"];
				dbCmd.Parameters ["@gera_mesa"] = drExt["gera_mesa"];
				dbCmd.Parameters ["@fecha_mesa"] = drExt["fecha_mesa"];
				dbCmd.Parameters ["@transfere_mesa"] = drExt["transfere_mesa"];
				dbCmd.Parameters ["@consulta_mesa"] = drExt["consulta_mesa"];
				dbCmd.Parameters ["@permite_pgto_parcial_mesa"] = drExt["permite_pgto_parcial_mesa"];
				dbCmd.Parameters ["@cancela_mesa"] = drExt["cancela_mesa"];
				dbCmd.Parameters ["@emite_lista_mesa"] = drExt["emite_lista_mesa"];
				dbCmd.Parameters ["@bloqueia_mesa_fechar"] = drExt["bloqueia_mesa_fechar"];
				dbCmd.Parameters ["@bloqueia_mesa"] = drExt["bloqueia_mesa"];
				dbCmd.Parameters ["@mesa_imprime_remoto"] = drExt["mesa_imprime_remoto"];
				dbCmd.Parameters ["@mesa_obriga_senha_vendedor"] = drExt["mesa_obriga_senha_vendedor"];

				dbCmd.Parameters ["@it_ecf"] = drExt["it_ecf"];
				dbCmd.Parameters ["@it_dual"] = drExt["it_dual"];
				dbCmd.Parameters ["@it_teclado"] = drExt["it_teclado"];
				dbCmd.Parameters ["@it_leitor"] = drExt["it_leitor"];
				dbCmd.Parameters ["@it_balanca"] = drExt["it_balanca"];
				dbCmd.Parameters ["@porta_ecf"] = drExt["PORTA_IMPRESSAO"];
				dbCmd.Parameters ["@porta_leitor"] = drExt["PORTA_LEITOR"];
				dbCmd.Parameters ["@porta_balanca"] = drExt["PORTA_BALANCA"];
				dbCmd.Parameters ["@porta_dual"] = drExt["PORTA_IMPRESSAO_NF"];
				dbCmd.Parameters ["@velocidade_dual"] = drExt["IMPDUAL_VELOCIDADE"];
				dbCmd.Parameters ["@velocidade_ecf"] = drExt["IMPECF_VELOCIDADE"];
				dbCmd.Parameters ["@porta_pinpad"] = drExt["porta_pinpad"];
				dbCmd.Parameters ["@imprime_comprovante_dual"] = drExt["imprime_comprovante_dual"];

				// Unlike AtualizarPdv, the insert passes TIPO_GAVETA through unchanged. A source
				// value of 2 is stored as 2 by an insert but as 1 by a later update of the same
				// terminal.
				dbCmd.Parameters ["@tipo_gaveta"] = drExt["TIPO_GAVETA"];
				// VLR_MAX_ITEM_VENDA, IMPFISCAL_ORDEMRESUMOVENDA and TX_UPD_DISPLAY are further
				// renamed source columns. They map to vlr_max_item, ordem_resumo_venda_itens and
				// taxa_atu_display.
				dbCmd.Parameters ["@vlr_max_item"] = drExt["VLR_MAX_ITEM_VENDA"];
				dbCmd.Parameters ["@ordem_resumo_venda_itens"] = drExt["IMPFISCAL_ORDEMRESUMOVENDA"];
				dbCmd.Parameters ["@descricao"] = drExt["DESCRICAO"];
				dbCmd.Parameters ["@taxa_atu_display"] = drExt["TX_UPD_DISPLAY"];
				dbCmd.Parameters ["@emite_resumo_venda_itens"] = drExt["emite_resumo_venda_itens"];

				// The SAT, NFC-e and ECF identification values (it_sat, cod_ativacao_sat,
				// num_serie_sat, assinatura_ac, num_serie_ecf, num_ecf) are copied as they are,
				// with no check here on length or format.
				dbCmd.Parameters ["@usa_sat"] = drExt["usa_sat"];
				dbCmd.Parameters ["@usa_nfce"] = drExt["usa_nfce"];
				dbCmd.Parameters ["@ambiente_nfce"] = drExt["ambiente_nfce"];
				dbCmd.Parameters ["@num_linha_esp_dual"] = drExt["num_linha_esp_dual"];
				dbCmd.Parameters ["@altera_status_mesa"] = drExt["altera_status_mesa"];
				dbCmd.Parameters ["@altera_status_mesa_aux"] = drExt["altera_status_mesa_aux"];
				dbCmd.Parameters ["@it_sat"] = drExt["it_sat"];
				dbCmd.Parameters ["@cod_ativacao_sat"] = drExt["cod_ativacao_sat"];
				dbCmd.Parameters ["@num_serie_sat"] = drExt["num_serie_sat"];
				dbCmd.Parameters ["@assinatura_ac"] = drExt["assinatura_ac"];
				dbCmd.Parameters ["@num_serie_ecf"] = drExt["num_serie_ecf"];
				dbCmd.Parameters ["@num_ecf"] = drExt["num_ecf"];
				dbCmd.Parameters ["@id_origem"] = drExt["id_origem"];
				dbCmd.Parameters ["@descricao_origem"] = drExt["descricao_origem"];
				dbCmd.Parameters ["@delay_leitor_ps2"] = drExt["delay_leitor_ps2"];

				bool ret = dbCmd.ExecuteNonQuery() > 0;
			}catch( Exception ex ){
				// The warning shows only the exception message, while MsgErro keeps the full
				// ToString() text. Each catch overwrites MsgErro, so it holds only the latest
				// failure, whereas _errorCount accumulates across rows until ImportarParamPdv
				// resets it.
				Msg.Warning( "Não foi possível importar os dados de PDV."+drExt["pdv"]?.ToString()+". "+ex.Message );
				MsgErro = "Não foi possível importar os dados de PDV."+drExt["pdv"]?.ToString()+". "+ex.ToString();
				_errorCount++;
			}
		}
		#endregion
		#region AtualizarPdv
		/// <summary>
		/// Overwrites the imp_cad_pdv row matched by cod_pdv with drExt's values. The match uses
		/// cod_pdv alone, so if several rows share that code, each of them is updated and gets
		/// id_empresa set to ID_Empresa. The missing-column and renaming rules are the same as in
		/// InserirPdv.
		/// </summary>
		private void AtualizarPdv( DataRow drExt ) {
			try{
				// Here datahora_alteracao is a parameter, filled from the source's DHALTER column,
				// unlike the insert. datahora_insercao is not in the SET list, so a row's
				// insertion time is kept across updates.
				string strSQL = @"update imp_cad_pdv set
																		id_empresa = @id_empresa,
																		id_teclado = @id_teclado,
																		datahora_alteracao = @datahora_alteracao,
																		tempo_espera = @tempo_espera,
																		letreiro_espera = @letreiro_espera,
																		dir_img = @dir_img,
																		usa_gaveta = @usa_gaveta,
																		usa_leitor = @usa_leitor,
																		usa_tef = @usa_tef,
																		usa_ecf = @usa_ecf,
																		usa_balanca = @usa_balanca,
																		usa_dual = @usa_dual,
																		usa_impressao_remota_venda = @usa_impressao_remota_venda,
																		usa_tela_pesagem = @usa_tela_pesagem,
																		usa_preco_tela_pesagem = @usa_preco_tela_pesagem,
																		comando_inicia_dual = @comando_inicia_dual , 
																		mesa_imprime_lista_local = @mesa_imprime_lista_local ,
																		usa_mapa_mesa = @usa_mapa_mesa,
																		obriga_num_pessoa_mesa = @obriga_num_pessoa_mesa,
																		fecha_pdv_mesa_aberta = @fecha_pdv_mesa_aberta,
																		usa_mesa = @usa_mesa,
																		gera_mesa = @gera_mesa,
																		fecha_mesa = @fecha_mesa,
																		transfere_mesa = @transfere_mesa,
																		consulta_mesa = @consulta_mesa,
																		permite_pgto_parcial_mesa = @permite_pgto_parcial_mesa,
																		cancela_mesa = @cancela_mesa,
																		emite_lista_mesa = @emite_lista_mesa,
																		bloqueia_mesa_fechar = @bloqueia_mesa_fechar,
																		bloqueia_mesa = @bloqueia_mesa,
																		mesa_imprime_remoto = @mesa_imprime_remoto,
																		mesa_obriga_senha_vendedor = @mesa_obriga_senha_vendedor,
																		altera_status_mesa = @altera_status_mesa,
																		altera_status_mesa_aux = @altera_status_mesa_aux,
																		it_ecf = @it_ecf,
																		it_dual = @it_dual,
																		it_leitor = @it_leitor,
																		it_balanca = @it_balanca,
																		it_teclado = @it_teclado,
																		porta_ecf = @porta_ecf,
																		porta_leitor = @porta_leitor,
																		porta_balanca = @porta_balanca,
																		porta_pinpad = @porta_pinpad,
																		porta_dual = @porta_dual,
																		velocidade_dual = @velocidade_dual,
																		velocidade_ecf = @velocidade_ecf,
																		imprime_comprovante_dual = @imprime_comprovante_dual,
																		usa_recarga_tef = @usa_recarga_tef,
																		usa_elsavo = @usa_elsavo,
																		gera_arq_nfp_auto = @gera_arq_nfp_auto,
																		usa_tef_rede_cielo_premia = @usa_tef_rede_cielo_premia,
																		usa_taxa_embarque_tef = @usa_taxa_embarque_tef,
																		usa_taxa_servico_tef = @usa_taxa_servico_tef,
																		usa_saque_tef = @usa_saque_tef,
																		usa_ecopag = @usa_ecopag,
																		tipo_gaveta = @tipo_gaveta,
																		vlr_max_item = @vlr_max_item,
																		emite_resumo_venda_itens = @emite_resumo_venda_itens,
																		ordem_resumo_venda_itens = @ordem_resumo_venda_itens,
																		descricao = @descricao,
																		taxa_atu_display = @taxa_atu_display,
																		usa_sat = @usa_sat,
																		usa_nfce = @usa_nfce ,
																		num_linha_esp_dual = @num_linha_esp_dual,
																		it_sat = @it_sat,
																		cod_ativacao_sat = @cod_ativacao_sat,
																		num_serie_sat = @num_serie_sat,
																		assinatura_ac = @assinatura_ac,
																		ambiente_nfce = @ambiente_nfce,
																		num_serie_ecf = @num_serie_ecf,
																		num_ecf = @num_ecf,
																		id_origem = @id_origem,
                                                                        descricao_origem = @descricao_origem,
                                                                        delay_leitor_ps2 = @delay_leitor_ps2
																	where cod_pdv = @cod_pdv";
				DatabaseCommand dbCmd = new DatabaseCommand(conSupervisor);
				dbCmd.CommandText = strSQL;
				
				// These bindings match InserirPdv one for one, except for tipo_gaveta and
				// datahora_alteracao below. Here @cod_pdv serves only as the WHERE key; cod_pdv
				// itself is never reassigned.
				dbCmd.Parameters ["@id_empresa"] = ID_Empresa;
				dbCmd.Parameters ["@cod_pdv"] = drExt["pdv"];
				dbCmd.Parameters ["@id_teclado"] = drExt["id_teclado"];
				dbCmd.Parameters ["@tempo_espera"] = drExt["TEMPO_ESPERA"];
				dbCmd.Parameters ["@letreiro_espera"] = drExt["LETREIRO_ESPERA"];
				dbCmd.Parameters ["@dir_img"] = drExt["DIRETORIO_IMAGEM"];
				dbCmd.Parameters ["@usa_gaveta"] = drExt["usa_gaveta"];
				dbCmd.Parameters ["@usa_leitor"] = drExt["usa_leitor"];
				dbCmd.Parameters ["@usa_tef"] = drExt["usa_tef"];
				dbCmd.Parameters ["@usa_ecf"] = drExt["usa_ecf"];
				dbCmd.Parameters ["@usa_balanca"] = drExt["usa_balanca"];
				dbCmd.Parameters ["@usa_dual"] = drExt["usa_dual"];
				dbCmd.Parameters ["@usa_impressao_remota_venda"] = drExt["usa_impressao_remota_venda"];
				dbCmd.Parameters ["@usa_tela_pesagem"] = drExt["usa_tela_pesagem"];
				dbCmd.Parameters ["@usa_preco_tela_pesagem"] = drExt["usa_preco_tela_pesagem"];
				dbCmd.Parameters ["@comando_inicia_dual"] = drExt["comando_inicia_dual"];
				dbCmd.Parameters ["@mesa_imprime_lista_local"] = drExt["mesa_imprime_lista_local"];
				dbCmd.Parameters ["@usa_mapa_mesa"] = drExt["usa_mapa_mesa"];
				dbCmd.Parameters ["@obriga_num_pessoa_mesa"] = drExt["obriga_num_pessoa_mesa"];
				dbCmd.Parameters ["@fecha_pdv_mesa_aberta"] = drExt["fecha_pdv_mesa_aberta"];
				dbCmd.Parameters ["@usa_mesa"] = drExt["usa_mesa"];
				dbCmd.Parameters ["@gera_mesa"] = drExt["gera_mesa"];
				dbCmd.Parameters ["@fecha_mesa"] = drExt["fecha_mesa"];
				dbCmd.Parameters ["@transfere_mesa"] = drExt["transfere_mesa"];
				dbCmd.Parameters ["@consulta_mesa"] = drExt["consulta_mesa"];
				dbCmd.Parameters ["@permite_pgto_parcial_mesa"] = drExt["permite_pgto_parcial_mesa"];
				dbCmd.Parameters ["@cancela_mesa"] = drExt["cancela_mesa"];
				dbCmd.Parameters ["@emite_lista_mesa"] = drExt["emite_lista_mesa"];
				dbCmd.Parameters ["@bloqueia_mesa_fechar"] = drExt["bloqueia_mesa_fechar"];
				dbCmd.Parameters ["@bloqueia_mesa"] = drExt["bloqueia_mesa"];
				dbCmd.Parameters ["@mesa_imprime_remoto"] = drExt["mesa_imprime_remoto"];
				dbCmd.Parameters ["@mesa_obriga_senha_vendedor"] = drExt["mesa_obriga_senha_vendedor"];
				dbCmd.Parameters ["@it_ecf"] = drExt["it_ecf"];
				dbCmd.Parameters ["@it_dual"] = drExt["it_dual"];
				dbCmd.Parameters ["@it_teclado"] = drExt["it_teclado"];
				dbCmd.Parameters ["@it_leitor"] = drExt["it_leitor"];
				dbCmd.Parameters ["@it_balanca"] = drExt["it_balanca"];
				dbCmd.Parameters ["@porta_ecf"] = drExt["PORTA_IMPRESSAO"];
				dbCmd.Parameters ["@porta_leitor"] = drExt["PORTA_LEITOR"];
				dbCmd.Parameters ["@porta_pinpad"] = drExt["porta_pinpad"];
				dbCmd.Parameters ["@porta_balanca"] = drExt["PORTA_BALANCA"];
				dbCmd.Parameters ["@porta_dual"] = drExt["PORTA_IMPRESSAO_NF"];
				dbCmd.Parameters ["@velocidade_dual"] = drExt["IMPDUAL_VELOCIDADE"];
				dbCmd.Parameters ["@velocidade_ecf"] = drExt["IMPECF_VELOCIDADE"];
				dbCmd.Parameters ["@imprime_comprovante_dual"] = drExt["imprime_comprovante_dual"];
				dbCmd.Parameters ["@usa_recarga_tef"] = drExt["usa_recarga_tef"];
				dbCmd.Parameters ["@usa_elsavo"] = drExt["usa_elsavo"];
				dbCmd.Parameters ["@gera_arq_nfp_auto"] = drExt["gera_arq_nfp_auto"];
				dbCmd.Parameters ["@usa_tef_rede_cielo_premia"] = drExt["usa_tef_rede_cielo_premia"];
				dbCmd.Parameters ["@usa_taxa_embarque_tef"] = drExt["usa_taxa_embarque_tef"];
				dbCmd.Parameters ["@usa_taxa_servico_tef"] = drExt["usa_taxa_servico_tef"];
				dbCmd.Parameters ["@usa_saque_tef"] = drExt["usa_saque_tef"];
				dbCmd.Parameters ["@usa_ecopag"] = drExt["usa_ecopag"];
				// TIPO_GAVETA is collapsed to a 0/1 flag. A converted value of 2 passes the >= 1
				// test and is stored as 1, a value of 1 stays 1, and 0 or any negative value is
				// stored as 0.
				if( drExt["TIPO_GAVETA"].ToString().ToInt32() >= 1 )
					dbCmd.Parameters ["@tipo_gaveta"] = 1;
				else
					dbCmd.Parameters ["@tipo_gaveta"] = 0;
				dbCmd.Parameters ["@vlr_max_item"] = drExt["VLR_MAX_ITEM_VENDA"];
				dbCmd.Parameters ["@ordem_resumo_venda_itens"] = drExt["IMPFISCAL_ORDEMRESUMOVENDA"];
				dbCmd.Parameters ["@descricao"] = drExt["DESCRICAO"];
				dbCmd.Parameters ["@taxa_atu_display"] = drExt["TX_UPD_DISPLAY"];
				dbCmd.Parameters ["@emite_resumo_venda_itens"] = drExt["emite_resumo_venda_itens"];
				// DHALTER is the source's own change time. An update records that value, whereas
				// an insert uses the server clock.
				dbCmd.Parameters ["@datahora_alteracao"] = drExt["DHALTER"];
				
				dbCmd.Parameters ["@usa_sat"] = drExt["usa_sat"];
				dbCmd.Parameters ["@usa_nfce"] = drExt["usa_nfce"];
				dbCmd.Parameters ["@ambiente_nfce"] = drExt["ambiente_nfce"];
				dbCmd.Parameters ["@num_linha_esp_dual"] = drExt["num_linha_esp_dual"];
				dbCmd.Parameters ["@altera_status_mesa"] = drExt["altera_status_mesa"];
				dbCmd.Parameters ["@altera_status_mesa_aux"] = drExt["altera_status_mesa_aux"];
				dbCmd.Parameters ["@it_sat"] = drExt["it_sat"];
				dbCmd.Parameters ["@cod_ativacao_sat"] = drExt["cod_ativacao_sat"];
				dbCmd.Parameters ["@num_serie_sat"] = drExt["num_serie_sat"];
				dbCmd.Parameters ["@assinatura_ac"] = drExt["assinatura_ac"];
				dbCmd.Parameters ["@num_serie_ecf"] = drExt["num_serie_ecf"];
				dbCmd.Parameters ["@num_ecf"] = drExt["num_ecf"];
				dbCmd.Parameters ["@id_origem"] = drExt["id_origem"];
				dbCmd.Parameters ["@descricao_origem"] = drExt["descricao_origem"];
				dbCmd.Parameters ["@delay_leitor_ps2"] = drExt["delay_leitor_ps2"];
				// If no row has this cod_pdv, the update affects zero rows and raises no
				// exception. In that case nothing is written, no warning appears and _errorCount
				// does not change.
				bool ret = dbCmd.ExecuteNonQuery() > 0;
			}catch( Exception ex ){
				// The message text is the same as in the insert's catch, so the warning and
				// MsgErro do not show whether an insert or an update failed.
				Msg.Warning( "Não foi possível importar os dados de PDV."+drExt["pdv"]?.ToString()+". "+ex.Message );
				MsgErro = "Não foi possível importar os dados de PDV."+drExt["pdv"]?.ToString()+". "+ex.ToString();
				_errorCount++;
			}
		}
		#endregion
		/// <summary>
		/// Public entry point for the import. _errorCount is reset first so the count reflects this
		/// run only. When PreencheDataTableParamPdv returns false, ValidaParamPdv is skipped and
		/// one more error is counted, so a caller that checks for a nonzero _errorCount sees that
		/// failure as well.
		/// </summary>
		public void ImportarParamPdv() {
			_errorCount = 0;
			if (this.PreencheDataTableParamPdv()) {
				this.ValidaParamPdv();
			} else {
				_errorCount++;
			}	
		}
	}
}
