-- supervisor_pdv (PDV server database), T-SQL: the tables the jobs use so far, in their plainest form.
-- Loaded through the SQL Server stand-in (stubs/SqlServer); each statement runs only where its table is missing.

IF OBJECT_ID(N'imp_cad_justificativas_cancelamento') IS NULL
CREATE TABLE imp_cad_justificativas_cancelamento (
    id_empresa INT,
    id_justificativa_cancelamento INT,
    justificativa_descricao VARCHAR(255),
    datahora_alteracao DATETIME,
    cod_usuario INT
);

-- Ids handed out by DatabaseConnection.GenerateID (101).
IF OBJECT_ID(N'sys_table_control') IS NULL
CREATE TABLE sys_table_control (
    table_name VARCHAR(100),
    current_id BIGINT
);

-- Parameters read by BsParametro (138 Param_DAO) for the Synoza service and the Integrador.
IF OBJECT_ID(N'param_synoza') IS NULL
CREATE TABLE param_synoza (
    id_empresa INT,
    ativo INT,
    url_srv_synoza VARCHAR(255),
    tempo_maximo_processo INT,
    tempo_espera_processo INT,
    envia_carga_dado INT,
    envia_carga_parametro INT,
    envia_carga_produto INT,
    refazer_carga_dados INT,
    refazer_carga_parametros INT,
    dir_arq_servidor VARCHAR(255),
    integra_pdv_solus INT,
    integra_pdv_frg INT,
    datahora_alteracao DATETIME,
    datahora_carga_dados DATETIME,
    datahora_carga_parametro DATETIME,
    datahora_carga_produto DATETIME,
    datahora_insercao DATETIME,
    processo_automatico BIT
);

IF OBJECT_ID(N'param_integrador') IS NULL
CREATE TABLE param_integrador (
    id_empresa INT,
    ativo INT,
    tipo_bd_externo VARCHAR(20),
    servidor_bd_externo VARCHAR(100),
    nome_bd_externo VARCHAR(100),
    usuario_bd_externo VARCHAR(100),
    senha_bd_externo VARCHAR(255),
    datahora_importacao DATETIME,
    datahora_exportacao DATETIME,
    datahora_importacao_dados DATETIME,
    datahora_importacao_produtos DATETIME,
    cod_integrador VARCHAR(50),
    tipo_servico VARCHAR(50),
    tempo_espera_processo INT,
    tempo_maximo_processo INT,
    porta_bd_externo VARCHAR(10),
    url_srv_integrador VARCHAR(255)
);

IF OBJECT_ID(N'param_srv') IS NULL
CREATE TABLE param_srv (
    id_empresa INT,
    ativo INT
);

IF OBJECT_ID(N'imp_param_pdv') IS NULL
CREATE TABLE imp_param_pdv (
    id_empresa INT,
    dir_arq_nfce VARCHAR(255),
    ass_ac_sat VARCHAR(255),
    cod_barra_compl_consumacao VARCHAR(255),
    cod_barra_compl_couvert VARCHAR(255),
    cod_seg_contribuinte_nfce VARCHAR(255),
    cod_tipo_montagem_produto VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    define_limite_mesa BIT,
    dir_arq_balanca VARCHAR(255),
    dir_arq_cfe VARCHAR(255),
    dir_arq_cfe_local VARCHAR(255),
    dir_arq_impressao VARCHAR(255),
    dir_arq_local VARCHAR(255),
    dir_arq_nfce_local VARCHAR(255),
    dir_arq_nfp VARCHAR(255),
    dir_arq_nfp_local VARCHAR(255),
    hora_min_fech_caixa VARCHAR(255),
    id_forma_pgto_1 INT,
    id_forma_pgto_2 INT,
    id_forma_pgto_3 INT,
    id_forma_pgto_4 INT,
    id_param_geral INT,
    id_param_pdv INT,
    id_tef INT,
    imprime_fech_caixa_cego BIT,
    imprime_mesa_lugar BIT,
    imprime_valores_fech_dia BIT,
    inclui_couvert_consumacao BIT,
    info_adic_nfce VARCHAR(255),
    just_contingencia_nfce VARCHAR(255),
    msg_adicional_sat VARCHAR(255),
    msg_cabecalho_nf VARCHAR(255),
    msg_promo_ecf VARCHAR(255),
    msg_promo_emissao_lista VARCHAR(255),
    msg_rodape_nf VARCHAR(255),
    nr_vias_comprovante_venda INT,
    num_digito_balanca INT,
    num_digito_qtde INT,
    num_digito_vlr INT,
    permite_red_z_caixa_aberto BIT,
    regra_iat VARCHAR(255),
    rgb_componente VARCHAR(255),
    rgb_formulario VARCHAR(255),
    senha_numero_digitos_pdv INT,
    senha_numero_digitos_senha INT,
    solicita_impressao_extrato_cfe BIT,
    solicita_vendedor BIT,
    tam_min_descricao_item INT,
    tipo_contingencia_nfce VARCHAR(255),
    tipo_fech_caixa_cego VARCHAR(255),
    tipo_impressao_extrato_cfe VARCHAR(255),
    tipo_nfce VARCHAR(255),
    usa_consumacao BIT,
    usa_mesa BIT,
    usa_tipo_fech_caixa_cego BIT,
    verifica_fech_impressora BIT,
    verifica_limite_saldo_cliente BIT,
    vlr_max_peso_balanca NUMERIC(15,4),
    vlr_max_sangria NUMERIC(15,4)
);

-- Cash withdrawals received from the tills (ServiceSynoza Grava_Pdv_Sangria).
IF OBJECT_ID(N'exp_pdv_sangria') IS NULL
CREATE TABLE exp_pdv_sangria (
    id_empresa INT,
    id_pdv_sangria BIGINT,
    cod_pdv INT,
    id_operador_caixa INT,
    datahora_emissao DATETIME,
    data_movto DATETIME,
    vlr_total NUMERIC(15,2),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME,
    obs VARCHAR(255),
    gerou_arq_pdv INT
);

IF OBJECT_ID(N'exp_pdv_sangria_pgto') IS NULL
CREATE TABLE exp_pdv_sangria_pgto (
    id_empresa INT,
    id_pdv_sangria_pgto BIGINT,
    id_pdv_sangria BIGINT,
    id_forma_pgto INT,
    valor NUMERIC(15,2),
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME
);

-- The company imported from the ERP; "Provisório" until the first integration (BsEmpresa, SolusWinService).
IF OBJECT_ID(N'imp_cad_empresa') IS NULL
CREATE TABLE imp_cad_empresa (
    id_empresa INT,
    razao_social VARCHAR(100),
    fantasia VARCHAR(100),
    cnpj VARCHAR(20),
    ie VARCHAR(20),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME,
    bairro VARCHAR(255),
    cep VARCHAR(255),
    cod_bacen VARCHAR(255),
    cod_ibge VARCHAR(255),
    complemento VARCHAR(255),
    email VARCHAR(255),
    ibpt_chave VARCHAR(255),
    ibpt_opcao_layout VARCHAR(255),
    im VARCHAR(255),
    logradouro VARCHAR(255),
    municipio VARCHAR(255),
    numero_contato VARCHAR(255),
    numero_endereco VARCHAR(255),
    regime_tributacao VARCHAR(255),
    uf VARCHAR(255)
);

-- The tills known to the server (ServiceSynoza.PDVInstalado, the till loads).
IF OBJECT_ID(N'imp_cad_pdv') IS NULL
CREATE TABLE imp_cad_pdv (
    id_empresa INT,
    cod_pdv INT,
    descricao VARCHAR(100),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME,
    altera_status_mesa BIT,
    altera_status_mesa_aux BIT,
    ambiente_nfce VARCHAR(255),
    bloqueia_mesa BIT,
    bloqueia_mesa_fechar BIT,
    cancela_mesa BIT,
    comando_inicia_dual VARCHAR(255),
    consulta_mesa BIT,
    dir_img VARCHAR(255),
    emite_lista_mesa BIT,
    emite_resumo_venda_itens BIT,
    fecha_mesa BIT,
    fecha_pdv_mesa_aberta BIT,
    gera_arq_nfp_auto BIT,
    gera_mesa BIT,
    id_teclado INT,
    imprime_comprovante_dual BIT,
    it_balanca VARCHAR(50),
    it_dual VARCHAR(50),
    it_ecf VARCHAR(50),
    it_leitor VARCHAR(50),
    it_teclado VARCHAR(50),
    letreiro_espera VARCHAR(255),
    mesa_imprime_lista_local BIT,
    mesa_imprime_remoto BIT,
    mesa_obriga_senha_vendedor BIT,
    num_linha_esp_dual INT,
    obriga_num_pessoa_mesa BIT,
    ordem_resumo_venda_itens VARCHAR(255),
    porta_balanca VARCHAR(255),
    porta_dual VARCHAR(255),
    porta_ecf VARCHAR(255),
    porta_leitor VARCHAR(255),
    porta_pinpad VARCHAR(255),
    taxa_atu_display VARCHAR(255),
    tempo_espera INT,
    tipo_gaveta INT,
    transfere_mesa BIT,
    usa_balanca BIT,
    usa_dual BIT,
    usa_ecf BIT,
    usa_ecopag BIT,
    usa_elsavo BIT,
    usa_gaveta BIT,
    usa_impressao_remota_venda BIT,
    usa_indicador_mapa_mesa BIT,
    usa_leitor BIT,
    usa_mapa_mesa BIT,
    usa_mesa BIT,
    usa_nfce BIT,
    usa_preco_tela_pesagem BIT,
    usa_recarga_tef BIT,
    usa_saque_tef BIT,
    usa_sat BIT,
    usa_taxa_embarque_tef BIT,
    usa_taxa_servico_tef BIT,
    usa_tef BIT,
    usa_tef_rede_cielo_premia BIT,
    usa_tela_pesagem BIT,
    velocidade_dual INT,
    velocidade_ecf INT,
    vlr_max_item NUMERIC(15,4),
    num_ecf INT
);

-- Integrador (050) import: the ERP's registers staged for the till loads (ImportacaoSupervisorPdv).
IF OBJECT_ID(N'imp_cad_administradora') IS NULL
CREATE TABLE imp_cad_administradora (
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    descricao VARCHAR(255),
    id_administradora INT,
    id_empresa INT,
    id_forma_pgto INT,
    id_tef INT,
    verifica_dados_cliente BIT
);

IF OBJECT_ID(N'imp_cad_cliente') IS NULL
CREATE TABLE imp_cad_cliente (
    bairro VARCHAR(255),
    cartao_bloqueado BIT,
    cep VARCHAR(255),
    cliente_bloqueado BIT,
    cnpj VARCHAR(255),
    cod_bacen VARCHAR(255),
    cod_ibge VARCHAR(255),
    complemento VARCHAR(255),
    cpf VARCHAR(255),
    data_val_cartao VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    fantasia VARCHAR(255),
    id_cliente INT,
    id_empresa INT,
    ie VARCHAR(255),
    logradouro VARCHAR(255),
    municipio VARCHAR(255),
    nome VARCHAR(255),
    num_cartao INT,
    numero_contato VARCHAR(255),
    numero_endereco VARCHAR(255),
    rg VARCHAR(255),
    senha_cartao VARCHAR(255),
    sexo VARCHAR(255),
    uf VARCHAR(255),
    vlr_saldo NUMERIC(15,4),
    vlr_credito_limite NUMERIC(15,4),
    email VARCHAR(255),
    dia_vcto_fat_card INT,
    perc_desc NUMERIC(15,4)
);

IF OBJECT_ID(N'imp_cad_cond_pgto') IS NULL
CREATE TABLE imp_cad_cond_pgto (
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    descricao VARCHAR(255),
    id_cond_pgto INT,
    id_empresa INT
);

IF OBJECT_ID(N'imp_cad_cond_pgto_parcela') IS NULL
CREATE TABLE imp_cad_cond_pgto_parcela (
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    dia_vcto INT,
    id_cond_pgto INT,
    id_empresa INT,
    num_parcela INT
);

IF OBJECT_ID(N'imp_cad_forma_cond_pgto') IS NULL
CREATE TABLE imp_cad_forma_cond_pgto (
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_cond_pgto INT,
    id_empresa INT,
    id_forma_pgto INT,
    perc_acrescimo NUMERIC(15,4),
    perc_desconto NUMERIC(15,4)
);

IF OBJECT_ID(N'imp_cad_forma_pgto') IS NULL
CREATE TABLE imp_cad_forma_pgto (
    datahora_alteracao DATETIME,
    descricao VARCHAR(255),
    id_empresa INT,
    id_forma_pgto INT,
    imprime_comprovante BIT,
    imprime_contra_vale BIT,
    indice_pgto_ecf INT,
    lanca_titulo_receber_baixado BIT,
    usa_tef BIT,
    verifica_dados_cliente BIT,
    vlr_taxa_pgto NUMERIC(15,4)
);

IF OBJECT_ID(N'imp_cad_operador_caixa') IS NULL
CREATE TABLE imp_cad_operador_caixa (
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_operador INT,
    nome VARCHAR(255),
    permite_abertura_gaveta BIT,
    permite_abrir_mapa_mesa BIT,
    permite_acesso_gerencia BIT,
    permite_alter_pdv BIT,
    permite_aplica_desconto BIT,
    permite_bloquear_mesa BIT,
    permite_canc_cupom_fiscal BIT,
    permite_canc_especial BIT,
    permite_canc_item BIT,
    permite_cancelar_item_mesa BIT,
    permite_cancelar_mesa BIT,
    permite_desconto_item BIT,
    permite_fech_dia BIT,
    permite_fech_pdv BIT,
    permite_libera_cliente BIT,
    permite_libera_desconto BIT,
    permite_outros_servicos BIT,
    permite_sair_mesa BIT,
    permite_transferir_mesa BIT,
    senha VARCHAR(255),
    permite_renegociar_pedido INT,
    permite_acesso_menu_operacao INT
);

IF OBJECT_ID(N'imp_cad_produto') IS NULL
CREATE TABLE imp_cad_produto (
    auxiliar BIT,
    cod_fabric VARCHAR(255),
    composicao BIT,
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    descricao VARCHAR(255),
    descricao_genero VARCHAR(255),
    descricao_grupo VARCHAR(255),
    descricao_subgrupo VARCHAR(255),
    embalagem BIT,
    gera_auxiliar BIT,
    id_empresa INT,
    id_genero INT,
    id_grupo INT,
    id_produto INT,
    id_subgrupo INT,
    id_tipo_fech_produto INT,
    id_tipo_produto INT,
    informa_fech_cego BIT,
    nome_tipo_fech_produto VARCHAR(255),
    pega_peso BIT,
    perc_comissao NUMERIC(15,4),
    perc_desconto_max NUMERIC(15,4),
    perc_taxa_servico NUMERIC(15,4),
    permite_fraciona BIT,
    pesavel BIT,
    separa_unidade BIT,
    solicita_cliente BIT,
    solicita_num_receita BIT,
    solicita_num_serie BIT,
    tributado_iss BIT,
    und_compra VARCHAR(255),
    und_venda VARCHAR(255),
    vende_pelo_total BIT,
    vlr_preco_custo NUMERIC(15,4),
    vlr_preco_venda NUMERIC(15,4)
);

IF OBJECT_ID(N'imp_cad_produto_codbarra') IS NULL
CREATE TABLE imp_cad_produto_codbarra (
    cod_barra VARCHAR(255),
    datahora_alteracao DATETIME,
    id_empresa INT,
    principal BIT
);

IF OBJECT_ID(N'imp_cad_produto_embalagem') IS NULL
CREATE TABLE imp_cad_produto_embalagem (
    cod_barra_item VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_produto INT,
    id_produto_item INT,
    qtde NUMERIC(15,4)
);

IF OBJECT_ID(N'imp_cad_teclado') IS NULL
CREATE TABLE imp_cad_teclado (
    cod_adiciona_cliente VARCHAR(255),
    cod_adiciona_obs VARCHAR(255),
    cod_adiciona_obs_produto VARCHAR(255),
    cod_adiciona_produto VARCHAR(255),
    cod_alt VARCHAR(255),
    cod_alter_pdv VARCHAR(255),
    cod_backspace VARCHAR(255),
    cod_canc_cupom_fiscal VARCHAR(255),
    cod_canc_especial VARCHAR(255),
    cod_canc_produto VARCHAR(255),
    cod_cinco VARCHAR(255),
    cod_comanda VARCHAR(255),
    cod_consulta_preco VARCHAR(255),
    cod_ctrl VARCHAR(255),
    cod_desconto VARCHAR(255),
    cod_desconto_item VARCHAR(255),
    cod_dois VARCHAR(255),
    cod_dois_pontos VARCHAR(255),
    cod_enter VARCHAR(255),
    cod_esc VARCHAR(255),
    cod_fech_pdv VARCHAR(255),
    cod_forma_pgto_1 VARCHAR(255),
    cod_forma_pgto_2 VARCHAR(255),
    cod_forma_pgto_3 VARCHAR(255),
    cod_forma_pgto_4 VARCHAR(255),
    cod_forma_pgto_outros VARCHAR(255),
    cod_gaveta VARCHAR(255),
    cod_gerencia VARCHAR(255),
    cod_identifica_consumidor VARCHAR(255),
    cod_importa_pedido VARCHAR(255),
    cod_montagem VARCHAR(255),
    cod_nove VARCHAR(255),
    cod_oito VARCHAR(255),
    cod_outros_servicos VARCHAR(255),
    cod_quatro VARCHAR(255),
    cod_reconecta_banco_servidor VARCHAR(255),
    cod_seis VARCHAR(255),
    cod_seta_baixo VARCHAR(255),
    cod_seta_cima VARCHAR(255),
    cod_sete VARCHAR(255),
    cod_solicita_vendedor VARCHAR(255),
    cod_tres VARCHAR(255),
    cod_um VARCHAR(255),
    cod_vezes VARCHAR(255),
    cod_virgula VARCHAR(255),
    cod_zero VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    descricao VARCHAR(255),
    id_empresa INT,
    id_teclado INT
);

IF OBJECT_ID(N'imp_cad_tef') IS NULL
CREATE TABLE imp_cad_tef (
    cod_loja VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_tef INT,
    msg_pinpad VARCHAR(255),
    nome VARCHAR(255),
    servidor_ip VARCHAR(255)
);

IF OBJECT_ID(N'imp_cad_vendedor') IS NULL
CREATE TABLE imp_cad_vendedor (
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_vendedor INT,
    nome VARCHAR(255),
    perc_comissao NUMERIC(15,4),
    senha VARCHAR(255),
    sexo VARCHAR(255)
);

IF OBJECT_ID(N'imp_promocao') IS NULL
CREATE TABLE imp_promocao (
    data_final DATETIME,
    data_inicio DATETIME,
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_promocao INT,
    obs VARCHAR(255),
    sem_data_final BIT
);

IF OBJECT_ID(N'imp_promocao_item') IS NULL
CREATE TABLE imp_promocao_item (
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    descricao_produto VARCHAR(255),
    id_empresa INT,
    id_produto INT,
    id_promocao INT,
    id_promocao_item INT,
    perc_desconto NUMERIC(15,4),
    vlr_preco_promo NUMERIC(15,4),
    vlr_preco_venda NUMERIC(15,4)
);

-- Till movements received by ServiceSynoza (Grava*) and read back by the Integrador's export (ExportacaoSolusAntigo).
IF OBJECT_ID(N'exp_pdv_abertura_caixa') IS NULL
CREATE TABLE exp_pdv_abertura_caixa (
    cod_pdv INT,
    data_movto DATETIME,
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    gerou_arq_pdv INT,
    id_empresa INT,
    id_operador_caixa INT,
    id_pdv_abertura_caixa INT,
    id_pdv_suprimento INT
);

IF OBJECT_ID(N'exp_pdv_acoes') IS NULL
CREATE TABLE exp_pdv_acoes (
    cod_pdv INT,
    datahora_autorizacao DATETIME,
    descricao_acao VARCHAR(255),
    id_acao INT,
    id_operador INT,
    info_adicional VARCHAR(255)
);

IF OBJECT_ID(N'exp_pdv_fech_caixa') IS NULL
CREATE TABLE exp_pdv_fech_caixa (
    cod_pdv INT,
    data_movto DATETIME,
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_operador_caixa INT,
    id_pdv_fech_caixa INT,
    num_total_canc_venda VARCHAR(255),
    vlr_abertura NUMERIC(15,4),
    vlr_informado_caixa NUMERIC(15,4),
    vlr_total_acrescimo_venda NUMERIC(15,4),
    vlr_total_canc_item NUMERIC(15,4),
    vlr_total_canc_venda NUMERIC(15,4),
    vlr_total_contra_vale NUMERIC(15,4),
    vlr_total_desconto_venda NUMERIC(15,4),
    vlr_total_recarga_celular NUMERIC(15,4),
    vlr_total_sangria NUMERIC(15,4),
    vlr_total_suprimento NUMERIC(15,4),
    vlr_total_venda NUMERIC(15,4),
    vlr_troco NUMERIC(15,4),
    vlr_troco_recarga NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_fech_caixa_itens_vendidos') IS NULL
CREATE TABLE exp_pdv_fech_caixa_itens_vendidos (
    estoque_atual_fech NUMERIC(15,4),
    id_empresa INT,
    id_pdv_fech_caixa INT,
    id_produto INT,
    quantidade NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_fech_caixa_pgto') IS NULL
CREATE TABLE exp_pdv_fech_caixa_pgto (
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    descricao VARCHAR(255),
    id_administradora INT,
    id_empresa INT,
    id_forma_pgto INT,
    id_pdv_fech_caixa INT,
    id_pdv_fech_caixa_pgto INT,
    vlr_calculado NUMERIC(15,4),
    vlr_informado NUMERIC(15,4),
    vlr_recarga NUMERIC(15,4),
    vlr_sangria NUMERIC(15,4),
    vlr_suprimento NUMERIC(15,4),
    vlr_total_venda_forma NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_fech_caixa_produto') IS NULL
CREATE TABLE exp_pdv_fech_caixa_produto (
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_pdv_fech_caixa INT,
    id_pdv_fech_caixa_produto INT,
    id_produto INT,
    qtde_calculado NUMERIC(15,4),
    qtde_informado NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_fech_caixa_tipo') IS NULL
CREATE TABLE exp_pdv_fech_caixa_tipo (
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_pdv_fech_caixa INT,
    id_pdv_fech_caixa_tipo INT,
    id_tipo_fech_produto INT,
    qtde_calculado NUMERIC(15,4),
    qtde_informado NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_rz') IS NULL
CREATE TABLE exp_pdv_rz (
    cod_pdv INT,
    data_movto DATETIME,
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_operador_caixa INT,
    id_pdv_rz INT,
    num_serie_ecf VARCHAR(255),
    vlr_gt_final NUMERIC(15,4),
    vlr_gt_inicio NUMERIC(15,4),
    vlr_icms_acrescimo NUMERIC(15,4),
    vlr_icms_canc NUMERIC(15,4),
    vlr_icms_desconto NUMERIC(15,4),
    vlr_icms_total NUMERIC(15,4),
    vlr_icms_total_tributado NUMERIC(15,4),
    vlr_iof_total NUMERIC(15,4),
    vlr_issqn_acrescimo NUMERIC(15,4),
    vlr_issqn_canc NUMERIC(15,4),
    vlr_issqn_desconto NUMERIC(15,4),
    vlr_issqn_total NUMERIC(15,4),
    vlr_issqn_total_tributado NUMERIC(15,4),
    vlr_opnf_acrescimo NUMERIC(15,4),
    vlr_opnf_canc NUMERIC(15,4),
    vlr_opnf_desconto NUMERIC(15,4),
    vlr_opnf_total NUMERIC(15,4),
    vlr_venda_bruto NUMERIC(15,4),
    vlr_venda_liquido NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_rz_con') IS NULL
CREATE TABLE exp_pdv_rz_con (
    contador INT,
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_pdv_rz INT,
    id_pdv_rz_con INT,
    nome VARCHAR(255)
);

IF OBJECT_ID(N'exp_pdv_rz_contador') IS NULL
CREATE TABLE exp_pdv_rz_contador (
    cbc VARCHAR(255),
    cbp VARCHAR(255),
    ccf INT,
    cdc VARCHAR(255),
    cfc VARCHAR(255),
    cfd VARCHAR(255),
    cmv VARCHAR(255),
    cnc VARCHAR(255),
    coo_final VARCHAR(255),
    coo_inicio VARCHAR(255),
    cro INT,
    crz INT,
    crz_restante VARCHAR(255),
    cvc VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    gnf INT,
    grg VARCHAR(255),
    id_empresa INT,
    id_pdv_rz INT,
    id_pdv_rz_contador INT,
    ncn VARCHAR(255),
    nfc VARCHAR(255)
);

IF OBJECT_ID(N'exp_pdv_rz_crg') IS NULL
CREATE TABLE exp_pdv_rz_crg (
    cer VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_pdv_rz INT,
    id_pdv_rz_crg INT,
    nome VARCHAR(255)
);

IF OBJECT_ID(N'exp_pdv_rz_totalizador') IS NULL
CREATE TABLE exp_pdv_rz_totalizador (
    base_calculo NUMERIC(15,4),
    cod_tot_parcial VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_pdv_rz INT,
    id_pdv_rz_totalizador INT,
    nome VARCHAR(255),
    valor NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_suprimento') IS NULL
CREATE TABLE exp_pdv_suprimento (
    cod_pdv INT,
    data_movto DATETIME,
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    gerou_arq_pdv INT,
    id_empresa INT,
    id_operador_caixa INT,
    id_pdv_suprimento INT,
    vlr_total NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_suprimento_pgto') IS NULL
CREATE TABLE exp_pdv_suprimento_pgto (
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_forma_pgto INT,
    id_pdv_suprimento INT,
    id_pdv_suprimento_pgto INT,
    valor NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cf') IS NULL
CREATE TABLE exp_pdv_venda_cf (
    cancelado INT,
    ccf INT,
    cod_comanda INT,
    cod_devolucao INT,
    cod_pdv INT,
    coo INT,
    data_movto DATETIME,
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    doc_cliente VARCHAR(255),
    gerou_arq_pdv INT,
    id_cliente INT,
    id_dbpdv INT,
    id_empresa INT,
    id_operador_caixa INT,
    id_pdv_venda_cf INT,
    modelo_doc VARCHAR(255),
    nome_cliente VARCHAR(255),
    num_serie_eqpto VARCHAR(255),
    processado INT,
    treinamento INT,
    update_venda_fiscal INT,
    vlr_acrescimo NUMERIC(15,4),
    vlr_acrescimo_total NUMERIC(15,4),
    vlr_base_icms NUMERIC(15,4),
    vlr_cofins NUMERIC(15,4),
    vlr_desconto NUMERIC(15,4),
    vlr_desconto_total NUMERIC(15,4),
    vlr_icms NUMERIC(15,4),
    vlr_ipi NUMERIC(15,4),
    vlr_pis NUMERIC(15,4),
    vlr_subtotal NUMERIC(15,4),
    vlr_total NUMERIC(15,4),
    vlr_total_tributos NUMERIC(15,4),
    vlr_total_tributos_est NUMERIC(15,4),
    vlr_total_tributos_fed NUMERIC(15,4),
    vlr_total_tributos_mun NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cf_item') IS NULL
CREATE TABLE exp_pdv_venda_cf_item (
    cancelado INT,
    cartao_promocao VARCHAR(255),
    cod_barra VARCHAR(255),
    cod_barra_embalagem VARCHAR(255),
    cod_comanda INT,
    cod_montagem INT,
    cod_pedido INT,
    data_movto DATETIME,
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    descr_num_serie VARCHAR(255),
    descr_receita VARCHAR(255),
    descricao VARCHAR(255),
    iat VARCHAR(255),
    id_embalagem INT,
    id_empresa INT,
    id_genero INT,
    id_grupo INT,
    id_pdv_venda_cf INT,
    id_pdv_venda_cf_item INT,
    id_produto INT,
    id_subgrupo INT,
    id_vendedor INT,
    importado VARCHAR(255),
    justificativa_cancelamento VARCHAR(255),
    numero_item INT,
    qtde NUMERIC(15,4),
    qtde_devolvida NUMERIC(15,4),
    und VARCHAR(255),
    vlr_acrescimo NUMERIC(15,4),
    vlr_acrescimo_total NUMERIC(15,4),
    vlr_bruto NUMERIC(15,4),
    vlr_comissao NUMERIC(15,4),
    vlr_custo NUMERIC(15,4),
    vlr_desconto NUMERIC(15,4),
    vlr_desconto_total NUMERIC(15,4),
    vlr_liquido NUMERIC(15,4),
    vlr_liquido_total NUMERIC(15,4),
    vlr_unit NUMERIC(15,4),
    perc_comissao NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cf_item_tributacao') IS NULL
CREATE TABLE exp_pdv_venda_cf_item_tributacao (
    cod_cest VARCHAR(255),
    cod_cfop VARCHAR(255),
    cod_classe_enquadramento_ipi VARCHAR(255),
    cod_cst_cofins VARCHAR(255),
    cod_cst_ipi VARCHAR(255),
    cod_cst_pis VARCHAR(255),
    cod_enquadramento_ipi VARCHAR(255),
    cod_natureza_receita_cofins VARCHAR(255),
    cod_natureza_receita_pis VARCHAR(255),
    cod_ncm VARCHAR(255),
    cod_origem_icms VARCHAR(255),
    cod_selo_controle_ipi VARCHAR(255),
    cod_tipo_produto_sped VARCHAR(255),
    cod_tot_parcial VARCHAR(255),
    cod_tributacao VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    excecao_tipi VARCHAR(255),
    id_empresa INT,
    id_pdv_venda_cf INT,
    id_pdv_venda_cf_item INT,
    perc_aliquota_cofins NUMERIC(15,4),
    perc_aliquota_icms NUMERIC(15,4),
    perc_aliquota_ipi NUMERIC(15,4),
    perc_aliquota_iss NUMERIC(15,4),
    perc_aliquota_pis NUMERIC(15,4),
    perc_total_tributos NUMERIC(15,4),
    qtde_selo_controle_ipi NUMERIC(15,4),
    vlr_base_cofins NUMERIC(15,4),
    vlr_base_icms NUMERIC(15,4),
    vlr_base_ipi NUMERIC(15,4),
    vlr_base_iss NUMERIC(15,4),
    vlr_base_pis NUMERIC(15,4),
    vlr_cofins NUMERIC(15,4),
    vlr_icms NUMERIC(15,4),
    vlr_ipi NUMERIC(15,4),
    vlr_iss NUMERIC(15,4),
    vlr_pis NUMERIC(15,4),
    vlr_total_tributos NUMERIC(15,4),
    vlr_total_tributos_est NUMERIC(15,4),
    vlr_total_tributos_fed NUMERIC(15,4),
    vlr_total_tributos_mun NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cf_item_tributacao_sat') IS NULL
CREATE TABLE exp_pdv_venda_cf_item_tributacao_sat (
    id_pdv_venda_cf INT,
    id_pdv_venda_cf_item INT,
    valiq_prod_cofins NUMERIC(15,4),
    valiq_prod_pis NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cf_nfce') IS NULL
CREATE TABLE exp_pdv_venda_cf_nfce (
    ambiente INT,
    chave_acesso VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_autorizacao DATETIME,
    datahora_insercao DATETIME,
    endereco_destinatario VARCHAR(255),
    id_pdv_venda_cf INT,
    numero VARCHAR(255),
    protocolo_autorizacao VARCHAR(255),
    qtde_itens NUMERIC(15,4),
    serie VARCHAR(255),
    status VARCHAR(255),
    versao_aplic_sefaz VARCHAR(255),
    vlr_base_icms NUMERIC(15,4),
    vlr_base_icms_st NUMERIC(15,4),
    vlr_icms_deson NUMERIC(15,4),
    vlr_icms_st NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cf_nfce_emitente') IS NULL
CREATE TABLE exp_pdv_venda_cf_nfce_emitente (
    cnpj VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    endereco_completo VARCHAR(255),
    id_pdv_venda_cf INT,
    ie VARCHAR(255),
    razao_social VARCHAR(255)
);

IF OBJECT_ID(N'exp_pdv_venda_cf_pedido') IS NULL
CREATE TABLE exp_pdv_venda_cf_pedido (
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_pdv_venda_cf INT,
    id_pedido_venda INT
);

IF OBJECT_ID(N'exp_pdv_venda_cf_pedido_pgto_renegociado') IS NULL
CREATE TABLE exp_pdv_venda_cf_pedido_pgto_renegociado (
    cod_pedido INT,
    id_administradora INT,
    id_forma_cond_pgto INT,
    id_forma_pgto INT,
    id_pdv_venda_cf INT,
    id_pedido_venda_pgto_renegociado INT,
    vlr_forma_pgto NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cf_pgto') IS NULL
CREATE TABLE exp_pdv_venda_cf_pgto (
    cnpj VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    id_administradora INT,
    id_cond_pgto INT,
    id_empresa INT,
    id_forma_pgto INT,
    id_fornecedor INT,
    id_pdv_venda_cf INT,
    id_pdv_venda_cf_pgto INT,
    perc_taxa_adm NUMERIC(15,4),
    tef INT,
    tef_bandeira VARCHAR(255),
    tef_datahora_transacao VARCHAR(255),
    tef_desconto_rede_cielo VARCHAR(255),
    tef_nsu_host VARCHAR(255),
    tef_nsu_sitef VARCHAR(255),
    tef_rede VARCHAR(255),
    tef_tipo_pgto VARCHAR(255),
    tef_vlr_saque VARCHAR(255),
    tef_vlr_taxa_embarque VARCHAR(255),
    tef_vlr_taxa_servico VARCHAR(255),
    vlr_acrescimo NUMERIC(15,4),
    vlr_pago NUMERIC(15,4),
    vlr_recebido NUMERIC(15,4),
    vlr_troco NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cf_pgto_cond') IS NULL
CREATE TABLE exp_pdv_venda_cf_pgto_cond (
    data_vcto DATETIME,
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_lanc_fin_titulo INT,
    id_pdv_venda_cf INT,
    id_pdv_venda_cf_pgto INT,
    id_pdv_venda_cf_pgto_cond INT,
    num_parcela INT,
    vlr_parcela NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cf_sat') IS NULL
CREATE TABLE exp_pdv_venda_cf_sat (
    assinatura_qrcode VARCHAR(255),
    assinatura_qrcode_canc VARCHAR(255),
    chave_acesso VARCHAR(255),
    chave_acesso_canc VARCHAR(255),
    datahora_canc DATETIME,
    id_pdv_venda_cf INT,
    ncfe VARCHAR(255),
    nserie_sat VARCHAR(255),
    vbc_iss NUMERIC(15,4),
    vcofins_iss NUMERIC(15,4),
    vcofins_st NUMERIC(15,4),
    vcofinsst_iss NUMERIC(15,4),
    viss NUMERIC(15,4),
    vpis_iss NUMERIC(15,4),
    vpis_st NUMERIC(15,4),
    vpisst_iss NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cnf') IS NULL
CREATE TABLE exp_pdv_venda_cnf (
    cancelado INT,
    cod_pdv INT,
    con INT,
    coo INT,
    data_movto DATETIME,
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    doc_cliente VARCHAR(255),
    gerou_arq_pdv INT,
    gnf INT,
    id_cliente INT,
    id_empresa INT,
    id_operador_caixa INT,
    id_pdv_venda_cnf INT,
    nome_cliente VARCHAR(255),
    num_serie_ecf VARCHAR(255),
    processado INT,
    vlr_acrescimo NUMERIC(15,4),
    vlr_acrescimo_total NUMERIC(15,4),
    vlr_desconto NUMERIC(15,4),
    vlr_desconto_total NUMERIC(15,4),
    vlr_subtotal NUMERIC(15,4),
    vlr_total NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cnf_item') IS NULL
CREATE TABLE exp_pdv_venda_cnf_item (
    cancelado INT,
    data_movto DATETIME,
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_pdv_venda_cnf INT,
    id_pdv_venda_cnf_item INT,
    numero_item INT,
    totalizador VARCHAR(255),
    vlr_acrescimo NUMERIC(15,4),
    vlr_acrescimo_total NUMERIC(15,4),
    vlr_bruto NUMERIC(15,4),
    vlr_desconto NUMERIC(15,4),
    vlr_desconto_total NUMERIC(15,4),
    vlr_liquido NUMERIC(15,4),
    vlr_liquido_total NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cnf_pgto') IS NULL
CREATE TABLE exp_pdv_venda_cnf_pgto (
    cnpj VARCHAR(255),
    datahora_alteracao DATETIME,
    datahora_emissao DATETIME,
    datahora_insercao DATETIME,
    id_administradora INT,
    id_empresa INT,
    id_forma_pgto INT,
    id_fornecedor INT,
    id_pdv_venda_cnf INT,
    id_pdv_venda_cnf_pgto INT,
    perc_taxa_adm NUMERIC(15,4),
    tef INT,
    tef_bandeira VARCHAR(255),
    tef_datahora_transacao VARCHAR(255),
    tef_desconto_rede_cielo VARCHAR(255),
    tef_nsu_host VARCHAR(255),
    tef_nsu_sitef VARCHAR(255),
    tef_tipo_pgto VARCHAR(255),
    tef_vlr_saque VARCHAR(255),
    tef_vlr_taxa_embarque VARCHAR(255),
    tef_vlr_taxa_servico VARCHAR(255),
    vlr_acrescimo NUMERIC(15,4),
    vlr_pago NUMERIC(15,4),
    vlr_recebido NUMERIC(15,4),
    vlr_troco NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_cnf_pgto_cond') IS NULL
CREATE TABLE exp_pdv_venda_cnf_pgto_cond (
    data_vcto DATETIME,
    datahora_alteracao DATETIME,
    datahora_insercao DATETIME,
    id_empresa INT,
    id_lanc_fin_titulo INT,
    id_pdv_venda_cnf INT,
    id_pdv_venda_cnf_pgto INT,
    id_pdv_venda_cnf_pgto_cond INT,
    num_parcela INT,
    vlr_parcela NUMERIC(15,4)
);

IF OBJECT_ID(N'exp_pdv_venda_vendedores_gorjeta') IS NULL
CREATE TABLE exp_pdv_venda_vendedores_gorjeta (
    cod_vendedor INT,
    id_pdv_venda_cf INT,
    id_pdv_venda_vendedores_gorjeta INT,
    vlr_gorjeta_rateado NUMERIC(15,4)
);

-- 134 EnviaCargaPDV (GeraArquivoPdvs): the company, customers, sellers and till operators sent to the tills, and each till's load state.
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'im' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD im VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'email' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD email VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numero_contato' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD numero_contato VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cod_bacen' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD cod_bacen VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'uf' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD uf VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'municipio' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD municipio VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cep' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD cep VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'bairro' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD bairro VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'logradouro' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD logradouro VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'complemento' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD complemento VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'numero_endereco' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD numero_endereco VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cod_ibge' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD cod_ibge VARCHAR(255);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'regime_tributacao' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD regime_tributacao INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ibpt_opcao_layout' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD ibpt_opcao_layout INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'ibpt_chave' AND Object_ID = Object_ID(N'imp_cad_empresa'))
ALTER TABLE imp_cad_empresa ADD ibpt_chave VARCHAR(255);
IF OBJECT_ID(N'carga_pdv') IS NULL
CREATE TABLE carga_pdv (
    id_empresa INT,
    cod_pdv INT,
    tipo VARCHAR(20),
    datahora_carga_consumida DATETIME,
    datahora_envio_carga DATETIME,
    carga_em_consumo BIT,
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME,
    carga_autorizada BIT
);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'id_produto' AND Object_ID = Object_ID(N'imp_cad_produto_codbarra'))
ALTER TABLE imp_cad_produto_codbarra ADD id_produto INT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'datahora_insercao' AND Object_ID = Object_ID(N'imp_cad_produto_codbarra'))
ALTER TABLE imp_cad_produto_codbarra ADD datahora_insercao DATETIME;

IF OBJECT_ID(N'imp_cad_produto_tributacao') IS NULL
CREATE TABLE imp_cad_produto_tributacao (
    id_empresa INT,
    id_produto INT,
    cod_cfop VARCHAR(255),
    cod_ncm VARCHAR(255),
    excecao_tipi VARCHAR(255),
    cod_origem_icms INT,
    cod_tributacao VARCHAR(255),
    perc_aliquota_icms NUMERIC(18,4),
    cod_tot_parcial VARCHAR(255),
    cod_cst_pis VARCHAR(255),
    perc_aliquota_pis NUMERIC(18,4),
    cod_natureza_receita_pis VARCHAR(255),
    cod_cst_cofins VARCHAR(255),
    perc_aliquota_cofins NUMERIC(18,4),
    cod_natureza_receita_cofins VARCHAR(255),
    perc_aliquota_nacional NUMERIC(18,4),
    perc_aliquota_importado NUMERIC(18,4),
    perc_aliquota_estadual NUMERIC(18,4),
    perc_aliquota_municipal NUMERIC(18,4),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME,
    mod_bc_icms INT,
    mod_bc_icms_st INT,
    motivo_deson_icms INT,
    perc_aliquota_icms_st NUMERIC(18,4),
    perc_aliquota_mva NUMERIC(18,4),
    perc_aliquota_reducao_bc_icms NUMERIC(18,4),
    perc_aliquota_icms_deson NUMERIC(18,4),
    vlr_icms_deson NUMERIC(18,4),
    vlr_icms_st NUMERIC(18,4),
    perc_aliquota_icms_nfce NUMERIC(18,4)
);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'imprime_itens_comprovante' AND Object_ID = Object_ID(N'imp_cad_forma_pgto'))
ALTER TABLE imp_cad_forma_pgto ADD imprime_itens_comprovante BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'solicita_cliente' AND Object_ID = Object_ID(N'imp_cad_forma_pgto'))
ALTER TABLE imp_cad_forma_pgto ADD solicita_cliente BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'verifica_saldo_cliente' AND Object_ID = Object_ID(N'imp_cad_forma_pgto'))
ALTER TABLE imp_cad_forma_pgto ADD verifica_saldo_cliente BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'permite_troco' AND Object_ID = Object_ID(N'imp_cad_forma_pgto'))
ALTER TABLE imp_cad_forma_pgto ADD permite_troco BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'solicita_senha_cliente' AND Object_ID = Object_ID(N'imp_cad_forma_pgto'))
ALTER TABLE imp_cad_forma_pgto ADD solicita_senha_cliente BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'visivel_sangria_pdv' AND Object_ID = Object_ID(N'imp_cad_forma_pgto'))
ALTER TABLE imp_cad_forma_pgto ADD visivel_sangria_pdv BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'visivel_suprimento_pdv' AND Object_ID = Object_ID(N'imp_cad_forma_pgto'))
ALTER TABLE imp_cad_forma_pgto ADD visivel_suprimento_pdv BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'permite_abertura_gaveta_pdv' AND Object_ID = Object_ID(N'imp_cad_forma_pgto'))
ALTER TABLE imp_cad_forma_pgto ADD permite_abertura_gaveta_pdv BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'pede_dados_cheque' AND Object_ID = Object_ID(N'imp_cad_forma_pgto'))
ALTER TABLE imp_cad_forma_pgto ADD pede_dados_cheque BIT;
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'datahora_insercao' AND Object_ID = Object_ID(N'imp_cad_forma_pgto'))
ALTER TABLE imp_cad_forma_pgto ADD datahora_insercao DATETIME;

IF OBJECT_ID(N'cad_tef_rede') IS NULL
CREATE TABLE cad_tef_rede (
    cod_rede INT,
    descricao VARCHAR(255)
);
-- supervisor_cargapdv: what the code reads (moved from a test fixture)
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
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cest' AND Object_ID = Object_ID(N'imp_cad_produto_tributacao'))
ALTER TABLE imp_cad_produto_tributacao ADD cest VARCHAR(20);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'aliq_fcp' AND Object_ID = Object_ID(N'imp_cad_produto_tributacao'))
ALTER TABLE imp_cad_produto_tributacao ADD aliq_fcp NUMERIC(15,4);
IF NOT EXISTS (SELECT * FROM sys.columns WHERE Name = N'cbenef' AND Object_ID = Object_ID(N'imp_cad_produto_tributacao'))
ALTER TABLE imp_cad_produto_tributacao ADD cbenef VARCHAR(20);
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
