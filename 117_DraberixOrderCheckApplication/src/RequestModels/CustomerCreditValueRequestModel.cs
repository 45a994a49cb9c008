/*
 * Pairs an identifier with a credit value held as a string.
 */
using System;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class CustomerCreditValueRequestModel
    {
        public Guid Id { get; set; }
        public string Credit { get; set; }
    }
}
