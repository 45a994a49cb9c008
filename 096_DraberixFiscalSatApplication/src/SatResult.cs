using Draberix.Fiscal.Sat.Application.Model;

namespace Draberix.Fiscal.Sat.Application
{
    /// <summary>
    /// Outcome of a SAT call: the result message and an optional warning from the device.
    /// Both start filled, so callers can set Code and Message right after new SatResult().
    /// </summary>
    public class SatResult
    {
        public MessageResult ResultMessage { get; set; } = new MessageResult();

        public MessageResult WarningMessage { get; set; } = new MessageResult();
    }
}
