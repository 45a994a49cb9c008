/*
 * Holds the data for one cancellation record built by _Serializar.CNC, plus an enum that numbers
 * those same nine fields 0 to 8.
 */
using System;

namespace ClsSerializar
{
    [Serializable()]
    public class clsCnc
    {
        public Int32 Coo = 0;
        public Int32 PDV = 0;
        public Int32 Tipo = 0;
        /// <summary>
        /// DtMovto and DataHoraCanc default to the moment the object is created; _Serializar.CNC
        /// overwrites both.
        /// </summary>
        public DateTime DtMovto = DateTime.Now;
        public int codOper = 0;
        /// <summary>
        /// nomeOper defaults to null, unlike the other strings here, which start empty.
        /// </summary>
        public string nomeOper = null;
        public string ChaveAcessoCanc = "";
        public string AssinaturaQrCodeCanc = "";
        public DateTime DataHoraCanc = DateTime.Now;
    }

    public enum enmCANCELAMENTO
    {
        COO=0,                                  
	    DTMOVTO=1,                              
	    PDV=2,                                  
	    TIPO_VENDA=3,                           
	    CODOPER=4,                              
	    NOMEOPER=5,
        CHAVEACESSOCANC=6,
        ASSQRCODECANC=7,
        DATAHORACANC=8
    }
}
