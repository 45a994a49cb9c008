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
    integra_pdv_frg INT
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
    datahora_importacao_produtos DATETIME
);

IF OBJECT_ID(N'param_srv') IS NULL
CREATE TABLE param_srv (
    id_empresa INT,
    ativo INT
);

IF OBJECT_ID(N'imp_param_pdv') IS NULL
CREATE TABLE imp_param_pdv (
    id_empresa INT,
    dir_arq_nfce VARCHAR(255)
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
    obs VARCHAR(255)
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
    datahora_alteracao DATETIME
);

-- The tills known to the server (ServiceSynoza.PDVInstalado, the till loads).
IF OBJECT_ID(N'imp_cad_pdv') IS NULL
CREATE TABLE imp_cad_pdv (
    id_empresa INT,
    cod_pdv INT,
    descricao VARCHAR(100),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME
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
    carga_em_consumo INT,
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME,
    carga_autorizada INT
);
IF OBJECT_ID(N'imp_cad_cliente') IS NULL
CREATE TABLE imp_cad_cliente (
    id_empresa INT,
    id_cliente INT,
    fantasia VARCHAR(255),
    cartao_bloqueado INT,
    cliente_bloqueado INT,
    num_cartao VARCHAR(255),
    vlr_saldo NUMERIC(15,4),
    vlr_credito_limite NUMERIC(15,4),
    data_val_cartao DATETIME,
    senha_cartao VARCHAR(255),
    datahora_alteracao DATETIME,
    nome VARCHAR(255),
    sexo VARCHAR(255),
    cnpj VARCHAR(255),
    ie VARCHAR(255),
    cpf VARCHAR(255),
    rg VARCHAR(255),
    email VARCHAR(255),
    cod_bacen VARCHAR(255),
    uf VARCHAR(255),
    municipio VARCHAR(255),
    cep VARCHAR(255),
    bairro VARCHAR(255),
    logradouro VARCHAR(255),
    numero_contato VARCHAR(255),
    complemento VARCHAR(255),
    datahora_insercao DATETIME,
    numero_endereco VARCHAR(255),
    cod_ibge VARCHAR(255),
    dia_vcto_fat_card INT,
    perc_desc NUMERIC(15,4)
);
IF OBJECT_ID(N'imp_cad_vendedor') IS NULL
CREATE TABLE imp_cad_vendedor (
    id_empresa INT,
    id_vendedor INT,
    senha VARCHAR(255),
    perc_comissao NUMERIC(15,4),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME,
    nome VARCHAR(255)
);
IF OBJECT_ID(N'imp_cad_operador_caixa') IS NULL
CREATE TABLE imp_cad_operador_caixa (
    id_empresa INT,
    id_operador INT,
    nome VARCHAR(255),
    senha VARCHAR(255),
    permite_fech_pdv INT,
    permite_fech_dia INT,
    permite_canc_item INT,
    permite_canc_cupom_fiscal INT,
    permite_canc_especial INT,
    permite_abertura_gaveta INT,
    permite_aplica_desconto INT,
    permite_desconto_item INT,
    permite_libera_desconto INT,
    permite_libera_cliente INT,
    permite_acesso_gerencia INT,
    permite_outros_servicos INT,
    permite_abrir_mapa_mesa INT,
    permite_cancelar_mesa INT,
    permite_transferir_mesa INT,
    permite_cancelar_item_mesa INT,
    permite_bloquear_mesa INT,
    permite_sair_mesa INT,
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME,
    permite_alter_pdv INT,
    permite_renegociar_pedido INT,
    permite_acesso_menu_operacao INT
);
