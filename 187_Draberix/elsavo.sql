-- The top-up tables of 187 ElsaVo (server database), as clsData/clsRetornoCargaTabelas and FrmConfig read and write them.
IF OBJECT_ID(N'param_elsavo') IS NULL
CREATE TABLE param_elsavo (
    id_empresa INT,
    url VARCHAR(255),
    nome_primario VARCHAR(100),
    loja_primaria VARCHAR(100),
    senha_primaria VARCHAR(100),
    versao VARCHAR(20),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME
);

IF OBJECT_ID(N'elsavo_operadora') IS NULL
CREATE TABLE elsavo_operadora (
    id_operadora_pdv INT,
    cod_operadora VARCHAR(20),
    nome_operadora VARCHAR(100),
    datahora_atualizacao_operadora DATETIME,
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME
);

IF OBJECT_ID(N'elsavo_operadora_estado') IS NULL
CREATE TABLE elsavo_operadora_estado (
    codigo_operadora VARCHAR(20),
    estado_atuante VARCHAR(2),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME
);

IF OBJECT_ID(N'elsavo_produto') IS NULL
CREATE TABLE elsavo_produto (
    id_produto_pdv INT,
    codigo_operadora VARCHAR(20),
    codigo_produto VARCHAR(20),
    nome_produto VARCHAR(100),
    vlr_preco_compra VARCHAR(20),
    vlr_preco_venda VARCHAR(20),
    vlr_preco_variavel BIT,
    vlr_minimo VARCHAR(20),
    vlr_maximo VARCHAR(20),
    vlr_incremento VARCHAR(20),
    validade INT,
    modelo_recarga VARCHAR(10),
    datahora_atualizacao_produto DATETIME,
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME
);

IF OBJECT_ID(N'elsavo_venda') IS NULL
CREATE TABLE elsavo_venda (
    codigo INT IDENTITY(1,1) PRIMARY KEY,
    id_operador_caixa INT,
    versao VARCHAR(20),
    num_transacao INT,
    reenvio INT,
    num_recarga VARCHAR(20),
    num_compra_online VARCHAR(20),
    cod_produto VARCHAR(20),
    cod_produto_retorno VARCHAR(20),
    preco VARCHAR(20),
    face VARCHAR(20),
    vencimento VARCHAR(20),
    pago INT,
    ddd VARCHAR(4),
    fone VARCHAR(20),
    id_terminal INT,
    uf_terminal VARCHAR(2),
    pin VARCHAR(40),
    lote_pin VARCHAR(20),
    serie_pin VARCHAR(20),
    mensagem VARCHAR(500),
    nsu VARCHAR(20),
    cod_retorno INT,
    datahora_compra DATETIME,
    cod_pdv VARCHAR(10),
    datahora_insercao DATETIME,
    datahora_alteracao DATETIME,
    cancelado VARCHAR(5)
);
