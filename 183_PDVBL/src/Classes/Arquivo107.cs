using System;

namespace PDV.BL.Classes
{
    /// <summary>
    /// A cancellation file: the cancelled receipt with its justification.
    /// </summary>
    [Serializable]
    public class Arquivo107 : ArquivoPdv
    {
        public ArqPdvCanc Cancelamento { get; set; }

        public Arquivo107()
        {
            Cancelamento = new ArqPdvCanc();
        }
    }
}
