/*
 * Loads the remote printers linked to one product and print origin. The instance keeps the
 * DatabaseConnection it was built with. RetImpressoras joins cad_produto_impressao to
 * cad_dual_remota, leaves out printers whose INATIVO is not 0, and turns each result row into an
 * MdImpRemota.
 */
using System;
using System.Collections.Generic;

using System.Data;

using Draberix.Framework.Data;

namespace Draberix.Solus.GB
{
    public class BsImpRemota
    {
        /// <summary>
        /// Supplied by the caller and only read here; this class never opens or closes it.
        /// </summary>
        private DatabaseConnection db;

        public BsImpRemota(DatabaseConnection aDatabase)
        {
            this.db = aDatabase;
        }

        /// <summary>
        /// Always returns a list, never null: empty when no table or no row comes back, and if an
        /// exception is thrown inside the try it returns the printers already added before it.
        /// </summary>
        public List<MdImpRemota> RetImpressoras(int codProd, int idOrigem)
        {
            List<MdImpRemota> lista = new List<MdImpRemota>();

            try
            {
                string sql = " SELECT PO.id_produto, PO.id_origem_impressao, PO.id_dual_remota, I.descricao, I.porta, I.permite_emissao_lista, I.it_dual " +
                             " FROM cad_produto_impressao PO " +
                             " INNER JOIN cad_dual_remota I " +
                             " ON (PO.id_dual_remota = I.id_dual_remota) " +
                             " WHERE " +
                             " I.INATIVO = 0 AND " +
                             " PO.id_produto = " + codProd.ToString() + " AND " +
                             " id_origem_impressao = " + idOrigem.ToString();

                DataSet ds = db.GetDataSet(sql);

                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Rows are copied in the order the query returns them; the SQL has no
                        // ORDER BY, so that order is left to the database.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            MdImpRemota objRemota = new MdImpRemota();
                            
                            objRemota.CodImpRemota = ds.GetRowCell<int>(i, "id_dual_remota");
                            objRemota.Descricao = ds.GetRowCell<string>(i, "descricao");
                            objRemota.Interpretador = ds.GetRowCell<string>(i, "it_dual");
                            objRemota.PermFechar = ds.GetRowCell<bool>(i, "permite_emissao_lista");
                            objRemota.Porta = ds.GetRowCell<string>(i, "porta");

                            lista.Add(objRemota);
                        }
                    }
                }

                return lista;
            }
            catch
            {
                
            }

            return lista;
        }
    }
}
