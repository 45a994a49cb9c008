/*
 * Runs SQL queries through Global.dados.db to list comanda codes by status, find the client linked
 * to a comanda, and check a comanda's blocked state or status. Codes are concatenated into the SQL
 * text as quoted strings. Errors in listaComandas and clienteComanda produce empty results.
 * comandaBloqueada and pesquisaStatusComanda let exceptions propagate.
 */
using System;
using System.Data;

using mdDraberix.Checker.Portaria;

namespace dtDraberix.Checker
{
    /// <summary>
    /// The numeric values do not match the STATUS column: ABERTA is 2 but maps to STATUS 1, and
    /// FECHADA is 1 but maps to STATUS 2. Code maps between them by case, never by casting.
    /// </summary>
    public enum enmStatusComanda { ABERTA = 2, FECHADA = 1, COBRANCA = 3, TODAS = -1 };

    public class PESQUISAS
    {
        public PESQUISAS()
        {
        }

        public DataTable listaComandas(enmStatusComanda statusComanda)
        {
            DataTable tab = new DataTable();
            try
            {
                string condBetweenStatus = "";
                // TODAS filters on HABILITADO = 'S' instead of status, so it lists every enabled
                // comanda whatever its state.
                switch (statusComanda)
                {
                    case enmStatusComanda.ABERTA:
                        condBetweenStatus = "STATUS = 1";
                        break;
                    case enmStatusComanda.COBRANCA:
                        condBetweenStatus = "STATUS = 3";
                        break;
                    case enmStatusComanda.FECHADA:
                        condBetweenStatus = "STATUS = 2";
                        break;
                    case enmStatusComanda.TODAS:
                        condBetweenStatus = "HABILITADO = 'S'";
                        break;
                }

                DataSet dset = Global.dados.db.AsDataset(" SELECT CODCOMANDA FROM CMTCOMANDAS  WHERE " + condBetweenStatus);

                // Yields an empty DataTable when the dataset has no table. After an exception, the
                // empty table created at the start is returned.
                tab = dset.Tables.Count > 0 ? dset.Tables[0] : new DataTable();
            }
            catch (Exception)
            {
            }
            return tab;
        }

        /// <summary>
        /// A comanda with no linked client, or a query error, yields an MdCliente built only from
        /// the comanda code.
        /// </summary>
        public MdCliente clienteComanda(int codComanda)
        {
            try
            {
                DataSet dset = Global.dados.db.AsDataset(" SELECT CODCLI, RAZAOSOCIAL FROM CDCLIENTES " +
                                                                                " WHERE CODCOMANDA = '" + codComanda.ToString() + "'");
                if (dset.Tables.Count > 0 && dset.Tables[0].Rows.Count > 0)
                {
                    MdCliente cli = new MdCliente(codComanda);
                    cli.codCliente = Draberix.Class.ConvertValue.ToInt("CODCLI", dset);
                    cli.nomeCliente = Draberix.Class.ConvertValue.ToString("RAZAOSOCIAL", dset);
                    return cli;
                }
                else
                {
                    return new MdCliente(codComanda);
                }
            }
            catch
            {
                return new MdCliente(codComanda);
            }
        }
        /// <summary>
        /// True only when the HABILITADO value read for the comanda in status 1 is "N".
        /// </summary>
        public bool comandaBloqueada(int codComanda)
        {
            string h = Global.dados.db.SQL(" SELECT HABILITADO FROM CMTCOMANDAS " +
                                                                            " WHERE CODCOMANDA = '" + codComanda.ToString() + "'" +
                                                                            " AND STATUS = '1'").ToString();
            return h == "N";
        }
        /// <summary>
        /// Compares the STATUS text with the requested state. ABERTA additionally requires the
        /// comanda not to be blocked, so status "1" with HABILITADO 'N' gives false. TODAS or any
        /// mismatch also gives false.
        /// </summary>
        public bool pesquisaStatusComanda(enmStatusComanda statusComanda, int codComanda)
        {
            bool retorno = false;

            string status = Global.dados.db.SQL(" SELECT STATUS FROM CMTCOMANDAS" +
                                                                            " WHERE CODCOMANDA = '" + codComanda.ToString() + "'").ToString();
            if (statusComanda == enmStatusComanda.COBRANCA && status == "3")
            {
                retorno = true;
            }
            else if (statusComanda == enmStatusComanda.ABERTA && status == "1")
            {
                if (comandaBloqueada(codComanda))
                {
                    retorno = false;
                }
                else
                {
                    retorno = true;
                }
            }
            else if (statusComanda == enmStatusComanda.FECHADA && status == "2")
            {
                retorno = true;
            }
            return retorno;
        }
    }
}
