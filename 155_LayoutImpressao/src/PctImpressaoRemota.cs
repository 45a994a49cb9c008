/*
 * Adds PortaImpressao and Interpretador string fields to PctImpressao, marked serializable.
 */
using System;

namespace LayoutImpressao
{
    [Serializable]
    public class PctImpressaoRemota : Draberix.Srv.Imp.PctImpressao
    {       
        public string PortaImpressao;
        public string Interpretador;        
    }
}
