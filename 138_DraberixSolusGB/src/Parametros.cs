/*
 * Groups the parameter sections of one company in public fields. Each section has one object,
 * except the pdv section, which is a list because its loader returns every row.
 */
using System.Collections.Generic;
using Draberix.Framework.Core;
using Draberix.Framework.Data;

namespace Draberix.Solus.GB
{
    public class Parametros
    {
        public param_compra ParamCompra;
        public param_faturamento ParamFaturamento;
        public param_financeiro ParamFinanceiro;
        public param_geral ParamGeral;
        public param_integrador ParamIntegrador;
        public param_material ParamMaterial;
        public List<param_pdv> ParamPdv;
        public param_srv ParamSrv;
        public param_synoza ParamSynoza;
        public param_prilano ParamPrilano;
        public param_venda ParamVenda;

        /// <summary>
        /// Every field starts as a new empty instance, so reading a section that was never loaded
        /// gives default values, not null. BsParametro.CarregaParametros replaces four of them, and
        /// those may become null when no row is found.
        /// </summary>
        public Parametros()
        {
            ParamCompra = new param_compra();
            ParamFaturamento = new param_faturamento();
            ParamFinanceiro = new param_financeiro();
            ParamGeral = new param_geral();
            ParamIntegrador = new param_integrador();
            ParamMaterial = new param_material();
            ParamPdv = new List<param_pdv>();
            ParamSrv = new param_srv();
            ParamSynoza = new param_synoza();
            ParamPrilano = new param_prilano();
            ParamVenda = new param_venda();
        }
    }
}
