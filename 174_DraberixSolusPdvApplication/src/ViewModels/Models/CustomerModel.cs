/*
 * Describes a customer with credit data, cards and order checks; CustomerCard is nested, so
 * outside code names it CustomerModel.CustomerCard.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CustomerModel
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string Document { get; set; }
        public string Credit { get; set; }
        public IEnumerable<CustomerCard> Cards { get; set; }

        public class CustomerCard
        {
            public Guid? Id { get; set; }
            public int? CompanyId { get; set; }
            public string CardId { get; set; }
            public int? OrderCheckNumber { get; set; }
            public DateTime? AddedOn { get; set; }
            /// <summary>
            /// IsVoided is a plain bool that defaults to false, unlike the nullable fields beside
            /// it.
            /// </summary>
            public bool IsVoided { get; set; }
        }
        /// <summary>
        /// CreditBalance is a double while Credit above is a string; nothing here keeps the two in
        /// step.
        /// </summary>
        public double CreditBalance { get; set; }
        public bool IsGiftCardConsumer { get; set; }
        public List<OrderCheckModels.OrderCheckModel> OrderCheckMap { get; set; }
    }
}
