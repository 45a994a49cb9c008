/*
 * Holds a code, a description and a flag for one administradora entry, all set by the constructor
 * and each changeable later through its property. ToString returns only the description, so
 * anything that formats the object as text shows that description.
 */
using System;

namespace Draberix.Solus.Financeiro.UI
{
    class DadosAdministradora
        {
            private int _codAdministradora = 0;
            private String _descricaoAdministradora = "";
            private bool _ChecaDadosCliente = false;

        public String DescricaoAdministradora
        {
            get { return _descricaoAdministradora; }
            set { _descricaoAdministradora = value;}
        }

        public int CodAdministradora
        {
            get { return _codAdministradora; }
            set { _codAdministradora = value; }
        }

        public bool ChecaDadosCliente
        {
            get { return _ChecaDadosCliente; }
            set { _ChecaDadosCliente = value; }
        }

        /// <summary>
        /// This is the only constructor, so it always overwrites the field initial values.
        /// </summary>
        public DadosAdministradora(int oCodAdm, string aDescricao, bool oChecaDadosCliente)
        {
            _codAdministradora = oCodAdm;
            _descricaoAdministradora = aDescricao;
            _ChecaDadosCliente = oChecaDadosCliente;
        }

        public override string ToString()
        {
            // If the constructor or setter received null, this returns null rather than an empty
            // string.
            return _descricaoAdministradora;
        }
    }
}
