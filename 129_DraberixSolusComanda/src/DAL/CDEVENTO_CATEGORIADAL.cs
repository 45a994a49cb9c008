/*
 * Reads CDEVENTO_CATEGORIA link rows, which pair an IDEVENTO with an IDCATEGORIA and hold
 * VLRCONSUMACAO, VLRCOUVERT, VLRLIMITE and timestamps. Each row is joined to CDEVENTO and
 * CDCATEGORIA to add each side's description and INATIVO flag. Every method sends the same
 * select-and-join text and differs only in its WHERE clause: none, by event, by category, by the
 * link id, or by event plus category. The list methods sort by event description, then category
 * description. The single-row methods return the first row or null.
 */
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.Comanda.DAL
{
    internal class CDEVENTO_CATEGORIADAL
    {
        private DBSOLUSContext _DBSOLUS;

        public CDEVENTO_CATEGORIADAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        /// <summary>
        /// Traz tudo de EVENTO_CATEGORIA e as informações no foreignkey
        /// </summary>
        /// <returns></returns>
        public List<CDEVENTO_CATEGORIA> RetrieveAll()
        {
            // Both joins are INNER, so a link whose IDEVENTO or IDCATEGORIA has no row in CDEVENTO
            // or CDCATEGORIA is left out. Inactive events and categories are not filtered; they
            // are reported through INATIVO_EVENTO and INATIVO_CATEGORIA. The DESCRICAO and INATIVO
            // columns of the two tables are aliased so the two pairs do not collide in the result.
            string sql = " select " +
                "EC.IDEVENTO_CATEGORIA, " +
                "EC.IDEVENTO, " +
                "E.DESCRICAO" +
                    " AS 'DESCRICAO_EVENTO', " +
                "E.INATIVO" +
                    " AS 'INATIVO_EVENTO', " +
                " EC.IDCATEGORIA, " +
                "C.DESCRICAO" +
                    " AS 'DESCRICAO_CATEGORIA', " +
                "C.INATIVO" +
                    " AS 'INATIVO_CATEGORIA', " +
                " EC.VLRCONSUMACAO, " +
                "EC.VLRCOUVERT, " +
                "EC.VLRLIMITE, " +
                " EC.DHCADASTRO, " +
                "EC.DHALTERACAO " +
                " from " +
                "CDEVENTO_CATEGORIA EC" +
                " INNER JOIN " +
                "CDEVENTO E" + " ON " +
                "EC.IDEVENTO" + " = " +
                "E.IDEVENTO" + " " +
                "INNER JOIN " +
                "CDCATEGORIA C" + " ON " +
                "EC.IDCATEGORIA" + " = " +
                "C.IDCATEGORIA" + " " +
                " order by " +
                "E.DESCRICAO" + ", " +
                "C.DESCRICAO";

            // The query runs once and all rows are loaded into a list. With no links, the list is
            // empty.
            return _DBSOLUS.CreateQueryableObject<CDEVENTO_CATEGORIA>(sql).ToList();
        }

        /// <summary>
        /// Traz tudo de EVENTO_CATEGORIA e as informações no foreignkey com base no IDEVENTO
        /// </summary>
        /// <param name="idEvento"></param>
        /// <returns></returns>
        public List<CDEVENTO_CATEGORIA> RetrieveByIdEvento(int idEvento)
        {
            // Same text as RetrieveAll plus a WHERE on EC.IDEVENTO. The id is written into the SQL
            // with ToString, so 12 yields "where EC.IDEVENTO = 12". Because every row shares one
            // event, the ordering in effect sorts by category description.
            string sql = " select " +
                "EC.IDEVENTO_CATEGORIA, " +
                "EC.IDEVENTO, " +
                "E.DESCRICAO" +
                    " AS 'DESCRICAO_EVENTO', " +
                "E.INATIVO" +
                    " AS 'INATIVO_EVENTO', " +
                " EC.IDCATEGORIA, " +
                "C.DESCRICAO" +
                    " AS 'DESCRICAO_CATEGORIA', " +
                "C.INATIVO" +
                    " AS 'INATIVO_CATEGORIA', " +
                " EC.VLRCONSUMACAO, " +
                "EC.VLRCOUVERT, " +
                "EC.VLRLIMITE, " +
                " EC.DHCADASTRO, " +
                "EC.DHALTERACAO " +
                " from " +
                "CDEVENTO_CATEGORIA EC" +
                " INNER JOIN " +
                "CDEVENTO E" + " ON " +
                "EC.IDEVENTO" + " = " +
                "E.IDEVENTO" + " " +
                "INNER JOIN " +
                "CDCATEGORIA C" + " ON " +
                "EC.IDCATEGORIA" + " = " +
                "C.IDCATEGORIA" + " " +
                " where " +
                "EC.IDEVENTO" + " = " +
                idEvento.ToString() +
                " order by " +
                "E.DESCRICAO" + ", " +
                "C.DESCRICAO ";

            // Returns an empty list when the event has no links, or when its event row is missing
            // under the inner join.
            return _DBSOLUS.CreateQueryableObject<CDEVENTO_CATEGORIA>(sql).ToList();
        }

        /// <summary>
        /// Traz tudo de EVENTO_CATEGORIA e as informações no foreignkey com base no IDCATEGORIA
        /// </summary>
        /// <param name="idCategoria"></param>
        /// <returns></returns>
        public List<CDEVENTO_CATEGORIA> RetrieveByIdCategoria(int idCategoria)
        {
            // Filters on EC.IDCATEGORIA instead. Every row shares one category here, so the event
            // description decides the order.
            string sql = " select " +
                "EC.IDEVENTO_CATEGORIA, " +
                "EC.IDEVENTO, " +
                "E.DESCRICAO" +
                    " AS 'DESCRICAO_EVENTO', " +
                "E.INATIVO" +
                    " AS 'INATIVO_EVENTO', " +
                " EC.IDCATEGORIA, " +
                "C.DESCRICAO" +
                    " AS 'DESCRICAO_CATEGORIA', " +
                "C.INATIVO" +
                    " AS 'INATIVO_CATEGORIA', " +
                " EC.VLRCONSUMACAO, " +
                "EC.VLRCOUVERT, " +
                "EC.VLRLIMITE, " +
                " EC.DHCADASTRO, " +
                "EC.DHALTERACAO " +
                " from " +
                "CDEVENTO_CATEGORIA EC" +
                " INNER JOIN " +
                "CDEVENTO E" + " ON " +
                "EC.IDEVENTO" + " = " +
                "E.IDEVENTO" + " " +
                "INNER JOIN " +
                "CDCATEGORIA C" + " ON " +
                "EC.IDCATEGORIA" + " = " +
                "C.IDCATEGORIA" + " " +
                " where " +
                "EC.IDCATEGORIA" + " = " +
                idCategoria.ToString() +
                " order by " +
                "E.DESCRICAO" + ", " +
                "C.DESCRICAO";

            // An unknown category id gives an empty list, not null.
            return _DBSOLUS.CreateQueryableObject<CDEVENTO_CATEGORIA>(sql).ToList();
        }

        /// <summary>
        /// Traz o registro de EVENTO_CATEGORIA de acordo com o IDEVENTO_CATEGORIA
        /// </summary>
        /// <param name="idEvento_Categoria">idEvento_Categoria</param>
        /// <returns>EVENTO_CATEGORIA</returns>
        public CDEVENTO_CATEGORIA RetrieveOne(int idEvento_Categoria)
        {
            // Filters on the link key EC.IDEVENTO_CATEGORIA and adds no ORDER BY. If several rows
            // matched, the database decides which one comes first.
            string sql = " select " +
                "EC.IDEVENTO_CATEGORIA, " +
                "EC.IDEVENTO, " +
                "E.DESCRICAO" +
                    " AS 'DESCRICAO_EVENTO', " +
                "E.INATIVO" +
                    " AS 'INATIVO_EVENTO', " +
                " EC.IDCATEGORIA, " +
                "C.DESCRICAO" +
                    " AS 'DESCRICAO_CATEGORIA', " +
                "C.INATIVO" +
                    " AS 'INATIVO_CATEGORIA', " +
                " EC.VLRCONSUMACAO, " +
                "EC.VLRCOUVERT, " +
                "EC.VLRLIMITE, " +
                " EC.DHCADASTRO, " +
                "EC.DHALTERACAO " +
                " from " +
                "CDEVENTO_CATEGORIA EC" +
                " INNER JOIN " +
                "CDEVENTO E" + " ON " +
                "EC.IDEVENTO" + " = " +
                "E.IDEVENTO" + " " +
                "INNER JOIN " +
                "CDCATEGORIA C" + " ON " +
                "EC.IDCATEGORIA" + " = " +
                "C.IDCATEGORIA" + " " +
                " where " +
                "EC.IDEVENTO_CATEGORIA" + " = " +
                idEvento_Categoria.ToString();

            // Every matching row is loaded before FirstOrDefault picks one. An unknown id, or a
            // link whose event or category row is missing under the inner joins, gives null.
            return _DBSOLUS.CreateQueryableObject<CDEVENTO_CATEGORIA>(sql).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Traz o registro de EVENTO_CATEGORIA de acordo com o IDEVENTO e o IDCATEGORIA
        /// </summary>
        /// <param name="idEvento">idEvento</param>
        /// <param name="IdCategoria">IdCategoria</param>
        /// <returns>EVENTO_CATEGORIA</returns>
        public CDEVENTO_CATEGORIA RetrieveOne(int idEvento, int IdCategoria)
        {
            // Matches on both columns, so event 3 and category 5 give "where EC.IDEVENTO = 3 AND
            // EC.IDCATEGORIA = 5". With no ORDER BY, several links for the same pair would come
            // back in database order.
            string sql = " select " +
                "EC.IDEVENTO_CATEGORIA, " +
                "EC.IDEVENTO, " +
                "E.DESCRICAO" +
                    " AS 'DESCRICAO_EVENTO', " +
                "E.INATIVO" +
                    " AS 'INATIVO_EVENTO', " +
                " EC.IDCATEGORIA, " +
                "C.DESCRICAO" +
                    " AS 'DESCRICAO_CATEGORIA', " +
                "C.INATIVO" +
                    " AS 'INATIVO_CATEGORIA', " +
                " EC.VLRCONSUMACAO, " +
                "EC.VLRCOUVERT, " +
                "EC.VLRLIMITE, " +
                " EC.DHCADASTRO, " +
                "EC.DHALTERACAO " +
                " from " +
                "CDEVENTO_CATEGORIA EC" +
                " INNER JOIN " +
                "CDEVENTO E" + " ON " +
                "EC.IDEVENTO" + " = " +
                "E.IDEVENTO" + " " +
                "INNER JOIN " +
                "CDCATEGORIA C" + " ON " +
                "EC.IDCATEGORIA" + " = " +
                "C.IDCATEGORIA" + " " +
                " where " +
                "EC.IDEVENTO" + " = " +
                idEvento.ToString() + " AND " +
                "EC.IDCATEGORIA" + " = " +
                IdCategoria.ToString();

            // Returns the first matching link, or null when the event has no link to that
            // category.
            return _DBSOLUS.CreateQueryableObject<CDEVENTO_CATEGORIA>(sql).ToList().FirstOrDefault();
        }
    }
}
