/*
 * Holds four decimal amounts for an item's import taxation and copies them from another instance
 * in Assign. The class is marked serializable.
 */
using System;

namespace DRABERIX.NFe2
{
    [Serializable]
    public class TRIBUTACAO_IMPORTACAO
    {
        public TRIBUTACAO_IMPORTACAO() { }

        public decimal VLRBASECALCULO { get; set; }
        public decimal VLRDESPADUANEIRAS { get; set; }
        public decimal VLRIMPOSTOIMPORTACAO { get; set; }
        public decimal VLRIMPOPFINANCEIRAS { get; set; }

        public void Assign(TRIBUTACAO_IMPORTACAO tb)
        {
            // A null source is ignored, and the current amounts are left as they were instead of
            // being zeroed.
            if (tb != null)
            {
                this.VLRBASECALCULO = tb.VLRBASECALCULO;
                this.VLRDESPADUANEIRAS = tb.VLRDESPADUANEIRAS;
                this.VLRIMPOSTOIMPORTACAO = tb.VLRIMPOSTOIMPORTACAO;
                this.VLRIMPOPFINANCEIRAS = tb.VLRIMPOPFINANCEIRAS;
            }
        }

    }
}
