/*
 * Holds one TIPO_TRANSACAO row in memory, with CODTPTRANSACAO starting at 0 and DESCRICAO starting
 * empty, and Assign copies both values from another instance.
 */
namespace DRABERIX.NFe2
{
    public class TIPO_TRANSACAO
    {
		private int _CODTPTRANSACAO = 0;
        private string _DESCRICAO = "";
        
        public TIPO_TRANSACAO()
        {
			CODTPTRANSACAO = 0;
DESCRICAO = "";
	
        }

		public int CODTPTRANSACAO
        {
            set { _CODTPTRANSACAO = value; }
            get { return _CODTPTRANSACAO; }
        }
        public string DESCRICAO
        {
            set { _DESCRICAO = value; }
            get { return _DESCRICAO; }
        }
        /// <summary>
        /// Both members are copied by value or as immutable strings, so the two instances stay
        /// independent afterwards.
        /// </summary>
        public void Assign(TIPO_TRANSACAO tb)
        {
			this.CODTPTRANSACAO = tb.CODTPTRANSACAO;
			this.DESCRICAO = tb.DESCRICAO;
        }
    }
}
