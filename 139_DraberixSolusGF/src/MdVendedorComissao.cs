/*
 * Holds CodVendedor, Nome and ValorComissao as plain settable properties.
 */
using System;

namespace Draberix.Solus.GF
{
    public class MdVendedorComissao
    {
        public Int32 CodVendedor { get; set; }
        public string Nome { get; set; }
        public decimal ValorComissao { get; set; }
    }
}
