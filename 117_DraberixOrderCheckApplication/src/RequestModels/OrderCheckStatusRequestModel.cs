/*
 * Carries a status change for one order check, identified by its code, along with blocking, head
 * count, observation, table number and ticket gate settings.
 */
using Draberix.OrderCheck.Application.Enums;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class OrderCheckStatusRequestModel
    {
        public int OrderCheckCode { get; set; }
        /// <summary>
        /// Takes the zero value of Status when never set.
        /// </summary>
        public Status Status { get; set; }
        public bool IsBlocked { get; set; }
        public int HeadCount { get; set; }
        public string Observation { get; set; }
        public int TableNumber { get; set; }
        public bool UseTicketGate { get; set; }
    }
}
