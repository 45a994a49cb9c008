/*
 * Holds one fis_cst_pis record: an int id, the text code cod_cst_pis, descricao and two further
 * strings, each behind a plain get/set property. Clone returns a shallow copy that can be changed
 * independently, since every field is a string or an int.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class fis_cst_pis : ICloneable
    {
        /// <summary>
        /// Non-nullable, so a new instance reads 0 here until an id is assigned.
        /// </summary>
        private int _id_fis_cst_pis;
        private string _cod_cst_pis;
        private string _descricao;
        private string _tipoes;
        private string _tipooperacao;

        public int id_fis_cst_pis
        {
            get { return this._id_fis_cst_pis; }
            set { this._id_fis_cst_pis = value; }
        }
        public string cod_cst_pis
        {
            get { return this._cod_cst_pis; }
            set { this._cod_cst_pis = value; }
        }
        public string descricao
        {
            get { return this._descricao; }
            set { this._descricao = value; }
        }
        public string tipoes
        {
            get { return this._tipoes; }
            set { this._tipoes = value; }
        }
        public string tipooperacao
        {
            get { return this._tipooperacao; }
            set { this._tipooperacao = value; }
        }

        /// <summary>
        /// Returns object; cast the result to fis_cst_pis to use its properties.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
