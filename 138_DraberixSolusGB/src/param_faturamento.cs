/*
 * Data class for a param_faturamento row read by Param_DAO.CarregaParamFaturamento. It has three
 * nullable flags, a nullable int and two timestamps.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_faturamento
    {
        public int id_empresa { get; set; }
        public int id_param_faturamento { get; set; }
        public Nullable<bool> usa_emissao_nf_local { get; set; }
        public Nullable<bool> usa_emissao_nfe { get; set; }
        public Nullable<bool> gera_num_nf_auto { get; set; }
        /// <summary>
        /// Null here means the row stored no value, which is distinct from 0.
        /// </summary>
        public Nullable<int> num_itens_pag_nf { get; set; }
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
    }
}
