/*
 * Declares loading the product combos of a company by its id. An optional observer parameter
 * defaults to null.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IProductComboService
    {
        Task<IEnumerable<ProductComboModel>> GetProductsCombo(int companyId, IObserver<IEnumerable<ProductComboModel>> observer = null);
    }
}
