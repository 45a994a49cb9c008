namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Carries only the CST code, with no base or value field.
    /// </summary>
    public class COFINSNT
    {
        public string CST; //08 COFINS tributado com aliquota zero
    }
}
