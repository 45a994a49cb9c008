/*
 * Records one credit operation on a customer card, with the amount as text, whether it adds credit
 * and whether it was sent successfully.
 */
using System;

namespace Draberix.OrderCheck.Application.Model
{
    public class CustomerCreditModel : IDomain
    {
        public Guid Id { get; set; }
        public string CustomerId { get; set; }
        public int CompanyId { get; set; }
        public string CreditValue { get; set; }
        public string CardId { get; set; }
        public bool SentWithSuccess { get; set; }
        public bool AddCredit { get; set; }
        public string Key { get; set; }
    }
}
