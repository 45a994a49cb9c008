/*
 * Reads and writes client records in CDCLIENTES through the connection and SqlAssistant shared in
 * Global.dados. salvarCliente copies the fields of the attached mdCDCLIENTES model into the
 * assistant, then inserts or updates; on insert it writes the generated code back to the model.
 * pesquisaCliente builds a SELECT whose WHERE clause joins with AND a LIKE test for each filled-in
 * search field. The assistant is shared state, so each save clears it first, and calls that use it
 * must not overlap. The lookups return empty results rather than null when nothing matches.
 */
using System;
using System.Data;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;
using mdDraberix.Checker.Portaria;

namespace dtDraberix.Checker
{
    public  class dtCLIENTES
    {
        /// <summary>
        /// This is the model that gets saved; salvarCliente writes nothing and returns false while
        /// it is null.
        /// </summary>
        private mdCDCLIENTES _objMdCdClientes;

        public dtCLIENTES()
        {
        }

        public dtCLIENTES(mdCDCLIENTES oObjMdCdClientes)
        {
            _objMdCdClientes = oObjMdCdClientes;
        }

        public mdCDCLIENTES ObjMdCdClientes
        {
            get { return _objMdCdClientes; }
            set { _objMdCdClientes = value; }
        }

        /// <summary>
        /// Query errors are swallowed and the empty DataSet created here is returned, so callers
        /// should check Tables.Count before reading.
        /// </summary>
        public DataSet openCliente(int codCli)
        {
            DataSet ds = new DataSet();
            try
            {
                string sql = " SELECT * FROM CDCLIENTES WHERE CODCLI = '" + codCli.ToString() + "'";
                ds = Global.dados.db.AsDataset(sql);
            }
            catch (Exception)
            {
            }

            return ds;
        }

        /// <summary>
        /// Returns the assistant's Insert or Update result. A null model, any other enmCrud value,
        /// or an exception gives false.
        /// </summary>
        public bool salvarCliente(enmCrud tipoCrud)
        {
            try
            {
                if (_objMdCdClientes != null)
                {
                    Global.dados.sqa.Clear();
                    Global.dados.sqa.Table = "CDCLIENTES";
                    // TIPOCLI is written as 1 whatever the model holds.
                    Global.dados.sqa.AddField("TIPOCLI", 1);
                    Global.dados.sqa.AddField("TIPOJURFIS", _objMdCdClientes.TIPOJURFIS);
                    Global.dados.sqa.AddField("RAZAOSOCIAL", _objMdCdClientes.RAZAOSOCIAL);
                    Global.dados.sqa.AddField("CPF", _objMdCdClientes.CPF);
                    Global.dados.sqa.AddField("RG", _objMdCdClientes.RG);
                    Global.dados.sqa.AddField("DOCESTRANGEIRO", _objMdCdClientes.DOCESTRANGEIRO);
                    Global.dados.sqa.AddField("EMAIL", _objMdCdClientes.EMAIL);
                    Global.dados.sqa.AddField("FONE", _objMdCdClientes.FONE);
                    Global.dados.sqa.AddField("CELULAR", _objMdCdClientes.CELULAR);
                    Global.dados.sqa.AddField("OBS", _objMdCdClientes.OBS);
                    Global.dados.sqa.AddField("DTNASC", enmTypeDateField.Date, _objMdCdClientes.DTNASC);
                    Global.dados.sqa.AddField("BLOQCLI", _objMdCdClientes.BLOQCLI);
                    Global.dados.sqa.AddField("MOTBLOQCLI", _objMdCdClientes.MOTBLOQCLI);
                    Global.dados.sqa.AddField("INATIVO", _objMdCdClientes.INATIVO);
					
                    // A single server timestamp feeds DTALTER, HRALTER and, on insert, DTCADAST,
                    // so the date and time come from the same instant on the database server.
                    DateTime dtTime =  Global.dados.db.DateTimeServer();
                    Global.dados.sqa.AddField( "DTALTER"  , enmTypeDateField.Date , dtTime);
                    Global.dados.sqa.AddField( "HRALTER"  ,enmTypeDateField.Time , dtTime);
                    // A comanda code of 0 is stored as NULL, meaning no comanda is linked. For
                    // example, 0 writes NULL and 12 writes 12.
                    if (_objMdCdClientes.CODCOMANDA!=0)
                        Global.dados.sqa.AddField("CODCOMANDA", _objMdCdClientes.CODCOMANDA);
                    else
                        Global.dados.sqa.AddField("CODCOMANDA", null);
                    Global.dados.sqa.AddField("SEXO", _objMdCdClientes.SEXO);
                    if (tipoCrud == enmCrud.Insert)
                    {
                        // DTCADAST is set only on insert, so an update leaves the stored
                        // registration date out of the statement.
                        Global.dados.sqa.AddField("DTCADAST", enmTypeDateField.Date, dtTime);
                        int codGeradoInsert;
                        // Insert reports the value generated for CODCLI. Storing it back in the
                        // model lets a later Update on the same object target the new row.
                        bool resultado = Global.dados.sqa.Insert(out codGeradoInsert, "CODCLI");
                        _objMdCdClientes.CODCLI = codGeradoInsert;

                        return resultado;
                    }
                    else if (tipoCrud == enmCrud.Update)
                        return Global.dados.sqa.Update(" WHERE CODCLI = '" + ObjMdCdClientes.CODCLI.ToString() + "'");
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Unlike openCliente, this method does not catch query errors.
        /// </summary>
        public DataSet pesquisaCliente(mdStructs.filtrosCliente osFiltros)
        {
            string sql = montaSql(osFiltros);
            DataSet ds = Global.dados.db.AsDataset(sql);

            return ds;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; for example,
        /// D'Avila becomes D''Avila. Null is returned unchanged.
        /// </summary>
        string escapaAspas(string valor)
        {
            return (valor == null) ? valor : valor.Replace("'", "''");
        }

        string montaSql( mdStructs.filtrosCliente osFiltros)
        {
            string sql = " SELECT * FROM CDCLIENTES ";

            // A CPF holding only the mask separators counts as empty. If every field is empty, no
            // WHERE clause is added and all clients are returned.
            Boolean primeiro = (osFiltros.txtCelularCliente  != ""    ||
                                osFiltros.txtNomeCliente != ""        ||
                                (osFiltros.txtCPFCliente != "" && osFiltros.txtCPFCliente != "   .   .   -") ||
                                osFiltros.txtFoneCliente  != ""       ||
                                osFiltros.txtRgCliente != ""          ||
                                osFiltros.txtDocEstrangCliente != "");
            if (primeiro)
            {
                sql += " WHERE ";

                // primeiroCampo stays false until the first condition is written, after which each
                // further condition is prefixed with AND. For example, name Ana and RG 12 give
                // WHERE RAZAOSOCIAL LIKE '%Ana%' AND RG LIKE '%12%'.
                Boolean primeiroCampo = false;
                if (osFiltros.txtCelularCliente != "")
                {
                    if (primeiroCampo)
                        sql += " AND ";
                    sql += " CELULAR LIKE '%" + escapaAspas(osFiltros.txtCelularCliente) + "%'";
                    primeiroCampo = true;
                }
                if (osFiltros.txtNomeCliente != "")
                {
                    if (primeiroCampo)
                        sql += " AND ";
                    sql += " RAZAOSOCIAL LIKE '%" + escapaAspas(osFiltros.txtNomeCliente) + "%'";
                    primeiroCampo = true;
                }
                if (osFiltros.txtFoneCliente != "")
                {
                    if (primeiroCampo)
                        sql += " AND ";
                    sql += " FONE  LIKE '%" + escapaAspas(osFiltros.txtFoneCliente) + "%'";
                    primeiroCampo = true;
                }
                if (osFiltros.txtCPFCliente != "" && osFiltros.txtCPFCliente != "   .   .   -")
                {
                    if (primeiroCampo)
                        sql += " AND ";
                    sql += " CPF  LIKE '%" + escapaAspas(osFiltros.txtCPFCliente) + "%'";
                    primeiroCampo = true;
                }
                if (osFiltros.txtRgCliente != "")
                {
                    if (primeiroCampo)
                        sql += " AND ";
                     sql += " RG LIKE '%" + escapaAspas(osFiltros.txtRgCliente) + "%'";
                    primeiroCampo = true;
                }
                if (osFiltros.txtDocEstrangCliente != "")
                {
                    if (primeiroCampo)
                        sql += " AND ";
                    sql += " DOCESTRANGEIRO  LIKE '%" + escapaAspas(osFiltros.txtDocEstrangCliente) + "%'";
                    primeiroCampo = true;
                }
            }

            return sql;
        }

        /// <summary>
        /// Returns the first table sorted by name. When the query yields no table or no rows, it
        /// returns a new empty DataTable, so callers can bind the result without a null check.
        /// </summary>
        public DataTable nomeClientes()
        {
            DataSet ds = Global.dados.db.AsDataset("SELECT RAZAOSOCIAL FROM CDCLIENTES ORDER BY RAZAOSOCIAL ASC" );

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0];
            else
                return new DataTable();
        }

        /// <summary>
        /// Sets CODCOMANDA to NULL on every client linked to the given comanda, which can be
        /// several rows, and returns the ToModify result.
        /// </summary>
        public bool desvincularComanda(int codComanda)
        {
            bool sql = Global.dados.db.ToModify(" UPDATE CDCLIENTES SET CODCOMANDA = NULL WHERE CODCOMANDA = '" + codComanda.ToString() + "'");

            return sql;
        }

    }
}
