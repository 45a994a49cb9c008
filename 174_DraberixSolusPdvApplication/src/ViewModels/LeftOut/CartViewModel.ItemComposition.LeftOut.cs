using MvvmCross.Base;
using MvvmCross.Plugin.Messenger;
using MvvmCross.IoC;
using Draberix.Erp.Hub.Model;
using Draberix.Payment.Application.Models;
using Draberix.Printer.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;
using Punchclock;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.ViewModels;
using static System.Environment;
using MvvmCross.Commands;
using Refit;
using ServiceChargeModel = Draberix.Solus.Pdv.Application.ViewModels.Models.ServiceChargeModel;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;
using OrderCheckModel = Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels.OrderCheckModel;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {

        /// <summary>
        /// Adds a composition item to the cart. The item is shown with a "+ " prefix and copies the
        /// product fields. It merges into a matching row or is appended with a one-based index.
        /// </summary>
        private async void AddItemCompositionToCart(ProductModel product)
        {
            var newCartItem = new CartModel
            {
                ProductCode = product.ProductCode,
                Name = $"+ {product.Name}",
                UnitPrice = product.Price,
                Quantity = product.Quantity,
                Notes = product.Notes,
                Barcode = product.Barcode,
                Ncm = product.Ncm,
                ProductPackage = product.ProductPackage,
                CategoryDescription = product.CategoryDescription,
                CompositionGroupCode = product.CompositionGroupCode,
                AmountMinSelection = product.AmountMinSelection,
                AmountMaxSelection = product.AmountMaxSelection,
                Composition = product.Composition,
                Favorite = product.Favorite,
                OrderBy = product.OrderBy,
                PrintGroupCode = product.PrintGroupCode,
                ReplicateCompositionGroup = product.ReplicateCompositionGroup,
                IsFractional = product.IsFractional,
                ProductGroupCode = product.ProductGroupCode,
                TaxRate = product.TaxRate,
                ProductStocks = product.ProductStocks,
                IpiRate = product.IpiRate,
                IcmsRate = product.IcmsRate,
                PisRate = product.PisRate,
                PisCofinsType = product.PisCofinsType,
                CofinsRate = product.CofinsRate,
                OriginType = product.OriginType,
                TaxationType = product.TaxationType,
                IsNotStock = product.IsNotStock,
                ProductType = product.Type,
                MainProductCode = product.MainProductCode,
            };

            newCartItem.Quantity = product.Quantity;
            // Totals must be computed before the service charges below, because percentage charges
            // on items are based on TotalPrice.
            newCartItem.UpdateItemTotals(newCartItem.UnitPrice, newCartItem.TaxRate);
            newCartItem.IsOfInterest = false;
            foreach (var scharge in ServiceCharges)
            {
                // Charges on items store either a fixed amount or a percentage of the item total.
                // For example, a TotalPrice of 20 with a Value of 10 gives 2.
                if (scharge.ApplyOnItems)
                {
                    newCartItem.ServiceCharges.Add(new CartModelServiceCharge
                    {
                        ServiceChargeEnum = scharge.Name,
                        ServiceChargeName = scharge.Name,
                        ServiceChargeCode = scharge.ServiceChargeCode,
                        ServiceChargeType = scharge.Type,
                        Value = scharge.Type == ServiceChargeAppDto.ServiceChargeType.Monetary
                            ? scharge.Value
                            : newCartItem.TotalPrice * (scharge.Value / 100),
                        Selected = scharge.StartAutomatic
                    });
                }

                // Charges at order level use the product price times the quantity. For example, a
                // price of 5, a quantity of 3 and a Value of 10 give 1.5. They are added to the
                // first order of the cart item.
                if (scharge.IsService)
                {
                    newCartItem.Orders.FirstOrDefault().ServiceCharges.Add(new OrderServiceChargesModel{ ServiceChargeEnum = scharge.Name, ServiceChargeCode = scharge.ServiceChargeCode, ServiceChargeType = scharge.Type, Value = scharge.Type == ServiceChargeAppDto.ServiceChargeType.Monetary ? scharge.Value : (product.Price * product.Quantity) * (scharge.Value / 100), Selected = scharge.StartAutomatic});
                }
                if (scharge.IsCouvert)
                {
                    newCartItem.Orders.FirstOrDefault().ServiceCharges.Add(new OrderServiceChargesModel { ServiceChargeEnum = scharge.Name, ServiceChargeCode = scharge.ServiceChargeCode, ServiceChargeType = scharge.Type, Value = scharge.Type == ServiceChargeAppDto.ServiceChargeType.Monetary ? scharge.Value : (product.Price * product.Quantity) * (scharge.Value / 100), Selected = scharge.StartAutomatic });
                }

            }

            // Fields of the product bound to the view are updated on the main thread.
            await MvxIoCProvider.Instance.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
            {
                product.IsOfInterest = false;
                product.CartQuantity = product.Quantity;
                product.ServiceCharges = ServiceCharges;
            });

            // A null cart is created lazily so the first item can be added.
            if (CartItems == null)
            {
                CartItems = new ObservableCollection<CartModel>();
            }


            // A merge only happens when a row with the same product and print group has an empty,
            // non-null composition. A null composition never matches, so such an item is always
            // appended.
            if (CartItems.Any(x => x.ProductCode == newCartItem.ProductCode && x.PrintGroupCode == newCartItem.PrintGroupCode && x.Composition?.Length == 0))
            {
                var index = CartItems.IndexOf(CartItems.First(l =>
                    l.ProductCode == newCartItem.ProductCode && l.PrintGroupCode == newCartItem.PrintGroupCode));

                CartItems[index].UpdateQuantity(newCartItem.Quantity);
                CartItems[index].UpdateObservations(newCartItem.Notes);
                CartItems[index].IsOfInterest = product.IsOfInterest;

                await MvxIoCProvider.Instance.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                {
                    // A merged quantity of zero or less removes the row. Otherwise the row is
                    // replaced by the new item. Both changes to the collection run on the main
                    // thread.
                    if (CartItems[index].Quantity <= 0)
                    {
                        CartItems.RemoveAt(index);
                    }
                    else
                    {
                        CartItems[index] = newCartItem;
                    }
                });
            }
            else
            {
                // The index is one-based. For example, with 3 rows the new row gets 4. The first
                // item of the first order gets the same index.
                newCartItem.Index = CartItems.Count + 1;
                newCartItem.Orders.FirstOrDefault().Items.FirstOrDefault().Index = CartItems.Count + 1;
                
                await MvxIoCProvider.Instance.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() =>
                {
                    CartItems.Add(newCartItem);
                    product.IsOfInterest = false;
                    // Other listeners are told about the new row only when a row is appended, not
                    // when it is merged.
                    MvxIoCProvider.Instance.Resolve<IMvxMessenger>().Publish(new AddItemToCartMessage(this, newCartItem, true));
                });

            }
        }
    }
}
