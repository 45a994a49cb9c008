/*
 * Plain data holder made only of auto-properties with no behaviour, so every rule about valid
 * values lives in the code that fills or reads it; the three Boolean flags read false and the two
 * DateTime stamps read DateTime.MinValue on an instance whose properties were never assigned.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_administradora
    {
        public int id_empresa { get; set; }
        public int id_administradora { get; set; }
        public string descricao { get; set; }
        public int id_fornecedor { get; set; }
        public string cnpj_fornecedor { get; set; }
        /// <summary>
        /// id_forma_pgto and id_tef have the same names and types as the matching properties of
        /// cad_forma_pgto and cad_tef, which lets a caller compare them against those classes.
        /// </summary>
        public int id_forma_pgto { get; set; }
        public int id_tef { get; set; }
        public Decimal perc_taxa_adm { get; set; }
        public Int16 qtde_dia_quitacao { get; set; }
        public Int16 qtde_dia_reembolso { get; set; }
        public DateTime datahora_alteracao { get; set; }
        public DateTime datahora_insercao { get; set; }
        public Boolean usa_tef { get; set; }
        public Int16 verifica_dados_cliente { get; set; }
        public Int16 imprime_contra_vale { get; set; }
        public String codigo_bandeira { get; set; }
        public String tipo_cartao { get; set; }
        public Boolean lanca_titulo_pagar_baixado { get; set; }
        public Boolean lanca_titulo_receber_baixado { get; set; }
        public Boolean pega_venc_cli { get; set; }
    }
}
