/*
 * Pairs a monitor code with its item count; SaleOrderApplication uses the count to choose the
 * least-loaded monitor.
 */
namespace Draberix.Kds.Application.Model
{
    public class RunningMonitor
    {
        public int MonitorCode { get; set; }
        public decimal ItensQuantity { get; set; }
    }
}
