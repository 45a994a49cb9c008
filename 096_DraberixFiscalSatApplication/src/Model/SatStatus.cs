/*
 * Holds the answer of ConsultarStatusOperacional. Every field stays text exactly as received, so
 * network data, memory figures, dates and certificate data must be converted by whoever reads
 * them. Only OperationState is typed, as SatOperationState. The class does no parsing or checking
 * itself.
 */
using Draberix.Fiscal.Sat.Application.Enums;

namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// Fields of ConsultarStatusOperacional, kept as text, plus the operation state.
    /// </summary>
    public class SatStatus
    {
        public string SerialNumber { get; set; }
        public string LanType { get; set; }
        public string LanIp { get; set; }
        public string LanMac { get; set; }
        public string LanMask { get; set; }
        public string LanGw { get; set; }
        public string LanDns1 { get; set; }
        public string LanDns2 { get; set; }
        public string LanStatus { get; set; }
        public string BatteryLevel { get; set; }
        public string TotalMemory { get; set; }
        public string UsedMemory { get; set; }
        public string CurrentDateTime { get; set; }
        public string SbVersion { get; set; }
        public string LayoutVersion { get; set; }
        public string LastCFe { get; set; }
        public string InitialList { get; set; }
        public string FinalList { get; set; }
        public string LastSefazCfeDateTime { get; set; }
        public string LastSefazDateTime { get; set; }
        public string Certificate { get; set; }
        public string CertificateDue { get; set; }
        public SatOperationState OperationState { get; set; }
    }
}
