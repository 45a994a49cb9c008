/*
 * Holds one row of the IBPT table: code, exception, type, description and its rate entries, which
 * BsIbpt adds in the order nacional, importado, estadual, municipal. Every value is set once in
 * the constructor and read through getters.
 */
using System.Collections.Generic;

namespace Draberix.Solus.GT
{
    public class MdNcmIbpt
    {
        public MdNcmIbpt(string codigo, string excecao_tipi, string tipo, string descricao, List<MdTributoIbpt> tributos)
        {
            this.codigo = codigo;
            this.excecao_tipi = excecao_tipi;
            this.tipo = tipo;
            this.descricao = descricao;
            // The entries are copied into a new list, detached from the caller's list, and a null
            // list throws in AddRange. The Tributos getter returns this inner list, so entries can
            // still be added or removed through it.
            this.tributos = new List<MdTributoIbpt>();
            this.tributos.AddRange(tributos);
        }

        #region Propriedades
        private string codigo = null;
        public string Codigo
        {
            get
            {
                return codigo;
            }
        }

        private string excecao_tipi = null;
        public string Excecao_tipi
        {
            get
            {
                return excecao_tipi;
            }
        }

        private string tipo = null;
        public string Tipo
        {
            get
            {
                return tipo;
            }
        }

        private string descricao = null;
        public string Descricao
        {
            get
            {
                return descricao;
            }
        }

        private List<MdTributoIbpt> tributos = new List<MdTributoIbpt>();
        public List<MdTributoIbpt> Tributos
        {
            get 
            {
                return tributos;
            }
        }
        #endregion
    }
}
