-- supervisor_pdv columns the PDV parameter load (134) writes that database/supervisor_pdv.sql lacks (to move there; owned by the sqlserver area).
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'alter_lanc_fin_pedido' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD alter_lanc_fin_pedido BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'barrar_cliente_nao_cadastrado' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD barrar_cliente_nao_cadastrado BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'calc_vlr_liquido_tx_servico' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD calc_vlr_liquido_tx_servico BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'desconto_senha' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD desconto_senha BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exibe_tela_alterar_parcela' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD exibe_tela_alterar_parcela BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exibe_tela_justificativa_cancel' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD exibe_tela_justificativa_cancel BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exibe_total_consulta_comanda' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD exibe_total_consulta_comanda BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imprime_remoto_fechar_comanda' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD imprime_remoto_fechar_comanda BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'itens_auxiliares_apos_geradores' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD itens_auxiliares_apos_geradores BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'pede_num_pessoas_gerar_fechar_comanda' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD pede_num_pessoas_gerar_fechar_comanda BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'permite_troco_gorjeta' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD permite_troco_gorjeta BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'texto_menu_comanda' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD texto_menu_comanda BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imprime_cupom_treinamento' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD imprime_cupom_treinamento INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'exibe_opcao_cupom_treinamento' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD exibe_opcao_cupom_treinamento INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'pede_senha_venda_multipla' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD pede_senha_venda_multipla INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_cod_seg_contribuinte_nfce' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD id_cod_seg_contribuinte_nfce INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'desconto_maximo_permitido' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD desconto_maximo_permitido NUMERIC(15,4);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'caminho_certificado_nfce' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD caminho_certificado_nfce VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'senha_certificado_nfce' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD senha_certificado_nfce VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cod_barra_compl_txservico' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD cod_barra_compl_txservico VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cod_tipo_comissao' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD cod_tipo_comissao VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tipo_senha' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD tipo_senha VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'texto_emitir_lista_comanda' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD texto_emitir_lista_comanda VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'texto_fechar_comanda' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD texto_fechar_comanda VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'texto_gerar_comanda' AND Object_ID = Object_ID(N'imp_param_pdv'))
ALTER TABLE imp_param_pdv ADD texto_gerar_comanda VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'permite_pgto_parcial_mesa' AND Object_ID = Object_ID(N'imp_cad_pdv'))
ALTER TABLE imp_cad_pdv ADD permite_pgto_parcial_mesa BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_origem' AND Object_ID = Object_ID(N'imp_cad_pdv'))
ALTER TABLE imp_cad_pdv ADD id_origem INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'assinatura_ac' AND Object_ID = Object_ID(N'imp_cad_pdv'))
ALTER TABLE imp_cad_pdv ADD assinatura_ac VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cod_ativacao_sat' AND Object_ID = Object_ID(N'imp_cad_pdv'))
ALTER TABLE imp_cad_pdv ADD cod_ativacao_sat VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'delay_leitor_ps2' AND Object_ID = Object_ID(N'imp_cad_pdv'))
ALTER TABLE imp_cad_pdv ADD delay_leitor_ps2 VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'descricao_origem' AND Object_ID = Object_ID(N'imp_cad_pdv'))
ALTER TABLE imp_cad_pdv ADD descricao_origem VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'it_sat' AND Object_ID = Object_ID(N'imp_cad_pdv'))
ALTER TABLE imp_cad_pdv ADD it_sat VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'num_serie_ecf' AND Object_ID = Object_ID(N'imp_cad_pdv'))
ALTER TABLE imp_cad_pdv ADD num_serie_ecf VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'num_serie_sat' AND Object_ID = Object_ID(N'imp_cad_pdv'))
ALTER TABLE imp_cad_pdv ADD num_serie_sat VARCHAR(255);
-- supervisor_pdv tables and columns the PDV product load (136) writes that database/supervisor_pdv.sql lacks (to move there).
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'pontos' AND Object_ID = Object_ID(N'imp_cad_produto'))
ALTER TABLE imp_cad_produto ADD pontos NUMERIC(15,4);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cartao_promocao' AND Object_ID = Object_ID(N'imp_promocao'))
ALTER TABLE imp_promocao ADD cartao_promocao INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'tipo_promocao' AND Object_ID = Object_ID(N'imp_promocao_item'))
ALTER TABLE imp_promocao_item ADD tipo_promocao INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'quantidade_pagar' AND Object_ID = Object_ID(N'imp_promocao_item'))
ALTER TABLE imp_promocao_item ADD quantidade_pagar NUMERIC(15,4);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'quantidade_levar' AND Object_ID = Object_ID(N'imp_promocao_item'))
ALTER TABLE imp_promocao_item ADD quantidade_levar NUMERIC(15,4);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'preco_se_levar_2' AND Object_ID = Object_ID(N'imp_promocao_item'))
ALTER TABLE imp_promocao_item ADD preco_se_levar_2 NUMERIC(15,4);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'preco_se_levar_3' AND Object_ID = Object_ID(N'imp_promocao_item'))
ALTER TABLE imp_promocao_item ADD preco_se_levar_3 NUMERIC(15,4);
IF OBJECT_ID(N'imp_cad_produto_auxiliar') IS NULL
CREATE TABLE imp_cad_produto_auxiliar (
    id_produto_gerador INT,
    id_produto_auxiliar INT,
    qtde NUMERIC(15,4),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME
);
IF OBJECT_ID(N'imp_cad_produto_tributacao') IS NULL
CREATE TABLE imp_cad_produto_tributacao (
    id_empresa INT,
    id_produto INT,
    cod_cfop VARCHAR(10),
    cod_ncm VARCHAR(20),
    excecao_tipi VARCHAR(10),
    cod_origem_icms INT,
    cod_tributacao VARCHAR(10),
    perc_aliquota_icms NUMERIC(15,4),
    cod_tot_parcial VARCHAR(10),
    cod_cst_pis VARCHAR(10),
    perc_aliquota_pis NUMERIC(15,4),
    cod_natureza_receita_pis VARCHAR(10),
    cod_cst_cofins VARCHAR(10),
    perc_aliquota_cofins NUMERIC(15,4),
    cod_natureza_receita_cofins VARCHAR(10),
    perc_aliquota_nacional NUMERIC(15,4),
    perc_aliquota_importado NUMERIC(15,4),
    perc_aliquota_estadual NUMERIC(15,4),
    perc_aliquota_municipal NUMERIC(15,4),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME,
    mod_bc_icms INT,
    mod_bc_icms_st INT,
    motivo_deson_icms INT,
    perc_aliquota_icms_st NUMERIC(15,4),
    perc_aliquota_mva NUMERIC(15,4),
    perc_aliquota_reducao_bc_icms NUMERIC(15,4),
    perc_aliquota_icms_deson NUMERIC(15,4),
    vlr_icms_deson NUMERIC(15,4),
    vlr_icms_st NUMERIC(15,4),
    perc_aliquota_icms_nfce NUMERIC(15,4),
    cest VARCHAR(20),
    aliq_fcp NUMERIC(15,4),
    cbenef VARCHAR(20)
);
IF OBJECT_ID(N'imp_cad_observacao_prod') IS NULL
CREATE TABLE imp_cad_observacao_prod (
    id_observacao_prod INT,
    descricao VARCHAR(255)
);
IF OBJECT_ID(N'imp_cad_observacao_prod_grupo') IS NULL
CREATE TABLE imp_cad_observacao_prod_grupo (
    id_observacao_prod_grupo INT,
    id_grupo INT,
    id_observacao_prod INT,
    COD_GRUPO INT,
    COD_GENERO INT
);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_produto' AND Object_ID = Object_ID(N'imp_cad_produto_codbarra'))
ALTER TABLE imp_cad_produto_codbarra ADD id_produto INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'datahora_insercao' AND Object_ID = Object_ID(N'imp_cad_produto_codbarra'))
ALTER TABLE imp_cad_produto_codbarra ADD datahora_insercao DATETIME;
