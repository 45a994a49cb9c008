/*
 * Rebuilds and stores the point-of-sale operation state. FillOperationStateRecovery sorts a flat
 * list of sale records into the cashier opening, supplies, withdrawals and sales by matching
 * movement type ids, then writes those groups into the caller's OperationStateModel.
 * LoadOperationState and SaveOperationState read and write that model as JSON in Akavache's
 * UserAccount cache under the shared key "operationState". Loading also copies the stored POS bind
 * id into the resolved ILoginService.
 */
using Akavache;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using MvvmCross;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class OperationStateService : IOperationStateService
    {
        public void FillOperationStateRecovery(System.Collections.Generic.List<SaleModel> sales, System.Collections.Generic.List<MovementTypeModel> movements, ref OperationStateModel operationState)
        {
            // Each group finds its movement type as the first entry whose upper-cased name equals
            // the literal, and that lookup is repeated inside the predicate for every sale. Only
            // the first matching sale becomes the cashier opening, while the other three groups
            // keep all matches in input order.
            var cashier = sales.FirstOrDefault(n => n.MovementTypeId == (movements?.FirstOrDefault(x => x.Name.ToUpper() == "ABERTURA DE CAIXA")?.Id)) ?? default;
            var supplies = sales.Where(n => n.MovementTypeId == (movements?.FirstOrDefault(x => x.Name.ToUpper() == "SUPRIMENTO")?.Id)).ToList();
            var withdrawals = sales.Where(n => n.MovementTypeId == (movements?.FirstOrDefault(x => x.Name.ToUpper() == "SANGRIA")?.Id)).ToList();
            var saleList = sales.Where(n => n.MovementTypeId == (movements?.FirstOrDefault(x => x.Name.ToUpper() == "VENDA")?.Id)).ToList();

            // CurrentCollaborator and Pos must be non-null here, or a NullReferenceException is
            // thrown before anything is assigned. Their ids are the fallbacks for supplies and
            // withdrawals below.
            var operatorId = operationState.CurrentCollaborator.Id;
            var posId = operationState.Pos.Id;

            // Fix time zone
            if (cashier != default)
                cashier.EmissionDate = cashier.EmissionDate.ToLocalTime();

            operationState.CurrentSales = saleList;

            var index = 0;
            // Renumbering runs only when the first sale has no index above zero, and then gives
            // every sale its 1-based position, so three sales with SaleIndex 0 become 1, 2 and 3.
            // If the first sale already has index 1, later zeros are left unchanged.
            if (operationState.CurrentSales.Count > 0 && operationState.CurrentSales[0].SaleIndex < 1)
            {
                foreach (var v in operationState.CurrentSales)
                {
                    index++;
                    v.SaleIndex = index;
                }
            }

            if (cashier != default)
            {
                // With no opening sale, CurrentCashierOpening keeps whatever value it already had.
                // The opening's operator falls back straight to Guid.Empty, unlike supplies and
                // withdrawals.
                operationState.CurrentCashierOpening = new CashierOpeningModel
                {
                    Id = cashier.Id,
                    OperatorId = cashier.OperatorId ?? Guid.Empty,
                    OpeningDateTime = cashier.EmissionDate,
                    CompanyId = operationState.Company.SimplifiedId,
                    MovementDate = cashier.MovementDate,
                    PointOfSaleId = operationState.Pos.Id ?? Guid.Empty,
                    Status = CashierOpeningModel.CashierStatus.Open,
                    Value = cashier.TotalValue,
                };
            }
            // Operator and POS ids fall back from the record's own value to the current
            // collaborator or POS, then to Guid.Empty; a missing company becomes 0.
            operationState.CurrentSupplies = supplies.Select(n => new SupplyModel
            {
                Id = n.Id,
                CashierOpeningId = n.CashierOpeningId,
                CompanyId = n.CompanyId ?? 0,
                EmissionDate = n.EmissionDate,
                MovementDate = n.MovementDate,
                OperatorId = n.OperatorId ?? operatorId ?? Guid.Empty,
                PointOfSaleId = n.PointOfSaleId ?? posId ?? Guid.Empty,
                Value = n.TotalValue
            }).ToList();


            operationState.CurrentWithdrawals = withdrawals.Select(n => new WithdrawalModel
            {
                CashierOpeningId = n.CashierOpeningId,
                CompanyId = n.CompanyId ?? 0,
                EmissionDate = n.EmissionDate,
                Id = n.Id,
                MovementDate = n.MovementDate,
                Observation = n.Observation,
                OperatorId = n.OperatorId ?? operatorId ?? Guid.Empty,
                PointOfSaleId = n.PointOfSaleId ?? posId ?? Guid.Empty,
                Value = n.TotalValue
            }).ToList();

        }

        public async Task<OperationStateModel> LoadOperationState()
        {
            try
            {
                var currentCache = Akavache.BlobCache.UserAccount;
                // Only the first emission of the key list is awaited. The object is fetched only
                // when the key exists, so a fresh cache returns null instead of failing on a
                // missing key.
                var keys = await currentCache.GetAllKeys().FirstOrDefaultAsync();
                OperationStateModel result = null;
                if (keys != null && keys.Contains("operationState"))
                {
                    result = await Akavache.JsonSerializationMixin.GetObject<OperationStateModel>(currentCache, "operationState");
                }
                
                // This runs even when nothing was stored, which sets PosBindId to null.
                Mvx.IoCProvider.Resolve<ILoginService>().PosBindId = result?.Pos?.BindedPosId;
                return result;
            }
            catch
            {
                // Any failure, including deserialization or resolving ILoginService, returns null
                // and leaves PosBindId as it was.
                return null;
            }
        }

        public async Task SaveOperationState(OperationStateModel operationState)
        {
            // This overwrites the single entry that LoadOperationState reads back under the same
            // key.
            await Akavache.JsonSerializationMixin.InsertObject<OperationStateModel>(Akavache.BlobCache.UserAccount, "operationState", operationState);
        }
    }
}
