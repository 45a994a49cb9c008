/*
 * Pairs a payment-method table row with a _FormaPGTO object that is created empty.
 */
using PDV.DL.Tabelas;

namespace PDV.BL
{
    public class BsFormaPgto
    {
        public cad_forma_pgto CadFormaPgto { get; set; }
        public _FormaPGTO _FormaPGTO { get; set; }

        public BsFormaPgto()
        {
            _FormaPGTO = new _FormaPGTO();
        }
    }
}
