/*
 * Print job kind passed to GeneratesRemotePackage: normal, cancel or reprint.
 */
namespace Draberix.Delivery.Ifood.Application.Model
{
    public enum DeliveryPrintType { Normal, Cancel, Reprint }
}
