/*
 * Plain data holder for a customer record: ids, company, document, name and credit as text, plus
 * its collection of cards.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Erp.Hub.Model.MenuService
{
    public class Customer
    {
        public Guid Id { get; set; }
        public int CompanyId { get; set; }
        public string Document { get; set; }
        public string Name { get; set; }
        public string Credit { get; set; }
        public IEnumerable<CustomerCard> Cards { get; set; }
    }
}
