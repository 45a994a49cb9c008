/*
 * History event kinds that defineTipoHistorico turns into two-letter codes.
 */
namespace mdDraberix.Checker.Portaria
{
    public enum enmTipoHistorico
    {
        VINCULO, ENTRADA, SAIDA, BLOQUEIO, DESBLOQUEIO,TRANSFERENCIA
    }
}
