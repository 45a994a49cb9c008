/*
 * Operator record that pairs a name and senha with a long set of Int16 permission switches. The
 * class grants or denies nothing itself: a new object has every switch at 0, and each access check
 * reads whatever value was stored by the code that filled it.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_operador_caixa
    {
        public Int32 id_empresa { get; set; }
        public Int32 id_operador { get; set; }
        public string nome { get; set; }
        /// <summary>
        /// senha is a plain string property; this class does no hashing or comparison.
        /// </summary>
        public string senha { get; set; }
        public Int16 permite_fech_pdv { get; set; }
        public Int16 permite_fech_dia { get; set; }
        public Int16 permite_canc_item { get; set; }
        public Int16 permite_canc_cupom_fiscal { get; set; }
        public Int16 permite_canc_especial { get; set; }
        public Int16 permite_abertura_gaveta { get; set; }
        public Int16 permite_aplica_desconto { get; set; }
        public Int16 permite_libera_desconto { get; set; }
        public Int16 permite_libera_cliente { get; set; }
        public Int16 permite_acesso_gerencia { get; set; }
        public Int16 permite_outros_servicos { get; set; }
        public Int16 permite_abrir_mapa_mesa { get; set; }
        public Int16 permite_desconto_item { get; set; }
        public Int16 permite_cancelar_mesa { get; set; }
        public Int16 permite_transferir_mesa { get; set; }
        public Int16 permite_cancelar_item_mesa { get; set; }
        public Int16 permite_bloquear_mesa { get; set; }
        public Int16 permite_sair_mesa { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
        /// <summary>
        /// These three switches come after the timestamps but are Int16, like the permite_ fields
        /// above.
        /// </summary>
        public Int16 permite_alter_pdv { get; set; }
        public Int16 permite_renegociar_pedido { get; set; }
        public Int16 permite_acesso_menu_operacao { get; set; }
    }
}
