/*
 * Declares loading a company's promotions, matching them against cart items into CartItemPromotion
 * entries, and totalling those entries as a double.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IPromotionService
    {
        Task<IEnumerable<PromotionModel>> GetPromotions(int companyId, IObserver<IEnumerable<PromotionModel>> observer = null);

		Task<List<CartItemPromotion>> CheckPromotions(List<PromotionModel> promotions, List<CartModel> cartItems);

		/// <summary>
		/// Because the list is a ref parameter, an implementation cannot be declared async and must
		/// build its Task another way; it may also replace the caller's list variable.
		/// </summary>
		Task<double> CalculatePromotions(ref List<CartItemPromotion> currentPromotions);
    }
}
