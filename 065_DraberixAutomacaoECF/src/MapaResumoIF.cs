/*
 * Bundles one movement day's summary: the date, CodPdv and four nested objects. The constructor
 * creates these, so Ecf, Contadores and both totalizer sets start non-null.
 */
using System;

namespace Draberix.Automacao.ECF
{
    [Serializable()]
    public class MapaResumoIF
    {
        public MapaResumoIF()
        {
            Ecf = new InformacaoIF();
            Contadores = new ContadoresIF();
            TotalizadoresFiscais = new TotalizadoresFiscaisIF();
            TotalizadoresNaoFiscais = new TotalizadoresNaoFiscaisIF();
        }

        public DateTime DataMovimentoDiaFiscal { get; set; }

        public int CodPdv { get; set; }

        public InformacaoIF Ecf { get; set; }

        public ContadoresIF Contadores { get; set; }

        public TotalizadoresFiscaisIF TotalizadoresFiscais { get; set; }

        public TotalizadoresNaoFiscaisIF TotalizadoresNaoFiscais { get; set; }
    }
}
