namespace Draberix.Automacao.SAT.Enumerados
{
    /// <summary>
    /// Zero means unlocked, and every nonzero value is a kind of lock.
    /// </summary>
    public enum EstadoOperacao
    {
        DESBLOQUEADO = 0,
        BloqueioSefaz = 1,
        BloqueioContribuinte = 2,
        BloqueioAutomato = 3, // o SAT bloqueia automaticamente após um selfteste
        BloqueioParaDesativacao = 4,
        SAT_em_funcionamento_normal = DESBLOQUEADO
    }
}
