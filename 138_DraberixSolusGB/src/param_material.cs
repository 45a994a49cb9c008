/*
 * Data class for a param_material row from Param_DAO.CarregaParamMaterial. It has nine nullable
 * flags, one nullable decimal, the key and two timestamps.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_material
    {
        public int id_empresa { get; set; }
        public int id_param_material { get; set; }
        public Nullable<bool> permite_altera_estoque_cad_produto { get; set; }
        public Nullable<bool> permite_altera_estoque_cad_servico { get; set; }
        public Nullable<bool> permite_altera_preco_cad_produto { get; set; }
        public Nullable<bool> gera_cod_barra_auto_cad_produto { get; set; }
        public Nullable<bool> mostra_impressao_etiqueta_cad_produto { get; set; }
        /// <summary>
        /// Reading .Value while this decimal is null throws InvalidOperationException, so check
        /// HasValue or use GetValueOrDefault.
        /// </summary>
        public Nullable<decimal> vlr_max_variacao_entrada_nf { get; set; }
        public Nullable<bool> atualiza_estoque_embal_prod_entrada_nf { get; set; }
        public Nullable<bool> exibe_emissao_etiqueta_prod_entrada_nf { get; set; }
        public Nullable<bool> altera_preco_venda_produto_entrada_nf { get; set; }
        public Nullable<bool> obriga_item_entrada_nf { get; set; }
        /// <summary>
        /// Both timestamps are non-nullable and hold DateTime.MinValue on a blank instance.
        /// </summary>
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
    }
}
