namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Only the CST code is carried. It is a string so codes like 08 keep their leading zero.
    /// </summary>
    public class COFINSSN //08=Operação sem incidência da contribuição | 49= Outras operações de Saída (será mantido código atual acrescido de 800 Ex: 849) | 99= Outras operações
    {
        public string CST; 
    }
}
