/*
 * Log entry whose Time is kept as a string, next to a message and a method name.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class LogModel
    {
        public String Time { get; set; }
        public string Message { get; set; }
        public string MethodName { get; set; }
    }
}
