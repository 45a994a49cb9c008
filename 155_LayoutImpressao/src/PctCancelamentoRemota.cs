/*
 * Adds PortaImpressao and Interpretador string fields to PctCancelamento, marked serializable.
 */
using System;

namespace LayoutImpressao
{
    [Serializable]
    public class PctCancelamentoRemota : Draberix.Srv.Imp.PctCancelamento
    {
        public string PortaImpressao;
        public string Interpretador;
    }
}
