/*
 * Reads parameter rows for one company id through the DatabaseConnection given at construction.
 * Each loader builds a select on its table filtered by id_empresa and maps the rows with
 * GetListData. Most loaders return the first row, or null when there are none, but CarregaParamPdv
 * returns the whole list read from imp_param_pdv. Without a connection every loader skips the
 * query. The single-row loaders then return null and CarregaParamPdv an empty list. The class
 * keeps no state beyond the connection, so the loaders may be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using Draberix.Framework.Data;

namespace Draberix.Solus.GB
{
    public class Param_DAO
    {
        /// <summary>
        /// Set once by the constructor and may be null, which every loader checks before querying.
        /// </summary>
        private DatabaseConnection _dbcon = null;

        public Param_DAO(DatabaseConnection dbcon)
        {
            _dbcon = dbcon;
        }

        // param_compra
        public param_compra CarregaParamCompra(int idEmpresa)
        {
            // Starts as an empty list so that FirstOrDefault yields null when there is no
            // connection.
            List<param_compra> l = new List<param_compra>();
            // The id is appended as text, so idEmpresa 7 gives "select * from param_compra where
            // id_empresa = 7".
            if (_dbcon != null)
                l = _dbcon.GetListData<param_compra>("select * from param_compra where id_empresa = " + idEmpresa.ToString());

            // The query has no ORDER BY, so if several rows share the company id, the one kept is
            // whichever GetListData yields first.
            return l.FirstOrDefault();
        }

        // param faturamento
        public param_faturamento CarregaParamFaturamento(int idEmpresa)
        {
            // Same shape as CarregaParamCompra: empty default list, query only with a connection,
            // then first row or null.
            List<param_faturamento> l = new List<param_faturamento>();
            if (_dbcon != null)
                l = _dbcon.GetListData<param_faturamento>("select * from param_faturamento where id_empresa = " + idEmpresa.ToString());

            return l.FirstOrDefault();
        }

        // param_financeiro
        public param_financeiro CarregaParamFinanceiro(int idEmpresa)
        {
            List<param_financeiro> l = new List<param_financeiro>();
            if (_dbcon != null)
                l = _dbcon.GetListData<param_financeiro>("select * from param_financeiro where id_empresa = " + idEmpresa.ToString());

            return l.FirstOrDefault();
        }

        // param_geral
        public param_geral CarregaParamGeral(int idEmpresa)
        {
            List<param_geral> l = new List<param_geral>();
            if (_dbcon != null)
                l = _dbcon.GetListData<param_geral>("select * from param_geral where id_empresa = " + idEmpresa.ToString());

            return l.FirstOrDefault();
        }

        // param_integrador
        public param_integrador CarregaParamIntegrador(int idEmpresa)
        {
            // BsParametro.CarregaParametros calls this, and its result replaces the blank
            // ParamIntegrador, so a missing row leaves that field null.
            List<param_integrador> l = new List<param_integrador>();
            if (_dbcon != null)
                l = _dbcon.GetListData<param_integrador>("select * from param_integrador where id_empresa = " + idEmpresa.ToString());

            return l.FirstOrDefault();
        }

        // param_material
        public param_material CarregaParamMaterial(int idEmpresa)
        {
            List<param_material> l = new List<param_material>();
            if (_dbcon != null)
                l = _dbcon.GetListData<param_material>("select * from param_material where id_empresa = " + idEmpresa.ToString());

            return l.FirstOrDefault();
        }

        // param_pdv
        public List<param_pdv> CarregaParamPdv(int idEmpresa)
        {
            // This reads imp_param_pdv rather than a table named after the class, and returns
            // every matching row instead of the first.
            List<param_pdv> l = new List<param_pdv>();
            if (_dbcon != null)
                l = _dbcon.GetListData<param_pdv>("select * from imp_param_pdv where id_empresa = " + idEmpresa.ToString());

            return l;
        }

        // param_srv
        public param_srv CarregaParamSRV(int idEmpresa)
        {
            // Also called by BsParametro.CarregaParametros, and a missing row leaves
            // Parametros.ParamSrv null.
            List<param_srv> l = new List<param_srv>();
            if (_dbcon != null)
                l = _dbcon.GetListData<param_srv>("select * from param_srv where id_empresa = " + idEmpresa.ToString());

            return l.FirstOrDefault();
        }

        // param_synoza
        public param_synoza CarregaParamSYNOZA(int idEmpresa)
        {
            // Its result goes to Parametros.ParamSynoza in BsParametro.CarregaParametros, null
            // when no row matches.
            List<param_synoza> l = new List<param_synoza>();
            if (_dbcon != null)
                l = _dbcon.GetListData<param_synoza>("select * from param_synoza where id_empresa = " + idEmpresa.ToString());

            return l.FirstOrDefault();
        }

        // param_prilano
        public param_prilano CarregaParamPRILANO(int idEmpresa)
        {
            List<param_prilano> l = new List<param_prilano>();
            if (_dbcon != null)
                l = _dbcon.GetListData<param_prilano>("select * from param_prilano where id_empresa = " + idEmpresa.ToString());

            return l.FirstOrDefault();
        }

        // param_venda
        public param_venda CarregaParamVenda(int idEmpresa)
        {
            List<param_venda> l = new List<param_venda>();
            if (_dbcon != null)
                l = _dbcon.GetListData<param_venda>("select * from param_venda where id_empresa = " + idEmpresa.ToString());

            return l.FirstOrDefault();
        }
    }
}
