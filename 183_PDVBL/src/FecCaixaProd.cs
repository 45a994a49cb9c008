/*
 * Holds one product line of a cash closing, pairing the calculated quantity with the informed
 * quantity for IdProduto.
 */
using System;

namespace PDV.BL
{
    public class FecCaixaProd
    {
        #region Atributos Públicos

        public int IdEmpresa { get; set; }
        public int IdPdvFechCaixa { get; set; }
        public int IdPdvFechCaixaProduto { get; set; }
        public int IdProduto { get; set; }
        public decimal QtdeCalculado { get; set; }
        public decimal QtdeInformado { get; set; }
        public DateTime DatahoraInsercao { get; set; }

        #endregion
    }
}
