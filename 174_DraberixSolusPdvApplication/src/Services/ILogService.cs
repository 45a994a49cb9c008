using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.Services
{
    /// <summary>
    /// Logging contract; each entry is tagged with the POS code where the caller has one.
    /// </summary>
    public interface ILogService
    {
        void LogException(Exception exception, string posCode, string methodName);
        /// <summary>
        /// Overload for callers that hold only an error text and no exception or POS code.
        /// </summary>
        void LogException(string error, string methodName);
        void LogProduct(List<LogProductModel> invalidProducts, string posCode);
        void LogOperatorPermission(string permission, string posCode, string operatorName);
        /// <summary>
        /// Records a failed SAT sale together with the sale that caused it.
        /// </summary>
        void LogSatSaleError(SaleModel sale, string posCode, string error);
        /// <summary>
        /// Text of the last error logged, shown to the operator when an operation fails.
        /// </summary>
        string SendMessageError { get; }
    }
}
