/*
 * Data access for comandas in CMTCOMANDAS and their sale items in CMTCOMANDAVDA. As an mdlCrud
 * subclass, its Open and Save work on the in-memory mdCOMANDAS held in Tab. The other methods each
 * send one SQL batch through the shared Global.dados.db: listing items, blocking or unblocking,
 * opening, changing status, moving items and copying entry times between comandas. Save updates by
 * the CODCOMANDA already in Tab, so Tab must be filled, for example by Open, before an update.
 */
using System;
using System.Data;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;
using mdDraberix.Checker.Portaria;
using Draberix.Log_Events;

namespace dtDraberix.Checker
{
    public class dtCOMANDAS : mdlCrud
    {
        private mdCOMANDAS _Tab;
        public mdCOMANDAS Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }

        public dtCOMANDAS()
        {
            // Tab starts as an empty model, so Open and Save never work on null.
            _Tab = new mdCOMANDAS();
        }

        /// <summary>
        /// Returns only items with STATUS 1, joined to CDPRODUTOS by barcode to add the product
        /// description. An error gives a new empty DataSet.
        /// </summary>
        public DataSet listaItensComanda(int codComanda)
        {
            DataSet ds = new DataSet();
            try
            {
                ds = Global.dados.db.AsDataset(" SELECT p.descricao, c.*  FROM CMTCOMANDAVDA c inner join cdprodutos p on p.codbarra = c.codbarra  WHERE c.CODCOMANDA = '" + codComanda.ToString() + "' AND c.STATUS = '1'");

                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    return ds;
            }
            catch (Exception)
            {
                return new DataSet();
            }

            return ds;
        }

        public bool bloquearComanda(int codComanda, bool bloquear)
        {
            // Passing true stores HABILITADO 'N' and passing false stores 'S'; comandaBloqueada
            // reads this same flag back.
            string habilitado = (bloquear == true) ? "N" : "S";
            return Global.dados.db.ToModify( " UPDATE CMTCOMANDAS SET HABILITADO = '" + habilitado + "' WHERE CODCOMANDA = '" + codComanda.ToString() + "'");
        }

        // transfere os itens para comanda de origem aos itens de comanda destino 
        public bool transferirItens(int codCmdOrigem, int codCmdDestino)
        {
            // Only items with STATUS 3 or 1 move; items in any other status stay on the origin
            // comanda.
            return Global.dados.db.ToModify(" UPDATE CMTCOMANDAVDA SET CODCOMANDA = '" + ConvertValue.ToString(codCmdDestino) + "' WHERE CODCOMANDA = '" + codCmdOrigem.ToString() + "' AND (STATUS = '3' OR STATUS = '1')");
        }

        public bool comandaBloqueada(int codComanda)
        {
            // Returns true only when HABILITADO is exactly N.
            return Global.dados.db.SQL(" SELECT HABILITADO FROM CMTCOMANDAS "
                                                         + " WHERE CODCOMANDA = '" + codComanda.ToString() + "'").ToString() == "N";
        }

        public bool abrirComanda(int codComanda)
        {
            // Setting STATUS 1 also sets HABILITADO back to S, which undoes bloquearComanda.
            return Global.dados.db.ToModify( " UPDATE CMTCOMANDAS SET STATUS = '1' , HABILITADO = 'S'  WHERE CODCOMANDA = '" + codComanda.ToString() + "'");
        }
        public bool existeComanda(int codComanda)
        {
            try
            {
                var sql = Global.dados.db.SQL(" SELECT COUNT(CODCOMANDA) " +
                                            " FROM CMTCOMANDAS " +
                                            " WHERE CODCOMANDA = '" + codComanda.ToString() + "'");

                // A count above zero means the code exists. Any exception, such as a failed query,
                // is reported as not existing.
                return (sql.ToInt() > 0) ? true : false;
            }
            catch
            {
                return false;
            }
        }

        public override bool Save(enmCrud tp)
        {
            try
            {
                Global.dados.sqa.Clear();
                Global.dados.sqa.Table = "CMTCOMANDAS";
                // Only VLRCONSUMACAO is written; no other column of Tab is saved here, and a
                // generated CODCOMANDA is not copied back to Tab.
                Global.dados.sqa.AddField("VLRCONSUMACAO", _Tab.VLRCONSUMACAO);

                if (tp == enmCrud.Insert)
                    return Global.dados.sqa.Insert("CODCOMANDA");
                else
                    return Global.dados.sqa.Update(" where CODCOMANDA = " + _Tab.CODCOMANDA.ToString());
            }
            catch (Exception  e)
            {
                // A new LogEvents replaces Global.le before logging, so this path does not depend
                // on Global.le having been set earlier.
                Global.le = new LogEvents();
                Global.le.Save("Ocorreu uma falha ao tentar gravar na tabela de comandas!\nSrc:" + e.Source, e);
                return false;
            }
        }

        /// <summary>
        /// When no row matches, Tab keeps its previous values, and the method gives no sign of
        /// whether a row was found.
        /// </summary>
        public override void Open(int ID)
        {
            DataSet ds = Global.dados.db.AsDataset(" Select * from CMTCOMANDAS where CODCOMANDA = " + ID.ToString());
            if (ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                    _Tab.CODCOMANDA = ConvertValue.ToInt("CODCOMANDA", ds);
                    _Tab.HABILITADO = ConvertValue.ToString("HABILITADO", ds);
                    _Tab.STATUS = ConvertValue.ToInt("STATUS", ds);
                    _Tab.VLRDESCONTO = ConvertValue.ToDecimal("VLRDESCONTO", ds);
                    _Tab.PERCDESCONTO = ConvertValue.ToDecimal("PERCDESCONTO", ds);
                    _Tab.VLRLIMITE = ConvertValue.ToDecimal("VLRLIMITE", ds);
                    _Tab.VLRCONSUMACAO = ConvertValue.ToDecimal("VLRCONSUMACAO", ds);
            }
        }

        /// <summary>
        /// Returns every comanda ordered by code, or a new empty DataSet when there are none.
        /// </summary>
        public DataSet listarComandas()
        {
            DataSet ds = Global.dados.db.AsDataset("Select * from CMTCOMANDAS ORDER BY CODCOMANDA");
            if (ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                return ds;
            else
                return new DataSet();
        }

        public bool setarStatusComanda(int codComanda, int status)
        {
            bool rset = Global.dados.db.ToModify( " UPDATE CMTCOMANDAS SET STATUS = '" + ConvertValue.ToString(status) + "' WHERE CODCOMANDA = '" + codComanda.ToString() + "'");

            return rset;
        }

        public bool atualizarHorarioEntrada(int codComandaOrigem, int codComandaDestino)
        {
            // Both statements go in one batch so the T-SQL variable declared in the first is
            // visible in the second. The destination gets the origin's DHENTRADA_PORTARIA and its
            // DHSAIDA_PORTARIA is cleared; for example, origin 5 and destination 9 copy comanda
            // 5's entry time onto comanda 9.
            bool sql = Global.dados.db.ToModify(
              string.Format(
                 " Declare @DhEntradaOrigem Datetime = (SELECT DHENTRADA_PORTARIA FROM CMTCOMANDAS WHERE CODCOMANDA = {0})", codComandaOrigem) +
              string.Format(" UPDATE CMTCOMANDAS SET DHENTRADA_PORTARIA = @DhEntradaOrigem, DHSAIDA_PORTARIA = NULL WHERE CODCOMANDA = {0}", codComandaDestino)
              );

            return sql;
        }
    }
}
