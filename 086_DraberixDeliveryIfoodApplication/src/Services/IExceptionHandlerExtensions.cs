/*
 * Logging contract: record an exception or error text with its method name, or write LogModel
 * entries to a file path.
 */
using Draberix.Delivery.Ifood.Application.Model;
using System;
using System.Collections.Generic;

namespace Draberix.Delivery.Ifood.Application.Services
{
    public interface IExceptionHandlerExtensions
    {
        void LogException(Exception e, string methodName);
        void LogException(string error, string methodName);
        void CreateLogException(List<LogModel> newLog, string pathFile);
    }
}
