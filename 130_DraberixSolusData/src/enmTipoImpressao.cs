/*
 * Two members: IXVENEX is 0 and the default, and AWR is 1.
 */
namespace Draberix.Solus.Data
{
    public enum enmTipoImpressao
    {
        IXVENEX = 0,
        AWR = 1
    }
}
