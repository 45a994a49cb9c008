/*
 * One instance holds a PIS or COFINS block for an item: its CST code, base, percentage rate,
 * value, quantity and per-unit rate, all copied by Assign.
 */
using System;

namespace DRABERIX.NFe2
{
    [Serializable()]
    public class TRIBUTACAO_PIS_COFINS
    {
        public TRIBUTACAO_PIS_COFINS() { }

        public string CST { get; set; }
        public decimal BASE_CALCULO { get; set; }
        public decimal ALIQUOTA_PERCENTUAL { get; set; }
        public decimal VALOR { get; set; }
        public decimal QTDE_VENDIDA { get; set; }
        public decimal ALIQUOTA_VALOR { get; set; }

        public void Assign(TRIBUTACAO_PIS_COFINS tb)
        {
            // A null source is ignored, so the target keeps its previous values.
            if (tb != null)
            {
                this.CST = tb.CST;
                this.BASE_CALCULO = tb.BASE_CALCULO;
                this.ALIQUOTA_PERCENTUAL = tb.ALIQUOTA_PERCENTUAL;
                this.VALOR = tb.VALOR;
                this.QTDE_VENDIDA = tb.QTDE_VENDIDA;
                this.ALIQUOTA_VALOR = tb.ALIQUOTA_VALOR;
            }
        }
    }
}
