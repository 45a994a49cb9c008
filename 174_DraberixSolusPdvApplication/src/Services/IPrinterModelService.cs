/*
 * Declares loading the printers of a company by its simplified id. An observer may be passed and
 * defaults to null.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IPrinterModelService
    {
        Task<IEnumerable<PrinterModel>> GetPrinters(int companySimplifiedId, IObserver<IEnumerable<PrinterModel>> observer = null);
    }
}
