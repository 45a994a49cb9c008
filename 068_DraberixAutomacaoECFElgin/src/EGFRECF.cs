namespace Draberix.Automacao.ECF.Elgin
{
    /// <summary>
    /// Elgin printers on the Elgin framework library (BsEcf codes EGGEN and EGK1E) run on
    /// ElginEcfFacade.
    /// </summary>
    public class EGFRECF : ElginEcfFacade
    {
    }

    public class EGK1EECF : ElginEcfFacade
    {
    }
}
