/*
 * Holds the chosen printer manufacturer as a settable property for infrastructure configuration.
 */
using Draberix.Printer.EthernetWin.Application.Enums;
namespace Draberix.Printer.EthernetWin.Infrastructure
{
	public class InfrastructureEthernetWinPrinterConfiguration
	{		
		public EthernetWinPrinterManufacturer EthernetWinPrinterManufacturer { get; set; }
		
	}
}
