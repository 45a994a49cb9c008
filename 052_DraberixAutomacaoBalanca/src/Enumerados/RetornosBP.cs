namespace Draberix.Automacao.Balanca.Enumerados
{
    /// <summary>
    /// Códigos de RetornoBP.RetornaMensagem para sucesso.
    /// </summary>
    public enum InfoBP
    {
        Sucesso = 1
    }

    /// <summary>
    /// Códigos de RetornoBP.RetornaMensagem para os erros das balanças.
    /// </summary>
    public enum ErrosBP
    {
        BalancaPesar = 2,
        FecharPortaBalanca = 2,
        ExportarTxtBalanca = 2,
        Dll_NaoInstalada = 3,
        Dll_NaoEncontrada = 4,
        BalancaAberturaInvalida = 5,
        BalancaPesoNulo = 5,
        PastaEntradaInvalida_Exportar = 8,
        DllNaoEncontrada = 9,
        ConfigurarPortaBalanca = 10
    }
}
