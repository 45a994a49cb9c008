/*
 * Turns a field, an operator rule and one or two criteria into a SQL SELECT string for the search
 * screens. montaSqlPesquisa handles casing, the order column, the inactive-row filter and the
 * choice between a table query and a configured base query. defineCriterio produces the comparison
 * text. Two static switches shared by every caller change the output: one for including inactive
 * rows and one for case sensitivity.
 */
using System;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Forms
{
    public static class SearchBaseCadastro
    {
        /// <summary>
        /// These are static, so a change affects every later search in the process. By default
        /// inactive rows are shown and criteria are uppercased.
        /// </summary>
        private static bool mostraInativo = true;
        private static bool diferenciaMaiuscMinusc = false;

        public static bool MostraInativo
        {
            get { return mostraInativo; }
            set { mostraInativo = value; }
        }


        public static bool DiferenciaMaiuscMinusc
        {
            get { return diferenciaMaiuscMinusc; }
            set { diferenciaMaiuscMinusc = value; }
        }

        /// <summary>
        /// This overload and the next pass an empty sqlObjConfig, so they always take the table
        /// branch with ORDER BY on the filter column.
        /// </summary>
        public static string montaSqlPesquisa(string campo, string filtro, string nomeTabela, Draberix.Forms.enmRegraPesquisa regra, string criterio1)
        {
            return montaSqlPesquisa(campo, filtro, nomeTabela, regra, criterio1, "", "", "");
        }

        public static string montaSqlPesquisa(string campo, string filtro, string tabela, enmRegraPesquisa regra, string criterio1, string criterio2)
        {
            return montaSqlPesquisa(campo, filtro, tabela, regra, criterio1, criterio2, "", "");
        }

        public static string montaSqlPesquisa(string campo, string filtro, string tabela, enmRegraPesquisa regra, string criterio1, string criterio2, string orderBy, string sqlObjConfig)
        {
            // Any exception, such as a null campo or filtro reaching ToUpper, makes the method
            // return an empty string.
            try
            {
                string sql = "";

                campo = campo.ToUpper();
                filtro = filtro.ToUpper();
                tabela = tabela.ToUpper();

                // Criteria are uppercased only when case is not distinguished; field and table
                // names are always uppercased.
                if (!DiferenciaMaiuscMinusc)
                {
                    criterio1 = criterio1.ToUpper();
                    criterio2 = criterio2.ToUpper();
                }

                if (orderBy == "")
                { orderBy = filtro; }

                // "%" means "list everything": no criterion is applied, only the optional inactive
                // filter. Because this filter opens its own WHERE, sqlObjConfig must not already
                // contain one.
                if (criterio1 == "%")
                {
                    string somenteAtivos = MostraInativo ? "" : " WHERE INATIVO = 'N' ";

                    if (sqlObjConfig != null && sqlObjConfig != "")
                    {
                        return sqlObjConfig + somenteAtivos + " ORDER BY " + orderBy;
                    }
                    else
                    {
                        return "SELECT * FROM " + tabela + somenteAtivos + " ORDER BY " + orderBy;
                    }
                }

                // Here the criterion already opened the WHERE clause, so the inactive filter is
                // joined with AND.
                string incluirInativo = MostraInativo ? "" : " AND INATIVO = 'N' ";

                // The appended text opens a WHERE clause, so sqlObjConfig is expected to stop
                // before any WHERE or ORDER BY.
                if (sqlObjConfig != "")
                {
                    sql = sqlObjConfig +
                          " WHERE " + filtro + " " + defineCriterio(regra, criterio1, criterio2) + incluirInativo +
                          " ORDER BY " + orderBy;
                }
                else
                {
                    // Example: campo "nome", filtro "nome", tabela "cliente", CONTEM, criterio1
                    // "ana", MostraInativo false gives " SELECT NOME FROM CLIENTE WHERE NOME  LIKE
                    // '%ANA%' AND INATIVO = 'N'  ORDER BY NOME".
                    sql = " SELECT " + campo +
                          " FROM " + tabela +
                          " WHERE " + filtro + " " + defineCriterio(regra, criterio1, criterio2) + incluirInativo +
                          " ORDER BY " + orderBy;
                }

                return sql;

            }
            catch
            { return ""; }

        }

        private static string escapaLiteral(string valor)
        {
            // Doubling single quotes keeps a criterion inside its SQL literal. A null stays null,
            // and concatenating null in C# adds nothing, which yields ''.
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// The result starts with an operator and is meant to follow a column name;
        /// montaSqlPesquisa inserts the space between them.
        /// </summary>
        public static string defineCriterio(enmRegraPesquisa regra, string criterio1, string criterio2)
        {
            criterio1 = escapaLiteral(criterio1);
            criterio2 = escapaLiteral(criterio2);

            try
            {
                switch (regra)
                {
                    case Draberix.Forms.enmRegraPesquisa.IGUAL: return " = '" + criterio1 + "'";
                    case Draberix.Forms.enmRegraPesquisa.DIFERENTE: return " <> '" + criterio1 + "'";
                    // Only ENTRE uses criterio2. For example, "A" and "M" give " BETWEEN 'A' AND
                    // 'M'".
                    case Draberix.Forms.enmRegraPesquisa.ENTRE: return " BETWEEN '" + criterio1 + "' AND '" + criterio2 + "'";
                    case Draberix.Forms.enmRegraPesquisa.MAIOR_QUE: return " > '" + criterio1 + "'";
                    case Draberix.Forms.enmRegraPesquisa.MENOR_QUE: return " < '" + criterio1 + "'";
                    case Draberix.Forms.enmRegraPesquisa.MAIOR_IGUAL_QUE: return " >= '" + criterio1 + "'";
                    case Draberix.Forms.enmRegraPesquisa.MENOR_IGUAL_QUE: return " <= '" + criterio1 + "'";
                    // The null tests ignore both criteria.
                    case Draberix.Forms.enmRegraPesquisa.IS_NULL: return " IS NULL ";
                    case Draberix.Forms.enmRegraPesquisa.IS_NOT_NULL: return " IS NOT NULL ";
                    case Draberix.Forms.enmRegraPesquisa.CONTEM: return " LIKE '%" + criterio1 + "%'";
                    // For example, INCIA_COM with "D'AV" gives " LIKE 'D''AV%'". Any % or _ in the
                    // criterion still acts as a LIKE wildcard.
                    case Draberix.Forms.enmRegraPesquisa.INCIA_COM: return " LIKE '" + criterio1 + "%'";
                    case Draberix.Forms.enmRegraPesquisa.TERMINA_COM: return " LIKE '%" + criterio1 + "'";
                    case Draberix.Forms.enmRegraPesquisa.NAO_CONTEM: return " NOT LIKE '%" + criterio1 + "%'";
                    case Draberix.Forms.enmRegraPesquisa.NAO_INCIA_COM: return " NOT LIKE '" + criterio1 + "%'";
                    case Draberix.Forms.enmRegraPesquisa.NAO_TERMINA_COM: return " NOT LIKE '%" + criterio1 + "'";
                    // An unlisted rule falls back to equality with criterio1.
                    default: return " = '" + criterio1 + "'";
                }
            }
            catch { return " = '" + criterio1 + "'"; }
        }
    }
}
