/*
 * Holds in memory the totals of one note as read from or written to the TOTAL table: the integer
 * IDNOTA plus decimal bases, amounts and a percentage. Every property starts at zero, and Assign
 * copies each of them from another instance.
 */
namespace DRABERIX.NFe2
{
    public class TOTAL
    {
       
        /// <summary>
        /// Decimal and int properties already default to zero, so these assignments only make the
        /// starting state explicit. A new instance saved unchanged writes zero for every column it
        /// sends.
        /// </summary>
        public TOTAL()
        {
			this.IDNOTA = 0;
this.BASEICMS = 0;
this.BASEST = 0;
this.BASEIPI = 0;
this.BASEISS = 0;
this.VLRICMS = 0;
this.VLRST = 0;
this.VLRIPI = 0;
this.VLRIPIDEVOL = 0;
this.VLRISS = 0;
this.VLRDESCONTO = 0;
this.VLRACRESCIMO = 0;
this.VLRTOTAL = 0;
this.VLRFRETE = 0;
this.VLRSEGURO = 0;
this.VLRSERVICO = 0;
this.VLRPRODUTOSERVICO = 0;
this.VLROUTRASDESP = 0;
this.VLRII = 0;
this.VLRPIS = 0;
this.VLRCOFINS = 0;
this.VLRTOTIMPOSTO = 0;
this.PERCIBPT = 0;
this.VLRICMSDESON = 0;
  this.VICMSUFREMET = 0;
this.VICMSUFDEST = 0;
this.VFCPUFDEST = 0;
this.VFCP = 0;
this.VFCPST = 0;
this.VFCPSTRET = 0;
        }


		/// <summary>
		/// Key of the row in TOTAL, used both to select it in Open and to pick it in an update.
		/// </summary>
		public int IDNOTA { get; set; }

		public decimal BASEICMS { get; set; }

		public decimal BASEST { get; set; }

		public decimal BASEIPI { get; set; }

		public decimal BASEISS { get; set; }

		public decimal VLRICMS { get; set; }

		public decimal VLRST { get; set; }

		public decimal VLRIPI { get; set; }

		public decimal VLRIPIDEVOL { get; set; }

		public decimal VLRISS { get; set; }

		public decimal VLRDESCONTO { get; set; }

		public decimal VLRACRESCIMO { get; set; }

		public decimal VLRTOTAL { get; set; }

		public decimal VLRFRETE { get; set; }

		public decimal VLRSEGURO { get; set; }

		public decimal VLRSERVICO { get; set; }

		public decimal VLRPRODUTOSERVICO { get; set; }

		public decimal VLROUTRASDESP { get; set; }

		public decimal VLRII { get; set; }

		public decimal VLRPIS { get; set; }

		public decimal VLRCOFINS { get; set; }

		public decimal VLRTOTIMPOSTO { get; set; }

		public decimal PERCIBPT { get; set; }

		public decimal VLRICMSDESON { get; set; }

		public decimal VICMSUFREMET { get; set; }

		public decimal VICMSUFDEST { get; set; }

		public decimal VFCPUFDEST { get; set; }

		public decimal VFCP { get; set; }

		public decimal VFCPST { get; set; }

		public decimal VFCPSTRET { get; set; }

        /// <summary>
        /// All properties are value types, so after the copy this instance and tb can be changed
        /// independently. IDNOTA is copied too, so saving the copy targets the same note.
        /// </summary>
        public void Assign(TOTAL tb)
        {
			IDNOTA = tb.IDNOTA;
BASEICMS = tb.BASEICMS;
BASEST = tb.BASEST;
BASEIPI = tb.BASEIPI;
BASEISS = tb.BASEISS;
VLRICMS = tb.VLRICMS;
VLRST = tb.VLRST;
VLRIPI = tb.VLRIPI;
VLRIPIDEVOL = tb.VLRIPIDEVOL;
VLRISS = tb.VLRISS;
VLRDESCONTO = tb.VLRDESCONTO;
VLRACRESCIMO = tb.VLRACRESCIMO;
VLRTOTAL = tb.VLRTOTAL;
VLRFRETE = tb.VLRFRETE;
VLRSEGURO = tb.VLRSEGURO;
VLRSERVICO = tb.VLRSERVICO;
VLRPRODUTOSERVICO = tb.VLRPRODUTOSERVICO;
VLROUTRASDESP = tb.VLROUTRASDESP;
VLRII = tb.VLRII;
VLRPIS = tb.VLRPIS;
VLRCOFINS = tb.VLRCOFINS;
VLRTOTIMPOSTO = tb.VLRTOTIMPOSTO;
PERCIBPT = tb.PERCIBPT;
VLRICMSDESON = tb.VLRICMSDESON;
VICMSUFREMET = tb.VICMSUFREMET;
VICMSUFDEST = tb.VICMSUFDEST;
VFCPUFDEST = tb.VFCPUFDEST;
VFCP = tb.VFCP;
VFCPST = tb.VFCPST;
VFCPSTRET = tb.VFCPSTRET;
        }
    }
}
