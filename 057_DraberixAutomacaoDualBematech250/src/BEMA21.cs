namespace Draberix.Automacao.Dual.Bematech2100
{
    /// <summary>
    /// Bematech MP-2100 TH: mesmos comandos da MP-2500 (BEMA25).
    /// </summary>
    public class BEMA21 : Bematech2500.BEMA25
    {
    }
}
