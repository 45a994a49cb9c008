/*
 * Describes one configured payment method with its fee and behaviour flags; it has no logic and
 * starts every member at its type default.
 */
using System;

namespace PDV.BL.Classes
{
    public class CadFormaPgto
    {
        public int id_empresa { get; set; }
        public int id_forma_pgto { get; set; }
        public string descricao { get; set; }
        public decimal vlr_taxa_pgto { get; set; }
        /// <summary>
        /// These Int16 flags are not bool, so the class does not keep them to 0 or 1; whoever reads
        /// them decides what non-zero means.
        /// </summary>
        public Int16 imprime_comprovante { get; set; }
        public Int16 imprime_itens_comprovante { get; set; }
        public Int16 solicita_cliente { get; set; }
        public Int16 verifica_saldo_cliente { get; set; }
        public Int16 permite_troco { get; set; }
        public Int16 solicita_senha_cliente { get; set; }
        public Int16 visivel_sangria_pdv { get; set; }
        public Int16 visivel_suprimento_pdv { get; set; }
        public Int16 permite_abertura_gaveta_pdv { get; set; }
        public int indice_pgto_ecf { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
        public Int16 verifica_dados_cliente { get; set; }
        public Int16 imprime_contra_vale { get; set; }
        public Int16 cartao_promocao { get; set; }
    }
}
