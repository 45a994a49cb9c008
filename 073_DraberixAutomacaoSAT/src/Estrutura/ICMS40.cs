namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// No rate field here: exempt, untaxed, suspended or previously charged items carry only origin
    /// and CST.
    /// </summary>
    public class ICMS40
    {
        public int Orig;
        public string CST; //Verifique os valores na descrição do campo - 40= Isenta | 41= Não tributada | 50= Suspensão | 60= Cobrado anteriormente
    }
}
