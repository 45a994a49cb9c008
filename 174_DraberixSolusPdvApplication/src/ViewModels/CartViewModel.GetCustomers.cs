/*
 * Refreshes the cart's customer list from the customer service for the current company, sorted by
 * name, and copies the result into both the shared operation state and the view model's own
 * Customers collection. When the service returns null or no customers, the customers already held
 * in the state are kept and re-sorted, so an empty response does not wipe the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Fiscal.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core;
using Draberix.Payment.Application.Services;
using Microsoft.AspNetCore.SignalR.Client;
using System.Net.Http;
using Newtonsoft.Json;
using Draberix.Balance.Application.Services;
using Draberix.OrderCheck.Application.Services;
using System.Collections.Concurrent;
using Refit;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    /// <inheritdoc cref="BaseViewModel{T}" />
    /// <summary>
    /// Cart ViewModel.
    /// </summary>
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
        IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
		private async Task GetCustomersAsync()
		{
			// A missing SimplifiedId is sent as company 0.
			var customers =
				await _customerService.GetCustomers(OperationState.Company.SimplifiedId ?? 0);
			var customerModels = customers as CustomerModel[] ?? customers?.ToArray();

			List<CustomerModel> orderedCustomers;

			if (customerModels == null
				|| customerModels.Length <= 0)
			{
				// ToList copies the current entries before that collection is cleared below;
				// without this copy the fallback list would be emptied along with it.
				orderedCustomers =
					OperationState.Customers?.OrderBy(x => x.Name).ToList();
			}
			else
			{
				orderedCustomers = customerModels.OrderBy(x => x.Name).ToList();
			}

			if (OperationState.Customers != null)
			{
				OperationState.Customers?.Clear();
			}
			else
			{
				OperationState.Customers = new ObservableCollection<CustomerModel>();
			}

			Customers?.Clear();
			// Both collections receive the same ordered items; if there was nothing to fall back
			// on, both end up empty.
			orderedCustomers?.ForEach(OperationState.Customers.Add);
			orderedCustomers?.ForEach(Customers.Add);
		}
    }
}
