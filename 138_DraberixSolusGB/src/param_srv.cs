/*
 * Data class for a param_srv row with the company id, a nullable ativo flag and two timestamps.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_srv
    {
        public int id_empresa { get; set; }
        public Nullable<bool> ativo { get; set; }
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
    }
}
