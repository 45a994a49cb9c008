/*
 * Five status codes numbered from 1, so the default value 0 names none of them.
 */
namespace Draberix.Solus.GT.SatCFe
{
    public enum EnmStatusCFe
    {
        NaoLocalizado_DB = 1,
        NaoLocalizado_Xml = 2,
        NrItensDiferente = 3,
        Divergente = 4,
        Validado = 5
    }
}
