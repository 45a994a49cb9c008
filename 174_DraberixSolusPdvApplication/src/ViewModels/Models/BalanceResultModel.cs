/*
 * Holds a weighing result: a status code, a message and a decimal weight.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class BalanceResultModel
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public decimal WeightValue { get; set; }
    }
}
