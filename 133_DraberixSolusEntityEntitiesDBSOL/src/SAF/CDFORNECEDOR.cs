/*
 * Row shaped like CDCLIENTES but without COMPLEMENTO, CIDADE or PRODUTOR_RURAL. It adds two
 * nullable links, id_fis_doc_icms and id_nf_agrupamento, and is cloned by shallow copy.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    public class CDFORNECEDOR : ICloneable
    {
        /// <summary>
        /// This is the only required numeric member; every other field may be null, so readers have
        /// to check before use.
        /// </summary>
        public int CODFORN { get; set; }
        public string TIPOJURFIS { get; set; }
        public string RAZAOSOCIAL { get; set; }
        public string FANTASIA { get; set; }
        public string CNPJ { get; set; }
        public string IE { get; set; }
        public string CPF { get; set; }
        public string RG { get; set; }
        public string ENDERECO { get; set; }
        public string BAIRRO { get; set; }
        public string ESTADO { get; set; }
        public string INATIVO { get; set; }
        public string NRCASA { get; set; }
        public string CODIBGE_MUNICIPIO { get; set; }
        public int? CODPAIS { get; set; }
        public int? id_fis_doc_icms { get; set; }
        public string INSCRICAO_SUFRAMA { get; set; }
        public string CODBACEN { get; set; }
        public int? id_nf_agrupamento { get; set; }
        #region ICloneable Members
        public object Clone()
        {
            // Shallow copy, fully independent here because all members are value types or strings.
            return this.MemberwiseClone();
        }
        #endregion
    }
}
