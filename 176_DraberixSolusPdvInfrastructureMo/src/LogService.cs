/*
 * Satisfies the logging contract by ignoring product, permission and SAT sale logs. Both
 * LogException overloads overwrite SendMessageError, so each call replaces the text left by the
 * previous one.
 */
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Nothing is written; only the text of the last exception is kept for SendMessageError.
    /// </summary>
    public class LogService : ILogService
    {
        public string SendMessageError { get; private set; }

        public void LogException(Exception exception, string posCode, string methodName)
        {
            // A null exception sets SendMessageError to null. posCode and methodName are not used.
            SendMessageError = exception?.Message;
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

        /// <summary>
        /// Stores the error text exactly as given. methodName is ignored.
        /// </summary>
        public void LogException(string error, string methodName)
        {
            SendMessageError = error;
        }
    }
}
