/*
 * Spreads one net discount or addition across sale items in proportion to each item's total. The
 * shares are written into the items in place, and any rounding remainder goes to the largest item
 * that received a share.
 */
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Application.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Fiscal.Infrastructure.Services 
{
    public class DiscountAdditionSplitResource : IDiscountAdditionSplitResource
    {
        /// <summary>
        /// Split discount or addition.
        /// </summary>
        /// <param name="discount">Discount</param>
        /// <param name="additionValue">Addition</param>
        /// <param name="items">Sale items</param>
        public void DiscountAdditionSplit(double discount, double additionValue, ref List<FiscalSaleItem> items)
        {
            List<FiscalSaleItem> sale = items;
            int index = 0;
            double greatestTotalValueItem = 0.0;
            double totalDiscount = 0;
            double discountAddition;

            // When both values are equal the net is zero and is treated as an addition.
            bool isDiscount = discount > additionValue;
            discountAddition = isDiscount ? discount - additionValue : additionValue - discount;

            if (sale.Any())
            {
                // For example, a discount of 1 over three items of 1 each gives about 33.33
                // percent, so each share rounds to 0.33.
                double percentageDiscountAddition = ((discountAddition * 100) / sale.Sum(n => n.TotalValue));
                for (int i = 0; i < sale.Count; i++)
                {
                    double discountItem = Math.Abs(Math.Round((sale[i].TotalValue * percentageDiscountAddition) / 100, 2, MidpointRounding.ToEven));
                    // Items whose share is 0.01 or less are left untouched and cannot receive the
                    // remainder.
                    if (discountItem > 0.01)
                    {
                        if (isDiscount)
                        {
                            sale[i].DiscountValue = discountItem;
                        }
                        else
                        {
                            sale[i].AdditionValue = discountItem;
                        }
                        totalDiscount += discountItem;
                        if (sale[i].TotalValue > greatestTotalValueItem)
                        {
                            greatestTotalValueItem = sale[i].TotalValue;
                            index = i;
                        }
                    }
                }

                // In the example the shares sum to 0.99, so about 0.01 goes to item 0, because
                // only a strictly greater total moves the index. If no item got a share, item 0
                // takes the whole net value.
                double diference = discountAddition - totalDiscount;
                if (isDiscount)
                    sale[index].DiscountValue += diference;
                else
                    sale[index].AdditionValue += diference;
            }
        }
    }
}
