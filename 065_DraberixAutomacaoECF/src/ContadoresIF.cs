/*
 * Groups eighteen int counters, which start at zero, with two object-valued entries, CRG and CON.
 * The class is serializable and is embedded in MapaResumoIF as Contadores.
 */
using System;

namespace Draberix.Automacao.ECF
{
    [Serializable()]
    public class ContadoresIF
    {
        // Construtor
        public ContadoresIF()
        {
            // CRG and CON are the only object-valued counters, so they are created here and are
            // not null on a new instance.
            CRG = new RelatoriosIF();
            CON = new TotalizadoresNaoFiscaisIF();
        }


        public int  CRO { get; set; }

        public int  CRZ { get; set; }

        public int  CRZ_Restante { get; set; }

        public int  CVC { get; set; }

        public int  GNF { get; set; }

        public int  GRG { get; set; }

        public int  NFC { get; set; }

        public int  CFC { get; set; }

        public int  COOi { get; set; }

        public int  COO { get; set; }

        public int  CNC { get; set; }

        public int  CCF { get; set; }

        public int  CFD { get; set; }

        public int  CBP { get; set; }

        public int  CMV { get; set; }

        public int  CBC { get; set; }

        public int  NCN { get; set; }

        public int  CDC { get; set; }

        public RelatoriosIF CRG { get; set; }

        public TotalizadoresNaoFiscaisIF CON { get; set; }


    }
}
