/*
 * Data class for a param_synoza row, loaded into Parametros.ParamSynoza by
 * BsParametro.CarregaParametros.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_synoza
    {
        public int id_empresa { get; set; }
        public string url_srv_synoza { get; set; }
        /// <summary>
        /// Nullable ints, so null stays distinct from 0.
        /// </summary>
        public Nullable<int> tempo_espera_processo { get; set; }
        public Nullable<int> tempo_maximo_processo { get; set; }
        public Nullable<bool> refazer_carga_dados { get; set; }
        public Nullable<bool> envia_carga_parametros_automatico { get; set; }
        public Nullable<bool> envia_carga_produto_automatico { get; set; }
        public Nullable<bool> envia_carga_dados_automatico { get; set; }
        public Nullable<bool> ativo { get; set; }
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
        public string dir_arq_servidor { get; set; }
        /// <summary>
        /// These two are plain ints, not bools, so any integer is accepted and a blank instance
        /// holds 0.
        /// </summary>
        public int integra_pdv_solus { get; set; }
        public int integra_pdv_frg { get; set; }
        /// <summary>
        /// Plain string, null on a blank instance, and not validated here.
        /// </summary>
        public string dir_arq_integra_pdv_frg { get; set; }
    }
}
