using System.Linq;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Application.ViewModels.ModelsView;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    /// <summary>The order-check map's status filter (a piece of CartViewModel.OtherVersionSales, the rest of which is another version).</summary>
    public partial class CartViewModel
    {
        #region Filter

        /// <summary>
        /// Appends matches to CurrentOrderChecks without clearing it first, so the caller must
        /// empty the list beforehand. OrderCheckFilter must hold at least six entries, indexes 0 to
        /// 5. The map collection is rebuilt from scratch on every call.
        /// </summary>
        private void SetOrderCheckFilter(string filter)
        {
            switch (filter)
            {
                case "Available":
                    {
                        Filter = OrderCheckFilter[2];
                        OrderStatusSelected.StatusColor = "#E2E2E2";
                        // Available and All hide checks marked HideInOrderCheckMap or not
                        // VisibleInFilterAll. Busy, Idle and InPayment do not apply that
                        // visibility test.
                        OrderCheckModelList
                            .Where(n => n.Status == Status.Available)
                            .Where(n => !n.HideInOrderCheckMap && n.VisibleInFilterAll)
                            .Distinct()
                            .OrderBy(n => n.OrderCheckCode)
                            .ToList()
                            .ForEach(n => CurrentOrderChecks.Add(n));
                    }
                    break;
                case "Busy":
                    {
                        Filter = OrderCheckFilter[3];
                        OrderStatusSelected.StatusColor = "#DE2025";
                        // Running Distinct after OrderBy keeps the sorted order, because Distinct
                        // keeps first occurrences in sequence.
                        OrderCheckModelList
                            .Where(n => n.Status == Status.Busy)
                            .OrderBy(n => n.OrderCheckCode)
                            .Distinct()
                            .ToList()
                            .ForEach(n => CurrentOrderChecks.Add(n));
                    }
                    break;
                case "Idle":
                    {
                        Filter = OrderCheckFilter[4];
                        OrderStatusSelected.StatusColor = "#ff8100";
                        OrderCheckModelList
                            .Where(n => n.Status == Status.Idle)
                            .OrderBy(n => n.OrderCheckCode)
                            .Distinct()
                            .ToList()
                            .ForEach(n => CurrentOrderChecks.Add(n));
                    }
                    break;
                case "InPayment":
                    {
                        Filter = OrderCheckFilter[5];
                        OrderStatusSelected.StatusColor = "#FF6bc729";
                        OrderCheckModelList
                            .Where(n => n.Status == Status.InPayment)
                            .OrderBy(n => n.OrderCheckCode)
                            .Distinct()
                            .ToList()
                            .ForEach(n => CurrentOrderChecks.Add(n));
                    }
                    break;
                case "All":
                    {
                        Filter = OrderCheckFilter[1];
                        OrderStatusSelected.StatusColor = "#E2E2E2";
                        OrderCheckModelList
                            .Where(n => !n.HideInOrderCheckMap && n.VisibleInFilterAll)
                            .Distinct()
                            .OrderBy(n => n.OrderCheckCode)
                            .ToList()
                            .ForEach(n => CurrentOrderChecks.Add(n));
                    }
                    break;
                default:
                    {
                        // An empty or unknown filter shows Idle and Busy checks together.
                        Filter = OrderCheckFilter[0];
                        OrderStatusSelected.StatusColor = "#E2E2E2";
                        OrderCheckModelList
                            .Where(n => n.Status == Status.Idle || n.Status == Status.Busy)
                            .OrderBy(n => n.OrderCheckCode)
                            .Distinct()
                            .ToList()
                            .ForEach(n => CurrentOrderChecks.Add(n));
                        // If none are idle or busy, the view falls back to the visible available
                        // checks and swaps the two filter-visibility flags.
                        if(CurrentOrderChecks.Count < 1)
                        {
                            FilterNotVisible = true;
                            FilterVisible = false;
                            OrderStatusSelected.StatusColor = "#E2E2E2";
                            OrderCheckModelList
                                .Where(n => !n.HideInOrderCheckMap && n.VisibleInFilterAll)
                                .Where(n => n.Status == Status.Available)
                                .Distinct()
                                .OrderBy(n => n.OrderCheckCode)
                                .ToList()
                                .ForEach(n => CurrentOrderChecks.Add(n));
                        }

                    }
                    break;
            }

            //OrderCheckMap
            CurrentOrderChecksMap = new CustomObservableCollection<OrderCheckMapModel>();
            foreach (var check in CurrentOrderChecks)
            {
                CurrentOrderChecksMap.Add(new OrderCheckMapModel
                {
                    StatusVisible = check.StatusVisible,
                    IsBlocked = check.IsBlocked,
                    Status = check.Status,
                    BorderColor = check.BorderColor,
                    Description = check.Description,
                    HeadCount = check.HeadCount,
                    HeadIsVisible = check.HeadIsVisible,
                    LastOrderItemTime = check.LastOrderItemTime,
                    OrderCheckCode = check.OrderCheckCode,
                    StatusColor = check.StatusColor,
                    TimeOfStay = check.TimeOfStay,
                    TimeIdleVisible = check.TimeIdleVisible,
                    TotalValueVisible = check.TotalValueVisible,
                    TotalValue = check.TotalValue,
                    IsGroupCheck = check.IsGroupCheck
                });
            }
        }

        #endregion Filter
    }
}
