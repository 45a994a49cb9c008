/*
 * Records error messages in a per-day XML log file inside a Logs folder under the application's
 * base directory. Each entry is stored as one element of a serialized list: an existing file is
 * read whole, the new entry is appended, and the full list is written back through
 * CreateLogException. Reading and rewriting happen under an instance lock, and any failure is
 * swallowed, so logging never throws to the caller.
 */
using Draberix.OrderCheck.Application.Services;
using Draberix.OrderCheck.Application.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    public class LogService : ILogService
    {
        /// <summary>
        /// Serializes the read-append-rewrite sequence, but only among calls made on this same
        /// instance.
        /// </summary>
        readonly object _thisLock = new object();
        public void LogException(Exception e, string methodName)
        {
            LogException(e.ToString(), methodName);
        }
         
        public void LogException(string error, string methodName)
        {
            try
            {
                string logPath = AppDomain.CurrentDomain.BaseDirectory + "Logs\\";
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
                // One file per calendar day, named with day-month-year, so all entries from the
                // same day collect in one list.
                logPath = logPath + $"log_{DateTime.Now:dd-MM-yyyy}.xml";
                List<LogModel> lm = new List<LogModel>
                {
                    new LogModel
                    {
                        MethodName = methodName,
                        Message = error,
                        Time = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")
                    }
                };
                lock (_thisLock)
                {
                    if (File.Exists(logPath))
                    {
                        using (FileStream writer = new FileStream(logPath, FileMode.Open))
                        {
                            XmlSerializer ser = new XmlSerializer(typeof(List<LogModel>));
                            var lmOld = (List<LogModel>)ser.Deserialize(writer); ;
                            // Closing the read stream first lets CreateLogException reopen the
                            // same path for writing.
                            writer.Close();
                            lmOld.AddRange(lm);
                            CreateLogException(lmOld, logPath);
                        }

                    }
                    else
                    {
                        CreateLogException(lm, logPath);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Truncates or creates the file and writes the whole list, so the caller must pass every
        /// entry that should be kept.
        /// </summary>
        public void CreateLogException(List<LogModel> newLog, string pathFile)
        {
            using (FileStream writer = new FileStream(pathFile, FileMode.Create))
            {
                XmlSerializer ser = new XmlSerializer(typeof(List<LogModel>));
                ser.Serialize(writer, newLog);
                writer.Close();
            }
        }
    }
}
