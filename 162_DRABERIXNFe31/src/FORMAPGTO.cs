/*
 * Record of one payment entry, linked to its note by IDNOTA, with amount, card data and
 * authorisation number; the constructor sets nothing, so strings start null. Assign copies all
 * seven fields from another instance.
 */
namespace DRABERIX.NFe31
{
    public class FORMAPGTO
 	{
        public FORMAPGTO() { }
		public int      IDNOTA { get; set; }
		public int      IDFORMAPGTO {get; set; }
		public string   CODFORMAPGTO {get; set; }
		public decimal  VLRFORMAPGTO {get; set; }
		public string   CNPJCREDENCIADORA {get; set; }
		public string   CODBANDEIRA {get; set; }
		public string   NUMEROAUTORIZACAO {get; set; }

        #region Assign
        public void Assign(FORMAPGTO tb)               
        {                                                               
            IDNOTA					 = tb.IDNOTA;
			IDFORMAPGTO				 = tb.IDFORMAPGTO;
			CODFORMAPGTO			 = tb.CODFORMAPGTO;
			VLRFORMAPGTO			 = tb.VLRFORMAPGTO;
			CNPJCREDENCIADORA		 = tb.CNPJCREDENCIADORA;
			CODBANDEIRA				 = tb.CODBANDEIRA;
			NUMEROAUTORIZACAO		 = tb.NUMEROAUTORIZACAO;
        }
        #endregion
    }
}
