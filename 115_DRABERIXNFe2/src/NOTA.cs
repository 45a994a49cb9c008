/*
 * Carries one invoice header as plain serializable data whose only behaviour is Assign. Assign
 * overwrites this instance field by field from another one. Afterwards the two instances are
 * independent except for the REBOQUES object, which both then reference.
 */
using System;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Invoice header, one row per invoice keyed by IDNOTA (the shape the wsNFe contract carries).
    /// </summary>
    [Serializable]
    public class NOTA
    {
        public int IDNOTA { get; set; }
        public int NRNOTA { get; set; }
        public int NRSERIE { get; set; }
        /// <summary>
        /// DateTime members are not nullable. One that was never set holds DateTime.MinValue, and
        /// Assign copies that like any other value.
        /// </summary>
        public System.DateTime DTEMISSAO { get; set; }
        public System.DateTime DTMOVTO { get; set; }
        public System.DateTime HRMOVTO { get; set; }
        public string TIPOES { get; set; }
        public string FINALIDADE { get; set; }
        public string OBS { get; set; }
        public int CODSTATUSNFE { get; set; }
        public string RECIBO { get; set; }
        public string NRPROTOCOL { get; set; }
        public string CHAVEACESSO { get; set; }
        public string MODELO { get; set; }
        public string NATUREZA { get; set; }
        public string TIPOEMISSAO { get; set; }
        public int INDICEPAGAMENTO { get; set; }
        public string TIPONOTA { get; set; }
        public string AMBIENTE { get; set; }
        public string INFOADIC { get; set; }
        public string INFOADICFISCO { get; set; }
        /// <summary>
        /// This is the only member of a mutable reference type. Assign hands over the reference
        /// rather than a copy, so changes made through one NOTA show in the other.
        /// </summary>
        public bsREBOQUES REBOQUES { get; set; }
        public string CONTRATO { get; set; }
        public string PEDIDO { get; set; }
        public string EMPENHO { get; set; }
        public int INDPRES { get; set; }
        public int INDINTERMED { get; set; }
        public string CNPJINTERMED { get; set; }
        public string IDENTIFICADORINTERMED { get; set; }
        public int INDFINAL { get; set; }
        public int IDDEST { get; set; }
        public string UFSAIDAEXPORTACAO { get; set; }
        public string LOCALEXPORTACAO { get; set; }
        public string LOCALDESPACHO { get; set; }
        public System.DateTime DATAHORACONTINGENCIA { get; set; }
        public string JUSTIFICATIVACONTINGENCIA { get; set; }

        /// <summary>
        /// Copies all members from tb in declaration order, and a null tb throws on the first read.
        /// Strings are immutable, so sharing them between two instances links nothing.
        /// </summary>
        public void Assign(NOTA tb)
        {
            IDNOTA = tb.IDNOTA;
            NRNOTA = tb.NRNOTA;
            NRSERIE = tb.NRSERIE;
            DTEMISSAO = tb.DTEMISSAO;
            DTMOVTO = tb.DTMOVTO;
            HRMOVTO = tb.HRMOVTO;
            TIPOES = tb.TIPOES;
            FINALIDADE = tb.FINALIDADE;
            OBS = tb.OBS;
            CODSTATUSNFE = tb.CODSTATUSNFE;
            RECIBO = tb.RECIBO;
            NRPROTOCOL = tb.NRPROTOCOL;
            CHAVEACESSO = tb.CHAVEACESSO;
            MODELO = tb.MODELO;
            NATUREZA = tb.NATUREZA;
            TIPOEMISSAO = tb.TIPOEMISSAO;
            INDICEPAGAMENTO = tb.INDICEPAGAMENTO;
            TIPONOTA = tb.TIPONOTA;
            AMBIENTE = tb.AMBIENTE;
            INFOADIC = tb.INFOADIC;
            INFOADICFISCO = tb.INFOADICFISCO;
            // A null REBOQUES in tb does not clear this one. If a.REBOQUES is x and b.REBOQUES is
            // null, a.Assign(b) leaves x in place, while every other member is overwritten even
            // with null or zero.
            if (tb.REBOQUES != null) REBOQUES = tb.REBOQUES;
            CONTRATO = tb.CONTRATO;
            PEDIDO = tb.PEDIDO;
            EMPENHO = tb.EMPENHO;
            INDPRES = tb.INDPRES;
            INDINTERMED = tb.INDINTERMED;
            CNPJINTERMED = tb.CNPJINTERMED;
            IDENTIFICADORINTERMED = tb.IDENTIFICADORINTERMED;
            INDFINAL = tb.INDFINAL;
            IDDEST = tb.IDDEST;
            UFSAIDAEXPORTACAO = tb.UFSAIDAEXPORTACAO;
            LOCALEXPORTACAO = tb.LOCALEXPORTACAO;
            LOCALDESPACHO = tb.LOCALDESPACHO;
            DATAHORACONTINGENCIA = tb.DATAHORACONTINGENCIA;
            JUSTIFICATIVACONTINGENCIA = tb.JUSTIFICATIVACONTINGENCIA;
        }
    }
}
