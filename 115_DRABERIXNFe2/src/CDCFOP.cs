/*
 * Holds one CFOP row with its code, description and notes. The constructor starts both strings
 * empty, and Assign copies every field from another instance.
 */
namespace DRABERIX.NFe2
{
    public class CDCFOP
    {
        public CDCFOP()
        {
            DESCRICAO = "";
            OBS = "";
        }

        public int CODCFOP { get; set; }
        public string DESCRICAO { get; set; }
        public string OBS { get; set; }

        public void Assign(CDCFOP tb)
        {
            CODCFOP = tb.CODCFOP;
            DESCRICAO = tb.DESCRICAO;
            OBS = tb.OBS;
        }
    }
}
