/*
 * Plain record for a CODCFOP row with DESCRICAO and OBS; the constructor starts both strings empty
 * rather than null, and Assign copies all three fields from another instance, which must be
 * non-null.
 */
namespace DRABERIX.NFe31
{
    public class CDCFOP
 	{
        public CDCFOP()
		{
            DESCRICAO = "";
            OBS = "";
        }
		public int    CODCFOP {get; set; }
		public string DESCRICAO {get; set; }
		public string OBS {get; set; }

        #region Assign
        public void Assign(CDCFOP tb)               
        {                                                               
            CODCFOP					 = tb.CODCFOP;
			DESCRICAO				 = tb.DESCRICAO;
			OBS						 = tb.OBS;
        }
        #endregion
    }
}
