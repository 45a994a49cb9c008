namespace Draberix.ElsaVo.Business
{
    // Transaction codes sent as codigo_transacao to the top-up provider and read back as codigoTransacao.
    public enum Transacao
    {
        Carga_de_Tabela = 1,
        Recarga_OnLine,
        Recarga_PIN,
        Confirmacao_de_recarga,
        Captura_Pendencias
    }
}
