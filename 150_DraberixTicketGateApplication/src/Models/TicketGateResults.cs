/*
 * Outcome of a gate send: a Success flag plus a Message text.
 */
namespace Draberix.TicketGate.Application.Models
{
    public class TicketGateResults
    {
        public string Message { get; set; }

        public bool Success { get; set; }
    }
}
