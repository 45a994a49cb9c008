/*
 * Holds one record's values behind plain get/set properties and returns a shallow copy from Clone.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDMUNICIPIOS : ICloneable
    {
        private int _IDMUNICIPIO;

        public int IDMUNICIPIO
        {
            get { return _IDMUNICIPIO; }
            set { _IDMUNICIPIO = value; }
        }

        private string _MUNICIPIO;

        public string MUNICIPIO
        {
            get { return _MUNICIPIO; }
            set { _MUNICIPIO = value; }
        }

        /// <summary>
        /// IDESTADO is nullable, so a record can exist with no value here; nothing checks what it
        /// points to.
        /// </summary>
        private int? _IDESTADO;

        public int? IDESTADO
        {
            get { return _IDESTADO; }
            set { _IDESTADO = value; }
        }

        /// <summary>
        /// Kept as a string, so leading zeros survive: "0012" reads back as "0012", where an int
        /// would give 12.
        /// </summary>
        private string _CODIBGE;

        public string CODIBGE
        {
            get { return _CODIBGE; }
            set { _CODIBGE = value; }
        }

        /// <summary>
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // The copy can be edited apart from the original, since all fields are value types or
            // immutable strings.
            return this.MemberwiseClone();
        }
    }
}
