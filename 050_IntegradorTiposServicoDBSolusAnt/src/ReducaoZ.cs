/*
 * Extends MapaResumo, the type passed to Serializar.MAP, with a second set of totals in the nested
 * _NFCTotal class.
 */
using ClsSerializar;
using Draberix.Framework.Core;
namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ReducaoZ : MapaResumo
    {
        /// <summary>
        /// Passes an existing MapaResumo on to the base constructor.
        /// </summary>
        public ReducaoZ(MapaResumo mapa) :
            base(mapa)
        {
        }

        public ReducaoZ()
        {
        }

        /// <summary>
        /// Left null by both constructors; RecuperarMapasResumo fills the inherited Total and does
        /// not assign TotalNC.
        /// </summary>
        public _NFCTotal TotalNC;

        public class _NFCTotal
        {
            public decimal Bruto { get; set; }
            public decimal Liquido { get; set; }
            public decimal Desconto { get; set; }
            public decimal Isento { get; set; }
            public decimal Acrescimo { get; set; }
            public decimal Cancelamento { get; set; }
            public decimal DescontoNF { get; set; }
            public decimal AcrescimoNF { get; set; }
            public decimal CancelamentoNF { get; set; }
            public decimal NaoTributado { get; set; }
            public decimal Iss { get; set; }
            public decimal SubsTributaria { get; set; }
        }
    }

}
