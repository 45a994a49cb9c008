/*
 * Plain data record for one pdv_venda_cf header, whose id_pdv_venda_cf reappears in the item,
 * tributacao, pgto, pgto_cond, nfce and emitente classes. It has no constructor or logic, so
 * callers fill in the amounts, tax values and flags. codigos_pedidos stays null until a list is
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace PDV.DL.Tabelas
{
    public class pdv_venda_cf
    {
        public int id_empresa { get; set; }

        public int id_pdv_venda_cf { get; set; }

        public string cod_pdv { get; set; }

        public int id_operador_caixa { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime data_movto { get; set; }

        public int id_cliente { get; set; }

        public int coo { get; set; }

        public string num_serie_ecf { get; set; }

        public int ccf { get; set; }

        /// <summary>
        /// cancelado, encerrado, importoupedido, treinamento and updateFiscal are short, not bool,
        /// so any value from -32768 to 32767 is accepted. The class gives them no meaning.
        /// </summary>
        public short cancelado { get; set; }

        public decimal vlr_subtotal { get; set; }

        public decimal vlr_desconto { get; set; }

        public decimal vlr_acrescimo { get; set; }

        /// <summary>
        /// Totals are stored, not derived: changing vlr_subtotal or vlr_desconto leaves vlr_total
        /// as it was.
        /// </summary>
        public decimal vlr_desconto_total { get; set; }

        public decimal vlr_acrescimo_total { get; set; }

        public decimal vlr_total { get; set; }

        public decimal vlr_base_icms { get; set; }

        public decimal vlr_icms { get; set; }

        public decimal vlr_ipi { get; set; }

        public decimal vlr_pis { get; set; }

        public decimal vlr_cofins { get; set; }

        public decimal vlr_total_tributos { get; set; }

        public decimal vlr_total_tributos_fed { get; set; }

        public decimal vlr_total_tributos_est { get; set; }

        public decimal vlr_total_tributos_mun { get; set; }

        public string doc_cliente { get; set; }

        public string nome_cliente { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }

        public short encerrado { get; set; }

        public int cod_comanda { get; set; }

        public int id_dbpdv { get; set; }

        public short importoupedido { get; set; }

        public List<int> codigos_pedidos { get; set; }

        public string chave_acesso { get; set; }

        public string modelo_doc { get; set; }

        public short treinamento { get; set; }

        public short updateFiscal { get; set; }

    }
}
