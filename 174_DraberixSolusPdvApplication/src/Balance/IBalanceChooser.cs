/*
 * Defines how to pick a balance device for a given balance type.
 */
using Draberix.Balance.Application.Enums;
using Draberix.Balance.Application.Services;

namespace Draberix.Solus.Pdv.Application.Balance
{
    public interface IBalanceChooser
    {
        IBalanceDevice ChooseBalance(BalanceType balanceType);
    }
}
