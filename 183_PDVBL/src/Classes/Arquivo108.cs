/*
 * Serializable operator-action file record; its constructor gives AcoesOperador an empty
 * ArqPdvAcoesOperador, so it starts non-null.
 */
using System;

namespace PDV.BL.Classes
{
    /// <summary>
    /// An operator action file.
    /// </summary>
    [Serializable]
    public class Arquivo108 : ArquivoPdv
    {
        public ArqPdvAcoesOperador AcoesOperador { get; set; }

        public Arquivo108()
        {
            AcoesOperador = new ArqPdvAcoesOperador();
        }
    }
}
