using System;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Classe que representa uma parcela da taxa da forma de pagamento
    /// </summary>
    public class MdParcelaAdm
    {
        /// <summary>
        /// Construtor default da classe
        /// </summary>
        public MdParcelaAdm()
        {
            // Identifiers, the supplier code and the cost-centre and chart ids start at -1 to mark
            // them as not chosen.
            IdParc = -1;
            CodAdm = -1;
            CodForn = -1;
            DtVenc = new DateTime();
            VlrParcela = 0;
            // Both flags start false, so a fee instalment is not recorded as settled on either the
            // receivable or the payable side unless a caller sets one.
            LancaBaixadoNoReceber = false;
            LancaBaixadoNoPagar = false;
            IdCentroCusto = -1;
            IdPlanoContas = -1;
            // The status starts as open (Aberto), in line with the two settlement flags above
            // being false.
            EnmStatusFinanceiro = EnmStatusFin.Aberto;
        }

        /// <summary>
        /// Retorna e atribui a propriedade que representa o identificado da parcela
        /// </summary>
        public int IdParc;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da administradora 
        /// </summary>
        public int CodAdm;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o codigo do fornecedor da parcela administradora
        /// </summary>
        public int CodForn;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o vencimento da parcela
        /// </summary>
        public DateTime DtVenc;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor da parcela da administradora
        /// </summary>
        public Decimal VlrParcela;
        /// <summary>
        /// Retorna e atribui a propriedade que representa se é para lançar Baixado no Receber na tabela LancFin
        /// </summary>
        public Boolean LancaBaixadoNoReceber;
        /// <summary>
        /// Retorna e atribui a propriedade que representa se é para lançar Baixado no Pagar na tabela LancFin
        /// </summary>
        public Boolean LancaBaixadoNoPagar;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o Código do Centro de Custo
        /// </summary>
        public Int32 IdCentroCusto;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o Código do Plano de Conta
        /// </summary>
        public Int32 IdPlanoContas;
        /// <summary>
        /// Retorna e atribui a propriedade que representa o enumerador que informa o status financeiro do lancamento.
        /// </summary>
        public EnmStatusFin EnmStatusFinanceiro;
    }
}
