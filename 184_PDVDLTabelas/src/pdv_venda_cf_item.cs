/*
 * Plain data row for one item of a pdv_venda_cf, matched by id_empresa and id_pdv_venda_cf. Its
 * id_pdv_venda_cf_item is repeated by pdv_venda_cf_item_tributacao. No logic runs here, so
 * quantities, unit values and totals are whatever the caller stores.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_venda_cf_item
    {
        public int id_empresa { get; set; }

        public int id_pdv_venda_cf { get; set; }

        public int id_pdv_venda_cf_item { get; set; }

        public int id_produto { get; set; }

        public string descricao { get; set; }

        public int id_embalagem { get; set; }

        public int id_vendedor { get; set; }

        public string und { get; set; }

        public int numero_item { get; set; }

        public string cod_barra { get; set; }

        public string cod_barra_embalagem { get; set; }

        public decimal vlr_custo { get; set; }

        public decimal vlr_unit { get; set; }

        /// <summary>
        /// vlr_bruto is not computed from vlr_unit and qtde here. With vlr_unit 2.50 and qtde 3,
        /// vlr_bruto still holds whatever was set, which is 0 by default.
        /// </summary>
        public decimal qtde { get; set; }

        public string iat { get; set; }

        public decimal vlr_bruto { get; set; }

        public decimal vlr_desconto { get; set; }

        public decimal vlr_acrescimo { get; set; }

        public decimal vlr_desconto_total { get; set; }

        public decimal vlr_acrescimo_total { get; set; }

        public decimal vlr_liquido { get; set; }

        public decimal vlr_liquido_total { get; set; }

        public int id_genero { get; set; }

        public int id_grupo { get; set; }

        public int id_subgrupo { get; set; }

        public int cod_montagem { get; set; }

        public decimal qtde_devolvida { get; set; }

        public decimal perc_comissao { get; set; }

        /// <summary>
        /// cancelado, importado and cartaoPromocao are short flags without range checks.
        /// </summary>
        public short cancelado { get; set; }

        public short importado { get; set; }

        public string descr_receita { get; set; }

        public string descr_num_serie { get; set; }

        public DateTime datahora_emissao { get; set; }

        public DateTime data_movto { get; set; }

        public DateTime datahora_insercao { get; set; }

        public DateTime datahora_alteracao { get; set; }

        /// <summary>
        /// codComanda and codPedido use camel case, unlike pdv_venda_cf.cod_comanda, so copying
        /// between them by name needs an explicit mapping.
        /// </summary>
        public int codComanda { get; set; }

        public int id_embalagem_pai { get; set; }

        public int codPedido { get; set; }

        public short cartaoPromocao { get; set; }    
    }
}
