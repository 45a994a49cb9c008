/*
 * Stores one Int16 code per named action and per digit for an id_teclado. Every code reads 0 on a
 * new instance, and nothing here stops two actions from sharing the same code, so any lookup by
 * code has to decide which action wins when duplicates are stored. The digit fields and the
 * numbered cod_forma_pgto fields have the same type as the action fields.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_teclado
    {
        public Int32 id_empresa { get; set; }
        public Int32 id_teclado { get; set; }
        public string descricao { get; set; }
        public Int16 cod_canc_cupom_fiscal { get; set; }
        public Int16 cod_canc_especial { get; set; }
        public Int16 cod_canc_produto { get; set; }
        public Int16 cod_adiciona_produto { get; set; }
        public Int16 cod_adiciona_cliente { get; set; }
        public Int16 cod_backspace { get; set; }
        public Int16 cod_esc { get; set; }
        public Int16 cod_enter { get; set; }
        public Int16 cod_vezes { get; set; }
        public Int16 cod_alt { get; set; }
        public Int16 cod_ctrl { get; set; }
        public Int16 cod_virgula { get; set; }
        public Int16 cod_seta_baixo { get; set; }
        public Int16 cod_seta_cima { get; set; }
        public Int16 cod_gerencia { get; set; }
        public Int16 cod_consulta_preco { get; set; }
        public Int16 cod_gaveta { get; set; }
        public Int16 cod_fech_pdv { get; set; }
        public Int16 cod_desconto { get; set; }
        /// <summary>
        /// The digits are named in words, cod_zero to cod_nove, rather than indexed, so code that
        /// walks through them has to list all ten properties.
        /// </summary>
        public Int16 cod_zero { get; set; }
        public Int16 cod_um { get; set; }
        public Int16 cod_dois { get; set; }
        public Int16 cod_tres { get; set; }
        public Int16 cod_quatro { get; set; }
        public Int16 cod_cinco { get; set; }
        public Int16 cod_seis { get; set; }
        public Int16 cod_sete { get; set; }
        public Int16 cod_oito { get; set; }
        public Int16 cod_nove { get; set; }
        /// <summary>
        /// cod_forma_pgto_1 to cod_forma_pgto_6 use the same numbering 1 to 6 as id_forma_pgto_1 to
        /// id_forma_pgto_6 in param_pdv, with cod_forma_pgto_outros as a seventh field outside that
        /// numbering.
        /// </summary>
        public Int16 cod_forma_pgto_1 { get; set; }
        public Int16 cod_forma_pgto_2 { get; set; }
        public Int16 cod_forma_pgto_3 { get; set; }
        public Int16 cod_forma_pgto_4 { get; set; }
        public Int16 cod_forma_pgto_5 { get; set; }
        public Int16 cod_forma_pgto_6 { get; set; }
        public Int16 cod_forma_pgto_outros { get; set; }
        public Int16 cod_solicita_vendedor { get; set; }
        public Int16 cod_carne_facil { get; set; }
        public Int16 cod_importa_pedido { get; set; }
        public Int16 cod_comanda { get; set; }
        public Int16 cod_adiciona_obs { get; set; }
        public Int16 cod_montagem { get; set; }
        public Int16 cod_adiciona_obs_produto { get; set; }
        public Int16 cod_identifica_consumidor { get; set; }
        public Int16 cod_outros_servicos { get; set; }
        public Int16 cod_dois_pontos { get; set; }
        public Int16 cod_reconecta_banco_servidor { get; set; }
        public Int16 cod_menu_fiscal { get; set; }
        public Int16 cod_del { get; set; }
        public Int16 cod_desconto_item { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
        /// <summary>
        /// cod_alter_pdv comes after the timestamps but is an Int16 code like the others.
        /// </summary>
        public Int16 cod_alter_pdv { get; set; }
    }
}
