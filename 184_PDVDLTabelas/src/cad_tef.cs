/*
 * Holds an id_tef entry with nome, servidor_ip, cod_loja and msg_pinpad as plain strings, with no
 * address format checked. Its id_tef has the same property name used in cad_forma_pgto,
 * cad_administradora and param_pdv.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_tef
    {
        public Int32 id_empresa { get; set; }
        public Int32 id_tef { get; set; }
        public string nome { get; set; }
        public string servidor_ip { get; set; }
        public string cod_loja { get; set; }
        public string msg_pinpad { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
    }
}
