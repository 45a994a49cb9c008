namespace Draberix.ElsaVo.Business
{
    /// <summary>
    /// The transaction codes sent to the top-up provider as codigo_transacao.
    /// </summary>
    public enum Transacao
    {
        Carga_de_Tabela = 1,
        Recarga_OnLine = 2,
        Recarga_PIN = 3,
        Confirmacao_de_recarga = 4,
        Captura_Pendencias = 5
    }
}
