/*
 * Adds two platform order codes and a nullable delivery time to the members of the remote printing
 * package.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderCenterRemotePrintingPackage : RemotePrintingPackage
    {
        public string IfoodCode { get; set; }
        public string IfoodShortCode { get; set; }
        public DateTime? DeliveryDateTime { get; set; }
    }
}
