/*
 * Command handlers for the point-of-sale cart view model: selecting cart and combo items, reading
 * a weight from the scale, adding items to a combo being built or to a combo step being altered,
 * cancelling one or all cart items, and merging an altered step back into the combo. The handlers
 * share state held on the partial class, such as CartComboItems, CartComboStepItems, the current
 * and altered step, the selected-item counters and the visibility flags. The add handlers check
 * the step's MaxQuantity and its repeat rule, and show a timed alert when a choice is refused.
 * They then refresh the values and the command availability. The cancel handlers check the
 * operator's permission first and show the permission prompt when it is denied; otherwise they
 * save an operation event, log it and open reason selection.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
	public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>,
		IObserver<IEnumerable<PromotionModel>>,
		IObserver<IEnumerable<PrinterModel>>,
		IObserver<IEnumerable<ServiceChargeModel>>,
		INotificationScreen<string>
	{
		#region Commands

		/// <summary>
		/// This always returns true, so it never disables the command; its real effect is
		/// recomputing ItemIsNotComboOrComposition, and it does that only when both the argument
		/// and ItemCartModelSelected are non-null.
		/// </summary>
		public bool CanExecuteSelectItemToCartCommand(CartModel product)
		{
			if (product != null && ItemCartModelSelected != null)
				ItemIsNotComboOrComposition = !ItemCartModelSelected.IsCombo && !ItemCartModelSelected.IsComposition && !ItemCartModelSelected.IsItemAlreadyAdded;

			return true;
		}

		public bool CanExecuteSelectItemToComboCartCommand(ProductComboStepItem product)
		{
			return ComboGrid;
		}

		public bool CanExecuteSelectItemToComboStepCartCommand(ProductComboStepItem product)
		{
			return StepComboGrid;
		}

		/// <summary>
		/// On any exception from the scale, the error is logged and a result with Code 0 and
		/// WeightValue 0 is returned, so callers always receive a result and never an exception.
		/// </summary>
		private async Task<BalanceResultModel> ExecuteAddItemGetWeightToCart()
		{
			try
			{
				return await _balanceService.CatchWeight(OperationState.Pos).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				_logService.LogException(ex, OperationState.Pos.Code, "Falha comunicação balança");

				return new BalanceResultModel()
				{
					Code = 0,
					Message = "Falha de Dispositivo!",
					WeightValue = 0m
				};
			}
		}

		private async Task ExecuteAddItemToComboCart(ProductComboStepItem comboStepItem)
		{
			// The first snapshot matches the product across every step of the combo, while the
			// second counts only the current step. Both are taken before the add below, so their
			// counts exclude the item being added now.
			var itemComboStepList = CartComboItems.Where(n => n.ProductId == comboStepItem.ProductId).ToList();
			var itemComboList = CartComboItems.Where(n => n.StepId == CurrentProductComboStep.Id).ToList();

			AddOrRemoveItemOk = true;

			// The item is added when the product is not yet in the combo, or when the step allows
			// repeats, and only while the step's count is below MaxQuantity. The counter becomes
			// the pre-add step count plus one, so one existing item becomes 2.
			if ((itemComboStepList.Count > 0 && CurrentProductComboStep.CanRepeatSameItem == true) || itemComboStepList.Count < 1)
			{
				if (CurrentProductComboStep.MaxQuantity > TotalItemSelectedCurrentStep)
				{
					// Index takes the count before the add, and each note is copied with a red
					// border when required and white otherwise.
					CartComboItems.Add(new ProductComboStepItem()
					{
						Index = CartComboItems.Count,
						ProductId = comboStepItem.ProductId,
						Id = comboStepItem.Id,
						StepId = CurrentProductComboStep.Id,
						ProductName = comboStepItem.ProductName,
						ProductShortName = comboStepItem.ProductShortName,
						SellPrice = comboStepItem.SellPrice,
						ImageUrl = comboStepItem.ImageUrl,
						Image = comboStepItem.Image,
						Position = CurrentProductComboStep.Position,
						ProductNoteList = comboStepItem.ProductNoteList?.Select(n => new ProductNote()
						{
							Id = n.Id,
							IsRequired = n.IsRequired,
							ProductNoteId = n.ProductNoteId,
							ProductNoteName = n.ProductNoteName,
							ProductNoteType = n.ProductNoteType,
							BorderColor = n.IsRequired ? "Red" : "White"
						}).ToList()
					});

					TotalItemSelectedCurrentStep = itemComboList.Count + 1;
				}
			}

			if (CurrentProductComboStep.MaxQuantity > 1 && TotalItemSelectedCurrentStep > 0)
			{
				QuantityItemStepCombo = true;
			}

			// The check counts this click even if nothing was added. For example, with MaxQuantity
			// 2 and one item already in the step, 2 <= 2 enters the branch: a repeated item raises
			// the alert, and otherwise the flow moves on to the last-step logic.
			if (CurrentProductComboStep.MaxQuantity <= itemComboList.Count + 1)
			{
				if (((bool)!CurrentProductComboStep.CanRepeatSameItem && itemComboStepList.Count >= 1))
				{
					AlertMessage = "Não é permitido escolher o mesmo item neste passo!";
					await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
					// The alert stays visible while this loop blocks the running thread for about
					// two seconds, and then it is cleared.
					for (int i = 0; i < 2; i++)
						Thread.Sleep(1000);
					TemporaryAlert = false;
				}
				else
				{
					CanExecuteGoNextStep();
					CanExecuteAddComboToCart();
					await GoLastComboStep(false, true);
				}
			}
			else if (((bool)!CurrentProductComboStep.CanRepeatSameItem && itemComboStepList.Count >= 1))
			{
				AlertMessage = "Não é permitido escolher o mesmo item neste passo!";
				await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
				for (int i = 0; i < 2; i++)
					Thread.Sleep(1000);
				TemporaryAlert = false;
			}

			// Values and command states are refreshed on every path, including after a refused
			// choice.
			await RefreshValues().ConfigureAwait(false);

			CanExecuteGoNextStep();
			CanExecuteAddComboToCart();
		}

		private async Task ExecuteAddItemToAlterComboCart(ProductComboStepItem comboStepItem)
		{
			// These are pre-add snapshots taken from the step being altered: the first holds
			// entries of the same product, and the second holds every entry of that step.
			var itemStepAlterList = CartComboStepItems.Where(n => n.ProductId == comboStepItem.ProductId).ToList();
			var itemComboStepList = CartComboStepItems.ToList();

			AddOrRemoveItemOk = true;

			if (CurrentAlterComboStep.MaxQuantity > 1 && TotalItemSelectedCurrentAlterStep > 0)
			{
				QuantityItemStepCombo = true;
			}

			// The strict comparison trips only when one more item would exceed the limit. For
			// example, MaxQuantity 2 with 2 items gives 2 < 3, which returns early for a permitted
			// item. A refused repeat shows its alert and falls through, but the add condition
			// below then rejects it.
			if (CurrentAlterComboStep.MaxQuantity < itemComboStepList.Count + 1)
			{
				if (((bool)!CurrentAlterComboStep.CanRepeatSameItem && itemStepAlterList.Count >= 1))
				{
					AlertMessage = "Não é permitido escolher o mesmo item neste passo!";
					await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
					for (int i = 0; i < 2; i++)
						Thread.Sleep(1000);
					TemporaryAlert = false;
				}
				else
				{
					AlertMessage = "Numero total de itens desse passo ja selecionados! \n Exclua itens do carrinho ou confirme a alteração";
					await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
					for (int i = 0; i < 2; i++)
						Thread.Sleep(1000);
					TemporaryAlert = false;
					return;
				}
			}
			else if (((bool)!CurrentAlterComboStep.CanRepeatSameItem && itemStepAlterList.Count >= 1))
			{
				AlertMessage = "Não é permitido escolher o mesmo item neste passo!";
				await Task.Factory.StartNew(() => TemporaryAlert = true).ConfigureAwait(false);
				for (int i = 0; i < 2; i++)
					Thread.Sleep(1000);
				TemporaryAlert = false;
			}

			if ((itemStepAlterList.Count > 0 && CurrentAlterComboStep.CanRepeatSameItem == true) || itemStepAlterList.Count < 1)
			{
				CartComboStepItems.Add(new ProductComboStepItem()
				{
					Index = CartComboStepItems.Count,
					ProductId = comboStepItem.ProductId,
					Id = comboStepItem.Id,
					StepId = CurrentAlterComboStep.Id,
					ProductName = comboStepItem.ProductName,
					ProductShortName = comboStepItem.ProductShortName,
					SellPrice = comboStepItem.SellPrice,
					ImageUrl = comboStepItem.ImageUrl,
					Image = comboStepItem.Image,
					Position = CurrentAlterComboStep.Position,
					ProductNoteList = comboStepItem.ProductNoteList?.Select(n => new ProductNote()
					{
						Id = n.Id,
						IsRequired = n.IsRequired,
						ProductNoteId = n.ProductNoteId,
						ProductNoteName = n.ProductNoteName,
						ProductNoteType = n.ProductNoteType,
						BorderColor = n.IsRequired ? "Red" : "White"
					}).ToList()
				});

				TotalItemSelectedCurrentAlterStep = itemComboStepList.Count + 1;
			}

			CanExecuteAddComboToCart();
			CanExecuteConfirmAlterStepCombo();

			// Once the counter reaches the maximum, it is reset and the altered step is merged
			// back into the combo without a separate confirm.
			if(CurrentAlterComboStep.MaxQuantity <= TotalItemSelectedCurrentAlterStep)
			{
				TotalItemSelectedCurrentAlterStep = 0;
				await ExecuteConfirmAlterStepCombo();
			}
		}


		/// <summary>
		/// Items that are already cancelled are ignored.
		/// </summary>
		private async Task ExecuteRemoveFromCartCommand(CartModel obj)
		{
			if (obj.IsCanceled)
				return;

			TypePermissionSelected = CollaboratorPermissionType.CanCancelOrderCheckItem;
			Title = "Cancelar item";

			// Here reason selection is prepared before the permission check, so it is set up even
			// when the permission prompt is shown next.
			if(!obj.IsOrderCheckItem && obj.OrderCheckItemId != Guid.Empty)
			{
				ItemCartModelSelected = obj;
				PrepareOperationReasonSelect(OperationReasonType.CancelItem);
			}

			if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
			{
				ItemCartModelSelected = obj;
				OperatorPermissionIsVisible = true;
				IsLoading = false;
			}
			else
			{
				await ExecuteSaveOperationEvent();

				ItemCartModelSelected = obj;

				_logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);

				PrepareOperationReasonSelect(OperationReasonType.CancelItem);
			}

			// Totals are recomputed on every path, including when the permission prompt was shown.
			await Task.Run(()=> RefreshValues()).ConfigureAwait(false);
		}

		private async Task ExecuteSelectItemToCart(CartModel obj)
		{

			// An item is selectable when it is not an order-check item, when it is printed and
			// active, or when it is neither cancelled nor active.
			if (!obj.IsOrderCheckItem || (obj.PrintOut && obj.IsActive) || ((!obj.IsCanceled && !obj.IsActive)))
			{
				// Items priced below 0.01 that are not composition members show "0.00" and do not
				// enable AddRemoveItemCart.
				if (obj.SellValue < 0.01 && !obj.ProductIsCompositionMember)
				{
					TypedValue = "0.00";
				}
				else
				{
					TypedValue = obj.Quantity.ToString();
					AddRemoveItemCart = true;
				}

				ItemCartModelSelected = obj;
				// Quantity and fractioning are kept in fields for the quantity commands evaluated
				// just below.
				_quantityItemSelected = obj.Quantity;
				ItemObservation = ItemCartModelSelected.Observation;
				_canBeFractionated = obj.ProductUnitCanBeFractioned;
				PressedProduct = null;
				ProductNoteGridIsVisible = obj.ProductNotes?.Count > 0;

				await Task.Delay(1);

				// Command availability is re-evaluated only after the selection state has been
				// set.
				CanExecuteSelectItemToCartCommand(obj);
				CanExecuteRemoveQuantityFromCartCommand();
				CanExecuteAddOrRemoveItemCommand();
			}
		}

		private async Task ExecuteSelectItemToComboCart(ProductComboStepItem obj)
		{
			// Selection only applies while the combo grid is active.
			if (ComboGrid)
			{
				ItemCartComboModelSelected = obj;
				ItemObservation = ItemCartComboModelSelected.Observation;
				ProductNoteGridIsVisible = ItemCartComboModelSelected.ProductNoteList?.Count > 0;
				AddObservationItemComboCart = true;

				CanExecuteAddOrRemoveItemCommand();

				await Task.Delay(1);
			}
		}

		private async Task ExecuteCleanCartCommand()
		{
			// The handler proceeds when the order check is hidden, when it has active items, or
			// when the cart holds items.
			if (!OrderCheckIsVisible || CartItemsCurrentOrderCheck.Any(n => n.IsActive) || CartItems.Count > 0)
			{
				Title = "Cancelar todos os itens";

				TypePermissionSelected = CollaboratorPermissionType.CanCancelOrderCheckItem;

				if (!await _operatorPermissionService.CheckTheOperatorPermission(OperationState.CurrentCollaborator, TypePermissionSelected))
				{
					OperatorPermissionIsVisible = true;
					IsLoading = false;
					return;
				}

				await ExecuteSaveOperationEvent();

				_logService.LogOperatorPermission(TypePermissionSelected.ToString(), OperationState.Pos.Code, OperationState.CurrentCollaborator.OperatorLogin);

				PrepareOperationReasonSelect(OperationReasonType.CancelItem);
			}
		}

		/// <summary>
		/// The combo is rebuilt by copying it, clearing it, dropping the altered step's old
		/// entries, appending the new step items, sorting by Position and renumbering Index from 1.
		/// For example, A(pos 1) and B(pos 2) with B replaced by B1 and B2 gives A=1, B1=2, B2=3.
		/// </summary>
		private async Task ExecuteConfirmAlterStepCombo()
		{
			var list = new List<ProductComboStepItem>();
			// The copy is taken before Clear, because Clear empties the same collection being
			// read.
			CartComboItems.ToList().ForEach(list.Add);
			CartComboItems?.Clear();
			list.RemoveAll(n => n.StepId == CurrentAlterComboStep.Id);

			if (CartComboStepItems?.Count > 0)
				CartComboStepItems.ToList().ForEach(list.Add);

			var x = 1;
			foreach (var i in list.OrderBy(n => n.Position).ToList())
			{
				i.Index = x;
				CartComboItems.Add(i);
				x++;
			}

			// The step-edit panel and the step grid are hidden once the merge is done.
			ComboStepEditIsVisible = false;
			StepComboGrid = false;
			await Task.Delay(2);
		}

		#endregion Commands
	}
}
