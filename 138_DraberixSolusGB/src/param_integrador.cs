/*
 * Data class for a param_integrador row, which BsParametro.CarregaParametros loads through
 * Param_DAO.CarregaParamIntegrador. It has no id_param_ key. Its import and export timestamps are
 * nullable, while the insert and change timestamps are not.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_integrador
    {
        public int id_empresa { get; set; }
        public string cod_integrador { get; set; }
        /// <summary>
        /// Nullable ints, so null means the row holds no value, not 0.
        /// </summary>
        public Nullable<int> tempo_espera_processo { get; set; }
        public Nullable<int> tempo_maximo_processo { get; set; }
        public string url_srv_integrador { get; set; }
        /// <summary>
        /// Nullable, unlike the two timestamps at the end, so a missing value stays null rather
        /// than becoming DateTime.MinValue.
        /// </summary>
        public Nullable<System.DateTime> datahora_importacao { get; set; }
        public Nullable<System.DateTime> datahora_exportacao { get; set; }
        public string tipo_servico { get; set; }
        public string tipo_bd_externo { get; set; }
        public string servidor_bd_externo { get; set; }
        public string nome_bd_externo { get; set; }
        public string usuario_bd_externo { get; set; }
        public string senha_bd_externo { get; set; }
        public string porta_bd_externo { get; set; }
        public Nullable<bool> ativo { get; set; }
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
    }
}
