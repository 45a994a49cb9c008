/*
 * Holds one stock entry: a stock-type id, its description and a quantity. The two-argument
 * constructor starts the quantity at zero, and the three-argument one chains to it and then sets
 * the quantity. The type is marked serializable, and ToString returns only the description, so a
 * control that lists these objects shows the description text.
 */
using System;

namespace Draberix.Solus.dbControls
{
    [Serializable]
    public class cls_Estoque
    {
        private int idCdTipoEstoque = 0;
        private string descricao = "";
        private decimal qtde = 0;

        public cls_Estoque()
        {
        }

        public cls_Estoque(int aIdCdTipoEstoque, string aDescricao)
        {
            idCdTipoEstoque = aIdCdTipoEstoque;
            descricao = aDescricao;
            qtde = 0;
        }

        /// <summary>
        /// Runs the two-argument constructor first, so the zero it assigns is replaced by aQtde.
        /// </summary>
        public cls_Estoque(int aIdCdTipoEstoque, string aDescricao, decimal aQtde)
            : this(aIdCdTipoEstoque, aDescricao)
        {
            qtde = aQtde;
        }

        public int IdCdTipoEstoque
        {
            get
            {
                return this.idCdTipoEstoque;
            }
            set
            {
                this.idCdTipoEstoque = value;
            }
        }

        public string Descricao
        {
            get
            {
                return this.descricao;
            }
            set
            {
                this.descricao = value;
            }
        }

        public decimal Qtde
        {
            get
            {
                return this.qtde;
            }
            set
            {
                this.qtde = value;
            }
        }

        /// <summary>
        /// A null description is returned as null rather than an empty string.
        /// </summary>
        public override string ToString()
        {
            return this.descricao;
        }
    }
}
