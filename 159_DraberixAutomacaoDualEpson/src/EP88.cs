namespace Draberix.Automacao.Dual.Epson88
{
    /// <summary>
    /// Epson TM-88II/IV e TM-T20: o driver Epson do TM-88IV (EPTM88IVDUAL).
    /// </summary>
    public class EP88 : Epson.EPTM88IVDUAL
    {
    }
}
