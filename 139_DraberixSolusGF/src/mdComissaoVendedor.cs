/*
 * Pairs an MdVendedorComissao, created empty by the constructor so it starts non-null, with
 * DtVencimento.
 */
using System;

namespace Draberix.Solus.GF
{
    public class MdComissaoVendedor
    {
        public MdComissaoVendedor()
        {
            this.ObjComissaoVendedor = new MdVendedorComissao();
        }
        public MdVendedorComissao ObjComissaoVendedor { get; set; }
        public DateTime DtVencimento { get; set; }
    }
}
