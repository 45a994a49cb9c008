/*
 * Builds two SQL Server scripts as strings for the caller to run. DML_Insert_CDESTADOS seeds
 * CDESTADOS with the 27 Brazilian states in one INSERT.
 * DML_Update_CDCLIENTES_CDFORNECEDOR_PROVINCIA adds any missing location columns to CDCLIENTES and
 * CDFORNECEDOR. It then backfills those columns, looking up municipality codes through a join that
 * uses CDESTADOS.SIGLA, so it depends on state rows like the ones the first script inserts.
 */
namespace Draberix.Solus.Requirements
{
    #region ////////// SCRIPTS POR TABELA /////////
    internal sealed partial class Scripts
    {
        #region //////// CDESTADOS ////////
        // Insert dados referentes a tabela de estados
        public static string DML_Insert_CDESTADOS
        {
            // The string is rebuilt on every access. Nothing checks for existing rows, so each run
            // inserts the same 27 IDESTADO values again.
            get
            {
                string sqlText;
                // Each SELECT maps by position to these five columns. For example, row 1 gives
                // IDESTADO 1, IDPAIS 35, SIGLA 'AC', ESTADO 'Acre' and CODIBGE '12', a string
                // literal.
                sqlText = " INSERT INTO CDESTADOS (\"IDESTADO\",\"IDPAIS\",\"SIGLA\",\"ESTADO\",\"CODIBGE\")   ";
                sqlText += "SELECT 1,35,'AC','Acre','12' UNION ALL  ";
                sqlText += "SELECT 2,35,'AL','Alagoas','27' UNION ALL\t  ";
                sqlText += "SELECT 3,35,'AP','Amapá','16' UNION ALL\t  ";
                sqlText += "SELECT 4,35,'AM','Amazonas','13' UNION ALL  ";
                sqlText += "SELECT 5,35,'BA','Bahia','29' UNION ALL\t  ";
                sqlText += "SELECT 6,35,'CE','Ceará','23' UNION ALL\t  ";
                sqlText += "SELECT 7,35,'DF','Distrito Federal','53' UNION ALL  ";
                sqlText += "SELECT 8,35,'ES','Espírito Santo','32' UNION ALL  ";
                sqlText += "SELECT 9,35,'GO','Goiás','52' UNION ALL  ";
                sqlText += "SELECT 10,35,'MA','Maranhão','21' UNION ALL  ";
                sqlText += "SELECT 11,35,'MT','Mato Grosso','51' UNION ALL  ";
                sqlText += "SELECT 12,35,'MS','Mato Grosso do Sul','50' UNION ALL  ";
                sqlText += "SELECT 13,35,'MG','Minas Gerais','31' UNION ALL  ";
                sqlText += "SELECT 14,35,'PA','Pará','15' UNION ALL  ";
                sqlText += "SELECT 15,35,'PB','Paraíba','25' UNION ALL  ";
                sqlText += "SELECT 16,35,'PR','Paraná','41' UNION ALL  ";
                sqlText += "SELECT 17,35,'PE','Pernambuco','26' UNION ALL  ";
                sqlText += "SELECT 18,35,'PI','Piauí','22' UNION ALL  ";
                sqlText += "SELECT 19,35,'RJ','Rio de Janeiro','33' UNION ALL  ";
                sqlText += "SELECT 20,35,'RN','Rio Grande do Norte','24' UNION ALL  ";
                sqlText += "SELECT 21,35,'RS','Rio Grande do Sul','43' UNION ALL  ";
                sqlText += "SELECT 22,35,'RO','Rondônia','11' UNION ALL  ";
                sqlText += "SELECT 23,35,'RR','Roraima','14' UNION ALL  ";
                sqlText += "SELECT 24,35,'SC','Santa Catarina','42' UNION ALL  ";
                sqlText += "SELECT 25,35,'SP','São Paulo','35' UNION ALL  ";
                sqlText += "SELECT 26,35,'SE','Sergipe','28' UNION ALL  ";
                // The last row has no trailing UNION ALL. When adding a state, append UNION ALL to
                // the row before it.
                sqlText += "SELECT 27,35,'TO','Tocantins','17' ";
                return sqlText;

            }
        }
        #endregion

        #region //////// CDCLIENTES ///////

        public static string DML_Update_CDCLIENTES_CDFORNECEDOR_PROVINCIA
        {
            // Returns one batch: guarded ALTERs first, then the backfill UPDATEs. The UPDATEs must
            // stay after the ALTERs.
            get
            {
                string sqlText;
                // Each sys.columns check skips its ALTER when the column already exists, so the
                // script can be rerun.
                sqlText = " if Not Exists(select * from sys.columns where Name = N'CODIBGE_MUNICIPIO' and Object_ID = Object_ID(N'CDCLIENTES')) ";
                sqlText += " BEGIN ";
                sqlText += " ALTER TABLE CDCLIENTES ADD CODIBGE_MUNICIPIO INTEGER ";
                sqlText += " END ";

                sqlText += " if Not Exists(select * from sys.columns where Name = N'CODPAIS' and Object_ID = Object_ID(N'CDCLIENTES')) ";
                sqlText += " BEGIN ";
                sqlText += " ALTER TABLE CDCLIENTES ADD CODPAIS INTEGER ";
                sqlText += " END ";

                sqlText += " if Not Exists(select * from sys.columns where Name = N'CODBACEN' and Object_ID = Object_ID(N'CDCLIENTES')) ";
                sqlText += " BEGIN ";
                sqlText += " ALTER TABLE CDCLIENTES ADD CODBACEN VARCHAR(5); ";
                sqlText += " END ";

                sqlText += " if Not Exists(select * from sys.columns where Name = N'CODIBGE_MUNICIPIO' and Object_ID = Object_ID(N'CDFORNECEDOR')) ";
                sqlText += " BEGIN ";
                sqlText += " ALTER TABLE CDFORNECEDOR ADD CODIBGE_MUNICIPIO VARCHAR(20) ";
                sqlText += " END ";

                sqlText += " if Not Exists(select * from sys.columns where Name = N'CODPAIS' and Object_ID = Object_ID(N'CDFORNECEDOR')) ";
                sqlText += " BEGIN ";
                sqlText += " ALTER TABLE CDFORNECEDOR ADD CODPAIS INTEGER ";
                sqlText += " END ";

                sqlText += " if Not Exists(select * from sys.columns where Name = N'CODBACEN' and Object_ID = Object_ID(N'CDFORNECEDOR')) ";
                sqlText += " BEGIN ";
                sqlText += " ALTER TABLE CDFORNECEDOR ADD CODBACEN VARCHAR(5); ";
                sqlText += " END ";

                // The UPDATEs go through EXEC because SQL Server compiles the whole batch before
                // the ALTERs run. A direct UPDATE naming a column that does not exist yet would
                // fail to compile. The doubled quotes escape the literal inside the EXEC string.
                // Only rows where both columns are NULL are changed.
                sqlText += " EXEC('UPDATE CDCLIENTES SET CODPAIS = 35, CODBACEN = ''01058'' WHERE CODPAIS IS NULL AND CODBACEN IS NULL') ";

                // A correlated subquery matches the client's CIDADE and ESTADO against a
                // municipality name and state SIGLA. With no match, the column stays NULL. If more
                // than one municipality matches, the subquery returns several rows and the UPDATE
                // fails.
                sqlText += " EXEC('UPDATE CDCLIENTES SET CODIBGE_MUNICIPIO = ";
                sqlText += "  (SELECT M.CODIBGE FROM CDMUNICIPIOS M INNER JOIN CDESTADOS E ON (M.IDESTADO = E.IDESTADO) WHERE M.MUNICIPIO = CDCLIENTES.CIDADE";
                // The leading space is required because the line above ends at CIDADE without one.
                sqlText += " AND E.SIGLA = CDCLIENTES.ESTADO) ";
                sqlText += " WHERE CODIBGE_MUNICIPIO IS NULL') ";

                sqlText += " EXEC('UPDATE CDFORNECEDOR SET CODPAIS = 35, CODBACEN = ''01058'' WHERE CODPAIS IS NULL AND CODBACEN IS NULL') ";

                // This mirrors the client lookup, applied to suppliers.
                sqlText += " EXEC('UPDATE CDFORNECEDOR SET CODIBGE_MUNICIPIO = ";
                sqlText += "  (SELECT M.CODIBGE FROM CDMUNICIPIOS M INNER JOIN CDESTADOS E ON (M.IDESTADO = E.IDESTADO) WHERE M.MUNICIPIO = CDFORNECEDOR.CIDADE";
                sqlText += " AND E.SIGLA = CDFORNECEDOR.ESTADO) ";
                sqlText += "  WHERE CODIBGE_MUNICIPIO IS NULL') ";
                return sqlText;

            }

        }

        #endregion

    }
    #endregion
}
