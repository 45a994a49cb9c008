/*
 * Registers the application's services with an Autofac container, one instance per lifetime scope.
 * Which class serves IPrinterService depends on the printer type in the configuration given at
 * construction. That configuration is captured once, so the choice is fixed when the container is
 * built.
 */
using Autofac;
using Draberix.Printer.Application.Enums;
using Draberix.Printer.Application.Models;
using Draberix.Printer.Application.Services;
using Draberix.Printer.EthernetWin.Infrastructure.Services;
using Draberix.Printer.Infrastructure.Services;
using Draberix.Printer.None.Infrastructure;

namespace Draberix.Printer.Infrastructure
{
    public class InfrastructureModule : Module
    {
        /// <summary>
        /// Read only inside Load, so it must be supplied before the container is built.
        /// </summary>
        private readonly PrinterConfiguration _configuration;

        public InfrastructureModule(PrinterConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<LogService>().As<ILogService>().InstancePerLifetimeScope();
            builder.RegisterType<PrinterInjectionService>().As<IPrinterInjectionService>().InstancePerLifetimeScope();
            builder.RegisterType<PrintingService>().As<IPrintingService>().InstancePerLifetimeScope();

            // Fiscal and NonFiscal share one implementation; a Type outside the three listed cases
            // leaves IPrinterService unregistered by this module.
            switch (_configuration.Type)
            {
                case PrinterType.Fiscal:
                case PrinterType.NonFiscal:
                    builder.RegisterType<PrinterService>().As<IPrinterService>().InstancePerLifetimeScope();
                    break;

                case PrinterType.None:
                    builder.RegisterType<NonePrinterService>().As<IPrinterService>().InstancePerLifetimeScope();
                    break;
            }

            base.Load(builder);
        }
    }
}
