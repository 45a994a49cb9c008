/*
 * Log entry for a sale, holding products and payments as lists of strings plus a message and a
 * text time.
 */
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class LogSatSaleModel
    {
        public List<string> Products { get; set; }
        public List<string> Payments { get; set; }
        public string Message { get; set; }
        public string Time { get; set; }
    }
}
