/*
 * Turns a scale configuration into a ready balance service. It stores the configuration in a
 * field, resolves a balance chooser from the MvvmCross container, asks it for a device and wraps
 * both in an AndroidBalanceService. ChooseBalanceType reads that stored field, so
 * ConfigureBalanceInjection or BalanceConfiguration must run first, or the field is still null.
 */
using Draberix.Balance.Application.Enums;
using Draberix.Balance.Application.Models;
using Draberix.Balance.Application.Services;
using Draberix.Solus.Pdv.Application.Balance;
using Draberix.Solus.Pdv.Application.Services;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class BalanceInjectionService : IBalanceInjectionService
    {
        private BalanceConfiguration _balanceConfiguration;

        public IBalanceService ConfigureBalanceInjection(BalanceConfiguration balanceConfiguration)
        {
            _balanceConfiguration = balanceConfiguration;

            var balanceChooser = MvvmCross.Mvx.IoCProvider.Resolve<IBalanceChooser>();

            // The device type is fixed to Simulated here, whatever BalanceType the configuration
            // carries.
            BalanceType balanceType = BalanceType.Simulated;

            var balanceDevice = balanceChooser.ChooseBalance(balanceType);

            return new AndroidBalanceService(_balanceConfiguration, balanceDevice);
        }

        public IBalanceService BalanceConfiguration(bool balanceInstalled, BalanceModel balance)
        {
            var balanceConfiguration = new BalanceConfiguration
            {
                BalanceModel = balance,
                BalanceType = BalanceType.Simulated
            };
            return ConfigureBalanceInjection(balanceConfiguration);
        }

        public BalanceType ChooseBalanceType(string balanceTypeName)
        {
            _balanceConfiguration.BalanceType = BalanceType.Simulated;

            return _balanceConfiguration.BalanceType;
        }
    }
}
