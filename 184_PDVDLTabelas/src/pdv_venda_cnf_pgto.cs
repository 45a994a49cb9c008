/*
 * Plain pgto row for a pdv_venda_cnf, close to pdv_venda_cf_pgto. It uses cnpj instead of
 * cnpj_fornecedor, has no id_cond_pgto or contra_vale, and has tef_vlr_taxa_embarque,
 * tef_vlr_taxa_servico and tef_vlr_saque in place of the tef_vlr_acrescimo_ fields. Copying
 * between the two classes therefore needs an explicit mapping.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_venda_cnf_pgto
    {
        public int id_empresa { get; set; }

        public int id_pdv_venda_cnf { get; set; }

        public int id_pdv_venda_cnf_pgto { get; set; }

        public int id_forma_pgto { get; set; }

        public int id_administradora { get; set; }

        public int id_fornecedor { get; set; }

        public string cnpj { get; set; }

        public decimal perc_taxa_adm { get; set; }

        /// <summary>
        /// vlr_troco is not derived from vlr_recebido and vlr_pago here.
        /// </summary>
        public decimal vlr_recebido { get; set; }

        public decimal vlr_pago { get; set; }

        public decimal vlr_troco { get; set; }

        public string tef_nsu_host { get; set; }

        public string tef_nsu_sitef { get; set; }

        public DateTime tef_datahora_transacao { get; set; }

        public decimal tef_vlr_taxa_embarque { get; set; }

        public decimal tef_vlr_taxa_servico { get; set; }

        public decimal tef_vlr_saque { get; set; }

        public string tef_bandeira { get; set; }

        public string tef_rede { get; set; }

        public string tef_tipo_pgto { get; set; }

        public decimal tef_desconto_rede_cielo { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }

        public int tef { get; set; }

        public decimal vlr_acrescimo { get; set; }
    }
}
