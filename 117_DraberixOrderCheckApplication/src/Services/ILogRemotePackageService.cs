/*
 * Synchronously logs a RemotePrintingPackage from the printer library.
 */
using Draberix.Printer.Application.Models;

namespace Draberix.OrderCheck.Application.Services
{
    public interface ILogRemotePackageService
    {
        void SaveLogRemotePackage(RemotePrintingPackage remotePrintingPackage);
    }
}
