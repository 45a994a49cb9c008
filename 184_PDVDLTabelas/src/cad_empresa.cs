/*
 * Company record made of plain settable properties, including address, contact and tax-regime
 * strings. Every other class in this set also carries an int id_empresa, the one property they all
 * share.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_empresa
    {
        public int id_empresa { get; set; }
        public string razao_social { get; set; }
        public string fantasia { get; set; }
        public string cnpj { get; set; }
        public string ie { get; set; }
        public string im { get; set; }
        public string numero_contato { get; set; }
        public string email_contato { get; set; }
        public string cod_bacen { get; set; }
        public string uf { get; set; }
        public string cod_ibge { get; set; }
        public string municipio { get; set; }
        public string cep { get; set; }
        public string bairro { get; set; }
        public string logradouro { get; set; }
        public string numero_endereco { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
        public string regime_tributacao { get; set; }
        /// <summary>
        /// ibpt_opcao_layout is an Int32 and ibpt_chave a string; no default is set, so an
        /// unassigned object reports 0 and null.
        /// </summary>
        public Int32 ibpt_opcao_layout { get; set; }
        public string ibpt_chave { get; set; }
        public string complemento { get; set; }
    }
}
