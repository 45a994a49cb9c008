using System;
using System.Collections.Generic;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Classe que representa uma parcela 
    /// </summary>
    public class MdParcela
    {
        /// <summary>
        /// Fields rather than properties are used here, so any of them, including the lists and
        /// objects created below, can be overwritten or set to null by callers.
        /// </summary>
        public MdParcela()
        {
            IdParc = -1;
            NumParcelas = 0;
            // CodCond uses -1 for "no condition", while NumParcelas and NrSequenciaParcela use 0,
            // so the two kinds of "unset" check differ.
            CodCond = -1;
            VlrVariacao = 0;
            VlrParcelaFin = 0;
            VlrTotalParcela = 0;
            DtVencimento = new DateTime();
            // ObjCheque and ObjRateios start non-null, so an instalment with no cheque or split
            // still has an object and an empty list to read.
            ObjCheque = new MdCheque();
            NumTitulo = null;
            // -1 means this instalment is not yet tied to a position in the payment-form list.
            IdxForma = -1;
            ObjRateios = new List<MdRateio>();
            NrSequenciaParcela = 0;
            // A new instalment is open (Aberto = 0) until its status is changed.
            EnmStatusFinanceiro = EnmStatusFin.Aberto;
        }

        /// <summary>
        /// Retorna e atribui a propriedade que representa o identificado da parcela
        /// </summary>
        public int IdParc;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o número de parcelas do título.
        /// </summary>
        public int NumParcelas;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o codigo do condição de pagamento
        /// </summary>
        public int CodCond;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor de acrescimo / desconto do total final
        /// </summary>
        public Decimal VlrVariacao;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor da parcela do titulo
        /// </summary>
        public Decimal VlrParcelaFin;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor da parcela com as variaveis de juros/desconto
        /// </summary>
        public Decimal VlrTotalParcela;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o vencimento da parcela
        /// </summary>
        public DateTime DtVencimento;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o cheque gerado pela venda
        /// </summary>
        public MdCheque ObjCheque;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o número do título da parcela
        /// </summary>
        public String NumTitulo;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o Índice Do objeto de Forma de Pagamento.
        /// </summary>
        public Int32 IdxForma;
        /// <summary>
        /// Retorna e atribui a propriedade que representa os rateios do lancamento financeiro.
        /// </summary>
        public List<MdRateio> ObjRateios;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o numero de sequencia da parcela.
        /// </summary>
        public Int32 NrSequenciaParcela;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o enumerador que informa o status financeiro do lancamento.
        /// </summary>
        public EnmStatusFin EnmStatusFinanceiro;
    }
}
