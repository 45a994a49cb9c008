/*
 * Builds cancellation print jobs for a sale's items and passes them to the remote printing
 * pipeline. SendPrintingOrderCancelAsync walks the items and matches each item's linked printers
 * against the supplied printer list. It groups items into one Cancel package per printer and order
 * origin. Each package carries header data from the POS, the operator and the caller's arguments,
 * plus one RemotePrintingItem per matching item. If at least one package results, the packages go
 * to SaveRemotePrintingPackages; if none do, RetryRemotePrintingPackages is awaited instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Newtonsoft.Json;
using Draberix.Solus.Pdv.Application.Services;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public partial class RemotePrintingService : IRemotePrintingService
    {
		/// <summary>
		/// isOrder and couponNumber only shape the package title. observation, passwordOrder and
		/// consumerName are copied unchanged onto every package, and a null currentOperator.Id
		/// becomes Guid.Empty.
		/// </summary>
		public async Task SendPrintingOrderCancelAsync(
			PosModel pos,
			List<SaleItemModel> items,
			List<PrinterModel> printers,
			bool isOrder,
			int couponNumber,
			CollaboratorModel currentOperator,
			DateTime movementDate,
			string observation,
			string passwordOrder,
			string consumerName)
		{
			// The first pass matches links against this origin. When it is null, the first pass is
			// skipped, so links with no origin are handled only by the second pass.
			string posOrigin = pos.OrderOriginName;

			var packages = new List<RemotePrintingPackage>();
			// OrderBy on a bool puts false before true, so items not split on sale are added to
			// each package ahead of split ones. OrderBy is stable, so items keep their input order
			// within each group.
			foreach (var item in items.OrderBy(n => n.IsSplitOnSale))
			{
				// A null ProductPrinters leaves this null, and the lifted comparison null > 0 is
				// false, so such items skip the pass. Links with an empty PrinterTypeName are
				// ignored.
				var productPrinters = item.ProductPrinters?.Where(n => n.OrderOriginName == posOrigin && !string.IsNullOrEmpty(n.PrinterTypeName))?.ToList();
				if (productPrinters?.Count > 0 && posOrigin != null)
				{
					foreach (var printer in productPrinters)
					{
						// A link produces nothing if its printer id is absent from printers, or if
						// its printer type uppercases to TELA, so "tela" is skipped as well.
						var printerObj = printers.FirstOrDefault(n => n.Id == printer.PrinterId);
						if (printerObj == null || printerObj.PrinterTypeName.ToUpper() == "TELA")
							continue;

						// Packages are keyed by printer id plus origin. The first item for a pair
						// creates the package, and later items for the same pair are appended in
						// the else branch. For example, items A and B both linked to printer P
						// under origin X give one package for P with two items.
						if (packages.Count == 0 || packages.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && n.Origin == printer.OrderOriginName) == null)
						{
							// The title is "Pedido" for orders and "Cupom" when a SAT, Draberix
							// service or NFC-e device is present. Otherwise it is "Cupom
							// Gerencial". Format "##,##" groups digits with the current culture's
							// separator, so 12345 gives "12,345" under en-US. A coupon number of 0
							// gives an empty number.
							packages.Add(new RemotePrintingPackage
							{
								Title = isOrder
									? "Pedido : " + couponNumber.ToString("##,##")
									: pos.IsSatDeviceInstalled.GetValueOrDefault() || pos.IsDraberixServiceInstalled.GetValueOrDefault() || pos.IsNfceInstalled.GetValueOrDefault()
										? "Cupom : " + couponNumber.ToString("##,##")
										: "Cupom Gerencial : " + couponNumber.ToString("##,##"),
								PackageType = PackageTypes.Cancel,
								Origin = printer.OrderOriginName,
								OperatorId = currentOperator.Id ?? Guid.Empty,
								CreatedBy = currentOperator.OperatorLogin,
								CreatedOn = DateTime.Now,
								MovementDate = movementDate,
								PosCode = pos.Code,
								PosName = pos.Name,
								Printer = printerObj,
								Observation = observation,
								PasswordOrder = passwordOrder,
								ConsumerName = consumerName,
								IsCancel = true,
								Items = new List<RemotePrintingItem>
								{
									new RemotePrintingItem
									{
										// ComboQuantity is kept only for combo or composition
										// items and is 0 otherwise. ProductNoteList stays null
										// when the item has no notes.
										Observation = item.Observation,
										ProductCodeBar = item.ProductBarCode,
										ProductName = item.ProductShortName,
										Quantity = item.Quantity,
										ComboName = item.ComboName,
										ComboObservation = item.ComboObservation,
										ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
										ComboId = item.ComboId,
										IsSplitOnSale = item.IsSplitOnSale,
										ProductNoteList = item.ProductNotes?.Select(n => new ProductNote
										{
											Id = n.Id,
											IsRequired = n.IsRequired,
											ProductNoteId = n.ProductNoteId,
											ProductNoteName = n.ProductNoteName,
											ProductNoteType = n.ProductNoteType
										}).ToList()
									}
								}
							});
						}
						else
						{
							var package = packages.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && n.Origin == printer.OrderOriginName);
							if (package == null)
								continue;
							package.Items.Add(new RemotePrintingItem
							{
								Observation = item.Observation,
								ProductCodeBar = item.ProductBarCode,
								ProductName = item.ProductShortName,
								Quantity = item.Quantity,
								ComboName = item.ComboName,
								ComboObservation = item.ComboObservation,
								ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
								ComboId = item.ComboId,
								IsSplitOnSale = item.IsSplitOnSale,
								ProductNoteList = item.ProductNotes?.Select(n => new ProductNote
								{
									Id = n.Id,
									IsRequired = n.IsRequired,
									ProductNoteId = n.ProductNoteId,
									ProductNoteName = n.ProductNoteName,
									ProductNoteType = n.ProductNoteType
								}).ToList()
							});
						}
					}
				}

				// Second pass: links with no origin, taken whatever the POS origin is. An item
				// linked to the same printer both with and without an origin lands in two separate
				// packages.
				var productPrintersNull = item.ProductPrinters?.Where(n => string.IsNullOrEmpty(n.OrderOriginName) && !string.IsNullOrEmpty(n.PrinterTypeName))?.ToList();
				if (productPrintersNull?.Count > 0)
				{
					foreach (var printer in productPrintersNull)
					{
						var printerObj = printers.FirstOrDefault(n => n.Id == printer.PrinterId);
						if (printerObj == null || printerObj.PrinterTypeName.ToUpper() == "TELA")
							continue;

						// Here the key is the printer id with a null origin, so these packages
						// never merge with the origin-bound packages from the first pass.
						if (packages.Count == 0 || packages.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && n.Origin == null) == null)
						{
							packages.Add(new RemotePrintingPackage
							{
								Title = isOrder
									? "Pedido : " + couponNumber.ToString("##,##")
									: pos.IsSatDeviceInstalled.GetValueOrDefault() || pos.IsDraberixServiceInstalled.GetValueOrDefault() || pos.IsNfceInstalled.GetValueOrDefault()
										? "Cupom : " + couponNumber.ToString("##,##")
										: "Cupom Gerencial : " + couponNumber.ToString("##,##"),
								PackageType = PackageTypes.Cancel,
								Origin = printer.OrderOriginName,
								OperatorId = currentOperator.Id ?? Guid.Empty,
								CreatedBy = currentOperator.OperatorLogin,
								CreatedOn = DateTime.Now,
								Observation = observation,
								PasswordOrder = passwordOrder,
								ConsumerName = consumerName,
								MovementDate = movementDate,
								PosCode = pos.Code,
								PosName = pos.Name,
								Printer = printerObj,
								IsCancel = true,
								Items = new List<RemotePrintingItem>
								{
									new RemotePrintingItem
									{
										// Same item mapping as the first pass, so new fields must
										// be added to all four item initializers.
										Observation = item.Observation,
										ProductCodeBar = item.ProductBarCode,
										ProductName = item.ProductShortName,
										Quantity = item.Quantity,
										ComboName = item.ComboName,
										ComboObservation = item.ComboObservation,
										ComboId = item.ComboId,
										ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
										IsSplitOnSale = item.IsSplitOnSale,
										ProductNoteList = item.ProductNotes?.Select(n => new ProductNote
										{
											Id = n.Id,
											IsRequired = n.IsRequired,
											ProductNoteId = n.ProductNoteId,
											ProductNoteName = n.ProductNoteName,
											ProductNoteType = n.ProductNoteType
										}).ToList()
									}
								}
							});
						}
						else
						{
							var package = packages.FirstOrDefault(n => n.Printer.Id == printer.PrinterId && n.Origin == null);
							if (package == null)
								continue;
							package.Items.Add(new RemotePrintingItem
							{
								Observation = item.Observation,
								ProductCodeBar = item.ProductBarCode,
								ProductName = item.ProductShortName,
								Quantity = item.Quantity,
								ComboName = item.ComboName,
								ComboObservation = item.ComboObservation,
								ComboId = item.ComboId,
								ComboQuantity = item.IsCombo || item.IsComposition ? item.ComboQuantity : 0,
								IsSplitOnSale = item.IsSplitOnSale,
								ProductNoteList = item.ProductNotes?.Select(n => new ProductNote
								{
									Id = n.Id,
									IsRequired = n.IsRequired,
									ProductNoteId = n.ProductNoteId,
									ProductNoteName = n.ProductNoteName,
									ProductNoteType = n.ProductNoteType
								}).ToList()
							});
						}
					}
				}
			}
			// sendPackages holds the same package objects as packages, in creation order.
			var sendPackages = new List<RemotePrintingPackage>();
			if (packages.Count > 0)
				packages.ForEach(sendPackages.Add);

			// An empty result still awaits RetryRemotePrintingPackages rather than returning with
			// nothing done. This happens, for example, when every linked printer is missing or of
			// type TELA.
			if (sendPackages.Count > 0)
				await SaveRemotePrintingPackages(sendPackages).ConfigureAwait(false);
			else
				await RetryRemotePrintingPackages().ConfigureAwait(false);
		}
	}
}
