namespace Draberix.Solus.Comanda
{
    /// <summary>
    /// STATUS de CMTCOMANDAS. Invalida é o -1 que GetStatusComanda devolve para comanda inexistente ou desabilitada.
    /// </summary>
    public enum StatusMesa
    {
        Invalida = -1,
        Disponivel = 0,
        Aberta = 1,
        Paga = 2,
        Cobranca = 3
    }

    /// <summary>
    /// STATUS dos itens de CMTCOMANDAVDA e CMTCOMANDAVDAAUX.
    /// </summary>
    public enum StatusItemComanda
    {
        Cancelado = 0,
        Utilizando = 1,
        Fechado = 2,
        Cobranca = 3
    }

    /// <summary>
    /// Item de CMTCOMANDAVDA (Principal) ou de CMTCOMANDAVDAAUX (Auxiliar).
    /// </summary>
    public enum TipoItemComanda
    {
        Principal = 0,
        Auxiliar = 1
    }
}

namespace Draberix.Solus.Comanda.ML
{
    /// <summary>
    /// Tipo do histórico da comanda (MdHistorico.tipo).
    /// </summary>
    public enum enmTipoHistorico
    {
        VINCULO, ENTRADA, SAIDA, BLOQUEIO, DESBLOQUEIO, TRANSFERENCIA
    }
}
