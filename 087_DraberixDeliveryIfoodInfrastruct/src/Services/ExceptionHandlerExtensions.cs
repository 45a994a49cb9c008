/*
 * Appends error entries to a daily XML log file in a Logs folder under the application base
 * directory. Both LogException overloads end in the string one. It reads the day's file as a list
 * of LogModel, adds the new entry and passes the whole list to CreateLogException, which rewrites
 * the file.
 */
using Draberix.Delivery.Ifood.Application.Model;
using Draberix.Delivery.Ifood.Application.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Draberix.Delivery.Ifood.Infrastructure.Services
{
    public class ExceptionHandlerExtensions : IExceptionHandlerExtensions
    {
        /// <summary>
        /// The lock is per instance, so the read-modify-write of the log file is serialized only
        /// among calls on the same object.
        /// </summary>
        private object thisLock = new object();

        public void LogException(Exception e, string methodName)
        {
            LogException(e.ToString(), methodName);
        }

        public void LogException(string error, string methodName)
        {
            // Any failure, including an existing file that does not deserialize, is swallowed, so
            // this overload never throws to its caller.
            try
            {
                string folderPath = AppDomain.CurrentDomain.BaseDirectory + @"Logs\";
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                // Each calendar day gets one file, named from the local date in day-month-year
                // order.
                folderPath += string.Format("log_{0:dd-MM-yyyy}.xml", DateTime.Now);
                var newLog = new List<LogModel>
                {
                    new LogModel { MethodName = methodName, Message = error, Time = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") },
                };

                lock (thisLock)
                {
                    if (File.Exists(folderPath))
                    {
                        FileStream file = new FileStream(folderPath, FileMode.Open);
                        XmlSerializer serializer = new XmlSerializer(typeof(List<LogModel>));
                        var modelList = (List<LogModel>)serializer.Deserialize(file);
                        file.Close();

                        modelList.AddRange(newLog);
                        CreateLogException(modelList, folderPath);
                    }
                    else
                    {
                        CreateLogException(newLog, folderPath);
                    }
                }
            }
            catch {}
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so the list passed in must already hold
        /// every earlier entry.
        /// </summary>
        public void CreateLogException(List<LogModel> newLog, string pathFile)
        {
            FileStream file = new FileStream(pathFile, FileMode.Create);
            XmlSerializer serializer = new XmlSerializer(typeof(List<LogModel>));
            serializer.Serialize(file, newLog);
            file.Close();
        }
    }
}
