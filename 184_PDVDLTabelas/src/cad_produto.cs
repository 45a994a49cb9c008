/*
 * Product record that holds prices, percentages, grouping ids and a row of Int16 switches, with no
 * calculation of its own. vlr_preco_custo, vlr_preco_venda and vlr_preco_venda_web are independent
 * decimals, so nothing here keeps the sale price above cost or derives one price from another.
 */
using System;

namespace PDV.DL.Tabelas
{
    ///<Summary>
    /// Tabela que armazena todos os produtos
    ///</Summary>
    public class cad_produto
    {
        public int id_empresa { get; set; }
        public int id_produto { get; set; }
        public string und_venda { get; set; }
        public string und_compra { get; set; }
        public int id_genero { get; set; }
        public int id_grupo { get; set; }
        public int id_subgrupo { get; set; }
        public int id_tipo_fech_produto { get; set; }
        public int id_tipo_produto { get; set; }
        public DateTime datahora_alteracao { get; set; }
        public DateTime datahora_insercao { get; set; }
        public string descricao { get; set; }
        public string cod_fabric { get; set; }
        public decimal vlr_preco_custo { get; set; }
        public decimal vlr_preco_venda { get; set; }
        public decimal vlr_preco_venda_web { get; set; }
        public decimal perc_comissao { get; set; }
        /// <summary>
        /// These switches are Int16, not Boolean, and read 0 on a new instance.
        /// </summary>
        public Int16 pesavel { get; set; }
        public Int16 composicao { get; set; }
        public Int16 embalagem { get; set; }
        public Int16 auxiliar { get; set; }
        public Int16 gera_auxiliar { get; set; }
        public Int16 separa_unidade { get; set; }
        public Int16 pega_peso { get; set; }
        public Int16 informa_fech_cego { get; set; }
        public decimal perc_taxa_servico { get; set; }
        public Int16 solicita_num_serie { get; set; }
        public Int16 solicita_num_receita { get; set; }
        public Int16 solicita_cliente { get; set; }
        /// <summary>
        /// perc_desconto_max is stored as given; this class neither bounds it nor applies it to a
        /// price.
        /// </summary>
        public decimal perc_desconto_max { get; set; }
        public Int16 permite_fraciona { get; set; }
        public Int16 tributado_iss { get; set; }
        /// <summary>
        /// vende_pelo_total is typed decimal even though it sits among the switches, so callers
        /// read it as a number, which is 0 on a new instance.
        /// </summary>
        public decimal vende_pelo_total { get; set; }
    }
}
