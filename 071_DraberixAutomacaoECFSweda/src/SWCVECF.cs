namespace Draberix.Automacao.ECF.Sweda
{
    /// <summary>
    /// Sweda printers on the Convecf library (BsEcf codes SW100 … SWGEN) run on SwedaEcf.
    /// </summary>
    public class SWCVECF : SwedaEcf
    {
    }
}
