/*
 * Keeps one record's values as unchecked get/set properties and returns a shallow copy from Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDHISTORICOCONTAS : ICloneable
    {
        private int _IDHISTORICOCONTAS;

        public int IDHISTORICOCONTAS
        {
            get { return _IDHISTORICOCONTAS; }
            set { _IDHISTORICOCONTAS = value; }
        }

        private string _HISTORICO;

        public string HISTORICO
        {
            get { return _HISTORICO; }
            set { _HISTORICO = value; }
        }

        /// <summary>
        /// Unlike classes that split DTALTER and HRALTER, DHCADASTRO holds the date and time
        /// together in one nullable DateTime.
        /// </summary>
        private DateTime? _DHCADASTRO;

        public DateTime? DHCADASTRO
        {
            get { return _DHCADASTRO; }
            set { _DHCADASTRO = value; }
        }

        /// <summary>
        /// IDPLANO_CTA_CONTABIL is an int? with no range check, so null, 0 and negatives are all
        /// accepted.
        /// </summary>
        private int? _IDPLANO_CTA_CONTABIL;

        public int? IDPLANO_CTA_CONTABIL
        {
            get { return _IDPLANO_CTA_CONTABIL; }
            set { _IDPLANO_CTA_CONTABIL = value; }
        }

        private string _INATIVO;

        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

        /// <summary>
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // The clone can be edited on its own, since the fields are ints, nullable structs or
            // strings.
            return this.MemberwiseClone();
        }
    }
}
