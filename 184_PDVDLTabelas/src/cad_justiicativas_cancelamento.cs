/*
 * Holds a cancellation text with its id and the cod_usuario beside it; unlike most classes here it
 * has datahora_alteracao only.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_justiicativas_cancelamento
    {
        public Int32 id_empresa { get; set; }
        public Int32 id_justificativa_cancelamento { get; set; }
        public string justificativa_descricao { get; set; }
        public DateTime datahora_alteracao { get; set; }
        public int cod_usuario { get; set; }
    }
}
