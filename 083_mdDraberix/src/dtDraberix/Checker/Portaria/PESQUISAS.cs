/*
 * Read-only lookups for the gate screen: tab lists, the client linked to a tab, block and status
 * checks, and client photo paths. Every method queries through Global.dados.db, so
 * Global.ConectarBanco must have run first. Four methods swallow exceptions and return an empty
 * table, an empty string or a bare client object. comandaBloqueada, GetComanda and
 * pesquisaStatusComanda do not catch.
 */
using System;
using mdDraberix.Checker.Portaria;
using System.Data;
using Draberix.Class;

namespace dtDraberix.Checker.Portaria
{
    public class PESQUISAS
    {
        public PESQUISAS()
        { 
        } 

        #region Métodos Públicos
        public DataTable listaComandas(enmStatusComanda statusComanda)
        {

            DataTable dtLocal = new DataTable();

            try
            {
                string opcao = "";
                // Each member maps to a STATUS code: ABERTA 1, FECHADA 2 and COBRANCA 3. TODAS
                // filters on HABILITADO = 'S' instead, and CANCELADA matches no case, which leaves
                // the condition empty.
                switch (statusComanda)
                {
                    case enmStatusComanda.ABERTA:
                        opcao = "STATUS = 1";
                        break;
                    case enmStatusComanda.COBRANCA:
                        opcao = "STATUS = 3";
                        break;
                    case enmStatusComanda.FECHADA:
                        opcao = "STATUS = 2";
                        break;
                    case enmStatusComanda.TODAS:
                        opcao = "HABILITADO = 'S'";
                        break;
                }

                string strSQL = " SELECT CODCOMANDA FROM CMTCOMANDAS  WHERE " + opcao;

                DataSet dsLocal = Global.dados.db.AsDataset(strSQL);

                dtLocal = dsLocal.Tables.Count > 0 ? dsLocal.Tables[0] : new DataTable();
            }
            catch (Exception exc) { }

            // On any exception, the empty table created at the start is returned.
            return dtLocal;
        }
        public MdCliente clienteComanda(int codComanda)
        {
            try
            {
                DataSet dsLocal = Global.dados.db.AsDataset(" SELECT CODCLI, RAZAOSOCIAL FROM CDCLIENTES  WHERE CODCOMANDA = '" + codComanda.ToString() + "'");
                // If no row matches, or on any exception, the result is a MdCliente built from
                // codComanda alone, so callers never get null.
                if (dsLocal.Tables.Count > 0 && dsLocal.Tables[0].Rows.Count > 0)
                {
                    MdCliente cli = new MdCliente(codComanda);
                    cli.codCliente = ConvertValue.ToInt("CODCLI", dsLocal);
                    cli.nomeCliente = ConvertValue.ToString("RAZAOSOCIAL", dsLocal);
                    return cli;
                }
                else return new MdCliente(codComanda);
            }
            catch { return new MdCliente(codComanda); }
        }
        public bool comandaBloqueada(int codComanda)
        {
            // Only tabs with STATUS 1 are checked, and the result is true only when HABILITADO
            // reads exactly N.
            string RESULT = Global.dados.db.SQL(" SELECT HABILITADO FROM CMTCOMANDAS  WHERE CODCOMANDA = '" + codComanda.ToString() + "' AND STATUS = '1'").ToString();
            return (RESULT == "N");
        }
        public DataSet GetComanda(int codComanda)
        {
            return Global.dados.db.AsDataset(" SELECT CODCOMANDA, HABILITADO FROM CMTCOMANDAS  WHERE CODCOMANDA = '" + codComanda.ToString() + "'");           
        }
        public bool pesquisaStatusComanda(enmStatusComanda statusComanda, int codComanda)
        {
            bool result = false;
            string statusatual = Global.dados.db.SQL(" SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = '" + codComanda.ToString() + "'").ToString();
            
            // Compares the stored STATUS text with the code for the requested member: COBRANCA 3,
            // ABERTA 1, FECHADA 2, CANCELADA 0. ABERTA also requires the tab not to be blocked,
            // which costs a second query; for example, STATUS 1 with HABILITADO N gives false.
            // TODAS never matches.
            if (statusComanda == enmStatusComanda.COBRANCA && statusatual == "3")
            {
                result = true;
            }
            else if (statusComanda == enmStatusComanda.ABERTA && statusatual == "1")
            {
                if (comandaBloqueada(codComanda)) // Valida se a conta foi bloqueada
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            else if (statusComanda == enmStatusComanda.FECHADA && statusatual == "2")
            {
                result = true;
            }
            else if (statusComanda == enmStatusComanda.CANCELADA && statusatual == "0")
            {
                result = true;
            }
            
            return result;
        }
        public string PathDirCliente()
        {
            try
            {
                string path = Global.dados.db.SQL("SELECT PATH_IMG_CLIENTES FROM PARAM_GERAL").ToString();
                // Adds a trailing backslash when it is missing. Any failure, whether from the
                // query or from the last-character check, returns an empty string.
                if (path[path.Length - 1] != '\\')
                {
                    path += @"\";
                }
                return path;
            }
            catch
            {
                return "";
            }
        }
        public string PathImgCliente(int codCli, string pathDirCliente)
        {
            try
            {
                if (pathDirCliente[pathDirCliente.Length - 1] != '\\')
                {
                    pathDirCliente += @"\";
                }
                // For directory fotos and codCli 15, the result is fotos\CODCLI(15).jpg; a missing
                // separator is added first.
                pathDirCliente += "CODCLI(" + codCli.ToString() + ").jpg";
                return pathDirCliente;
            }
            catch
            {
                return "";
            }
        }
        #endregion
    }

}
