/*
 * Builds a serial scale configuration from the POS settings and passes it to the injection service
 * to get a balance service. It then reads one weight through that service and copies the code,
 * message and weight into the application's result model.
 */
using System;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class BalanceBaseService : IBalanceBaseService
    {
        private readonly IBalanceInjectionService _balanceInjectionService;

        public BalanceBaseService(IBalanceInjectionService balanceInjectionService)
        {
            _balanceInjectionService = balanceInjectionService;
        }

        public async Task<BalanceResultModel> CatchWeight(PosModel pos)
        {
            // Missing port, baud rate and data bits fall back to 1, 9600 and 8. Values that are
            // present go through int.Parse, so a non-numeric string throws FormatException. Parity
            // is 0 for null or "none" and 1 for any other text, so "even" gives 1.
            var balanceConfiguration = new Balance.Application.Models.BalanceConfiguration
            {
                BalanceModel = new Balance.Application.Models.BalanceModel
                {
                    Name = pos.WeightBalanceName,
                    Port = pos.WeightBalancePort == null ? 1 : int.Parse(pos?.WeightBalancePort),
                    BaudRate = pos.WeightBalanceBautRate == null ? 9600 : int.Parse(pos?.WeightBalanceBautRate),
                    DataBit = pos.WeightBalanceDataBits == null ? 8 : int.Parse(pos?.WeightBalanceDataBits),
                    Parity = pos.WeightBalanceParity == null || pos.WeightBalanceParity == "none" ? 0 : 1,
                }
            };
            var simulatedBalanceResult = await _balanceInjectionService.ConfigureBalanceInjection(balanceConfiguration).BalanceCatchWeight(balanceConfiguration);

            return new BalanceResultModel
            {
                Code = simulatedBalanceResult.Code,
                Message = simulatedBalanceResult.Message,
                WeightValue = simulatedBalanceResult.WeightValue,
            };
        }
    }
}
