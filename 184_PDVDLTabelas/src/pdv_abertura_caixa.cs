/*
 * Ties a cod_pdv and id_operador_caixa to an id_pdv_suprimento, keeping data_movto and
 * datahora_emissao as separate DateTime values; both read DateTime.MinValue if never set.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_abertura_caixa
    {
        public Int32 id_empresa { get; set; }
        public Int32 id_pdv_abertura_caixa { get; set; }
        public string cod_pdv { get; set; }
        public Int32 id_operador_caixa { get; set; }
        public DateTime datahora_emissao { get; set; }
        public DateTime data_movto { get; set; }
        public Int32 id_pdv_suprimento { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
    }
}
