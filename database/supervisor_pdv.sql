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
