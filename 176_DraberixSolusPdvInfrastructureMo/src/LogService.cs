using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Every method has an empty body, so calls are accepted and discarded. Nothing is written, and
    /// none of the arguments is read.
    /// </summary>
    public class LogService : ILogService
    {
        public void LogException(Exception exception, string posCode, string methodName)
        {
        }

        public void LogProduct(List<LogProductModel> invalidProducts, string posCode)
        {
        }

        public void LogOperatorPermission(string permission, string posCode, string operatorName)
        {
        }

        public void LogSatSaleError(SaleModel sale, string posCode, string error)
        {
        }

        public void LogException(string error, string methodName)
        {
        }
    }
}
