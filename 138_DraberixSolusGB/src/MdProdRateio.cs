using System;
using Draberix.Framework.Core;

namespace Draberix.Solus.GB
{
    /// <summary>
    /// Esta classe representa um produto participante do rateio.
    /// </summary>
    public class MdProdRateio
    {
        /// <summary>
        /// Inicia uma instância para a classe MdProdRateio com uma cópia do produto informado.
        /// </summary>
        public MdProdRateio(MdBuscaProd prod)
        {
            // Prod is always a new instance filled through CopyInstance, so it is a different
            // object from the one passed in.
            Prod = new MdBuscaProd();
            prod.CopyInstance(Prod);

            VlrRateado = 0;
            Percentual = 0;
        }

        #region Atributos de Colunas

        /// <summary>
        /// Produto participante do rateio.
        /// </summary>
        public MdBuscaProd Prod
        {
            get;
            set;
        }

        /// <summary>
        /// Valor rateado para o produto.
        /// </summary>
        public decimal VlrRateado
        {
            get;
            set;
        }

        /// <summary>
        /// Percentual aplicado no rateio.
        /// </summary>
        public decimal Percentual
        {
            // BsRateio writes this only in the ECF split.
            get;
            set;
        }


        #endregion
    }
}
