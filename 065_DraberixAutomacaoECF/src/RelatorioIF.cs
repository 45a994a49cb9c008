/*
 * Pairs a Nome string with an int CER; neither is set by default.
 */
using System;

namespace Draberix.Automacao.ECF
{
    [Serializable()]
    public class RelatorioIF
    {
        public string Nome { get; set; }
        public int CER { get; set; }




    }
}
