/*
 * Customer record made of settable properties with no validation or logic. Document numbers,
 * postcode and card fields are all strings, so leading zeros and any formatting are kept exactly
 * as given, and nothing here checks that cnpj or cpf is filled in.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_cliente
    {
        public int id_empresa { get; set; }
        public int id_cliente { get; set; }
        public string sexo { get; set; }
        public string nome { get; set; }
        public string cnpj { get; set; }
        public string ie { get; set; }
        public string im { get; set; }
        public string cpf { get; set; }
        public string rg { get; set; }
        public string fantasia { get; set; }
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
        /// <summary>
        /// cartao_bloqueado and cliente_bloqueado are Int16 rather than Boolean, so any stored
        /// value, not just 0 or 1, reaches callers; what counts as blocked depends on how each
        /// caller compares it.
        /// </summary>
        public Int16 cartao_bloqueado { get; set; }
        public Int16 cliente_bloqueado { get; set; }
        public string num_cartao { get; set; }
        public decimal vlr_saldo { get; set; }
        public decimal vlr_credito_limite { get; set; }
        /// <summary>
        /// data_val_cartao is a string, not a DateTime, so no date parsing or range check happens
        /// when it is set.
        /// </summary>
        public string data_val_cartao { get; set; }
        public string senha_cartao { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
        public string complemento { get; set; }
        public int dia_vcto_fat_card { get; set; }
        public decimal perc_desc { get; set; }
    }
}
