/*
 * Header record pairing an id_cond_pgto with a description; a property of the same name appears in
 * cad_cond_pgto_parcela and cad_forma_cond_pgto.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_cond_pgto
    {
        public int id_empresa { get; set; }
        public int id_cond_pgto { get; set; }
        public string descricao { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
    }
}
