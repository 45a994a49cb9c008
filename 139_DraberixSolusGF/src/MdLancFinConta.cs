using System;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Classe que representa o lancamento financeiro de conta
    /// </summary>
    public class MdLancFinConta
    {
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da empresa
        /// </summary>
        public Int32 IdEmpresa { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do lançamento financeiro de conta
        /// </summary>
        public Int32 IdLancFinConta { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da conta
        /// </summary>
        public MdConta Conta { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código da forma de pagamento
        /// </summary>
        public Int32 CodForma { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data do movimento
        /// </summary>
        public DateTime DtMovto { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o tipo de transação (Crédito ou Débito)
        /// </summary>
        public String TipoTrans { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o objeto do cheque
        /// </summary>
        public MdCheque Cheque { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa se o título foi baixado
        /// </summary>
        public Boolean Baixado { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o histórico do lançamento financeiro de  conta
        /// </summary>
        public String Historico { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o valor total do lançamento
        /// </summary>
        public Decimal VlrTotal { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa os estornos do lançamento
        /// </summary>
        public String Estornos { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa o código do histórico
        /// </summary>
        public Int32 IdHistoricoConta { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data e hora da inserção 
        /// </summary>
        public DateTime DhInsercao { get; set; }
        /// <summary>
        /// Retorna e atribui a propriedade que representa a data e hora da alteração
        /// </summary>
        public DateTime DhAlteracao { get; set; }

    }
}
