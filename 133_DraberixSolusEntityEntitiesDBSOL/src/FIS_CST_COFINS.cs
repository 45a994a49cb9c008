/*
 * Holds one fis_cst_cofins record: an int id, the text code cod_cst_cofins, descricao and two
 * further strings, each behind a plain get/set property. Clone returns a shallow copy that can be
 * changed independently, since every field is a string or an int.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class fis_cst_cofins : ICloneable
    {
        /// <summary>
        /// Non-nullable, so a new instance reads 0 here until an id is assigned.
        /// </summary>
        private int _id_fis_cst_cofins;
        /// <summary>
        /// Kept as text, so a code such as "01" keeps its leading zero.
        /// </summary>
        private string _cod_cst_cofins;
        private string _descricao;
        private string _tipoes;
        private string _tipooperacao;

        public int id_fis_cst_cofins
        {
            get { return this._id_fis_cst_cofins; }
            set { this._id_fis_cst_cofins = value; }
        }
        public string cod_cst_cofins
        {
            get { return this._cod_cst_cofins; }
            set { this._cod_cst_cofins = value; }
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
        /// Returns object; cast the result to fis_cst_cofins to use its properties.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
