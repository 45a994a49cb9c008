/*
 * Sends database error text either to a thrown Exception, when ShowErros is true, or to a
 * LogEvents log; ShowErros starts as false.
 */
using System;
using Draberix.Log_Events;

namespace Draberix.Database
{
    public static class DataBaseLog
    {
        public static bool ShowErros { get; set; }
        private static LogEvents log = new LogEvents();

        public static void Add(string xMessage)
        {
            if (ShowErros)
                throw new Exception(xMessage);
            else
                log.Save(xMessage);
        }
    }
}
