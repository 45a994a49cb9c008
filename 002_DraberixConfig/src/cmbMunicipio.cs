/*
 * Defines two plain holder classes for combo-box items. One pairs a state abbreviation (SIGLA)
 * with its numeric IDESTADO. The other holds a municipality name, its CODIBGE code and an
 * IDESTADO, so both item types carry the same kind of state id.
 */
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Forms;

namespace Draberix.Config
{
    public class cmbItemEstado
    {

        private string _SIGLA = "";

        public string SIGLA
        {
            get { return _SIGLA; }
            set { _SIGLA = value; }
        }

        private int _IDESTADO = 0;

        public int IDESTADO
        {
            get { return _IDESTADO; }
            set { _IDESTADO = value; }
        }


        /// <summary>
        /// Stores both arguments with no checks, so a null SIGLA stays null instead of taking the
        /// empty default.
        /// </summary>
        public cmbItemEstado(string SIGLA, int IDESTADO)
        {
            _SIGLA = SIGLA;
            _IDESTADO = IDESTADO;

        }
    };
    public class cmbItemMunicipio
    {

        private int _IDESTADO = 0;

        public int IDESTADO
        {
            get { return _IDESTADO; }
            set { _IDESTADO = value; }
        }

        private string _NomeMunicipio = "";

        public string NomeMunicipio
        {
            get { return _NomeMunicipio; }
            set { _NomeMunicipio = value; }
        }

        /// <summary>
        /// Kept as a string, so any leading zeros in the code are preserved.
        /// </summary>
        private string _CODIBGE = "";

        public string CODIBGE
        {
            get { return _CODIBGE; }
            set { _CODIBGE = value; }
        }


        /// <summary>
        /// Arguments arrive as name, code, then state id, which differs from the order the fields
        /// are declared.
        /// </summary>
        public cmbItemMunicipio(string NomeMunicipio, string CODIBGE, int IDESTADO)
        {
            _NomeMunicipio = NomeMunicipio;
            _CODIBGE = CODIBGE;
            _IDESTADO = IDESTADO;

        }
    };


}
