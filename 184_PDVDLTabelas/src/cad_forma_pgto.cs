/*
 * Payment-method record whose many switches are Int16 rather than Boolean, so the code that reads
 * them decides which value means enabled. The class interprets nothing itself, and a switch that
 * was never set reads 0.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_forma_pgto
    {
        public int id_empresa { get; set; }
        public int id_forma_pgto { get; set; }
        public string descricao { get; set; }
        public decimal vlr_taxa_pgto { get; set; }
        public Int16 imprime_comprovante { get; set; }
        public Int16 imprime_itens_comprovante { get; set; }
        public Int16 solicita_cliente { get; set; }
        public Int16 verifica_saldo_cliente { get; set; }
        public Int16 permite_troco { get; set; }
        public Int16 solicita_senha_cliente { get; set; }
        public Int16 visivel_sangria_pdv { get; set; }
        public Int16 visivel_suprimento_pdv { get; set; }       
        public Int16 permite_abertura_gaveta_pdv { get; set; }
        public Int16 pede_dados_cheque { get; set; }
        /// <summary>
        /// indice_pgto_ecf is an int, not an Int16 like the switches around it, and reads 0 when
        /// not set.
        /// </summary>
        public int indice_pgto_ecf { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
        /// <summary>
        /// id_tef has the same name as the id_tef property of cad_tef and cad_administradora.
        /// </summary>
        public int id_tef { get; set; }
        public Int16 permite_no_pdv { get; set; }
        public Int16 cartao_promocao { get; set; }
    }
}
