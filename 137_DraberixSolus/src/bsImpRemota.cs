/*
 * Looks up the remote printers assigned to a product and reads the general remote-printing mode
 * setting. It runs SQL through the injected DatabaseConnection and maps result rows into
 * mdImpRemota objects. The product-only overload reads from CDPRODUTOS. The origin overload reads
 * from CDPRODUTOORIGEM, first trying a point-of-sale match on a comanda number range and otherwise
 * matching the origin directly. Each public method catches every exception and returns an empty
 * list or NENHUMA, so callers cannot tell a failed query from missing configuration.
 */
using Draberix.Database;
using Draberix.Solus.Param;
using System;
using System.Collections.Generic;
using System.Data;
using Draberix.Class;

namespace Draberix.Solus
{
    public class bsImpRemota
    {
        /// <summary>
        /// Connection used for every query; it is supplied by the caller and is never opened or
        /// disposed here.
        /// </summary>
        private DatabaseConnection db;

        public bsImpRemota(DatabaseConnection aDatabase)
        {
            this.db = aDatabase;
        }

        /// <summary>
        /// Returns at most one printer for the product, and only one whose printer row is active
        /// (INATIVO = 'N'); even if several rows come back, only one item is built.
        /// </summary>
        public List<mdImpRemota> getImpRemota(int codProd)
        {
            try
            {
                List<mdImpRemota> impRemota = new List<mdImpRemota>();

                String strImp = " SELECT P.CODPROD, P.CODIMP_REMOTA, I.DESCRICAO, I.PORTA, I.PERM_FECHAR, I.INTERPRETADOR "
                              + " FROM CDPRODUTOS P"
                              + " INNER JOIN CDIMP_REMOTA I ON (P.CODIMP_REMOTA = I.CODIMP_REMOTA)"
                              + " WHERE I.INATIVO = 'N' AND P.CODPROD = ";

                strImp += codProd.ToString();

                DataSet dsImp = db.AsDataset(strImp);
                // A result with no tables or no rows leaves the list empty instead of failing.
                if (dsImp.Tables.Count > 0)
                {
                    if (dsImp.Tables[0].Rows.Count > 0)
                    {
                        mdImpRemota item = new mdImpRemota();

                        int codImpRemota = ConvertValue.ToInt("CODIMP_REMOTA", dsImp);
                        String descricao = ConvertValue.ToString("DESCRICAO", dsImp);
                        String porta = ConvertValue.ToString("PORTA", dsImp);
                        string permFechar = ConvertValue.ToString("PERM_FECHAR", dsImp);
                        string interpretador = ConvertValue.ToString("INTERPRETADOR", dsImp);


                        item.CodImpRemota = codImpRemota;
                        item.Descricao = descricao;
                        item.Interpretador = interpretador;
                        item.Perm_Fechar = permFechar;
                        item.Porta = porta;

                        impRemota.Add(item);
                    }
                }

                return impRemota;
            }
            catch
            {
                return new List<mdImpRemota>();
            }
        }

        /// <summary>
        /// Because comanda defaults to 0, callers that omit it skip the range lookup entirely.
        /// </summary>
        public List<mdImpRemota> getImpRemota(int codProd, int idOrigem, int comanda = 0)
        {
            try
            {
                List<mdImpRemota> impRemota = new List<mdImpRemota>();
                DataSet dsImp = null;
                string strImp = "";

                // The range query is tried only for a positive comanda. It picks active RANGE
                // point-of-sale entries whose inclusive range contains the comanda, so comanda 150
                // matches a range of 100 to 200 but not one of 151 to 300.
                if (comanda > 0)
                {
                    strImp  = "	SELECT PO.CODPROD, PO.IDCDORIGEM, PO.CODIMP_REMOTA, I.DESCRICAO, I.PORTA, I.PERM_FECHAR, I.INTERPRETADOR " +
                                "	FROM CDPRODUTOORIGEM PO" +
                                "	    INNER JOIN CDIMP_REMOTA I ON PO.CODIMP_REMOTA = I.CODIMP_REMOTA" +
                                "	    INNER JOIN PARAM_PONTOVENDA pp ON pp.IDCDORIGEM = po.IDCDORIGEM" +
                             string.Format("	WHERE I.INATIVO = 'N' AND pp.INATIVO = 'N' and PONTOVENDA = 'RANGE' ") +
                             string.Format("	AND PO.CODPROD = '{0}'", codProd) +
                             string.Format("	and pp.RANGE_INICIAL <= '{0}' and pp.RANGE_FINAL >= '{1}'", comanda, comanda);

                    dsImp = db.AsDataset(strImp);
                }

                // Falls back to the direct origin query in three cases: no range query ran (dsImp
                // is still null), it returned no tables, or its first table had no rows. The
                // short-circuit keeps Tables[0] from being read in the first two cases.
                if (!(dsImp != null && comanda != 0 && dsImp.Tables.Count > 0) || dsImp.Tables[0].Rows.Count == 0)
                {
                    strImp = " SELECT PO.CODPROD, PO.IDCDORIGEM, PO.CODIMP_REMOTA, I.DESCRICAO, I.PORTA, I.PERM_FECHAR, I.INTERPRETADOR "
                              + " FROM CDPRODUTOORIGEM PO"
                              + " INNER JOIN CDIMP_REMOTA I ON (PO.CODIMP_REMOTA = I.CODIMP_REMOTA)"
                              + " WHERE I.INATIVO = 'N' AND PO.CODPROD = "
                              + codProd.ToString() + " AND IDCDORIGEM = " + idOrigem.ToString();

                    // This result replaces the range result, so the direct origin match is used
                    // only when the range lookup found nothing.
                    dsImp = db.AsDataset(strImp);
                }

                if (dsImp.Tables.Count > 0)
                {
                    if (dsImp.Tables[0].Rows.Count > 0)
                    {
                        // Unlike the product-only overload, every returned row becomes an item, so
                        // one product and origin can map to several printers.
                        for (int i = 0; i < dsImp.Tables[0].Rows.Count; i++)
                        {
                            mdImpRemota item = new mdImpRemota();

                            int codImpRemota = ConvertValue.ToInt("CODIMP_REMOTA", i, dsImp);
                            String descricao = ConvertValue.ToString("DESCRICAO", i, dsImp);
                            String porta = ConvertValue.ToString("PORTA", i, dsImp);
                            string permFechar = ConvertValue.ToString("PERM_FECHAR", i, dsImp);
                            string interpretador = ConvertValue.ToString("INTERPRETADOR", i, dsImp);


                            item.CodImpRemota = codImpRemota;
                            item.Descricao = descricao;
                            item.Interpretador = interpretador;
                            item.Perm_Fechar = permFechar;
                            item.Porta = porta;
                            impRemota.Add(item);
                        }
                    }
                }

                return impRemota;
            }
            catch
            {
                return new List<mdImpRemota>();
            }
        }

        public enmTipoImpRemota getParamTipoImpRemota()
        {
            try
            {
                string strSql = " SELECT TIPO_IMP_REMOTA "
                              + " FROM PARAM_GERAL";

                // The query's result is turned into text and mapped to the mode enum by
                // ParamGeral.
                string vlParam = db.SQL(strSql).ToString();

                return ParamGeral.getTipoImpRemota(vlParam);
            }
            catch
            {
                // Any failure falls back to NENHUMA as the default mode.
                return enmTipoImpRemota.NENHUMA;
            }
        }
    }

    /// <summary>
    /// Serializable data holder whose fields start as 0 and empty strings, so an item that is only
    /// partly filled has no null text fields.
    /// </summary>
    [Serializable]
    public class mdImpRemota
    {
        public int CodImpRemota = 0;
        public string Descricao = "";
        public string Porta = "";
        public string Perm_Fechar = "";
        public string Interpretador = "";
    }
}
