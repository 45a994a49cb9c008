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
