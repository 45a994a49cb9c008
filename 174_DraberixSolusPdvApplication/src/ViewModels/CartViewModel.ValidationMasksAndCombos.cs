/*
 * Decides which marketing classifications can be offered, merges product notes down a
 * classification's parent chain, masks a CPF or CNPJ document number, resets the cart's display
 * and command state, and walks a selected combo through its steps. CheckValidClassifications and
 * CheckProductNotesClassifications both recurse over _allMarketingClassifications, one downward
 * through children and one upward through parents. The combo step methods feed notes from
 * CheckProductNotesClassifications into each step item, then fill ProductsComboStepItemList or
 * ProductsAlterComboStepItemList for the view. Single-choice mandatory steps are added to
 * CartComboItems automatically until a step needs the operator to choose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Erp.Hub.Model;
using Draberix.Fiscal.Application.Services;
using Draberix.OrderCheck.Application.Services;
using Draberix.Payment.Application.Models;
using Draberix.Payment.Application.Services;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using ServiceChargeModel = Draberix.Solus.Pdv.Application.ViewModels.Models.ServiceChargeModel;
using ProductNote = Draberix.Solus.Pdv.Application.ViewModels.Models.ProductNote;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
        IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>,
        IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {

        #region [ Validations ]

        /// <summary>
        /// Marks a classification as valid when it, or any descendant, has at least one usable
        /// product, and returns the same list it was given with the new ids appended. A missing Id
        /// is stored as Guid.Empty, so all classifications without an Id share one entry.
        /// </summary>
        private List<Guid> CheckValidClassifications(MarketingClassificationModel classification, List<Guid> validated, bool isOrder)
        {
            // Skipping ids already in the list stops a subtree from being checked or added twice
            // across calls.
            if (validated.Contains(classification.Id ?? Guid.Empty)) return validated;

            var rootChildren = _allMarketingClassifications.Where(n => n.ParentId == classification.Id).ToList();

            // A classification with no children is a leaf, so it is judged by its own products
            // rather than by its children.
            if (!rootChildren.Any())
            {
                // Outside an order only products with IsFiscalOk count. _allProductsValidated may
                // be null, which leaves itemsToValidate null and the leaf unmarked.
                var itemsToValidate = !isOrder ? _allProductsValidated?.Where(n => (n.IsFiscalOk) && n.MarketingClassificationId == classification.Id).ToList() :
                                                 _allProducts.Where(n => n.MarketingClassificationId == classification.Id).ToList();

                if (itemsToValidate != null && itemsToValidate.Any())
                {
                    // The availability check is awaited synchronously, so this method blocks until
                    // the product service returns the filtered list.
                    itemsToValidate = _productService.CheckProductAvailabilityPeriod(itemsToValidate).GetAwaiter().GetResult();

                    if (itemsToValidate.Any())
                        validated.Add(classification.Id ?? Guid.Empty);
                }
            }
            else
            {
                // A parent becomes valid as soon as one child is valid. The break stops at the
                // first valid child, so later siblings are left unchecked in this call.
                foreach (var itemRoot in rootChildren)
                {
                    validated = CheckValidClassifications(itemRoot, validated, isOrder);

                    if (validated.Contains(itemRoot.Id ?? Guid.Empty))
                    {
                        validated.Add(classification.Id ?? Guid.Empty);
                        break;
                    }
                }
            }

            return validated;
        }

        /// <summary>
        /// Collects the notes of a classification together with the notes of all its ancestors,
        /// resolved from the top of the chain down. Returns null when the classification is null,
        /// or when no level along the chain has notes.
        /// </summary>
        private IEnumerable<ProductNote> CheckProductNotesClassifications(MarketingClassificationModel classification)
        {
            if (classification is null)
                return null;

            var rootParent = _allMarketingClassifications
                .FirstOrDefault(n => n.Id == classification.ParentId);

            if (rootParent is null)
                return classification.ProductNotes;

            var rootNotes = classification.ProductNotes;
            // Recursing first means rootNotesParent already holds the merged notes of the whole
            // ancestor chain above this classification.
            var rootNotesParent = CheckProductNotesClassifications(rootParent);

            if (rootNotesParent is { })
            {
                if (rootNotes is { })
                {
                    var combinedNotes = new List<ProductNote>();
                    rootNotes.ToList().ForEach(combinedNotes.Add);

                    foreach (var itemRoot in rootNotesParent)
                    {
                        // On a name clash the child's note is kept. For example, child notes {A,
                        // B} and parent notes {B, C} give {A, B, C}, with B taken from the child.
                        if (!combinedNotes.Exists(n => n.ProductNoteName == itemRoot.ProductNoteName))
                            combinedNotes.Add(itemRoot);
                    }

                    return combinedNotes;
                }

                return rootNotesParent;
            }

            return rootNotes;
        }

        #endregion

        #region [ Masks ]

        /// <summary>
        /// Sets the flag to the CNPJ mask, strips dashes and dots, then adds dots and a slash. For
        /// example, 11222333000144 becomes 11.222.333/000144. Insert throws when the text is too
        /// short for an index.
        /// </summary>
        private void CnPjMasked()
        {
            _maskedCnPj = true;
            var trimmedDocument = CpfCnPjValue.Replace("-", "").Replace(".", "");
            CpfCnPjValue = trimmedDocument.Insert(2, ".").Insert(6, ".").Insert(10, "/");
        }

        /// <summary>
        /// Sets the flag to the CPF mask, strips dashes, dots and slashes, then masks the digits.
        /// For example, 12345678901 becomes 123.456.789-01. The indexes 7 and 11 count the dots
        /// already inserted.
        /// </summary>
        private void CpfMasked()
        {
            _maskedCnPj = false;
            var trimmedDocument = CpfCnPjValue.Replace("-", "").Replace(".", "").Replace("/", "");
            CpfCnPjValue = trimmedDocument.Insert(3, ".").Insert(7, ".").Insert(11, "-");
        }

        #endregion

        #region [ Cart Initialize ]

        /// <summary>
        /// Builds one selectable object per product note type and resets the cart's combo and
        /// filter flags to their starting values.
        /// </summary>
        private void InitializeObjects()
        {
            foreach (var itemType in ProductNoteTypeEnum)
            {
                ProductNoteTypeObserver.Add(new ProductNoteTypeObject
                {
                    ProductNoteType = itemType,
                    Color = itemType == ProductNoteType.SimpleProductNote ? "#297DCE" : "Transparent"
                });
            }

            NoCombo = true;
            AddRemoveItemCart = false;
            StepComboGrid = false;
            ComboStepEditIsVisible = false;
            AddObservationItemComboCart = false;
            ProductNoteTypeIsSelected = false;
            ProductNoteGridIsVisible = false;
            _canBeFractionated = false;
            FilterAllClassifications = true;
            FilterAllClassificationsIcon = false;
            GoBackMarketingClassificationEnabled = false;
            _maxTypeValueSize = 10;
            CurrentTime = DateTime.Now;
        }

        /// <summary>
        /// Clears any operator login data, then refreshes whether each order check command is
        /// available.
        /// </summary>
        private void InitializeProperty()
        {
            CurrentOperatorPermission = new CollaboratorModel();
            UserName = "";
            Password = "";
            InvalidLogin = false;
            OperatorPermissionIsVisible = false;
            OperatorLoginEnabled = false;
            // The CanExecute result is discarded. RaiseCanExecuteChanged is what tells bound
            // controls to query availability again.
            CancelOrderCheckCommand.CanExecute();
            CancelOrderCheckCommand.RaiseCanExecuteChanged();
            CloseOrderCheckCommand.CanExecute();
            CloseOrderCheckCommand.RaiseCanExecuteChanged();
            CanExecutePartialPaymentOrderCheckCommand();
            CanExecutePrintListCommand();
            CanExecuteBlockOrderCheckCommand();
            CanExecuteTransferOrderCheckCommand();
        }

        /// <summary>
        /// Sets InvalidDocument for three seconds and then clears it. Because of
        /// ConfigureAwait(false), the reset can run off the captured context.
        /// </summary>
        private async Task DisplaysInvalidMessage()
        {
            InvalidDocument = true;

            //colocado task para fazer o delay de 3 segundos para a mensagem desaparecer de forma correta
            await Task.Delay(3000).ConfigureAwait(false);
            InvalidDocument = false;
        }

        #endregion

        #region [ General Combo Methode's ]

        /// <summary>
        /// Advances through the combo's steps after the current one. Each mandatory single-item
        /// step is added to the cart automatically, and the first step that needs a choice is shown
        /// and ends the walk.
        /// </summary>
        private async Task FillsComboSteps()
        {
            int stepPosition = 0;

            // When the combo has no Steps this stays null, and the method does nothing until
            // CanExecuteGoNextStep is skipped too.
            var productComboSteps = ComboSelected.Steps?.ToList().OrderBy(n => n.Position).ToList();

            var lastPosition = 1;
            // Positions are renumbered 1..n in sorted order on the step objects themselves. For
            // example, positions 5, 9 and 12 become 1, 2 and 3, so later position comparisons work
            // on consecutive numbers.
            foreach (var item in productComboSteps ?? new List<ProductComboStep>())
            {
                item.Position = lastPosition;
                lastPosition++;
            }

            if (productComboSteps is { })
            {
                // Product colors are copied from the combo's classification so that step items can
                // take their background from the product.
                OperationState.AllProducts.ForEach(n =>
                {
                    var classification = _allComboMarketingClassifications
                        .FirstOrDefault(p => p.Id == n.MarketingClassificationId);

                    if (classification is { })
                    {
                        n.BackgroundColor = classification.BackgroundColor;
                        n.TextColor = classification.TextColor;
                    }
                });

                foreach (var productComboStep in productComboSteps)
                {
                    // On the first call there is no current step, so stepPosition stays 0 and step
                    // 1 is processed. Later, stepPosition takes the current step's position, and
                    // only steps after it pass the check below.
                    if (CurrentProductComboStep == null)
                    {
                        CurrentProductComboStep = productComboStep;
                    }
                    else
                    {
                        stepPosition = CurrentProductComboStep.Position ?? 1;
                    }

                    if (productComboStep.Position > stepPosition)
                    {
                        CurrentProductComboStep = productComboStep;
                        // A step needs the operator when it is optional (minimum null or below 1),
                        // offers more than one item, or allows more than one unit. Otherwise it
                        // has exactly one fixed choice.
                        if (Math.Abs(productComboStep.MinQuantity ?? 0) < 1 ||
                            productComboStep.Items.Count() > 1 ||
                            productComboStep.MaxQuantity > 1)
                        {
                            ExecuteFilterAllCommand(true);

                            ProductsComboStepItemList?.Clear();
                            foreach (var stepItem in productComboStep.Items.ToList())
                            {
                                // Step items whose product is not in AllProducts are left out of
                                // the grid. When an id matches more than once, the last match
                                // wins.
                                var product = OperationState.AllProducts.Where(x => x.Id == stepItem.ProductId).ToList();

                                if (product.Count > 0)
                                {
                                    stepItem.BackGroundColor = product.Last().BackgroundColor;

                                    var productClassification = _allComboMarketingClassifications
                                        .FirstOrDefault(n => n.Id == product.Last().MarketingClassificationId);

                                    stepItem.ProductNoteList = CheckProductNotesClassifications(productClassification)?
                                                                .Select(p => new ProductNote
                                                                {
                                                                    Id = p.Id,
                                                                    ProductNoteId = p.ProductNoteId,
                                                                    ProductNoteName = p.ProductNoteName,
                                                                    ProductNoteType = p.ProductNoteType,
                                                                    IsRequired = p.IsRequired,
                                                                    BorderColor = p.IsRequired ? "Red" : "White"
                                                                })
                                                                .ToList();

                                    ProductsComboStepItemList.Add(stepItem);
                                }
                            }

                            if (productComboStep.MaxQuantity > 1 && TotalItemSelectedCurrentStep > 0)
                                QuantityItemStepCombo = true;

                            // Stopping here leaves CurrentProductComboStep on the displayed step,
                            // so the next call resumes after it.
                            break;
                        }

                        if (productComboStep.MaxQuantity > 1)
                            QuantityItemStepCombo = false;

                        // An auto-selected step has one item, which is copied into the cart with
                        // the step's renumbered position.
                        var currentItem = CurrentProductComboStep.Items.Last();
                        CartComboItems.Add(new ProductComboStepItem
                        {
                            ProductId = currentItem.ProductId,
                            Id = currentItem.Id,
                            ProductName = currentItem.ProductName,
                            ProductShortName = currentItem.ProductShortName,
                            SellPrice = currentItem.SellPrice,
                            ImageUrl = currentItem.ImageUrl,
                            Image = currentItem.Image,
                            ProductNoteList = currentItem.ProductNoteList,
                            Position = CurrentProductComboStep.Position
                        });

                        var cartComboItems = CartComboItems.Where(n => n.ProductId == currentItem.ProductId).ToList();

                        // When that product already fills the step's maximum, the selection
                        // counter resets and the walk jumps through GoLastComboStep.
                        if (CurrentProductComboStep.MaxQuantity <= cartComboItems.Count)
                        {
                            TotalItemSelectedCurrentStep = 0;
                            await GoLastComboStep(true, false);
                        }
                    }
                }

                CanExecuteGoNextStep();
            }
        }

        /// <summary>
        /// Prepares one already-filled step for editing. The item grid is rebuilt only for steps
        /// that need a choice, and CartComboStepItems is always reloaded from the cart entries with
        /// this step's id.
        /// </summary>
        private void FillAlterComboStep(ProductComboStep productComboStep)
        {
            if (Math.Abs(productComboStep.MinQuantity ?? 0) < 1 ||
                productComboStep.Items.Count() > 1 ||
                productComboStep.MaxQuantity > 1)
            {
                ProductsAlterComboStepItemList = new CustomObservableCollection<ProductComboStepItem>();

                foreach (var stepItem in productComboStep.Items.ToList())
                {
                    var product = OperationState.AllProducts.Where(x => x.Id == stepItem.ProductId).ToList();

                    if (product.Count > 0)
                    {
                        stepItem.BackGroundColor = product.Last().BackgroundColor;

                        var productClassification = _allComboMarketingClassifications
                            .FirstOrDefault(n => n.Id == product.Last().MarketingClassificationId);

                        stepItem.ProductNoteList = CheckProductNotesClassifications(productClassification)?
                                                        .Select(p => new ProductNote
                                                        {
                                                            Id = p.Id,
                                                            ProductNoteId = p.ProductNoteId,
                                                            ProductNoteName = p.ProductNoteName,
                                                            ProductNoteType = p.ProductNoteType,
                                                            IsRequired = p.IsRequired,
                                                            BorderColor = p.IsRequired ? "Red" : "White"
                                                        })
                                                        .ToList();

                        ProductsAlterComboStepItemList.Add(stepItem);
                    }
                }

                StepComboGrid = true;
            }

            CartComboStepItems = new CustomObservableCollection<ProductComboStepItem>();
            CartComboItems.Where(n => n.StepId == productComboStep.Id).ToList().ForEach(CartComboStepItems.Add);
            TotalItemSelectedCurrentAlterStep = CartComboStepItems.Count;
            // The quantity control is shown only when the step allows several units and something
            // is already chosen.
            QuantityItemStepCombo = productComboStep.MaxQuantity > 1 && TotalItemSelectedCurrentAlterStep > 0;

            CanExecuteGoNextStep();
            CanExecuteConfirmAlterStepCombo();
        }

        #endregion

        #region [ General Methode's ]

        /// <summary>
        /// Sets each product's sell price from its main price. Products without a main price get
        /// null.
        /// </summary>
        public void FillPriceProducts()
        {
            foreach (var itemPrice in _allProducts)
            {
                itemPrice.SellPrice = itemPrice.MainPrice?.Sell;
            }
        }

        #endregion

    }
}
