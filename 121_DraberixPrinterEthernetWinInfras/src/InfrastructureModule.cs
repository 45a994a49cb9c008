/*
 * Autofac module that registers the log service and one IEthernetWinPrinterService implementation,
 * chosen by the manufacturer in the configuration given to its constructor. The manufacturer is
 * read inside Load, not in the constructor. Every registration is per lifetime scope.
 */
using Autofac;
using Draberix.Printer.Application.Services;
using Draberix.Printer.EthernetWin.Application.Contracts;
using Draberix.Printer.EthernetWin.Application.Enums;
using Draberix.Printer.EthernetWin.Infrastructure.Bematech;
using Draberix.Printer.EthernetWin.Infrastructure.Default;
using Draberix.Printer.EthernetWin.Infrastructure.EscDaruma;
using Draberix.Printer.EthernetWin.Infrastructure.InMemory;
using Draberix.Printer.EthernetWin.Infrastructure.Services;

namespace Draberix.Printer.EthernetWin.Infrastructure
{
	public class InfrastructureModule : Autofac.Module
	{
		private readonly IEthernetWinPrinterConfiguration _ethernetWinPrinterConfiguration;

		public InfrastructureModule(IEthernetWinPrinterConfiguration ethernetWinPrinterConfiguration)
		{
			// Nothing checks for null here, so a null configuration throws only when Load reads
			// it.
			_ethernetWinPrinterConfiguration = ethernetWinPrinterConfiguration;
		}

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<LogService>().As<ILogService>().InstancePerLifetimeScope();

            // Each case maps one manufacturer to its service type. For example, Bematech registers
            // BematechPrinterService, so resolving IEthernetWinPrinterService in that container
            // yields the Bematech implementation.
            switch (_ethernetWinPrinterConfiguration.EthernetWinPrinterManufacturer)
			{
				case EthernetWinPrinterManufacturer.Default:
					builder.RegisterType<DefaultPrinterService>().As<IEthernetWinPrinterService>().InstancePerLifetimeScope();
					break;
				case EthernetWinPrinterManufacturer.Daruma:
					builder.RegisterType<EscDarumaPrinterService>().As<IEthernetWinPrinterService>().InstancePerLifetimeScope();
					break;
				case EthernetWinPrinterManufacturer.Bematech:
					builder.RegisterType<BematechPrinterService>().As<IEthernetWinPrinterService>().InstancePerLifetimeScope();
					break;
				case EthernetWinPrinterManufacturer.InMemory:
					builder.RegisterType<InMemoryPrinterService>().As<IEthernetWinPrinterService>().InstancePerLifetimeScope();
					break;
				// Any value outside the four named cases falls back to DefaultPrinterService, so a
				// printer service is still registered.
				default:
					builder.RegisterType<DefaultPrinterService>().As<IEthernetWinPrinterService>().InstancePerLifetimeScope();
					break;
			}
			base.Load(builder);
            
		}
    }
}
