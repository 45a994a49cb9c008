/*
 * Holds one customer record for the point of sale: identity and tax documents, contact, address,
 * and the FichaCred* card fields with balance, limit, block flags, expiry and password. The only
 * behaviour is the constructor, which puts every field into a known starting state so that the
 * object can then be filled one property at a time.
 */
using PDV.DL;
using System;

namespace PDV.BL
{
    public class CadCliente
    {
        #region Atributos Públicos

        public int IdEmpresa { get; set; }
        public int IdCliente { get; set; }
        public string Sexo { get; set; }
        public string Nome { get; set; }

        public string Cnpj { get; set; }
        public string IE { get; set; }
        public string IM { get; set; }
        public string Cpf { get; set; }
        public string RG { get; set; }

        public string Fantasia { get; set; }
        public string NumeroContato { get; set; }
        public string EmailContato { get; set; }

        public string CodBacen { get; set; }
        public string UF { get; set; }

        public string CodIbge { get; set; }
        public string Municipio { get; set; }

        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string Logradouro { get; set; }
        public string NumeroEndereco { get; set; }
        public string Complemento { get; set; }

        public System.DateTime DataHoraInsercao { get; set; }
        public System.DateTime DataHoraAlteracao { get; set; }
        /// <summary>
        /// The block flags are stored as short rather than bool, and the constructor starts both at
        /// 0.
        /// </summary>
        public short FichaCredCartaoBloqueado { get; set; }
        public short FichaCredClienteBloqueado { get; set; }
        public string FichaCredNumCartao { get; set; }
        public decimal FichaCredVlrSaldoOnline { get; set; }
        public decimal FichaCredVlrLimiteOnline { get; set; }
        public string FichaCredDataValCartao { get; set; }
        public string FichaCredSenha { get; set; }
        public bool Cadastrado { get; set; }
        public bool CartaoVencido { get; set; }
        public int DiaVctoFatCard { get; set; }
        public decimal Perc_desc { get; set; }

        #endregion

        #region Metodos

        /// <summary>
        /// Sets IdEmpresa and IdCliente to -1 rather than the default 0. Every string property is
        /// set to an empty string rather than null, so code that reads a fresh object can compare
        /// or concatenate without null checks. The numeric FichaCred fields, DiaVctoFatCard and
        /// Perc_desc start at zero, and both booleans start at false. DataHoraInsercao and
        /// DataHoraAlteracao are not assigned here, so they stay at DateTime.MinValue until set.
        /// </summary>
        public CadCliente()
        {
            this.IdEmpresa = -1;
            this.IdCliente = -1;
            this.Sexo = "";
            this.Nome = "";
            this.Cnpj = "";
            this.IE = "";
            this.IM = "";
            this.Cpf = "";
            this.RG = "";
            this.Fantasia = "";
            this.NumeroContato = "";
            this.EmailContato = "";

            this.CodBacen = "";
            this.UF = "";
            this.CodIbge = "";
            this.Municipio = "";

            this.Cep = "";
            this.Bairro = "";
            this.Logradouro = "";
            this.NumeroEndereco = "";
            this.Complemento = "";

            this.FichaCredCartaoBloqueado = 0;
            this.FichaCredClienteBloqueado = 0;
            this.FichaCredNumCartao = "";
            this.FichaCredVlrSaldoOnline = 0;
            this.FichaCredVlrLimiteOnline = 0;
            this.FichaCredDataValCartao = "";
            this.FichaCredSenha = "";
            this.Cadastrado = false;
            this.CartaoVencido = false;
            this.DiaVctoFatCard = 0;
            this.Perc_desc = 0;
        }

        #endregion
    }
}
