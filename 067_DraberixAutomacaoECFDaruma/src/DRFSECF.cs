namespace Draberix.Automacao.ECF.Daruma
{
    /// <summary>
    /// Daruma FS600 and FS700 (BsEcf codes DRFS600/DRFS700) run on the same DarumaFrameWork driver.
    /// </summary>
    public class DRFS600ECF : DRFRECF
    {
    }

    public class DRFS700ECF : DRFRECF
    {
    }
}
