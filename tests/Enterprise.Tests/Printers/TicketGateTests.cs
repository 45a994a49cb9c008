/*
 * Sends the same paid event for order check 7 twice through two new TicketGateApplicationService
 * instances, with a configuration that writes PAK records into a fresh temporary folder. It then
 * checks the first record's text and that the repeat is refused.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Draberix.TicketGate.Application.Enum;
using Draberix.TicketGate.Application.Models;
using Draberix.TicketGate.Infrastructure.Services;
using Xunit;

namespace Enterprise.Tests.Printers
{
    public class TicketGateTests
    {
        [Fact]
        public async Task SolidGateWritesThePakRecordOnceAndRefusesARepeatedEvent()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ticketgate-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            var configuration = new TicketGateConfiguration { Manufacturer = TicketGateManufacturer.SolidTicketGate, Type = TicketGateFileFormat.Pak, FileFormat = TicketGateFileFormat.Pak, TicketControlRule = TicketControlRuleOptions.OrderCheckAlwaysBlocked, FileTransferPath = folder, EndOfField = "]" };
            var gateEvent = new TicketGateModel { OrderCheckId = 7, Status = TicketGateStatus.Paid };

            // Separate instances mean the refusal of the repeat cannot come from state held in one
            // service object.
            var first = await new TicketGateApplicationService().TicketGateSendEvent(gateEvent, configuration);
            var repeated = await new TicketGateApplicationService().TicketGateSendEvent(gateEvent, configuration);

            Assert.True(first.Success, first.Message);
            // The expected text shows the id zero-padded to four digits, 7 becoming 0007, with the
            // ']' EndOfField after every field.
            Assert.Equal("FSI+STG]0007]P]M]1]", File.ReadAllText(Path.Combine(folder, "7_P.pak")).Trim());
            Assert.False(repeated.Success);
            Directory.Delete(folder, true);
        }
    }
}
