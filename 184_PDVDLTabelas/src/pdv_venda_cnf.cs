/*
 * Plain data record for one pdv_venda_cnf header, laid out like pdv_venda_cf but with gnf and con
 * counters instead of ccf and no tax fields. Its id_empresa and id_pdv_venda_cnf reappear in the
 * cnf item, pgto and pgto_cond classes. cancelado and encerrado are short values with no range
 * check, and vlr_total is stored rather than computed.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_venda_cnf
    {
        public int id_empresa { get; set; }

        public int id_pdv_venda_cnf { get; set; }

        public int id_cliente { get; set; }

        public string cod_pdv { get; set; }

        public int id_operador_caixa { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime data_movto { get; set; }

        public int coo { get; set; }

        public string num_serie_ecf { get; set; }

        public int gnf { get; set; }

        public int con { get; set; }

        public short cancelado { get; set; }

        public decimal vlr_subtotal { get; set; }

        public decimal vlr_desconto { get; set; }

        public decimal vlr_acrescimo { get; set; }

        public decimal vlr_desconto_total { get; set; }

        public decimal vlr_acrescimo_total { get; set; }

        public decimal vlr_total { get; set; }

        public string doc_cliente { get; set; }

        public string nome_cliente { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }

        public short encerrado { get; set; }        
    }
}
