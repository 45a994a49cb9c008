/*
 * Supplier record of plain strings and ids with no validation; cnpj and cpf sit side by side with
 * a free-text tipo_pessoa, and nothing here keeps the three consistent.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class cad_fornecedor
    {
        public int id_empresa { get; set; }
        public int id_fornecedor { get; set; }
        public string sexo { get; set; }
        public string nome { get; set; }
        public string cnpj { get; set; }
        public string ie { get; set; }
        public string im { get; set; }
        public string cpf { get; set; }
        public string rg { get; set; }
        public string tipo_pessoa { get; set; }
        public string fantasia { get; set; }
        public string cod_suframa { get; set; }
        public string nome_tipo_contato { get; set; }
        public string numero_contato { get; set; }
        public string email_contato { get; set; }
        public string nome_tipo_endereco { get; set; }
        public string cod_bacen { get; set; }
        public string uf { get; set; }
        public string cod_ibge { get; set; }
        /// <summary>
        /// This class names the address fields cidade and rua, whereas cad_cliente and cad_empresa
        /// use municipio and logradouro, so any code that copies between these classes has to map
        /// the names.
        /// </summary>
        public string cidade { get; set; }
        public string cep { get; set; }
        public string bairro { get; set; }
        public string rua { get; set; }
        public string numero_endereco { get; set; }
        public DateTime datahora_insercao { get; set; }
        public DateTime datahora_alteracao { get; set; }
    }
}
