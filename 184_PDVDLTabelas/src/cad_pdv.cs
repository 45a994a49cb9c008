/*
 * Configuration for one terminal, identified by the string cod_pdv under id_empresa, that mixes
 * device choices, port and speed settings, table-service switches and fiscal identifiers. Like the
 * rest of this set it is a plain property bag: every usa_ and mesa-related switch is Int16, ports
 * are strings and speeds are Int32, so a default instance reports every switch at 0, ports as null
 * and speeds as 0. Nothing ties usa_ecf to porta_ecf or velocidade_ecf, so keeping a switch
 * consistent with its settings rests on whoever fills the object.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_pdv
    {
        public Int32 id_empresa { get; set; }
        /// <summary>
        /// cod_pdv is a string, unlike the numeric ids elsewhere, and pdv_abertura_caixa has a
        /// string property with the same name.
        /// </summary>
        public string cod_pdv { get; set; }
        /// <summary>
        /// id_teclado has the same name as the id_teclado property of cad_teclado.
        /// </summary>
        public Int32 id_teclado { get; set; }
        public Int16 tempo_espera { get; set; }
        public string letreiro_espera { get; set; }
        public string dir_img { get; set; }
        public string marca_balanca { get; set; }
        public string marca_sat { get; set; }
        public string marca_ecf { get; set; }
        public string marca_dual { get; set; }
        public Int16 usa_gaveta { get; set; }
        public Int16 usa_leitor { get; set; }
        public Int16 usa_tef { get; set; }
        public Int16 usa_ecf { get; set; }
        public Int16 usa_balanca { get; set; }
        public Int16 usa_dual { get; set; }
        public Int16 usa_tela_pesagem { get; set; }
        public Int16 usa_preco_tela_pesagem { get; set; }
        public Int16 gera_arq_nfp_auto { get; set; }
        public Int16 usa_impressao_remota_venda { get; set; }
        public string comando_inicia_dual { get; set; }
        public Int16 mesa_imprime_remoto { get; set; }
        public Int16 mesa_obriga_senha_vendedor { get; set; }
        public Int16 usa_mapa_mesa { get; set; }
        public Int16 obriga_num_pessoa_mesa { get; set; }
        public Int16 fecha_pdv_mesa_aberta { get; set; }
        public Int16 usa_mesa { get; set; }
        public Int16 mesa_imprime_lista_local { get; set; }
        public Int16 gera_mesa { get; set; }
        public Int16 fecha_mesa { get; set; }
        public Int16 permite_pgto_parcial_mesa { get; set; }
        /// <summary>
        /// These table-service switches use the same Int16 convention as the usa_ fields.
        /// </summary>
        public Int16 transfere_mesa{ get; set; }
        public Int16 consulta_mesa{ get; set; }
        public Int16 cancela_mesa{ get; set; }
        public Int16 emite_lista_mesa{ get; set; }
        public Int16 bloqueia_mesa_fechar{ get; set; }
        public Int16 bloqueia_mesa{ get; set; }
        /// <summary>
        /// Each device has an it_ string next to its marca_ and porta_ strings; all are free text,
        /// and no list of allowed values is checked here.
        /// </summary>
        public string it_ecf { get; set; }
        public string it_dual { get; set; }
        public string it_leitor { get; set; }
        public string it_balanca { get; set; } 
        public string it_teclado { get; set; }
        public string porta_ecf { get; set; }
        public string porta_leitor { get; set; }
        public string porta_balanca { get; set; }
        public string porta_pinpad { get; set; }
        public string porta_dual { get; set; }
        public Int32 velocidade_ecf { get; set; }
        public Int32 velocidade_dual { get; set; }
        public Int16 usa_tef_rede_cielo_premia { get; set; }
        /// <summary>
        /// tipo_gaveta is a single Char, which reads '\0' when never set rather than a space or a
        /// letter.
        /// </summary>
        public Char tipo_gaveta { get; set; }            
        /// <summary>
        /// vlr_max_item is a decimal with no bound enforced here; a default instance reports 0.
        /// </summary>
        public decimal vlr_max_item { get; set; }
        public Int16 emite_resumo_venda_itens { get; set; }
        public string ordem_resumo_venda_itens { get; set; }
        public string descricao { get; set; }
        public Int32 taxa_atu_display { get; set; }
        public Int16 usa_recarga_tef { get; set; }
        public Int16 usa_elsavo { get; set; }
        public Int16 usa_taxa_embarque_tef { get; set; }
        public Int16 usa_taxa_servico_tef { get; set; }
        public Int16 usa_saque_tef { get; set; }
        public Int16 usa_ecopag { get; set; }
        public Int16 usa_sat { get; set; }
        public Int16 usa_nfce { get; set; }
        public Int32 num_linha_esp_dual { get; set; }
        public Int32 ambiente_nfce { get; set; }
        public Int16 altera_status_mesa { get; set; }
        /// <summary>
        /// altera_status_mesa_aux is a second Int16 of the same kind as altera_status_mesa, and the
        /// two are set independently.
        /// </summary>
        public Int16 altera_status_mesa_aux{ get; set; }
        public string num_serie_ecf { get; set; }
        public string num_serie_sat { get; set; }
        public string cod_ativacao_sat { get; set; }
        public string it_sat { get; set; }
        public Int32 num_ecf { get; set; }
        public string descricao_origem { get; set; }
        public Int32 id_origem { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
        public int delay_leitor_ps2 { get; set; }
        public string assinatura_ac { get; set; }
    }
}
