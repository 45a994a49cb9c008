/*
 * Plain pgto row for a pdv_venda_cf, with its own id_pdv_venda_cf_pgto that pdv_venda_cf_pgto_cond
 * repeats. It links ids for forma, cond, administradora and fornecedor, but the class checks none
 * of them.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_venda_cf_pgto
    {
        public int id_empresa { get; set; }

        public int id_pdv_venda_cf { get; set; }

        public int id_pdv_venda_cf_pgto { get; set; }

        public int id_forma_pgto { get; set; }

        public int id_cond_pgto { get; set; }

        public int id_administradora { get; set; }

        public int id_fornecedor { get; set; }

        /// <summary>
        /// vlr_recebido, vlr_pago and vlr_troco are stored independently. With vlr_recebido 50 and
        /// vlr_pago 42, the class does not set vlr_troco to 8.
        /// </summary>
        public decimal vlr_recebido { get; set; }

        public decimal perc_taxa_adm { get; set; }

        public string cnpj_fornecedor { get; set; }

        public decimal vlr_pago { get; set; }

        public decimal vlr_troco { get; set; }

        /// <summary>
        /// The tef_ fields are plain strings, decimals and a DateTime, and tef_datahora_transacao
        /// is DateTime.MinValue when none was set. tef itself is an int and contra_vale is a short,
        /// neither of them a bool.
        /// </summary>
        public string tef_nsu_host { get; set; }

        public string tef_nsu_sitef { get; set; }

        public DateTime tef_datahora_transacao { get; set; }

        public decimal tef_vlr_acrescimo_taxa { get; set; }

        public decimal tef_vlr_acrescimo_servico { get; set; }

        public decimal tef_vlr_acrescimo_saque { get; set; }

        public string tef_bandeira { get; set; }

        public string tef_rede { get; set; }

        public string tef_tipo_pgto { get; set; }

        public short contra_vale { get; set; }

        public decimal tef_desconto_rede_cielo { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }

        public int tef { get; set; }

        public decimal vlr_acrescimo { get; set; }
    }
}
