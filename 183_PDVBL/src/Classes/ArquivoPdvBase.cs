using System;

namespace PDV.BL.Classes
{
    /// <summary>
    /// Base of the movement files (Arquivo100–108): the key or file name the record was stored under.
    /// </summary>
    [Serializable]
    public class ArquivoPdv
    {
        public string nomeArquivo { get; set; }
    }
}
