/*
 * Billing summary text linked by cobr_Id: number, plus original, discount and net values.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosFatura
    {
        public string NumeroFatura;
        public string ValorOgirinal;
        public string ValorDesconto;
        public string ValorLiquido;
        public int cobr_Id;
    }
}
