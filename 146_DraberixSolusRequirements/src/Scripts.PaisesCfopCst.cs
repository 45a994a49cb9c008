namespace Draberix.Solus.Requirements
{
    /// <summary>
    /// Scripts the requirement checks call that the other pieces do not hold. The country and city
    /// lists of the first commit are not in it: the inserts below hold only Brazil (IDPAISES 35,
    /// the row the check reads) and its capital, so the country/state/city counts stay short of
    /// the totals the check asks for until the full lists are loaded.
    /// </summary>
    internal sealed partial class Scripts
    {
        public static string DML_Insert_CDPAISES
        {
            get { return " INSERT INTO CDPAISES (IDPAISES, NOME, CODBACEN) VALUES (35, 'Brasil', '1058') "; }
        }

        public static string DML_Insert_CDMUNICIPIOS
        {
            get { return " INSERT INTO CDMUNICIPIOS (IDMUNICIPIO, MUNICIPIO, IDESTADO, CODIBGE) VALUES (5300108, 'Brasília', 7, '5300108') "; }
        }

        // CFOP: 1, 2 e 3 são entradas, 5, 6 e 7 são saídas; a entrada gera crédito (C), a saída débito (D).
        public static string DQL_Select_CDCFOP_Count_Where_TIPOES_and_TIPOOPERACAO_isnull_or_empty
        {
            get { return " SELECT COUNT(*) FROM CDCFOP WHERE ISNULL(TIPOES, '') = '' OR ISNULL(TIPOOPERACAO, '') = '' "; }
        }

        public static string DML_Update_CDCFOP_TIPOES_TIPOOPERACAO
        {
            get
            {
                return " UPDATE CDCFOP SET " +
                       " TIPOES = CASE WHEN LEFT(CAST(CODCFOP AS VARCHAR(10)), 1) IN ('1', '2', '3') THEN 'E' ELSE 'S' END, " +
                       " TIPOOPERACAO = CASE WHEN LEFT(CAST(CODCFOP AS VARCHAR(10)), 1) IN ('1', '2', '3') THEN 'C' ELSE 'D' END " +
                       " WHERE ISNULL(TIPOES, '') = '' OR ISNULL(TIPOOPERACAO, '') = '' ";
            }
        }

        // CST de PIS/COFINS: 01 a 49 são saídas (débito), 50 a 66 entradas com crédito, 67 a 99 entradas sem crédito (N).
        public static string DQL_Select_FIS_CST_COFINS_Count_TIPOOPERACAO_isnull_or_empty
        {
            get { return " SELECT COUNT(*) FROM FIS_CST_COFINS WHERE ISNULL(TIPOES, '') = '' OR ISNULL(TIPOOPERACAO, '') = '' "; }
        }

        public static string DQL_Select_FIS_CST_PIS_Count_TIPOOPERACAO_isnull_or_empty
        {
            get { return " SELECT COUNT(*) FROM FIS_CST_PIS WHERE ISNULL(TIPOES, '') = '' OR ISNULL(TIPOOPERACAO, '') = '' "; }
        }

        public static string DML_Update_FIS_CST_COFINS_TIPOES_TIPOOPERACAO
        {
            get { return UpdateCst("FIS_CST_COFINS", "COD_CST_COFINS"); }
        }

        public static string DML_Update_FIS_CST_PIS_TIPOES_TIPOOPERACAO
        {
            get { return UpdateCst("FIS_CST_PIS", "COD_CST_PIS"); }
        }

        private static string UpdateCst(string tabela, string campo)
        {
            return " UPDATE " + tabela + " SET " +
                   " TIPOES = CASE WHEN CAST(" + campo + " AS INTEGER) < 50 THEN 'S' ELSE 'E' END, " +
                   " TIPOOPERACAO = CASE WHEN CAST(" + campo + " AS INTEGER) < 50 THEN 'D' WHEN CAST(" + campo + " AS INTEGER) <= 66 THEN 'C' ELSE 'N' END " +
                   " WHERE ISNULL(TIPOES, '') = '' OR ISNULL(TIPOOPERACAO, '') = '' ";
        }
    }
}
