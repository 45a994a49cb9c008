/*
 * Plain holder for one simulated payment-condition row: description, payment-method id, condition
 * id, condition code, installment count, rate, surcharge and discount, all starting empty or at
 * zero.
 */
namespace PDV.BL
{
    public class _ObjSimulCondPgto
	{
		public string DESCRICAO = "";
		public int id_forma_pgto = 0;
		public int id_cond_pgto = 0;
		public int CodCond = 0;
		public int QTDPARC = 0;
		public decimal Taxa = 0;
		public decimal Acrescimo = 0;
		public decimal Desconto = 0;

        public _ObjSimulCondPgto()
        {
        }
    }
}
