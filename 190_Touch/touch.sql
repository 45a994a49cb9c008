-- Tables the Touch table list (155 GeraImpressao.Fechamento) reads that database/dbsolus.sql does not hold yet:
-- the partial payments already taken on a tab (written by the till, 182 FrmMenuComanda).
IF OBJECT_ID(N'CMTCOMANDAVDA_FORMAPGTO_PARCIAL') IS NULL
CREATE TABLE CMTCOMANDAVDA_FORMAPGTO_PARCIAL (
    ID INT,
    CODCOMANDA INT,
    CODPDV VARCHAR(255),
    CODFORMAPGTO INT,
    DESCRICAO VARCHAR(255),
    CODCOND VARCHAR(255),
    CODADMINISTRADORA INT,
    VLRFORMAPGTO NUMERIC(15,4),
    DATA DATETIME,
    HORA TIME,
    STATUS VARCHAR(255)
);
