namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    /// <summary>
    /// Last scale reading taken for a product, kept in the operation state until the line is added.
    /// </summary>
    public class ProductBalanceResultModel
    {
        public ProductModel Product { get; set; }
        public BalanceResultModel BalanceResult { get; set; }
    }
}
