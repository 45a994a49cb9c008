using Draberix.Solus.GT.SatCFe;

namespace PDV.BL
{
    /// <summary>
    /// A CF-e read back from the SAT: its access key and its infCFe block.
    /// </summary>
    public class MdCfe
    {
        public string chaveAcesso { get; set; }
        public MdInfCfe infCfe { get; set; }
    }
}
