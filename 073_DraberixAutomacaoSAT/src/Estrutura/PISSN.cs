namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Only the CST code. The accepted values are listed beside the class name.
    /// </summary>
    public class PISSN //"09"= Coluna "CST no PDV" M1 - M2: 49= Outras operações de Saída (será mantido código atual acrescido de 800 Ex: 849) para informações de 09= Sem Incidência da Contribuição  e 99= Outras OperaçõesEx: 849) | 08=Operação sem incidência da contribuição | 98= Outras Operações
    {
        public string CST; 
    }
}
