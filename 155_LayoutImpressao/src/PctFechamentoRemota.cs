/*
 * Adds PortaImpressao and Interpretador string fields to PctFechamento, marked serializable.
 */
using System;

namespace LayoutImpressao
{
    [Serializable]
    public class PctFechamentoRemota : Draberix.Srv.Imp.PctFechamento
    {       
        public string PortaImpressao;
        public string Interpretador;
    }
}
