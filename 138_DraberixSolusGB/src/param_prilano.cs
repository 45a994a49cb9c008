/*
 * Data class for a param_prilano row from Param_DAO.CarregaParamPRILANO. It has four nullable
 * flags plus the key and two timestamps.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_prilano
    {
        public int id_empresa { get; set; }
        public int id_param_prilano { get; set; }
        public Nullable<bool> usa_vlr_limite_ped { get; set; }
        public Nullable<bool> usa_indicador_mapa_mesa { get; set; }
        public Nullable<bool> usa_pesq_subgrupo { get; set; }
        public Nullable<bool> limpa_mesa { get; set; }
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
    }
}
