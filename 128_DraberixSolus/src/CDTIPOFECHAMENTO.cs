/*
 * Holds one CDTIPOFECHAMENTO row in memory; the constructor starts DESCRICAO as an empty string,
 * and Assign copies the id, description and inactive flag but not the DTALTER/HRALTER stamps.
 */
using System;

namespace Draberix.Solus
{
    public class CDTIPOFECHAMENTO
    {
        public CDTIPOFECHAMENTO()
        {
            DESCRICAO = "";
        }
        
        public int IDTIPOFECHAMENTO { get; set; }
        public string DESCRICAO { get; set; }
        public bool INATIVO { get; set; }
        public DateTime DTALTER { get; set; }
        public DateTime HRALTER { get; set; }

        public void Assign(CDTIPOFECHAMENTO tb)
        {
            IDTIPOFECHAMENTO = tb.IDTIPOFECHAMENTO;
            DESCRICAO = tb.DESCRICAO;
            INATIVO = tb.INATIVO;
        }
    }
}
