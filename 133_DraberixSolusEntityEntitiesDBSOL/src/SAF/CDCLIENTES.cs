/*
 * Flat client row with no behaviour. Identity and tax registration numbers, address parts and
 * status all travel as strings, while CODCLI is a required int and CODPAIS an optional one.
 * Callers that need an independent copy use Clone, which duplicates every property.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    /// <summary>
    /// Tabela de clientes
    /// </summary>
    public class CDCLIENTES : ICloneable
    {
        /// <summary>
        /// Non-nullable, so a freshly created instance reports 0 until the key is assigned.
        /// </summary>
        public int CODCLI { get; set; }
        public string TIPOJURFIS { get; set; }
        public string RAZAOSOCIAL { get; set; }
        public string FANTASIA { get; set; }
        public string CNPJ { get; set; }
        public string IE { get; set; }
        public string CPF { get; set; }
        public string RG { get; set; }
        public string ENDERECO { get; set; }
        public string COMPLEMENTO { get; set; }
        public string BAIRRO { get; set; }
        public string CIDADE { get; set; }
        public string ESTADO { get; set; }
        public string INATIVO { get; set; }
        public string NRCASA { get; set; }
        public int? CODPAIS { get; set; }
        public string CODIBGE_MUNICIPIO { get; set; }
        public string INSCRICAO_SUFRAMA { get; set; }
        public string CODBACEN { get; set; }
        public string PRODUTOR_RURAL { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
