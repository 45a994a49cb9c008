namespace Draberix.Solus.Comanda
{
    /// <summary>
    /// Tipo de impressão do fechamento da comanda (PctFechamento.TipoImpressao); NaoDefinido quando não informado.
    /// </summary>
    public enum enmTipoImpressao
    {
        NaoDefinido = 0,
        Normal,
        Detalhado,
        Resumido,
        CLiente,
        CozinhaRapida,
        Todos
    }
}
