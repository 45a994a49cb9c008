using System;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Correction letter (CC-e) event.
    /// </summary>
    [Serializable]
    public class EVENTO_CCORRECAO : EVENTO
    {
        public int IDCARTACORRECAO { get; set; }
        public int IDNOTA { get; set; }
        public string CORRECAO { get; set; }
        public string CONDUSO { get; set; }
        public string XML_ENVIO { get; set; }
        public string XML_RESPOSTA { get; set; }

        public void Assign(EVENTO_CCORRECAO tb)
        {
            DHREGEVENTO = tb.DHREGEVENTO;
            NRNOTA = tb.NRNOTA;
            PROTOCOLO = tb.PROTOCOLO;
            SERIE = tb.SERIE;
            ORGAO = tb.ORGAO;
            DHEVENTO = tb.DHEVENTO;
            TPEVENTO = tb.TPEVENTO;
            DESCEVENTO = tb.DESCEVENTO;
            NSEQEVENTO = tb.NSEQEVENTO;
            VEREVENTO = tb.VEREVENTO;
            STATUS = tb.STATUS;
            IDCARTACORRECAO = tb.IDCARTACORRECAO;
            IDNOTA = tb.IDNOTA;
            CORRECAO = tb.CORRECAO;
            CONDUSO = tb.CONDUSO;
            XML_ENVIO = tb.XML_ENVIO;
            XML_RESPOSTA = tb.XML_RESPOSTA;
        }
    }
}
