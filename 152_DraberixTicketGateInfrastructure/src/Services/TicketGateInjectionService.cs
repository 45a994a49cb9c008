/*
 * Builds a ticket gate service directly from a configuration object, without the dependency
 * container.
 */
using Draberix.TicketGate.Application.Enum;
using Draberix.TicketGate.Application.Models;
using Draberix.TicketGate.Application.Services;
using Draberix.TicketGate.Core.Helper;
using Draberix.TicketGate.Infrastructure.SolidTicketGate;

namespace Draberix.TicketGate.Infrastructure.Services
{
    public class TicketGateInjectionService
    {
        public static ITicketGateService ConfigureTicketGateService(TicketGateConfiguration ticketGateConfiguration)
        {
            switch (ticketGateConfiguration.Manufacturer)
            {
                // Only a default branch exists, so any manufacturer yields a
                // SolidTicketGateService given the configuration and a new XmlHelper.
                default:
                    return new SolidTicketGateService(ticketGateConfiguration, new XmlHelper());
            }

        }

    }
}
