namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Only the CST code. The value 04 is held as text so its leading zero survives.
    /// </summary>
    public class PISNT
    {
        public string CST; //"04"= PIS tributado com aliquota zero
    }
}
