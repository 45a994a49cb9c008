/*
 * Holds Ativo, CodVendedor and VlrComissao, all set together by the constructor and still writable
 * afterwards through their setters.
 */
using System;

namespace Draberix.Solus.GF
{
    public class MdProdComissao
    {
        public MdProdComissao(bool Ativo, int CodVendedor, decimal VlrComissao)
        {
            this.Ativo = Ativo;
            this.CodVendedor = CodVendedor;
            this.VlrComissao = VlrComissao;
        }

        public bool Ativo { get; set; }

        public int CodVendedor { get; set; }

        public Decimal VlrComissao { get; set; }
    }

}
