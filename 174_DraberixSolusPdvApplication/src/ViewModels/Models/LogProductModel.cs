/*
 * Log entry for a product, pairing a text time and message with the product's barcode, nullable Id
 * and name.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class LogProductModel
    {
        public string Time { get; set; }
        public string BarCode { get; set; }
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
    }
}
