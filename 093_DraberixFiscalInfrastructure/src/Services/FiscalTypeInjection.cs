/*
 * Maps a configuration's fiscal type to a newly constructed fiscal service, each built with that
 * configuration.
 */
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Application.Services;
using Draberix.Fiscal.NFCe.Infrastructure.Services;
using Draberix.Fiscal.NetworkService.Infrastructure;
using Draberix.Fiscal.None.Infrastructure;
using Draberix.Fiscal.Sat.Infrastructure.Services;

namespace Draberix.Fiscal.Infrastructure.Services
{
    public static class FiscalTypeInjection
    {
        public static IFiscalService ConfigureFiscalBase(FiscalConfiguration fiscalConfiguration)
        {
            // Services are created here with new rather than resolved from the container. The Nfce
            // service also receives fresh file and discount-split helpers, and any fiscal type not
            // listed falls back to the Sat service.
            return fiscalConfiguration.FiscalType switch
            {
                Application.Enums.FiscalType.Sat => new SatFiscalService(fiscalConfiguration),
                Application.Enums.FiscalType.NetworkService => new NetworkServiceFiscalService(fiscalConfiguration),
                Application.Enums.FiscalType.Nfce => new NfceService(fiscalConfiguration, new FileService(), new DiscountAdditionSplitResource()),
                Application.Enums.FiscalType.None => new NoneFiscalService(fiscalConfiguration),
                _ => new SatFiscalService(fiscalConfiguration),
            };
        }
    }
}
