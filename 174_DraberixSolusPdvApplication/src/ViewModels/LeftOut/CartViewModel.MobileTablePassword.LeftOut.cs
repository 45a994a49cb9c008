using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Draberix.Printer.Application.Services;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {
		/// <summary>
		/// Opens the current table check for mobile use: refuses blocked or linked checks, reuses
		/// or saves an open check with its password, or creates a new open check.
		/// </summary>
		private async Task OnTryOpenOrderCheckMobileTablePasswordTask()
		{
			this.IsLoading = true;
			// A check counts as linked only when OrderCheckCodesLinked holds at least one code; a
			// null list is not linked.
			bool flag = this.OperationState.CurrentOrderCheck != null && this.OperationState.CurrentOrderCheck.OrderCheckCodesLinked?.Count > 0;
			if (this.OperationState.CurrentOrderCheck != null && this.OperationState.CurrentOrderCheck.IsBlocked || flag)
			{
				// The refusal clears IsLoading and skips the reset at the end, and the
				// current check is cleared.
				this.MessageOrderCheckNotExists = true;
				this.OperationState.CurrentOrderCheck = null;
				this.IsLoading = false;
				return;
			}
			else if (this.OperationState.CurrentOrderCheck != null && ((this.OperationState.CurrentOrderCheck.Items != null && this.OperationState.CurrentOrderCheck.Items.Any<OrderCheckItemModel>()) || this.OperationState.CurrentOrderCheck.Status == Status.Idle))
			{
				this.AlertMessage = string.Format("Mesa {0} Aberta !", this.OperationState.CurrentOrderCheck.OrderCheckCode);
				// An existing password is kept; a new one is generated only when it is null or
				// empty, so reopening never changes the password shown to guests.
				this.OperationState.CurrentOrderCheck.TablePassword = ((!string.IsNullOrEmpty(this.OperationState.CurrentOrderCheck.TablePassword)) ? this.OperationState.CurrentOrderCheck.TablePassword : (await this._orderCheckService.GenerateOrderCheckPassword()));
				// The stored password is encrypted; only the decrypted text is shown on screen.
				this.TablePasswordConsult = this._encryptionValidator.DecryptString(this.OperationState.CurrentOrderCheck.TablePassword, null);
				// The operator is the seller's login when the POS asks for a seller, otherwise the
				// collaborator's login; a missing seller yields a null login.
				OrderCheckRequestModel request = this._orderCheckService.FillOrderCheckRequest(this.OperationState.CurrentOrderCheck, null, this.OperationState.PrinterModels.FirstOrDefault<PrinterModel>((PrinterModel w) => w.Type == 2), this.OperationState.Pos.OrderOriginName, this.OperationState.Company.TradingName, this.OperationState.Pos.Code, (this.OperationState.Pos.AskSeller != null && this.OperationState.Pos.AskSeller.Value) ? this.OperationState.CurrentSeller?.OperatorLogin : this.OperationState.CurrentCollaborator.OperatorLogin, !string.IsNullOrEmpty(this.OperationState.Company.Parameterization.TicketGateModelId), this.OperationState.Company.Parameterization.IsEasyChoppEnabled, this.OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled, true);
				await this._orderCheckService.SaveOrderCheck(request, this.OperationState.UrlOrderCheckApi, this.OperationState.IsLocalOrderCheckService, false);
				this.CurrentOrderTablePasswordMobileIsVisible = true;
				this.CurrentOpenOrderTablePassword = string.Format("Mesa {0}   Senha: {1}", this.OperationState.CurrentOrderCheck.OrderCheckCode, this.TablePasswordConsult);
			}
			else
			{
				// A new check always uses the collaborator's login and passes false where the path
				// above passes whether a ticket gate model is set.
				OrderCheckRequestModel request = this._orderCheckService.FillOrderCheckRequest(this.OperationState.CurrentOrderCheck, null, this.OperationState.PrinterModels.FirstOrDefault<PrinterModel>((PrinterModel w) => w.Type == 2), this.OperationState.Pos.OrderOriginName, this.OperationState.Company.TradingName, this.OperationState.Pos.Code, this.OperationState.CurrentCollaborator.OperatorLogin, false, this.OperationState.Company.Parameterization.IsEasyChoppEnabled, this.OperationState.Company.Parameterization.IsPosPaidEasyChoppEnabled, true);
				IOrderCheckService orderCheckService = this._orderCheckService;
				OrderCheckRequestModel request2 = request;
				int simplifiedId = this.OperationState.Company.SimplifiedId.GetValueOrDefault();
				Guid? id = this.OperationState.Pos.Id;
				// A missing POS id is sent as Guid.Empty, and a missing simplified company id as
				// 0.
				if (await orderCheckService.SaveOrderCheckOpen(request2, simplifiedId, (id != null) ? id.GetValueOrDefault() : Guid.Empty, this.OperationState.UrlOrderCheckApi, null, this.OperationState.IsLocalOrderCheckService))
				{
					// The password is shown only when a current check exists; the result reports
					// success but the check itself may be null.
					if (this.OperationState.CurrentOrderCheck != null)
					{
						this.TablePasswordConsult = this._encryptionValidator.DecryptString(this.OperationState.CurrentOrderCheck.TablePassword, null);
						this.CurrentOpenOrderTablePassword = "Mesa " + this.OperationState.CurrentOrderCheck.OrderCheckCode + "   Senha: " + this.TablePasswordConsult;
					}
					this.CurrentOrderTablePasswordMobileIsVisible = true;
				}
				else
				{
					this.AlertMessage = string.Format("Erro ao tentar abrir Mesa {0}", this.OperationState?.CurrentOrderCheck?.OrderCheckCode);
					this.IsLoading = false;
					// On failure, the alert stays up for about three seconds before the shared
					// reset below clears it.
					await Task.Factory.StartNew<bool>(() => true).ConfigureAwait(false);
					for (int i = 0; i < 3; i++)
					{
						Thread.Sleep(1000);
					}
				}
			}
			this.TemporaryAlert = false;
			this.TypedIntValue = "";
			this.IsLoading = false;
		}
    }
}
