/*
 * Holds one cheque's bank, number, branch, account and amount, defaulting to zero or empty.
 */
namespace ClsSerializar
{
    public class _Cheques
    {
        public int Cod = 0;
        public int Banco = 0;
        public string NrCheque = "";
        public string Agencia = "";
        public string CtCorrente = "";
        public decimal Valor = 0;
    }
}
