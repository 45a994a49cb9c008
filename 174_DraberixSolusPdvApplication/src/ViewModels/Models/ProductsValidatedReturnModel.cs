/*
 * Splits a validation result into accepted products and log entries for rejected ones.
 */
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductsValidatedReturnModel
    {
        public List<ProductModel> ValidatedProducts { get; set; }
        public List<LogProductModel> InvalidatedProductsLog { get; set; }
    }
}
