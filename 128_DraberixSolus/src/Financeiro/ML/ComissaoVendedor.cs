/*
 * Pairs one _VendedorComissao value with a due date. Both sit in private fields behind plain
 * read-write properties, with no checks.
 */
using System;
using Draberix.Solus.Financeiro.DO;
using static Draberix.Solus.Financeiro.FinanceiroBL.Comissao;

namespace Draberix.Solus.Financeiro.ML
{
    public class ComissaoVendedor
    {
        private _VendedorComissao _objComissaoVendedores;
        /// <summary>
        /// No constructor sets this, so it stays DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _dtVencimento;

        public _VendedorComissao ObjComissaoVendedores
        {
            get { return _objComissaoVendedores; }
            set { _objComissaoVendedores = value; }
        }

        public DateTime DtVencimento
        {
            get { return _dtVencimento; }
            set { _dtVencimento = value; }
        }

    }
}
