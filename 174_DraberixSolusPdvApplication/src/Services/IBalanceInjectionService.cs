/*
 * Builds balance services from configuration and maps a balance type name to its enum value.
 * BalanceConfiguration takes an installed flag along with the balance model.
 */
using Draberix.Balance.Application.Enums;
using Draberix.Balance.Application.Models;
using Draberix.Balance.Application.Services;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IBalanceInjectionService
    {
        IBalanceService ConfigureBalanceInjection(BalanceConfiguration balanceConfiguration);

        IBalanceService BalanceConfiguration(bool balanceInstalled, BalanceModel balance);

        BalanceType ChooseBalanceType(string balanceTypeName);
    }
}
