/*
 * Exception logging through two overloads that take either an Exception or an error string, each
 * with a method name; CreateLogException takes a LogModel list and a file path.
 */
using System;
using System.Collections.Generic;
using Draberix.OrderCheck.Application.Model;

namespace Draberix.OrderCheck.Application.Services
{
    public interface ILogService
    {
        void LogException(Exception e, string methodName);
        void LogException(string error, string methodName);
        void CreateLogException(List<LogModel> newLog, string pathFile);
    }
}
