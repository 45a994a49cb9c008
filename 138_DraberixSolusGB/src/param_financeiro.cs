/*
 * Data class for a param_financeiro row loaded by Param_DAO.CarregaParamFinanceiro. Most settings
 * are nullable, so a stored NULL stays distinguishable from false or zero. Only id_empresa,
 * id_param_financeiro and id_tipo_dia_pgto are plain ints, which default to 0.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_financeiro
    {
        public int id_empresa { get; set; }
        public int id_param_financeiro { get; set; }
        /// <summary>
        /// Unlike the nullable ids below, this is a plain int, so a blank instance holds 0.
        /// </summary>
        public int id_tipo_dia_pgto { get; set; }
        public Nullable<int> id_conta_lanc_baixado { get; set; }
        public Nullable<bool> lanc_titulo_ped_corp { get; set; }
        public Nullable<bool> lanc_titulo_pdv { get; set; }
        public Nullable<bool> lanc_titulo_emissao_nf { get; set; }
        public Nullable<bool> lanc_rateio_emissao_nf { get; set; }
        public Nullable<bool> pdv_altera_lanc_titulo_ped_corp { get; set; }
        public Nullable<bool> imprime_comprovante_pgto { get; set; }
        /// <summary>
        /// These nullable decimals keep exact values. Reading .Value while null throws
        /// InvalidOperationException, so check HasValue first.
        /// </summary>
        public Nullable<decimal> perc_desconto_geral { get; set; }
        public Nullable<decimal> perc_juros_geral { get; set; }
        public Nullable<int> num_dias_variacao_data_vcto { get; set; }
        public Nullable<int> num_dias_carencia_recebimento { get; set; }
        public Nullable<int> num_dias_carencia_pgto { get; set; }
        public Nullable<int> num_dias_atraso_auto_bloqueio_titulo { get; set; }
        /// <summary>
        /// The string settings are null on an instance made by the Parametros constructor.
        /// </summary>
        public string dir_rel_pgto { get; set; }
        public string dir_arq_remessa_cnab { get; set; }
        public Nullable<decimal> vlr_padrao_saldo_cliente { get; set; }
        public Nullable<bool> lanc_prazo_cliente_sem_limite { get; set; }
        /// <summary>
        /// Neither timestamp can be null, and both default to DateTime.MinValue.
        /// </summary>
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
    }
}
